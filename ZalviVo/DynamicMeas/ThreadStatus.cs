/*
 * The four states a worker thread passes through.
 */
namespace ZalviVo.DynamicMeas
{
    /// <summary>スレッドの状態</summary>
    public enum ThreadStatus
    {
        Run,
        Pause,
        Ending,
        Dispose
    }
}
