using System;
using System.Collections.Generic;

namespace ZalviVo.DynamicMeas
{
  /// <summary>
  /// Write Triggert Level job.
  /// </summary>
  public class JobWriteToriggerLv : JobBase
  {
    /// <summary>
    /// Row index into MessageMap's sync table. It must be unique among the jobs and stay below the
    /// 100 rows created there.
    /// </summary>
    public const int SyncID = 9; // Queue ID for synchronization
    /// <summary>
    /// Must be assigned before the job runs. Every meter receives the same array.
    /// </summary>
    public ToriggerLv[] tgls;

    /// <summary>
    /// Constructor of the write trigger level job class.
    /// </summary>
    /// <param name="owner">thread for processing this job</param>
    public JobWriteToriggerLv(ThreadBase owner)
      : base(owner)
    { }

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
          meter.DoWriteToriggerLv(tgls);
          Owner.PostEvent(this.GetType(), EventType.Complete);
        }
        else
        {
          Owner.PostEvent(this.GetType(), EventType.Cancel);
        }
      }
      catch (Exception exp)
      {
        // Exceptions become Error events so that MessageMap still receives one answer per thread.
        Owner.PostEvent(this.GetType(), exp);
      }
      return JobResult.Destroy;
    }
  }
}
