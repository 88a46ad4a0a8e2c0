/*
 * A dockable panel that lists the channels of one measurement panel that are in alarm, one row
 * each with name, displayed value and unit. SetMeasurePanel chooses the panel to follow.
 * InvalidateGrid rebuilds the whole list from that panel's MonitorList. The list does not refresh
 * by itself, so callers must call InvalidateGrid again whenever alarms change.
 */
using System.Windows.Forms;
using IxlaZo.Properties;
using WeifenLuo.WinFormsUI.Docking;

namespace IxlaZo
{
    /// <summary>
    /// 計測パネルで警報値を超えているチャンネルの一覧のパネル
    /// </summary>
    public class PanelAlarmList : DockContent
    {
        private readonly ListView listView;
        private PanelMeas m_panelMeas;

        public PanelAlarmList()
        {
            Text = "アラーム一覧";
            // Closing only hides the panel, so this instance and its measurement panel reference
            // survive to be shown again.
            HideOnClose = true;
            DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom;
            listView = new ListView { View = View.Details, FullRowSelect = true, Dock = DockStyle.Fill };
            listView.Columns.Add(Resources.StrName, 120);
            listView.Columns.Add(Resources.StrAlarm, 100);
            listView.Columns.Add(Resources.StrUnit, 80);
            Controls.Add(listView);
        }

        /// <summary>監視する計測パネル</summary>
        public void SetMeasurePanel(PanelMeas panelMeas)
        {
            m_panelMeas = panelMeas;
            InvalidateGrid();
        }

        /// <summary>アラーム中のチャンネルを表示し直す</summary>
        public void InvalidateGrid()
        {
            listView.BeginUpdate();
            listView.Items.Clear();
            // The list is left empty when no panel is set, when the panel is hidden, or when it
            // has no monitor list.
            if (m_panelMeas != null && !m_panelMeas.IsHidden && m_panelMeas.MonitorList != null)
            {
                foreach (MonitorItem item in m_panelMeas.MonitorList)
                {
                    if (!item.alarm) continue;
                    // A null value shows as an empty cell. Colours are applied only while the
                    // alarmColor setting is on.
                    ListViewItem row = new ListViewItem(new[] { item.Name, item.Value?.ToString(), item.Unit });
                    if (Settings.Default.alarmColor)
                    {
                        row.ForeColor = Settings.Default.alarmForeColor;
                        row.BackColor = Settings.Default.alarmBackColor;
                    }
                    listView.Items.Add(row);
                }
            }
            listView.EndUpdate();
        }
    }
}
