/*
 * Edits the document's row filter: one box switches filtering on, and one box per trigger type
 * other than Nothing builds the flag set. OnOK writes both directly into the DocumentSetting
 * passed in.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalviVo;
using ZalviVo.StaticMeter;

namespace IxlaZo
{
    /// <summary>
    /// 測定データの行をトリガで絞り込む設定
    /// </summary>
    public class DlgDataRowFilter : DlgBase
    {
        private readonly DocumentSetting m_doc;
        private readonly CheckBox chkFilter;
        private readonly List<CheckBox> m_checks = new List<CheckBox>();

        public DlgDataRowFilter(DocumentSetting doc)
        {
            Text = "フィルター";
            m_doc = doc;
            chkFilter = new CheckBox { Text = "トリガで絞り込む", AutoSize = true, Checked = doc.IsRowFilter };
            Body.Controls.Add(chkFilter);
            foreach (ToriggerType type in Enum.GetValues(typeof(ToriggerType)))
            {
                if (type == ToriggerType.Nothing) continue;
                // Tag keeps the enum value, so OnOK rebuilds the flags without reading the text.
                CheckBox check = new CheckBox { Text = type.GetStringValue(), Tag = type, AutoSize = true, Checked = doc.DataRowFilter.HasFlag(type) };
                m_checks.Add(check);
                Body.Controls.Add(check);
            }
        }

        protected override bool OnOK()
        {
            // The filter is rebuilt from the checked boxes alone, so clearing every box leaves
            // Nothing.
            ToriggerType filter = ToriggerType.Nothing;
            foreach (CheckBox check in m_checks)
            {
                if (check.Checked) filter |= (ToriggerType)check.Tag;
            }
            m_doc.IsRowFilter = chkFilter.Checked;
            m_doc.DataRowFilter = filter;
            return true;
        }
    }
}
