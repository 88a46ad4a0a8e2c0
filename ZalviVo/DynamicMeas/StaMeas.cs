/*
 * Measurement mode codes: Standby is zero, the others single bits.
 */
namespace ZalviVo.DynamicMeas
{
    public enum StaMeas
    {
        Standby = 0x0,

        Program = 0x80,

        FreeRun = 0x100,

        Continue = 0x200
    }
}
