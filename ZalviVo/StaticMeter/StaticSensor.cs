/*
 * Lists the sensor types for a data logger channel, each as its own bit so several can be combined
 * in one mask. Every member carries a display text through StringValue and an integer through
 * ParamInt, and that integer does not follow the bit position. For example, Gage4 is bit 8 (value
 * 256) with ParamInt 16, and TempT is bit 13 with ParamInt 20. The underlying type is ulong, while
 * the members use bits 0 to 27 only.
 */
namespace ZalviVo.StaticMeter
{
    /// <summary>データロガーセンサ番号</summary>
    public enum StaticSensor : ulong
    {
        /// <summary>
        /// Nothing is the only member with value 0, so it stands for the empty mask. It has an
        /// empty text and ParamInt −1, which sets it apart from every sensor code, all of which are
        /// positive. HasFlag(Nothing) is true for any value, since HasFlag only checks that the
        /// argument's bits are all set.
        /// </summary>
        [StringValue(""), ParamInt(-1)]
        Nothing = 0,

        /// <summary>1G 4W 120Ω</summary>
        [StringValue("1G4W 120Ω"), ParamInt(5)]
        G1W4R120 = (1u << 0),

        /// <summary>1G 4W 240Ω</summary>
        [StringValue("1G4W 240Ω"), ParamInt(6)]
        G1W4R240 = (1u << 1),

        /// <summary>1G 4W 350Ω</summary>
        [StringValue("1G4W 350Ω"), ParamInt(7)]
        G1W4R350 = (1u << 2),

        /// <summary>1G 3W 120Ω</summary>
        [StringValue("1G3W 120Ω"), ParamInt(11)]
        G1W3R120 = (1u << 3),

        /// <summary>1G 3W 240Ω</summary>
        [StringValue("1G3W 240Ω"), ParamInt(12)]
        G1W3R240 = (1u << 4),

        /// <summary>1G 3W 350Ω</summary>
        [StringValue("1G3W 350Ω"), ParamInt(13)]
        G1W3R350 = (1u << 5),

        /// <summary>2G半ブリッジ</summary>
        [StringValue("2GAGE COMMON"), ParamInt(14)]
        Gage2Com = (1u << 6),

        /// <summary>2Gフル</summary>
        [StringValue("2GAGE"), ParamInt(15)]
        Gage2 = (1u << 7),

        /// <summary>4G</summary>
        [StringValue("4GAGE"), ParamInt(16)]
        Gage4 = (1u << 8),

        /// <summary>4G 350Ω</summary>
        [StringValue("4G C350Ω"), ParamInt(17)]
        Gage4R350 = (1u << 9),

        /// <summary>4G電圧</summary>
        [StringValue("4G 0-2V"), ParamInt(18)]
        Gage4V02 = (1u << 10),

        /// <summary>4G 0.1μ</summary>
        [StringValue("4GAGE 0.1μ"), ParamInt(56)]
        Gage4u01 = (1u << 11),

        /// <summary>4G 0.1μ 350Ω</summary>
        [StringValue("4G C350Ω0.1μ"), ParamInt(57)]
        Gage4R350u01 = (1u << 12),

        /// <summary>熱電対T</summary>
        [StringValue("T(CC)"), ParamInt(20)]
        TempT = (1u << 13),

        /// <summary>熱電対K</summary>
        [StringValue("K(CA)"), ParamInt(21)]
        TempK = (1u << 14),

        /// <summary>熱電対J</summary>
        [StringValue("J(IC)"), ParamInt(22)]
        TempJ = (1u << 15),

        /// <summary>熱電対B</summary>
        [StringValue("B"), ParamInt(23)]
        TempB = (1u << 16),

        /// <summary>熱電対S</summary>
        [StringValue("S"), ParamInt(24)]
        TempS = (1u << 17),

        /// <summary>熱電対R</summary>
        [StringValue("R"), ParamInt(25)]
        TempR = (1u << 18),

        /// <summary>熱電対E</summary>
        [StringValue("E(CRC)"), ParamInt(26)]
        TempE = (1u << 19),

        /// <summary>熱電対N</summary>
        [StringValue("N"), ParamInt(27)]
        TempN = (1u << 20),

        /// <summary>直流電圧 640mV</summary>
        [StringValue("DC 640mV"), ParamInt(30)]
        DC640mV = (1u << 21),

        /// <summary>直流電圧 64V</summary>
        [StringValue("DC 64V"), ParamInt(32)]
        DC64V = (1u << 22),

        /// <summary>Pt100 3W</summary>
        [StringValue("Pt100 3W"), ParamInt(40)]
        Pt100W3 = (1u << 23),

        /// <summary>1G 3W 120Ω -50～150</summary>
        [StringValue("1G3W 120Ω-T"), ParamInt(70)]
        G1W3R120T = (1u << 24),

        /// <summary>1G 3W 240Ω -50～150</summary>
        [StringValue("1G3W 240Ω-T"), ParamInt(71)]
        G1W3R240T = (1u << 25),

        /// <summary>1G 3W 350Ω -50～150</summary>
        [StringValue("1G3W 350Ω-T"), ParamInt(72)]
        G1W3R350T = (1u << 26),

        /// <summary>RENRENIA-NET</summary>
        [StringValue("RENRENIA-NET"), ParamInt(60)]
        RenreniaNet = (1u << 27),
    }
}
