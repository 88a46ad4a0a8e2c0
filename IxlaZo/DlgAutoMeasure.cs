/*
 * Lets the user turn the interval, alarm and monitor triggers on or off. UseTorigger starts as the
 * passed value and changes only on OK.
 */
using System.Windows.Forms;
using ZalviVo.StaticMeter;

namespace IxlaZo
{
    /// <summary>
    /// 自動測定の選択 (インターバル、アラーム、モニター)
    /// </summary>
    public class DlgAutoMeasure : DlgBase
    {
        private readonly CheckBox chkInterval;
        private readonly CheckBox chkAlarm;
        private readonly CheckBox chkMonitor;

        /// <summary>選択した自動測定のトリガ</summary>
        public ToriggerType UseTorigger { get; private set; }

        public DlgAutoMeasure(ToriggerType useTorigger)
        {
            Text = "自動測定";
            UseTorigger = useTorigger;
            chkInterval = new CheckBox { Text = "インターバル測定 (IV)", AutoSize = true, Checked = useTorigger.HasFlag(ToriggerType.Interval) };
            chkAlarm = new CheckBox { Text = "アラーム測定 (AR)", AutoSize = true, Checked = useTorigger.HasFlag(ToriggerType.Alarm) };
            // The monitor box maps to the Freerun flag.
            chkMonitor = new CheckBox { Text = "モニター", AutoSize = true, Checked = useTorigger.HasFlag(ToriggerType.Freerun) };
            Body.Controls.AddRange(new Control[] { chkInterval, chkAlarm, chkMonitor });
        }

        protected override bool OnOK()
        {
            // Only the three edited flags are cleared, so any other flag in the incoming value
            // survives, while unchecking Interval removes just that bit.
            ToriggerType use = UseTorigger & ~(ToriggerType.Interval | ToriggerType.Alarm | ToriggerType.Freerun);
            if (chkInterval.Checked) use |= ToriggerType.Interval;
            if (chkAlarm.Checked) use |= ToriggerType.Alarm;
            if (chkMonitor.Checked) use |= ToriggerType.Freerun;
            UseTorigger = use;
            return true;
        }
    }
}
