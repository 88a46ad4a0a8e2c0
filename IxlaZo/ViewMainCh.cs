/*
 * Extends the channel grid for main channels with coefficient, switch box, sensor, serial number,
 * MajorType and offset columns, bound to ChMain items taken from Document.MainChs. The constructor
 * runs after ViewChBase has built its seven columns and menu. It then places its own menu items
 * after Format, inserts its columns after Name and Point, and restores saved widths by column
 * position. Each override handles its own column names and passes any other name to ViewChBase, so
 * the base logic still serves Use, Name, Unit, format and the limits. Width changes are written
 * back into Document.ColWidthMainCh.
 */
using ZalviVo;
using ZalviVo.StaticMeter;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;

namespace IxlaZo
{
    /// <summary>
    /// メインチャンネルの情報を表示する
    /// </summary>
    public class ViewMainCh : ViewChBase
    {
        /// <summary>係数</summary>
        private const string ColCoeff = "Coeff";
        /// <summary>SWボックス</summary>
        private const string ColBoxType = "tsmiBoxType";
        /// <summary>センサー</summary>
        private const string ColSensorS = "tsmiSensorS";
        /// <summary>シリアル</summary>
        private const string ColNetId = "RenreniaNetID";
        /// <summary>メジャー</summary>
        private const string ColMajor = "tsmiMajorType";
        /// <summary>オフセット</summary>
        private const string ColOffset = "Offset";

        /// <summary>
        /// This is separate from the private ViewChBase.components, so Dispose here frees menuAdd2
        /// and the base then frees its own container.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// A holding strip that the MdiSheetSetting constructor empties into cntxtMenu.
        /// </summary>
        private ContextMenuStrip menuAdd2;
        private ToolStripMenuItem tsmiBoxType;
        private ToolStripMenuItem tsmiSensorS;
        private ToolStripMenuItem tsmiMajorType;

