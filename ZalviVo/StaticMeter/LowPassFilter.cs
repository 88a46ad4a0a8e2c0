namespace ZalviVo.StaticMeter
{
    /// <summary>ローパスフィルタ種類</summary>
    public enum LowPassFilter : uint
    {
        /// <summary>Bessel 2次</summary>
        [StringValue("2次ベッセル"), ParamInt(0)]
        Bessel2 = (1u << 0),

        /// <summary>Butter 2次</summary>
        [StringValue("2次バターワース"), ParamInt(1)]
        Butter2 = (1u << 1),

        /// <summary>Bessel 8次</summary>
        [StringValue("8次ベッセル"), ParamInt(2)]
        Bessel8 = (1u << 2),

        /// <summary>Butter 8次</summary>
        [StringValue("8次バターワース"), ParamInt(3)]
        Butter8 = (1u << 3)
    }
}
