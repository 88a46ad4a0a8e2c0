using System;
using System.Collections.Generic;

namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// Holt job.
    /// </summary>
    public class JobHolt : JobBase
    {
        /// <summary>
        /// Row index into MessageMap's sync table. It must be unique among the jobs and stay below
        /// the 100 rows created there.
        /// </summary>
        public const int SyncID = 7; // Queue ID for synchronization

        /// <summary>
        /// Constructor of the holt job class.
        /// </summary>
        /// <param name="owner">thread for processing this job</param>
        public JobHolt(ThreadBase owner)
            : base(owner)
        {   //None
        }

        /// <summary>
        /// Wrapper for JobExecute.
        /// </summary>
        /// <returns>Behavior after attached job termination</returns>
        public override JobResult DoJob()
        {
            try
            {
                MeterBase meter = ((ThreadMeter)Owner).Meter;
                // With the interface disabled the meter is left untouched and Cancel is posted.
                if (meter.IsEnableInterface)
                {
                    meter.DoHolt();
                    Owner.PostEvent(this.GetType(), EventType.Complete);
                }
                else
                {
                    Owner.PostEvent(this.GetType(), EventType.Cancel);
                }
            }
            catch (Exception exp)
            {
                // Exceptions become Error events so that MessageMap still receives one answer per
                // thread.
                Owner.PostEvent(this.GetType(), exp);
            }
            return JobResult.Destroy;
        }
    }
}
