/*
 * Shows the external recording channels by binding the base channel grid to the document's ExtChs
 * list, adding no columns and leaving all cell handling to the base class. Saved widths from
 * ColWidthExtCh are applied by position when any exist; otherwise columns fit their headers. Width
 * changes are written back to the same list.
 */
namespace IxlaZo
{
	/// <summary>外部記録Chを表示する</summary>
	public partial class ViewExtCh : ViewChBase
	{
		#region プロパティ

		/// <summary>Chの種類</summary>
		protected override string ChHeaderText => Properties.Resources.StrExtCh;

		#endregion

		/// <summary>コンストラクタ</summary>
		public ViewExtCh()
		{
			InitializeComponent();
		}

		/// <summary>初期化</summary>
		/// <param name="parent">親ウィンドウ</param>
		public ViewExtCh(MdiSheetSetting parent) : base(parent)
		{
			InitializeComponent();
			this.dataGridView.DataSource = Document.ExtChs;
			this.dataGridView.RowHeadersWidth /= 2;
			if (Document.ColWidthExtCh.Count > 0)
			{
				for (int i = 0; i < Document.ColWidthExtCh.Count; i++)
				{
					if (this.dataGridView.Columns.Count <= i)
						break;
					this.dataGridView.Columns[i].Width = Document.ColWidthExtCh[i];
				}
			}
			else
			{
				this.dataGridView.AutoResizeColumns(
					System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader);
			}
		}
		/// <summary>列の幅が変更された</summary>
		/// <param name="sender">イベント発生源</param>
		/// <param name="e">イベントパラメータ</param>
		protected override void dataGridView_ColumnWidthChanged(
			object sender, System.Windows.Forms.DataGridViewColumnEventArgs e)
		{
			// Pads with zeros up to the resized column's index, so the indexed assignment below is
			// in range.
			for (int i = Document.ColWidthExtCh.Count; i < (e.Column.Index + 1); i++)
				Document.ColWidthExtCh.Add(0);
			Document.ColWidthExtCh[e.Column.Index] = e.Column.Width;
		}	// dataGridView_ColumnWidthChanged

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ViewExtCh
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "ViewExtCh";
			this.ResumeLayout(false);
		}
	}
}
