/*
 * A docking window that edits one settings document by switching among seven editor views stacked
 * in a single panel, and forwards edit commands to whichever view is shown. The constructor
 * creates the document and numbers the sheet. Load subscribes to the document's events, builds the
 * views and shows the interface view, so the view-based members depend on Load having run.
 * CreateSheet and the save methods read or write the document and refresh the title.
 * Measurement-table events are routed to the measurement-data view, and closing asks whether to
 * save and then tells the main form the sheet is gone.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using ZalviVo;

namespace IxlaZo
{
    public partial class MdiSheetSetting: WeifenLuo.WinFormsUI.Docking.DockContent, IDocument, IEdit
    {
        public DocumentSetting Document;
        private ViewInterface viewInterface;
        private ViewMainCh viewMainCh;
        private ViewSubCh viewSubCh;
        private ViewExtCh viewExtCh;
        private ViewDataNo viewDataNo;
        private ViewInterval viewInterval;
        private ViewMeasData viewMeasData;
        /// <summary>
        /// The view currently visible and the target of every edit call below; it stays null until
        /// Load calls ChangeView.
        /// </summary>
        private Control activeView;
        /// <summary>
        /// Process-wide counter shared by all sheets; numbers are not reused when a sheet closes.
        /// </summary>
        private static int sheetNo = 0;
        /// <summary>
        /// Appears in the title only while the document has no file path.
        /// </summary>
        private readonly int thisSheetNo;

        public string FilePath
        {
            get { return Document.FilePath; }
        }

        public Control ActiveView
        {
            get { return activeView; }
        }

        public MdiSheetSetting()
        {
            InitializeComponent();

            // The document must exist before UpdateTitle, which reads its FilePath and Modify.
            Document = new DocumentSetting();

            // Pre-increment gives the first sheet 1 and the second sheet 2.
            thisSheetNo = ++sheetNo;
            UpdateTitle();
        }

        private void MdiSheetSetting_Load(object sender, EventArgs e)
        {
            // These subscriptions are made in Load, so a file read by CreateSheet before the form
            // loads raises no title or view updates from these events.
            Document.ModifyChanged += Document_ModifyChanged;
            Document.MeasData.ColumnChanging += MeasData_ColumnChanging;
            Document.MeasData.ColumnChanged += MeasData_ColumnChanged;
            Document.MeasData.ActiveStepChanged += MeasData_ActiveStepChanged;

            // Every view is docked Fill in the same panel and overlaps the others; only the
            // Visible flags set by ChangeView decide which one shows.
            viewInterface = new ViewInterface(this);
            viewInterface.Dock = DockStyle.Fill;
            panel.Controls.Add(viewInterface);
            viewMainCh = new ViewMainCh(this);
            viewMainCh.Dock = DockStyle.Fill;
            panel.Controls.Add(viewMainCh);
            viewSubCh = new ViewSubCh(this);
            viewSubCh.Dock = DockStyle.Fill;
            panel.Controls.Add(viewSubCh);
            viewExtCh = new ViewExtCh(this);
            viewExtCh.Dock = DockStyle.Fill;
            panel.Controls.Add(viewExtCh);
            viewDataNo = new ViewDataNo(this);
            viewDataNo.Dock = DockStyle.Fill;
            panel.Controls.Add(viewDataNo);
            viewInterval = new ViewInterval(this);
            viewInterval.Dock = DockStyle.Fill;
            panel.Controls.Add(viewInterval);
            viewMeasData = new ViewMeasData(this);
            viewMeasData.Dock = DockStyle.Fill;
            panel.Controls.Add(viewMeasData);

            // The interface view is the one shown first.
            ChangeView(viewInterface);
        }

        /// <summary>
        /// On any read failure, the error is shown with the new sheet's numbered title as caption
        /// and null is returned, so callers must check for null.
        /// </summary>
        public static MdiSheetSetting CreateSheet(string path)
        {
            var setting = new MdiSheetSetting();

            try
            {
                setting.Document.ReadFile(path);
                // Needed because the constructor built the title before the document had a path.
                setting.UpdateTitle(); 
                return setting;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, setting.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return null;
        }

        /// <summary>
        /// Returns false when the dialog is cancelled, otherwise the result of SaveFile.
        /// </summary>
        public bool SaveAs()
        {
            var sfd = new SaveFileDialog();
            sfd.Filter = Properties.Resources.FilterSettingSheet;
            sfd.RestoreDirectory = true;
            if (sfd.ShowDialog() != DialogResult.OK)
            {
                return false;
            }
            return (SaveFile(sfd.FileName));
        }

        /// <summary>
        /// A document with no path yet falls back to Save As.
        /// </summary>
        public bool SaveOver()
        {
            if (string.IsNullOrEmpty(FilePath))
            {
                return SaveAs();
            }
            return SaveFile(FilePath);
        }

        public bool SaveFile(string path)
        {
            try
            {
                Document.WriteFile(path);
                // Refreshes the title so that it shows the saved file's name.
                UpdateTitle();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }

        /// <summary>
        /// Only the sheet whose own Document matches the event's document (compared with
        /// object.Equals) passes the update on.
        /// </summary>
        public void MeasureUpdate(MeasureEventArgs args)
        {
            if (!Equals(Document, args.Document))
            {
                return;
            }
            viewMeasData.OnMeasureUpdate(args);
        }

        /// <summary>
        /// items and views are parallel arrays, so index i pairs a toolbar entry with its view. For
        /// example, if active is viewSubCh (index 2), only tsmiSubCh is checked and only viewSubCh
        /// is visible. A new view needs an entry at the same index in both arrays. Focus moves to
        /// the toolbar before the current view is hidden.
        /// </summary>
        private void ChangeView(Control active)
        {
            toolStrip.Focus();
            activeView = active;
            object[] items = { toolInterface, tsmiMainCh, tsmiSubCh, tsmiExtCh, tsmiDataNo, tsmiIntervalMeas, toolMeasData };
            Control[] views = { viewInterface, viewMainCh, viewSubCh, viewExtCh, viewDataNo, viewInterval, viewMeasData };
            for (int i = 0; i < views.Length; i++)
            {
                bool check = views[i] == active;
                // Buttons and menu items are tested separately because Checked is defined on each
                // type, not on their common base.
                if (items[i] is ToolStripButton)
                {
                    ((ToolStripButton)items[i]).Checked = check;
                }
                if (items[i] is ToolStripMenuItem)
                {
                    ((ToolStripMenuItem)items[i]).Checked = check;
                }
                views[i].Visible = check;
            }
        }

        /// <summary>
        /// With no path, sheet 3 gets FmtSheetTitle filled with StrSetting and 3. With a path such
        /// as abc.xyz, "abc" is used in place of the number. An unsaved change appends "*".
        /// </summary>
        private void UpdateTitle()
        {
            string title;
            if (string.IsNullOrEmpty(Document.FilePath))
            {
                title = string.Format(Properties.Resources.FmtSheetTitle, Properties.Resources.StrSetting, thisSheetNo);
            }
            else
            {
                title = string.Format(Properties.Resources.FmtSheetTitle, Properties.Resources.StrSetting, Path.GetFileNameWithoutExtension(Document.FilePath));
            }
            if (Document.Modify) 
            { 
                title += "*";
            }
            Text = title;
        }

        /// <summary>
        /// Each edit member casts activeView to IEdit, so every view passed to ChangeView must
        /// implement IEdit or the cast throws.
        /// </summary>
        public bool IsUndo
        {
            get { return ((IEdit)activeView).IsUndo; }
        }

        public void DoUndo()
        {
            ((IEdit)activeView).DoUndo();
        }

        public bool IsRedo
        {
            get { return ((IEdit)activeView).IsRedo; }
        }

        public void DoRedo()
        {
            ((IEdit)activeView).DoRedo();
        }

        public bool IsDownCopy
        {
            get { return ((IEdit)activeView).IsDownCopy; }
        }

        public void DoDownCopy()
        {
            ((IEdit)activeView).DoDownCopy();
        }

        public bool IsDelete
        {
            get { return ((IEdit)activeView).IsDelete; }
        }

        public void DoDelete()
        {
            ((IEdit)activeView).DoDelete();
        }

        public bool IsPaste
        {
            get { return ((IEdit)activeView).IsPaste; }
        }

        public void DoPaste()
        {
            ((IEdit)activeView).DoPaste();
        }

        public bool IsCopy
        {
            get { return ((IEdit)activeView).IsCopy; }
        }

        public void DoCopy()
        {
            ((IEdit)activeView).DoCopy();
        }

        /// <summary>
        /// UseMeasure is true only when show is true and docMeasure is this very Document instance;
        /// any other document yields false. Every view receives the same flag.
        /// </summary>
        public void OnShowMeasurePanel(bool show, DocumentSetting docMeasure)
        {
            Document.UseMeasure = show && ReferenceEquals(docMeasure, Document);
            viewInterface.OnShowMeasurePanel(Document.UseMeasure);
            viewMainCh.OnShowMeasurePanel(Document.UseMeasure);
            viewSubCh.OnShowMeasurePanel(Document.UseMeasure);
            viewExtCh.OnShowMeasurePanel(Document.UseMeasure);
            viewDataNo.OnShowMeasurePanel(Document.UseMeasure);
            viewInterval.OnShowMeasurePanel(Document.UseMeasure);
            viewMeasData.OnShowMeasurePanel(Document.UseMeasure);
       }

        /// <summary>
        /// Keeps the trailing "*" in the title in step with Modify.
        /// </summary>
        private void Document_ModifyChanged(object sender, EventArgs e)
        {
            UpdateTitle();
        }

        /// <summary>
        /// Only rows in the Added state are forwarded, so edits to other rows do not reach the
        /// view.
        /// </summary>
        private void MeasData_ColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Row.RowState == DataRowState.Added)
            {
                viewMeasData.OnSourceColumnChanging(sender, e);
            }
        }

        private void MeasData_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Row.RowState == DataRowState.Added)
            {
                viewMeasData.OnSourceColumnChanged(sender, e);
            }
        }
        /// <summary>
        /// Forwarded unconditionally, unlike the column events.
        /// </summary>
        private void MeasData_ActiveStepChanged(object sender, ActiveStepChangedEventArgs e)
        {
            viewMeasData.OnSourceActiveStepChanged(sender, e);
        }

        /// <summary>
        /// Clears focus before Modify is read. Cancel keeps the window open. Yes saves, and a
        /// failed or cancelled save keeps the window open. No closes without saving.
        /// </summary>
        private void MdiSheetSetting_FormClosing(object sender, FormClosingEventArgs e)
        {
            ActiveControl = null;
            if (Document.Modify)
            {
                var res = MessageBox.Show(string.Format(Properties.Resources.MsgSaveModify, Text), Function.AssemblyTitle(), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                switch (res)
                {
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        return;
                    case DialogResult.Yes:
                        e.Cancel = !SaveOver();
                        break;
                }
            }
        }

        /// <summary>
        /// Lets the main form drop this sheet once the window is really closed.
        /// </summary>
        private void MdiSheetSetting_FormClosed(object sender, FormClosedEventArgs e)
        {
            Program.FormMain.CloseSheet(this);
        }

        /// <summary>
        /// Both Activated and Enter report this sheet to the main form as the active one.
        /// </summary>
        private void MdiSheetSetting_Activated(object sender, EventArgs e)
        {
            Program.FormMain.SetActiveSheet(this);
        }

        private void MdiSheetSetting_Enter(object sender, EventArgs e)
        {
            Program.FormMain.SetActiveSheet(this);
        }

        /// <summary>
        /// Each toolbar handler shows one view through ChangeView.
        /// </summary>
        public void toolInterface_Click(object sender, EventArgs e)
        {
            ChangeView(viewInterface);
        }

        public void tsmiMainCh_Click(object sender, EventArgs e)
        {
            ChangeView(viewMainCh);
        }

        public void tsmiSubCh_Click(object sender, EventArgs e)
        {
            ChangeView(viewSubCh);
        }

        public void tsmiExtCh_Click(object sender, EventArgs e)
        {
            ChangeView(viewExtCh);
        }

        public void tsmiDataNo_Click(object sender, EventArgs e)
        {
            ChangeView(viewDataNo);
        }

        public void tsmiIntervalMeas_Click(object sender, EventArgs e)
        {
            ChangeView(viewInterval);
        }

        public void toolMeasData_Click(object sender, EventArgs e)
        {
            ChangeView(viewMeasData);
        }

        /// <summary>
        /// Disposes the designer container before the base class cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
