using System;
using System.Collections.Generic;

namespace ZalviVo.DynamicMeas
{
  /// <summary>
  /// Triggert Measument Job.
  /// </summary>
  public class JobToriggerMeas : JobBase
  {
    /// <summary>
    /// Row index into MessageMap's sync table. It must be unique among the jobs and stay below the
    /// 100 rows created there.
    /// </summary>
    public const int SyncID = 10; // Queue ID for synchronization

    /// <summary>
    /// Constructor of the Triggert measument job class.
    /// </summary>
    /// <param name="owner">thread for processing this job</param>
    public JobToriggerMeas(ThreadBase owner)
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
        // With the interface disabled, Cancel is posted and nothing is sent to the meter.
        if (meter.IsEnableInterface)
        {
          meter.DoToriggerMeas();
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
      // Always returns Destroy. The outcome travels only through the posted event.
      return JobResult.Destroy;
    }
  }
}
