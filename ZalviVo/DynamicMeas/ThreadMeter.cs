using System.Windows.Forms;

namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// Implementation of bodies of threads for dynamic measurement.
    /// </summary>
    public class ThreadMeter : ThreadBase
    {
        /// <summary>
        /// Declaration of the meter
        /// </summary>
        public MeterBase Meter;

        /// <summary>
        /// Constructor of the ThreadMeter class.
        /// </summary>
        /// <param name="main">Connecting form control</param>
        public ThreadMeter(Control main) : base(main)
        {
            // Stays null until ConnectJob assigns a meter.
            Meter = null;
        }

        /// <summary>
        /// Member function for termination.
        /// </summary>
        protected override void Disposing()
        {
            // With no meter assigned, returns here, so base.Disposing is reached only once
            // ConnectJob has set Meter.
            if(Meter == null )
            {
                return;
            }
            // The meter is closed before base teardown runs.
            Meter.DoClose();
            base.Disposing();
        }

        /// <summary>
        /// Member function for registering connection job.
        /// </summary>
        /// <param name="meter">Declaations of the measure</param>
        public void ConnectJob(MeterBase meter)
        {
            // Meter is assigned before the job is queued because JobConnect reads it through its
            // owner when it runs.
            Meter = meter;
            AddJob(new JobConnect(this));
        }

        /// <summary>
        /// Member function for registering write setting job.
        /// </summary>
        public void WriteSettingJob()
        {
            AddJob(new JobWriteSetting(this));
        }

        /// <summary>
        /// Member function for registering monitor job.
        /// </summary>
        public void MonitorJob()
        {
            AddJob(new JobMonitor(this));
        }

        /// <summary>
        /// Member function for registering initial balance job.
        /// </summary>
        /// <param name="balChs">Balance Ch</param>
        public void InitBalanceJob(int[] balChs)
        {
            JobInitBalance job = new JobInitBalance(this);
            // Channels are set before AddJob so the queued job already holds them.
            job.SubjectChs = balChs;
            AddJob(job);
        }

        /// <summary>
        /// Member function for registering measurement status job.
        /// </summary>
        public void StatusJob()
        {
            AddJob(new JobStatus(this));
        }

        /// <summary>
        /// Member function for registering creat data file job.
        /// </summary>
        public void CreateDataFileJob()
        {
            AddJob(new JobCreateDataFile(this));
        }

        /// <summary>
        /// Member function for registering dynamic mes job.
        /// </summary>
        public void DynamicMeasJob()
        {
            AddJob(new JobDynamicMeas(this));
        }

        /// <summary>
        /// Member function for registering holt job.
        /// </summary>
        public void HoltJob()
        {
            AddJob(new JobHolt(this));
        }

        public void WriteDataNumJob(int data, int pre)
        {
            JobWriteDataNum job = new JobWriteDataNum(this);
            // Both counts are set before the job is queued.
            job.DataNum = data;
            job.PreNum = pre;
            AddJob(job);
        }

    public void WriteToriggerLvJob(ToriggerLv[] tgls)
    {
      JobWriteToriggerLv job = new JobWriteToriggerLv(this);
      // Trigger levels are handed over before queuing; the array is passed by reference, not
      // copied.
      job.tgls = tgls;
      AddJob(job);
    }

    public void ToriggerMeasJob()
    {
      AddJob(new JobToriggerMeas(this));
    }
  }
}
