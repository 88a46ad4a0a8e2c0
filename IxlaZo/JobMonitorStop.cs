/*
 * Removes queued JobMonitor jobs. Then, if the interface is enabled, it restores the recording
 * channel area and turns recording back on.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

using ZalviVo;

namespace IxlaZo {
	/// <summary>
	/// ジョブ モニタ終了。
	/// m_ownerはThreadMeter。
	/// </summary>
	public class JobMonitorStop : JobBase {
		public JobMonitorStop(ThreadBase owner) : base(owner) {
		}

		/// <summary>
		/// ジョブ処理
		/// </summary>
		/// <returns>結果コード</returns>
		public override JobResult DoJob() {
			ThreadMeter thrmeter = m_owner as ThreadMeter;
			try {
				thrmeter.RemoveJob(new Type[] { typeof(JobMonitor) }, this);
				if (thrmeter.Meter.IsEnableInterface == true) {
					thrmeter.Meter.DoRecodeChArea();
					// This is sent regardless of IsRecodeSwitch, so the flag and the meter both
					// end up on even if JobMonitor left the switch off.
					thrmeter.Meter.DoRecodeSwitch(true);
					thrmeter.IsRecodeSwitch = true;
				}
			} catch (Exception ex) {
				thrmeter.Meter.DoClose();
				thrmeter.PostErrEvent(ex, GetType(), MethodBase.GetCurrentMethod());
			}
			return JobResult.Destroy;
		}
	}
}
