/*
 * Whenever the meter reports IsReceiveMeasure, reads a measurement and appends it to the shared
 * buffer as an Interval entry. It returns Continue on every path.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

using ZalviVo;
using ZalviVo.StaticMeter;

namespace IxlaZo {
	/// <summary>
	/// ジョブ 受信測定。
	/// m_ownerはThreadMeter。
	/// </summary>
	public class JobReceiveMeasure : JobBase {

		public JobReceiveMeasure(ThreadBase owner) : base(owner) {
		}

		/// <summary>
		/// ジョブ処理
		/// </summary>
		/// <returns>結果コード</returns>
		public override JobResult DoJob() {
			ThreadMeter thrmeter = m_owner as ThreadMeter;
			if (thrmeter.Meter.IsEnableInterface == false
				|| thrmeter.Meter.IsReceiveMeasure == false) {
				return JobResult.Continue;
			}
			try {
				// The counter is raised only around the read, and the finally block lowers it
				// again even after a caught exception. The other measuring jobs instead count from
				// construction to Dispose.
				thrmeter.countMeasDoing++;
				DateTime dateTime = DateTime.Now;
				string mtext;
				thrmeter.Meter.DoReceiveMeasure(out mtext);

				// Drops the oldest entry when the buffer is full and reuses the preallocated slot
				// past the newest, the same as the other measuring jobs.
				lock (thrmeter.buffMeasValue) {
					if (thrmeter.buffMeasValue.Count >= thrmeter.buffMeasValue.Available) {
						thrmeter.buffMeasValue.EraseFirst();
					}
					MeasureValue mv = thrmeter.buffMeasValue[thrmeter.buffMeasValue.Count];
					mv.Initial();
					thrmeter.Meter.MeasureStringToValue(mv, in mtext);
					mv.Time = dateTime;
					mv.Torigger = ToriggerType.Interval;
					thrmeter.buffMeasValue.InsertLast(mv);
				}
			} catch (Exception ex) {
				thrmeter.Meter.DoClose();
				thrmeter.PostErrEvent(ex, GetType(), MethodBase.GetCurrentMethod());
			} finally {
				thrmeter.countMeasDoing--;
			}
			return JobResult.Continue;
		}
	}
}
