using System;
using System.Collections.Generic;

namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// Dynamic Measument Job.
    /// </summary>
    public class JobDynamicMeas : JobBase
    {
        /// <summary>
        /// Row index into MessageMap's sync table. It must be unique among the jobs and stay below
        /// the 100 rows created there.
        /// </summary>
        public const int SyncID = 6; // Queue ID for synchronization

        /// <summary>
        /// Constructor of the Dynamic measument job class.
        /// </summary>
        /// <param name="owner">thread for processing this job</param>
        public JobDynamicMeas(ThreadBase owner)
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
                // This relies on the MeasStatus ordering. A meter already at Writing or any later
                // status gets Cancel instead of a second start.
                if (meter.IsEnableInterface && meter.MeasStatus < MeasStatus.Writing)
                {
                    meter.DoDynamicMeas();
                    Owner.PostEvent(this.GetType(), EventType.Complete);
                }
                else
                {
                    Owner.PostEvent(this.GetType(), EventType.Cancel);
                }
            }
            catch (Exception exp)
            {
                // Exceptions become Error events instead of escaping the worker thread. The job is
                // still destroyed.
                Owner.PostEvent(this.GetType(), exp);
            }
            return JobResult.Destroy;
        }
    }
}
