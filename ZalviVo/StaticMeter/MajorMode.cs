/*
 * Measure mode choices, each with a display text and ParamInt.
 */
namespace ZalviVo.StaticMeter
{
    /// <summary>
    /// メジャーダイレクトタイプ
    /// </summary>
    public enum MajorMode
    {
        /// <summary>
        /// Nothing has ParamInt −1 and an empty text.
        /// </summary>
        [StringValue(""), ParamInt(-1)]
        Nothing,

        /// <summary>メジャー</summary>
        [StringValue("メジャー"), ParamInt(0)]
        Major,

        /// <summary>ダイレクト</summary>
        [StringValue("ダイレクト"), ParamInt(1)]
        Direct
    }
}
