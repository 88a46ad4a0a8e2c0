/*
 * Shows per-channel settings in a DataGridView and turns cell edits into changes on ChStatic
 * objects. The parent constructor builds seven columns and moves the Use and Format menu items to
 * the top of the inherited context menu. Each column's Name is the key that CreateString,
 * CreateValue, CreateNullData and the cell-value handlers switch on, and the Use and Format menu
 * items carry the same names. Cells are read and written through ChInfo, which takes the row's
 * bound item, so a derived view must bind the grid to ChStatic items. Each accepted edit saves the
 * old value with PutUndo, stores the new one, then calls Document.ModifyEnd.
 */
using ZalviVo;
using ZalviVo.StaticMeter;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Concurrent;

namespace IxlaZo
{
    /// <summary>
    /// チャンネル情報を表示するベースビュー
    /// </summary>
    public class ViewChBase : ViewGridBase
    {
        /// <summary>チャンネル列名</summary>
        protected const string ColCh = "Ch";
        /// <summary>使用列名</summary>
        protected const string ColUse = "tsmiUse";
        /// <summary>名称列名</summary>
        protected const string ColName = "Name";
        /// <summary>単位列名</summary>
        protected const string ColUnit = "Unit";
        /// <summary>フォーマット列名</summary>
        protected const string ColPoint = "tsmiFormat";
        /// <summary>アラーム上限列名</summary>
        protected const string ColLimitUp = "LimitUp";
        /// <summary>アラーム下限列名</summary>
        protected const string ColLimitLow = "LimitLow";

        /// <summary>
        /// Owns menuAdd and is freed in Dispose. ViewMainCh has its own private field of the same
        /// name, so each class level disposes only its own container.
        /// </summary>
        private IContainer components;
        private ToolStripMenuItem tsmiUse;
        private ToolStripMenuItem tsmiOn;
        private ToolStripMenuItem tsmiOff;
        /// <summary>
        /// Acts only as a holding strip: the MdiSheetSetting constructor moves all of its items
        /// into cntxtMenu, so it is empty after that constructor.
        /// </summary>
        protected ContextMenuStrip menuAdd;
        private ToolStripMenuItem tsmiFormat;

