/*
 * Provides a base grid view in virtual mode whose subclasses supply the cell data and the
 * conversions between cell values and display text, while this class supplies clipboard copy, cut
 * and paste, delete, copy-down, undo/redo and per-column value pop-ups. The conversion hooks
 * CreateString, CreateValue and CreateNullData link these pieces: copy, undo records, painting and
 * the editing box turn values into strings, and paste and undo/redo turn strings back into values.
 * Batch edits set m_undo.DataPool to true before they write cells and back to false afterwards.
 * Undo and redo each lock their own store so their writes are not recorded there again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ZalviVo;

namespace IxlaZo
{
	public partial class ViewGridBase : UserControl, IView, IEdit
	{
		/// <summary>
		/// Source of Document; stays null when the parameterless constructor is used, so Document
		/// and the undo stores are only usable after the parent-taking constructor.
		/// </summary>
		protected MdiSheetSetting ParentSheet;
		protected DocumentSetting Document { get { return ParentSheet.Document; } }

		/// <summary>
		/// Undo entries hold a cell's packed column and row as Tag and its text from CreateString
		/// as Data; the redo store uses the same format.
		/// </summary>
		protected UndoWork m_undo;
		protected UndoWork m_redo;

		public ViewGridBase()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Turns on the grid's non-public DoubleBuffered property through reflection and switches
		/// to virtual mode, so cell values flow through CellValueNeeded and CellValuePushed rather
		/// than the grid's own storage.
		/// </summary>
		public ViewGridBase(MdiSheetSetting parent) : this()
		{
			this.Disposed += new EventHandler(OnDisposed);

			// DoubleBuffered プロパティを"許可"に変更
			typeof(DataGridView).GetProperty("DoubleBuffered",
				BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dataGridView, true, null);

			// VirtualModeを有効化
			dataGridView.VirtualMode = true;

			// 各列の自動生成を無効化
			dataGridView.AutoGenerateColumns = false;

			// ヘッダーの折り返し機能を無効化
			dataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;

			ParentSheet = parent;
			m_undo = new UndoWork();
			m_redo = new UndoWork();
		}

		protected virtual void OnDisposed(object sender, EventArgs e)
		{
			m_undo.Dispose();
			m_redo.Dispose();
		}

		/// <summary>
		/// コピー文字列に変換するメソッド
		/// </summary>
		/// <param name="name">DataGridViewColumnNameのプロパティ</param>
		/// <param name="value">セルの値</param>
		/// <returns>コピー文字列</returns>
		protected virtual string CreateString(in string name, in object value)
		{
			// The base throws the result of Function.ErrFunction, so every subclass that copies,
			// paints, edits or records undo must override this.
			throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name);
		}

		/// <summary>
		/// コピー文字列パースに変換するメソッド
		/// </summary>
		/// <param name="name">DataGridViewColumnNameプロパティ</param>
		/// <param name="text">データの判定を行う文字列</param>
		/// <returns>生成したデータ</returns>
		protected virtual object CreateValue(in string name, in string text)
		{
			throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name);
		}

		/// <summary>
		/// セルがNull値の値を作るための判定メソッド
		/// </summary>
		/// <param name="name">DataGridViewColumnNameのプロパティ</param>
		/// <returns>セルにセットするnull値</returns>
		protected virtual object CreateNullData(in string name)
		{
			// DoDelete calls this once for each selected cell, so it gives the empty value for
			// each column.
			throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name);
		}

		/// <summary>
		/// 値リストから各セル1つを選択するポップアップメニューを
		/// 生成するか判定するメソッド
		/// </summary>
		/// <param name="colIndex">DataGridViewカラムインデックス</param>
		/// <returns>ポップアップメニューを生成する場合はtrue</returns>
		protected virtual bool IsPopupMenuCell(int colIndex)
		{
			// Decides whether CellBeginEdit replaces text editing with a pop-up; when true,
			// cntxtMenu must hold an item whose Name is the column name, or the lookup there
			// yields null.
			throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name);
		}

		/// <summary>
		/// True only when at least two editable selected cells share a column, since copy-down
		/// needs a source and a target in the same column.
		/// </summary>
		public bool IsDownCopy
		{
			get
			{
				for (int i = 0; i < dataGridView.SelectedCells.Count; ++i)
				{
					DataGridViewCell dgvCell1 = dataGridView.SelectedCells[i];

					if (dgvCell1.ReadOnly)
						continue;

					for (int j = i + 1; j < dataGridView.SelectedCells.Count; ++j)
					{
						DataGridViewCell dgvCell2 = dataGridView.SelectedCells[j];

						if (dgvCell2.ReadOnly)
							continue;

						if (dgvCell1.ColumnIndex == dgvCell2.ColumnIndex)
							return true;
					}
				}

				return false;
			}
		}

		/// <summary>
		/// For each column, the selected cell with the smallest row index is the source and its
		/// value is written into every other selected cell of that column; for example, selected
		/// rows 5, 2 and 7 in column 1 copy row 2 into rows 5 and 7.
		/// </summary>
		public void DoDownCopy()
		{
			DataGridViewSelectedCellCollection dgvCells = dataGridView.SelectedCells;

			m_undo.DataPool = true;

			for (int i = 0; i < dataGridView.Columns.Count; ++i)
			{
				DataGridViewCell srcCell = null;

				foreach (DataGridViewCell dgvCell in dgvCells)
				{
					if (dgvCell.ColumnIndex == i)
					{
						if (srcCell == null || srcCell.RowIndex > dgvCell.RowIndex)
							srcCell = dgvCell;
					}
				}

				if (srcCell != null)
				{
					foreach (DataGridViewCell dgvCell in dgvCells)
					{
						if (dgvCell.ColumnIndex == i && dgvCell != srcCell)
							dgvCell.Value = srcCell.Value;
					}
				}
			}

			dataGridView.EndEdit();

			m_undo.DataPool = false;
		}

		/// <summary>
		/// True when any selected cell is editable; cntxtMenu_Opening uses this for both Cut and
		/// Delete.
		/// </summary>
		public bool IsDelete
		{
			get
			{
				foreach (DataGridViewCell c in dataGridView.SelectedCells)
				{
					if (!c.ReadOnly)
						return true;
				}

				return false;
			}
		}

		public void DoDelete()
		{
			m_undo.DataPool = true;

			foreach (DataGridViewCell dgvCell in dataGridView.SelectedCells)
				dgvCell.Value = CreateNullData(dgvCell.OwningColumn.Name);

			dataGridView.EndEdit();

			m_undo.DataPool = false;
		}

		public bool IsCopy
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Builds a tab-separated block covering the bounding box of the selection; for example,
		/// cells at (row 2, col 1) and (row 3, col 3) give a 2-by-3 grid where the unselected
		/// positions stay empty between tabs.
		/// </summary>
		public void DoCopy()
		{
			DataGridViewSelectedCellCollection dgvCells = dataGridView.SelectedCells;

			if (dgvCells.Count == 0)
				return;

			int[] minAndMaxCellIndex = new int[] { int.MaxValue, int.MinValue };
			int[] minAndMaxRowIndex = new int[] { int.MaxValue, int.MinValue };

			// 選択したセルのうち、ラップする最少の範囲を求める
			foreach (DataGridViewCell dgvCell in dgvCells)
			{
				minAndMaxCellIndex[0] = Math.Min(minAndMaxCellIndex[0], dgvCell.ColumnIndex);
				minAndMaxCellIndex[1] = Math.Max(minAndMaxCellIndex[1], dgvCell.ColumnIndex);

				minAndMaxRowIndex[0] = Math.Min(minAndMaxRowIndex[0], dgvCell.RowIndex);
				minAndMaxRowIndex[1] = Math.Max(minAndMaxRowIndex[1], dgvCell.RowIndex);
			}

			// 選択したセルのうち、ラップする最少の範囲の行と列を求める
			int width = minAndMaxCellIndex[1] - minAndMaxCellIndex[0] + 1;
			int height = minAndMaxRowIndex[1] - minAndMaxRowIndex[0] + 1;

			string[,] copyString = new string[height, width];

			// 該当するセルに値を格納する
			foreach (DataGridViewCell dgvCell in dgvCells)
			{
				int row = dgvCell.RowIndex - minAndMaxRowIndex[0];
				int col = dgvCell.ColumnIndex - minAndMaxCellIndex[0];
				copyString[row, col] = CreateString(dgvCell.OwningColumn.Name, dgvCell.Value);
			}

			// 表形式でクリップボードにセットするための文字列を求める
			StringBuilder strCellsCopied = new StringBuilder();
			for (int row = 0; row < height; ++row)
			{
				for (int col = 0; col < width; ++col)
				{
					if (!String.IsNullOrEmpty(copyString[row, col]))
						strCellsCopied.Append(copyString[row, col]);

					strCellsCopied.Append("\t");
				}

				// Drops the tab after the last column; the final row's CRLF is removed after the
				// loop, so the text has no trailing separator.
				strCellsCopied.Remove(strCellsCopied.Length - 1, 1);
				strCellsCopied.Append("\r\n");
			}
			strCellsCopied.Remove(strCellsCopied.Length - 2, 2);

			if (strCellsCopied.Length > 0)
				Clipboard.SetText(strCellsCopied.ToString());
		}

		public bool IsPaste
		{
			get
			{
				return Clipboard.ContainsText();
			}
		}

		/// <summary>
		/// Reads the clipboard as lines split on LF with CR trimmed, each split on tabs, into a
		/// table whose column count grows to the widest line; shorter lines leave DBNull cells,
		/// which are skipped when writing.
		/// </summary>
		public void DoPaste()
		{
			DataGridViewSelectedCellCollection dgvSelectedCells = dataGridView.SelectedCells;

			int[] minAndMaxCellIndex = new int[] { int.MaxValue, int.MinValue };
			int[] minAndMaxRowIndex = new int[] { int.MaxValue, int.MinValue };

			// 選択したセルのうち、ラップする最少の範囲を求める
			foreach (DataGridViewCell dgvCell in dgvSelectedCells)
			{
				minAndMaxCellIndex[0] = Math.Min(minAndMaxCellIndex[0], dgvCell.ColumnIndex);
				minAndMaxCellIndex[1] = Math.Max(minAndMaxCellIndex[1], dgvCell.ColumnIndex);

				minAndMaxRowIndex[0] = Math.Min(minAndMaxRowIndex[0], dgvCell.RowIndex);
				minAndMaxRowIndex[1] = Math.Max(minAndMaxRowIndex[1], dgvCell.RowIndex);
			}

			DataTable clipTable = new DataTable();
			// A trailing line break yields a final row holding one empty string, which is still
			// passed to CreateValue.
			string[] clipRows = Clipboard.GetText().Split('\n');
			for (int row = 0; row < clipRows.Length; row++)
			{
				string[] cells = clipRows[row].Trim('\r').Split('\t');
				clipTable.Rows.Add(clipTable.NewRow());

				for (int col = 0; col < cells.Length; col++)
				{
					while (clipTable.Columns.Count <= col)
						clipTable.Columns.Add();

					clipTable.Rows[row][col] = cells[col];
				}
			}

			m_undo.DataPool = true;

			// 選択範囲をクリップボードの内容で繰り返し埋める
			for (int row = minAndMaxRowIndex[0]; row <= minAndMaxRowIndex[1]; )
			{
				for (int clipRow = 0; clipRow < clipTable.Rows.Count; ++clipRow, ++row)
				{
					if (dataGridView.RowCount <= row)
						break;

					for (int col = minAndMaxCellIndex[0]; col <= minAndMaxCellIndex[1]; )
					{
						for (int clipCol = 0; clipCol < clipTable.Columns.Count; ++clipCol, ++col)
						{
							if (dataGridView.ColumnCount <= col)
								break;

							if (clipTable.Rows[clipRow][clipCol] != null && clipTable.Rows[clipRow][clipCol] != DBNull.Value)
							{
								object value = CreateValue(dataGridView.Columns[col].Name, (string)clipTable.Rows[clipRow][clipCol]);
								// A null from CreateValue means the text could not be turned into
								// a value, and the cell keeps its old value.
								if (value != null)
									dataGridView[col, row].Value = value;
							}
						}
					}
				}
			}

			m_undo.DataPool = false;
		}

		public virtual bool IsUndo { get { return m_undo.IsUndo; } }
		/// <summary>
		/// Locking m_undo makes PutUndo return at once if the writes below lead back to it, so
		/// undone values are not recorded as new edits; each cell's current value goes to the redo
		/// store before being replaced.
		/// </summary>
		public virtual void DoUndo()
		{
			m_undo.DataLock = true;
			m_redo.DataPool = true;

			// Undoの主作業
			foreach (UndoData undoData in m_undo.GetUndo())
			{
				// Tag holds the column and row packed by Function.ToLong, read back with
				// GetUpperInt for the column and GetLowerInt for the row.
				int iCol = Function.GetUpperInt((long)undoData.Tag);
				int iRow = Function.GetLowerInt((long)undoData.Tag);

				object undoValue = CreateValue(dataGridView.Columns[iCol].Name, (string)undoData.Data);

				PutRedo(iCol, iRow, dataGridView[iCol, iRow].Value);
				dataGridView[iCol, iRow].Value = undoValue;
			}
			dataGridView.EndEdit();

			m_undo.DataLock = false;
			m_redo.DataPool = false;
		}

		/// <summary>
		/// Records a cell's value as text before it changes and empties the redo store, because a
		/// new edit ends the redo chain.
		/// </summary>
		protected void PutUndo(int iCol, int iRow, object value)
		{
			if (m_undo.DataLock)
				return;

			long tags = Function.ToLong(iCol, iRow);

			UndoData ud = new UndoData(tags, CreateString(dataGridView.Columns[iCol].Name, value));
			m_undo.PutUndo(ud);
			m_redo.Clear();
		}

		public virtual bool IsRedo { get { return m_redo.IsUndo; } }
		/// <summary>
		/// Locking m_redo keeps PutRedo from writing into the store being replayed, while m_undo
		/// has DataPool set during the writes.
		/// </summary>
		public virtual void DoRedo()
		{
			m_redo.DataLock = true;
			m_undo.DataPool = true;

			// Redoの主作業
			foreach (UndoData undoData in m_redo.GetUndo())
			{
				int iCol = Function.GetUpperInt((long)undoData.Tag);
				int iRow = Function.GetLowerInt((long)undoData.Tag);

				object undoValue = CreateValue(dataGridView.Columns[iCol].Name, (string)undoData.Data);
				dataGridView[iCol, iRow].Value = undoValue;
			}
			dataGridView.EndEdit();

			m_redo.DataLock = false;
			m_undo.DataPool = false;
		}

		protected void PutRedo(int iCol, int iRow, object value)
		{
			if (m_redo.DataLock)
				return;

			long tags = Function.ToLong(iCol, iRow);

			UndoData ud = new UndoData(tags, CreateString(dataGridView.Columns[iCol].Name, value));
			m_redo.PutUndo(ud);
		}

		/// <summary>
		/// Both locks are lifted only around the Clear calls and then set back to their earlier
		/// values, so clearing during an undo or redo leaves the caller's lock state intact.
		/// </summary>
		protected void ClearUndoRedo()
		{
			bool undoLocked = m_undo.DataLock;
			bool redoLocked = m_redo.DataLock;

			m_undo.DataLock = false;
			m_redo.DataLock = false;

			m_undo.Clear();
			m_redo.Clear();

			m_undo.DataLock = undoLocked;
			m_redo.DataLock = redoLocked;
		}

		private void ViewGridBase_Load(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// 表示セルが要求されたイベント
		/// </summary>
		protected virtual void dataGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name);
		}
		/// <summary>
		/// 値が確定されたセルでコミットされる前のイベント
		/// </summary>
		protected virtual void dataGridView_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
		{
			throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name);
		}

		/// <summary>
		/// セル描画イベント
		/// </summary>
		protected virtual void dataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			// Header cells have a negative index and null values need no custom text, so both are
			// left to default painting.
			if (e.ColumnIndex < 0 || e.RowIndex < 0 || e.Value == null)
				return;

			DataGridViewColumn dgvColumn = dataGridView.Columns[e.ColumnIndex];
			// Read-only columns take the column's own back colour and a bottom border, drawn in
			// addition to the grid's vertical-only cell borders.
			if (dgvColumn.ReadOnly)
			{
				e.CellStyle.BackColor = dgvColumn.DefaultCellStyle.BackColor;
				e.AdvancedBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.Single;
			}

			string cs = CreateString(dgvColumn.Name, e.Value);
			// When the display string differs from the value's ToString, the cell is painted
			// without its foreground and the converted text is drawn over it in the selection or
			// normal fore colour.
			if (e.Value.ToString() != cs)
			{
				SolidBrush brush = new SolidBrush(e.State.HasFlag(DataGridViewElementStates.Selected) ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor);

				e.Handled = true;
				e.Paint(e.ClipBounds, e.PaintParts & ~(DataGridViewPaintParts.ContentForeground));
				e.Graphics.DrawString(cs, e.CellStyle.Font, brush, e.CellBounds, Function.GetStringFormat(e.CellStyle.Alignment));
				brush.Dispose();
			}
		}

		/// <summary>
		/// For pop-up columns, text editing is cancelled and a new menu is built from copies of the
		/// cntxtMenu sub-items named after the column, shown at the cell's top-right corner.
		/// </summary>
		protected virtual void dataGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			// ポップアップメニューを生成しない場合はスルー
			if (!IsPopupMenuCell(e.ColumnIndex))
				return;

			// 入力開始拒否
			e.Cancel = true;

			string colName = dataGridView.Columns[e.ColumnIndex].Name;

			Rectangle cellRect = dataGridView.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
			Point popupPoint = dataGridView.PointToScreen(new Point(cellRect.Right, cellRect.Top));

			ContextMenuStrip popup = new ContextMenuStrip();
			// The pop-up carries the column name so ToolStripMenuItem_Click can read it from Owner
			// when the item has no OwnerItem.
			popup.Name = colName;

			foreach (ToolStripItem item in (cntxtMenu.Items[colName] as ToolStripMenuItem).DropDownItems)
			{
				ToolStripItem tmpItem = Activator.CreateInstance(item.GetType()) as ToolStripItem;

				tmpItem.Name = item.Name;
				tmpItem.Text = item.Text;
				tmpItem.Tag = item.Tag;
				tmpItem.Click += new EventHandler(ToolStripMenuItem_Click);

				popup.Items.Add(tmpItem);
			}

			// Disposal is posted with BeginInvoke rather than done inside the Closed handler that
			// the menu itself raises.
			popup.Closed += (s, ev) => BeginInvoke(new Action(popup.Dispose));
			popup.Show(popupPoint);
		}

		protected virtual void dataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			// The editing box starts with the converted display text rather than the raw value, so
			// the user edits the same form that is painted.
			e.Control.Text = CreateString(dataGridView.CurrentCell.OwningColumn.Name, dataGridView.CurrentCell.Value);
		}

		protected virtual void dataGridView_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			DataGridView.HitTestInfo hit = dataGridView.HitTest(e.X, e.Y);
			if (hit.Type != DataGridViewHitTestType.Cell)
				return;

			dataGridView.BeginEdit(true);
		}

		protected virtual void dataGridView_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
				DoDelete();
		}

		protected virtual void dataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			e.Cancel = false;
		}
		protected virtual void dataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
		}

		protected virtual void dataGridView_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
		{
		}

		/// <summary>
		/// Items with no Tag carry no value and are ignored; otherwise the Tag itself, not a value
		/// parsed by CreateValue, is written into the selected cells of the column that owns the
		/// menu.
		/// </summary>
		public virtual void ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ToolStripItem clickItem = sender as ToolStripItem;
			if (clickItem.Tag == null)
				return;

			// Sub-items of cntxtMenu take the column name from their parent item, and pop-up items
			// from the pop-up's Name set in CellBeginEdit.
			string colName = clickItem.OwnerItem != null ? clickItem.OwnerItem.Name : clickItem.Owner.Name;
			// 選択しているセルのうち、colNameと一致する列に値をセットする
			foreach (DataGridViewCell dgvCell in dataGridView.SelectedCells)
			{
				if (dgvCell.OwningColumn.Name != colName)
					continue;

				dgvCell.Value = clickItem.Tag;
			}
			dataGridView.EndEdit();
		}

		/// <summary>
		/// Enables each menu command from its matching Is property each time the menu opens, so the
		/// state reflects the current selection and clipboard.
		/// </summary>
		protected virtual void cntxtMenu_Opening(object sender, CancelEventArgs e)
		{
			tsmiDownCopy.Enabled = IsDownCopy;

			tsmiCut.Enabled = IsDelete;
			tsmiDelete.Enabled = IsDelete;

			// クリップボードの内容貼り付け可能な場合は tsmiPaste を有効にする
			tsmiPaste.Enabled = IsPaste;
		}

		private void tsmiDownCopy_Click(object sender, EventArgs e)
		{
			DoDownCopy();
		}
		/// <summary>
		/// Cut copies first, because DoDelete replaces the selected values with each column's empty
		/// value.
		/// </summary>
		private void tsmiCut_Click(object sender, EventArgs e)
		{
			DoCopy();
			DoDelete();
		}

		private void tsmiCopy_Click(object sender, EventArgs e)
		{
			DoCopy();
		}

		private void tsmiPaste_Click(object sender, EventArgs e)
		{
			DoPaste();
		}

		private void tsmiDelete_Click(object sender, EventArgs e)
		{
			DoDelete();
		}

		/// <summary>
		/// Hiding the control commits any open edit so no pending value is left in the editing box.
		/// </summary>
		private void ViewGridBase_VisibleChanged(object sender, EventArgs e)
		{
			if (!this.Visible)
				dataGridView.EndEdit();
		}

		#region IEditの実装

		/// <summary>
		/// The base ignores the flag.
		/// </summary>
		public virtual void OnShowMeasurePanel(bool show)
		{
		}
		#endregion
	}
}
