/*
 * Edits the document's interval schedule in a grid whose six columns are built in code: a
 * read-only step number, then start date, start time, shot span, cycle control and repeat count.
 * The value-needed and value-pushed handlers map each column name to a field of the row's
 * IntervalItem. CreateValue turns cell text into typed values and CreateString formats them back,
 * leaving a cell blank when Function.IsValid rejects its value. Cleared cells take the sentinel
 * values from CreateNullData. Each accepted change is recorded with PutUndo before the field is
 * set, and Document.ModifyEnd follows.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ZalviVo;

namespace IxlaZo
{
	/// <summary>インターバルチャネルを表示する</summary>
	public partial class ViewInterval : ViewGridBase
	{
		/// <summary>ステップ列</summary>
		private const string ColStep = "Step";
		/// <summary>新規日付</summary>
		private const string ColDate = "Date";
		/// <summary>新規時刻</summary>
		private const string ColTime = "Time";
		/// <summary>ショット間隔</summary>
		private const string ColSpan = "Span";
		/// <summary>サイクル制御</summary>
		private const string ColControl = "tsmiControl";
		/// <summary>繰り返し回数</summary>
		private const string ColRepeat = "Repeat";

		/// <summary>
		/// Builds only the designer components; no columns are added and the grid is not bound.
		/// </summary>
		public ViewInterval()
		{
			InitializeComponent();
		}

		/// <summary>初期化</summary>
		/// <param name="parent">親ウィンドウ</param>
		public ViewInterval(MdiSheetSetting parent) : base(parent)
		{
			InitializeComponent();
			// 追加メニューをコンテキストメニューの先頭に移す
			int i = 0;
			// Each pass moves the first item, because inserting a ToolStripItem into another menu
			// removes it from menuAdd; the loop relies on this to end. The items keep their order
			// at the top of cntxtMenu.
			while (this.menuAdd.Items.Count > 0)
				this.cntxtMenu.Items.Insert(i++, this.menuAdd.Items[0]);
			// サイクル制御
			MenuAdd.IntervalType(this.tsmiControl, new EventHandler(ToolStripMenuItem_Click));
			// このViewは画面全体を使って作業できるようにする
			this.dataGridView.Dock = DockStyle.Fill;
			// ステップ列
			var colStep = new DataGridViewTextBoxColumn();
			// The step column is read-only with a control background, and its value comes from the
			// row index rather than from the document.
			colStep.Name = ColStep;
			colStep.HeaderText = Properties.Resources.StrStep;
			colStep.ReadOnly = true;
			colStep.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			colStep.DefaultCellStyle.BackColor = SystemColors.Control;
			this.dataGridView.Columns.Add(colStep);
			// 新規日付
			var colDate = new DataGridViewTextBoxColumn();
			colDate.Name = ColDate;
			colDate.HeaderText = Properties.Resources.StrStartDate;
			// Date and time are separate DateTime columns; the pushed handler compares and stores
			// them separately with the date and time helpers.
			colDate.ValueType = typeof(DateTime);
			colDate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.dataGridView.Columns.Add(colDate);
			// 新規時刻
			var colTime = new DataGridViewTextBoxColumn();
			colTime.Name = ColTime;
			colTime.HeaderText = Properties.Resources.StrStartTime;
			colTime.ValueType = typeof(DateTime);
			colTime.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.dataGridView.Columns.Add(colTime);
			// ショット間隔
			var colSpan = new DataGridViewTextBoxColumn();
			colSpan.Name = ColSpan;
			colSpan.HeaderText = Properties.Resources.StrSpan;
			colSpan.ValueType = typeof(TimeSpan);
			colSpan.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.dataGridView.Columns.Add(colSpan);
			// サイクル制御
			var colControl = new DataGridViewTextBoxColumn();
			colControl.Name = ColControl;
			colControl.HeaderText = Properties.Resources.StrControl;
			// The control column holds IntervalType values, which are shown through their enum
			// string attribute and edited from a popup menu.
			colControl.ValueType = typeof(IntervalType);
			colControl.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.dataGridView.Columns.Add(colControl);
			// 繰り返し回数
			var colRepeat = new DataGridViewTextBoxColumn();
			colRepeat.Name = ColRepeat;
			colRepeat.HeaderText = Properties.Resources.StrRepeat;
			colRepeat.ValueType = typeof(int);
			colRepeat.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.dataGridView.Columns.Add(colRepeat);
			// 表示バインド
			this.dataGridView.DataSource = Document.Intervals;
			// Halves the inherited row header width using integer division, so 81 becomes 40.
			this.dataGridView.RowHeadersWidth /= 2;
			// 列幅
			if (Document.ColWidthInterval.Count == 0)
			{
				// With no saved widths, columns are sized to their header text.
				this.dataGridView.AutoResizeColumns(
					System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader);
			}
			else
			{
				// Saved widths are applied by position; entries beyond the column count are
				// ignored.
				for (int ix = 0; ix < Document.ColWidthInterval.Count; ix++)
				{
					if (this.dataGridView.Columns.Count <= ix)
						break;
					this.dataGridView.Columns[ix].Width = Document.ColWidthInterval[ix];
				}
			}
		}	// ViewInterval

		/// <summary>
		/// Formats each value by column: dates and times use resource format strings, the span uses
		/// TimeSpan's default form such as 01:30:00, control uses its enum string attribute, and
		/// repeat prints as an integer. A value that fails Function.IsValid stays an empty string.
		/// </summary>
		protected override string CreateString(in string name, in object value)
		{
			string str = string.Empty;
			switch (name)
			{
				case ColDate:
					if (Function.IsValid((DateTime)value))
						str = ((DateTime)value).ToString(Properties.Resources.FmtDate);
					break;
				case ColTime:
					if (Function.IsValid((DateTime)value))
						str = ((DateTime)value).ToString(Properties.Resources.FmtTime);
					break;
				case ColSpan:
					if (Function.IsValid((TimeSpan)value))
						str = ((TimeSpan)value).ToString();
					break;
				case ColControl:
					str = CommonAttribute.GetStringValue((System.Enum)value);
					break;
				case ColRepeat:
					if (Function.IsValid((int)value))
						str = value.ToString();
					break;
				default:
					str = value.ToString();
					break;
			}
			return str;
		}	// CreateString

		/// <summary>
		/// Parses date, time and span with the invariant culture. Any parse failure is swallowed
		/// and gives null; for example, repeat text "abc" makes int.Parse throw and the method
		/// returns null.
		/// </summary>
		protected override object CreateValue(in string name, in string text)
		{
			try
			{
				switch (name)
				{
					case ColDate:
						return DateTime.ParseExact(
							text, Properties.Resources.FmtDate, System.Globalization.CultureInfo.InvariantCulture);
					case ColTime:
						return DateTime.ParseExact(
							text, Properties.Resources.FmtTime, System.Globalization.CultureInfo.InvariantCulture);
					case ColSpan:
						return TimeSpan.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
					case ColControl:
						return Function.StringToEnum(text, typeof(IntervalType));
					case ColRepeat:
						// Unlike the other cases, the repeat count is parsed with the current
						// culture.
						return int.Parse(text);
					default:
						return text;
				}
			}   // try
			catch (Exception) { }   // 例外は無視
			return null;
		}	// CreateValue

		/// <summary>
		/// Sentinels for a cleared cell: MaxValue for date, time, span and repeat, enum value 0 for
		/// control, and null for any other column.
		/// </summary>
		protected override object CreateNullData(in string name)
		{
			switch (name)
			{
				case ColDate:       return DateTime.MaxValue;
				case ColTime:       return DateTime.MaxValue;
				case ColSpan:       return TimeSpan.MaxValue;
				case ColControl:    return (IntervalType)0;
				case ColRepeat:     return int.MaxValue;
				default: return null;
			}
		}	// CreateNullData

		/// <summary>
		/// Only the control column opens as a popup; every other column edits in place.
		/// </summary>
		protected override bool IsPopupMenuCell(int colIndex)
		{
			// サイクル制御はタッチパネルでは操作がしにくいのでポップアップに表示する
			if (this.dataGridView.Columns[colIndex].Name == ColControl)
				return true;
			else
				return false;
		}	// IsPopupMenuCell

		#region イベント処理

		/// <summary>
		/// Attached to Load in InitializeComponent; it does nothing.
		/// </summary>
		private void ViewInterval_Load(object sender, EventArgs e)
		{
		}	// ViewInterval_Load

		/// <summary>セルの値が必要</summary>
		/// <param name="sender">イベント発生源</param>
		/// <param name="e">イベントパラメータ</param>
		protected override void dataGridView_CellValueNeeded(
			object sender, DataGridViewCellValueEventArgs e)
		{
			// 編集データを受け渡す
			IntervalItem intrv = Document.Intervals[e.RowIndex];
			// Step shows the 1-based row number, so row index 0 shows 1.
			switch (this.dataGridView.Columns[e.ColumnIndex].Name)
			{
				case ColStep:       e.Value = e.RowIndex + 1; break;
				case ColDate:       e.Value = intrv.Date; break;
				case ColTime:       e.Value = intrv.Time; break;
				case ColSpan:       e.Value = intrv.Span; break;
				case ColControl:    e.Value = intrv.Control; break;
				case ColRepeat:     e.Value = intrv.Repeat; break;
				default: break;
			}
		}	// dataGridView_CellValueNeeded

		/// <summary>セルの値が変更された</summary>
		/// <param name="sender">イベント発生源</param>
		/// <param name="e">イベントパラメータ</param>
		protected override void dataGridView_CellValuePushed(
			object sender, DataGridViewCellValueEventArgs e)
		{
			var intrv = Document.Intervals[e.RowIndex] as ZalviVo.IntervalItem;
			// Cleared cells are replaced with the column's sentinel before the type checks, so
			// they pass the matching pattern below.
			if ((e.Value == null) || (e.Value == DBNull.Value))
				e.Value = CreateNullData(this.dataGridView.Columns[e.ColumnIndex].Name);
			switch (this.dataGridView.Columns[e.ColumnIndex].Name)
			{
				case ColDate:
					// Dates are compared with Function.CompareDate and stored through
					// DateTimeCombine with DateTime.MaxValue as the second argument; the time case
					// below passes it as the first argument instead.
					if ((e.Value is DateTime newDate) && (Function.CompareDate(newDate, intrv.Date) != 0))
					{
						PutUndo(e.ColumnIndex, e.RowIndex, intrv.Date);
						intrv.Date = Function.DateTimeCombine(newDate, DateTime.MaxValue);
						Document.ModifyEnd();
					}	// if
					break;
				case ColTime:
					// Here oldTime holds the newly entered cell value, not the stored one.
					if ((e.Value is DateTime oldTime) && (Function.CompareTime(oldTime, intrv.Time) != 0))
					{
						PutUndo(e.ColumnIndex, e.RowIndex, intrv.Time);
						intrv.Time = Function.DateTimeCombine(DateTime.MaxValue, oldTime);
						Document.ModifyEnd();
					}	// if
					break;
				case ColSpan:
					// Spans are compared directly; an unchanged span records no undo and does not
					// call ModifyEnd.
					if ((e.Value is TimeSpan newSpan) && (newSpan != intrv.Span))
					{
						PutUndo(e.ColumnIndex, e.RowIndex, intrv.Span);
						intrv.Span = newSpan;
						Document.ModifyEnd();
					}	// if
					break;
				case ColControl:
					// Only a changed IntervalType is stored; other value types are ignored.
					if ((e.Value is IntervalType itv) && (itv != intrv.Control))
					{
						PutUndo(e.ColumnIndex, e.RowIndex, intrv.Control);
						intrv.Control = itv;
						Document.ModifyEnd();
					}	// if
					break;
				case ColRepeat:
					// The repeat count is replaced only when it is an int and differs from the
					// stored value.
					if (e.Value is int rpt && rpt != intrv.Repeat)
					{
						PutUndo(e.ColumnIndex, e.RowIndex, intrv.Repeat);
						intrv.Repeat = rpt;
						Document.ModifyEnd();
					}	// if
					break;
				default: break;
			}
		}	// dataGridView_CellValuePushed

		/// <summary>列の幅が変更された</summary>
		/// <param name="sender">イベント発生源</param>
		/// <param name="e">イベントパラメータ</param>
		protected override void dataGridView_ColumnWidthChanged(
			object sender, DataGridViewColumnEventArgs e)
		{
			// Pads with zeros up to the resized column, so three zeros are added when the count is
			// 2 and column 4 changes.
			for (int i = Document.ColWidthInterval.Count; i < (e.Column.Index + 1); i++)
				Document.ColWidthInterval.Add(0);
			Document.ColWidthInterval[e.Column.Index] = e.Column.Width;
		}	// dataGridView_ColumnWidthChanged

		/// <summary>計測画面表示・非表示操作による、セルのEnabled制御</summary>
		/// <param Name="show">表示か</param>
		public override void OnShowMeasurePanel(bool show)
		{
			// Locks the five editable columns while the measure panel is shown; the step column
			// stays read-only in both states.
			Color backColor = show ? SystemColors.Control : Color.Empty;
			string[] names = { ColDate, ColTime, ColSpan, ColControl, ColRepeat };
			foreach (string name in names)
			{
				// 計測画面表示モードであればReadonlyに設定する
				dataGridView.Columns[name].ReadOnly = show;
				dataGridView.Columns[name].DefaultCellStyle.BackColor = backColor;
			}
		}	// OnShowMeasurePanel

		/// <summary>使用していた資源をクリーンアップする</summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false</param>
		protected override void Dispose(bool disposing)
		{
			// components owns menuAdd, which was created with it in InitializeComponent, so
			// disposing components also releases the menu.
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion
	}
}
