/*
 * Connects a meter supplied by the caller and, only if DoConnect succeeds, installs it on the
 * owning meter thread and posts a Complete event. On failure an error event is posted.
 */
using System;
using System.Reflection;
using ZalviVo.StaticMeter;

namespace IxlaZo
{
    public class JobConnect : JobBase
    {
        /// <summary>
        /// Must be set before the job runs, because the constructor leaves it null.
        /// </summary>
        public MeterStaticBase Meter;

        public JobConnect(ThreadBase owner) : base(owner)
        {
            Meter = null;
        }

        public override JobResult DoJob()
        {
            ThreadMeter thrMeter = m_owner as ThreadMeter;
            try
            {
                this.Meter.DoConnect();
                thrMeter.Meter = this.Meter;
                thrMeter.PostEvent(new ThrEventArgs(this.GetType(), EventType.Complete));
            }
            catch (Exception ex)
            {
                thrMeter.PostErrEvent(ex, this.GetType(), MethodBase.GetCurrentMethod());
            }
            return JobResult.Destroy;
        }
    }
}
