/*
 * Holds one measurement: a timestamp, a trigger type, and three value arrays for main, sub and
 * extra channels whose sizes are fixed by the constructor. Initial resets every slot to
 * Function.MeasEmpty, and Clone returns a copy whose arrays are independent of the original.
 */
using System;

namespace ZalviVo.StaticMeter
{ 
    /// <summary>
    /// 計測値を扱うクラスです。
    /// </summary>
    public class MeasureValue : ICloneable
    {
        #region プロパティ

        /// <summary>計測時刻</summary>
        public DateTime Time;

        /// <summary>トリガタイプ</summary>
        public ToriggerType Torigger;

        /// <summary>メインチャンネル値配列</summary>
        public double[] MainChArray;

        /// <summary>サブチャンネル値配列</summary>
        public double[] SubChArray;

        /// <summary>エキストラチャンネル値配列</summary>
        public double[] ExtChArray;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// 新しい計測値クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="countMain">メインチャンネルのチャンネル数</param>
        /// <param name="countSub">サブチャンネルのチャンネル数</param>
        /// <param name="countExt">エキストラチャンネルのチャンネル数</param>
        public MeasureValue(int countMain, int countSub, int countExt)
        {
            // A count of zero gives an empty array whose reset loop does nothing. A negative count
            // makes the allocation throw an OverflowException.
            MainChArray = new double[countMain];
            SubChArray = new double[countSub];
            ExtChArray = new double[countExt];
            Initial();
        }

        #endregion

        #region インターフェース実装

        /// <summary>
        /// 現在のインスタンスのクローンを作成します。
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone alone would leave both objects sharing the same three arrays.
            // Cloning each array keeps edits to the copy out of the original.
            MeasureValue value = this.MemberwiseClone() as MeasureValue;
            value.MainChArray = (double[])this.MainChArray.Clone();
            value.SubChArray = (double[])this.SubChArray.Clone();
            value.ExtChArray = (double[])this.ExtChArray.Clone();
            return value;
        }

        #endregion

        #region 関数

        /// <summary>
        /// データを初化します。 
        /// </summary>
        public void Initial()
        {
            // Time and Torigger return to their unset values and every slot of all three arrays
            // gets Function.MeasEmpty. The array lengths stay as the constructor set them.
            Time = DateTime.MinValue;
            Torigger = ToriggerType.Nothing;
            for (int ch = 0; ch < MainChArray.Length; ch++)
                MainChArray[ch] = Function.MeasEmpty;
            for (int ch = 0; ch < SubChArray.Length; ch++)
                SubChArray[ch] = Function.MeasEmpty;
            for (int ch = 0; ch < ExtChArray.Length; ch++)
                ExtChArray[ch] = Function.MeasEmpty;
        }

        #endregion
    }
}
