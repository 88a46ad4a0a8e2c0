/*
 * Edits the alarm sound and the display colors in Settings.Default. The constructor loads the
 * stored values into controls and OnOK writes them back, so Cancel leaves the settings unchanged.
 */
using System.Drawing;
using System.Windows.Forms;
using IxlaZo.Properties;

namespace IxlaZo
{
    /// <summary>
    /// アラームの通知音と表示色
    /// </summary>
    public class DlgAlarmSetting : DlgBase
    {
        private readonly ComboBox cmbSound;
        private readonly TextBox txtWaveFile;
        private readonly CheckBox chkColor;
        private readonly Button butBackColor, butForeColor;

        public DlgAlarmSetting()
        {
            Text = "アラーム設定";
            Settings s = Settings.Default;
            // The stored value is the item position (0 none, 1 beep, 2 WAV file), so the order of
            // the items matters.
            cmbSound = AddChoice("通知音", s.alarmSound, "なし", "ビープ音", "WAVファイル");
            txtWaveFile = AddField("WAVファイル", new TextBox { Width = 240, Text = s.alarmWaveFile });
            Button butBrowse = new Button { Text = "...", Width = 32 };
            butBrowse.Click += (sender, e) =>
            {
                OpenFileDialog dlg = new OpenFileDialog { Filter = "WAV (*.wav)|*.wav" };
                if (dlg.ShowDialog(this) == DialogResult.OK) txtWaveFile.Text = dlg.FileName;
            };
            // Parent is the row panel built by AddField, so the browse button sits right of the
            // path box.
            txtWaveFile.Parent.Controls.Add(butBrowse);
            chkColor = new CheckBox { Text = "アラームを色で表示", AutoSize = true, Checked = s.alarmColor };
            Body.Controls.Add(chkColor);
            // The chosen colors live in each button's BackColor and are read back from there in
            // OnOK.
            butBackColor = AddField("背景色", new Button { Width = 80, BackColor = s.alarmBackColor });
            butForeColor = AddField("文字色", new Button { Width = 80, BackColor = s.alarmForeColor });
            butBackColor.Click += PickColor;
            butForeColor.Click += PickColor;
        }

        /// <summary>
        /// Shared by both color buttons; sender tells which one to recolor, and canceling the
        /// picker keeps the old color.
        /// </summary>
        private void PickColor(object sender, System.EventArgs e)
        {
            Button button = (Button)sender;
            ColorDialog dlg = new ColorDialog { Color = button.BackColor };
            if (dlg.ShowDialog(this) == DialogResult.OK) button.BackColor = dlg.Color;
        }

        protected override bool OnOK()
        {
            Settings s = Settings.Default;
            s.alarmSound = cmbSound.SelectedIndex;
            s.alarmWaveFile = txtWaveFile.Text;
            s.alarmColor = chkColor.Checked;
            s.alarmBackColor = butBackColor.BackColor;
            s.alarmForeColor = butForeColor.BackColor;
            return true;
        }
    }
}
