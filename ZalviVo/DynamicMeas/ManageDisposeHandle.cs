namespace ZalviVo.DynamicMeas
{
    /// <summary>Manager廃棄の通知</summary>
    public delegate void ManageDisposeHandle();
}
