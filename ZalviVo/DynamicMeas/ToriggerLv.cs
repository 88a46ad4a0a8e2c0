namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// トリガレベル
    /// </summary>
    public struct ToriggerLv
    {
        /// <summary>チャネル番号</summary>
        public int Num;

        /// <summary>トリガレベル[0.1%]</summary>
        public int Lv;

        /// <summary>トリガモード</summary>
        public ToriggerMode Mode;
    }
}
