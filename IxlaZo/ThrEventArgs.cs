/*
 * Event data that ThreadBase posts to handlers: a local-time stamp taken at construction, the job
 * Type, the EventType and a payload; the exception constructor always makes an Error event.
 */
using System;

namespace IxlaZo
{
    /// <summary>
    /// ThreadBaseで呼び出し元に返すイベントアグ
    /// </summary>
    public class ThrEventArgs : EventArgs
    {
        public string Time;
        /// <summary>ThreadBaseで渡したJobBaseのタイプ</summary>
        public Type Job;
        public EventType Type;
        public object Object;

        public ThrEventArgs(Type job, EventType type, object obj)
        {
            Time = DateTime.Now.ToString();
            Job = job;
            Type = type;
            Object = obj;
        }

        public ThrEventArgs(Type job, EventType type)
        {
            Time = DateTime.Now.ToString();
            Job = job;
            Type = type;
            Object = null;
        }

        public ThrEventArgs(Type job, Exception ex, string convert)
        {
            Time = DateTime.Now.ToString();
            Job = job;
            Type = EventType.Error;
            // Replaced by convert only if "System.Exception" appears after position 0: "Err:
            // System.Exception" gives convert, while a message starting with it keeps ex.Message.
            if (ex.Message.IndexOf("System.Exception") > 0)
                Object = convert;
            else
                Object = ex.Message;
        }
    }
}
