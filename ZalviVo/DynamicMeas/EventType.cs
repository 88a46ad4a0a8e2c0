/*
 * Job reply states; later members outrank earlier ones when replies are merged.
 */
namespace ZalviVo.DynamicMeas
{
    /// <summary>ThreadEvent発火時の動作時状態</summary>
    public enum EventType
    {
        Initial,
        Complete,
        Cancel,
        Error
    }
}
