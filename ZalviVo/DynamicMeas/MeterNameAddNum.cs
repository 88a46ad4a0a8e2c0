namespace ZalviVo.DynamicMeas
{
    /// <summary>デバイス登録時に末尾に付与する番号のタイプ</summary>
    public enum MeterNameAddNum
    {
        /// <summary>何もしない</summary>
        Nothing,
        
        /// <summary>「00」を末尾に追加する</summary>
        Add,

        /// <summary>空き番号を自動選択する</summary>
        Auto
    }
}
