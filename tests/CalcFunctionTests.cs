/*
 * Checks how data numbers are calculated. CreateFunctions parses one formula for each ChDataNo,
 * and DoCalc writes each result into the matching DataNo column of a measured row. A result that
 * cannot be computed leaves DBNull. In the formulas, CH, CS and CE take main, sub and extended
 * channel values, and NO takes another data number's result. GetDeepRefChs follows NO chains down
 * to the channels that a data number finally uses.
 */
using System;
using System.Data;
using Xunit;
using ZalviVo;
using ZalviVo.StaticMeter;

namespace IxlaZo.Tests
{
    public class CalcFunctionTests
    {
        /// <summary>
        /// Builds one entry for each formula, with entry i on channel index i, so formula i is
        /// written to column DataNo plus i.
        /// </summary>
        private static ListEx<ChDataNo> DataNos(params string[] functions)
        {
            var list = new ListEx<ChDataNo>(functions.Length);
            for (int i = 0; i < functions.Length; i++)
            {
                list[i].Ch = i;
                list[i].Use = true;
                list[i].Function = functions[i];
            }
            return list;
        }

        /// <summary>
        /// Returns the first row of a new sheet with Main0 = 10, Main1 = 4 and Sub2 = 2.5. The
        /// sheet's own DataNos only need Use set, so that UpdateColumns makes one DataNo column for
        /// each formula.
        /// </summary>
        private static DataRow Row(ListEx<ChDataNo> dataNos)
        {
            var doc = new DocumentSetting();
            doc.MainChs[0].Use = doc.MainChs[1].Use = doc.SubChs[2].Use = true;
            for (int i = 0; i < dataNos.Count; i++) { doc.DataNos[i].Use = true; }
            doc.MeasData.UpdateColumns(doc);
            DataRow row = doc.MeasData.Rows[0];
            row["Main0"] = 10.0;
            row["Main1"] = 4.0;
            row["Sub2"] = 2.5;
            return row;
        }

        [Fact]
        public void EvaluatesOperatorsTermsAndReferencesThroughDataNumbers()
        {
            // Traced with that row: (10 + 4) / 2 - -1 = 7 + 1 = 8, so a minus after an operator is
            // a sign. Then 10 - 4 * 2 = 2, and 10 / (4 - 4) divides by zero.
            var dataNos = DataNos("( CH0 + CH1 ) / 2 - -1", "NO0 * CS2 + STEP", "ch0 - ch1 * 2", "NO3", "CH0 / ( CH1 - 4 )", "", "CH1 / ( CH0 / ( CH1 - 4 ) )");
            var calc = new CalcFunction();
            calc.CreateFunctions(dataNos);
            DataRow row = Row(dataNos);
            calc.DoCalc(row);
            Assert.Equal(8.0, row["DataNo0"]);
            Assert.Equal(21.0, row["DataNo1"]);          // 8 * 2.5 + step 1
            Assert.Equal(2.0, row["DataNo2"]);           // precedence, lower case
            Assert.Equal(DBNull.Value, row["DataNo3"]);  // refers to itself
            Assert.Equal(DBNull.Value, row["DataNo4"]);  // division by zero
            Assert.Equal(DBNull.Value, row["DataNo5"]);  // no formula
            Assert.Equal(DBNull.Value, row["DataNo6"]);  // divides by a division by zero
        }

        [Fact]
        public void AChannelWithoutValueLeavesTheDataNumberEmpty()
        {
            // Row puts no Main5 in use, so CH5 finds no value and the whole sum is left empty.
            var dataNos = DataNos("CH0 + CH5");
            var calc = new CalcFunction();
            calc.CreateFunctions(dataNos);
            DataRow row = Row(dataNos);
            calc.DoCalc(row);
            Assert.Equal(DBNull.Value, row["DataNo0"]);
        }

        [Theory]
        [InlineData("CH0 +", false)]
        [InlineData("( CH0", false)]
        [InlineData("CH", false)]
        [InlineData("CX1", false)]
        [InlineData("CH1000", false)]
        [InlineData("NO0", false)]
        [InlineData("STEP1", false)]
        [InlineData("1.5.2", false)]
        [InlineData("", true)]
        [InlineData("-(CE1 * 3.5) / NO2", true)]
        public void JudgesFormulas(string function, bool valid)
        {
            // Ch is 0, so NO0 names the entry itself. The last formula passes with a sign before a
            // parenthesis, no spaces around the parentheses and a CE term.
            var calc = new CalcDataNo();
            Assert.Equal(valid, calc.CreateCalcList(new ChDataNo { Ch = 0, Function = function }));
        }

        [Fact]
        public void DeepReferencesFollowDataNumbersAndFailOnCycles()
        {
            var calc = new CalcFunction();
            // NO1 uses CH1 and CE2 itself, and CH3 and CS1 through NO0, giving mains 1 and 3, sub
            // 1 and ext 2. NO2 and NO3 name each other, so following NO2 never ends and the call
            // returns false.
            calc.CreateFunctions(DataNos("CH3 + CS1", "NO0 * CE2 + CH1", "NO3", "NO2"));
            Assert.True(calc.GetDeepRefChs(1, out int[] mains, out int[] subs, out int[] exts));
            Assert.Equal(new[] { 1, 3 }, mains);
            Assert.Equal(new[] { 1 }, subs);
            Assert.Equal(new[] { 2 }, exts);
            Assert.False(calc.GetDeepRefChs(2, out _, out _, out _));
        }
    }
}
