/*
 * Base unit of work for ThreadBase's loop: Initial stays true until the base DoInitial runs, and
 * the default DoJob returns Destroy, so an unchanged job is removed after one pass.
 */
using System;

namespace IxlaZo
{
    public class JobBase : IDisposable
    {
        bool m_firstAction;
        bool m_disposed;
        protected ThreadBase m_owner;

        public bool Initial { get { return m_firstAction; } }
        public bool IsDispose { get { return m_disposed; } }

        public JobBase(ThreadBase owner)
        {
            m_firstAction = true;
            m_disposed = false;
            m_owner = owner;
        }

        public virtual JobResult DoInitial()
        {
            // Overrides that skip this call keep Initial true, so DoInitial repeats on every pass.
            m_firstAction = false;
            return JobResult.Normal;
        }

        public virtual JobResult DoJob()
        {
            return JobResult.Destroy;
        }

        public virtual void Dispose()
        {
            m_disposed = true;
        }
    }
}