        /// <summary>
        /// チャンネル列ヘッダに設定する名称
        /// </summary>
        protected virtual string ChHeaderText { get => string.Empty; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ViewChBase()
        {
            // Designer path: this builds the menus only, so no columns are added and the menu
            // items stay in menuAdd.
            InitializeComponent();
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="parent"></param>
        public ViewChBase(MdiSheetSetting parent)
            : base(parent)
        {
            // This runs after the base constructor, so the inherited cntxtMenu and dataGridView
            // already exist when items and columns are added below.
            InitializeComponent();

            //初期メニュー分を追加 ※同じ内部部品のため RemoveFromParent は成功しない
            int i = 0;
            // Inserting a ToolStripItem into another strip takes it out of menuAdd. Items[0] is
            // therefore always the next unmoved item, and the loop ends once menuAdd is empty.
            // Order is kept, with Use at index 0 and Format at index 1 of cntxtMenu.
            while (menuAdd.Items.Count > 0)
            {
                cntxtMenu.Items.Insert(i++, menuAdd.Items[0]);
            }

            //メニューのタグに値を保存
            tsmiOn.Tag = true;
            // On carries true and Off carries false, matching the bool ValueType of the Use
            // column.
            tsmiOff.Tag = false;

            //フォーマット用のサブメニューを追加
            MenuAdd.Format(tsmiFormat, ToolStripMenuItem_Click);

            //---
            //DataGridView用列の追加
            //使用列 : No.
            this.dataGridView.Dock = DockStyle.Fill;
            DataGridViewTextBoxColumn colCh = new DataGridViewTextBoxColumn();
            colCh.Name = ColCh;
            // ChHeaderText is virtual and is read inside this base constructor. A derived override
            // therefore runs before the derived constructor body and must not depend on anything
            // that body sets.
            colCh.HeaderText = ChHeaderText;
            colCh.ReadOnly = true;
            colCh.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            // The grey background marks the channel number as a fixed, read-only key column.
            colCh.DefaultCellStyle.BackColor = SystemColors.Control;
            this.dataGridView.Columns.Add(colCh);

            //使用列
            DataGridViewCheckBoxColumn colUse = new DataGridViewCheckBoxColumn();
            // Column names match the menu item names set in InitializeComponent (tsmiUse,
            // tsmiFormat). ViewMainCh relies on this to find the Format item in cntxtMenu.
            colUse.Name = ColUse;
            colUse.HeaderText = Properties.Resources.StrUse;
            colUse.ValueType = typeof(bool);
            this.dataGridView.Columns.Add(colUse);

            //名前列
            DataGridViewTextBoxColumn colName = new DataGridViewTextBoxColumn();
            colName.Name = ColName;
            colName.HeaderText = Properties.Resources.StrName;
            colName.ValueType = typeof(string);
            this.dataGridView.Columns.Add(colName);
            
            //単位列
            DataGridViewTextBoxColumn colUnit = new DataGridViewTextBoxColumn();
            colUnit.Name = ColUnit;
            colUnit.HeaderText = Properties.Resources.StrUnit;
            colUnit.ValueType = typeof(string);
            this.dataGridView.Columns.Add(colUnit);

            //小数点位数
            DataGridViewTextBoxColumn colPoint = new DataGridViewTextBoxColumn();
            colPoint.Name = ColPoint;
            colPoint.HeaderText = Properties.Resources.StrFormat;
            // Holds the number of decimal places as an int. CreateString shows it as a sample such
            // as 0.00, and CreateValue maps that text back to the number.
            colPoint.ValueType = typeof(int);
            colPoint.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dataGridView.Columns.Add(colPoint);

            //警報値(上)
            DataGridViewTextBoxColumn colLimitUp = new DataGridViewTextBoxColumn();
            colLimitUp.Name = ColLimitUp;
            colLimitUp.HeaderText = Properties.Resources.StrAlarmUp;
            colLimitUp.ValueType = typeof(double);
            colLimitUp.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dataGridView.Columns.Add(colLimitUp);

            //警報値(下)
            DataGridViewTextBoxColumn colLimitLow = new DataGridViewTextBoxColumn();
            colLimitLow.Name = ColLimitLow;
            colLimitLow.HeaderText = Properties.Resources.StrAlarmLow;
            colLimitLow.ValueType = typeof(double);
            colLimitLow.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dataGridView.Columns.Add(colLimitLow);
        }

        /// <summary>
        /// 表示行に対応したインスタンスを返却する
        /// </summary>
        /// <param name="index">表示行</param>
        /// <returns>チャンネル情報</returns>
        protected virtual ChStatic ChInfo(int index)
        {
            // Returns null when the row has no bound item or the item is not a ChStatic. The cell
            // handlers use the result directly, so every displayed row must be bound to a ChStatic
            // or a subclass of it.
            return dataGridView.Rows[index].DataBoundItem as ChStatic;
        }

        /// <summary>
        /// 文字列変換
        /// </summary>
        /// <param name="name">列名</param>
        /// <param name="value">変換対象</param>
        /// <returns>変換後の文字列</returns>
        protected override string CreateString(in string name, in object value)
        {
            string result = string.Empty;
            switch (name)
            {
                case ColPoint:
                    // The format is shown as zero written with that many decimals, so 2 gives
                    // "0.00" with the current culture's separator. If Function.IsValid rejects the
                    // value, the text stays empty.
                    if (Function.IsValid((int)value)) result = 0d.ToString("F" + ((int)value).ToString());
                    break;

                case ColLimitUp:
                case ColLimitLow:
                    // G gives the general numeric form, so 12.5 becomes "12.5" and 1e20 becomes
                    // "1E+20"; a value rejected by Function.IsValid shows as empty.
                    if (Function.IsValid((double)value)) result = ((double)value).ToString("G");
                    break;
                default:
                    // Ch, Use, Name and Unit are shown through the value's own ToString.
                    result = value.ToString();
                    break;
            }
            return result;
        }

        /// <summary>
        /// 外部からの入力を各列のオブジェクトに変換する
        /// </summary>
        /// <param name="name">列名</param>
        /// <param name="text">入力された文字列</param>
        /// <returns>変換されたオブジェクト</returns>
        protected override object CreateValue(in string name, in string text)
        {
            // Any parse or conversion failure below is swallowed and becomes a null result, so
            // callers must treat null as rejected input.
            try
            {
                switch (name)
                {
                    case ColUse:
                        return bool.Parse(text);

                    case ColPoint:
                        if (!string.IsNullOrEmpty(text))
                        {
                            // This reverses CreateString by formatting zero with 0 to 5 decimals
                            // and comparing the text exactly. "0.000" returns 3, while "1.00" or
                            // "0.0000000" match nothing and throw into the catch, giving null.
                            for (int i = 0; i < 6; i++)
                            {
                                if (text == CreateString(in name, i)) return i;
                            }
                            throw new Exception("Error : CreateValue ColPoint");
                        }
                        // Empty text falls through to the shared null data below, which is
                        // int.MaxValue for this column.
                        break;

                    case ColLimitUp:
                    case ColLimitLow:
                        // double.Parse uses the current culture. Empty text maps to the column's
                        // sentinel: double.MaxValue for the upper limit and double.MinValue for
                        // the lower limit.
                        return !string.IsNullOrEmpty(text) ? double.Parse(text) : CreateNullData(in name);

                    default:
                        // Name, Unit and any unlisted column take the text unchanged.
                        return text;
                }
                return CreateNullData(in name);
            }
            catch (Exception)
            {
            }

            return null;
        }


        /// <summary>
        /// 列名と Null データ
        /// </summary>
        /// <param name="name">列名</param>
        /// <returns></returns>
        protected override object CreateNullData(in string name)
        {
            // These are the per-column values used when a cell is cleared. An empty upper limit
            // becomes the largest double and an empty lower limit the smallest, so the two never
            // form a narrower range than any real pair.
            switch (name)
            {
                case ColUse:
                    return false;

                case ColName:
                case ColUnit:
                    return string.Empty;

                case ColPoint:
                    return int.MaxValue;

                case ColLimitUp:
                    return double.MaxValue;

                case ColLimitLow:
                    return double.MinValue;

                default:
                    return null;
            }
        }

        /// <summary>
        /// 子メニューを追加する列か
        /// </summary>
        /// <param name="colIndex"></param>
        /// <returns></returns>
        protected override bool IsPopupMenuCell(int colIndex)
        {
            // In this base view only the format column opens a submenu. Derived views add their
            // own columns and fall back to this check.
            if (dataGridView.Columns[colIndex].Name == ColPoint) return true;
            return false;
        }

        /// <summary>
        /// 画面表示時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewChBase_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// DataGridView での要求時 ※ new しないこと
        /// 表示用オブジェクトを要求する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void dataGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // Virtual-mode request: the row is mapped to its ChStatic, and the column name selects
            // the property. An unlisted name leaves e.Value untouched, so a derived view can
            // handle its own columns before calling this.
            ChStatic stCh = ChInfo(e.RowIndex);
            switch (dataGridView.Columns[e.ColumnIndex].Name)
            {
                case ColCh:
                    e.Value = stCh.Ch;
                    break;
                case ColUse:
                    e.Value = stCh.Use;
                    break;
                case ColName:
                    e.Value = stCh.Name;
                    break;
                case ColUnit:
                    e.Value = stCh.Unit;
                    break;
                case ColPoint:
                    e.Value = stCh.Point;
                    break;
                case ColLimitUp:
                    e.Value = stCh.LimitUp;
                    break;
                case ColLimitLow:
                    e.Value = stCh.LimitLow;
                    break;
            }
        }

        /// <summary>
        /// DataGridView での入力値が確定した時 ※ new しないこと
        /// 入力された値を元に各値を設定する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void dataGridView_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            // Values pushed into read-only columns are dropped. This includes Use while
            // OnShowMeasurePanel(true) is in effect.
            if (dataGridView.Columns[e.ColumnIndex].ReadOnly) return;
            ChStatic stCh = ChInfo(e.RowIndex);

            // A cleared cell arrives as null or DBNull and is replaced by the column's sentinel
            // before the type checks below. An empty Name becomes "", and an empty limit becomes
            // double.MaxValue or double.MinValue.
            if (e.Value == null || e.Value == DBNull.Value) e.Value = CreateNullData(dataGridView.Columns[e.ColumnIndex].Name);
            string name = dataGridView.Columns[e.ColumnIndex].Name;
            switch (name)
            {
                case ColUse:
                    // Each case acts only when the value has the column's type and differs from
                    // the current one. Re-entering the same value adds no undo step and does not
                    // mark the document modified; a value of the wrong type is ignored.
                    if (e.Value is bool && (bool)e.Value != stCh.Use)
                    {
                        bool val = (bool)e.Value;
                        // The old value is saved before the assignment so that undo can restore
                        // it; reversing these two steps would save the new value instead.
                        PutUndo(e.ColumnIndex, e.RowIndex, stCh.Use);

                        stCh.Use = val;
                        // Use, Name and Unit are also shown in PanelUseCh, so only these three
                        // edits refresh it; format and limit edits do not.
                        Program.FormMain.PanelUseCh.UpdateCh(stCh);

                        Document.ModifyEnd();
                    }
                    break;

                case ColName:
                    if (e.Value is string && !string.Equals((string)e.Value, stCh.Name))
                    {
                        string strValue = e.Value as string;
                        PutUndo(e.ColumnIndex, e.RowIndex, stCh.Name);

                        stCh.Name = strValue;
                        Program.FormMain.PanelUseCh.UpdateCh(stCh);

                        Document.ModifyEnd();
                    }
                    break;

                case ColUnit:
                    if (e.Value is string && !string.Equals((string)e.Value, stCh.Unit))
                    {
                        string strValue = e.Value as string;
                        PutUndo(e.ColumnIndex, e.RowIndex, stCh.Unit);

                        stCh.Unit = strValue;
                        Program.FormMain.PanelUseCh.UpdateCh(stCh);

                        Document.ModifyEnd();
                    }
                    break;

                case ColPoint:
                    if (e.Value is int && (int)e.Value != stCh.Point)
                    {
                        int val = (int)e.Value;
                        PutUndo(e.ColumnIndex, e.RowIndex, stCh.Point);

                        stCh.Point = val;
                        Document.ModifyEnd();
                    }
                    break;

                case ColLimitUp:
                    // The comparison is exact, so typing 1.0 over a stored 1 counts as no change
                    // and is skipped.
                    if (e.Value is double && (double)e.Value != stCh.LimitUp)
                    {
                        double val = (double)e.Value;
                        PutUndo(e.ColumnIndex, e.RowIndex, stCh.LimitUp);

                        stCh.LimitUp = val;
                        Document.ModifyEnd();
                    }
                    break;
                case ColLimitLow:
                    if (e.Value is double && (double)e.Value != stCh.LimitLow)
                    {
                        double val = (double)e.Value;
                        PutUndo(e.ColumnIndex, e.RowIndex, stCh.LimitLow);

                        stCh.LimitLow = val;
                        Document.ModifyEnd();
                    }
                    break;
            }
        }

