/*
 * Card status codes, each with an explicit hexadecimal value.
 */
namespace ZalviVo.DynamicMeas
{
    public enum StaCard
    {
        Normal = 0x0,

        Full = 0x5,

        Nothing = 0x32,

        MountErr = 0x38,
        UnmountErr = 0x3a,

        Over = 0x3c
    }
}
