using ZalviVo.DynamicMeas;
using System;
using System.Collections.Generic;

namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// write setting job.
    /// </summary>
    public class JobWriteSetting : JobBase
    {
        /// <summary>
        /// Row index into MessageMap's sync table. It must be unique among the jobs and stay below
        /// the 100 rows created there.
        /// </summary>
        public const int SyncID = 1; // Queue ID for synchronization

        /// <summary>
        /// Constructor of the write setting job class.
        /// </summary>
        /// <param name="owner">thread for processing this job</param>
        public JobWriteSetting(ThreadBase owner)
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
                    // When every thread finishes, MessageMap rebuilds the monitor buffers from
                    // each meter's UseChs.
                    meter.DoWriteSetting();
                    Owner.PostEvent(this.GetType(), EventType.Complete);
                }
                else
                {
                    Owner.PostEvent(this.GetType(), EventType.Cancel);
                }
            }
            catch (Exception exp)
            {
                // Exceptions become Error events. Any non-Initial outcome still triggers that
                // buffer rebuild.
                Owner.PostEvent(this.GetType(), exp);
            }
            return JobResult.Destroy;
        }
    }
}
