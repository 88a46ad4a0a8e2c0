/*
 * Grid view of measured data rows. Cells are served through CellValueNeeded and CellValuePushed
 * from a List<DataRow> held in bindSource, optionally filtered by trigger flags. Data-table change
 * events feed the undo stack and set m_update bits, and a timer later acts on those bits: it
 * rebinds the grid, refreshes the step button, or moves to the last shown row. UpdateDataSource
 * rebuilds columns, widths, the row list and the filter label when the view becomes visible or the
 * filter changes, and it clears undo/redo. Context-menu actions renumber steps, apply a Morikae
 * offset to sub-channels, or recalculate rows, with undo taken in pool mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ZalviVo;
using ZalviVo.StaticMeter;

namespace IxlaZo
{
    /// <summary>
    /// Uses dataGridView, cntxtMenu, m_undo, m_redo and Document, which this class reads but does
    /// not declare.
    /// </summary>
    public class ViewMeasData : ViewGridBase
    {
        private IContainer components;
        private Panel panel;
        private Button butFilter;
        private Label label2;
        private Button butStep;
        private Label label1;
        private BindingSource bindSource;
        /// <summary>
        /// Holds the designer-made items only until the constructor moves them into cntxtMenu;
        /// after that it is empty.
        /// </summary>
        private ContextMenuStrip menuAdd;
        private ToolStripMenuItem tsmiMorikae;
        private ToolStripMenuItem tsmiStepChange;
        /// <summary>
        /// Drives timer_Tick, which applies pending m_update bits; the constructor enables it.
        /// </summary>
        private Timer timer;
        private ToolStripMenuItem tsmiRecalc;

        /// <summary>
        /// Designer constructor: it has no parent sheet, moves no menu items, and does not start
        /// the timer.
        /// </summary>
        public ViewMeasData()
        {
            // このメソッド呼出しは、Windows フォーム デザイナーで必要です。
            InitializeComponent();
        }
        public ViewMeasData(MdiSheetSetting parent) : base(parent)
        {
            // この呼出しは、Windows フォーム デザイナーで必要です。
            InitializeComponent();
            // 選択ポップアップメニューをインポート
            int offset = 0;
            // Inserting an item into another ToolStrip removes it from menuAdd, so Items[0] is
            // always the next item; offset keeps the original order at the top of cntxtMenu.
            while (this.menuAdd.Items.Count > 0)
            {
                this.cntxtMenu.Items.Insert(offset++, this.menuAdd.Items[0]);
            }
            // DataGridView
            this.dataGridView.BringToFront();
            this.dataGridView.Dock = DockStyle.Fill;
            // Columns are built by UpdateDataSource from the table, not generated from the bound
            // objects.
            this.dataGridView.AutoGenerateColumns = false;
            this.dataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView.RowHeadersWidth /= 2;
            // DataSource stays null until UpdateDataSource assigns a List<DataRow>;
            // OnMeasureUpdate and the load check test for that null.
            this.dataGridView.DataSource = this.bindSource;
            // Undoスタックをロック
            base.m_undo.DataLock = true;
            // タイマー動作開始
            this.timer.Enabled = true;
        }
        #region プロパティー
        protected MeasDataTable MeasData
        {
            // 計測データ
            get => base.Document.MeasData;
        }
        /// <summary>
        /// Count of rows shown. It is the filtered list length while a filter is on, otherwise
        /// ActiveStep. It feeds the step button text and the target row of butStep_Click.
        /// </summary>
        private int m_countDispRow;
        /// <summary>
        /// 修正を更新するプロパティー
        /// </summary>
        private UpdateType m_update;
        /// <summary>
        /// Bit flags, so several pending updates can sit in m_update together and timer_Tick can
        /// clear each one separately.
        /// </summary>
        private enum UpdateType
        {
            StepString = 1,
            Binding = 2,
            StepDisp = 4
        }
        /// <summary>
        /// 盛替えができるか
        /// </summary>
        public bool IsMorikae
        {
            // True only when the selection spans exactly two adjacent rows and at least one
            // selected cell lies in a ChSub channel. Example: rows 4 and 5 give 5-4=1, so the
            // result is true if a ChSub column is selected. Rows 4 and 6 give 2, which stops the
            // loop and yields false.
            get
            {
                bool isOffset = false;
                int beginRow = int.MaxValue;
                int endRow = int.MinValue;
                foreach (DataGridViewCell dgvCell in this.dataGridView.SelectedCells)
                {
                    if (MeasData.GetChInfo(this.Document, dgvCell.OwningColumn.Name) is ChSub)
                    {
                        isOffset = true;
                    }
                    beginRow = Math.Min(beginRow, dgvCell.RowIndex);
                    endRow = Math.Max(endRow, dgvCell.RowIndex);
                    if (endRow - beginRow > 1)
                    {
                        break;
                    }
                }
                // With no selected cells, MinValue-MaxValue wraps to 1 in unchecked arithmetic,
                // but isOffset stays false, so the result is still false.
                return (endRow - beginRow == 1) & isOffset;
            }
        }
        /// <summary>
        /// 再計算ができるか
        /// </summary>
        public bool IsRecalc
        {
            get
            {
                // Recalculation is offered when at least one DataNos entry has Use set.
                var find = base.Document.DataNos.Find(item => item.Use);
                return find != null;
            }
        }
        #endregion
        #region 保護メソッド
        /// <summary>
        /// 値から表示文字に変換する
        /// </summary>
        /// <param name="name">列名</param>
        /// <param name="value">値</param>
        /// <returns></returns>
        protected override string CreateString(in string name, in object value)
        {
            // NULL?
            if (value == System.DBNull.Value)
            {
                // Null cells display as empty text.
                return string.Empty;
            }
            // 文字列を作成
            switch (name)
            {
                case "Step":
                case "Comment":
                    return value.ToString();
                case "Time":
                    DateTime dt = (DateTime)value;
                    // The date and time resource formats are joined with one space; CreateValue
                    // parses Time with the same pattern.
                    return dt.ToString(Properties.Resources.FmtDate + " " + Properties.Resources.FmtTime);
                case "Torigger":
                    int itt;
                    string strT = string.Empty;
                    ToriggerType[] triggers = Enum.GetValues(typeof(ToriggerType)) as ToriggerType[];
                    // Starts at index 1, so the first value GetValues returns (the lowest-valued
                    // member) is never listed. Each other flag present in value adds its string
                    // followed by a space.
                    for (itt = 1; itt < triggers.Length; itt++)
                    {
                        if (((ToriggerType)value).HasFlag(triggers[itt]))
                        {
                            strT += triggers[itt].GetStringValue() +
                                " ";
                        }
                    }
                    return strT.Trim();
                default:
                    // Every other column is a numeric channel looked up by column name.
                    ChStatic stMeas = MeasData.GetChInfo(Document, name);
                    if (Function.IsValid(stMeas.Point))
                    {   // 小数表示
                        // A valid Point sets the number of decimals, e.g. Point 2 turns 3.14159
                        // into "3.14"; otherwise "G" formatting is used.
                        return ((double)value).ToString(string.Format("F{0}", stMeas.Point));
                    }
                    else
                    {   // 普通の表示
                        return ((double)value).ToString("G");
                    }
            }
        }
        /// <summary>
        /// 文字列から値を作成する
        /// </summary>
        /// <param name="name">列名</param>
        /// <param name="text">表示文字</param>
        /// <returns></returns>
        protected override object CreateValue(in string name, in string text)
        {
            // Any parse failure lands in the empty catch and yields null; DoUndo and DoRedo store
            // that null as DBNull.
            try
            {
                switch (name)
                {
                    case "Step":
                        // Step uses int.Parse and other numbers use double.Parse, both with the
                        // current culture; only Time uses the invariant culture.
                        return int.Parse(text);
                    case "Time":
                        return DateTime.ParseExact(
                            text,
                            Properties.Resources.FmtDate + " " + Properties.Resources.FmtTime,
                            CultureInfo.InvariantCulture);
                    case "Comment":
                        return text;
                    case "Torigger":
                        ToriggerType value = 0;
                        // Splits on single spaces, the form CreateString writes, and ORs in every
                        // flag (index 0 skipped) whose string equals a token. Unknown tokens are
                        // ignored.
                        string[] strTs = text.Split(' ');
                        ToriggerType[] triggers = Enum.GetValues(typeof(ToriggerType)) as ToriggerType[];
                        for (int ic = 0; ic < strTs.Length; ic++)
                        {
                            for (int it = 1; it < triggers.Length; it++)
                            {
                                if (strTs[ic] == triggers[it].GetStringValue())
                                {
                                    value |= triggers[it];
                                }
                            }
                        }
                        // If no token matched, break falls through to the null return instead of
                        // returning a zero flag value.
                        if (value != default(ToriggerType))
                        {
                            return value;
                        }
                        break;
                    default:
                        return double.Parse(text);
                }
            }
            catch (Exception)
            {
            }
            return null;
        }
        /// <summary>
        /// NULLデータを作成する
        /// </summary>
        /// <param name="name">列名</param>
        /// <returns></returns>
        protected override object CreateNullData(in string name)
        {
            // Every column uses DBNull as its empty value, so a cleared cell is stored as a
            // database null.
            return DBNull.Value;
        }
        /// <summary>
        /// 選択ポップアップメニュー表示
        /// </summary>
        /// <param name="colIndex"></param>
        /// <returns></returns>
        protected override bool IsPopupMenuCell(int colIndex)
        {
            // No column in this view is reported as a popup-menu cell, whatever the index.
            return false;
        }
        #endregion
        #region プライベートメソッド
        /// <summary>
        /// ステップの表示・非表示
        /// </summary>
        /// <param name="step"></param>
        /// <returns></returns>
        private bool GetStepVisible(int step)
        {
            object trigger = this.MeasData.Rows[step]["Torigger"];
            // step is a row index into MeasData.Rows. A row is visible when no filter is on, or
            // when its trigger shares at least one bit with DataRowFilter; a null trigger hides
            // the row while filtering.
            return !this.Document.IsRowFilter ||
                (trigger != DBNull.Value && (this.Document.DataRowFilter & (ToriggerType)trigger) != default);
        }
        /// <summary>
        /// 現在のセル位置を取得する
        /// X -> dataGridView.CurentCell.ColumnIndex
        /// Y -> dataGridView.CurrentCell.RowIndex
        /// </summary>
        /// <returns></returns>
        private Point GetCurrentPoint()
        {
            // Without a current cell the position defaults to (0,0).
            Point pt = new Point(0, 0);
            if (this.dataGridView.CurrentCell != null)
            {
                pt.X = this.dataGridView.CurrentCell.ColumnIndex;
                pt.Y = this.dataGridView.CurrentCell.RowIndex;
            }
            return pt;
        }
        /// <summary>
        /// 現在のセル位置
        /// X -> dataGridView.CurentCell.ColumnIndex
        /// Y -> dataGridView.CurrentCell.RowIndex
        /// </summary>
        /// <param name="point"></param>
        private void SetCurrentPoint(Point point)
        {
            if (dataGridView.RowCount > 0)
            {
                // Clamps a saved position to the current grid size. For example, a saved row 50 in
                // a grid of 10 rows lands on row 9. With no rows nothing is selected.
                point.X = Math.Min(point.X, dataGridView.ColumnCount - 1);
                point.Y = Math.Min(point.Y, dataGridView.RowCount - 1);
                this.dataGridView.CurrentCell = dataGridView[point.X, point.Y];
            }
        }
        /// <summary>
        /// 現在のデータと表示列が同じか調べる
        /// </summary>
        private void UpdateDataSource()
        {
            // カレントセルの位置を退避
            Point pt = GetCurrentPoint();
            // 列を更新する
            int ic;
            // Adds a text column for each table column not yet in the grid and sets DisplayIndex
            // to the table position, so the display order follows MeasData.
            for (ic = 0; ic < MeasData.Columns.Count; ic++)
            {
                DataColumn column = MeasData.Columns[ic];
                // 列が存在しない場合は追加する
                if (!dataGridView.Columns.Contains(column.ColumnName))
                {
                    DataGridViewTextBoxColumn visibleColumn = new DataGridViewTextBoxColumn();
                    visibleColumn.HeaderText = MeasDataTable.GetColumnText(Document, column);
                    visibleColumn.Name = column.ColumnName;
                    visibleColumn.ValueType = column.DataType;
                    visibleColumn.DisplayIndex = ic;
                    visibleColumn.FillWeight = 20;
                    visibleColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    visibleColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    visibleColumn.DefaultCellStyle.Format = "G";
                    dataGridView.Columns.Add(visibleColumn);
                    // A new column already has its DisplayIndex, so the reorder step is skipped.
                    continue;
                }
                // 列の表示順を反映
                dataGridView.Columns[column.ColumnName].DisplayIndex = ic;
            }
            // データ列と表示列が一致しない場合は削除する
            if (dataGridView.ColumnCount != MeasData.Columns.Count)
            {
                // Removes grid columns whose names are gone from the table. It starts at 1 so
                // column 0 is never removed, and ic advances only when a column is kept, because
                // RemoveAt shifts the later columns down.
                for (ic = 1; ic < dataGridView.ColumnCount;)
                {
                    DataGridViewColumn viewColumn = dataGridView.Columns[ic];
                    if (MeasData.Columns.Contains(viewColumn.Name))
                    {
                        ic++;
                        continue;
                    }
                    dataGridView.Columns.RemoveAt(ic);
                }
            }
            // 無視したい列を調べる
            bool isColWidth = Document.ColWidthMeasData.Count == 0;
            // isColWidth is true when no widths are saved; then Step gets 80 and Time 120 as
            // defaults, otherwise the saved widths are applied below.
            DataGridViewColumn column0 = this.dataGridView.Columns["Step"];
            // Step is read-only and grey, and CellValuePushed refuses writes to read-only columns.
            column0.ReadOnly = true;
            column0.DefaultCellStyle.BackColor = SystemColors.Control;
            if (isColWidth)
            {
                column0.Width = 80;
            }
            if (isColWidth)
            {
                this.dataGridView.Columns["Time"].Width = 120;
            }
            // 列幅を更新する
            if (!isColWidth)
            {
                // Saved widths are matched by grid column index. Zero entries are padding added by
                // dataGridView_ColumnWidthChanged and are skipped, and entries beyond the column
                // count are ignored.
                for (ic = 0; ic < Document.ColWidthMeasData.Count && ic < dataGridView.Columns.Count; ic++)
                {
                    if (Document.ColWidthMeasData[ic] > 0)
                    {
                        this.dataGridView.Columns[ic].Width = Document.ColWidthMeasData[ic];
                    }
                }
            }
            // 行を更新する
            if (Document.IsRowFilter)
            {
                List<DataRow> rowList = new List<DataRow>();
                // Only table rows below ActiveStep whose trigger passes GetStepVisible are bound,
                // in table order.
                for (ic = 0; ic < MeasData.ActiveStep; ic++)
                {
                    if (GetStepVisible(ic))
                    {
                        rowList.Add(MeasData.Rows[ic]);
                    }
                }
                // A new list replaces the old one; other handlers cast DataSource to
                // List<DataRow>, so it must stay that type.
                bindSource.DataSource = rowList;
                m_countDispRow = rowList.Count;
                // Shows "ActiveStep (shown rows)", e.g. "120 (15)" when 15 of 120 steps match the
                // filter.
                this.butStep.Text = string.Format("{0} ({1})", MeasData.ActiveStep, m_countDispRow);
            }
            else
            {
                // Without a filter every table row is bound in order, so grid row n is table row
                // n, and the shown count is ActiveStep, not the row count.
                List<DataRow> rowList = MeasData.AsEnumerable().ToList();
                bindSource.DataSource = rowList;
                m_countDispRow = MeasData.ActiveStep;
                this.butStep.Text = m_countDispRow.ToString();
            }
            // カレントセルの位置を戻す
            SetCurrentPoint(pt);
            // フィルター情報を表示
            if (Document.IsRowFilter)
            {
                string strT = string.Empty;
                ToriggerType[] triggers = Enum.GetValues(typeof(ToriggerType)) as ToriggerType[];
                // Builds the filter label the same way CreateString lists trigger flags, skipping
                // index 0.
                for (ic = 1; ic < triggers.Length; ic++)
                {
                    if (Document.DataRowFilter.HasFlag(triggers[ic]))
                    {
                        strT += triggers[ic].GetStringValue() + " ";
                    }
                }
                if (!string.IsNullOrEmpty(strT))
                {
                    strT = strT.Trim();
                }
                butFilter.Text = strT;
            }
            else
            {
                // With filtering off, the button shows the resource text for "nothing".
                butFilter.Text = Properties.Resources.StrNothing;
            }
            // UnDo/Redoスタックをクリア・・・スタックが不整合
            ClearUndoRedo();
        }
        #endregion
        #region イベントハンドラー
        /// <summary>
        /// データの変更イベント(Undoで使用)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnSourceColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            // Runs before the new value is stored. When a trigger edit moves a row into or out of
            // the filter, the bound list is changed directly and the rebind is left to the timer.
            // Example: filter 0b0101, old 0b0010, new 0b0100; the old value has no matching bit
            // and the new one has, so the row is added.
            if (Document.IsRowFilter && e.Column.ColumnName == "Torigger")
            {
                int bef = (e.Row[e.Column] != DBNull.Value ? (int)e.Row[e.Column] : default);
                int now = (e.ProposedValue != DBNull.Value ? (int)e.ProposedValue : default);
                List<DataRow> rowList = (List<DataRow>)bindSource.DataSource;
                if ((((int)Document.DataRowFilter & bef) == default) &&
                    ((int)Document.DataRowFilter & now) != default)
                {
                    // An added row goes to the end of the list, not to its step position.
                    rowList.Add(e.Row);
                    m_update |= UpdateType.Binding;
                }
                else if ((((int)Document.DataRowFilter & bef) != default) &&
                    ((int)Document.DataRowFilter & now) == default)
                {
                    rowList.Remove(e.Row);
                    m_update |= UpdateType.Binding;
                }
                m_countDispRow = rowList.Count;
                // The button text is refreshed on every trigger edit while filtering, even if the
                // row's visibility did not change.
                m_update |= UpdateType.StepString;
            }
            // Every change is offered to PutUndo with the table column index, the row's Step
            // value, and the old value, which e.Row still holds at this point. DoUndo reads it
            // back as row Step-1.
            PutUndo(MeasData.Columns.IndexOf(e.Column), (int)e.Row["Step"], e.Row[e.Column]);
        }
        /// <summary>
        /// データの変更後イベント(編集・計測)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnSourceColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // DataLock is lowered only while CellValuePushed, Morikae, Recalc or DoRedo write, so
            // only those writes call ModifyEnd; writes made in DoUndo, with the lock still up, do
            // not.
            if (!m_undo.DataLock)
            {
                Document.ModifyEnd();
            }
        }
        public void OnSourceActiveStepChanged(object sender, ActiveStepChangedEventArgs e)
        {
            // While filtering, the count is kept by OnSourceColumnChanging, so only the unfiltered
            // count follows ActiveStep here; the button itself waits for the timer.
            if (!Document.IsRowFilter)
            {
                m_countDispRow = MeasData.ActiveStep;
            }
            m_update |= UpdateType.StepString;
            Document.ModifyEnd();
        }
        /// <summary>
        /// 計測データを更新します
        /// </summary>
        /// <param name="args"></param>
        public void OnMeasureUpdate(MeasureEventArgs args)
        {
            // Ignored until UpdateDataSource has bound a list.
            if (bindSource.DataSource == null)
            {
                return;
            }
            // With autoDispStep set, the next tick moves the grid to the last shown row.
            if (Properties.Settings.Default.autoDispStep)
            {
                m_update |= UpdateType.StepDisp;
            }
            // 表示列を更新する
            if (!Document.IsRowFilter)
            {
                // Without a filter, grid rows equal table rows, so rows DataIndex through
                // DataIndex+DataCount-1 are repainted directly. Under a filter the indexes differ
                // and nothing is repainted here.
                for (int ic = args.DataIndex; ic < args.DataIndex + args.DataCount; ic++)
                {
                    dataGridView.InvalidateRow(ic);
                }
            }
        }
        /// <summary>
        /// コントロールロードイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewMeasData_Load(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// コントロール表示切替イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewMeasData_VisibleChanged(object sender, EventArgs e)
        {
            // Work is done only when the view becomes visible, not when it is hidden.
            if (!Visible)
            {
                return;
            }
            // マウスをカーソルにする
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // 計測設定を取り込む
                MeasData.UpdateColumns(Document);
                // データベースカラムと表示列の同一を調べる
                bool isLoad = false;
                // Rebuilds when nothing is bound yet, when the column counts differ, or when any
                // column name differs at the same position after UpdateColumns; otherwise the
                // current binding and widths stay.
                if (bindSource.DataSource == null ||
                    dataGridView.ColumnCount != MeasData.Columns.Count)
                {
                    isLoad = true;
                }
                else
                {
                    for (int ic = 0; ic < dataGridView.ColumnCount; ic++)
                    {
                        DataGridViewColumn viewColumn = dataGridView.Columns[ic];
                        DataColumn column = MeasData.Columns[ic];
                        if (viewColumn.Name != column.ColumnName)
                        {
                            isLoad = true;
                            break;
                        }
                    }
                }
                // データソースを更新する
                if (isLoad)
                {
                    UpdateDataSource();
                }
            }
            catch (Exception exc)
            {
                // On failure the cursor is reset, the message is shown, and the parent form is
                // disposed together with this view.
                Cursor.Current = Cursors.Default;
                MessageBox.Show(exc.Message,
                    ParentForm.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                ParentForm.Dispose();
            }
            // マウスをカーソルを戻す
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// タイマー(更新)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_Tick(object sender, EventArgs e)
        {
            List<DataRow> rowList = (List<DataRow>)bindSource.DataSource;
            // バインド更新
            if (m_update.HasFlag(UpdateType.Binding))
            {
                // Each bit is cleared before its work runs, so each pending request is handled
                // once per tick.
                m_update &= ~UpdateType.Binding;
                // カレントセルの位置を退避
                Point pt = GetCurrentPoint();
                // ResetBindings(false) makes the grid re-read the list after rows were added or
                // removed; the current cell is saved first and restored, clamped, afterwards.
                bindSource.ResetBindings(false);
                // カレントセルの位置を戻す
                SetCurrentPoint(pt);
            }
            // ステップ座表示を更新
            if (m_update.HasFlag(UpdateType.StepString))
            {
                m_update &= ~UpdateType.StepString;
                // Uses the same "ActiveStep (shown)" form as UpdateDataSource when filtering.
                if (Document.IsRowFilter)
                {
                    this.butStep.Text = string.Format("{0} ({1})", MeasData.ActiveStep, m_countDispRow);
                }
                else
                {
                    this.butStep.Text = m_countDispRow.ToString();
                }
            }
            // ステップ表示
            if (m_update.HasFlag(UpdateType.StepDisp))
            {
                m_update &= ~UpdateType.StepDisp;
                // Reuses the step button handler to jump to the last shown row.
                butStep_Click(butStep, EventArgs.Empty);
            }
        }
        /// <summary>
        /// コントロール編集開始ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void dataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            string name = dataGridView.CurrentCell.OwningColumn.Name;
            // Time and Torigger editors start from the formatted text CreateString shows rather
            // than the raw DateTime or flag value.
            if (name == "Time" || name == "Torigger")
            {   // 特殊セルの場合
                e.Control.Text = CreateString(
                    dataGridView.CurrentCell.OwningColumn.Name,
                    dataGridView.CurrentCell.Value);
            }
        }
        /// <summary>
        /// データ要求ハンドラ(仮装モード)
        /// <para>e.Valueに実データを入れて返すハンドラです。</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void dataGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            List<DataRow> rowList = (List<DataRow>)bindSource.DataSource;
            // Row indexes beyond the bound list are left without a value.
            if (rowList.Count <= e.RowIndex)
            {
                return;
            }
            DataRow dataRow = rowList[e.RowIndex];
            string name = dataGridView.Columns[e.ColumnIndex].Name;
            // 実データを返す
            e.Value = dataRow[name];
        }
        /// <summary>
        /// データ反映ハンドラ(仮装モード)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void dataGridView_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            // Read-only columns, such as Step, are never written back.
            if (dataGridView.Columns[e.ColumnIndex].ReadOnly)
            {
                return;
            }
            List<DataRow> rowList = (List<DataRow>)bindSource.DataSource;
            DataRow dataRow = rowList[e.RowIndex];
            string name = dataGridView.Columns[e.ColumnIndex].Name;
            // Empty input becomes the column's null value from CreateNullData.
            if ((e.Value == null) || (e.Value == DBNull.Value))
            {
                e.Value = CreateNullData(name);
            }
            // 実データに値を戻す
            if (dataRow[name].Equals(e.Value))
            {
                // An unchanged value is not written, so it raises no column-change events and
                // makes no undo entry.
                return;
            }
            // The lock is lowered only around this one write, so OnSourceColumnChanged marks the
            // document modified for a user edit; it is raised again right after.
            m_undo.DataLock = false;
            dataRow[name] = e.Value;
            m_undo.DataLock = true;
        }
        /// <summary>
        /// 列幅変更時イベントハンドラー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void dataGridView_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // List<int> 初期化
            for (int ic = Document.ColWidthMeasData.Count; ic < e.Column.Index + 1; ic++)
            {
                // Pads the width list with zeros up to this column's index. For example, with 2
                // entries and column 4, three zeros are added, then index 4 gets the width.
                Document.ColWidthMeasData.Add(0);
            }
            Document.ColWidthMeasData[e.Column.Index] = e.Column.Width;
        }
        /// <summary>
        /// ステップボタンクリック
        /// <para>カレント列の、ステップ最下位置に移動する。</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void butStep_Click(object sender, EventArgs e)
        {
            // With no rows there is no cell to move to.
            if (dataGridView.Rows.Count <= 0)
            {
                return;
            }
            int column = dataGridView.CurrentCell != null ? dataGridView.CurrentCell.ColumnIndex : 0;
            // Targets the last shown row, e.g. 30 shown rows gives row 29, and keeps the current
            // column.
            int row = m_countDispRow > 0 ? m_countDispRow - 1 : 0;
            this.dataGridView.CurrentCell = dataGridView[column, row];
        }
        /// <summary>
        /// フィルタボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void butFilter_Click(object sender, EventArgs e)
        {
            using DlgDataRowFilter dlgFilter = new DlgDataRowFilter(Document);
            // Only an OK result rebuilds the rows; UpdateDataSource then reads the document's
            // IsRowFilter and DataRowFilter, and ModifyEnd marks the change.
            if (dlgFilter.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            // マウスをカーソルにする
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // データソースを更新する
                UpdateDataSource();
                // 修正処理
                Document.ModifyEnd();
            }
            catch (Exception ex)
            {
                // マウスをカーソルを戻す
                Cursor.Current = Cursors.Default;
                MessageBox.Show(ex.Message,
                    ParentForm.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                ParentForm.Dispose();
            }
            // マウスをカーソルを戻す
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// 右クリックメニュー表示時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void cntxtMenu_Opening(object sender, CancelEventArgs e)
        {
            base.cntxtMenu_Opening(sender, e);
            // メニューの選択可否をセットする
            this.tsmiMorikae.Enabled = IsMorikae;
            this.tsmiRecalc.Enabled = IsRecalc;
        }
        /// <summary>
        /// ステップの変更クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void tsmiStepChange_Click(object sender, EventArgs e)
        {
            // ダイアログを操作する
            using DlgStepChange dlgStep = new DlgStepChange(MeasData);
            // After the dialog edits MeasData, the grid is repainted and undo/redo is cleared,
            // because recorded entries locate rows by Step.
            if (dlgStep.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // 表示を更新する
            this.dataGridView.Invalidate();
            // UnDo/Redoスタックをクリア・・・スタックが不整合
            ClearUndoRedo();
        }
        /// <summary>
        /// 盛替えクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void tsmiMorikae_Click(object sender, EventArgs e)
        {
            // The default button is No, so the offset is applied only on an explicit Yes.
            if (MessageBox.Show(Properties.Resources.MsgMorikae, sender.ToString(), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }
            // マウスをカーソルにする
            Cursor.Current = Cursors.WaitCursor;
            // Undo 情報取り込み停止
            m_undo.DataLock = false;
            // DataPoolモードにしてUndo情報を取り込むようにする
            m_undo.DataPool = true;
            // lastRow becomes the higher selected row index; the row before it in the bound list
            // is the reference row.
            int lastRow = int.MinValue;
            List<DataRow> rowList = (List<DataRow>)bindSource.DataSource;
            List<string> columnList = new List<string>();
            foreach (DataGridViewCell dgvCell in this.dataGridView.SelectedCells)
            {
                lastRow = Math.Max(lastRow, dgvCell.RowIndex);
                if (!columnList.Contains(dgvCell.OwningColumn.Name))
                {   // 列が含まれていなければ取り込む
                    columnList.Add(dgvCell.OwningColumn.Name);
                }
            }
            foreach (string col in columnList)
            {
                ChSub chSub = MeasData.GetChInfo(Document, col) as ChSub;
                // Only ChSub columns in which both rows hold values are changed.
                if (chSub != null && rowList[lastRow][col] != DBNull.Value && rowList[lastRow - 1][col] != DBNull.Value)
                {
                    // The jump between the two rows is added to the channel offset and subtracted
                    // from that row and every later table row below ActiveStep. For example, 10.0
                    // followed by 13.5 gives 3.5: the offset grows by 3.5 and 13.5 becomes 10.0.
                    double difference = (double)rowList[lastRow][col] -
                        (double)rowList[lastRow - 1][col];
                    if (Function.IsValid(chSub.Offset))
                    {
                        chSub.Offset += difference;
                    }
                    else
                    {
                        chSub.Offset = difference;
                    }
                    // The list row is mapped back to its table index with IndexOf, because
                    // filtered list positions differ from table positions. Null cells are left as
                    // they are.
                    for (int ic = MeasData.Rows.IndexOf(rowList[lastRow]); ic < MeasData.ActiveStep; ic++)
                    {
                        if (MeasData.Rows[ic][col] != DBNull.Value)
                            MeasData.Rows[ic][col] = (double)MeasData.Rows[ic][col] - difference;
                    }
                }
            }
            this.dataGridView.Invalidate();
            // DataPoolモードを解除する
            m_undo.DataPool = false;
            // Undo 情報取り込み回復
            m_undo.DataLock = true;
            // マウスをカーソルを戻す
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// 再計算クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void tsmiRecalc_Click(object sender, EventArgs e)
        {
            // マウスをカーソルにする
            Cursor.Current = Cursors.WaitCursor;
            // Undo 情報取り込み停止
            m_undo.DataLock = false;
            // DataPoolモードにしてUndo情報を取り込むようにする
            m_undo.DataPool = true;
            // Functions are built from the document's DataNos and applied to every table row below
            // ActiveStep; each write goes through the column-change events with DataLock lowered.
            CalcFunction func = new CalcFunction();
            func.CreateFunctions(base.Document.DataNos);
            for (int ic = 0; ic < MeasData.ActiveStep; ic++)
            {
                func.DoCalc(MeasData.Rows[ic]);
            }
            this.dataGridView.Invalidate();
            // DataPoolモードを解除する
            m_undo.DataPool = false;
            // Undo 情報取り込み回復
            m_undo.DataLock = true;
            // マウスをカーソルを戻す
            Cursor.Current = Cursors.Default;
        }
        #endregion
        #region パブリックメソッド
        /// <summary>
        /// Replays entries from m_undo. Each Tag packs the column index in its upper int and the
        /// Step in its lower int, and Data holds the old value as a string. Before each write, the
        /// current value is pushed to redo.
        /// </summary>
        public override void DoUndo()
        {
            // RedoモードをDataPoolにしてRedo情報を取り込み
            m_redo.DataPool = true;
            foreach (var item in m_undo.GetUndo())
            {
                // UnDoアイテム展開
                int step, column;
                column = Function.GetUpperInt((long)item.Tag);
                step = Function.GetLowerInt((long)item.Tag);
                // The value is parsed with the grid column's name at the recorded index; a null
                // result is written as DBNull.
                object value = CreateValue(this.dataGridView.Columns[column].Name, (string)item.Data);
                // RedoにUndo前の値を入れる
                this.PutRedo(column, step, MeasData.Rows[step - 1][column]);
                // Undoデータをセットする
                MeasData.Rows[step - 1][column] = (value == null) ? DBNull.Value : value;
            }
            // 表示更新
            this.dataGridView.Invalidate();
            // RedoモードをDataPoolを解除
            m_redo.DataPool = false;
        }
        /// <summary>
        /// Like DoUndo, but with redo recording locked and undo in pool mode with DataLock off.
        /// Each write still reaches PutUndo through OnSourceColumnChanging and calls ModifyEnd.
        /// </summary>
        public override void DoRedo()
        {
            m_redo.DataLock = true;
            // UnDoモードをDataPoolにしてUndo情報を取り込まないようにする
            m_undo.DataPool = true;
            m_undo.DataLock = false;
            foreach (var item in m_redo.GetUndo())
            {
                // RedoアイテムをUndoに載せるため展開
                int step, column;
                column = Function.GetUpperInt((long)item.Tag);
                step = Function.GetLowerInt((long)item.Tag);
                object value = CreateValue(this.dataGridView.Columns[column].Name, (string)item.Data);
                // Redoデータをセットする
                MeasData.Rows[step - 1][column] = (value == null) ? DBNull.Value : value;
            }
            this.dataGridView.Invalidate();
            // Leaves redo unlocked and returns undo to pool off and DataLock on, the state the
            // constructor set.
            m_redo.DataLock = false;
            // UnDoモードをDataPoolを解除
            m_undo.DataPool = false;
            m_undo.DataLock = true;
        }
        #endregion
        /// <summary>
        /// 掃除屋
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the container that owns bindSource, menuAdd and timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region コンポーネント デザイナーで生成されたコード
        /// <summary>
        /// Designer code: builds the header panel with the step and filter buttons, the menu items
        /// that the constructor moves into cntxtMenu, and the timer, and wires their events. The
        /// grid is not created here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel = new System.Windows.Forms.Panel();
            this.butFilter = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.butStep = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.bindSource = new System.Windows.Forms.BindingSource(this.components);
            this.menuAdd = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiStepChange = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMorikae = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRecalc = new System.Windows.Forms.ToolStripMenuItem();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindSource)).BeginInit();
            this.menuAdd.SuspendLayout();
            this.SuspendLayout();
            // panel
            this.panel.Controls.Add(this.butFilter);
            this.panel.Controls.Add(this.label2);
            this.panel.Controls.Add(this.butStep);
            this.panel.Controls.Add(this.label1);
            this.panel.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Margin = new System.Windows.Forms.Padding(2);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(728, 48);
            this.panel.TabIndex = 6;
            // butFilter
            this.butFilter.Location = new System.Drawing.Point(408, 2);
            this.butFilter.Margin = new System.Windows.Forms.Padding(2);
            this.butFilter.Name = "butFilter";
            this.butFilter.Size = new System.Drawing.Size(304, 38);
            this.butFilter.TabIndex = 3;
            this.butFilter.Text = "なし";
            this.butFilter.UseVisualStyleBackColor = true;
            this.butFilter.Click += new System.EventHandler(this.butFilter_Click);
            // label2
            this.label2.Location = new System.Drawing.Point(305, 2);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(98, 38);
            this.label2.TabIndex = 2;
            this.label2.Text = "フィルター：";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // butStep
            this.butStep.Location = new System.Drawing.Point(95, 2);
            this.butStep.Margin = new System.Windows.Forms.Padding(2);
            this.butStep.Name = "butStep";
            this.butStep.Size = new System.Drawing.Size(168, 38);
            this.butStep.TabIndex = 1;
            this.butStep.Text = "View(Data)";
            this.butStep.UseVisualStyleBackColor = true;
            this.butStep.Click += new System.EventHandler(this.butStep_Click);
            // label1
            this.label1.Location = new System.Drawing.Point(2, 2);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 38);
            this.label1.TabIndex = 0;
            this.label1.Text = "ステップ：";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // menuAdd
            this.menuAdd.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuAdd.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiStepChange,
            this.tsmiMorikae,
            this.tsmiRecalc});
            this.menuAdd.Name = "menuAdd";
            this.menuAdd.Size = new System.Drawing.Size(241, 133);
            // tsmiStepChange
            this.tsmiStepChange.Name = "tsmiStepChange";
            this.tsmiStepChange.Size = new System.Drawing.Size(240, 32);
            this.tsmiStepChange.Text = "ステップの変更...";
            this.tsmiStepChange.Click += new System.EventHandler(this.tsmiStepChange_Click);
            // tsmiMorikae
            this.tsmiMorikae.Name = "tsmiMorikae";
            this.tsmiMorikae.Size = new System.Drawing.Size(240, 32);
            this.tsmiMorikae.Text = "盛替え...";
            this.tsmiMorikae.Click += new System.EventHandler(this.tsmiMorikae_Click);
            // tsmiRecalc
            this.tsmiRecalc.Name = "tsmiRecalc";
            this.tsmiRecalc.Size = new System.Drawing.Size(240, 32);
            this.tsmiRecalc.Text = "再計算";
            this.tsmiRecalc.Click += new System.EventHandler(this.tsmiRecalc_Click);
            // timer
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // ViewMeasData
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel);
            this.Name = "ViewMeasData";
            this.Size = new System.Drawing.Size(728, 353);
            this.Load += new System.EventHandler(this.ViewMeasData_Load);
            this.VisibleChanged += new System.EventHandler(this.ViewMeasData_VisibleChanged);
            this.Controls.SetChildIndex(this.panel, 0);
            this.panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindSource)).EndInit();
            this.menuAdd.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
