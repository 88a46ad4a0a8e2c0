/*
 * Switch box kinds as separate bits. ParamInt runs the other way: Internal (1) gives 2, ASW_SSW
 * (2) gives 1, and ISW_IHW (4) gives 0.
 */
namespace ZalviVo.StaticMeter
{
    /// <summary>
    /// 切替BOXの種類
    /// </summary>
    public enum SwitchBox : ushort
    {
        /// <summary>
        /// Empty text and ParamInt −1.
        /// </summary>
        [StringValue(""), ParamInt(-1)]
        Nothing = 0,

        /// <summary>内蔵 マルチ1</summary>
        [StringValue("内蔵"), ParamInt(2)]
        Internal = 1,

        /// <summary>ASW/SSW</summary>
        [StringValue("ASW/SSW"), ParamInt(1)]
        ASW_SSW = (1 << 1),

        /// <summary>ISW/IHW</summary>
        [StringValue("ISW/IHW"), ParamInt(0)]
        ISW_IHW = (1 << 2)
    }
}
