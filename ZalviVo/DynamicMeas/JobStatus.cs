using System;
using System.Collections.Generic;

namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// Status job.
    /// </summary>
    public class JobStatus : JobBase
    {
        /// <summary>
        /// Row index into MessageMap's sync table. It must be unique among the jobs and stay below
        /// the 100 rows created there.
        /// </summary>
        public const int SyncID = 4; // Queue ID for synchronization

        /// <summary>
        /// Constructor of the Status job class.
        /// </summary>
        /// <param name="owner">thread for processing this job</param>
        public JobStatus(ThreadBase owner)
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
                if (meter.IsEnableInterface)
                {
                    // Each job is one status poll. MessageMap queues the next poll only after
                    // every thread reports Complete and status polling is still on.
                    meter.DoStatus();
                    Owner.PostEvent(this.GetType(), EventType.Complete);
                }
                else
                {
                    Owner.PostEvent(this.GetType(), EventType.Cancel);
                }
            }
            catch (Exception exp)
            {
                // Exceptions become Error events, and MessageMap stops polling when it receives
                // one.
                Owner.PostEvent(this.GetType(), exp);
            }
            return JobResult.Destroy;
        }
    }

    /// <summary>
    /// Stop status job.
    /// </summary>
    public class JobStopStatus
    {
        /// <summary>
        /// Constructor of the stop status job class.
        /// </summary>
        public JobStopStatus()
        {   //none
        }
    }
}
