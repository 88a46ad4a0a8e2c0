/*
 * Runs queued jobs one at a time on a single background task and delivers their events to the UI
 * thread through Control.BeginInvoke. AddJob puts a job into JobsPost under a lock and wakes the
 * loop. ThreadProc moves posted jobs into JobsDoing, where a job replaces any queued job with the
 * same type name, then runs the first job, initialising it once and removing it when DoJob returns
 * Destroy. Ending sets Status and wakes the loop; the loop then raises ThreadDisposing and returns
 * Dispose, which WaitForDispose waits for before Dispose closes the signal.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using System.Windows.Forms;

namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// バックグラウンドスレッドのベースクラス
    /// </summary>
    public class ThreadBase : IDisposable
    {
        /// <summary>
        /// Both events are invoked on MainThread's thread, not the background thread.
        /// </summary>
        public event ThrEventHandle ThreadEvent;
        public event ThrDisposingHandle ThreadDisposing;
        /// <summary>メインスレッドハンドル</summary>
        public Control MainThread;
        /// <summary>操作スレッドハンドル</summary>
        private Task<ThreadStatus> BackThread;
        /// <summary>スレッド状態</summary>
        public ThreadStatus Status { get; private set; }
        /// <summary>待機シグナル</summary>
        private AutoResetEvent WaitSignal;
        /// <summary>スレッド内で実行中JOB</summary>
        protected List<JobBase> JobsDoing;
        /// <summary>JOB追加用リスト</summary>
        private List<JobBase> JobsPost;
        /// <summary>バックグラウンドスレッドID</summary>
        public int ThreadID { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="main">メインスレッド</param>
        public ThreadBase(Control main)
        {
            this.MainThread = main;
            this.Status = ThreadStatus.Run;
            this.BackThread = null;
            this.WaitSignal = new AutoResetEvent(false);
            this.JobsDoing = new List<JobBase>();
            this.JobsPost = new List<JobBase>();
            this.ThreadID = -1;
            // The background task starts from the constructor; ThreadID stays -1 until ThreadProc
            // begins.
            ThreadAsync();
        }

        /// <summary>
        /// 非同期でスレッドを実行
        /// </summary>
        private async void ThreadAsync()
        {
            // BackThread is assigned as soon as Task.Run returns; WaitForDispose spins until it is
            // set.
            this.BackThread = Task.Run(ThreadProc);
            await this.BackThread;
        }

        /// <summary>
        /// スレッド停止請求とリソースを解放します
        /// </summary>
        public virtual void Dispose()
        {
            // The wait handle is closed only after the loop has returned Dispose.
            this.Ending();
            this.WaitForDispose();
            this.WaitSignal.Close();
        }

        /// <summary>
        /// スレッドの停止要求
        /// </summary>
        public virtual void Ending()
        {
            this.Status = ThreadStatus.Ending;
            this.WaitSignal.Set();
        }

        /// <summary>
        /// スレッドリソース開放まで待機
        /// </summary>
        public virtual void WaitForDispose()
        {
            // Sleeps while BackThread is not yet assigned. Result then blocks until the task
            // finishes, and rethrows as AggregateException if ThreadProc threw.
            while (this.BackThread == null || this.BackThread.Result != ThreadStatus.Dispose)
                System.Threading.Thread.Sleep(1);
            this.Status = ThreadStatus.Dispose;
        }

        /// <summary>
        /// イベントハンドラの共有設定
        /// </summary>
        /// <param name="obj">イベント共有スレッド</param>
        public void SetEventHandle(ThreadBase obj)
        {
            // The delegates are copied at this moment; handlers added later to either object are
            // not shared.
            this.ThreadEvent = obj.ThreadEvent;
            this.ThreadDisposing = obj.ThreadDisposing;
        }

        /// <summary>
        /// メインスレッドへのイベント通知
        /// </summary>
        /// <param name="args">イベント引数</param>
        private void PostEvent(ThrEventArgs args)
        {
            // Events are dropped when the form is disposed, once Ending has been requested, or
            // when no handler is attached. Otherwise the handler is queued without waiting.
            if (this.MainThread.IsDisposed) return;
            if (this.Status == ThreadStatus.Ending) return;
            if (this.ThreadEvent == null) return;
            args.ThreadID = this.ThreadID;
            args.Time = DateTime.Now;
            this.MainThread.BeginInvoke(this.ThreadEvent, this, args);
        }

        /// <summary>
        /// メインスレッドへのイベント通知
        /// </summary>
        /// <param name="job">イベントを通知するJOB</param>
        /// <param name="type">イベント種別</param>
        /// <param name="obj">添付データ</param>
        public void PostEvent(Type job, EventType type, object obj)
        {
            ThrEventArgs args = new ThrEventArgs();
            args.Job = job;
            args.Type = type;
            args.Object = obj;
            this.PostEvent(args);
        }

        /// <summary>
        /// メインスレッドへのイベント通知
        /// </summary>
        /// <param name="job">イベントを通知するJOB</param>
        /// <param name="type">イベント種別</param>
        public void PostEvent(Type job, EventType type)
        {
            ThrEventArgs args = new ThrEventArgs();
            args.Job = job;
            args.Type = type;
            args.Object = null;
            this.PostEvent(args);
        }

        /// <summary>
        /// エラー通知イベント
        /// </summary>
        /// <param name="job">イベントを通知するJOB</param>
        /// <param name="ex">例外情報</param>
        public void PostEvent(Type job, Exception ex)
        {
            ThrEventArgs args = new ThrEventArgs();
            args.Job = job;
            args.Type = EventType.Error;
            // Only the exception message crosses to the UI thread.
            args.Object = ex.Message;
            this.PostEvent(args);
        }

        /// <summary>
        /// JOBの追加
        /// </summary>
        /// <param name="job">追加JOB</param>
        public void AddJob(JobBase job)
        {
            // Set runs inside the lock, so the loop wakes after the job is in the list.
            lock (this.JobsPost)
            {
                this.JobsPost.Add(job);
                this.WaitSignal.Set();
            }
        }

        /// <summary>
        /// JOBリスト検索
        /// </summary>
        /// <param name="job">検索JOB</param>
        /// <returns>JOBインデックス</returns>
        private int FindJob(Type job)
        {
            // Jobs are matched by short type name, so same-named classes in different namespaces
            // replace each other.
            for (int i = 0; i < this.JobsDoing.Count; i++)
                if (this.JobsDoing[i].GetType().Name == job.Name)
                    return i;
            return -1;
        }

        /// <summary>
        /// 停止処理
        /// </summary>
        protected virtual void Disposing()
        {
            if (this.MainThread.IsDisposed)
                return;
            if (this.ThreadDisposing == null)
                return;
            this.MainThread.BeginInvoke(this.ThreadDisposing, this, this.ThreadID);
        }

        /// <summary>
        /// 操作スレッドの実行
        /// </summary>
        /// <returns>スレッドの実行結果</returns>
        private ThreadStatus ThreadProc()
        {
            this.ThreadID = Thread.CurrentThread.ManagedThreadId;
            // Status is checked once per pass, so Ending takes effect only after the current DoJob
            // returns.
            while (this.Status != ThreadStatus.Ending)
            {
                lock (this.JobsPost)
                {
                    if (this.JobsPost.Count > 0)
                    {
                        foreach (JobBase job in this.JobsPost)
                        {
                            // A reposted job type replaces the queued one and moves to the end of
                            // the list.
                            int iJob = this.FindJob(job.GetType());
                            if (iJob >= 0) this.JobsDoing.RemoveAt(iJob);
                            this.JobsDoing.Add(job);
                        }
                        this.JobsPost.Clear();
                    }
                }
                // With no jobs, the loop waits up to 100 ms or until AddJob or Ending signals.
                if (this.JobsDoing.Count <= 0)
                    this.WaitSignal.WaitOne(100);
                else
                {
                    // Only the first job runs each pass. While it returns anything other than
                    // Destroy, it runs again and later jobs wait.
                    if (!this.JobsDoing[0].Initial)
                        this.JobsDoing[0].DoInitial();
                    if (this.JobsDoing[0].DoJob() == JobResult.Destroy)
                        this.JobsDoing.RemoveAt(0);
                }
            }
            this.Disposing();
            return ThreadStatus.Dispose;
        }

    }

    /// <summary>
    /// バックグラウンドスレッドからメインスレッドへのイベント通知引数クラス
    /// </summary>
    public class ThrEventArgs : EventArgs
    {
        /// <summary>スレッドID</summary>
        public int ThreadID;
        /// <summary>発生時刻</summary>
        public DateTime Time;
        /// <summary>通知JOB</summary>
        public Type Job;
        /// <summary>イベント種別</summary>
        public EventType Type;
        /// <summary>添付データ</summary>
        public object Object;
    }
}
