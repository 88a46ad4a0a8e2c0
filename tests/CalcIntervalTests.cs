/*
 * Checks that CalcInterval.Start, given an interval that began long ago, puts NextDateTime on the
 * first whole span after now and raises no Error.
 */
using System;
using Xunit;
using ZalviVo;

namespace IxlaZo.Tests
{
    public class CalcIntervalTests
    {
        /// <summary>The next time of an interval started 400 days ago is the first of its spans after now.</summary>
        private static void StartLongAgo(IntervalItem interval)
        {
            interval.Date = DateTime.Now.Date.AddDays(-400);
            var calc = new CalcInterval();
            bool error = false;
            calc.Error += (s, e) => error = true;
            DateTime before = DateTime.Now;
            calc.Start(new[] { interval });
            Assert.False(error);
            Assert.InRange(calc.NextDateTime, before, DateTime.Now + interval.Span);
            Assert.Equal(0, (calc.NextDateTime - interval.Date).Ticks % interval.Span.Ticks);
        }

        [Fact]
        public void IntervalsStartedLongAgoNextFallOnTheirSpansAfterNow()
        {
            StartLongAgo(new IntervalItem { Span = TimeSpan.FromSeconds(1), Control = IntervalType.Infinite });
            // 400 days are 17,280,000 spans of 2 seconds, far below the repeat count, so the
            // repeating interval has not run out by now.
            StartLongAgo(new IntervalItem { Span = TimeSpan.FromSeconds(2), Control = IntervalType.Repeat, Repeat = int.MaxValue - 1 });
        }
    }
}
