/*
 * Base form for the settings dialogs. Subclasses add labeled controls to Body in their
 * constructors, and OnLoad sizes the form around them. OK calls the overridable OnOK, which saves
 * the input and decides whether the dialog closes.
 */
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
        private readonly FlowLayoutPanel m_buttons;

        public DlgBase()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            Body = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, WrapContents = false };
            m_buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            Button butCancel = new Button { Text = "キャンセル", DialogResult = DialogResult.Cancel };
            Button butOK = new Button { Text = "OK" };
            // Setting DialogResult closes a modal form, so a false OnOK keeps the dialog open;
            // Cancel closes through its own DialogResult without calling OnOK.
            butOK.Click += (sender, e) => { if (OnOK()) { DialogResult = DialogResult.OK; } };
            m_buttons.Controls.Add(butCancel);
            m_buttons.Controls.Add(butOK);
            Controls.Add(Body);
            Controls.Add(m_buttons);
            AcceptButton = butOK;
            CancelButton = butCancel;
        }

        /// <summary>入力欄の大きさに合わせ、OK / キャンセルをその下に置く</summary>
        protected override void OnLoad(System.EventArgs e)
        {
            // Lays out with 8-pixel margins and places the buttons right-aligned under Body. For a
            // body of 300x200 and buttons of 170x30, the buttons go to (138, 216) and the client
            // area becomes 316x254.
            Size body = Body.GetPreferredSize(Size.Empty);
            Size buttons = m_buttons.GetPreferredSize(Size.Empty);
            int width = System.Math.Max(body.Width, buttons.Width);
            Body.Bounds = new Rectangle(8, 8, body.Width, body.Height);
            m_buttons.Bounds = new Rectangle(8 + width - buttons.Width, 16 + body.Height, buttons.Width, buttons.Height);
            ClientSize = new Size(width + 16, body.Height + buttons.Height + 24);
            base.OnLoad(e);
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
            // Fixed-width labels line up the controls of every row.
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
            // An index past the items falls back to the first, so a stored 2 with two items
            // selects 0; at least one item is needed.
            combo.SelectedIndex = selected < items.Length ? selected : 0;
            return AddField(label, combo);
        }
    }
}
