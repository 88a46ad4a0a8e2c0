/*
 * Channel settings for the Tmr331 unit type, built on ChTmr300. Use, sensor, range and
 * low-pass-filter support are all reported as enabled. The sensor is limited to voltage and the
 * ranges to five values, and the selected range maps to a digit coefficient. CheckLPFType narrows
 * the base class check.
 */
namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// 直流チャンネルクラス(TMR-331用)
    /// </summary>
    public class ChTmr331 : ChTmr300
    {
        public override MeasUnitType MeasUnit
        {
            get { return MeasUnitType.Tmr331; }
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
            get { return SensorMode.Voltage; }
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
            // The flags are combined with |, so callers test membership bitwise; the order of the
            // terms has no meaning.
            get { return InputRange.R10000 | InputRange.R20000
                        | InputRange.R52000 | InputRange.R1000 | InputRange.R5000; }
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

        public override float DigitCoeff
        {
            get
            {
                // Scales with the range: R1000 gives 0.1 and R52000 gives 5.0. Any range outside
                // the five supported falls back to 1.0.
                switch (Range)
                {
                    case InputRange.R1000:
                        return 0.1f;
                    case InputRange.R5000:
                        return 0.5f;
                    case InputRange.R10000:
                        return 1.0f;
                    case InputRange.R20000:
                        return 2.0f;
                    case InputRange.R52000:
                        return 5.0f;
                    default:
                        return 1.0f;
                }
            }
        }

        public override bool CheckLPFType(LowPassFilter val)
        {
            if (!base.CheckLPFType(val)) return false;
            // && binds tighter than ||, so Bessel2 passes whenever the base check does, while
            // Butter2 also needs a nonzero LPFVal; with LPFVal at 0.0, Butter2 is rejected.
            return val == LowPassFilter.Bessel2 || val == LowPassFilter.Butter2 && !(LPFVal == 0.0f);
        }
    }
}