        /// <summary>
        /// データエリア内で現在のセルの状態が変更された時
        /// ※ DataGridView のセル値に変更があるか、UI から変更する必要がある
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void dataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            int index = dataGridView.CurrentCell.ColumnIndex;
            // A checkbox edit stays pending until the cell loses focus. Committing whenever the
            // Use cell turns dirty makes CellValuePushed run on each click.
            if (dataGridView.IsCurrentCellDirty && dataGridView.Columns[index].Name == ColUse)
            {
                dataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// ポップアップメニューでのメニュー選択時
        /// <para>メニューの「Tag」に、「値」を設定している事を利用する</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This only forwards to the base handler, and it is the handler wired to On, Off and
            // the format submenu.
            base.ToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// 計測時の表示状態変化
        /// </summary>
        /// <param name="show"></param>
        public override void OnShowMeasurePanel(bool show)
        {
            // Color.Empty clears the override, so the column takes the grid's default back colour
            // again.
            Color color = show ? SystemColors.Control : Color.Empty;
            string[] cols = {
                        ColUse,
                    };
            foreach (string col in cols)
            {
                // show true locks Use during measurement. ViewMainCh replaces this list with its
                // own rather than extending it.
                this.dataGridView.Columns[col].ReadOnly = show;
                this.dataGridView.Columns[col].DefaultCellStyle.BackColor = color;
            }
        }

        /// <summary>
        /// 開放
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Frees menuAdd through its container before the base releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// UI生成
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            menuAdd = new ContextMenuStrip(components);
            tsmiUse = new ToolStripMenuItem();
            tsmiOn = new ToolStripMenuItem();
            tsmiOff = new ToolStripMenuItem();
            tsmiFormat = new ToolStripMenuItem();
            menuAdd.SuspendLayout();
            SuspendLayout();
            // 
            // menuAdd
            // 
            menuAdd.ImageScalingSize = new Size(24, 24);
            menuAdd.Items.AddRange(new ToolStripItem[] { tsmiUse, tsmiFormat });
            menuAdd.Name = "cntxtMenu";
            menuAdd.Size = new Size(241, 101);
            // 
            // tsmiUse
            // 
            tsmiUse.DropDownItems.AddRange(new ToolStripItem[] { tsmiOn, tsmiOff });
            tsmiUse.Name = ColUse;
            tsmiUse.Size = new Size(240, 32);
            tsmiUse.Text = "使用";
            // 
            // tsmiOn
            // 
            tsmiOn.Name = "tsmiOn";
            tsmiOn.Size = new Size(139, 34);
            tsmiOn.Text = "On";
            tsmiOn.Click += ToolStripMenuItem_Click;
            // 
            // tsmiOff
            // 
            tsmiOff.Name = "tsmiOff";
            tsmiOff.Size = new Size(139, 34);
            tsmiOff.Text = "Off";
            tsmiOff.Click += ToolStripMenuItem_Click;
            // 
            // tsmiFormat
            // 
            tsmiFormat.Name = ColPoint;
            tsmiFormat.Size = new Size(240, 32);
            tsmiFormat.Text = "フォーマット";
            // 
            // ViewChBase
            // 
            AutoScaleDimensions = new SizeF(10F, 18F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "ViewChBase";
            Size = new Size(791, 566);
            Load += ViewChBase_Load;
            menuAdd.ResumeLayout(false);
            ResumeLayout(false);

        }
    }
}
