/*
 * Interval timer modes, each shown through its StringValue text.
 */
namespace ZalviVo
{
    /// <summary>
    /// インターバルタイマのタイプ
    /// </summary>
    public enum IntervalType
    {
        /// <summary>
        /// Nothing is the default value 0 and displays as an empty text.
        /// </summary>
        [StringValue("")]
        Nothing,

        /// <summary>繰り返し</summary>
        [StringValue("繰り返し")]
        Repeat,

        /// <summary>無限回</summary>
        [StringValue("無限回")]
        Infinite,

        /// <summary>GOTO</summary>
        [StringValue("GOTO")]
        GoTo
    }
}
