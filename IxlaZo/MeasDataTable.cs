/*
 * Holds measurement results as a DataTable with one row per step: four fixed columns, then one
 * double column per used channel, and at least 10000 rows prepared in advance. m_activeStep counts
 * the completed steps and indexes the next row. Writing a time into that row advances it, and each
 * ActiveStep assignment tops up the rows and raises ActiveStepChanged. WriteStream and ReadStream
 * share one binary layout, which Clone reuses.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using ZalviVo.StaticMeter;

namespace IxlaZo
{
    /// <summary>
    /// 計測データの表
    /// 1行が1ステップ(Step, Time, Torigger, Comment と使用チャンネルの列)で、行はCountStepだけ用意しておく。
    /// ActiveStep は計測済みのステップ数で、Rows[ActiveStep] が次に計測する行。
    /// その行に日時が入るとステップを進める。
    /// </summary>
    public class MeasDataTable : DataTable
    {
        /// <summary>用意するステップ数</summary>
        private const int CountStep = 10000;
        /// <summary>
        /// The index of the next row to measure; AddStepRows keeps Rows[m_activeStep] present.
        /// </summary>
        private int m_activeStep;

        /// <summary>ActiveStepが変わった</summary>
        public event ActiveStepChangedEventHandler ActiveStepChanged;

        public MeasDataTable()
        {
            // These four come first; UpdateColumns relies on them being at positions 0 to 3.
            foreach (ColumnType type in new[] { ColumnType.Step, ColumnType.Time, ColumnType.Torigger, ColumnType.Comment })
            {
                Columns.Add(type.ToString(), GetColType(type));
            }
            m_activeStep = 0;
            AddStepRows();
        }

        /// <summary>計測済みのステップ数</summary>
        public int ActiveStep
        {
            get { return m_activeStep; }
            set
            {
                // Negative values become 0, and the event fires on every assignment, even when the
                // value is unchanged.
                m_activeStep = Math.Max(0, value);
                AddStepRows();
                ActiveStepChanged?.Invoke(this, new ActiveStepChangedEventArgs());
            }
        }

        /// <summary>CountStep行と、次に計測する行までを用意する</summary>
        private void AddStepRows()
        {
            // Step numbers are 1-based row positions; with 10000 rows, ActiveStep 10000 adds one
            // row with Step 10001 so that Rows[10000] exists.
            while (Rows.Count < CountStep || Rows.Count <= m_activeStep)
            {
                DataRow row = NewRow();
                row[ColumnType.Step.ToString()] = Rows.Count + 1;
                Rows.Add(row);
            }
        }

        /// <summary>次に計測する行に日時が入ったらステップを進める</summary>
        protected override void OnColumnChanged(DataColumnChangeEventArgs e)
        {
            base.OnColumnChanged(e);
            // Only a non-null time in the row at ActiveStep advances it: with ActiveStep 3,
            // setting Time on Rows[3] moves it to 4, while editing Rows[5] or clearing a time
            // changes nothing.
            if (e.Column.ColumnName == ColumnType.Time.ToString() && e.ProposedValue != DBNull.Value
                && m_activeStep < Rows.Count && Rows[m_activeStep] == e.Row)
            {
                ActiveStep = m_activeStep + 1;
            }
        }

        /// <summary>列の種類と番号の列名 (例 Main0)</summary>
        public static string GetColName(string type, int ch)
        {
            // Type name plus number, so Main and 0 give Main0; ParseColName splits it back.
            return type + ch;
        }

        /// <summary>チャンネルの列名</summary>
        public static string GetColName(ChStatic chInfo)
        {
            ColumnType type;
            // Anything that is not a data No., main or sub is treated as extended.
            if (chInfo is ChDataNo) type = ColumnType.DataNo;
            else if (chInfo is ChMain) type = ColumnType.Main;
            else if (chInfo is ChSub) type = ColumnType.Sub;
            else type = ColumnType.Extend;
            return GetColName(type.ToString(), chInfo.Ch);
        }

        /// <summary>列名を種類と番号に分ける</summary>
        internal static bool ParseColName(string name, out ColumnType type, out int ch)
        {
            // Trailing digits are the number and the rest must be a ColumnType name, so Sub12
            // gives Sub and 12; Step has no digits, so false is returned.
            int pos = name.Length;
            while (pos > 0 && char.IsDigit(name[pos - 1])) pos--;
            ch = -1;
            return Enum.TryParse(name.Substring(0, pos), out type) && int.TryParse(name.Substring(pos), out ch);
        }

        private static Type GetColType(ColumnType type)
        {
            switch (type)
            {
                case ColumnType.Step:
                case ColumnType.Torigger: return typeof(int);
                case ColumnType.Time: return typeof(DateTime);
                case ColumnType.Comment: return typeof(string);
            }
            return typeof(double);
        }

        private static Type GetColType(string name)
        {
            // An unknown name makes Enum.Parse throw, so a stream with a foreign column name fails
            // to load.
            ColumnType type = (ColumnType)Enum.Parse(typeof(ColumnType), name.TrimEnd("0123456789".ToCharArray()));
            return GetColType(type);
        }

        /// <summary>列のチャンネル情報 (チャンネルの列でなければnull)</summary>
        public ChStatic GetChInfo(DocumentSetting doc, string colName)
        {
            // Fixed columns such as Step fail to parse and give null; channel columns look up the
            // first entry with that number in the matching list.
            if (!ParseColName(colName, out ColumnType type, out int ch)) return null;
            switch (type)
            {
                case ColumnType.Main: return doc.MainChs.Find(item => item.Ch == ch);
                case ColumnType.Sub: return doc.SubChs.Find(item => item.Ch == ch);
                case ColumnType.Extend: return doc.ExtChs.Find(item => item.Ch == ch);
                case ColumnType.DataNo: return doc.DataNos.Find(item => item.Ch == ch);
            }
            return null;
        }

        /// <summary>列の見出し</summary>
        public static string GetColumnText(DocumentSetting doc, DataColumn column)
        {
            switch (column.ColumnName)
            {
                case nameof(ColumnType.Step): return Properties.Resources.StrStep;
                case nameof(ColumnType.Time): return Properties.Resources.StrDateTime;
                case nameof(ColumnType.Torigger): return Properties.Resources.StrTorigger;
                case nameof(ColumnType.Comment): return Properties.Resources.StrComment;
            }
            // The column must belong to a MeasDataTable for this cast; for a channel, the unit
            // goes on a second line.
            ChStatic chInfo = ((MeasDataTable)column.Table).GetChInfo(doc, column.ColumnName);
            if (chInfo == null) return column.ColumnName;
            return string.IsNullOrEmpty(chInfo.Unit) ? chInfo.Name : chInfo.Name + "\r\n" + chInfo.Unit;
        }

        /// <summary>
        /// 使用チャンネルの列をメイン・サブ・拡張・データNo.の順にそろえる (使用しなくなった列は削除)
        /// </summary>
        public void UpdateColumns(DocumentSetting doc)
        {
            List<string> names = new List<string>();
            foreach (ChStatic[] chs in new ChStatic[][] { doc.MainChs.ToArray(), doc.SubChs.ToArray(), doc.ExtChs.ToArray(), doc.DataNos.ToArray() })
            {
                foreach (ChStatic chInfo in chs)
                {
                    if (chInfo.Use) names.Add(GetColName(chInfo));
                }
            }
            // Removing from the end keeps the remaining indices valid, and stopping at 4 protects
            // the fixed columns.
            for (int ic = Columns.Count - 1; ic >= 4; ic--)
            {
                if (!names.Contains(Columns[ic].ColumnName)) Columns.RemoveAt(ic);
            }
            // Moving each name to 4 + i in turn keeps the values of retained columns. For used
            // Main0 and Sub2 with existing Sub2 and Main5, Main5 is removed and Main0 is added,
            // ending with Main0 at 4 and Sub2 at 5.
            for (int i = 0; i < names.Count; i++)
            {
                if (!Columns.Contains(names[i])) Columns.Add(names[i], typeof(double));
                Columns[names[i]].SetOrdinal(4 + i);
            }
        }

        /// <summary>
        /// 列名・行の値・ActiveStepを書き込む
        /// </summary>
        public void WriteStream(Stream stream)
        {
            using (BinaryWriter writer = new BinaryWriter(stream, Encoding.Unicode, true))
            {
                // Layout: step count, column count, names, row count, then for each cell a
                // has-value flag and, when set, the value; ReadStream reads in the same order.
                writer.Write(m_activeStep);
                writer.Write(Columns.Count);
                foreach (DataColumn column in Columns)
                {
                    writer.Write(column.ColumnName);
                }
                writer.Write(Rows.Count);
                foreach (DataRow row in Rows)
                {
                    foreach (DataColumn column in Columns)
                    {
                        object value = row[column];
                        writer.Write(value != DBNull.Value);
                        // A DateTime is written as ticks only, so its Kind is lost and reads back
                        // as Unspecified.
                        if (value is int i) writer.Write(i);
                        else if (value is DateTime t) writer.Write(t.Ticks);
                        else if (value is string s) writer.Write(s);
                        else if (value is double d) writer.Write(d);
                    }
                }
            }
        }

        /// <summary>
        /// 列名・行の値・ActiveStepを読み込む
        /// </summary>
        public void ReadStream(Stream stream, Version version)
        {
            using (BinaryReader reader = new BinaryReader(stream, Encoding.Unicode, true))
            {
                int activeStep = reader.ReadInt32();
                // Loading replaces the whole table.
                Rows.Clear();
                Columns.Clear();
                int countCol = reader.ReadInt32();
                for (int ic = 0; ic < countCol; ic++)
                {
                    string name = reader.ReadString();
                    // Types come from the names, matching the types the constructor and
                    // UpdateColumns give.
                    Columns.Add(name, GetColType(name));
                }
                int countRow = reader.ReadInt32();
                for (int ir = 0; ir < countRow; ir++)
                {
                    // Cells are filled before Rows.Add, so this row is not Rows[m_activeStep] and
                    // the time check cannot advance the step while loading.
                    DataRow row = NewRow();
                    foreach (DataColumn column in Columns)
                    {
                        if (!reader.ReadBoolean()) continue;
                        if (column.DataType == typeof(int)) row[column] = reader.ReadInt32();
                        else if (column.DataType == typeof(DateTime)) row[column] = new DateTime(reader.ReadInt64());
                        else if (column.DataType == typeof(string)) row[column] = reader.ReadString();
                        else row[column] = reader.ReadDouble();
                    }
                    Rows.Add(row);
                }
                // Set last, so rows are topped up to 10000 and past the restored step before
                // ActiveStepChanged fires.
                ActiveStep = activeStep;
            }
        }

        /// <summary>
        /// 列・行・ActiveStepを複製する
        /// </summary>
        public override DataTable Clone()
        {
            // Copies by writing to a memory stream and reading into a new table; the new table's
            // starting rows and columns are replaced, and event handlers are not carried over.
            MeasDataTable table = new MeasDataTable();
            using (MemoryStream stream = new MemoryStream())
            {
                WriteStream(stream);
                stream.Position = 0;
                table.ReadStream(stream, null);
            }
            return table;
        }
    }
}