        /// <summary>
        /// チャンネル列ヘッダに設定する名称
        /// </summary>
        protected override string ChHeaderText { get => Properties.Resources.StrMainCh; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ViewMainCh()
        {
            // Designer path: the implicit base() call builds no columns, so none are inserted here
            // either.
            InitializeComponent();
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="parent"></param>
        public ViewMainCh(MdiSheetSetting parent)
            : base(parent)
        {
            // By this point the base constructor has put Use at index 0 and Format at index 1 of
            // cntxtMenu.
            InitializeComponent();

            //追加メニュー分を追加
            int i = 0;
            // Finds the Format item by its Name, which equals ColPoint, and places the new items
            // right after it. With Use at 0 and Format at 1, they land at 2, 3 and 4. If Format is
            // not found, i equals Count and the items are appended at the end.
            for(; i<cntxtMenu.Items.Count; i++)
            {
                if (cntxtMenu.Items[i].Name == ColPoint) break;
            }
            if (i < cntxtMenu.Items.Count)
            {
                ++i;
            }
            // Each Insert takes the item out of menuAdd2, so Items[0] is always the next item and
            // their order is kept.
            while (menuAdd2.Items.Count > 0)
            {
                cntxtMenu.Items.Insert(i++, menuAdd2.Items[0]);
            }

            // Passes ToolStripMenuItem_Click so that choices from these three submenus go through
            // the same handler as the base menus.
            MenuAdd.SwitchBox(tsmiBoxType, ToolStripMenuItem_Click);
            MenuAdd.StaticSensor(tsmiSensorS, ToolStripMenuItem_Click);
            MenuAdd.MajorMode(tsmiMajorType, ToolStripMenuItem_Click);

            // Positions come from the base columns' current indices. Name is at 2, so Coeff goes
            // in at 3, pushing Unit to 4 and Point to 5.
            i = dataGridView.Columns[ColName].Index + 1;

            //係数
            DataGridViewTextBoxColumn colCoeff = new DataGridViewTextBoxColumn();
            colCoeff.Name = ColCoeff;
            colCoeff.HeaderText = Properties.Resources.StrCoeff;
            colCoeff.ValueType = typeof(double);
            colCoeff.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView.Columns.Insert(i, colCoeff);

            // Point is now at 5, so the next five columns take indices 6 to 10 and the limits move
            // to 11 and 12. The full order is Ch, Use, Name, Coeff, Unit, Point, BoxType, SensorS,
            // NetId, Major, Offset, LimitUp, LimitLow, and saved widths are indexed by this order.
            i = dataGridView.Columns[ColPoint].Index + 1;

            //SWボックス
            DataGridViewTextBoxColumn colBoxType = new DataGridViewTextBoxColumn();
            colBoxType.Name = ColBoxType;
            colBoxType.HeaderText = Properties.Resources.StrSwitchBox;
            colBoxType.ValueType = typeof(SwitchBox);
            colBoxType.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView.Columns.Insert(i, colBoxType);
            ++i;

            //センサー
            DataGridViewTextBoxColumn colSensorS = new DataGridViewTextBoxColumn();
            colSensorS.Name = ColSensorS;
            colSensorS.HeaderText = Properties.Resources.StrSensor;
            colSensorS.ValueType = typeof(StaticSensor);
            colSensorS.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView.Columns.Insert(i, colSensorS);
            ++i;

            //シリアルNo
            DataGridViewTextBoxColumn colNetId = new DataGridViewTextBoxColumn();
            colNetId.Name = ColNetId;
            colNetId.HeaderText = Properties.Resources.StrSerialNo;
            colNetId.ValueType = typeof(int);
            colNetId.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView.Columns.Insert(i, colNetId);
            ++i;

            //メジャー
            DataGridViewTextBoxColumn colMajor = new DataGridViewTextBoxColumn();
            colMajor.Name = ColMajor;
            colMajor.HeaderText = Properties.Resources.StrMajor;
            colMajor.ValueType = typeof(MajorMode);
            colMajor.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView.Columns.Insert(i, colMajor);
            ++i;

            //オフセット
            DataGridViewTextBoxColumn colOffset = new DataGridViewTextBoxColumn();
            colOffset.Name = ColOffset;
            colOffset.HeaderText = Properties.Resources.StrOffset;
            colOffset.ValueType = typeof(double);
            colOffset.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView.Columns.Insert(i, colOffset);

            //行数変更
            ListEx<ChMain> dataSource = new ListEx<ChMain>();
            // Rows follow channels in order, with both bounds included. With MinMainCh 1 and
            // MaxMainCh 4 the grid has four rows, and row 0 is Document.MainChs[1].
            for (int x = Document.Meter.MinMainCh; x <= Document.Meter.MaxMainCh; x++)
            {
                dataSource.Add(Document.MainChs[x]);
            }
            // ChInfo reads DataBoundItem, so this binding is how every cell handler reaches a
            // row's ChMain.
            this.dataGridView.DataSource = dataSource;

            //付随情報
            this.dataGridView.RowHeadersWidth /= 2; //行数減るので半分に
            // With no saved widths, each column is sized to its header text.
            if (Document.ColWidthMainCh.Count == 0)
            {
                this.dataGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.ColumnHeader);
            }
            else
            {
                // Widths are restored by position. Saved entries beyond the column count are
                // ignored, and columns without an entry keep their current width.
                for (int x = 0; x < Document.ColWidthMainCh.Count; x++)
                {
                    if (this.dataGridView.Columns.Count <= x) break;
                    this.dataGridView.Columns[x].Width = Document.ColWidthMainCh[x];
                }
            }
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
                case ColBoxType:
                case ColSensorS:
                case ColMajor:
                    // The three enum columns show the text from GetStringValue, so the value must
                    // be an Enum or the cast throws.
                    result = ((Enum)value).GetStringValue();
                    break;

                case ColNetId:
                    // D7 pads the number to seven digits, so 1234 becomes "0001234". A value
                    // rejected by Function.IsValid shows as empty.
                    if (Function.IsValid((int)value)) result = ((int)value).ToString("D7");
                    break;
                case ColOffset:
                    if (Function.IsValid((double)value)) result = ((double)value).ToString("G");
                    break;
                default:
                    // Coeff has no case here, so it is shown through the base default,
                    // value.ToString().
                    result = base.CreateString(in name, in value);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Parses typed or menu text for the main-channel columns. Failures, including empty serial
        /// text that int.Parse rejects, are caught and return null.
        /// </summary>
        protected override object CreateValue(in string name, in string text)
        {
            try
            {
                switch (name)
                {
                    case ColBoxType:
                        return Function.StringToEnum(text, typeof(SwitchBox));
                    case ColSensorS:
                        return Function.StringToEnum(text, typeof(StaticSensor));
                    case ColNetId:
                        return int.Parse(text);
                    case ColMajor:
                        return Function.StringToEnum(text, typeof(MajorMode));
                    case ColCoeff:
                    case ColOffset:
                        // Empty text gives the sentinel: 1 for Coeff and double.MaxValue for
                        // Offset.
                        return !string.IsNullOrEmpty(text) ? double.Parse(text) : CreateNullData(name);
                    default:
                        return base.CreateValue(in name, in text);
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// These are the values used for cleared cells; each enum column falls back to its enum's
        /// zero value.
        /// </summary>
        protected override object CreateNullData(in string name)
        {
            switch (name)
            {
                case ColCoeff:
                    return 1d;
                case ColBoxType:
                    return default(SwitchBox);
                case ColSensorS:
                    return default(StaticSensor);
                case ColNetId:
                    return int.MaxValue;
                case ColMajor:
                    return default(MajorMode);
                case ColOffset:
                    return double.MaxValue;
                default:
                    return base.CreateNullData(in name);
            }
        }

        /// <summary>
        /// DataGridView での要求時
        /// 表示用オブジェクトを要求する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void dataGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // Rows whose index is above MaxMainCh get no value. Other rows are cast to ChMain,
            // which the data source built in the constructor supplies.
            if (e.RowIndex > Document.Meter.MaxMainCh) return;
            ChMain stCh = ChInfo(e.RowIndex) as ChMain;
            switch (dataGridView.Columns[e.ColumnIndex].Name)
            {
                case ColCoeff:
                    e.Value = stCh.Coeff;
                    break;
                case ColBoxType:
                    e.Value = stCh.BoxType;
                    break;
                case ColSensorS:
                    e.Value = stCh.SensorTypeS;
                    break;
                case ColNetId:
                    e.Value = stCh.RenreniaNetID;
                    break;
                case ColMajor:
                    e.Value = stCh.MajorType;
                    break;
                case ColOffset:
                    e.Value = stCh.Offset;
                    break;
                default:
                    // Unlisted columns go to the base, which fills Ch, Use, Name, Unit, format and
                    // the limits.
                    base.dataGridView_CellValueNeeded(sender, e);
                    break;
            }
        }

        /// <summary>
        /// 入力値が確定した時に発生(DataGridView)
        /// 入力された値を元に各値を設定
        /// シリアル入力は数値かの判定のみ行う → CreateValue で対応
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void dataGridView_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            // Read-only columns, such as the ones OnShowMeasurePanel(true) locks, drop pushed
            // values.
            if (dataGridView.Columns[e.ColumnIndex].ReadOnly) return;
            ChMain stCh = ChInfo(e.RowIndex) as ChMain;

            // A cleared Coeff becomes 1, and a cleared enum cell becomes its zero value, before
            // the type checks run.
            if (e.Value == null || e.Value == DBNull.Value) e.Value = CreateNullData(dataGridView.Columns[e.ColumnIndex].Name);
            switch (dataGridView.Columns[e.ColumnIndex].Name)
            {
                case ColCoeff:
                    // This follows the same steps as the base: check type and change, pass the old
                    // value to PutUndo, assign, then call Document.ModifyEnd. None of these
                    // columns refreshes PanelUseCh.
                    if (e.Value is double && (double)e.Value != stCh.Coeff)
                    {
                        double val = (double)e.Value;
                        PutUndo(e.ColumnIndex, e.RowIndex, stCh.Coeff);

                        stCh.Coeff = val;
                        Document.ModifyEnd();
                    }
                    break;
                case ColBoxType:
                    if (e.Value is SwitchBox && (SwitchBox)e.Value != stCh.BoxType)
                    {
                        SwitchBox val = (SwitchBox)e.Value;
                        PutUndo(e.ColumnIndex, e.RowIndex, stCh.BoxType);

                        stCh.BoxType = val;
                        Document.ModifyEnd();
                    }
                    break;
                case ColSensorS:
                    if (e.Value is StaticSensor && (StaticSensor)e.Value != stCh.SensorTypeS)
                    {
                        StaticSensor val = (StaticSensor)e.Value;

                        PutUndo(e.ColumnIndex, e.RowIndex, stCh.SensorTypeS);

                        stCh.SensorTypeS = val;
                        Document.ModifyEnd();
                    }
                    break;
                case ColNetId:
                    if (e.Value is int && (int)e.Value != stCh.RenreniaNetID)
                    {
                        int val = (int)e.Value;

                        PutUndo(e.ColumnIndex, e.RowIndex, stCh.RenreniaNetID);

                        stCh.RenreniaNetID = val;
                        Document.ModifyEnd();
                    }
                    break;
                case ColMajor:
                    if (e.Value is MajorMode && (MajorMode)e.Value != stCh.MajorType)
                    {
                        MajorMode val = (MajorMode)e.Value;

                        PutUndo(e.ColumnIndex, e.RowIndex, stCh.MajorType);

                        stCh.MajorType = val;
                        Document.ModifyEnd();
                    }
                    break;
                case ColOffset:
                    if (e.Value is double && (double)e.Value != stCh.Offset)
                    {
                        double val = (double)e.Value;
                        PutUndo(e.ColumnIndex, e.RowIndex, stCh.Offset);

                        stCh.Offset = val;
                        Document.ModifyEnd();
                    }
                    break;
                default:
                    // Remaining columns, including Use, Name and Unit with their PanelUseCh
                    // refresh, are handled by the base.
                    base.dataGridView_CellValuePushed(sender, e);
                    break;
            }
        }

        /// <summary>
        /// 列の幅が変更された
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void dataGridView_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // Pads the list with zeros so the changed column's index exists. With Count 3 and
            // column 5 changed, entries 3, 4 and 5 are added, and then entry 5 gets the width.
            for (int i = Document.ColWidthMainCh.Count; i < e.Column.Index + 1; i++)
            {
                Document.ColWidthMainCh.Add(0);
            }
            Document.ColWidthMainCh[e.Column.Index] = e.Column.Width;
        }

        /// <summary>
        /// 子メニューを追加する列か
        /// </summary>
        /// <param name="colIndex"></param>
        /// <returns></returns>
        protected override bool IsPopupMenuCell(int colIndex)
        {
            string name = dataGridView.Columns[colIndex].Name;
            // The three enum columns open submenus, and the format column comes from the base
            // check.
            if (name == ColBoxType || name == ColSensorS || name == ColMajor) return true;
            return base.IsPopupMenuCell(colIndex);
        }

        /// <summary>
        /// 計測時の表示状態変化
        /// </summary>
        /// <param name="show"></param>
        public override void OnShowMeasurePanel(bool show)
        {
            // Replaces the base list instead of calling the base method, which is why Use appears
            // again. Coeff, Offset, Name, Unit and the limits stay editable during measurement.
            Color color = show ? SystemColors.Control : Color.Empty;
            string[] cols = {
                        ColUse,
                        ColBoxType,
                        ColSensorS,
                        ColNetId,
                        ColMajor,
                    };
            foreach (string col in cols)
            {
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
            // Frees menuAdd2 here; base.Dispose then frees the base view's own container.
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
            menuAdd2 = new ContextMenuStrip(components);
            tsmiBoxType = new ToolStripMenuItem();
            tsmiSensorS = new ToolStripMenuItem();
            tsmiMajorType = new ToolStripMenuItem();
            menuAdd2.SuspendLayout();
            SuspendLayout();
            // 
            // menuAdd
            // 
            menuAdd2.ImageScalingSize = new Size(24, 24);
            menuAdd2.Items.AddRange(new ToolStripItem[] { tsmiBoxType, tsmiSensorS, tsmiMajorType });
            menuAdd2.Name = "menuAdd";
            menuAdd2.Size = new Size(241, 133);
            // 
            // tsmiBoxType
            // 
            tsmiBoxType.Name = ColBoxType;
            tsmiBoxType.Size = new Size(240, 32);
            tsmiBoxType.Text = "スイッチボックス";
            // 
            // tsmiSensorS
            // 
            tsmiSensorS.Name = ColSensorS;
            tsmiSensorS.Size = new Size(240, 32);
            tsmiSensorS.Text = "センサー";
            // 
            // tsmiMajorType
            // 
            tsmiMajorType.Name = ColMajor;
            tsmiMajorType.Size = new Size(240, 32);
            tsmiMajorType.Text = "メジャー";
            // 
            // ViewMainCh
            // 
            AutoScaleDimensions = new SizeF(10F, 18F);
            AutoScaleMode = AutoScaleMode.Font;
            this.Name = "ViewMainCh";
            menuAdd2.ResumeLayout(false);
            ResumeLayout(false);
        }

    }
}
