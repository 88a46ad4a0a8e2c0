using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZalviVo;

namespace IxlaZo
{
	/// <summary>インターバルチャネルを表示する</summary>
	public partial class ViewInterval
	{
		/// <summary>リソース</summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenuStrip menuAdd;
		private System.Windows.Forms.ToolStripMenuItem tsmiControl;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.menuAdd = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmiControl = new System.Windows.Forms.ToolStripMenuItem();
			this.menuAdd.SuspendLayout();
			this.SuspendLayout();
			// 
			// cntxtMenu
			// 
			this.menuAdd.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.menuAdd.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.tsmiControl });
			this.menuAdd.Name = "cntxtMenu";
			this.menuAdd.Size = new System.Drawing.Size(163, 36);
			// 
			// tsmiControl
			// 
			this.tsmiControl.Name = "tsmiControl";
			this.tsmiControl.Size = new System.Drawing.Size(162, 32);
			this.tsmiControl.Text = "コントロール";
			// 
			// ViewInterval
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "ViewInterval";
			this.Size = new System.Drawing.Size(677, 476);
			this.Load += new System.EventHandler(this.ViewInterval_Load);
			this.menuAdd.ResumeLayout(false);
			this.ResumeLayout(false);

		}

	}
}
