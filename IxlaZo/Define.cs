namespace IxlaZo
{
    /// <summary>
    /// チャンネル数の定義
    /// </summary>
    public static class Define
    {
        /// <summary>メインチャンネル数 (CH000～CH999)</summary>
        public const int CountMainCh = 1000;
        /// <summary>サブチャンネル数 (メインチャンネルと同じ番号)</summary>
        public const int CountSubCh = 1000;
        /// <summary>拡張チャンネル数</summary>
        public const int CountExtCh = 100;
        /// <summary>データNo.数</summary>
        public const int CountDataNo = 100;
    }
}
