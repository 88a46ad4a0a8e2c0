/*
 * Shows the data-number channels in the base channel grid and adds a text column for each row's
 * calculation expression, placed right after the name column. The overridden cell handlers read
 * and write only that column, using the row's ChDataNo, and send every other column to the base
 * class. A per-row error array is filled by parsing every expression with CalcDataNo in the
 * constructor and is refreshed after each expression edit. Painting reads it to draw failing
 * expressions in red. Column widths are restored from and saved to ColWidthDataNo by position.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ZalviVo;

namespace IxlaZo
{
	/// <summary>データナンバーChを表示する</summary>
	public partial class ViewDataNo : ViewChBase
	{
		/// <summary>計算式列</summary>
		private const string ColFunction = "Function";

		#region プロパティ

		/// <summary>Chの種類</summary>
		protected override string ChHeaderText => Properties.Resources.StrDataNo;

		#endregion

		/// <summary>エラーデータ</summary>
		private bool[] m_error;

		/// <summary>コンストラクタ</summary>
		public ViewDataNo()
		{
			// Builds only the layout: the grid is not bound to the document and m_error is left
			// unset.
			InitializeComponent();
		}

		/// <summary>初期化</summary>
		/// <param name="parent">親ウィンドウ</param>
		public ViewDataNo(MdiSheetSetting parent) : base(parent)
		{
			InitializeComponent();
			// 名前の後ろに計算式の列を追加する
			int i = dataGridView.Columns[ColName].Index + 1;
			// The column is inserted one past the name column. If name is at index 1, the
			// expression column takes index 2 and each later base column shifts right by one.
			// Saved widths are stored by position, so they include this column.
			DataGridViewTextBoxColumn columnFunction = new DataGridViewTextBoxColumn();
			columnFunction.Name = ColFunction;
			columnFunction.HeaderText = Properties.Resources.StrFunction;
			columnFunction.ValueType = typeof(string);
			dataGridView.Columns.Insert(i, columnFunction);
			// 表示バインド
			this.dataGridView.DataSource = Document.DataNos;
			this.dataGridView.RowHeadersWidth /= 2;
			// 列幅
			if (Document.ColWidthDataNo.Count == 0)
			{
				this.dataGridView.AutoResizeColumns(
					System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader);
			}
			else
			{
				// Saved widths are applied by column position and extra entries are ignored; for
				// example, five saved widths on a four-column grid set columns 0 to 3 and then
				// stop.
				for (int ix = 0; ix < Document.ColWidthDataNo.Count; ix++)
				{
					if (this.dataGridView.Columns.Count <= ix)
						break;
					this.dataGridView.Columns[ix].Width = Document.ColWidthDataNo[ix];
				}
			}
			// 計算式のチェック
			m_error = new bool[Define.CountDataNo];
			// The row index is used directly as the slot index, with one slot per data-number
			// channel.
			for (int ix = 0; ix < Define.CountDataNo; ix++)
			{
				CalcDataNo calc = new CalcDataNo();
				// A false result from CreateCalcList marks the row's expression as an error; only
				// that flag is kept, not the parsed list.
				m_error[ix] = !calc.CreateCalcList(Document.DataNos[ix]);
			}
		}

		protected override string CreateString(in string name, in object value)
		{
			string str = string.Empty;
			switch (name)
			{
				default: str = base.CreateString(name, value); break;
			}
			return str;
		}	// CreateString

		protected override object CreateValue(in string name, in string text)
		{
			switch (name)
			{
				default: return base.CreateValue(name, text);
			}
		}	// CreateValue

		/// <summary>
		/// A cleared expression cell becomes an empty string, so the pushed value still passes the
		/// string check in CellValuePushed.
		/// </summary>
		protected override object CreateNullData(in string name)
		{
			switch (name)
			{
				case ColFunction:   return string.Empty;
				default: return base.CreateNullData(name);
			}
		}	// CreateNullData

		protected override void dataGridView_CellValueNeeded(
			object sender, DataGridViewCellValueEventArgs e)
		{
			// 編集データを受け渡す
			if (Define.CountDataNo <= e.RowIndex)
				return;
			var chNo = ChInfo(e.RowIndex) as ZalviVo.StaticMeter.ChDataNo;
			if (dataGridView.Columns[e.ColumnIndex].Name == ColFunction)
				e.Value = chNo.Function;
			else
				base.dataGridView_CellValueNeeded(sender, e);   // 基本クラスの動作
		}	// dataGridView_CellValueNeeded

		protected override void dataGridView_CellValuePushed(
			object sender, DataGridViewCellValueEventArgs e)
		{
			// Edits to read-only columns, such as those locked by OnShowMeasurePanel, are dropped
			// before anything changes.
			if (this.dataGridView.Columns[e.ColumnIndex].ReadOnly)
				return;     // Readonlyの場合は処理しない
			var chNo = ChInfo(e.RowIndex) as ZalviVo.StaticMeter.ChDataNo;
			if ((e.Value == null) || (e.Value == System.DBNull.Value))
				e.Value = CreateNullData(this.dataGridView.Columns[e.ColumnIndex].Name);
			if (dataGridView.Columns[e.ColumnIndex].Name == ColFunction)
			{
				// Non-string or unchanged values are ignored. Otherwise the old expression is
				// recorded with PutUndo, and the new one is stored and re-parsed to refresh this
				// row's error flag before ModifyEnd.
				if (e.Value is string func && func != chNo.Function)
				{
					PutUndo(e.ColumnIndex, e.RowIndex, chNo.Function);
					chNo.Function = func;
					// 計算式チェック
					CalcDataNo calc = new CalcDataNo();
					m_error[e.RowIndex] = !calc.CreateCalcList(chNo);
					Document.ModifyEnd();
				}
			}
			else
				base.dataGridView_CellValuePushed(sender, e);   // 基本クラスの動作
		}	// dataGridView_CellValuePushed

		protected override void dataGridView_CellPainting(
			object sender, DataGridViewCellPaintingEventArgs e)
		{
			if ((e.ColumnIndex < 0) || (e.RowIndex < 0) || (e.Value == null))
				return; // ヘッダーや空のセルは処理しない
			if (dataGridView.Columns[e.ColumnIndex].Name == ColFunction)
			{
				// The color is set in e.CellStyle before the base handler runs, so that handler
				// receives it.
				if (m_error[e.RowIndex])
					e.CellStyle.ForeColor = Color.Red;
			}
			base.dataGridView_CellPainting(sender, e);  // 複数選択の色分け用
		}	// dataGridView_CellPainting

		/// <summary>列の幅が変更された</summary>
		/// <param name="sender">イベント発生源</param>
		/// <param name="e">イベントパラメータ</param>
		protected override void dataGridView_ColumnWidthChanged(
			object sender, DataGridViewColumnEventArgs e)
		{
			// Pads the list with zeros up to the resized column. For example, with a count of 2
			// and column 4 resized, three zeros are added and then index 4 is set.
			while (Document.ColWidthDataNo.Count < (e.Column.Index + 1))
				Document.ColWidthDataNo.Add(0);
			Document.ColWidthDataNo[e.Column.Index] = e.Column.Width;
		}	// dataGridView_ColumnWidthChanged

		/// <summary>計測画面表示・非表示操作による、セルのEnabled制御</summary>
		/// <param Name="show">表示か</param>
		public override void OnShowMeasurePanel(bool show)
		{
			// Showing the measure panel makes the use and expression columns read-only with a
			// control-colored background; Color.Empty on hide removes that background override.
			Color backColor = show ? SystemColors.Control : Color.Empty;
			string[] names = { ColUse, ColFunction };
			foreach (string name in names)
			{
				// 計測画面表示モードであればReadonlyに設定する
				dataGridView.Columns[name].ReadOnly = show;
				dataGridView.Columns[name].DefaultCellStyle.BackColor = backColor;
			}
		}	// OnShowMeasurePanel

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ViewDataNo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "ViewDataNo";
			this.ResumeLayout(false);
		}
	}
}
