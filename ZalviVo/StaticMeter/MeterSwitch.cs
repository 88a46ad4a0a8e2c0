/*
 * Groups eight integer switch settings into one object. Every field is an int value, so the
 * MemberwiseClone in Clone yields a fully independent copy with no shared references.
 */
using System;

namespace ZalviVo.StaticMeter
{
    /// <summary>
    /// SWチケットの情報を持つ構造体ラッパークラスです。
    /// </summary>
    public class MeterSwitch : ICloneable
    {
        #region プロパティ

        /// <summary>商用周波数区分</summary>
        public int PowerFreq;

        /// <summary>通信種別</summary>
        public int Comet;

        /// <summary>出力ファイル形式</summary>
        public int FileType;

        /// <summary>簡易計測</summary>
        public int SimpleMeas;

        /// <summary>計測データメモリ</summary>
        public int DataMem;

        /// <summary>メモリカード自動記録設定</summary>
        public int MemCard;

        /// <summary>計測中モニタ機能</summary>
        public int Monitor;

        /// <summary>計測中プリンタ機能</summary>
        public int Printer;

        #endregion

        #region インターフェース実装

        /// <summary>
        /// 現在のインスタンスのクローンを作成します。
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        #endregion
    }
}
