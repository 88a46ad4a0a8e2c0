/*
 * Lets the user set the table's completed step count, so the next measurement goes into the row at
 * that index.
 */
using System.Windows.Forms;

namespace IxlaZo
{
    /// <summary>
    /// 計測済みステップ数の変更 (次の計測はその次の行に入る)
    /// </summary>
    public class DlgStepChange : DlgBase
    {
        private readonly MeasDataTable m_table;
        private readonly NumericUpDown numStep;

        public DlgStepChange(MeasDataTable table)
        {
            Text = "ステップの変更";
            m_table = table;
            numStep = AddField(Properties.Resources.StrStep, new NumericUpDown { Minimum = 0, Maximum = 100000, Value = table.ActiveStep });
        }

        protected override bool OnOK()
        {
            // Assigning ActiveStep adds rows as needed and raises ActiveStepChanged.
            m_table.ActiveStep = (int)numStep.Value;
            return true;
        }
    }
}
