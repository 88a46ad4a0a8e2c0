/*
 * A dockable, read-only text panel that accumulates error messages. SetMessage appends the text
 * exactly as given, so callers must add their own line breaks. Closing only hides the panel, so
 * the log is kept.
 */
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace IxlaZo
{
    /// <summary>
    /// エラーログのパネル
    /// </summary>
    public class PanelErrorLog : DockContent
    {
        private readonly TextBox txtLog;

        public PanelErrorLog()
        {
            Text = "エラーログ";
            HideOnClose = true;
            DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom;
            ShowHint = DockState.DockBottom;
            txtLog = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, WordWrap = false };
            Controls.Add(txtLog);
        }

        /// <summary>メッセージを追加する</summary>
        public void SetMessage(string text)
        {
            txtLog.AppendText(text);
        }
    }
}
