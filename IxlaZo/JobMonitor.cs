/*
 * Measures MonitorChArea with recording switched off and overwrites the owner's single
 * monitorValue. GetMonitorValue clones that value and IsMonitorUpdate checks its Time. The job
 * returns Continue on every path, unlike the one-shot jobs, and does nothing while a measuring job
 * holds countMeasDoing above zero.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

using ZalviVo;
using ZalviVo.StaticMeter;

namespace IxlaZo {
	/// <summary>
	/// ジョブ モニタ。
	/// m_ownerはThreadMeter。
	/// </summary>
	public class JobMonitor : JobBase {
		/// <summary>
		/// モニタ対象Ch域(CH,SUBCH,EXTCH)
		/// </summary>
		public int[] MonitorChArea;

		// メンバ メソッド

		public JobMonitor(ThreadBase owner) : base(owner) {
		}

		/// <summary>
		/// ジョブ処理
		/// </summary>
		/// <returns>結果コード</returns>
		public override JobResult DoJob() {
			ThreadMeter thrmeter = m_owner as ThreadMeter;
			if (thrmeter.Meter.IsEnableInterface == false
				|| thrmeter.IsMeasureDoing == true) {
				return JobResult.Continue;
			}
			try {
				DateTime dateTime = DateTime.Now;
				thrmeter.Meter.DoMeasureChArea(MonitorChArea);
				if (thrmeter.IsRecodeSwitch == true) {
					thrmeter.Meter.DoRecodeSwitch(false);
					thrmeter.IsRecodeSwitch = false;
				}
				string mtext;
				thrmeter.Meter.DoMeasure(out mtext);
				
				// Reset, parse and timestamp all happen under one lock, so ThreadMeter's locking
				// readers never see a half-filled value.
				lock (thrmeter.monitorValue) {
					thrmeter.monitorValue.Initial();
					thrmeter.Meter.MeasureStringToValue(thrmeter.monitorValue, in mtext);
					thrmeter.monitorValue.Time = dateTime;
				}
			} catch (Exception ex) {
				thrmeter.Meter.DoClose();
				thrmeter.PostErrEvent(ex, GetType(), MethodBase.GetCurrentMethod());
			}
			return JobResult.Continue;
		}
	}
}
