namespace IxlaZo
{
    partial class FormMain
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private static readonly string DockLayoutFile = ZalviVo.Function.PathAppData + @"\LayoutDockpanel.xml";

        private ZalviVo.ToolStripEx toolStrip;
        private System.Windows.Forms.ToolStripDropDownButton toolFile;
        private System.Windows.Forms.ToolStripMenuItem tsmiNewSheetSetting;
        private System.Windows.Forms.ToolStripMenuItem tsmiOpen;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem tsmiSaveOver;
        private System.Windows.Forms.ToolStripMenuItem tsmiSaveAs;
        private System.Windows.Forms.ToolStripDropDownButton toolEdit;
        private System.Windows.Forms.ToolStripMenuItem tsmiUndo;
        private System.Windows.Forms.ToolStripMenuItem tsmiRedo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownCopy;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        protected System.Windows.Forms.ToolStripMenuItem tsmiCut;
        protected System.Windows.Forms.ToolStripMenuItem tsmiCopy;
        protected System.Windows.Forms.ToolStripMenuItem tsmiPaste;
        protected System.Windows.Forms.ToolStripMenuItem tsmiDelete;
        private System.Windows.Forms.ToolStripDropDownButton toolSheetSetting;
        private System.Windows.Forms.ToolStripMenuItem tsmiInterface;
        private System.Windows.Forms.ToolStripMenuItem tsmiChannel;
        private System.Windows.Forms.ToolStripMenuItem tsmiMainCh;
        private System.Windows.Forms.ToolStripMenuItem tsmiSubCh;
        private System.Windows.Forms.ToolStripMenuItem tsmiExtCh;
        private System.Windows.Forms.ToolStripMenuItem tsmiDataNo;
        private System.Windows.Forms.ToolStripMenuItem tsmiAutoMeas;
        private System.Windows.Forms.ToolStripMenuItem tsmiIntervalMeas;
        private System.Windows.Forms.ToolStripMenuItem tsmiMeasData;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem tsmiUse;
        private System.Windows.Forms.ToolStripMenuItem tsmiOn;
        private System.Windows.Forms.ToolStripMenuItem tsmiOff;
        private System.Windows.Forms.ToolStripMenuItem tsmiFormat;
        private System.Windows.Forms.ToolStripMenuItem tsmiBoxType;
        private System.Windows.Forms.ToolStripMenuItem tsmiSensorS;
        private System.Windows.Forms.ToolStripMenuItem tsmiMajorType;
        private System.Windows.Forms.ToolStripMenuItem tsmiControl;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem tsmiStepShow;
        private System.Windows.Forms.ToolStripMenuItem tsmiStepChange;
        private System.Windows.Forms.ToolStripMenuItem tsmiMorikae;
        private System.Windows.Forms.ToolStripMenuItem tsmiRecalc;
        private System.Windows.Forms.ToolStripMenuItem tsmiFilter;
        private System.Windows.Forms.ToolStripDropDownButton toolPanelMeas;
        private System.Windows.Forms.ToolStripMenuItem tsmiShowPanelMeas;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmiAutoMeasure;
        private System.Windows.Forms.ToolStripMenuItem tsmiInitMeasure;
        private System.Windows.Forms.ToolStripMenuItem tsmiMonitorSet;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tsmiAlarmSet;
        public System.Windows.Forms.ToolStripMenuItem tsmiAlarmList;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem tsmiMeterSwitch;
        private System.Windows.Forms.ToolStripDropDownButton toolHelp;
        private System.Windows.Forms.ToolStripMenuItem tsmiPanelFunc;
        private System.Windows.Forms.ToolStripMenuItem tsmiPanelUseCh;
        private System.Windows.Forms.ToolStripMenuItem tsmiPanelErrorLog;
        private System.Windows.Forms.ToolStripMenuItem tsmiVersion;
        private System.Windows.Forms.StatusStrip statusStrip;
        private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;
        private System.Windows.Forms.ToolStripMenuItem tsmiAutoDispStep;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.toolStrip = new ZalviVo.ToolStripEx();
            this.toolFile = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiNewSheetSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSaveOver = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolEdit = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiDownCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiCut = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolSheetSetting = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiInterface = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiChannel = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMainCh = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSubCh = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExtCh = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDataNo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAutoMeas = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiIntervalMeas = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMeasData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiUse = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOn = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOff = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFormat = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBoxType = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSensorS = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMajorType = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiControl = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiStepShow = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiStepChange = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMorikae = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRecalc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolPanelMeas = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiShowPanelMeas = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiAutoMeasure = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiInitMeasure = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMonitorSet = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiAlarmSet = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAlarmList = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiMeterSwitch = new System.Windows.Forms.ToolStripMenuItem();
            this.toolHelp = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiPanelFunc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPanelUseCh = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPanelErrorLog = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiVersion = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiAutoDispStep = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Font = new System.Drawing.Font("Yu Gothic UI", 12F);
            this.toolStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolFile,
            this.toolEdit,
            this.toolSheetSetting,
            this.toolPanelMeas,
            this.toolHelp});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.ShowItemToolTips = false;
            this.toolStrip.Size = new System.Drawing.Size(1682, 41);
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "toolStrip1";
            // 
            // toolFile
            // 
            this.toolFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiNewSheetSetting,
            this.tsmiOpen,
            this.toolStripSeparator6,
            this.tsmiSaveOver,
            this.tsmiSaveAs});
            this.toolFile.Image = ((System.Drawing.Image)(resources.GetObject("toolFile.Image")));
            this.toolFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolFile.Name = "toolFile";
            this.toolFile.Size = new System.Drawing.Size(100, 36);
            this.toolFile.Text = "ファイル";
            this.toolFile.DropDownOpening += new System.EventHandler(this.toolFile_DropDownOpening);
            // 
            // tsmiNewSheetSetting
            // 
            this.tsmiNewSheetSetting.Name = "tsmiNewSheetSetting";
            this.tsmiNewSheetSetting.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.tsmiNewSheetSetting.Size = new System.Drawing.Size(402, 40);
            this.tsmiNewSheetSetting.Text = "設定シートの作成(&N)";
            this.tsmiNewSheetSetting.Click += new System.EventHandler(this.tsmiNewSheetSetting_Click);
            // 
            // tsmiOpen
            // 
            this.tsmiOpen.Name = "tsmiOpen";
            this.tsmiOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.tsmiOpen.Size = new System.Drawing.Size(402, 40);
            this.tsmiOpen.Text = "開く(&O)...";
            this.tsmiOpen.Click += new System.EventHandler(this.tsmiOpen_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(399, 6);
            // 
            // tsmiSaveOver
            // 
            this.tsmiSaveOver.Name = "tsmiSaveOver";
            this.tsmiSaveOver.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.tsmiSaveOver.Size = new System.Drawing.Size(402, 40);
            this.tsmiSaveOver.Text = "上書き保存(&S)";
            this.tsmiSaveOver.Click += new System.EventHandler(this.tsmiSaveOver_Click);
            // 
            // tsmiSaveAs
            // 
            this.tsmiSaveAs.Name = "tsmiSaveAs";
            this.tsmiSaveAs.Size = new System.Drawing.Size(402, 40);
            this.tsmiSaveAs.Text = "名前を付けて保存(&A)...";
            this.tsmiSaveAs.Click += new System.EventHandler(this.tsmiSaveAs_Click);
            // 
            // toolEdit
            // 
            this.toolEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiUndo,
            this.tsmiRedo,
            this.toolStripSeparator5,
            this.tsmiDownCopy,
            this.toolStripSeparator4,
            this.tsmiCut,
            this.tsmiCopy,
            this.tsmiPaste,
            this.tsmiDelete});
            this.toolEdit.Image = ((System.Drawing.Image)(resources.GetObject("toolEdit.Image")));
            this.toolEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolEdit.Name = "toolEdit";
            this.toolEdit.Size = new System.Drawing.Size(80, 36);
            this.toolEdit.Text = "編集";
            this.toolEdit.DropDownOpening += new System.EventHandler(this.toolEdit_DropDownOpening);
            // 
            // tsmiUndo
            // 
            this.tsmiUndo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmiUndo.Name = "tsmiUndo";
            this.tsmiUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control)));
            this.tsmiUndo.Size = new System.Drawing.Size(316, 40);
            this.tsmiUndo.Text = "元に戻す(&U)";
            this.tsmiUndo.Click += new System.EventHandler(this.tsmiUndo_Click);
            // 
            // tsmiRedo
            // 
            this.tsmiRedo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmiRedo.Name = "tsmiRedo";
            this.tsmiRedo.ShortcutKeyDisplayString = "";
            this.tsmiRedo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
            this.tsmiRedo.Size = new System.Drawing.Size(316, 40);
            this.tsmiRedo.Text = "やり直し(&R)";
            this.tsmiRedo.Click += new System.EventHandler(this.tsmiRedo_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(313, 6);
            // 
            // tsmiDownCopy
            // 
            this.tsmiDownCopy.Name = "tsmiDownCopy";
            this.tsmiDownCopy.Size = new System.Drawing.Size(316, 40);
            this.tsmiDownCopy.Text = "下方へコピー";
            this.tsmiDownCopy.Click += new System.EventHandler(this.tsmiDownCopy_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(313, 6);
            // 
            // tsmiCut
            // 
            this.tsmiCut.Name = "tsmiCut";
            this.tsmiCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.tsmiCut.Size = new System.Drawing.Size(316, 40);
            this.tsmiCut.Text = "切り取り(&T)";
            this.tsmiCut.Click += new System.EventHandler(this.tsmiCut_Click);
            // 
            // tsmiCopy
            // 
            this.tsmiCopy.Name = "tsmiCopy";
            this.tsmiCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.tsmiCopy.Size = new System.Drawing.Size(316, 40);
            this.tsmiCopy.Text = "コピー(&C)";
            this.tsmiCopy.Click += new System.EventHandler(this.tsmiCopy_Click);
            // 
            // tsmiPaste
            // 
            this.tsmiPaste.Name = "tsmiPaste";
            this.tsmiPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.tsmiPaste.Size = new System.Drawing.Size(316, 40);
            this.tsmiPaste.Text = "貼り付け(&P)";
            this.tsmiPaste.Click += new System.EventHandler(this.tsmiPaste_Click);
            // 
            // tsmiDelete
            // 
            this.tsmiDelete.Name = "tsmiDelete";
            this.tsmiDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.tsmiDelete.Size = new System.Drawing.Size(316, 40);
            this.tsmiDelete.Text = "削除(&D)";
            this.tsmiDelete.Click += new System.EventHandler(this.tsmiDelete_Click);
            // 
            // toolSheetSetting
            // 
            this.toolSheetSetting.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolSheetSetting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiInterface,
            this.tsmiChannel,
            this.tsmiAutoMeas,
            this.tsmiMeasData,
            this.toolStripSeparator7,
            this.tsmiUse,
            this.tsmiFormat,
            this.tsmiBoxType,
            this.tsmiSensorS,
            this.tsmiMajorType,
            this.tsmiControl,
            this.toolStripSeparator8,
            this.tsmiStepShow,
            this.tsmiStepChange,
            this.tsmiMorikae,
            this.tsmiRecalc,
            this.tsmiFilter,
            this.toolStripSeparator9,
            this.tsmiAutoDispStep});
            this.toolSheetSetting.Image = ((System.Drawing.Image)(resources.GetObject("toolSheetSetting.Image")));
            this.toolSheetSetting.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolSheetSetting.Name = "toolSheetSetting";
            this.toolSheetSetting.Size = new System.Drawing.Size(131, 36);
            this.toolSheetSetting.Text = "設定シート";
            this.toolSheetSetting.DropDownOpening += new System.EventHandler(this.toolSheetSetting_DropDownOpening);
            // 
            // tsmiInterface
            // 
            this.tsmiInterface.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmiInterface.Name = "tsmiInterface";
            this.tsmiInterface.Size = new System.Drawing.Size(346, 40);
            this.tsmiInterface.Text = "測定器&&I/F";
            this.tsmiInterface.Click += new System.EventHandler(this.tsmiInterface_Click);
            // 
            // tsmiChannel
            // 
            this.tsmiChannel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiMainCh,
            this.tsmiSubCh,
            this.tsmiExtCh,
            this.tsmiDataNo});
            this.tsmiChannel.Name = "tsmiChannel";
            this.tsmiChannel.Size = new System.Drawing.Size(346, 40);
            this.tsmiChannel.Text = "チャンネル";
            // 
            // tsmiMainCh
            // 
            this.tsmiMainCh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmiMainCh.Name = "tsmiMainCh";
            this.tsmiMainCh.Size = new System.Drawing.Size(207, 40);
            this.tsmiMainCh.Text = "メインCh.";
            this.tsmiMainCh.Click += new System.EventHandler(this.tsmiMainCh_Click);
            // 
            // tsmiSubCh
            // 
            this.tsmiSubCh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmiSubCh.Name = "tsmiSubCh";
            this.tsmiSubCh.Size = new System.Drawing.Size(207, 40);
            this.tsmiSubCh.Text = "サブCh.";
            this.tsmiSubCh.Click += new System.EventHandler(this.tsmiSubCh_Click);
            // 
            // tsmiExtCh
            // 
            this.tsmiExtCh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmiExtCh.Name = "tsmiExtCh";
            this.tsmiExtCh.Size = new System.Drawing.Size(207, 40);
            this.tsmiExtCh.Text = "拡張Ch.";
            this.tsmiExtCh.Click += new System.EventHandler(this.tsmiExtCh_Click);
            // 
            // tsmiDataNo
            // 
            this.tsmiDataNo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmiDataNo.Name = "tsmiDataNo";
            this.tsmiDataNo.Size = new System.Drawing.Size(207, 40);
            this.tsmiDataNo.Text = "データNo.";
            this.tsmiDataNo.Click += new System.EventHandler(this.tsmiDataNo_Click);
            // 
            // tsmiAutoMeas
            // 
            this.tsmiAutoMeas.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiIntervalMeas});
            this.tsmiAutoMeas.Name = "tsmiAutoMeas";
            this.tsmiAutoMeas.Size = new System.Drawing.Size(346, 40);
            this.tsmiAutoMeas.Text = "自動測定";
            // 
            // tsmiIntervalMeas
            // 
            this.tsmiIntervalMeas.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmiIntervalMeas.Name = "tsmiIntervalMeas";
            this.tsmiIntervalMeas.Size = new System.Drawing.Size(273, 40);
            this.tsmiIntervalMeas.Text = "インターバル測定";
            this.tsmiIntervalMeas.Click += new System.EventHandler(this.tsmiIntervalMeas_Click);
            // 
            // tsmiMeasData
            // 
            this.tsmiMeasData.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmiMeasData.Name = "tsmiMeasData";
            this.tsmiMeasData.Size = new System.Drawing.Size(346, 40);
            this.tsmiMeasData.Text = "測定データ";
            this.tsmiMeasData.Click += new System.EventHandler(this.tsmiMeasData_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(343, 6);
            // 
            // tsmiUse
            // 
            this.tsmiUse.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiOn,
            this.tsmiOff});
            this.tsmiUse.Name = "tsmiUse";
            this.tsmiUse.Size = new System.Drawing.Size(346, 40);
            this.tsmiUse.Text = "使用";
            // 
            // tsmiOn
            // 
            this.tsmiOn.Name = "tsmiOn";
            this.tsmiOn.Size = new System.Drawing.Size(151, 40);
            this.tsmiOn.Text = "On";
            this.tsmiOn.Click += new System.EventHandler(this.SheetSettingMenuItem_Click);
            // 
            // tsmiOff
            // 
            this.tsmiOff.Name = "tsmiOff";
            this.tsmiOff.Size = new System.Drawing.Size(151, 40);
            this.tsmiOff.Text = "Off";
            this.tsmiOff.Click += new System.EventHandler(this.SheetSettingMenuItem_Click);
            // 
            // tsmiFormat
            // 
            this.tsmiFormat.Name = "tsmiFormat";
            this.tsmiFormat.Size = new System.Drawing.Size(346, 40);
            this.tsmiFormat.Text = "フォーマット";
            // 
            // tsmiBoxType
            // 
            this.tsmiBoxType.Name = "tsmiBoxType";
            this.tsmiBoxType.Size = new System.Drawing.Size(346, 40);
            this.tsmiBoxType.Text = "スイッチボックス";
            // 
            // tsmiSensorS
            // 
            this.tsmiSensorS.Name = "tsmiSensorS";
            this.tsmiSensorS.Size = new System.Drawing.Size(346, 40);
            this.tsmiSensorS.Text = "センサー";
            // 
            // tsmiMajorType
            // 
            this.tsmiMajorType.Name = "tsmiMajorType";
            this.tsmiMajorType.Size = new System.Drawing.Size(346, 40);
            this.tsmiMajorType.Text = "メジャー";
            // 
            // tsmiControl
            // 
            this.tsmiControl.Name = "tsmiControl";
            this.tsmiControl.Size = new System.Drawing.Size(346, 40);
            this.tsmiControl.Text = "コントロール";
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(343, 6);
            // 
            // tsmiStepShow
            // 
            this.tsmiStepShow.Name = "tsmiStepShow";
            this.tsmiStepShow.Size = new System.Drawing.Size(346, 40);
            this.tsmiStepShow.Text = "最終ステップ表示";
            this.tsmiStepShow.Click += new System.EventHandler(this.tsmiStepShow_Click);
            // 
            // tsmiStepChange
            // 
            this.tsmiStepChange.Name = "tsmiStepChange";
            this.tsmiStepChange.Size = new System.Drawing.Size(346, 40);
            this.tsmiStepChange.Text = "ステップの変更...";
            this.tsmiStepChange.Click += new System.EventHandler(this.tsmiStepChange_Click);
            // 
            // tsmiMorikae
            // 
            this.tsmiMorikae.Name = "tsmiMorikae";
            this.tsmiMorikae.Size = new System.Drawing.Size(346, 40);
            this.tsmiMorikae.Text = "盛替え...";
            this.tsmiMorikae.Click += new System.EventHandler(this.tsmiMorikae_Click);
            // 
            // tsmiRecalc
            // 
            this.tsmiRecalc.Name = "tsmiRecalc";
            this.tsmiRecalc.Size = new System.Drawing.Size(346, 40);
            this.tsmiRecalc.Text = "再計算";
            this.tsmiRecalc.Click += new System.EventHandler(this.tsmiRecalc_Click);
            // 
            // tsmiFilter
            // 
            this.tsmiFilter.Name = "tsmiFilter";
            this.tsmiFilter.Size = new System.Drawing.Size(346, 40);
            this.tsmiFilter.Text = "フィルター...";
            this.tsmiFilter.Click += new System.EventHandler(this.tsmiFilter_Click);
            // 
            // toolPanelMeas
            // 
            this.toolPanelMeas.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolPanelMeas.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiShowPanelMeas,
            this.toolStripSeparator1,
            this.tsmiAutoMeasure,
            this.tsmiInitMeasure,
            this.tsmiMonitorSet,
            this.toolStripSeparator2,
            this.tsmiAlarmSet,
            this.tsmiAlarmList,
            this.toolStripSeparator3,
            this.tsmiMeterSwitch});
            this.toolPanelMeas.Image = ((System.Drawing.Image)(resources.GetObject("toolPanelMeas.Image")));
            this.toolPanelMeas.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolPanelMeas.Name = "toolPanelMeas";
            this.toolPanelMeas.Size = new System.Drawing.Size(139, 36);
            this.toolPanelMeas.Text = "計測パネル";
            this.toolPanelMeas.DropDownOpening += new System.EventHandler(this.toolPanelMeas_DropDownOpening);
            // 
            // tsmiShowPanelMeas
            // 
            this.tsmiShowPanelMeas.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmiShowPanelMeas.Name = "tsmiShowPanelMeas";
            this.tsmiShowPanelMeas.Size = new System.Drawing.Size(288, 40);
            this.tsmiShowPanelMeas.Text = "計測パネル表示...";
            this.tsmiShowPanelMeas.Click += new System.EventHandler(this.tsmiShowPanelMeas_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(285, 6);
            // 
            // tsmiAutoMeasure
            // 
            this.tsmiAutoMeasure.Name = "tsmiAutoMeasure";
            this.tsmiAutoMeasure.Size = new System.Drawing.Size(288, 40);
            this.tsmiAutoMeasure.Text = "自動測定...";
            this.tsmiAutoMeasure.Click += new System.EventHandler(this.tsmiAutoMeasure_Click);
            // 
            // tsmiInitMeasure
            // 
            this.tsmiInitMeasure.Name = "tsmiInitMeasure";
            this.tsmiInitMeasure.Size = new System.Drawing.Size(288, 40);
            this.tsmiInitMeasure.Text = "イニシャル...";
            this.tsmiInitMeasure.Click += new System.EventHandler(this.tsmiInitMeasure_Click);
            // 
            // tsmiMonitorSet
            // 
            this.tsmiMonitorSet.Name = "tsmiMonitorSet";
            this.tsmiMonitorSet.Size = new System.Drawing.Size(288, 40);
            this.tsmiMonitorSet.Text = "モニター設定...";
            this.tsmiMonitorSet.Click += new System.EventHandler(this.tsmiMonitorSet_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(285, 6);
            // 
            // tsmiAlarmSet
            // 
            this.tsmiAlarmSet.Name = "tsmiAlarmSet";
            this.tsmiAlarmSet.Size = new System.Drawing.Size(288, 40);
            this.tsmiAlarmSet.Text = "アラーム設定...";
            this.tsmiAlarmSet.Click += new System.EventHandler(this.tsmiAlarmSet_Click);
            // 
            // tsmiAlarmList
            // 
            this.tsmiAlarmList.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmiAlarmList.Name = "tsmiAlarmList";
            this.tsmiAlarmList.Size = new System.Drawing.Size(288, 40);
            this.tsmiAlarmList.Text = "アラーム一覧";
            this.tsmiAlarmList.Click += new System.EventHandler(this.tsmiAlarmList_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(285, 6);
            // 
            // tsmiMeterSwitch
            // 
            this.tsmiMeterSwitch.Name = "tsmiMeterSwitch";
            this.tsmiMeterSwitch.Size = new System.Drawing.Size(288, 40);
            this.tsmiMeterSwitch.Text = "測定器スイッチ...";
            this.tsmiMeterSwitch.Click += new System.EventHandler(this.tsmiMeterSwitch_Click);
            // 
            // toolHelp
            // 
            this.toolHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiPanelFunc,
            this.tsmiPanelUseCh,
            this.tsmiPanelErrorLog,
            this.tsmiVersion});
            this.toolHelp.Image = ((System.Drawing.Image)(resources.GetObject("toolHelp.Image")));
            this.toolHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolHelp.Name = "toolHelp";
            this.toolHelp.Size = new System.Drawing.Size(90, 36);
            this.toolHelp.Text = "ヘルプ";
            // 
            // tsmiPanelFunc
            // 
            this.tsmiPanelFunc.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmiPanelFunc.Name = "tsmiPanelFunc";
            this.tsmiPanelFunc.Size = new System.Drawing.Size(267, 40);
            this.tsmiPanelFunc.Text = "関数一覧";
            this.tsmiPanelFunc.Click += new System.EventHandler(this.tsmiPanelFunc_Click);
            // 
            // tsmiPanelUseCh
            // 
            this.tsmiPanelUseCh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmiPanelUseCh.Name = "tsmiPanelUseCh";
            this.tsmiPanelUseCh.Size = new System.Drawing.Size(267, 40);
            this.tsmiPanelUseCh.Text = "チャンネル一覧";
            this.tsmiPanelUseCh.Click += new System.EventHandler(this.tsmiPanelUseCh_Click);
            // 
            // tsmiPanelErrorLog
            // 
            this.tsmiPanelErrorLog.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmiPanelErrorLog.Name = "tsmiPanelErrorLog";
            this.tsmiPanelErrorLog.Size = new System.Drawing.Size(267, 40);
            this.tsmiPanelErrorLog.Text = "エラーログ";
            this.tsmiPanelErrorLog.Click += new System.EventHandler(this.tsmiPanelErrorLog_Click);
            // 
            // tsmiVersion
            // 
            this.tsmiVersion.Name = "tsmiVersion";
            this.tsmiVersion.Size = new System.Drawing.Size(267, 40);
            this.tsmiVersion.Text = "バージョン情報...";
            this.tsmiVersion.Click += new System.EventHandler(this.tsmiVersion_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.statusStrip.Location = new System.Drawing.Point(0, 1033);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(1682, 22);
            this.statusStrip.TabIndex = 1;
            this.statusStrip.Text = "statusStrip1";
            // 
            // dockPanel
            // 
            this.dockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingMdi;
            this.dockPanel.Location = new System.Drawing.Point(0, 41);
            this.dockPanel.Margin = new System.Windows.Forms.Padding(2);
            this.dockPanel.Name = "dockPanel";
            this.dockPanel.ShowAutoHideContentOnHover = false;
            this.dockPanel.Size = new System.Drawing.Size(1682, 992);
            this.dockPanel.TabIndex = 2;
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(343, 6);
            // 
            // tsmiAutoDispStep
            // 
            this.tsmiAutoDispStep.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmiAutoDispStep.Name = "tsmiAutoDispStep";
            this.tsmiAutoDispStep.Size = new System.Drawing.Size(346, 40);
            this.tsmiAutoDispStep.Text = "測定時のステップを表示";
            this.tsmiAutoDispStep.Click += new System.EventHandler(this.tsmiAutoDispStep_Click);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1682, 1055);
            this.Controls.Add(this.dockPanel);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStrip);
            this.IsMdiContainer = true;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "FormMain";
            this.Text = "FormMain";
            this.Activated += new System.EventHandler(this.FormMain_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
