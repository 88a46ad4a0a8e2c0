/*
 * Channel type reporting Tmr361 as its unit; everything else comes from ChTmr300.
 */
namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// 直流チャンネルクラス(TMR-361用)
    /// </summary>
    public class ChTmr361 : ChTmr300
    {
        public override MeasUnitType MeasUnit
        {
            get { return MeasUnitType.Tmr361; }
        }
    }
}
