namespace ZalviVo.DynamicMeas
{
    /// <summary>センサモード</summary>
    public enum SensorMode : uint
    {
        /// <summary>ブリッジ電圧 = 2V</summary>
        [StringValue("ブリッジ電圧 2V"), ParamInt(16)]
        Bridge2V = (1u << 0),

        /// <summary>ブリッジ電圧 = 0.5V</summary>
        [StringValue("ブリッジ電圧 0.5V"), ParamInt(146)]
        Bridge05V = (1u << 1),

        /// <summary>電圧</summary>
        [StringValue("電圧"), ParamInt(33)]
        Voltage = (1u << 2),

        /// <summary>熱電対T</summary>
        [StringValue("熱電対T"), ParamInt(20)]
        ThermoT = (1u << 3),

        /// <summary>熱電対K</summary>
        [StringValue("熱電対K"), ParamInt(21)]
        ThermoK = (1u << 4),

        /// <summary>熱電対J</summary>
        [StringValue("熱電対J"), ParamInt(22)]
        ThermoJ = (1u << 5),

        /// <summary>ブリッジ電圧 = 1V</summary>
        [StringValue("ブリッジ電圧 1V"), ParamInt(17)]
        Bridge1V = (1u << 6),
    }
}
