using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// Create data file job.
    /// </summary>
    public class JobCreateDataFile : JobBase
    {
        /// <summary>
        /// Row index into MessageMap's sync table. It must be unique among the jobs and stay below
        /// the 100 rows created there.
        /// </summary>
        public const int SyncID = 5; // Queue ID for synchronization

        /// <summary>
        /// Constructor of the create data file job class.
        /// </summary>
        /// <param name="owner">thread for processing this job</param>
        public JobCreateDataFile(ThreadBase owner)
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
                // Owner must be a ThreadMeter. A failed cast is caught below and reported as an
                // error event.
                MeterBase meter = ((ThreadMeter)Owner).Meter;
                if (meter.IsEnableInterface)
                {
                    meter.DoReadDadisp();
                    Owner.PostEvent(this.GetType(), EventType.Complete);
                }
                else
                {
                    Owner.PostEvent(this.GetType(), EventType.Cancel);
                }
            }
            catch (Exception exp)
            {
                Owner.PostEvent(this.GetType(), exp);
            }
            // Always returns Destroy whatever the outcome, so callers learn the result only from
            // the posted event.
            return JobResult.Destroy;
        }
    }
}
