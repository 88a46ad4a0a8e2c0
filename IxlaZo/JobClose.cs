/*
 * Shuts down the owning meter thread's meter: removes the thread's job, clears collected
 * measurement values, then closes the meter if one is attached. Errors become error events, and
 * the job returns Destroy.
 */
using System;
using System.Reflection;

namespace IxlaZo
{
    public class JobClose : JobBase
    {
        public JobClose(ThreadBase owner) : base(owner)
        {
        }

        public override JobResult DoJob()
        {
            ThreadMeter thrMeter = m_owner as ThreadMeter;
            try
            {
                thrMeter.RemoveJob();
                thrMeter.ClearMeasureValues();
                if (thrMeter.Meter != null)
                {
                    thrMeter.Meter.DoClose();
                    // Clearing the reference after DoClose lets a later close find no meter and
                    // skip this step.
                    thrMeter.Meter = null;
                }
            }
            catch (Exception ex)
            {
                thrMeter.PostErrEvent(ex, this.GetType(), MethodBase.GetCurrentMethod());
            }
            return JobResult.Destroy;
        }
    }
}
