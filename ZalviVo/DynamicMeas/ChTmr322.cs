/*
 * Channel settings for another model of the same family, differing from ChTmr321 only in listing
 * two sensor modes, Bridge2V and Bridge1V; ranges, filter types, the frequency-dependent type
 * check and the multiplier rules are the same. The default range R20000 inherited from the base
 * channel is not among the listed ranges, so check IsSafeRange once a channel is created.
 */
namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// TMR-322用ch
    /// </summary>
    public class ChTmr322 : ChTmr300
    {
        #region プロパティ
        /// <summary>
        /// 単位タイプ
        /// </summary>
        public override MeasUnitType MeasUnit
        {
            get { return MeasUnitType.Tmr322; }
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
            get { return InputRange.R50 | InputRange.R200 | InputRange.R2000; }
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
            get { return LowPassFilter.Butter2 | LowPassFilter.Bessel2 | LowPassFilter.Butter4 | LowPassFilter.Bessel4; }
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
            get
            {
                // Bridge05V is not listed in this class's sensor mask; the result is 4 only when
                // Sensor holds it, otherwise 1, and a tenth of that with R2000.
                float ret = (Sensor == SensorMode.Bridge05V) ? 4 : 1;
                if (Range == InputRange.R2000)
                {
                    ret /= 10;
                }
                return ret;
            }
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
            // With LPFVal at 0 only Bessel2 passes, so a Butter4 type with frequency 0 is refused,
            // while with LPFVal 100 it is accepted.
            return (LPFVal != 0 || val == LowPassFilter.Bessel2);
        }
        #endregion
    }
}
