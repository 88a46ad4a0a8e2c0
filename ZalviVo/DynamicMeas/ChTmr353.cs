/*
 * Channel type reporting Tmr353 as its unit; everything else comes from ChTmr300.
 */
namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// 直流チャンネルクラス(TMR-353用)
    /// </summary>
    public class ChTmr353 : ChTmr300
    {
        public override MeasUnitType MeasUnit
        {
            get { return MeasUnitType.Tmr353; }
        }
    }
}
