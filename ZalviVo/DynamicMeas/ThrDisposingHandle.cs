namespace ZalviVo.DynamicMeas
{
    /// <summary>スレッド廃棄の通知</summary>
    public delegate void ThrDisposingHandle(object sender, int idThr);
}
