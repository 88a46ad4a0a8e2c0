/*
 * Common channel rules for a family of instruments: decimals up to 7 places, a low-pass frequency
 * of 0 or a whole value from 5 to 1000, a high-pass time constant of 0 or 0.01 to 1, and raw
 * readings at the 16-bit limits flagged as over-range. The Set methods round the value down first,
 * then run the matching Check and store the value only when it passes.
 */
using System;

namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// TMR300系ch
    /// </summary>
    public class ChTmr300 : ChMeas
    {
        #region プロパティ
        /// <summary>
        /// 単位タイプ
        /// </summary>
        public override MeasUnitType MeasUnit
        {
            get { return MeasUnitType.Nothing; }
        }
        /// <summary>
        /// 小数点以下表示設定のサポート
        /// </summary>
        public override bool IsSupportDecimal
        {
            get { return true; }
        }
        /// <summary>
        /// 小数点以下表示ch数設定の最大値をサポートする
        /// </summary>
        public override int SupportDecimal
        {
            get { return 7; }
        }
        #endregion
        #region メソッド
        /// <summary>
        /// ローパスフィルタ周波数(param)をチェックする
        /// </summary>
        /// <param name="val">設定値</param>
        /// <returns>設定可能であるか</returns>
        public override bool CheckLPFVal(float val)
        {
            // Support is off in this class itself, so every value passes until a derived class
            // turns IsSupportLPFVal on.
            if (!IsSupportLPFVal)
            {
                return true;
            }
            return (val == 0f || (5 <= val && val <= 1000));
        }
        /// <summary>
        /// ローパスフィルタ周波数(param)をセットする
        /// </summary>
        /// <param name="val">設定値</param>
        /// <returns>設定可能であるか</returns>
        public override bool SetLPFVal(float val)
        {
            // Example: 12.9 becomes 12 and is stored; 4.7 becomes 4, falls outside 5 to 1000 and
            // is refused with LPFVal unchanged.
            val = (float)Math.Floor(val);
            if (!CheckLPFVal(val))
            {
                return false;
            }
            LPFVal = val;
            return true;
        }
        /// <summary>
        /// ハイパスフィルタ時定数(time)をチェックする
        /// </summary>
        /// <param name="val">設定値</param>
        /// <returns>設定可能であるか</returns>
        public override bool CheckHPFVal(float val)
        {
            if (!IsSupportHPFVal)
            {
                return true;
            }
            return (val == 0f || (0.01f <= val && val <= 1));
        }
        /// <summary>
        /// ハイパスフィルタ時定数(time)をセットする
        /// </summary>
        /// <param name="val">設定値</param>
        /// <returns>設定可能であるか</returns>
        public override bool SetHPFVal(float val)
        {
            if (val != 0f)
            {
                if (val < 0.1f)
                {   // 小数第2位
                    // Values below 0.1 are cut to two decimals and those below 1 to one decimal,
                    // e.g. 0.057 gives 0.05 and 0.37 gives 0.3; 0.005 becomes 0, which the check
                    // accepts.
                    val = (float)Math.Floor(val * 100f) / 100f;
                }
                else if (val < 1f)
                {   // 小数第１位
                    val = (float)Math.Floor(val * 10f) / 10f;
                }
            }
            if (!CheckHPFVal(val))
            {
                return false;
            }
            HPFVal = val;
            return true;
        }
        /// <summary>
        /// 測定値を算出する
        /// </summary>
        /// <param name="rawData">測定器返信生データ</param>
        /// <returns>算出した測定値</returns>
        public override float CalcMeasValue(float rawData)
        {
            // The integer cast truncates, so a reading at either 16-bit integer limit (32767 or
            // -32768) returns the over-range marker instead of a computed value.
            if ((int)rawData == 32767 || (int)rawData == -32768)
            {   // 測定範囲外
                return Function.MeasOverF;
            }

            return base.CalcMeasValue(rawData);
        }
        #endregion
    }
}
