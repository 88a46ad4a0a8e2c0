/*
 * Lists the used main and sub channel numbers, all checked at first, and returns the checked
 * numbers for an initial measurement.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ZalviVo.StaticMeter;

namespace IxlaZo
{
    /// <summary>
    /// イニシャル測定するチャンネルの選択 (メイン・サブの使用チャンネル番号)
    /// </summary>
    public class DlgInitMeasure : DlgBase
    {
        private readonly CheckedListBox lstCh;

        public DlgInitMeasure(DocumentSetting doc)
        {
            Text = "イニシャル";
            lstCh = new CheckedListBox { Width = 320, Height = 300, CheckOnClick = true };
            // Keyed by channel number, so a main and a sub with the same number share one line;
            // mains are added last, so the main's name is shown.
            SortedDictionary<int, string> chs = new SortedDictionary<int, string>();
            foreach (ChSub chInfo in doc.SubChs) { if (chInfo.Use) chs[chInfo.Ch] = chInfo.Name; }
            foreach (ChMain chInfo in doc.MainChs) { if (chInfo.Use) chs[chInfo.Ch] = chInfo.Name; }
            foreach (KeyValuePair<int, string> ch in chs)
            {
                lstCh.Items.Add(new ChItem { Ch = ch.Key, Text = string.Format("{0:D3} {1}", ch.Key, ch.Value) }, true);
            }
            Body.Controls.Add(lstCh);
        }

        /// <summary>選択したチャンネル番号 (昇順)</summary>
        public int[] GetUseChArray()
        {
            List<int> chs = new List<int>();
            // CheckedItems follow list order, so the numbers come out ascending.
            foreach (ChItem item in lstCh.CheckedItems) chs.Add(item.Ch);
            return chs.ToArray();
        }

        private class ChItem
        {
            public int Ch;
            public string Text;
            /// <summary>
            /// Supplies the text the list displays.
            /// </summary>
            public override string ToString() => Text;
        }
    }
}
