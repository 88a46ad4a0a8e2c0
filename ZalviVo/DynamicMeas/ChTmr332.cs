/*
 * Channel settings for the Tmr332 unit type on top of ChTmr300, adding thermocouple sensors and
 * RJC support to voltage input. Each Check method first requires the base check to pass and then
 * narrows the choice by the channel's current Sensor, so the sensor should be set before range and
 * filter values are checked. Odd-numbered channels are also tied to the sensor family of the even
 * channel just before them.
 */
namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// 直流チャンネルクラス(TMR-332用)
    /// </summary>
    public class ChTmr332 : ChTmr300
    {
        public override MeasUnitType MeasUnit
        {
            get { return MeasUnitType.Tmr332; }
        }

        public override bool IsSupportUse
        {
            get { return true; }
        }

        public override bool IsSupportSensor
        {
            get { return true; }
        }

        public override SensorMode SupportSensor
        {
            get { return SensorMode.Voltage | SensorMode.ThermoT | SensorMode.ThermoK | SensorMode.ThermoJ; }
        }

        public override bool IsSupportRange
        {
            get { return true; }
        }

        /// <summary>
        /// サポート測定レンジのビットフィールド
        /// </summary>
        public override InputRange SupportRange
        {
            get { return InputRange.R20000 | InputRange.R600 | InputRange.R1300; }
        }

        public override bool IsSupportLPFVal
        {
            get { return true; }
        }

        public override bool IsSupportLPFType
        {
            get { return true; }
        }

        public override LowPassFilter SupportLPFType
        {
            get { return LowPassFilter.Bessel2 | LowPassFilter.Butter2; }
        }

        public override bool IsSupportRJC
        {
            get { return true; }
        }

        public override float DigitCoeff
        {
            get
            {
                // Depends on the sensor rather than the range: voltage gives 2.0, any of the three
                // thermocouples gives 0.1, and an unmatched value gives 1.0.
                switch (Sensor)
                {
                    case SensorMode.Voltage:
                        return 2.0f;

                    case SensorMode.ThermoT:
                    case SensorMode.ThermoK:
                    case SensorMode.ThermoJ:
                        return 0.1f;

                    default:
                        return 1.0f;
                }
            }
        }

        public override bool CheckSensor(SensorMode val)
        {
            bool ret = base.CheckSensor(val);
            // Even channels, and any value the base rejects, return the base result unchanged;
            // only odd channels go on to the pairing rule.
            if (!ret || Ch % 2 == 0)
            {
                return ret;
            }

            // Ｈチャンネルの時は、Ｌチャンネルのセンサー設定に合わせる
            switch (Meter.ChList[Ch - 1].Sensor)
            {
                case SensorMode.Voltage:
                    return val == SensorMode.Voltage;
                case SensorMode.ThermoT:
                case SensorMode.ThermoK:
                case SensorMode.ThermoJ:
                    return val == SensorMode.ThermoT || val == SensorMode.ThermoK || val == SensorMode.ThermoJ;
                default:
                    return true;
            }
        }

        public override bool CheckRange(InputRange val)
        {
            if (!base.CheckRange(val)) return false;
            // One range set per sensor: voltage allows only R20000, ThermoT only R600, and ThermoK
            // and ThermoJ either R600 or R1300.
            switch (Sensor)
            {
                case SensorMode.Voltage:
                    return val == InputRange.R20000;
                case SensorMode.ThermoT:
                    return val == InputRange.R600;
                case SensorMode.ThermoK:
                case SensorMode.ThermoJ:
                    return val == InputRange.R600 || val == InputRange.R1300;
                default:
                    return true;
            }
        }

        public override bool CheckLPFVal(float val)
        {
            if (!base.CheckLPFVal(val)) return false;
            switch (Sensor)
            {
                case SensorMode.ThermoT:
                case SensorMode.ThermoK:
                case SensorMode.ThermoJ:
                    // Thermocouple inputs only accept an LPF value of 0; voltage keeps whatever
                    // the base allows.
                    return val == 0;
                default:
                    return true;
            }
        }

        public override bool CheckLPFType(LowPassFilter val)
        {
            if (!base.CheckLPFType(val)) return false;
            switch (Sensor)
            {
                case SensorMode.Voltage:
                    // As in ChTmr331, Bessel2 passes directly and Butter2 also needs a nonzero
                    // LPFVal, because && binds before ||.
                    return val == LowPassFilter.Bessel2 || val == LowPassFilter.Butter2 && !(LPFVal == 0.0f);
                case SensorMode.ThermoT:
                case SensorMode.ThermoK:
                case SensorMode.ThermoJ:
                    // Thermocouples are limited to Bessel2.
                    return val == LowPassFilter.Bessel2;
                default:
                    return true;
            }
        }
    }
}
