/*
 * A dockable panel listing the channels marked for use in one setting document. Main, sub and
 * external channels come first, followed by data numbers, each row giving unique name, name and
 * unit. ChangeActiveSheet rebuilds the list for a document, or empties it for null, and remembers
 * that document. UpdateCh rebuilds from the remembered document. Column widths are taken from the
 * application settings and written back to them when the form closes.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using IxlaZo.Properties;
using WeifenLuo.WinFormsUI.Docking;
using ZalviVo.StaticMeter;

namespace IxlaZo
{
    /// <summary>
    /// アクティブな設定シートの使用チャンネル一覧のパネル
    /// </summary>
    public class PanelUseCh : DockContent
    {
        private readonly ListView listView;
        private DocumentSetting m_doc;

        public PanelUseCh()
        {
            Text = "チャンネル一覧";
            HideOnClose = true;
            DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom;
            listView = new ListView { View = View.Details, FullRowSelect = true, Dock = DockStyle.Fill };
            listView.Columns.Add("Ch", Settings.Default.pucWidthCh);
            listView.Columns.Add(Resources.StrName, Settings.Default.pucWidthName);
            listView.Columns.Add(Resources.StrUnit, Settings.Default.pucWidthUnit);
            Controls.Add(listView);
            FormClosing += (sender, e) =>
            {
                Settings.Default.pucWidthCh = listView.Columns[0].Width;
                Settings.Default.pucWidthName = listView.Columns[1].Width;
                Settings.Default.pucWidthUnit = listView.Columns[2].Width;
            };
        }

        /// <summary>一覧する設定シートを変える (nullで空)</summary>
        public void ChangeActiveSheet(DocumentSetting doc)
        {
            // The document is stored even when null, so a later UpdateCh also yields an empty
            // list.
            m_doc = doc;
            listView.BeginUpdate();
            listView.Items.Clear();
            if (doc != null)
            {
                List<ChStatic> chs = new List<ChStatic>();
                chs.AddRange(doc.MainChs);
                chs.AddRange(doc.SubChs);
                chs.AddRange(doc.ExtChs);
                chs.AddRange(doc.DataNos);
                foreach (ChStatic chInfo in chs)
                {
                    if (chInfo.Use) listView.Items.Add(new ListViewItem(new[] { chInfo.UniqueName, chInfo.Name, chInfo.Unit }));
                }
            }
            listView.EndUpdate();
        }

        /// <summary>チャンネルの使用・名称・単位が変わった</summary>
        public void UpdateCh(ChStatic chInfo)
        {
            // The channel argument itself is not used. The whole list is rebuilt from the current
            // document, which also covers a channel switched on or off.
            ChangeActiveSheet(m_doc);
        }
    }
}
