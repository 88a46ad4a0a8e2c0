/*
 * Motion state codes: 1 to 5, plus two error values.
 */
namespace ZalviVo.DynamicMeas
{
    public enum StaMotion
    {
        Standby = 0x1,

        PreMeas = 0x2,

        PostMeas = 0x3,

        Stopping = 0x4,

        Pausing = 0x5,

        SetErr = 0x3D,

        UnitErr = 0x63
    }
}
