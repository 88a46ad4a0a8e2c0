namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// トリガモード
    /// </summary>
    public enum ToriggerMode
    {
        /// <summary>相対</summary>
        Relative,

        /// <summary>絶対・上</summary>
        Upper,

        /// <summary>絶対・下</summary>
        Lower
    }
}
