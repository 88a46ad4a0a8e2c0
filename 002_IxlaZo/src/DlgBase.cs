using System.Drawing;
using System.Windows.Forms;

namespace IxlaZo
{
    /// <summary>
    /// 設定ダイアログの共通部分: 上から並べる入力欄と OK / キャンセル
    /// </summary>
    public class DlgBase : Form
    {
        /// <summary>入力欄を上から並べる領域</summary>
        protected FlowLayoutPanel Body;

        public DlgBase()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(8);

            Body = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Dock = DockStyle.Fill, WrapContents = false };
            FlowLayoutPanel buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Bottom };
            Button butCancel = new Button { Text = "キャンセル", DialogResult = DialogResult.Cancel };
            Button butOK = new Button { Text = "OK" };
            butOK.Click += (sender, e) => { if (OnOK()) { DialogResult = DialogResult.OK; } };
            buttons.Controls.Add(butCancel);
            buttons.Controls.Add(butOK);
            Controls.Add(Body);
            Controls.Add(buttons);
            AcceptButton = butOK;
            CancelButton = butCancel;
        }

        /// <summary>OKで入力を反映する (falseなら閉じない)</summary>
        protected virtual bool OnOK()
        {
            return true;
        }

        /// <summary>ラベル付きの入力欄を追加する</summary>
        protected T AddField<T>(string label, T control) where T : Control
        {
            FlowLayoutPanel line = new FlowLayoutPanel { AutoSize = true, WrapContents = false };
            line.Controls.Add(new Label { Text = label, AutoSize = false, Width = 200, TextAlign = ContentAlignment.MiddleLeft });
            line.Controls.Add(control);
            Body.Controls.Add(line);
            return control;
        }

        /// <summary>選択肢の入力欄を追加する (選択値は項目の位置)</summary>
        protected ComboBox AddChoice(string label, int selected, params string[] items)
        {
            ComboBox combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 160 };
            combo.Items.AddRange(items);
            combo.SelectedIndex = selected < items.Length ? selected : 0;
            return AddField(label, combo);
        }
    }
}
