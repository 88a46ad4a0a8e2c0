using System;
using System.Collections.Generic;

namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// Monitor job.
    /// </summary>
    public class JobMonitor : JobBase
    {
        /// <summary>
        /// Row index into MessageMap's sync table. It must be unique among the jobs and stay below
        /// the 100 rows created there.
        /// </summary>
        public const int SyncID = 2; // Queue ID for synchronization

        /// <summary>
        /// Constructor of the Monitor job class.
        /// </summary>
        /// <param name="owner">thread for processing this job</param>
        public JobMonitor(ThreadBase owner)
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
                    // Each job is a single monitor round. MessageMap queues the next round only
                    // after every thread reports Complete and monitoring is still on.
                    meter.DoMonitor();
                    Owner.PostEvent(this.GetType(), EventType.Complete);
                }
                else
                {
                    Owner.PostEvent(this.GetType(), EventType.Cancel);
                }
            }
            catch (Exception exp)
            {
                // Exceptions become Error events, and MessageMap stops the monitor loop when it
                // receives one.
                Owner.PostEvent(this.GetType(), exp);
            }
            return JobResult.Destroy;
        }
    }

    /// <summary>
    /// Stop monitor job.
    /// </summary>
    public class JobStopMonitor
    {
        /// <summary>
        /// Constructor of the stop monitor job class.
        /// </summary>
        public JobStopMonitor()
        {   //none
        }
    }
}
