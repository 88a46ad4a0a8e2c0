/*
 * Channel settings for a model with a single listed input range, R20000, and higher-order filters:
 * only fourth- and eighth-order types are listed. Unlike ChTmr321 and ChTmr322, the range does not
 * change the digital multiplier, and when the low-pass frequency is 0 the only accepted filter
 * type is Butter8. The inherited default type Bessel2 is not among the listed types, so check
 * IsSafeLPFType after construction.
 */
namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// TMR-323用ch
    /// </summary>
    public class ChTmr323 : ChTmr300
    {
        #region プロパティ
        /// <summary>
        /// 単位タイプ
        /// </summary>
        public override MeasUnitType MeasUnit
        {
            get { return MeasUnitType.Tmr323; }
        }
        /// <summary>
        /// chの使用はサポートされているか
        /// </summary>
        public override bool IsSupportUse
        {
            get { return true; }
        }
        /// <summary>
        /// センサータイプ設定のサポート
        /// </summary>
        public override bool IsSupportSensor
        {
            get { return true; }
        }
        /// <summary>
        /// センサータイプの設定サポート
        /// </summary>
        public override SensorMode SupportSensor
        {
            get { return SensorMode.Bridge2V | SensorMode.Bridge1V; }
        }
        /// <summary>
        /// 入力レンジ設定のサポート
        /// </summary>
        public override bool IsSupportRange
        {
            get { return true; }
        }
        /// <summary>
        /// 入力レンジの設定サポート
        /// </summary>
        public override InputRange SupportRange
        {
            get { return InputRange.R20000; }
        }
        /// <summary>
        /// ローパスフィルタ周波数設定のサポート
        /// </summary>
        public override bool IsSupportLPFVal
        {
            get { return true; }
        }
        /// <summary>
        /// ローパスフィルタ種類設定のサポート
        /// </summary>
        public override bool IsSupportLPFType
        {
            get { return true; }
        }
        /// <summary>
        /// ローパスフィルタ種類の設定サポート
        /// </summary>
        public override LowPassFilter SupportLPFType
        {
            get { return LowPassFilter.Butter4 | LowPassFilter.Bessel4 | LowPassFilter.Butter8 | LowPassFilter.Bessel8; }
        }
        /// <summary>
        /// ハイパスフィルタ時定数設定のサポート
        /// </summary>
        public override bool IsSupportHPFVal
        {
            get { return true; }
        }
        /// <summary>
        /// 初期平衡設定のサポート
        /// </summary>
        public override bool IsSupportInitBalance
        {
            get { return true; }
        }
        /// <summary>
        /// デジタル値補正率
        /// </summary>
        public override float DigitCoeff
        {
            // Only the sensor mode matters here: 4 for Bridge05V, otherwise 1, whatever the range.
            get { return (Sensor == SensorMode.Bridge05V) ? 4 : 1; }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// ローパスフィルタ種類をチェックする
        /// </summary>
        /// <param name="val">設定値</param>
        /// <returns>設定可能であるか</returns>
        public override bool CheckLPFType(LowPassFilter val)
        {
            if (!base.CheckLPFType(val))
            {
                return false;
            }
            // With LPFVal 0 only Butter8 passes; with a nonzero frequency any of the four listed
            // types is accepted.
            return (val == LowPassFilter.Butter8 || LPFVal != 0f);
        }
        #endregion
    }
}
