using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// Initialize balance job.
    /// </summary>
    public class JobInitBalance : JobBase
    {
        /// <summary>
        /// Row index into MessageMap's sync table. It must be unique among the jobs and stay below
        /// the 100 rows created there.
        /// </summary>
        public const int SyncID = 3; // Queue ID for synchronization
        /// <summary>
        /// Must be assigned before the job runs. It is handed to the meter unchanged.
        /// </summary>
        public int[] SubjectChs;     //Subject channel

        /// <summary>
        /// Constructor of the initialize balance job class.
        /// </summary>
        /// <param name="owner">thread for processing this job</param>
        public JobInitBalance(ThreadBase owner)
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
                    meter.DoInitBalance(SubjectChs);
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
                // thread and can complete the round.
                Owner.PostEvent(this.GetType(), exp);
            }
            return JobResult.Destroy;
        }
    }
}
