using System;
using System.Collections.Generic;

namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// Connection job.
    /// </summary>
    public class JobConnect : JobBase
    {
        public const int SyncID = 0; // Queue ID for synchronization

        /// <summary>
        /// Constructor of the connection job class.
        /// </summary>
        /// <param name="owner">thread for processing this job</param>
        public JobConnect(ThreadBase owner)
            : base(owner)
        {   //None
        }

        /// <summary>
        /// Wrapper for JobExecute.
        /// </summary>
        /// <returns>Behavior after attached job termination</returns>
        public override JobResult DoJob()
        {
            // A DoConnect failure is posted to the owner as an event, not rethrown; Complete is
            // posted only if the connect returns normally.
            try
            {
                ((ThreadMeter)Owner).Meter.DoConnect();   // execute job
                Owner.PostEvent(this.GetType(), EventType.Complete);
            }
            catch (Exception exp)
            {
                Owner.PostEvent(this.GetType(), exp);
            }
            // Discarded after one run, success or failure.
            return JobResult.Destroy;
        }
    }
}
