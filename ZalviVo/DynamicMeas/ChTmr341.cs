/*
 * Channel type reporting Tmr341 as its unit; everything else comes from ChTmr300.
 */
namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// 直流チャンネルクラス(TMR-341用)
    /// </summary>
    public class ChTmr341 : ChTmr300
    {
        public override MeasUnitType MeasUnit
        {
            get { return MeasUnitType.Tmr341; }
        }
    }
}
