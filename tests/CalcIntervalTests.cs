using System;
using Xunit;
using ZalviVo;

namespace IxlaZo.Tests
{
    public class CalcIntervalTests
    {
        [Fact]
        public void AnEndlessIntervalStartedLongAgoNextFallsOnItsSpansAfterNow()
        {
            var start = DateTime.Now.Date.AddDays(-400);
            var interval = new IntervalItem { Date = start, Span = TimeSpan.FromSeconds(1), Control = IntervalType.Infinite };
            var calc = new CalcInterval();
            bool error = false;
            calc.Error += (s, e) => error = true;
            DateTime before = DateTime.Now;
            calc.Start(new[] { interval });
            Assert.False(error);
            Assert.InRange(calc.NextDateTime, before, DateTime.Now.AddSeconds(1));
            Assert.Equal(0, (calc.NextDateTime - start).Ticks % TimeSpan.TicksPerSecond);
        }
    }
}
