namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// 計測カードの種類
    /// </summary>
    public enum MeasUnitType : uint
    {
        /// <summary>カードなし</summary>
        [StringValue("なし")]
        Nothing = 0,

        /// <summary>TMR-321</summary>
        [StringValue("TMR-321 (ひずみ4ゲージ)")]
        Tmr321 = (1u << 0),

        /// <summary>TMR-322</summary>
        [StringValue("TMR-322 (ひずみ1G2G4G)")]
        Tmr322 = (1u << 1),

        /// <summary>TMR-323</summary>
        [StringValue("TMR-323 (ひずみ搬送波)")]
        Tmr323 = (1u << 2),

        /// <summary>TMR-331</summary>
        [StringValue("TMR-331 (電圧入力)")]
        Tmr331 = (1u << 3),

        /// <summary>TMR-332</summary>
        [StringValue("TMR-332 (熱電対電圧)")]
        Tmr332 = (1u << 4),

        /// <summary>TMR-341</summary>
        [StringValue("TMR-341 (電圧出力)")]
        Tmr341 = (1u << 5),

        /// <summary>TMR-353</summary>
        [StringValue("TMR-353 (デジタル入出力)")]
        Tmr353 = (1u << 6),

        /// <summary>TMR-361</summary>
        [StringValue("TMR-361 (チャージアンプ)")]
        Tmr361 = (1u << 7)
    }
}
