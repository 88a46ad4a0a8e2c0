/*
 * Covers the setting sheet. MeasData lays out columns for the channels in use and moves its active
 * step as rows are measured. WriteFile and ReadFile carry settings and measured rows through a
 * file, Clone copies a sheet without sharing, and ReadFile refuses a file whose head carries
 * another identity.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;
using ZalviVo;
using ZalviVo.StaticMeter;

namespace IxlaZo.Tests
{
    public class DocumentSettingTests
    {
        /// <summary>
        /// Sets Function.AppAssembly once, before any test of the class runs, so every test sees
        /// the program's assembly there.
        /// </summary>
        static DocumentSettingTests()
        {
            Function.AppAssembly = typeof(DocumentSetting).Assembly;
        }

        [Fact]
        public void MeasuredRowsMoveTheStepOnAndColumnsFollowTheChannelsInUse()
        {
            var doc = new DocumentSetting();
            doc.MainChs[2].Use = doc.SubChs[1].Use = doc.DataNos[0].Use = true;
            MeasDataTable data = doc.MeasData;
            int changed = 0;
            data.ActiveStepChanged += (s, e) => changed++;
            data.UpdateColumns(doc);
            // Four fixed columns come first, followed by the Main, Sub and DataNo columns of the
            // channels in use, in that order.
            Assert.Equal(new[] { "Step", "Time", "Torigger", "Comment", "Main2", "Sub1", "DataNo0" },
                new[] { 0, 1, 2, 3, 4, 5, 6 }.Select(i => data.Columns[i].ColumnName));

            // The table holds rows before they are measured, so the list taken now already
            // contains the row that later becomes the active step.
            var shown = data.AsEnumerable().ToList();    // the rows the measured-data view shows
            // Setting Time on the row at ActiveStep moves the step on by one and raises
            // ActiveStepChanged each time: from 0 to 1, then from 1 to 2.
            data.Rows[data.ActiveStep]["Time"] = DateTime.Now;
            data.Rows[data.ActiveStep]["Time"] = DateTime.Now;
            Assert.Equal(2, data.ActiveStep);
            Assert.Equal(2, changed);
            Assert.Same(data.Rows[2], shown[2]);          // the next row to measure is among them
            // Step numbers start at 1, so the row at index 2 reads 3.
            Assert.Equal(3, data.Rows[2]["Step"]);
            data.Rows[0]["Time"] = DateTime.Now;          // an earlier row does not move the step
            Assert.Equal(2, data.ActiveStep);

            doc.MainChs[2].Use = false;
            doc.ExtChs[3].Use = true;
            data.UpdateColumns(doc);
            Assert.False(data.Columns.Contains("Main2"));
            // With Main2 gone, the columns are Step, Time, Torigger, Comment, Sub1, Extend3 and
            // DataNo0. Extended channels come after sub channels and before data numbers.
            Assert.Equal("Extend3", data.Columns[5].ColumnName);
            // GetChInfo returns the channel object behind a channel column, and null for a fixed
            // column.
            Assert.Same(doc.ExtChs[3], data.GetChInfo(doc, "Extend3"));
            Assert.Null(data.GetChInfo(doc, "Time"));
            Assert.Equal("Main7", MeasDataTable.GetColName(doc.MainChs[7]));
            Assert.Equal("Sub7", MeasDataTable.GetColName(doc.SubChs[7]));
        }

        [Fact]
        public void SheetIsWrittenAndReadBack()
        {
            // Sets one value of each kind the file carries: interface port, channel use,
            // coefficient, sensor type, a non-ASCII name, a formula, interval span and control,
            // the row filter and one measured row.
            var doc = new DocumentSetting();
            doc.Meter.IFParam.LanPort = 7123;
            doc.MainChs[1].Use = true;
            doc.MainChs[1].Coeff = 2.5;
            doc.MainChs[1].SensorTypeS = StaticSensor.TempK;
            doc.SubChs[4].Use = true;
            doc.SubChs[4].Name = "温度";
            doc.DataNos[0].Use = true;
            doc.DataNos[0].Function = "CH1 * 2";
            doc.Intervals[0].Span = TimeSpan.FromMinutes(5);
            doc.Intervals[0].Control = IntervalType.Repeat;
            doc.IsRowFilter = true;
            doc.DataRowFilter = ToriggerType.Interval;
            doc.MeasData.UpdateColumns(doc);
            DataRow row = doc.MeasData.Rows[0];
            row["Comment"] = "first";
            row["Main1"] = 12.5;
            row["Time"] = new DateTime(2026, 12, 10, 9, 30, 0);
            string path = Path.GetTempFileName();
            try
            {
                doc.WriteFile(path);
                var read = new DocumentSetting();
                read.ReadFile(path);
                Assert.Equal(7123, read.Meter.IFParam.LanPort);
                Assert.True(read.MainChs[1].Use);
                Assert.Equal(2.5, read.MainChs[1].Coeff);
                Assert.Equal(StaticSensor.TempK, read.MainChs[1].SensorTypeS);
                Assert.Equal("温度", read.SubChs[4].Name);
                Assert.Equal("CH1 * 2", read.DataNos[0].Function);
                Assert.Equal(TimeSpan.FromMinutes(5), read.Intervals[0].Span);
                Assert.Equal(IntervalType.Repeat, read.Intervals[0].Control);
                Assert.True(read.IsRowFilter);
                Assert.Equal(ToriggerType.Interval, read.DataRowFilter);
                // Row 0 has a Time, so after reading back it counts as measured and the active
                // step is 1.
                Assert.Equal(1, read.MeasData.ActiveStep);
                Assert.Equal("first", read.MeasData.Rows[0]["Comment"]);
                Assert.Equal(12.5, read.MeasData.Rows[0]["Main1"]);
                Assert.Equal(new DateTime(2026, 12, 10, 9, 30, 0), read.MeasData.Rows[0]["Time"]);
                // The read-back row has no computed DataNo0, even though its formula and Main1
                // were set before writing.
                Assert.Equal(DBNull.Value, read.MeasData.Rows[0]["DataNo0"]);
                Assert.Equal(path, read.FilePath);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ACloneOfASheetIsAnUnsharedCopy()
        {
            var doc = new DocumentSetting();
            doc.MainChs[1].Use = true;
            doc.ColWidthMainCh.Add(80);
            // The clone gets its own width list and its own channel objects, so changes to one
            // sheet do not reach the other.
            var clone = (DocumentSetting)doc.Clone();
            Assert.Equal(new[] { 80 }, clone.ColWidthMainCh);
            Assert.NotSame(doc.ColWidthMainCh, clone.ColWidthMainCh);
            Assert.True(clone.MainChs[1].Use);
            Assert.NotSame(doc.MainChs[1], clone.MainChs[1]);
        }

        [Fact]
        public void AFileThatIsNotASettingSheetIsRefused()
        {
            string path = Path.GetTempFileName();
            try
            {
                // a setting sheet's head, as WriteFile and DocIdent write it, with another program's identity
                using (var w = new BinaryWriter(File.Create(path), System.Text.Encoding.Unicode))
                {
                    // Both versions match this build, so only the third string, a new random Guid,
                    // differs from a real sheet's head. That alone must make ReadFile throw
                    // InvalidDataException.
                    w.Write(Function.AssemblyVersion().ToString());
                    w.Write(Function.AssemblyVersion(Function.AssemblyZalviVo()).ToString());
                    w.Write(Guid.NewGuid().ToString());
                }
                Assert.Throws<InvalidDataException>(() => new DocumentSetting().ReadFile(path));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
