/*
 * Trigger kinds as powers of two from 1 to 128, so one byte-sized mask can hold several. Each kind
 * has a two-letter code through StringValue.
 */
namespace ZalviVo.StaticMeter
{
    /// <summary>
    /// トリガタイプ
    /// </summary>
    public enum ToriggerType
    {
        /// <summary>
        /// Nothing is 0, the empty mask, and has an empty code.
        /// </summary>
        [StringValue("")]
        Nothing = 0,

        /// <summary>EDIT-MODE画面で設定するマニュアルトリガ</summary>
        [StringValue("MN")]
        Manual = 1,

        /// <summary>REC-MODE画面で「トリガ予約」を行うことで取込を開始</summary>
        [StringValue("IT")]
        Initial = 2,

        /// <summary>REC-MODE画面で「トリガ予約」を行うことで取込を開始</summary>
        [StringValue("IV")]
        Interval = 4,

        /// <summary>データ比較トリガ</summary>
        [StringValue("DC")]
        DataCompare = 8,

        /// <summary>アラームトリガ</summary>
        [StringValue("AM")]
        Alarm = 16,

        /// <summary>フリーランモード</summary>
        [StringValue("FR")]
        Freerun = 32,

        /// <summary>外部メカトリガ</summary>
        [StringValue("ET")]
        External = 64,

        /// <summary>【TMR30CH】電文により外部トリガを発生</summary>
        [StringValue("ER")]
        Receive = 128
    }
}
