/*
 * Runs a hidden form that turns each job requested by the owning MeterManage into one background
 * ThreadMeter job per connected meter, then merges the threads' replies into one response for the
 * main form. Owner_ManageEvent picks a Do method by the job type's name, and that method resets
 * the job's row in ThreadSync and starts the job on every thread. Replies come back through
 * Meter_ThreadEvent, where EventSyncer sets the sender's bit in the row; only when the bits equal
 * SyncSafe is a single result posted through ManageResponse with BeginInvoke on the main form.
 * Monitor and status jobs re-issue themselves after each completed round until their Stop job
 * clears the run flag, and monitor rounds fill the TempMonitBuff columns that the UI drains with
 * GetTempMonitor. JobConnect has to come first, because the other Do methods post Cancel while
 * ThreadList is null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ZalviVo.Properties;

namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// Kept invisible. It holds the per-meter threads, the reply sync table and the monitor
    /// buffers, and it talks to the UI only through ManageResponse and the public query members.
    /// </summary>
    public class MessageMap : Form
    {
        #region フィールド
        /// <summary>
        /// One ThreadMeter per meter, at the same index as in Meters; null means not connected, and
        /// every Do method except DoConnect checks this first.
        /// </summary>
        private List<ThreadMeter> ThreadList;
        /// <summary>
        /// One row per job SyncID, holding the mask of threads that sent Initial, the mask that
        /// finished, the highest EventType seen and the last error text.
        /// </summary>
        private DataTable ThreadSync;
        /// <summary>
        /// Bit i is set for each thread index i, so with 3 meters it is 0b111 = 7; a job is
        /// finished when a row's mask equals this value.
        /// </summary>
        private int SyncSafe;
        private MeterArray Meters;
        /// <summary>
        /// While true, each completed monitor round starts the next one; DoStopMonitor clears it,
        /// and the round in flight then ends the loop.
        /// </summary>
        private bool RunMonitor;
        private object LockMonitor;
        /// <summary>
        /// DateTime.MinValue means no snapshot has been taken yet; the first AppendMonitorData sets
        /// it, so elapsed times start near zero.
        /// </summary>
        private DateTime TimeFirstMonitor;
        /// <summary>
        /// Column 0 holds the elapsed TimeSpan of each snapshot and each further column holds one
        /// channel's values, all kept aligned by row; guarded by LockMonitor.
        /// </summary>
        private CircularBuffer<object>[] TempMonitBuff;
        /// <summary>
        /// Same role as RunMonitor, but for the status polling loop.
        /// </summary>
        private bool RunStatus;
        /// <summary>
        /// Shared by PostResponse and MainForm_FormClosed, so ManageResponse cannot be cleared
        /// between the null check and BeginInvoke.
        /// </summary>
        private object LockFormDispose;

        private const string ColInitEvent = "Initial";
        private const string ColEndEvent = "Ending";
        private const string ColPriority = "Priority";
        private const string ColErrorMsg = "Error";
        #endregion

        #region コンストラクタ
#pragma warning disable CS8618
        public MessageMap(MeterManage owner)
        {
            // Minimized, left out of the taskbar and hidden on Load, so the window never shows.
            WindowState = FormWindowState.Minimized;
            ShowInTaskbar = false;

            Load += MessageMap_Load;

            // From here on, the owner drives this object only through these two events: jobs come
            // in through ManageEvent and teardown through ManageDispose.
            owner.ManageDispose += Owner_ManageDispose;
            owner.ManageEvent += Owner_ManageEvent;

            // When the main form closes, responses stop, because MainForm_FormClosed clears the
            // handler.
            MainForm = owner.MainForm;
            if (MainForm != null)
            { MainForm.FormClosed += MainForm_FormClosed; }
            ManageResponse = null;
            LockFormDispose = new object();

            // Sets LockMonitor before any job can touch the monitor buffers.
            InitialMember();
        }
#pragma warning restore CS8618
        #endregion

        #region イベント応答
        private Form MainForm;
        public event ThrEventHandle? ManageResponse;

        private void MainForm_FormClosed(object? sender, FormClosedEventArgs e)
        {
            // Once this runs, PostResponse finds no handler and posts nothing more to the closed
            // form.
            lock (LockFormDispose)
            { ManageResponse = null; }
        }
        #endregion

        #region メンバー変数
        /// <summary>
        /// メンバー変数初期化
        /// </summary>
        private void InitialMember()
        {
            ThreadList = null;
            ThreadSync = null;
            SyncSafe = 0;
            Meters = null;
            RunMonitor = false;
            LockMonitor = new object();
            TimeFirstMonitor = DateTime.MinValue;
            TempMonitBuff = null;
            RunStatus = false;
        }
        #endregion

        #region プロパティ
        /// <summary>MainFormを設定</summary>
        public void SetMainForm(Form form)
        {
            // Hooks FormClosed on the new form too, so closing it stops responses the same way.
            MainForm = form;
            if (MainForm != null)
            { MainForm.FormClosed += MainForm_FormClosed; }
        }

        /// <summary>モニタテンポラリ数を返します</summary>
        public int CountTempMonitor()
        {
            // Returns 0 until a completed JobWriteSetting has created the buffers.
            if (TempMonitBuff == null)
            { return 0; }
            // Column 0 gets one entry per snapshot, so its count is the number of snapshots not
            // yet drained.
            lock (LockMonitor)
            { return TempMonitBuff[0].Count; }
        }

        /// <summary>モニタテンポラリを取り出します</summary>
        public void GetTempMonitor(CircularBuffer<object>[] buff)
        {
            // Moves every pending snapshot into the caller's buffers, whose column layout must
            // match this one: time first, then channels in meter order.
            lock (LockMonitor)
            {
                while (TempMonitBuff[0].Count > 0)
                {
                    // A whole snapshot is moved across every column before the next one, so rows
                    // stay aligned by time.
                    for (int idx = 0; idx < buff.Length; idx++)
                    {
                        // A full caller buffer drops its oldest entry first, which makes it a
                        // sliding window of the newest snapshots.
                        if (buff[idx].Count >= buff[idx].Available)
                        { buff[idx].EraseFirst(); }
                        buff[idx].InsertLast(TempMonitBuff[idx][0]);
                        TempMonitBuff[idx].EraseFirst();
                    }
                }
            }
        }

        /// <summary>スレッド起動中であるか返します</summary>
        public bool IsEnable
        {
            get
            {
                // Not connected means not enabled; when connected, every meter's interface must be
                // enabled, and an empty meter list counts as enabled.
                if (ThreadList == null)
                { return false; }
                bool rtn = true;
                foreach (MeterBase meter in Meters)
                { rtn = rtn && meter.IsEnableInterface; }
                return rtn;
            }
        }
        /// <summary>動的測定を実施中であるか返します</summary>
        public bool IsMeasBlock
        {
            // Relies on the MeasStatus enum order: Writing or Measuring on any meter, or DADISP
            // creation running on any meter, blocks other work.
            get
            { return MeasStatus >= MeasStatus.Writing || IsCreatingDadisp; }
        }

        /// <summary>メーター情報の複製を返します</summary>
        public MeterArray CloneMeters()
        {
            if (Meters == null)
            { return null; }
            // Returns null when not connected, and also when Clone gives something other than a
            // MeterArray.
            return Meters.Clone() as MeterArray;
        }
        /// <summary>カード登録数を配列で返します</summary>
        public int[] CardSpace()
        {
            if (Meters == null)
            { return null; }
            int[] rtn = new int[Meters.Count];
            for (int i = 0; i < Meters.Count; i++)
            { rtn[i] = Meters[i].CardSpace; }
            return rtn;
        }
        /// <summary>カード登録数のワースト値を返します</summary>
        public int CardSpacePri
        {
            get
            {
                // Returns 0 when not connected; with a meter list that is empty, the loop does not
                // run and int.MaxValue is returned.
                int[] cards = CardSpace();
                if (cards == null)
                { return 0; }
                // Starts at int.MaxValue so the first card count always wins; the result is the
                // smallest free card space over all meters.
                int rtn = int.MaxValue;
                for (int i = 0; i < cards.Length; i++)
                { rtn = Math.Min(rtn, cards[i]); }
                return rtn;
            }
        }

        /// <summary>メーターステータスを配列で返します</summary>
        public MeasStatus[] GetMeasStatusAll()
        {
            if (Meters == null)
            { return null; }
            MeasStatus[] rtn = new MeasStatus[Meters.Count];
            for (int i = 0; i < Meters.Count; i++)
            { rtn[i] = Meters[i].MeasStatus; }
            return rtn;
        }
        /// <summary>記録ステータスのワースト値を返します</summary>
        public MeasStatus MeasStatus
        {
            get
            {
                MeasStatus[] statuses = GetMeasStatusAll();
                if (statuses == null)
                { return MeasStatus.Standby; }
                // Takes the highest value in enum order Standby < PreMeasuring < Writing <
                // Measuring; with no meters the result is Standby.
                MeasStatus rtn = MeasStatus.Standby;
                for (int i = 0; i < statuses.Length; i++)
                {
                    if (rtn < statuses[i])
                    { rtn = statuses[i]; }
                }
                return rtn;
            }
        }

        /// <summary>メーターの進捗状況を出力する</summary>
        public int[] ReadProgress()
        {
            if (Meters == null)
            { return null; }
            int[] rtn = new int[Meters.Count];

            for (int i = 0; i < Meters.Count; i++)
            {
                // A total of 0 gives 0% rather than dividing by zero.
                if (Meters[i].ReadTotalSize != 0)
                {
                    var pre = (double)Meters[i].ReadCompleteSize / Meters[i].ReadTotalSize;
                    // Rounds to the nearest whole percent, with halves going to the even number:
                    // 1/3 gives 33, and 1/8 gives 12.5, which rounds to 12.
                    rtn[i] = (int)Math.Round(pre * 100);
                }
                else
                { rtn[i] = 0; }
            }
            return rtn;
        }

        /// <summary>デバイスからDADISP自動生成中であるか返します</summary>
        public bool[] CreatingDadisp()
        {
            if (Meters == null)
            { return null; }
            bool[] rtn = new bool[Meters.Count];
            for (int i = 0; i < Meters.Count; i++)
            { rtn[i] = Meters[i].IsCreateDadisp; }
            return rtn;
        }
        /// <summary>デバイスからDADISP自動生成中であるか返します</summary>
        public bool IsCreatingDadisp
        {
            get
            {
                bool[] creates = CreatingDadisp();
                if (creates == null)
                { return false; }
                bool rtn = false;
                // True if any meter is creating DADISP; false when there are none.
                for (int i = 0; i < creates.Length; i++)
                { rtn |= creates[i]; }
                return rtn;
            }
        }
        #endregion

        #region イベント処理
        /// <summary>ThreadIDを受け取り、スレッドリストのインデックスを返す</summary>
        private int GetIndex(int idThread)
        {
            // A linear search by ThreadID that gives the bit position EventSyncer uses; -1 when no
            // thread matches.
            for (int i = 0; i < ThreadList.Count; i++)
            {
                if (ThreadList[i].ThreadID == idThread)
                { return i; }
            }
            return -1;
        }

        /// <summary>複数スレッドの戻り値を纏める</summary>
        private bool EventSyncer(int idSync, ThrEventArgs e)
        {
            // Returns true only for the reply that completes the set, so the caller posts exactly
            // one merged response per job round.
            DataRow drSync = ThreadSync.Rows[idSync];
            int idThread = GetIndex(e.ThreadID);
            // Connect
            if (e.Type == EventType.Initial)
            {
                // Initial replies are counted on their own mask and end the call here, without
                // touching the priority or end mask.
                drSync[ColInitEvent] = (int)drSync[ColInitEvent] | 1 << idThread;
                return (int)(drSync[ColInitEvent]) == SyncSafe;
            }
            // エラー
            else if (e.Type == EventType.Error)
            {
                // An error with empty text is stored as the generic unknown-error message; a later
                // error from another thread overwrites an earlier one.
                if (string.IsNullOrEmpty((string)e.Object))
                { drSync[ColErrorMsg] = Resources.ErrUnknown; }
                else
                { drSync[ColErrorMsg] = e.Object; }
            }
            // 優先度設定
            drSync[ColPriority] = (EventType)drSync[ColPriority] > e.Type ? drSync[ColPriority] : e.Type;
            // Priority (computed just above) keeps the highest EventType in the order Initial <
            // Complete < Cancel < Error, so one failing thread makes the merged result Error.
            // Example: replies Complete, Error, Complete give Error.
            drSync[ColEndEvent] = (int)drSync[ColEndEvent] | 1 << idThread;

            // With SyncSafe 7, end masks of 1 and then 5 return false; the third thread raises the
            // mask to 7 and returns true.
            return (int)drSync[ColEndEvent] == SyncSafe;
        }

        /// <summary>スレッド情報を初期化する</summary>
        private void ResetSyncObject(int idSync)
        {
            // Clears both masks, sets the priority back to 0 (the lowest EventType) and empties
            // the error, so a new round is not merged with the last one.
            ThreadSync.Rows[idSync].ItemArray = new object[] { 0, 0, 0, string.Empty };
        }

        private void PostResponse(ThrEventArgs args)
        {
            lock (LockFormDispose)
            {
                // Stamps the time of posting, not the time the thread finished.
                args.Time = DateTime.Now;
                object[] param = new object[] { this, args };
                try
                {
                {   // MainFormのイベント発火
                    // BeginInvoke runs the handler asynchronously on the main form's UI thread
                    // with (this, args), so worker threads never call UI code directly.
                    if (ManageResponse != null)
                    { MainForm.BeginInvoke(ManageResponse, param); }
                }
                }
                catch (Exception)
                { return; }
            }
        }
        /// <summary>イベント発火</summary>
        public void PostResponse(Type job, EventType type, object obj)
        {
            ThrEventArgs args = new ThrEventArgs();
            args.Job = job;
            args.Type = type;
            args.Object = obj;
            PostResponse(args);
        }
        /// <summary>イベント発火</summary>
        public void PostResponse(Type job, EventType type)
        {
            ThrEventArgs args = new ThrEventArgs();
            args.Job = job;
            args.Type = type;
            args.Object = null;
            PostResponse(args);
        }
        /// <summary>エラー発火</summary>
        public void PostResponse(Type job, Exception ex)
        {
            ThrEventArgs args = new ThrEventArgs();
            args.Job = job;
            args.Type = EventType.Error;
            // Only the exception's message travels to the UI, as an Error response.
            args.Object = ex.Message;
            PostResponse(args);
        }
        #endregion

        #region MessageMapメソッド
        /// <summary>最小化最大化の動作をご自由に</summary>
        private void MessageMap_Load(object? sender, EventArgs e)
        {
            // Hides the window even if it is shown.
            this.Hide();
        }

        /// <summary>スレッド処理のジョブ起動</summary>
        private void Owner_ManageEvent(Type job, object obj)
        {
            // Jobs are matched by type name; an unknown name does nothing, and obj is cast to the
            // type each job expects.
            switch (job.Name)
            {
                case "JobClose":
                    DoClose();
                    break;
                case "JobConnect":
                    DoConnect(obj as MeterArray);
                    break;
                case "JobWriteSetting":
                    DoWriteSetting();
                    break;
                case "JobMonitor":
                    DoStartMonitor();
                    break;
                case "JobStopMonitor":
                    DoStopMonitor();
                    break;
                case "JobInitBalance":
                    DoInitBalance(obj as int[]);
                    break;
                case "JobStatus":
                    DoStartStatus();
                    break;
                case "JobStopStatus":
                    DoStopStatus();
                    break;
                case "JobCreateDataFile":
                    DoCreateDataFile();
                    break;
                case "JobDynamicMeas":
                    DoDynamicMeas();
                    break;
                case "JobHolt":
                    DoHolt();
                    break;
                case "JobWriteDataNum":
                    // Expects an int array whose first two entries are the data number and the pre
                    // value.
                    DoWriteDataNum(((int[])obj)[0], ((int[])obj)[1]);
                    break;
                case "JobWriteToriggerLv":
                    DoWriteToriggerLv(obj as ToriggerLv[]);
                    break;
                case "JobToriggerMeas":
                    DoToriggerMeas();
                    break;
            }
        }

        /// <summary>Managerを廃棄</summary>
        private void Owner_ManageDispose()
        {
            // Stops and joins the threads before the form is disposed.
            DoClose();
            this.Dispose();
        }

        /// <summary>スレッド廃棄</summary>
        private void DoClose()
        {
            // Without threads, the close is answered with Cancel.
            if (ThreadList == null)
            { PostResponse(typeof(JobClose), EventType.Cancel); return; }
            // Every thread is told to end before any is waited on, so they shut down together
            // rather than one after another.
            foreach (ThreadMeter thread in ThreadList)
            { thread.Ending(); }
            foreach (ThreadMeter thread in ThreadList)
            { thread.WaitForDispose(); }
            // Clears ThreadList, Meters, SyncSafe and the monitor state, so later jobs are
            // cancelled until the next connect.
            InitialMember();
            PostResponse(typeof(JobClose), EventType.Complete);
        }
        /// <summary>デバイス接続</summary>
        private void DoConnect(MeterArray meters)
        {
            // Closes any earlier connection first; this also posts a JobClose response, Cancel or
            // Complete, ahead of the connect result.
            DoClose();
            Meters = meters;
            ThreadList = new List<ThreadMeter>();
            // Sync情報の登録
            ThreadSync = new DataTable();
            // The table schema below, and its 100 zeroed rows, serve every job. A job's SyncID
            // picks its row, so SyncIDs must lie from 0 to 99; the connect row starts zeroed and
            // is not reset.
            ThreadSync.Columns.Add(ColInitEvent, typeof(int));
            ThreadSync.Columns.Add(ColEndEvent, typeof(int));
            ThreadSync.Columns.Add(ColPriority, typeof(EventType));
            ThreadSync.Columns.Add(ColErrorMsg, typeof(string));
            // ジョブの配置は以下の進行上の添え字に依存
            for (int i = 0; i < 100; i++)
            { ThreadSync.Rows.Add(0, 0, 0, string.Empty); }
            // 接続数分スレッドを生成
            for (int i = 0; i < Meters.Count; i++)
            {
                ThreadMeter thread = new ThreadMeter(this);
                thread.ThreadEvent += Meter_ThreadEvent;
                ThreadList.Add(thread);
                // SyncSafe is an int, so this mask holds one bit for each thread index from 0 to
                // 31.
                SyncSafe |= (1 << i);
            }
            // 接続
            for (int i = 0; i < ThreadList.Count; i++)
            { ThreadList[i].ConnectJob(Meters[i]); }
        }

        /// <summary>設定を機器に適用する</summary>
        private void DoWriteSetting()
        {
            if (ThreadList == null)
            { PostResponse(typeof(JobWriteSetting), EventType.Cancel); return; }
            ResetSyncObject(JobWriteSetting.SyncID);
            foreach (ThreadMeter thread in ThreadList)
            { thread.WriteSettingJob(); }
        }

        private void DoStartMonitor()
        {
            if (ThreadList == null)
            { PostResponse(typeof(JobMonitor), EventType.Cancel); return; }
            // Resetting the start time makes the elapsed times of this monitor run begin at zero.
            RunMonitor = true;
            TimeFirstMonitor = DateTime.MinValue;
            DoMonitor();
        }

        private void DoMonitor()
        {
            // Each monitor round reuses one sync row, so a round must finish before the next
            // reset; OnMonitor only starts the next round after that.
            ResetSyncObject(JobMonitor.SyncID);
            foreach (ThreadMeter thread in ThreadList)
            { thread.MonitorJob(); }
        }

        private void DoStopMonitor()
        {
            if (ThreadList == null)
            { PostResponse(typeof(JobStopMonitor), EventType.Cancel); return; }
            // Only lowers the flag; the round in flight finishes, and OnMonitor then posts
            // JobStopMonitor Complete.
            RunMonitor = false;
        }

        /// <summary>縮退平衡を実施する</summary>
        private void DoInitBalance(int[] balNums)
        {
            if (ThreadList == null)
            { PostResponse(typeof(JobInitBalance), EventType.Cancel); return; }
            ResetSyncObject(JobInitBalance.SyncID);

            // デバイスごとの縮退平衡対象数を登録する
            List<int>[] balancer = new List<int>[Meters.Count];
            // Every device gets a list, so every thread gets a balance job, even with an empty
            // channel array.
            for (int i = 0; i < Meters.Count; i++)
            { balancer[i] = new List<int>(); }

            foreach (int balNum in balNums)
            {
                // Global channel numbers are split into device and channel indexes; numbers that
                // do not convert are skipped.
                if (Meters.ConvertIndex(balNum, out int idDev, out int idCh))
                { balancer[idDev].Add(idCh); }
            }
            // スレッド分実行する
            for (int i = 0; i < ThreadList.Count; i++)
            {
                // Each device gets its channels in ascending order, whatever order balNums had.
                balancer[i].Sort();
                ThreadList[i].InitBalanceJob(balancer[i].ToArray());
            }
        }

        /// <summary>メーターの状態表示を開始する</summary>
        private void DoStartStatus()
        {
            if (ThreadList == null)
            { PostResponse(typeof(JobStatus), EventType.Cancel); return; }
            RunStatus = true;
            DoStatus();
        }
        /// <summary>メーターの状態を表示する</summary>
        private void DoStatus()
        {
            ResetSyncObject(JobStatus.SyncID);
            foreach (ThreadMeter thread in ThreadList)
            { thread.StatusJob(); }
        }
        /// <summary>メーターの状態表示を停止する</summary>
        private void DoStopStatus()
        {
            if (ThreadList == null)
            { PostResponse(typeof(JobStopStatus), EventType.Cancel); return; }
            // As with monitoring, the running status round ends the loop and posts JobStopStatus
            // Complete.
            RunStatus = false;
        }

        private void DoCreateDataFile()
        {
            if (ThreadList == null)
            { PostResponse(typeof(JobCreateDataFile), EventType.Cancel); return; }
            ResetSyncObject(JobCreateDataFile.SyncID);
            foreach (ThreadMeter thread in ThreadList)
            { thread.CreateDataFileJob(); }
        }
        /// <summary>動的測定を開始する</summary>
        private void DoDynamicMeas()
        {
            if (ThreadList == null)
            { PostResponse(typeof(JobDynamicMeas), EventType.Cancel); return; }
            ResetSyncObject(JobDynamicMeas.SyncID);
            foreach (ThreadMeter thread in ThreadList)
            { thread.DynamicMeasJob(); }
        }
        /// <summary>動的測定を中断する</summary>
        private void DoHolt()
        {
            if (ThreadList == null)
            { PostResponse(typeof(JobHolt), EventType.Cancel); return; }
            ResetSyncObject(JobHolt.SyncID);
            foreach (ThreadMeter thread in ThreadList)
            { thread.HoltJob(); }
        }

        /// <summary>データ番号の書込み</summary>
        private void DoWriteDataNum(int data, int pre)
        {
            if (ThreadList == null)
            { PostResponse(typeof(JobWriteDataNum), EventType.Cancel); return; }
            ResetSyncObject(JobWriteDataNum.SyncID);
            foreach (ThreadMeter thread in ThreadList)
            { thread.WriteDataNumJob(data, pre); }
        }

        /// <summary>トリガレベルを機器に適用する</summary>
        private void DoWriteToriggerLv(ToriggerLv[]? tgls)
        {
            if (ThreadList == null)
            { PostResponse(typeof(JobWriteToriggerLv), EventType.Cancel); return; }
            ResetSyncObject(JobWriteToriggerLv.SyncID);
            foreach (ThreadMeter thread in ThreadList)
            { thread.WriteToriggerLvJob(tgls); }
        }

        /// <summary>トリガ計測を実施する</summary>
        private void DoToriggerMeas()
        {
            if (ThreadList == null)
            { PostResponse(typeof(JobToriggerMeas), EventType.Cancel); return; }
            ResetSyncObject(JobToriggerMeas.SyncID);
            foreach (ThreadMeter thread in ThreadList)
            { thread.ToriggerMeasJob(); }
        }

        /// <summary>スレッド処理が終了するとイベントを受け取る</summary>
        private void Meter_ThreadEvent(object sender, ThrEventArgs e)
        {
            // Replies that arrive after a close are ignored.
            if (ThreadList == null)
            { return; }

            // Only jobs started per thread are routed here; a job with its own handler adds
            // behaviour after the merged reply.
            switch (e.Job.Name)
            {
                case "JobConnect":
                    OnThreadEvent(e, JobConnect.SyncID);
                    break;
                case "JobWriteSetting":
                    OnWriteSetting(e);
                    break;
                case "JobMonitor":
                    OnMonitor(e);
                    break;
                case "JobInitBalance":
                    OnThreadEvent(e, JobInitBalance.SyncID);
                    break;
                case "JobStatus":
                    OnStatus(e);
                    break;
                case "JobCreateDataFile":
                    OnThreadEvent(e, JobCreateDataFile.SyncID);
                    break;
                case "JobDynamicMeas":
                    OnThreadEvent(e, JobDynamicMeas.SyncID);
                    break;
                case "JobHolt":
                    OnThreadEvent(e, JobHolt.SyncID);
                    break;
                case "JobWriteDataNum":
                    OnThreadEvent(e, JobWriteDataNum.SyncID);
                    break;
                case "JobWriteToriggerLv":
                    OnThreadEvent(e, JobWriteToriggerLv.SyncID);
                    break;
                case "JobToriggerMeas":
                    OnThreadEvent(e, JobToriggerMeas.SyncID);
                    break;
            }
        }

        /// <summary>全スレッドの応答が揃ったら結果を通知する</summary>
        private void OnThreadEvent(ThrEventArgs e, int idSync)
        {
            if (EventSyncer(idSync, e) == true)
            {
                DataRow drSync = ThreadSync.Rows[idSync];
                // 優先度
                EventType priority = e.Type == EventType.Initial ? EventType.Initial : (EventType)drSync[ColPriority];
                // For an Initial round this posts Initial; otherwise it posts the highest priority
                // seen, together with the last error text or an empty string.
                PostResponse(e.Job, priority, drSync[ColErrorMsg]);
            }
        }
        /// <summary>設定書込み時</summary>
        private void OnWriteSetting(ThrEventArgs e)
        {
            if (EventSyncer(JobWriteSetting.SyncID, e) == true)
            {
                DataRow drSync = ThreadSync.Rows[JobWriteSetting.SyncID];
                // 優先度
                EventType priority = e.Type == EventType.Initial ? EventType.Initial : (EventType)drSync[ColPriority];
                // The merged write-setting result goes to the UI before the buffers are rebuilt.
                PostResponse(e.Job, priority, drSync[ColErrorMsg]);
                // DADISP生成用のバッファー生成
                if (priority != EventType.Initial)
                {
                    // One time column plus one column per used channel of every meter: two meters
                    // with 4 and 2 used channels give 7 columns.
                    int cntBuff = 1;
                    foreach (MeterBase met in Meters)
                    {
                        if (met.UseChs != null)
                        { cntBuff += met.UseChs.Length; }
                    }
                    lock (LockMonitor)
                    {
                        // Built again after every finished write, even after Cancel or Error, so
                        // earlier monitor data is dropped; each column holds 2^17 = 131072
                        // entries.
                        TempMonitBuff = new CircularBuffer<object>[cntBuff];
                        for (int i = 0; i < cntBuff; i++)
                        { TempMonitBuff[i] = new CircularBuffer<object>((int)Math.Pow(2, 17)); }
                    }
                }
            }
        }

        private void OnMonitor(ThrEventArgs e)
        {
            if (EventSyncer(JobMonitor.SyncID, e) == true)
            {
                DataRow drSync = ThreadSync.Rows[JobMonitor.SyncID];
                // 優先度
                EventType priority = e.Type == EventType.Initial ? EventType.Initial : (EventType)drSync[ColPriority];
                // The monitor Complete itself is never posted, because the data reaches the UI
                // through GetTempMonitor; Cancel and Initial post nothing and the loop stops.
                switch (priority)
                {
                    case EventType.Complete:
                        AppendMonitorData();
                        if (RunMonitor == true)
                        { DoMonitor(); }
                        else
                        { PostResponse(typeof(JobStopMonitor), EventType.Complete); }
                        break;
                    case EventType.Error:
                        PostResponse(e.Job, priority, drSync[ColErrorMsg]);
                        break;
                }
            }
        }
        /// <summary>LED表示周期でモニタデータを内部記憶する</summary>
        private void AppendMonitorData()
        {
            // This is the first snapshot since DoStartMonitor.
            if (TimeFirstMonitor == DateTime.MinValue)
            { TimeFirstMonitor = DateTime.Now; }

            lock (LockMonitor)
            {
                // Before a completed JobWriteSetting has built the buffers, snapshots are dropped.
                if (TempMonitBuff != null)
                {
                    int idTempHead = 1;
                    TimeSpan ts = DateTime.Now - TimeFirstMonitor;
                    TempMonitBuff[0].InsertLast(ts);
                    // Columns are filled in meter order, so each meter's MonitValue must hold as
                    // many values as its UseChs had when OnWriteSetting built the layout.
                    foreach (MeterBase meter in Meters)
                    {
                        foreach (float val in meter.MonitValue)
                        { TempMonitBuff[idTempHead++].InsertLast(val); }
                    }
                }
            }
        }

        /// <summary>ステータス更新時</summary>
        private void OnStatus(ThrEventArgs e)
        {
            if (EventSyncer(JobStatus.SyncID, e) == true)
            {
                DataRow drSync = ThreadSync.Rows[JobStatus.SyncID];
                // 優先度
                EventType priority = e.Type == EventType.Initial ? EventType.Initial : (EventType)drSync[ColPriority];
                // Each Complete round posts JobStatus Complete while polling runs; an Error posts
                // the error and stops the loop.
                switch (priority)
                {
                    case EventType.Complete:
                        if (RunStatus == true)
                        {
                            // DADISP自動生成の実行
                            bool isStopDev = true;
                            // A data-file job starts only when every meter reports DADISP
                            // creation; with no meters the AND stays true.
                            foreach (MeterBase met in Meters)
                            {
                                isStopDev &= met.IsCreateDadisp;
                            }
                            if (isStopDev == true)
                            { DoCreateDataFile(); }

                            // Status polling goes on alongside any data-file job just started,
                            // since each job uses its own sync row.
                            DoStatus();
                            PostResponse(typeof(JobStatus), EventType.Complete);
                        }
                        else
                        { PostResponse(typeof(JobStopStatus), EventType.Complete); }

                        break;
                    case EventType.Error:
                        PostResponse(e.Job, priority, drSync[ColErrorMsg]);
                        break;
                }
            }
        }
        #endregion
    }
}
