using Xunit;
using ZalviVo;

namespace IxlaZo.Tests
{
    public class CircularBufferTests
    {
        /// <summary>JobMeasureの使い方: 満杯なら先頭を捨て、[Count]の格納先を再利用して末尾に追加</summary>
        [Fact]
        public void KeepsOrderAndReusesSlotsWhenFull()
        {
            var buff = new CircularBuffer<int[]>(3);
            for (int i = 0; i <= buff.Available; i++) { buff[i] = new int[1]; }
            var slots = new System.Collections.Generic.HashSet<int[]>();
            for (int value = 1; value <= 5; value++)
            {
                if (buff.Count >= buff.Available) { buff.EraseFirst(); }
                int[] slot = buff[buff.Count];
                slots.Add(slot);
                slot[0] = value;
                buff.InsertLast(slot);
            }
            Assert.Equal(3, buff.Count);
            Assert.Equal(new[] { 3, 4, 5 }, new[] { buff[0][0], buff[1][0], buff[2][0] });
            Assert.Equal(4, slots.Count);   // 格納先は最初に作った4つだけ
        }

        /// <summary>MessageMap.GetTempMonitorの使い方: 溢れた分は古いものから消える</summary>
        [Fact]
        public void InsertLastOnFullBufferDropsOldest()
        {
            var buff = new CircularBuffer<object>(2);
            buff.InsertLast(1);
            buff.InsertLast(2);
            buff.InsertLast(3);
            Assert.Equal(2, buff.Count);
            Assert.Equal(2, buff[0]);
            Assert.Equal(3, buff[1]);
            buff.EraseFirst();
            buff.EraseFirst();
            buff.EraseFirst();
            Assert.Equal(0, buff.Count);
        }
    }
}
