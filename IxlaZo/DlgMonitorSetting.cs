/*
 * Edits which channels the measurement panel monitors. The left list holds used channels that are
 * not monitored and the right list holds the monitored ones in saved order; arrow buttons move the
 * selected rows between them. Each row's Tag holds its ChStatic, so OnOK can store the
 * UniqueNumber of every right-side row, the range choice and the four column widths in
 * Settings.Default.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using IxlaZo.Properties;
using ZalviVo.StaticMeter;

namespace IxlaZo
{
    /// <summary>
    /// 計測パネルでモニターするチャンネルの選択 (左: 使用チャンネル、右: モニター)
    /// </summary>
    public class DlgMonitorSetting : DlgBase
    {
        private readonly ListView lstAll, lstMonitor;
        private readonly RadioButton radAll, radSelect;

        public DlgMonitorSetting(DocumentSetting doc)
        {
            Text = "モニター設定";
            Settings s = Settings.Default;
            lstAll = CreateList(s.dmsWidthChL, s.dmsWidthNameL);
            lstMonitor = CreateList(s.dmsWidthChR, s.dmsWidthNameR);
            // A missing saved list counts as empty.
            List<int> monitor = s.listMonitorUniqueNum ?? new List<int>();
            foreach (int num in monitor)
            {
                ChStatic chInfo = doc.GetChInfo(num);
                // Saved numbers that no longer name a used channel are left out, and because OnOK
                // rewrites the list from the right side, they are dropped on save.
                if (chInfo != null && chInfo.Use) lstMonitor.Items.Add(CreateItem(chInfo));
            }
            // Left list order: main, sub, extended, then data Nos.
            List<ChStatic> chs = new List<ChStatic>();
            chs.AddRange(doc.MainChs);
            chs.AddRange(doc.SubChs);
            chs.AddRange(doc.ExtChs);
            chs.AddRange(doc.DataNos);
            foreach (ChStatic chInfo in chs)
            {
                // A used channel already in the saved list appears only on the right.
                if (chInfo.Use && !monitor.Contains(chInfo.UniqueNumber)) lstAll.Items.Add(CreateItem(chInfo));
            }

            Button butAdd = new Button { Text = "→" };
            Button butRemove = new Button { Text = "←" };
            butAdd.Click += (sender, e) => MoveSelected(lstAll, lstMonitor);
            butRemove.Click += (sender, e) => MoveSelected(lstMonitor, lstAll);
            FlowLayoutPanel buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { butAdd, butRemove });
            FlowLayoutPanel lists = new FlowLayoutPanel { AutoSize = true, WrapContents = false };
            lists.Controls.AddRange(new Control[] { lstAll, buttons, lstMonitor });
            Body.Controls.Add(lists);

            // dmsMonitRange 0 means measuring all recorded channels; any other value means monitor
            // only, and OnOK stores 1 for it.
            radAll = new RadioButton { Text = "記録chの範囲をすべて測定する", AutoSize = true, Checked = s.dmsMonitRange == 0 };
            radSelect = new RadioButton { Text = "モニターchだけを測定する", AutoSize = true, Checked = s.dmsMonitRange != 0 };
            Body.Controls.AddRange(new Control[] { radAll, radSelect });
        }

        private static ListView CreateList(int widthCh, int widthName)
        {
            ListView list = new ListView { View = View.Details, FullRowSelect = true, HideSelection = false, Width = 260, Height = 300 };
            list.Columns.Add("Ch", widthCh);
            list.Columns.Add(Resources.StrName, widthName);
            return list;
        }

        private static ListViewItem CreateItem(ChStatic chInfo)
        {
            return new ListViewItem(new[] { chInfo.UniqueName, chInfo.Name }) { Tag = chInfo };
        }

        /// <summary>
        /// Moved rows keep their Tag and are appended to the end of the target list.
        /// </summary>
        private static void MoveSelected(ListView from, ListView to)
        {
            foreach (ListViewItem item in from.SelectedItems)
            {
                from.Items.Remove(item);
                to.Items.Add(item);
            }
        }

        protected override bool OnOK()
        {
            List<int> monitor = new List<int>();
            foreach (ListViewItem item in lstMonitor.Items) monitor.Add(((ChStatic)item.Tag).UniqueNumber);
            Settings s = Settings.Default;
            s.listMonitorUniqueNum = monitor;
            s.dmsMonitRange = radAll.Checked ? 0 : 1;
            // Column widths are saved so that both lists reopen at the user's sizes.
            s.dmsWidthChL = lstAll.Columns[0].Width;
            s.dmsWidthNameL = lstAll.Columns[1].Width;
            s.dmsWidthChR = lstMonitor.Columns[0].Width;
            s.dmsWidthNameR = lstMonitor.Columns[1].Width;
            return true;
        }
    }
}
