using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IxlaZo
{
    partial class MdiSheetSetting
    {
        private System.ComponentModel.IContainer components = null;

        private ToolStrip toolStrip;
        private ToolStripButton toolInterface;
        private ToolStripDropDownButton toolChannel;
        private ToolStripMenuItem tsmiMainCh;
        private ToolStripMenuItem tsmiSubCh;
        private ToolStripMenuItem tsmiExtCh;
        private ToolStripMenuItem tsmiDataNo;
        private ToolStripDropDownButton toolAutoMeas;
        private ToolStripMenuItem tsmiIntervalMeas;
        private ToolStripButton toolMeasData;
        private Panel panel;

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MdiSheetSetting));
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolInterface = new System.Windows.Forms.ToolStripButton();
            this.toolChannel = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiMainCh = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSubCh = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExtCh = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDataNo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolAutoMeas = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiIntervalMeas = new System.Windows.Forms.ToolStripMenuItem();
            this.toolMeasData = new System.Windows.Forms.ToolStripButton();
            this.panel = new System.Windows.Forms.Panel();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Font = new System.Drawing.Font("Yu Gothic UI", 12F);
            this.toolStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolInterface,
            this.toolChannel,
            this.toolAutoMeas,
            this.toolMeasData});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.ShowItemToolTips = false;
            this.toolStrip.Size = new System.Drawing.Size(686, 41);
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "toolStrip1";
            // 
            // toolInterface
            // 
            this.toolInterface.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolInterface.Image = ((System.Drawing.Image)(resources.GetObject("toolInterface.Image")));
            this.toolInterface.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolInterface.Name = "toolInterface";
            this.toolInterface.Size = new System.Drawing.Size(136, 36);
            this.toolInterface.Text = "測定器&&I/F";
            this.toolInterface.Click += new System.EventHandler(this.toolInterface_Click);
            // 
            // toolChannel
            // 
            this.toolChannel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolChannel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiMainCh,
            this.tsmiSubCh,
            this.tsmiExtCh,
            this.tsmiDataNo});
            this.toolChannel.Image = ((System.Drawing.Image)(resources.GetObject("toolChannel.Image")));
            this.toolChannel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolChannel.Name = "toolChannel";
            this.toolChannel.Size = new System.Drawing.Size(124, 36);
            this.toolChannel.Text = "チャンネル";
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
            // toolAutoMeas
            // 
            this.toolAutoMeas.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolAutoMeas.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiIntervalMeas});
            this.toolAutoMeas.Image = ((System.Drawing.Image)(resources.GetObject("toolAutoMeas.Image")));
            this.toolAutoMeas.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolAutoMeas.Name = "toolAutoMeas";
            this.toolAutoMeas.Size = new System.Drawing.Size(128, 36);
            this.toolAutoMeas.Text = "自動測定";
            // 
            // tsmiIntervalMeas
            // 
            this.tsmiIntervalMeas.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmiIntervalMeas.Name = "tsmiIntervalMeas";
            this.tsmiIntervalMeas.Size = new System.Drawing.Size(273, 40);
            this.tsmiIntervalMeas.Text = "インターバル測定";
            this.tsmiIntervalMeas.Click += new System.EventHandler(this.tsmiIntervalMeas_Click);
            // 
            // toolMeasData
            // 
            this.toolMeasData.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolMeasData.Image = ((System.Drawing.Image)(resources.GetObject("toolMeasData.Image")));
            this.toolMeasData.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolMeasData.Name = "toolMeasData";
            this.toolMeasData.Size = new System.Drawing.Size(118, 36);
            this.toolMeasData.Text = "測定データ";
            this.toolMeasData.Click += new System.EventHandler(this.toolMeasData_Click);
            // 
            // panel
            // 
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 41);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(686, 486);
            this.panel.TabIndex = 2;
            // 
            // MdiSheetSetting
            // 
            this.ClientSize = new System.Drawing.Size(686, 527);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.toolStrip);
            this.Name = "MdiSheetSetting";
            this.Text = "設定シート";
            this.Activated += new System.EventHandler(this.MdiSheetSetting_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MdiSheetSetting_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MdiSheetSetting_FormClosed);
            this.Load += new System.EventHandler(this.MdiSheetSetting_Load);
            this.Enter += new System.EventHandler(this.MdiSheetSetting_Enter);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
