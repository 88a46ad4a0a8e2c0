using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// Management of a thread to control the integrator.
    /// </summary>
    public class MeterManage : IDisposable
    {
        /// <summary>
        /// Runs the MessageMap message loop. It completes with Dispose once that loop ends.
        /// </summary>
        private Task<ThreadStatus> BackThread;   //background thread
        /// <summary>
        /// Created on the background thread, so that thread owns its window handle. Jobs reach it
        /// through BeginInvoke.
        /// </summary>
        private MessageMap MsgMap;               //message map.

        /// <summary>
        /// Reference to main form.
        /// </summary>
        public Form MainForm { get; private set; }

        public event ManageDisposeHandle ManageDispose;
        public event ManageJobHandle ManageEvent;

        public event ThrEventHandle ResError;
        public event ThrEventHandle ResClosed;
        public event ThrEventHandle ResConnect;
        public event ThrEventHandle ResWriteSetting;
        public event ThrEventHandle ResStopMonitor;
        public event ThrEventHandle ResInitBalance;
        public event ThrEventHandle ResStatus;
        public event ThrEventHandle ResStopStatus;
        public event ThrEventHandle ResReadDadisp;
        public event ThrEventHandle ResDynamicMeas;
        public event ThrEventHandle ResHolt;
        public event ThrEventHandle ResWriteDataNum;
        public event ThrEventHandle ResWriteToriggerLv;
        public event ThrEventHandle ResToriggerMeas;

        /// <summary>
        /// Constructor of the MeterManage class.
        /// </summary>
        public MeterManage()
        {
            Initial(null);
        }

        /// <summary>
        ///  Constructor of the MeterManage class.
        /// </summary>
        /// <param name="form">message create form</param>
        public MeterManage(Form form)
        {
            Initial(form);
        }

        /// <summary>
        /// Initializes the instance of the MeterManage class.
        /// </summary>
        /// <param name="form">Manage form.</param>
        public void Initial(Form form)
        {
            // Initial also serves both constructors. It blocks until the MessageMap exists and has
            // a handle, because BeginInvoke needs a handle.
            MainForm = form;
            BackThread = null;
            MsgMap = null;

            // ThreadAsync returns at its await, so this loop runs while the background thread
            // builds MsgMap.
            ThreadAsync();
            while (MsgMap == null || !MsgMap.IsHandleCreated)
            {
                System.Threading.Thread.Sleep(0);
            }
        }


        /// <summary>
        /// Sets the main form.
        /// </summary>
        /// <param name="form">Manage form</param>
        public void SetMainForm(Form form)
        {
            MainForm = form;
            // Requires Initial to have completed, since MsgMap is used directly.
            MsgMap.SetMainForm(form);
        }


        /// <summary>
        /// Task of the MeterManage class.
        /// </summary>
        private async void ThreadAsync()
        {
            BackThread = Task.Run(() => ThreadProc());
            await BackThread;
        }

        /// <summary>
        /// Procedure of the MeterManage class.
        /// </summary>
        /// <returns>state of thread</returns>
        private ThreadStatus ThreadProc()
        {
            // The form is created inside the task, so its handle and message loop belong to this
            // thread.
            MsgMap = new MessageMap(this);
            MsgMap.Text = "Thread management program";

            //Receive message from MessageMap.
            MsgMap.ManageResponse += new ThrEventHandle(MsgMap_ManageResponse);
            // Blocks until the MessageMap form closes.
            Application.Run(MsgMap);

            return ThreadStatus.Dispose;
        }

        /// <summary>
        /// Function that receives messages from MessageMap.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void MsgMap_ManageResponse(object sender, ThrEventArgs e)
        {
            // Error responses go only to ResError, whatever the job was.
            if (e.Type == EventType.Error)
            {
                if (ResError != null)
                {
                    ResError(this, e);
                }
                return;
            }

            // Dispatch is by job type name. Names without a case, such as a monitor job, raise no
            // event.
            switch (e.Job.Name)
            {
                case "JobClose":
                    if (ResClosed != null)
                    {
                        ResClosed(this, e);
                    }
                    break;
                case "JobConnect":
                    if (ResConnect != null)
                    {
                        ResConnect(this, e);
                    }
                    break;
                case "JobWriteSetting":
                    if (ResWriteSetting != null)
                    {
                        ResWriteSetting(this, e);
                    }
                    break;
                case "JobStopMonitor":
                    if (ResStopMonitor != null)
                    {
                        ResStopMonitor(this, e);
                    }
                    break;
                case "JobInitBalance":
                    if (ResInitBalance != null)
                    {
                        ResInitBalance(this, e);
                    }
                    break;
                case "JobStatus":
                    if (ResStatus != null)
                    {
                        ResStatus(this, e);
                    }
                    break;
                case "JobStopStatus":
                    if (ResStopStatus != null)
                    {
                        ResStopStatus(this, e);
                    }
                    break;
                // A data file job is reported through ResReadDadisp.
                case "JobCreateDataFile":
                    if (ResReadDadisp != null)
                    {
                        ResReadDadisp(this, e);
                    }
                    break;
                case "JobDynamicMeas":
                    if (ResDynamicMeas != null)
                    {
                        ResDynamicMeas(this, e);
                    }
                    break;
                case "JobHolt":
                    if (ResHolt != null)
                    {
                        ResHolt(this, e);
                    }
                    break;
                case "JobWriteDataNum":
                    if (ResWriteDataNum != null)
                    {
                        ResWriteDataNum(this, e);
                    }
                    break;
                case "JobWriteToriggerLv":
                    if (ResWriteToriggerLv != null)
                    {
                        ResWriteToriggerLv(this, e);
                    }
                    break;
                case "JobToriggerMeas":
                    if (ResToriggerMeas != null)
                    {
                        ResToriggerMeas(this, e);
                    }
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// To end the thread task.
        /// </summary>
        public void Dispose()
        {
            // After this, MsgMap is null, so every member that uses it throws, including a second
            // Dispose.
            if (!MsgMap.IsDisposed)
            {
                MsgMap.BeginInvoke(ManageDispose);
            }
            MsgMap = null;

            // Result blocks until the background task ends, that is, until Application.Run
            // returns.
            while (BackThread.Result != ThreadStatus.Dispose)
            {
                System.Threading.Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Registering a completion job.
        /// </summary>
        public void CloseJob()
        {
            if (!MsgMap.IsDisposed)
            {
                // BeginInvoke only queues the job on the MessageMap thread and returns at once. A
                // disposed map silently drops it.
                MsgMap.BeginInvoke(ManageEvent, typeof(JobClose), null);
            }
        }

        /// <summary>
        /// Registering a connection job.
        /// </summary>
        /// <param name="meters">Measument Meter</param>
        public void ConnectJob(MeterArray meters)
        {
            if (!MsgMap.IsDisposed)
            {
                // The meters are cloned, so later edits by the caller do not reach the control
                // thread.
                MsgMap.BeginInvoke(ManageEvent, typeof(JobConnect), meters.Clone());
            }
        }

        /// <summary>
        /// Registering a write setting job.
        /// </summary>
        public void WriteSettingJob()
        {
            if (!MsgMap.IsDisposed)
            {
                MsgMap.BeginInvoke(ManageEvent, typeof(JobWriteSetting), null);
            }
        }

        /// <summary>
        /// Registering a Monitor job.
        /// </summary>
        public void MonitorJob()
        {
            if (!MsgMap.IsDisposed)
            {
                MsgMap.BeginInvoke(ManageEvent, typeof(JobMonitor), null);
            }
        }

        /// <summary>
        /// Registering a Stop monitor job.
        /// </summary>
        public void StopMonitorJob()
        {
            if (!MsgMap.IsDisposed)
            {
                MsgMap.BeginInvoke(ManageEvent, typeof(JobStopMonitor), null);
            }
        }

        /// <summary>
        /// Registering an Initial balance job.
        /// </summary>
        /// <param name="balNums"></param>
        public void InitBalanceJob(int[] balNums)
        {
            if (!MsgMap.IsDisposed)
            {
                // The array is handed over as is, so changes the caller makes afterwards may be
                // seen by the job.
                MsgMap.BeginInvoke(ManageEvent, typeof(JobInitBalance), balNums);
            }
        }

        /// <summary>
        /// Registering a measument status job.
        /// </summary>
        public void StatusJob()
        {
            if (!MsgMap.IsDisposed)
            {
                MsgMap.BeginInvoke(ManageEvent, typeof(JobStatus), null);
            }
        }

        /// <summary>
        /// Registering a stop measument status job.
        /// </summary>
        public void StopStatusJob()
        {
            if (!MsgMap.IsDisposed)
            {
                MsgMap.BeginInvoke(ManageEvent, typeof(JobStopStatus), null);
            }
        }

        /// <summary>
        /// Registering a creat data file of disp.
        /// </summary>
        public void CreateDataFileJob()
        {
            if (!MsgMap.IsDisposed)
            {
                MsgMap.BeginInvoke(ManageEvent, typeof(JobCreateDataFile), null);
            }
        }

        /// <summary>
        /// Registering a dynamic measument job.
        /// </summary>
        public void DynamicMeasJob()
        {
            if (!MsgMap.IsDisposed)
            {
                MsgMap.BeginInvoke(ManageEvent, typeof(JobDynamicMeas), null);
            }
        }

        /// <summary>
        /// Registering a holt job.
        /// </summary>
        public void HoltJob()
        {
            if (!MsgMap.IsDisposed)
            {
                MsgMap.BeginInvoke(ManageEvent, typeof(JobHolt), null);
            }
        }

        public void WriteDataNumJob(int data, int pre)
        {
            if (!MsgMap.IsDisposed)
            {
                // Both counts are packed as { data, pre } in that order.
                MsgMap.BeginInvoke(ManageEvent, typeof(JobWriteDataNum), new int[] { data, pre });
            }
        }

    /// <summary>
    /// Registering a Write Trigger Level job.
    /// </summary>
    /// <param name="tgls"></param>
    public void WriteToriggerLvJob(ToriggerLv[] tgls)
    {
      if (!MsgMap.IsDisposed)
      {
        // The trigger level array is passed without a copy, as with InitBalanceJob.
        MsgMap.BeginInvoke(ManageEvent, typeof(JobWriteToriggerLv), tgls);
      }
    }

    /// <summary>
    /// Registering a Triggert measument job.
    /// </summary>
    public void ToriggerMeasJob()
    {
      if (!MsgMap.IsDisposed)
      {
        MsgMap.BeginInvoke(ManageEvent, typeof(JobToriggerMeas), null);
      }
    }

    /// <summary>
    /// Count number of caches containing temperature monitor data.
    /// </summary>
    /// <returns>Number of caches</returns>
    public int CountTempMonitor()
        {
            // Query members call MsgMap directly on the caller's thread, not through BeginInvoke.
            return MsgMap.CountTempMonitor();
        }

        /// <summary>
        /// Gets an array of temperature data.
        /// </summary>
        /// <param name="buff">Data storage buffer</param>
        public void GetTempMonitor(CircularBuffer<object> [] buff)
        {
            MsgMap.GetTempMonitor(buff);
        }


        /// <summary>
        /// Whether the control thread is allowed or prohibited job control.
        /// </summary>
        public bool IsEnable
        {
            get { return MsgMap.IsEnable; }
        }


        /// <summary>
        /// Whether the control thread is block measurement job or not.
        /// </summary>
        public bool IsMeasBlock
        {
            get { return MsgMap.IsMeasBlock; }
        }

        public MeterArray CloneMeters()
        {
            // Returns MessageMap's meter copy, so it is separate from the one passed to
            // ConnectJob.
            return MsgMap.CloneMeters();
        }

        /// <summary>
        /// Gets the space of all data storage units.
        /// </summary>
        /// <returns>[0]:控制ｲﾝﾃｸﾞﾚｰﾀのﾒﾓﾘ残文字数,[1]:計測ｲﾝﾃｸﾞﾚｰﾀのﾒﾓﾘ残文字数</returns>
        public int[] CardSpaceAll()
        {
            return MsgMap.CardSpace();
        }


        /// <summary>
        /// Gets the space of primary data storage unit.
        /// </summary>
        public int CardSpacePri
        {
            get { return MsgMap.CardSpacePri; }
        }


        /// <summary>
        /// Gets all measument status
        /// </summary>
        /// <returns>Measument status</returns>
        public MeasStatus[] GetMeasStatusAll()
        {
            return MsgMap.GetMeasStatusAll();
        }


        /// <summary>
        /// Gets the measurement status of primary data storage unit.
        /// </summary>
        public MeasStatus MeasStatus
        {
            get { return MsgMap.MeasStatus; }
        }

        public int[] ReadProgress()
        {
            return MsgMap.ReadProgress();
        }

        public bool[] CreatingDadisp()
        {
            return MsgMap.CreatingDadisp();
        }

        public bool IsCreatingDadisp
        {
            get
            {
                return MsgMap.IsCreatingDadisp;
            }
        }
    }
}
