/*
 * Docked panel showing a three-column function reference: column widths come from user settings,
 * each row comes from one comma-separated resource string, and closing the panel copies the
 * current widths back into the settings.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace IxlaZo
{
    public partial class PanelFunction : DockContent
    {
        /// <summary>
        /// These keys both add the columns and look them up on closing; if they diverge,
        /// Columns[key] returns null and reading Width throws.
        /// </summary>
        const string ColFunc = "Function";
        const string ColContents = "Contents";
        const string ColHowTo = "HowTo";

        public PanelFunction()
        {
            InitializeComponent();

            listView.Columns.Add(ColFunc, Properties.Resources.StrFunction, Properties.Settings.Default.pfWidthFunc);
            listView.Columns.Add(ColContents, Properties.Resources.StrContents, Properties.Settings.Default.pfWidthContents);
            listView.Columns.Add(ColHowTo, Properties.Resources.StrHowTo, Properties.Settings.Default.pfWidthHowTo);

            foreach (string time in new string[] { Properties.Resources.FuncAddition, Properties.Resources.FuncSubtract,
                Properties.Resources.FuncMultiply, Properties.Resources.FuncDivide,
                Properties.Resources.FuncCH, Properties.Resources.FuncCS, Properties.Resources.FuncCE, Properties.Resources.FuncNO,
                Properties.Resources.FuncSTEP})
            {
                // Split yields the item text, then subitems in column order, e.g. "A,B,C" fills
                // Function, Contents and HowTo.
                ListViewItem i = new ListViewItem(time.Split(','));
                listView.Items.Add(i);
            }
        }

        private void PanelFunction_FormClosing(object sender, FormClosingEventArgs e)
        {
            Properties.Settings.Default.pfWidthFunc = listView.Columns[ColFunc].Width;
            Properties.Settings.Default.pfWidthContents = listView.Columns[ColContents].Width;
            Properties.Settings.Default.pfWidthHowTo = listView.Columns[ColHowTo].Width;
        }
    }
}
