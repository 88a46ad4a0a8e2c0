/*
 * Main MDI window that hosts setting sheets as document tabs in a DockPanel, alongside five tool
 * panels: function list, used channels, error log, measurement panel and alarm list. Menu commands
 * are routed to the sheet held in m_activeSheet, which is updated from the form's Activated event
 * through SetActiveSheet and cleared by CloseSheet. Load restores the saved window bounds if they
 * are still on a screen, then creates the panels. Only after that does it restore the dock layout
 * from XML through GetDockContent, and then it opens the command-line files or a blank sheet.
 * FormClosing records the bounds, FormClosed writes the layout and settings, and measurement panel
 * events are forwarded to every sheet in m_listSheet.
 */
using ZalviVo;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace IxlaZo
{
    /// <summary>
    /// メインウィンドウクラス
    /// </summary>
    public partial class FormMain : Form
    {
        /// <summary>
        /// メインウィンドウクラスのインスタンスを初期化します
        /// </summary>
        public FormMain()
        {
            // Must run first, because every following line uses menu items and the dockPanel that
            // it creates.
            InitializeComponent();

            Function.SetAppIcon(this);
            Function.SetAppProduct(this, null);

            // The theme is assigned here in the constructor, before Load adds any panel or sheet
            // to the dock panel.
            this.dockPanel.Theme = new VS2015LightTheme();

            this.m_listSheet    = new List<Form>();
            this.m_activeSheet  = null;

            // The designer captions are kept so toolFile_DropDownOpening can put them back when no
            // sheet is active, because it otherwise overwrites Text with the file name.
            this.m_strSaveOver  = this.tsmiSaveOver.Text;
            this.m_strSaveAs    = this.tsmiSaveAs.Text;

            // On and Off share SheetSettingMenuItem_Click with the generated items, and the sender
            // is passed on unchanged to the active grid view, so these boolean Tags are what tell
            // the two apart.
            this.tsmiOn.Tag  = true;
            this.tsmiOff.Tag = false;

            // These parent items have no children in the designer; MenuAdd receives each one
            // together with the shared click handler used for On and Off.
            MenuAdd.Format(this.tsmiFormat, this.SheetSettingMenuItem_Click);
            MenuAdd.SwitchBox(this.tsmiBoxType, this.SheetSettingMenuItem_Click);
            MenuAdd.StaticSensor(this.tsmiSensorS, this.SheetSettingMenuItem_Click);
            MenuAdd.MajorMode(this.tsmiMajorType, this.SheetSettingMenuItem_Click);
            MenuAdd.IntervalType(this.tsmiControl, this.SheetSettingMenuItem_Click);

            // Files that reach the program through Program's static event are opened by the same
            // FileOpen path as command-line and dialog files.
            Program.FileOpen += new FileOpenEventHandler(Program_FileOpen);
        }

        /// <summary>
        /// Designer text of the overwrite-save item, restored whenever no sheet is active.
        /// </summary>
        private string m_strSaveOver;       // 上書き保存メニューの初期文字列
        private string m_strSaveAs;         // 名前を付けて保存メニューの初期文字列

        /// <summary>
        /// The five panels are created in FormMain_Load, not in the constructor, so these fields
        /// stay null until Load runs.
        /// </summary>
        private PanelFunction m_panelFunc;  // 関数一覧のパネル
        private PanelUseCh m_panelUseCh;    // 使用チャンネル一覧のパネル
        private PanelErrorLog m_panelErrorLog;  // エラーログのパネル
        private PanelMeas m_panelMeas;      // 計測パネル
        private PanelAlarmList m_panelAlarmList;    // アラーム一覧

        /// <summary>
        /// Every sheet created by tsmiNewSheetSetting_Click or FileOpen is added here and removed
        /// by CloseSheet. Broadcasts cast each entry to IDocument.
        /// </summary>
        private List<Form> m_listSheet;     // シートリスト
        /// <summary>
        /// Null when no MDI child is active. It is compared by reference in SetActiveSheet and
        /// CloseSheet, and every menu handler reads it to find its target.
        /// </summary>
        private Form m_activeSheet;         // アクティブなシート

        /// <summary>
        /// 使用チャンネル一覧パネルを返します
        /// </summary>
        public PanelUseCh PanelUseCh
        {
            // Returns null if read before FormMain_Load has created the panel.
            get { return m_panelUseCh; }
        }

        /// <summary>
        /// シートのフォーカスが移った
        /// </summary>
        private void FormMain_Activated(object sender, EventArgs e)
        {
            // ActiveMdiChild can be null; SetActiveSheet then disables the sheet menu and clears
            // the channel panel.
            this.SetActiveSheet(this.ActiveMdiChild);
        }

        /// <summary>
        /// 起動時の初期化処理
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            // A zero width or height means no size has been saved yet, so the designer size and
            // position are kept.
            if (Properties.Settings.Default.FormMainSize.Width != 0 && Properties.Settings.Default.FormMainSize.Height != 0)
            {
                Rectangle screen = new Rectangle(Properties.Settings.Default.FormMainLocation, Properties.Settings.Default.FormMainSize);
                // The test points are inset one third of the saved size from each corner. For
                // example, a saved rectangle at (100,50) of size 1200x900 gives checkSize 400x300
                // and the points (500,350), (500,650), (900,350) and (900,650).
                Size checkSize   = new Size(screen.Width / 3, screen.Height / 3);

                Point[] points = {
                    new Point(screen.Left + checkSize.Width,  screen.Top + checkSize.Height),
                    new Point(screen.Left + checkSize.Width,  screen.Bottom - checkSize.Height),
                    new Point(screen.Right - checkSize.Width, screen.Top + checkSize.Height),
                    new Point(screen.Right - checkSize.Width, screen.Bottom - checkSize.Height)
                };

                bool isOnScreen = false;

                // Both loops stop at the first test point that lies inside any screen's working
                // area. A single inner point on any monitor is enough to restore the bounds; if
                // none is visible, the window keeps its default placement.
                for (int index = 0; index < Screen.AllScreens.Length && !isOnScreen; index++)
                {
                    for (int count = 0; count < points.Length && !isOnScreen; count++)
                    {
                        if (Screen.AllScreens[index].WorkingArea.Contains(points[count]))
                        {
                            isOnScreen = true;
                        }
                    }
                }

                if (isOnScreen)
                {
                    this.Location = Properties.Settings.Default.FormMainLocation;
                    this.Size = Properties.Settings.Default.FormMainSize;

                    // A saved Minimized state is skipped so the application does not start
                    // minimized. The state is applied after Location and Size, so maximizing keeps
                    // those values as the normal bounds.
                    if (Properties.Settings.Default.FormMainState != FormWindowState.Minimized)
                    {
                        this.WindowState = Properties.Settings.Default.FormMainState;
                    }
                }
            }

            // The panels must exist before LoadFromXml, because GetDockContent hands back these
            // exact instances. Each DockStateChanged handler keeps the matching menu check mark in
            // sync with the panel's visibility.
            this.m_panelFunc = new PanelFunction();
            this.m_panelFunc.DockStateChanged += new EventHandler(this.PanelFunc_DockStateChanged);

            this.m_panelUseCh = new PanelUseCh();
            this.m_panelUseCh.DockStateChanged += new EventHandler(this.PanelUseCh_DockStateChanged);

            this.m_panelErrorLog = new PanelErrorLog();
            this.m_panelErrorLog.DockStateChanged += new EventHandler(this.PanelErrorLog_DockStateChanged);

            this.m_panelMeas = new PanelMeas();
            this.m_panelMeas.DockStateChanged += new EventHandler(this.PanelMeas_DockStateChanged);
            // ShowChanged is broadcast to all sheets, MeasureDataUpdate updates sheets and the
            // alarm grid, and MonitorDataUpdate redraws only the alarm grid.
            this.m_panelMeas.ShowChanged += new EventHandler(this.PanelMeas_ShowChanged);
            this.m_panelMeas.MeasureDataUpdate += new MeasureEventHandler(this.PanelMeas_MeasureDataUpdate);
            this.m_panelMeas.MonitorDataUpdate += new MeasureEventHandler(this.PanelMeas_MonitorDataUpdate);

            this.m_panelAlarmList = new PanelAlarmList();
            this.m_panelAlarmList.DockStateChanged += new EventHandler(this.PanelAlarmList_DockStateChanged);

            // The layout file is written by FormMain_FormClosed. On a first run it is absent, and
            // the panels are not shown until a menu item shows them.
            if (File.Exists(DockLayoutFile))
            {
                // The library calls GetDockContent once per stored entry to map the persisted
                // string to one of the panels created above.
                DeserializeDockContent dsd = new DeserializeDockContent(this.GetDockContent);
                this.dockPanel.LoadFromXml(DockLayoutFile, dsd);
            }

            // コマンドライン引数からシートを開く
            bool isOpen = false;
            // Paths that do not exist are ignored. FileOpen is evaluated before the OR, so every
            // argument is tried even after one has already opened.
            foreach (string arg in Program.CommandLineArgs)
            {
                if (File.Exists(arg))
                {
                    isOpen = this.FileOpen(arg) || isOpen;
                }
            }
            // シートを１つも開き無かったら、空の設定シートを開く
            if (!isOpen)
            {
                // Called directly with null EventArgs; the handler does not use its arguments.
                tsmiNewSheetSetting_Click(this.tsmiNewSheetSetting, null);
            }
        }

        /// <summary>
        /// ウィンドウの位置と状態を設定に保存する
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // In Normal state Location and Size are the real bounds. When the window is maximized
            // or minimized they describe that state instead, so RestoreBounds supplies the normal
            // bounds that Load reapplies before setting the state.
            if (this.WindowState == FormWindowState.Normal)
            {
                Properties.Settings.Default.FormMainLocation = this.Location;
                Properties.Settings.Default.FormMainSize = this.Size;
            }
            else
            {
                Properties.Settings.Default.FormMainLocation = this.RestoreBounds.Location;
                Properties.Settings.Default.FormMainSize = this.RestoreBounds.Size;
            }

            // The state is stored even when it is Minimized; FormMain_Load ignores that value.
            Properties.Settings.Default.FormMainState = this.WindowState;
        }

        /// <summary>
        /// ドッキングレイアウトを保存し、パネルを閉じる
        /// </summary>
        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The layout is saved before the panels are closed, so it records them as they were
            // shown rather than after Close.
            this.dockPanel.SaveAsXml(DockLayoutFile);

            this.m_panelFunc.Close();
            this.m_panelUseCh.Close();
            this.m_panelErrorLog.Close();
            this.m_panelMeas.Close();
            this.m_panelAlarmList.Close();

            // This also persists the bounds and state written in FormMain_FormClosing, which runs
            // before FormClosed.
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// dockContentを返す
        /// </summary>
        private IDockContent GetDockContent(string persistString)
        {
            // Each panel's full type name is compared with the stored string; the method returns
            // null when none matches.
            DockContent[] dockContents = { m_panelFunc, m_panelUseCh, m_panelErrorLog, m_panelMeas, m_panelAlarmList };

            foreach (DockContent content in dockContents)
            {
                if (persistString == content.GetType().UnderlyingSystemType.FullName)
                {
                    return content;
                }
            }

            return null;
        }

        /// <summary>
        /// アクティベートされたシートを変更
        /// </summary>
        public void SetActiveSheet(Form form)
        {
            // Activated fires whenever the main window regains focus, so re-selecting the same
            // form does nothing and does not re-notify the channel panel.
            if (this.m_activeSheet == form)
            {
                return;
            }

            this.m_activeSheet = form;

            // Only setting sheets enable the sheet-setting menu. toolSheetSetting_DropDownOpening
            // relies on this when it casts m_activeSheet to MdiSheetSetting without a check.
            if (form is MdiSheetSetting sheet)
            {
                this.m_panelUseCh.ChangeActiveSheet(sheet.Document);
                this.toolSheetSetting.Enabled = true;
            }
            else
            {
                this.m_panelUseCh.ChangeActiveSheet(null);
                this.toolSheetSetting.Enabled = false;
            }
        }

        /// <summary>
        /// 指定された設定内容を持つシートをアクティブにする
        /// </summary>
        public void SetActiveDocument(DocumentSetting doc)
        {
            // Searches by reference equality of Document and activates the first match; if no
            // sheet holds the document, nothing happens.
            foreach (Form form in this.m_listSheet)
            {
                if (form is MdiSheetSetting sheet && sheet.Document == doc)
                {
                    form.Activate();
                    break;
                }
            }
        }

        /// <summary>
        /// 対象のシートを閉じる
        /// </summary>
        public void CloseSheet(Form form)
        {
            // List.Remove just returns false for a form that is not in the list.
            this.m_listSheet.Remove(form);

            // Clearing the active sheet keeps later menu commands from reaching a closed form.
            if (this.m_activeSheet == form)
            {
                this.SetActiveSheet(null);
            }

            // The measurement panel is hidden only when it is visible and showing this very
            // sheet's document.
            if (form is MdiSheetSetting sheet && !this.m_panelMeas.IsHidden && sheet.Document == this.m_panelMeas.Document)
            {
                this.m_panelMeas.Hide();
            }
        }

        /// <summary>
        /// エラーログを設定
        /// </summary>
        public void SetErrorLog(in string text)
        {
            // The message is set first; the panel is shown only if it was hidden and is otherwise
            // left where it is docked.
            this.m_panelErrorLog.SetMessage(text);

            if (this.m_panelErrorLog.IsHidden)
            {
                this.m_panelErrorLog.Show(this.dockPanel);
            }
        }

        /// <summary>
        /// 設定ファイルを開く
        /// </summary>
        public bool FileOpen(string path)
        {
            // 既に開いているファイルは開けません
            foreach (IDocument doc in this.m_listSheet.Cast<IDocument>())
            {
                // Paths are compared after GetFullPath and without regard to case, so c:\Data\a.x
                // and C:\data\.\A.X count as the same file. Sheets with no path, such as new
                // unsaved ones, are skipped.
                if (!string.IsNullOrEmpty(doc.FilePath) && string.Equals(Path.GetFullPath(doc.FilePath), Path.GetFullPath(path), StringComparison.OrdinalIgnoreCase))
                {
                    MessageBox.Show(Properties.Resources.ErrFileOpen, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            // Ordinal, case-sensitive comparison with the resource extension. Any other extension
            // returns false without a message.
            if (Path.GetExtension(path) == Properties.Resources.ExtSettingSheet)
            {
                // A null result means the sheet could not be created from the file, so nothing is
                // shown or added to the list.
                MdiSheetSetting sheet = MdiSheetSetting.CreateSheet(path);
                if (sheet == null)
                {
                    return false;
                }

                // MdiParent is set before Show, so the sheet becomes an MDI child that
                // ActiveMdiChild can report. It joins m_listSheet only after it has been shown.
                sheet.MdiParent = this;
                sheet.Show(this.dockPanel, DockState.Document);
                this.m_listSheet.Add(sheet);
                return true;
            }

            return false;
        }

        /// <summary>
        /// ファイルを開く
        /// </summary>
        private void Program_FileOpen(object sender, FileOpenEventArgs e)
        {
            // The result is not used; the duplicate case already reports its own error inside
            // FileOpen.
            this.FileOpen(e.FilePath);

        }

        /// <summary>
        /// ファイルメニューのサブメニューを開く前に呼ばれる
        /// </summary>
        private void toolFile_DropDownOpening(object sender, EventArgs e)
        {
            // With no active sheet, both save items get their original captions back and are
            // disabled. Otherwise the captions name the file, or the sheet's window title when the
            // sheet has never been saved.
            bool enabled;

            if (this.m_activeSheet == null)
            {
                this.tsmiSaveOver.Text  = this.m_strSaveOver;
                this.tsmiSaveAs.Text    = this.m_strSaveAs;

                enabled = false;
            }
            else
            {
                // Every active sheet is expected to implement IDocument.
                IDocument document = this.m_activeSheet as IDocument;

                string filename;
                if (!string.IsNullOrEmpty(document.FilePath))
                {
                    filename = Path.GetFileName(document.FilePath);
                }
                else
                {
                    filename = this.m_activeSheet.Text;
                }

                // The resource strings are format strings, and the file name is inserted as
                // argument {0}.
                this.tsmiSaveOver.Text  = string.Format(Properties.Resources.FmtSaveOver, filename);
                this.tsmiSaveAs.Text    = string.Format(Properties.Resources.FmtSaveAs, filename);

                enabled = true;
            }

            this.tsmiSaveOver.Enabled   = enabled;
            this.tsmiSaveAs.Enabled     = enabled;
        }

        /// <summary>
        /// 設定シートを作成
        /// </summary>
        private void tsmiNewSheetSetting_Click(object sender, EventArgs e)
        {
            // A new sheet has no file path, so FileOpen's duplicate check never matches it.
            MdiSheetSetting sheetSetting = new MdiSheetSetting();
            sheetSetting.MdiParent = this;
            sheetSetting.Show(this.dockPanel, DockState.Document);
            this.m_listSheet.Add(sheetSetting);
        }

        /// <summary>
        /// 開くダイアログ
        /// </summary>
        private void tsmiOpen_Click(object sender, EventArgs e)
        {
            // FileNames is iterated; with Multiselect left at its default it holds only the single
            // chosen path.
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = Properties.Resources.FilterOpen;
            dlg.RestoreDirectory = true;

            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            for (int index = 0; index < dlg.FileNames.Length; index++)
            {
                this.FileOpen(dlg.FileNames[index]);
            }
        }

        /// <summary>
        /// ファイルを上書き保存
        /// </summary>
        private void tsmiSaveOver_Click(object sender, EventArgs e)
        {
            if (this.m_activeSheet == null)
            {
                return;
            }

            // Taking focus away from the focused control lets it finish validation, so an edit
            // still in progress is committed before SaveOver reads the document.
            this.ActiveControl = null;
            ((IDocument)this.m_activeSheet).SaveOver();
        }

        /// <summary>
        /// ファイルを名前を付けて保存
        /// </summary>
        private void tsmiSaveAs_Click(object sender, EventArgs e)
        {
            // Moves focus off the current control for the same reason as in tsmiSaveOver_Click
            // before the sheet saves.
            this.ActiveControl = null;
            ((IDocument)this.m_activeSheet).SaveAs();
        }

        /// <summary>
        /// 編集メニューのサブメニューを開く前に呼ばれる
        /// </summary>
        private void toolEdit_DropDownOpening(object sender, EventArgs e)
        {
            // When no sheet is active, or the sheet is not IEdit, the null-conditional chains turn
            // every item off.
            IEdit edit = this.m_activeSheet as IEdit;

            this.tsmiUndo.Enabled       = edit?.IsUndo ?? false;
            this.tsmiRedo.Enabled       = edit?.IsRedo ?? false;
            this.tsmiDownCopy.Enabled   = edit?.IsDownCopy ?? false;
            // Cut is enabled by IsDelete, the same flag tsmiCut_Click checks before it copies and
            // deletes.
            this.tsmiCut.Enabled        = edit?.IsDelete ?? false;
            this.tsmiCopy.Enabled       = edit?.IsCopy ?? false;
            this.tsmiPaste.Enabled      = edit?.IsPaste ?? false;
            this.tsmiDelete.Enabled     = edit?.IsDelete ?? false;
        }

        /// <summary>
        /// 元に戻す
        /// </summary>
        private void tsmiUndo_Click(object sender, EventArgs e)
        {
            IEdit edit = this.m_activeSheet as IEdit;
            // Shortcut keys can trigger Click using the Enabled state from the last time the menu
            // opened, so the capability is checked again at click time.
            if (edit != null && edit.IsUndo)
            {
                edit.DoUndo();
            }
        }

        /// <summary>
        /// やり直し
        /// </summary>
        private void tsmiRedo_Click(object sender, EventArgs e)
        {
            IEdit edit = this.m_activeSheet as IEdit;
            if (edit != null && edit.IsRedo)
            {
                edit.DoRedo();
            }
        }

        /// <summary>
        /// 下方へコピー
        /// </summary>
        private void tsmiDownCopy_Click(object sender, EventArgs e)
        {
            IEdit edit = this.m_activeSheet as IEdit;
            if (edit != null && edit.IsDownCopy)
            {
                edit.DoDownCopy();
            }
        }

        /// <summary>
        /// 切り取り
        /// </summary>
        private void tsmiCut_Click(object sender, EventArgs e)
        {
            IEdit edit = this.m_activeSheet as IEdit;
            if (edit != null && edit.IsDelete)
            {
                // Copies first so the data is already on the clipboard before the selection is
                // removed.
                edit.DoCopy();
                edit.DoDelete();
            }
        }

        /// <summary>
        /// コピー
        /// </summary>
        private void tsmiCopy_Click(object sender, EventArgs e)
        {
            IEdit edit = this.m_activeSheet as IEdit;
            if (edit != null && edit.IsCopy)
            {
                edit.DoCopy();
            }
        }

        /// <summary>
        /// 貼り付け
        /// </summary>
        private void tsmiPaste_Click(object sender, EventArgs e)
        {
            IEdit edit = this.m_activeSheet as IEdit;
            if (edit != null && edit.IsPaste)
            {
                edit.DoPaste();
            }
        }

        /// <summary>
        /// 削除
        /// </summary>
        private void tsmiDelete_Click(object sender, EventArgs e)
        {
            IEdit edit = this.m_activeSheet as IEdit;
            if (edit != null && edit.IsDelete)
            {
                edit.DoDelete();
            }
        }

        /// <summary>
        /// 設定シートメニューのサブメニューを開く前に呼ばれる
        /// </summary>
        private void toolSheetSetting_DropDownOpening(object sender, EventArgs e)
        {
            // The menu is enabled only while a setting sheet is active (see SetActiveSheet), so
            // the cast is expected to succeed here.
            var view = ((MdiSheetSetting)m_activeSheet).ActiveView;

            // The two arrays are parallel: item i is checked only when the view's exact runtime
            // type equals type i. With a ViewSubCh view only tsmiSubCh is checked, and a type that
            // is not listed leaves all seven unchecked.
            Type[] subTypes = new Type[]
            {
                typeof(ViewInterface),
                typeof(ViewMainCh),
                typeof(ViewSubCh),
                typeof(ViewExtCh),
                typeof(ViewDataNo),
                typeof(ViewInterval),
                typeof(ViewMeasData)
            };

            ToolStripMenuItem[] items = new ToolStripMenuItem[]
            {
                this.tsmiInterface,
                this.tsmiMainCh,
                this.tsmiSubCh,
                this.tsmiExtCh,
                this.tsmiDataNo,
                this.tsmiIntervalMeas,
                this.tsmiMeasData
            };

            for (int index = 0; index < items.Length; index++)
            {
                items[index].Checked = (subTypes[index] == view.GetType());
            }

            // Unlike the exact type match above, these is-tests also accept derived types, so any
            // view derived from ViewChBase enables Use and Format.
            this.tsmiUse.Enabled        = (view is ViewChBase);
            this.tsmiFormat.Enabled     = (view is ViewChBase);
            this.tsmiBoxType.Enabled    = (view is ViewMainCh);
            this.tsmiSensorS.Enabled    = (view is ViewMainCh);
            this.tsmiMajorType.Enabled  = (view is ViewMainCh);
            this.tsmiControl.Enabled    = (view is ViewInterval);
            this.tsmiStepShow.Enabled   = (view is ViewMeasData);
            this.tsmiStepChange.Enabled = (view is ViewMeasData);
            // Regrouping and recalculation also need the view's own IsMorikae and IsRecalc flags
            // to be true.
            this.tsmiMorikae.Enabled    = (view is ViewMeasData) && ((ViewMeasData)view).IsMorikae;
            this.tsmiRecalc.Enabled     = (view is ViewMeasData) && ((ViewMeasData)view).IsRecalc;
            this.tsmiFilter.Enabled     = (view is ViewMeasData);

            // The check mark shows the setting that tsmiAutoDispStep_Click toggles.
            this.tsmiAutoDispStep.Checked = Properties.Settings.Default.autoDispStep;
        }

        /// <summary>
        /// 測定器とI/F(&I)を選択
        /// </summary>
        private void tsmiInterface_Click(object sender, EventArgs e)
        {
            (this.m_activeSheet as MdiSheetSetting)?.toolInterface_Click(sender, e);
        }

        /// <summary>
        /// メインCh.(&M)を選択
        /// </summary>
        private void tsmiMainCh_Click(object sender, EventArgs e)
        {
            (this.m_activeSheet as MdiSheetSetting)?.tsmiMainCh_Click(sender, e);
        }

        /// <summary>
        /// サブCh.(&S)を選択
        /// </summary>
        private void tsmiSubCh_Click(object sender, EventArgs e)
        {
            (this.m_activeSheet as MdiSheetSetting)?.tsmiSubCh_Click(sender, e);
        }

        /// <summary>
        /// 拡張Ch.(&E)を選択
        /// </summary>
        private void tsmiExtCh_Click(object sender, EventArgs e)
        {
            (this.m_activeSheet as MdiSheetSetting)?.tsmiExtCh_Click(sender, e);
        }

        /// <summary>
        /// データNo.(&D)を選択
        /// </summary>
        private void tsmiDataNo_Click(object sender, EventArgs e)
        {
            (this.m_activeSheet as MdiSheetSetting)?.tsmiDataNo_Click(sender, e);
        }

        /// <summary>
        /// インターバル測定を選択
        /// </summary>
        private void tsmiIntervalMeas_Click(object sender, EventArgs e)
        {
            (this.m_activeSheet as MdiSheetSetting)?.tsmiIntervalMeas_Click(sender, e);
        }

        /// <summary>
        /// 測定データを選択
        /// </summary>
        private void tsmiMeasData_Click(object sender, EventArgs e)
        {
            (this.m_activeSheet as MdiSheetSetting)?.toolMeasData_Click(sender, e);
        }

        /// <summary>
        /// 設定シートメニューのうち、メニューアイテムが押された時に呼ばれる共通のメソッド
        /// </summary>
        private void SheetSettingMenuItem_Click(object sender, EventArgs e)
        {
            // Without a setting sheet nothing happens. Views that are not ViewGridBase ignore the
            // click, and the original sender is passed on so the view sees which item was chosen.
            if (!(m_activeSheet is MdiSheetSetting sheet))
            {
                return;
            }

            (sheet.ActiveView as ViewGridBase)?.ToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// 最終ステップ表示
        /// </summary>
        private void tsmiStepShow_Click(object sender, EventArgs e)
        {
            // Same guard pattern as the handlers around it: the command reaches only a
            // ViewMeasData view of the active setting sheet.
            if (!(m_activeSheet is MdiSheetSetting sheet))
            {
                return;
            }

            (sheet.ActiveView as ViewMeasData)?.butStep_Click(sender, e);
        }

        /// <summary>
        /// ステップの変更
        /// </summary>
        private void tsmiStepChange_Click(object sender, EventArgs e)
        {
            if (!(m_activeSheet is MdiSheetSetting sheet))
            {
                return;
            }

            (sheet.ActiveView as ViewMeasData)?.tsmiStepChange_Click(sender, e);
        }

        /// <summary>
        /// 盛り替え
        /// </summary>
        private void tsmiMorikae_Click(object sender, EventArgs e)
        {
            if (!(m_activeSheet is MdiSheetSetting sheet))
            {
                return;
            }

            (sheet.ActiveView as ViewMeasData)?.tsmiMorikae_Click(sender, e);
        }

        /// <summary>
        /// 再計算
        /// </summary>
        private void tsmiRecalc_Click(object sender, EventArgs e)
        {
            if (!(m_activeSheet is MdiSheetSetting sheet))
            {
                return;
            }

            (sheet.ActiveView as ViewMeasData)?.tsmiRecalc_Click(sender, e);
        }

        /// <summary>
        /// フィルター...
        /// </summary>
        private void tsmiFilter_Click(object sender, EventArgs e)
        {
            if (!(m_activeSheet is MdiSheetSetting sheet))
            {
                return;
            }

            (sheet.ActiveView as ViewMeasData)?.butFilter_Click(sender, e);
        }
        /// <summary>
        /// Only the in-memory setting changes; FormMain_FormClosed persists it, and the check mark
        /// is refreshed the next time the sheet menu opens.
        /// </summary>
        private void tsmiAutoDispStep_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.autoDispStep = !Properties.Settings.Default.autoDispStep;
        }


        /// <summary>
        /// 計測パネルメニューのサブメニューを開く前に呼ばれる
        /// </summary>
        private void toolPanelMeas_DropDownOpening(object sender, EventArgs e)
        {
            // Showing the panel needs an active setting sheet, while the three dialog items need
            // the panel to be visible.
            this.tsmiShowPanelMeas.Enabled  = (this.m_activeSheet != null) && (this.m_activeSheet is MdiSheetSetting);
            this.tsmiAutoMeasure.Enabled    = !this.m_panelMeas.IsHidden;
            this.tsmiInitMeasure.Enabled    = !this.m_panelMeas.IsHidden;
            this.tsmiMonitorSet.Enabled     = !this.m_panelMeas.IsHidden;
        }

        /// <summary>
        /// 計測パネル表示を選択
        /// </summary>
        private void tsmiShowPanelMeas_Click(object sender, EventArgs e)
        {
            // Acts as a toggle. Showing the panel needs the user's confirmation and a successful
            // overwrite save of the active sheet; Cancel or a failed save leaves it hidden.
            if (this.m_panelMeas.IsHidden)
            {
                // m_activeSheet is non-null here because the item is enabled only while a setting
                // sheet is active.
                string name = this.m_activeSheet.Text;

                var result = MessageBox.Show(string.Format(Properties.Resources.FmtShowPanelMeas, name), this.tsmiShowPanelMeas.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                if (result != DialogResult.OK)
                {
                    return;
                }

                // Commits any edit in progress before the sheet is saved.
                this.ActiveControl = null;

                // 設定シートが上書き保存出来なかったら表示しない
                var activeSheet = this.m_activeSheet as MdiSheetSetting;

                if (activeSheet.SaveOver() == false)
                {
                    return;
                }

                // The panel is bound to the saved sheet's document, and the alarm list gets a
                // reference to the panel.
                this.m_panelMeas.Show(this.dockPanel, activeSheet.Document);
                this.m_panelAlarmList.SetMeasurePanel(this.m_panelMeas);
            }
            else
            {
                this.m_panelMeas.Hide();
            }
        }

        /// <summary>
        /// 計測パネルの表示状態が変化した
        /// </summary>
        private void PanelMeas_DockStateChanged(object sender, EventArgs e)
        {
            // The alarm list is given the panel again on every dock state change, not only when
            // the panel is first shown.
            this.tsmiShowPanelMeas.Checked = !this.m_panelMeas.IsHidden;
            this.m_panelAlarmList.SetMeasurePanel(this.m_panelMeas);
        }

        /// <summary>
        /// 計測パネルの表示状態をシートに通知する
        /// </summary>
        private void PanelMeas_ShowChanged(object sender, EventArgs e)
        {
            // Every sheet is told whether the panel is visible and which document it shows, so
            // each sheet can compare that document with its own.
            bool isHidden = this.m_panelMeas.IsHidden;
            DocumentSetting doc = this.m_panelMeas.Document;

            foreach (Form form in this.m_listSheet)
            {
                ((IDocument)form).OnShowMeasurePanel(!isHidden, doc);
            }
        }

        /// <summary>
        /// 計測パネルに計測開始が通知された
        /// </summary>
        private void PanelMeas_MeasureDataUpdate(object sender, MeasureEventArgs e)
        {
            // Every open sheet receives the measurement, and only then is the alarm grid redrawn.
            foreach (Form form in this.m_listSheet)
            {
                ((IDocument)form).MeasureUpdate(e);
            }

            this.m_panelAlarmList.InvalidateGrid();
        }

        /// <summary>
        /// モニター画面に受信データが通知された
        /// </summary>
        private void PanelMeas_MonitorDataUpdate(object sender, MeasureEventArgs e)
        {
            // Monitor data only redraws the alarm grid; the sheets are not notified.
            this.m_panelAlarmList.InvalidateGrid();
        }

        /// <summary>
        /// 自動測定...
        /// </summary>
        private void tsmiAutoMeasure_Click(object sender, EventArgs e)
        {
            // The dialogs are owned by the measurement panel; this form only forwards the menu
            // command.
            m_panelMeas.ShowDlgAutoMeasure();
        }

        /// <summary>
        /// イニシャル...
        /// </summary>
        private void tsmiInitMeasure_Click(object sender, EventArgs e)
        {
            this.m_panelMeas.ShowDlgInitMeasure();
        }

        /// <summary>
        /// モニター設定...
        /// </summary>
        private void tsmiMonitorSet_Click(object sender, EventArgs e)
        {
            this.m_panelMeas.ShowDlgMonitorSetting();
        }

        /// <summary>
        /// アラーム設定...
        /// </summary>
        private void tsmiAlarmSet_Click(object sender, EventArgs e)
        {
            this.m_panelMeas.ShowDlgAlarmSetting();
        }

        /// <summary>
        /// アラーム一覧(&A)を選択
        /// </summary>
        private void tsmiAlarmList_Click(object sender, EventArgs e)
        {
            // Acts as a toggle; the check mark is updated by PanelAlarmList_DockStateChanged, not
            // here.
            if (this.m_panelAlarmList.IsHidden)
            {
                this.m_panelAlarmList.Show(this.dockPanel);
            }
            else
            {
                this.m_panelAlarmList.Hide();
            }
        }

        /// <summary>
        /// 表示されている（ドッキングしているか、オートハイドされているか）場合にtrue
        /// </summary>
        private void PanelAlarmList_DockStateChanged(object sender, EventArgs e)
        {
            // The alarm list's visibility is also forwarded to the measurement panel so its own
            // menu check mark matches.
            this.tsmiAlarmList.Checked = !this.m_panelAlarmList.IsHidden;
            this.m_panelMeas.MenuChecked_AlarmList(this.tsmiAlarmList.Checked);
        }

        /// <summary>
        /// 測定器スイッチ...(&S)を選択
        /// </summary>
        private void tsmiMeterSwitch_Click(object sender, EventArgs e)
        {
            m_panelMeas.ShowDlgMeterSwitch();
        }

        /// <summary>
        /// 関数一覧(&F)を選択
        /// </summary>
        private void tsmiPanelFunc_Click(object sender, EventArgs e)
        {
            // Toggles the function list; PanelFunc_DockStateChanged updates the check mark.
            if (this.m_panelFunc.IsHidden)
            {
                this.m_panelFunc.Show(this.dockPanel);
            }
            else
            {
                this.m_panelFunc.Hide();
            }
        }

        /// <summary>
        /// 表示されている（ドッキングしているか、オートハイドされているか）場合にtrue
        /// </summary>
        private void PanelFunc_DockStateChanged(object sender, EventArgs e)
        {
            // Checked while the panel is docked, floating or auto-hidden, and cleared only when it
            // is hidden.
            this.tsmiPanelFunc.Checked = !this.m_panelFunc.IsHidden;
        }


        /// <summary>
        /// チャンネル一覧(&U)を選択
        /// </summary>
        private void tsmiPanelUseCh_Click(object sender, EventArgs e)
        {
            // Toggles the channel list; its DockStateChanged handler keeps the check mark in step.
            if (this.m_panelUseCh.IsHidden)
            {
                this.m_panelUseCh.Show(this.dockPanel);
            }
            else
            {
                this.m_panelUseCh.Hide();
            }
        }

        /// <summary>
        /// Mirrors the channel list's visibility in its menu check mark.
        /// </summary>
        private void PanelUseCh_DockStateChanged(object sender, EventArgs e)
        {
            this.tsmiPanelUseCh.Checked = !this.m_panelUseCh.IsHidden;
        }

        /// <summary>
        /// エラーログ(&E)を選択
        /// </summary>
        private void tsmiPanelErrorLog_Click(object sender, EventArgs e)
        {
            // Toggles the error log, which SetErrorLog also shows automatically when a message
            // arrives.
            if (this.m_panelErrorLog.IsHidden)
            {
                this.m_panelErrorLog.Show(this.dockPanel);
            }
            else
            {
                this.m_panelErrorLog.Hide();
            }
        }

        /// <summary>
        /// Mirrors the error log's visibility in its menu check mark.
        /// </summary>
        private void PanelErrorLog_DockStateChanged(object sender, EventArgs e)
        {
            this.tsmiPanelErrorLog.Checked = !this.m_panelErrorLog.IsHidden;
        }

        /// <summary>
        /// バージョン情報...
        /// </summary>
        private void tsmiVersion_Click(object sender, EventArgs e)
        {
            using DlgAbout dlg = new DlgAbout();
            // Shown modally; the using declaration disposes the dialog when the method returns.
            dlg.ShowDialog();
        }
    }
}
