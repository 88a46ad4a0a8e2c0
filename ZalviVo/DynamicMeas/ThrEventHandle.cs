namespace ZalviVo.DynamicMeas
{
    /// <summary>スレッド処理結果の通知</summary>
    public delegate void ThrEventHandle(object sender, ThrEventArgs e);
}
