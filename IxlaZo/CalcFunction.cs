/*
 * Evaluates the parsed data No. formulas against one measurement row and follows their cross
 * references. CreateFunctions must run first; it keeps only valid, non-empty formulas, keyed by
 * channel number. DoCalc evaluates each one with a per-row memo and writes the result or DBNull
 * into its column. GetDeepRefChs walks the same references to collect the channels a data No.
 * depends on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZalviVo;
using ZalviVo.StaticMeter;

namespace IxlaZo
{
    /// <summary>
    /// データNo.の計算式で計測データの行を計算する (データNo.の参照は順にたどる)
    /// </summary>
    public class CalcFunction
    {
        /// <summary>データNo.ごとの計算式 (式が正しいものだけ)</summary>
        private readonly Dictionary<int, CalcDataNo> m_calcs = new Dictionary<int, CalcDataNo>();

        /// <summary>計算式を作成する</summary>
        public void CreateFunctions(ListEx<ChDataNo> dataNos)
        {
            // Earlier formulas are dropped; a later entry with the same Ch replaces an earlier
            // one.
            m_calcs.Clear();
            foreach (ChDataNo dataNo in dataNos)
            {
                CalcDataNo calc = new CalcDataNo();
                if (calc.CreateCalcList(dataNo) && calc.CalcList.Count > 0)
                {
                    m_calcs[dataNo.Ch] = calc;
                }
            }
        }

        /// <summary>
        /// 行のデータNo.の列を計算する (計算できなければ空)
        /// </summary>
        public void DoCalc(DataRow row)
        {
            // done is shared by all data Nos. of this row, so a reference is computed once;
            // visiting is new for each top-level call and tracks only the current chain.
            Dictionary<int, double?> done = new Dictionary<int, double?>();
            foreach (int no in m_calcs.Keys)
            {
                string name = MeasDataTable.GetColName(ColumnType.DataNo.ToString(), no);
                // A data No. without a column is not written, but it can still be evaluated as
                // another formula's reference.
                if (!row.Table.Columns.Contains(name)) continue;
                double? value = Calc(row, no, done, new HashSet<int>());
                row[name] = value.HasValue ? (object)value.Value : DBNull.Value;
            }
        }

        /// <summary>データNo.の値 (参照の循環、値のない列、0除算はnull)</summary>
        private double? Calc(DataRow row, int no, Dictionary<int, double?> done, HashSet<int> visiting)
        {
            // A memo hit returns the cached value, including a cached null.
            if (done.TryGetValue(no, out double? known)) return known;
            // No formula, or a number already on the chain, gives null: for NO1 = NO2 and NO2 =
            // NO1, evaluating NO1 reaches NO1 again here, and both end up cached as null.
            if (!m_calcs.TryGetValue(no, out CalcDataNo calc) || !visiting.Add(no)) return null;
            // Postfix evaluation: values are pushed, binary operators pop right then left, and 'n'
            // negates the top.
            Stack<double> stack = new Stack<double>();
            double? result = null;
            foreach (CalcItem item in calc.CalcList)
            {
                if (item.Operator == 'n')
                {
                    stack.Push(-stack.Pop());
                }
                else if (item.Operator != '\0')
                {
                    double right = stack.Pop(), left = stack.Pop();
                    switch (item.Operator)
                    {
                        case '+': stack.Push(left + right); break;
                        case '-': stack.Push(left - right); break;
                        case '*': stack.Push(left * right); break;
                        // Division by zero pushes NaN, which carries through later operations and
                        // is turned into null by the final check.
                        case '/': stack.Push(right == 0 ? double.NaN : left / right); break;
                    }
                }
                else
                {
                    // The value is a referenced data No., a constant when no column name is set,
                    // or the row's cell converted to double; a missing column or DBNull gives
                    // null.
                    double? value = item.DataNo >= 0 ? Calc(row, item.DataNo, done, visiting)
                        : item.ColName == null ? item.Number
                        : row.Table.Columns.Contains(item.ColName) && row[item.ColName] != DBNull.Value ? Convert.ToDouble(row[item.ColName]) : (double?)null;
                    // One missing value abandons the formula: the cleared stack fails the count
                    // check, so the result is null.
                    if (!value.HasValue) { stack.Clear(); break; }
                    stack.Push(value.Value);
                }
            }
            // Exactly one finite value must remain; NaN or an infinity from overflow also gives
            // null.
            if (stack.Count == 1 && !double.IsNaN(stack.Peek()) && !double.IsInfinity(stack.Peek()))
            {
                result = stack.Pop();
            }
            // Leaving the chain on return lets another branch use this data No. without it being
            // taken for a cycle.
            visiting.Remove(no);
            done[no] = result;
            return result;
        }

        /// <summary>
        /// データNo.が参照するチャンネルをデータNo.の参照をたどってすべて求める
        /// </summary>
        /// <returns>式が正しく、参照が循環していないか</returns>
        public bool GetDeepRefChs(int no, out int[] mains, out int[] subs, out int[] exts)
        {
            // Sorted sets drop duplicates and yield ascending arrays: index 0 holds main, 1 sub, 2
            // extended.
            SortedSet<int>[] found = { new SortedSet<int>(), new SortedSet<int>(), new SortedSet<int>() };
            bool result = CollectRefChs(no, found, new HashSet<int>());
            mains = found[0].ToArray();
            subs = found[1].ToArray();
            exts = found[2].ToArray();
            return result;
        }

        private bool CollectRefChs(int no, SortedSet<int>[] found, HashSet<int> visiting)
        {
            // A missing formula or a cycle returns false, but channels found before that stay in
            // the sets. A diamond, such as NO1 using NO2 twice, is not a cycle.
            if (!m_calcs.TryGetValue(no, out CalcDataNo calc) || !visiting.Add(no)) return false;
            bool result = true;
            foreach (CalcItem item in calc.CalcList)
            {
                if (item.DataNo >= 0)
                {
                    result &= CollectRefChs(item.DataNo, found, visiting);
                }
                else if (item.ColName != null && MeasDataTable.ParseColName(item.ColName, out ColumnType type, out int ch))
                {
                    // Only main, sub and extended columns are counted; Step has no number, so it
                    // fails ParseColName and is skipped.
                    int kind = Array.IndexOf(new[] { ColumnType.Main, ColumnType.Sub, ColumnType.Extend }, type);
                    if (kind >= 0) found[kind].Add(ch);
                }
            }
            visiting.Remove(no);
            return result;
        }
    }
}
