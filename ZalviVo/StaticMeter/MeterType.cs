namespace ZalviVo.StaticMeter
{
    /// <summary>
    /// 計測器のタイプ
    /// </summary>
    public enum MeterType
    {
        /// <summary>データロガー</summary>
        [StringValue("データロガー")]
        Static = 0,

        /// <summary>TMRシリーズ</summary>
        [StringValue("TMR-211/311")]
        TMRSeries = 1,

        /// <summary>DS-50A</summary>
        [StringValue("DS-50A")]
        DS_50A = 2,

        /// <summary>ポータブル型歪計</summary>
        [StringValue("DC-004P")]
        DC_004P = 3
    }
}
