/*
 * Schedules a sequence of timed steps and tells a polling caller when the next one is due.
 * IntervalItem holds one step: an optional date, time of day and span, a control kind and a count,
 * with MaxValue meaning unset, and it reads and writes itself as fixed binary fields.
 * CalcInterval.Start takes the step array and computes the first due time; the caller then polls
 * CheckToNext, which, once that time has passed, computes the following due time. The private
 * calculators share the step index, repeat count, next time and the list of GoTo steps already
 * passed, and running past the last step, an unknown control or any exception stops the schedule.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ZalviVo
{
    /// <summary>
    /// 移行時間用のクラス
    /// </summary>
    public class IntervalItem : ICloneable, IStreamRW
    {
        #region プロパティ
        public DateTime Date { get; set; }              // 年月日
        public DateTime Time { get; set; }              // 時分秒
        public TimeSpan Span { get; set; }              // 移行時間

        public IntervalType Control { get; set; }       // 移行手段
        public int Repeat { get; set; }                 // 繰り返し回数
        #endregion

        #region コンストラクタ

        public IntervalItem()
        {
            // MaxValue marks every field as unset because Function.IsValid rejects it, so
            // CalcInterval skips an unset date, time or span, runs a Repeat step with an unset
            // count only once, and treats an unset GoTo target as an error.
            Date = DateTime.MaxValue;
            Time = DateTime.MaxValue;
            Span = TimeSpan.MaxValue;
            Control = IntervalType.Nothing;
            Repeat = int.MaxValue;
        }

        #endregion

        #region パブリック

        /// <summary>
        /// コピーを返す
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        public void ReadStream(Stream stream, Version version)
        {
            using (var binReader = new BinaryReader(stream, Encoding.Unicode, true))
            {
                // Fields are read in the same order WriteStream writes them, 8+8+8+4+4 = 32 bytes
                // per item, and the reader is left open so the caller can keep reading. Values
                // rebuilt from raw ticks come back with an unspecified DateTimeKind.
                Date = new DateTime(binReader.ReadInt64());
                Time = new DateTime(binReader.ReadInt64());
                Span = new TimeSpan(binReader.ReadInt64());
                Control = (IntervalType)binReader.ReadInt32();
                Repeat = binReader.ReadInt32();
            }
        }

        public void WriteStream(Stream stream)
        {
            using (var binWriter = new BinaryWriter(stream, Encoding.Unicode, true))
            {
                // The order and widths here must stay in step with ReadStream, or every later item
                // in the stream is read from the wrong offset.
                binWriter.Write(Date.Ticks);
                binWriter.Write(Time.Ticks);
                binWriter.Write(Span.Ticks);
                binWriter.Write((Int32)Control);
                binWriter.Write(Repeat);
            }
        }

        #endregion
    }

    public class CalcInterval
    {
        #region デリゲート

        public event EventHandler StartAfter;
        public event EventHandler StopAfter;
        public event EventHandler Error;

        #endregion

        #region 変数

        /// <summary>
        /// Step table given to Start; null means stopped, and both CheckToNext and CalcIntervalNext
        /// test for null before doing anything.
        /// </summary>
        IntervalItem[] m_arInterval;
        /// <summary>
        /// Index of the current step; when it reaches the array length the schedule ends.
        /// </summary>
        int m_intervalStep;
        /// <summary>
        /// Due times produced by the current step so far; 0 means the step has not started, so its
        /// first time comes from CalcIntervalFirst.
        /// </summary>
        int m_intervalRepeat;
        /// <summary>
        /// Set to MinValue by Start, which IsValid rejects, so CalcIntervalFirst cannot continue
        /// from a previous time on the first step.
        /// </summary>
        DateTime m_intervalNext;
        /// <summary>
        /// Indexes of GoTo steps passed while computing one due time, used to detect a GoTo loop
        /// that has no timed step in between.
        /// </summary>
        List<int> m_intervalGoto;

        #endregion

        #region プロパティ

        public int ActiveStep { get { return m_intervalStep; } }
        public DateTime NextDateTime { get { return m_intervalNext; } }

        #endregion

        #region 処理

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CalcInterval()
        {
            m_intervalGoto = new List<int>();
        }

        /// <summary>
        /// Start
        /// </summary>
        public void Start(IntervalItem[] intervals)
        {
            m_arInterval = intervals;
            m_intervalStep = 0;
            m_intervalRepeat = 0;
            m_intervalNext = DateTime.MinValue;
            m_intervalGoto.Clear();

            // CalcIntervalNext may already have called Stop (empty array, bad step or error),
            // which nulls the array and raises StopAfter, so StartAfter is raised only while the
            // schedule is still running. A null array raises neither event.
            CalcIntervalNext();

            if (m_arInterval != null)
            {
                if (StartAfter != null)
                {
                    StartAfter(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Stop
        /// </summary>
        public void Stop()
        {
            m_arInterval = null;

            if (StopAfter != null)
            {
                StopAfter(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 移行を行う
        /// </summary>
        public bool CheckToNext()
        {
            // Returns true once per due time. The GoTo history is cleared first, so a loop back
            // through the same GoTo is allowed again for each new due time.
            if ((m_arInterval != null) && (m_intervalNext <= DateTime.Now))
            {
                m_intervalGoto.Clear();
                CalcIntervalNext();
                return true;
            }
            return false;
        }

        /// <summary>
        /// 次の動作時刻を決める（最初）
        /// </summary>
        void CalcIntervalFirst()
        {
            // Date and time together give that moment, and a date alone gives its midnight. A time
            // alone gives its next occurrence: with time 08:00 and now 09:30 the result is 08:00
            // tomorrow. With neither, the step continues from the previous due time by its span;
            // right after Start it is due now, and the repeat count is not increased.
            var interval = m_arInterval[m_intervalStep];
            if ((Function.IsValid(interval.Date)) &&
                (Function.IsValid(interval.Time)))
            {
                m_intervalNext = Function.DateTimeCombine(interval.Date, interval.Time);
                m_intervalRepeat++;
            }
            else if (Function.IsValid(interval.Date))
            {
                m_intervalNext = interval.Date.Date;
                m_intervalRepeat++;
            }
            else if (Function.IsValid(interval.Time))
            {
                DateTime date = DateTime.Now;
                if (interval.Time.TimeOfDay < date.TimeOfDay)
                {
                    date = date.AddDays(1);
                }
                m_intervalNext = Function.DateTimeCombine(date, interval.Time);
                m_intervalRepeat++;
            }
            else if (Function.IsValid(m_intervalNext))
            {
                CalcIntervalSpan();
            }
            else
            {
                m_intervalNext = DateTime.Now;
            }
        }

        /// <summary>
        /// 次の動作時刻を決める（間隔）
        /// </summary>
        void CalcIntervalSpan()
        {
            var interval = m_arInterval[m_intervalStep];
            // A missing span throws, and so does adding past DateTime.MaxValue; CalcIntervalNext
            // catches both, stops the schedule and raises Error.
            if (!Function.IsValid(interval.Span))
            {
                throw new Exception();
            }
            m_intervalNext += interval.Span;
            m_intervalRepeat++;
        }

        /// <summary>
        /// 次の動作時刻を決める（メイン処理）
        /// </summary>
        void CalcIntervalNext()
        {
            if (m_arInterval == null)
            {
                return;
            }
            // Passing the last step ends the schedule through Stop alone, without raising Error.
            if (m_arInterval.Length <= m_intervalStep)
            {
                Stop();
                return;
            }

            try
            {
                DateTime now = DateTime.Now;
                var interval = m_arInterval[m_intervalStep];
                switch (interval.Control)
                {
                    case IntervalType.Infinite:
                        {
                            if (m_intervalRepeat == 0)
                            {
                                CalcIntervalFirst();
                            }
                            else
                            {
                                CalcIntervalSpan();
                            }
                            // Skips due times already past in whole spans: next 10:00, a 15 minute
                            // span and now 10:40 give 10:15 from the line above, then 10:30 and
                            // 10:45.
                            while (m_intervalNext < now)
                            {
                                CalcIntervalSpan();
                            }
                        }
                        break;
                    case IntervalType.Repeat:
                        {
                            if (m_intervalRepeat == 0)
                            {
                                CalcIntervalFirst();
                            }
                            else
                            {
                                CalcIntervalSpan();
                            }
                            // Same catch-up as Infinite, but it stops at the step's Repeat count,
                            // so skipped times never push the count past it.
                            while (m_intervalNext < now && Function.IsValid(interval.Repeat) && m_intervalRepeat < interval.Repeat)
                            {
                                CalcIntervalSpan();
                            }
                            if (m_intervalRepeat > 0)
                            {
                                // Once the count is reached, or Repeat is unset so the step runs
                                // once, the next calculation starts the following step. With
                                // Repeat 3, the third due time stays in m_intervalNext and the
                                // following step starts from it.
                                if ((!Function.IsValid(interval.Repeat)) || (m_intervalRepeat >= interval.Repeat))
                                {
                                    ++m_intervalStep;
                                    m_intervalRepeat = 0;
                                }
                            }
                            // If that last time is already past, the following step computes its
                            // own time at once instead of returning a time that is already due.
                            if (m_intervalNext < now)
                            {
                                CalcIntervalNext();
                            }
                        }
                        break;
                    case IntervalType.GoTo:
                        {
                            // A GoTo step keeps a 1-based target step number in Repeat, so Repeat
                            // 1 jumps to index 0. Passing the same GoTo twice before a timed step
                            // is reached throws, which stops the schedule instead of recursing
                            // forever.
                            if (!Function.IsValid(interval.Repeat))
                            {
                                throw new Exception();
                            }
                            int find = m_intervalGoto.FindIndex(item => item == m_intervalStep);
                            if (find >= 0)
                            {
                                throw new Exception();
                            }
                            m_intervalGoto.Add(m_intervalStep);
                            m_intervalStep = interval.Repeat - 1;
                            m_intervalRepeat = 0;
                            CalcIntervalNext();
                        }
                        break;
                    default:
                        {
                            // Nothing and any other control value end the schedule.
                            Stop();
                        }
                        break;
                }
            }
            catch (Exception)
            {
                // Stop runs before Error, so Error handlers already see the schedule stopped.
                Stop();
                if (Error != null)
                {
                    Error(this, EventArgs.Empty);
                }
            }
        }

        #endregion
    }
}
