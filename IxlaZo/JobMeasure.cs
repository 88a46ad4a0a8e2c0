/*
 * Takes one measurement over the meter's recording channel area with recording switched on. It
 * appends the result to the owner's shared buffer, tagged with the Torigger that
 * ThreadMeter.MeasureJob sets. Like JobInitialMeasure, it keeps countMeasDoing raised from
 * construction to Dispose.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

using ZalviVo;
using ZalviVo.StaticMeter;

namespace IxlaZo {
	/// <summary>
	/// ジョブ 単発 測定。
	/// m_ownerはThreadMeter。
	/// </summary>
	public class JobMeasure : JobBase {
		/// <summary>
		/// 測定トリガ種別
		/// </summary>
		public ToriggerType Torigger;

		public JobMeasure(ThreadBase owner) : base(owner) {
			(owner as ThreadMeter).countMeasDoing++;
		}

		public override void Dispose() {
			if (IsDispose == false) {
				(m_owner as ThreadMeter).countMeasDoing--;
			}
			base.Dispose();
		}

		/// <summary>
		/// ジョブ処理
		/// </summary>
		/// <returns>結果コード</returns>
		public override JobResult DoJob() {
			ThreadMeter thrmeter = m_owner as ThreadMeter;
			if (thrmeter.Meter.IsEnableInterface == false) {
				return JobResult.Destroy;
			}
			try {
				DateTime dateTime = DateTime.Now;
				thrmeter.Meter.DoRecodeChArea();
				// IsRecodeSwitch mirrors the meter's switch, so the command is sent only on a
				// change; JobMonitor and JobInitialMeasure may have left it off.
				if (thrmeter.IsRecodeSwitch == false) {
					thrmeter.Meter.DoRecodeSwitch(true);
					thrmeter.IsRecodeSwitch = true;
				}
				string mtext;
				thrmeter.Meter.DoMeasure(out mtext);

				lock (thrmeter.buffMeasValue) {
					// This reuses the preallocated slot past the newest entry, as
					// JobInitialMeasure does, and drops the oldest entry when the buffer is full.
					if (thrmeter.buffMeasValue.Count >= thrmeter.buffMeasValue.Available) {
						thrmeter.buffMeasValue.EraseFirst();
					}
					MeasureValue mv = thrmeter.buffMeasValue[thrmeter.buffMeasValue.Count];
					mv.Initial();
					thrmeter.Meter.MeasureStringToValue(mv, in mtext);
					mv.Time = dateTime;
					mv.Torigger = Torigger;
					thrmeter.buffMeasValue.InsertLast(mv);
				}
			} catch (Exception ex) {
				thrmeter.Meter.DoClose();
				thrmeter.PostErrEvent(ex, GetType(), MethodBase.GetCurrentMethod());
			}
			return JobResult.Destroy;
		}
	}
}
