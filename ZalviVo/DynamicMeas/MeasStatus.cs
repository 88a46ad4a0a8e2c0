namespace ZalviVo.DynamicMeas
{
    /// <summary>記録ステータス</summary>
    public enum MeasStatus
    {
        /// <summary>待機中</summary>
        Standby,

        /// <summary>予備測定中(PreMeasuring)</summary>
        PreMeasuring,

        /// <summary>書き込み中(Writing)</summary>
        Writing,

        /// <summary>記録中(Process)</summary>
        Measuring
    }
}
