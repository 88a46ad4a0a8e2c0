/*
 * Shows static-measurement calculation channels in the base channel grid with two extra numeric
 * columns: a coefficient after the name column and an offset after the point column. The
 * value-needed and value-pushed handlers serve those two columns from the row's ChSub and hand
 * every other column to the base class. Cleared coefficients fall back to 1.0 and cleared offsets
 * to double.MaxValue. Each change is recorded with PutUndo before the field is written, and
 * ModifyEnd follows. Column widths are restored from and saved to ColWidthSubCh by position.
 */
using System;
using System.Windows.Forms;

using ZalviVo;

namespace IxlaZo
{
	/// <summary>スタティック計測演算Chを表示する</summary>
	public partial class ViewSubCh : ViewChBase
	{
		/// <summary>係数列</summary>
		private const string ColCoeff = "Coeff";
		/// <summary>オフセット列</summary>
		private const string ColOffset = "Offset";

		#region プロパティ

		/// <summary>Chの種類</summary>
		protected override string ChHeaderText => Properties.Resources.StrSubCh;

		#endregion

		/// <summary>コンストラクタ</summary>
		public ViewSubCh()
		{
			InitializeComponent();
		}

		/// <summary>初期化</summary>
		/// <param name="parent">親ウィンドウ</param>
		public ViewSubCh(MdiSheetSetting parent) : base(parent)
		{
			InitializeComponent();
			int i;
			// Coeff
			i = this.dataGridView.Columns[ColName].Index + 1;
			// Inserted one past the name column, so each base column after name shifts right by
			// one.
			var colCoeff = new DataGridViewTextBoxColumn();
			colCoeff.Name = ColCoeff;
			colCoeff.HeaderText = Properties.Resources.StrCoeff;
			colCoeff.ValueType = typeof(double);
			colCoeff.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.dataGridView.Columns.Insert(i, colCoeff);
			// Offset
			i = this.dataGridView.Columns[ColPoint].Index + 1;
			// The point column's index is read after the coefficient column is inserted, so the
			// offset still lands directly after point.
			var colOffset = new DataGridViewTextBoxColumn();
			colOffset.Name = ColOffset;
			colOffset.HeaderText = Properties.Resources.StrOffset;
			colOffset.ValueType = typeof(double);
			colOffset.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.dataGridView.Columns.Insert(i, colOffset);
			this.dataGridView.DataSource = Document.SubChs;
			// Halves the inherited row header width using integer division.
			this.dataGridView.RowHeadersWidth /= 2;
			if (Document.ColWidthSubCh.Count > 0)
			{
				// Saved widths are applied by position; entries beyond the column count are
				// ignored.
				for (int ix = 0; ix < Document.ColWidthSubCh.Count; ix++)
				{
					if (this.dataGridView.Columns.Count <= ix)
						break;
					this.dataGridView.Columns[ix].Width = Document.ColWidthSubCh[ix];
				}
			}
			else
			{
				this.dataGridView.AutoResizeColumns(
					System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader);
			}
		}	// ViewSubCh

		/// <summary>
		/// A valid offset is formatted with "G", so 0.5 shows as 0.5; an offset that fails IsValid
		/// shows as empty, and the coefficient column is formatted by the base class.
		/// </summary>
		protected override string CreateString(in string name, in object value)
		{
			string str = string.Empty;
			switch (name)
			{
				case ColOffset:
					if (Function.IsValid((double)value))
						str = ((double)value).ToString("G");
					break;
				default:
					str = base.CreateString(name, value);
					break;
			}
			return str;
		}	// CreateString

		protected override object CreateValue(in string name, in string text)
		{
			try
			{
				switch (name)
				{
					case ColCoeff:
						// Empty text gives the column's null value, 1.0 for the coefficient. Text
						// that double.Parse rejects under the current culture throws, and the
						// method returns null.
						return string.IsNullOrEmpty(text) ? CreateNullData(name) : double.Parse(text);
					case ColOffset:
						return string.IsNullOrEmpty(text) ? CreateNullData(name) : double.Parse(text);
					default:
						return base.CreateValue(name, text);
				}
			}	// try
			catch (Exception) { }   // 例外は無視
			return null;
		}	// CreateValue

		protected override object CreateNullData(in string name)
		{
			switch (name)
			{
				case ColCoeff:
					// A cleared coefficient becomes 1.0 rather than a MaxValue sentinel.
					return 1.0;
				case ColOffset:
					return double.MaxValue;     // double.MinValueだと桁あふれを起こす
				default:
					return base.CreateNullData(name);
			}
		}	// CreateNullData

		protected override void dataGridView_CellValueNeeded(
			object sender, DataGridViewCellValueEventArgs e)
		{
			// 編集データを受け渡す
			if (Define.CountSubCh <= e.RowIndex)
				return;
			// Rows at or past Define.CountSubCh have already returned, so ChInfo is only asked for
			// channel rows.
			var chSub = ChInfo(e.RowIndex) as ZalviVo.StaticMeter.ChSub;
			switch (this.dataGridView.Columns[e.ColumnIndex].Name)
			{
				case ColCoeff:      e.Value = chSub.Coeff; break;
				case ColOffset:     e.Value = chSub.Offset; break;
				default: base.dataGridView_CellValueNeeded(sender, e);  break;	// 基本クラスの動作
			}
		}	// dataGridView_CellValueNeeded

		protected override void dataGridView_CellValuePushed(
			object sender, DataGridViewCellValueEventArgs e)
		{
			var chSub = ChInfo(e.RowIndex) as ZalviVo.StaticMeter.ChSub;
			// Cleared cells take the column's null value before the double checks, so a cleared
			// coefficient is stored as 1.0.
			if ((e.Value == null) || (e.Value == System.DBNull.Value))
				e.Value = CreateNullData(this.dataGridView.Columns[e.ColumnIndex].Name);
			switch (this.dataGridView.Columns[e.ColumnIndex].Name)
			{
				case ColCoeff:
					// Only a double that differs from the stored coefficient is recorded with
					// PutUndo and stored.
					if (e.Value is double coeff && coeff != chSub.Coeff)
					{
						PutUndo(e.ColumnIndex, e.RowIndex, chSub.Coeff);
						chSub.Coeff = coeff;
						Document.ModifyEnd();
					}	// if
					break;
				case ColOffset:
					// The offset follows the same rule: an unchanged or non-double value leaves
					// the channel untouched.
					if (e.Value is double val && val != chSub.Offset)
					{
						PutUndo(e.ColumnIndex, e.RowIndex, chSub.Offset);
						chSub.Offset = val;
						Document.ModifyEnd();
					}	// if
					break;
				default: base.dataGridView_CellValuePushed(sender, e); break;			// 基本クラスの動作
			}
		}	// dataGridView_CellValuePushed

		/// <summary>列の幅が変更された</summary>
		/// <param name="sender">イベント発生源</param>
		/// <param name="e">イベントパラメータ</param>
		protected override void dataGridView_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
		{
			// Pads with zeros up to the resized column's index before storing its width.
			for (int i = Document.ColWidthSubCh.Count; i < (e.Column.Index + 1); i++)
				Document.ColWidthSubCh.Add(0);
			Document.ColWidthSubCh[e.Column.Index] = e.Column.Width;
		}	// dataGridView_ColumnWidthChanged

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ViewSubCh
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "ViewSubCh";
			this.ResumeLayout(false);
		}
	}	// ViewSubCh
}	// IxlaZo
