/*
 * Runs a list of JobBase objects on one background task started by the constructor. ThreadProc
 * sweeps the list, running each job's DoInitial and DoJob under m_lockProc and dropping jobs that
 * return Destroy or have a later job of the same type. With an empty list it waits for AddJob's
 * signal. PostEvent hands events to the UI control's thread, and Dispose stops the loop, waits for
 * it, then disposes leftover jobs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using System.Windows.Forms;

namespace IxlaZo
{
    [Serializable]
    public enum ThreadState
    {
        Run,
        Restart,
        Ending,
        Dispose
    }

    /// <summary>
    /// プロセス管理クラス
    /// JobBaseクラスをListで渡し、基底にある*Initial()*、*Job()*を繰り返し呼び出す
    /// 基底から呼び出した場合と違い、スレッドで処理するためs
    /// 非同期処理にすることも可能（Task使用）
    /// </summary>
    public class ThreadBase : IDisposable
    {
        protected Control m_mainThread;
        protected int m_id;

        ThreadState m_thrState;
        Task<ThreadState> m_task;
        AutoResetEvent m_autoReset;
        protected List<JobBase> m_listJob;
        /// <summary>
        /// Held only while a job's step runs, so other code locking it waits for that step to end.
        /// </summary>
        protected object m_lockProc;
        public event ThrEventHandle ThreadEvent;

        //Property
        public ThreadState GetThreadState { get { return m_thrState; } }
        public int ThreadID { get { return m_id; } }

        public ThreadBase(Control main)
        {
            m_mainThread = main;
            m_thrState = ThreadState.Run;
            m_task = null;
            m_autoReset = new AutoResetEvent(false);
            m_listJob = new List<JobBase>();
            m_lockProc = new object();

            // The worker starts before any derived constructor body runs; with an empty list it
            // just waits for AddJob.
            ThreadAsync();
        }

        async void ThreadAsync()
        {
            m_task = Task.Run(ThreadProc);
            await m_task;
        }

        public virtual void Dispose()
        {
            m_thrState = ThreadState.Ending;
            m_autoReset.Set();
            // Result blocks until ThreadProc returns, which needs the Ending state plus the Set
            // above to wake a waiting loop.
            while (!(m_task != null && (m_task.Result == ThreadState.Dispose))){ Thread.Sleep(1); }
            m_thrState = ThreadState.Dispose;
            RemoveJob();
            m_autoReset.Close();
        }

        public void SetEventHandle(ThreadBase obj) { ThreadEvent = obj.ThreadEvent; }

        public void PostEvent(ThrEventArgs args)
        {
            if (m_mainThread.IsDisposed || ThreadEvent == null || m_thrState == ThreadState.Ending) return;
            // BeginInvoke queues the handler on the control's thread and returns at once, so
            // handlers run later on the UI thread with this as sender.
            m_mainThread.BeginInvoke(ThreadEvent, this, args);   //メッセージキューに登録（非同期処理）
        }

        /// <summary>
        /// 最後に追加
        /// </summary>
        /// <param name="job">追加する要素</param>
        public void AddJob(JobBase job)
        {
            lock (this.m_listJob)
            {
                m_autoReset.Set();
                this.m_listJob.Add(job);
            }
        }

        public int FindJob(int index, JobBase job)
        {
            lock (this.m_listJob)
            {
                for (; index < this.m_listJob.Count(); index++)
                    if (job.Equals(m_listJob[index])) return index;
                return -1;
            }
        }

        public int FindJob(int index, Type job)
        {
            lock (this.m_listJob)
            {
                // Matches the exact runtime type, not subclasses; the lock is reentrant, so
                // ThreadProc calls this while already holding it.
                for (; index < this.m_listJob.Count; index++)
                    if (m_listJob[index].GetType() == job) return index;
            }   return -1;
        }

        /// <summary>
        /// 指定したJobまで削除
        /// </summary>
        /// <param name="removeJobs">削除するクラスの組（typeof()で指定）</param>
        /// <param name="toJob">処理する最後のJob</param>
        public void RemoveJob(Type[] removeJobs, JobBase toJob)
        {
            lock (this.m_listJob)
            {
                // Each type gets its own scan from the head up to toJob, or to the end if toJob is
                // absent; j stays put after a removal. E.g. [A,B,A,T,A] with {A} and T gives
                // [B,T,A].
                for (int i = 0; i < removeJobs.Length; i++)
                {
                    int j = 0;
                    while (j < m_listJob.Count && !m_listJob[j].Equals(toJob))
                    {
                        if (m_listJob[j].GetType() == removeJobs[i])
                        {
                            m_listJob[j].Dispose();
                            m_listJob.RemoveAt(j);
                        }
                        else j++;
                    }
                }
            }
        }

        /// <summary>
        /// 指定したJobまで削除
        /// </summary>
        /// <param name="toJob">処理する最後のJob</param>
        public void RemoveJob(JobBase toJob)
        {
            lock (this.m_listJob)
            {
                // Removes from the front until toJob is first; if toJob is absent, the list ends
                // up empty.
                while (m_listJob.Count > 0 && !m_listJob[0].Equals(toJob))
                {
                    m_listJob[0].Dispose();
                    m_listJob.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// 全て解放
        /// </summary>
        public void RemoveJob()
        {
            lock (this.m_listJob)
            {
                foreach (JobBase j in m_listJob)
                    j.Dispose();
                m_listJob.Clear();
            }
        }

        protected virtual void ThreadEnding() { }

        ThreadState ThreadProc()
        {
            m_id = Thread.CurrentThread.ManagedThreadId;
            // Ending is checked only between full passes, so Dispose waits for the current pass.
            while (m_thrState != ThreadState.Ending)
            {
                //m_listJobの数が0になるまで繰り返す
                lock (m_listJob) { }
                // Count is read outside the lock; an empty list blocks until AddJob or Dispose
                // signals.
                if (m_listJob.Count() <= 0) { m_autoReset.WaitOne(); continue; }
                int i = 0;
                while (i < this.m_listJob.Count())
                {
                    JobBase job;
                    lock (m_listJob)
                    {   if (i >= m_listJob.Count) break;
                        job = m_listJob[i];
                        // Any index found is at least i+1, so > 0 means a later same-type job
                        // exists; [A1,B,A2] runs B and A2. i stays because the next job shifts
                        // down.
                        if (FindJob(i + 1, job.GetType()) > 0)
                        {   job.Dispose();
                            m_listJob.RemoveAt(i);
                            continue;
                        }
                    }
                    JobResult res = JobResult.Continue;
                    // Jobs run outside the list lock, so AddJob and RemoveJob on other threads can
                    // proceed meanwhile.
                    lock (m_lockProc)
                    {
                        //Initial使っているかどうかの判断に
                        if (job.Initial) res = job.DoInitial();

                        if (res != JobResult.Destroy) res = job.DoJob();
                    }
                    //リストをロックし、破棄だったら削除して次へ
                    lock (m_listJob)
                    {
                        // On Destroy, i is kept because the next job shifts into slot i.
                        if (res == JobResult.Destroy)
                        {   job.Dispose();
                            m_listJob.Remove(job);
                        }
                        else i++;
                    }
                }

                // While jobs remain, the loop never waits on the event, only this 1 ms pause.
                Thread.Sleep(1);
            }
            // Runs on the worker thread before Dispose's wait ends and it disposes leftover jobs.
            ThreadEnding();
            return ThreadState.Dispose;
        }
    }
}
