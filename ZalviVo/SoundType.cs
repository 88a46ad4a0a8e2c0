namespace ZalviVo
{
    /// <summary>通知音の種類</summary>
    public enum SoundType
    {
        /// <summary>ビープ音</summary>
        Beep,

        /// <summary>WAVファイル</summary>
        WavFile
    }
}
