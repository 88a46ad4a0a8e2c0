/*
 * Copies the caller's switch settings into the meter already attached to the owning thread, then
 * performs the switch with the thread's IsRecodeSwitch flag. On failure the meter is closed and an
 * error event is posted.
 */
using System;
using System.Reflection;
using ZalviVo.StaticMeter;

namespace IxlaZo
{
    public class JobSwitch : JobBase
    {
        public JobSwitch(ThreadBase owner) : base(owner)
        {
        }

        /// <summary>
        /// Switch settings that DoJob copies into the meter; set this before the job runs.
        /// </summary>
        public MeterSwitch meterSwitch;

        public override JobResult DoJob()
        {
            ThreadMeter thrMeter = m_owner as ThreadMeter;
            try
            {
                thrMeter.Meter.CloneMeterSwitch(this.meterSwitch);
                thrMeter.Meter.DoMeterSwitch(thrMeter.IsRecodeSwitch);
            }
            catch (Exception ex)
            {
                thrMeter.Meter.DoClose();
                thrMeter.PostErrEvent(ex, this.GetType(), MethodBase.GetCurrentMethod());
            }
            return JobResult.Destroy;
        }
    }
}
