using System;
using System.Collections.Generic;


namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// write data number job.
    /// </summary>
    public class JobWriteDataNum : JobBase
    {
        /// <summary>
        /// Row index into MessageMap's sync table. It must be unique among the jobs and stay below
        /// the 100 rows created there.
        /// </summary>
        public const int SyncID = 8; // Queue ID for synchronization
        /// <summary>
        /// DataNum and PreNum must be assigned before the job runs. Every meter receives the same
        /// pair.
        /// </summary>
        public int DataNum;
        public int PreNum;

        /// <summary>
        /// Constructor of the write data number job class.
        /// </summary>
        /// <param name="owner">thread for processing this job</param>
        public JobWriteDataNum(ThreadBase owner)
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
                    meter.DoWriteDataNum(DataNum, PreNum);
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
