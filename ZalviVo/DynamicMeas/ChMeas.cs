/*
 * Extends the base channel with hardware settings (channel number, use flag, shift, offset, sensor
 * mode, input range, low- and high-pass filter values, RJC) and turns raw instrument readings into
 * measured values. Each setting has a virtual IsSupport flag and, for enum settings, a Support bit
 * mask; the Check methods accept any value when the flag is false and otherwise test it against
 * the mask or a bound, and the IsSafe properties run those checks on the current values. Derived
 * channel classes override only flags, masks, checks, setters and DigitCoeff, so the calculation
 * and stream layout here serve them all.
 */
using System;
using System.IO;
using System.Text;
using ZalviVo.StaticMeter;

namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// 測定ch基底
    /// </summary>
    public class ChMeas : ChBase
    {
        // フィールド
        #region フィールド
        /// <summary>
        /// chリスト中の位置
        /// </summary>
        public int No;
        #endregion
        // ch番号
        #region ch番号
        /// <summary>
        /// ch番号
        /// </summary>
        public int Ch;
        #endregion
        // 測定器
        #region 測定器
        public MeterBase Meter;
        #endregion
        // プロパティ
        #region プロパティ
        /// <summary>
        /// 使用
        /// </summary>
        public bool Use { get; set; }
        /// <summary>
        /// シフトデータ
        /// </summary>
        public float Shift { get; set; }
        /// <summary>
        /// オフセットデータ
        /// </summary>
        public float Offset { get; set; }
        /// <summary>
        /// センサータイプ
        /// </summary>
        public SensorMode Sensor { get; set; }
        /// <summary>
        /// 入力レンジ
        /// </summary>
        public InputRange Range { get; set; }
        /// <summary>
        /// ローパスフィルタ周波数(param)
        /// </summary>
        public float LPFVal { get; set; }
        /// <summary>
        /// ローパスフィルタ種類
        /// </summary>
        public LowPassFilter LPFType { get; set; }
        /// <summary>
        /// ハイパスフィルタ時定数(time)
        /// </summary>
        public float HPFVal { get; set; }
        /// <summary>
        /// 内部RJC有効
        /// </summary>
        public bool IntRJC { get; set; }
        #endregion
        // コンストラクタ
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ChMeas()
        {
            // These defaults (Bridge2V, R20000, Bessel2, zero filter values) apply to every
            // derived channel, so a derived class whose masks exclude them reports the matching
            // IsSafe property as false until the value is set.
            Meter = null;
            No = 0;
            Ch = 0;
            Use = false;
            Shift = 0f;
            Offset = 0f;
            Sensor = SensorMode.Bridge2V;
            Range = InputRange.R20000;
            LPFVal = 0;
            LPFType = LowPassFilter.Bessel2;
            HPFVal = 0;
            IntRJC = true;
        }
        /// <summary>
        /// コピー
        /// </summary>
        /// <param name="obj">コピー元オブジェクト</param>
        public override void Copy(object obj)
        {
            // The base fields are copied first and even a plain ChBase source updates them; only a
            // ChMeas source then also fills the hardware settings below.
            base.Copy(obj);
            ChMeas source = obj as ChMeas;
            if (source == null) { return; }

            // Meter is copied by reference, so both channels point to the same meter object.
            Meter = source.Meter;
            No = source.No;
            Ch = source.Ch;
            Use = source.Use;
            Shift = source.Shift;
            Offset = source.Offset;
            Sensor = source.Sensor;
            Range = source.Range;
            LPFVal = source.LPFVal;
            LPFType = source.LPFType;
            HPFVal = source.HPFVal;
            IntRJC = source.IntRJC;
        }
        /// <summary>
        /// クローンを作成する
        /// </summary>
        /// <returns>クローンオブジェクト</returns>
        public override object Clone()
        {
            // Inherits the shallow MemberwiseClone, so the clone shares the same Meter object.
            return base.Clone();
        }
        #endregion
        // プロパティ
        #region プロパティ
        /// <summary>
        /// 単位タイプ
        /// </summary>
        public virtual MeasUnitType MeasUnit
        {
            get { return MeasUnitType.Nothing; }
        }
        /// <summary>
        /// chの使用はサポートされているか
        /// </summary>
        public virtual bool IsSupportUse
        {
            get { return false; }
        }
        /// <summary>
        /// 小数点以下表示設定のサポート
        /// </summary>
        public virtual bool IsSupportDecimal
        {
            get { return false; }
        }
        /// <summary>
        /// 小数点以下表示ch数設定の最大値をサポートする
        /// </summary>
        public virtual int SupportDecimal
        {
            // Largest decimal count accepted by CheckDecimal when IsSupportDecimal is true.
            get { return 0; }
        }
        /// <summary>
        /// 小数点以下の表示ch数
        /// </summary>
        public bool IsSafeDecimal
        {
            // Delegates to the virtual CheckDecimal, so a derived override of the check also
            // changes this result.
            get { return CheckDecimal(Decimal); }
        }
        /// <summary>
        /// センサータイプ設定のサポート
        /// </summary>
        public virtual bool IsSupportSensor
        {
            get { return false; }
        }
        /// <summary>
        /// センサータイプの設定サポート
        /// </summary>
        public virtual SensorMode SupportSensor
        {
            // A zero mask pairs with IsSupportSensor being false, which makes CheckSensor ignore
            // it.
            get { return (SensorMode)(0); }
        }
        /// <summary>
        /// センサータイプ設定値
        /// </summary>
        public bool IsSafeSensor
        {
            get { return CheckSensor(Sensor); }
        }
        /// <summary>
        /// 入力レンジ設定のサポート
        /// </summary>
        public virtual bool IsSupportRange
        {
            get { return false; }
        }
        /// <summary>
        /// 入力レンジの設定サポート
        /// </summary>
        public virtual InputRange SupportRange
        {
            get { return (InputRange)(0); }
        }
        /// <summary>
        /// 入力レンジ設定値
        /// </summary>
        public bool IsSafeRange
        {
            get { return CheckRange(Range); }
        }
        /// <summary>
        /// ローパスフィルタ周波数設定のサポート
        /// </summary>
        public virtual bool IsSupportLPFVal
        {
            get { return false; }
        }
        /// <summary>
        /// ローパスフィルタ周波数設定値
        /// </summary>
        public bool IsSafeLPFVal
        {
            get { return CheckLPFVal(LPFVal); }
        }
        /// <summary>
        /// ローパスフィルタ種類設定のサポート
        /// </summary>
        public virtual bool IsSupportLPFType
        {
            get { return false; }
        }
        /// <summary>
        /// ローパスフィルタ種類の設定サポート
        /// </summary>
        public virtual LowPassFilter SupportLPFType
        {
            get { return (LowPassFilter)(0); }
        }
        /// <summary>
        /// ローパスフィルタ種類設定値
        /// </summary>
        public bool IsSafeLPFType
        {
            get { return CheckLPFType(LPFType); }
        }
        /// <summary>
        /// ハイパスフィルタ時定数設定のサポート
        /// </summary>
        public virtual bool IsSupportHPFVal
        {
            get { return false; }
        }
        /// <summary>
        /// ハイパスフィルタ時定数設定値
        /// </summary>
        public bool IsSafeHPFVal
        {
            get { return CheckHPFVal(HPFVal); }
        }
        /// <summary>
        /// RJC設定のサポート
        /// </summary>
        public virtual bool IsSupportRJC
        {
            get { return false; }
        }
        /// <summary>
        /// 初期平衡設定のサポート
        /// </summary>
        public virtual bool IsSupportInitBalance
        {
            get { return false; }
        }
        /// <summary>
        /// デジタル値補正率
        /// </summary>
        public virtual float DigitCoeff
        {
            // Multiplier applied to the raw reading before shift and coefficients; derived
            // channels vary it by sensor and range.
            get { return 1; }
        }
        #endregion
        // メソッド
        #region メソッド
        /// <summary>
        /// 小数点以下表示ch数をチェックする
        /// </summary>
        /// <param name="val">設定値</param>
        /// <returns>設定可能であるか</returns>
        public virtual bool CheckDecimal(int val)
        {
            // Example: with support on and SupportDecimal 7, the value 7 passes and 8 fails; with
            // support off every value passes.
            return (!IsSupportDecimal || val <= SupportDecimal);
        }
        /// <summary>
        /// センサータイプをチェックする
        /// </summary>
        /// <param name="val">設定値</param>
        /// <returns>設定可能であるか</returns>
        public virtual bool CheckSensor(SensorMode val)
        {
            // HasFlag is true only when every bit of val is set in the mask, so a combined value
            // passes only if all its bits are supported, and a zero value always passes.
            return (!IsSupportSensor || SupportSensor.HasFlag(val));
        }
        /// <summary>
        /// 入力レンジをチェックする
        /// </summary>
        /// <param name="val">設定値</param>
        /// <returns>設定可能であるか</returns>
        public virtual bool CheckRange(InputRange val)
        {
            return (!IsSupportRange || SupportRange.HasFlag(val));
        }
        /// <summary>
        /// ローパスフィルタ周波数(param)をチェックする
        /// </summary>
        /// <param name="val">設定値</param>
        /// <returns>設定可能であるか</returns>
        public virtual bool CheckLPFVal(float val)
        {
            // When supported, the only rule here is that the frequency is not negative; derived
            // classes narrow this.
            return (!IsSupportLPFVal || 0 <= val);
        }
        /// <summary>
        /// ローパスフィルタ種類をチェックする
        /// </summary>
        /// <param name="val">設定値</param>
        /// <returns>設定可能であるか</returns>
        public virtual bool CheckLPFType(LowPassFilter val)
        {
            // Same mask test as CheckSensor; derived channels add further conditions on top of
            // this result.
            return (!IsSupportLPFType || SupportLPFType.HasFlag(val));
        }
        /// <summary>
        /// ハイパスフィルタ時定数(time)をチェックする
        /// </summary>
        /// <param name="val">設定値</param>
        /// <returns>設定可能であるか</returns>
        public virtual bool CheckHPFVal(float val)
        {
            // Like CheckLPFVal, only a negative time constant is refused when supported.
            return (!IsSupportHPFVal || 0 <= val);
        }
        /// <summary>
        /// ローパスフィルタ周波数(param)をセットする
        /// </summary>
        /// <param name="val">設定値</param>
        /// <returns>設定可能であるか</returns>
        public virtual bool SetLPFVal(float val)
        {
            // No check is made here; the boolean result lets overrides refuse values after
            // adjusting them.
            LPFVal = val;
            return true;
        }
        /// <summary>
        /// ハイパスフィルタ時定数(time)をセットする
        /// </summary>
        /// <param name="val">設定値</param>
        /// <returns>設定可能であるか</returns>
        public virtual bool SetHPFVal(float val)
        {
            HPFVal = val;
            return true;
        }
        #endregion

        #region IStreamRW
        /// <summary>
        /// ストリーム保存
        /// </summary>
        /// <param name="stream"></param>
        public override void WriteStream(Stream stream)
        {
            // Base fields are written first; enum settings are stored as uint, and ReadStream must
            // read the same types in this exact order to stay aligned.
            base.WriteStream(stream);
            using (BinaryWriter bw = new BinaryWriter(stream, Encoding.Unicode, true))
            {
                bw.Write(No);
                bw.Write(Ch);
                bw.Write(Use);
                bw.Write(Shift);
                bw.Write(Offset);
                bw.Write((uint)Sensor);
                bw.Write((uint)Range);
                bw.Write(LPFVal);
                bw.Write((uint)LPFType);
                bw.Write(HPFVal);
                bw.Write(IntRJC);
            }
        }
        /// <summary>
        /// ストリーム読込
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="version"></param>
        public override void ReadStream(Stream stream, Version version)
        {
            // Reads the base fields first so the stream position matches what WriteStream
            // produced; enum values are restored by casting with no range check.
            base.ReadStream(stream, version);
            using (BinaryReader br = new BinaryReader(stream, Encoding.Unicode, true))
            {
                No = br.ReadInt32();
                Ch = br.ReadInt32();
                Use = br.ReadBoolean();
                Shift = br.ReadSingle();
                Offset = br.ReadSingle();
                Sensor = (SensorMode)br.ReadUInt32();
                Range = (InputRange)br.ReadUInt32();
                LPFVal = br.ReadSingle();
                LPFType = (LowPassFilter)br.ReadUInt32();
                HPFVal = br.ReadSingle();
                IntRJC = br.ReadBoolean();
            }
        }
        #endregion

        /// <summary>
        /// 測定値を算出する
        /// </summary>
        /// <param name="rawData">測定器返信生データ</param>
        /// <returns>算出した測定値</returns>
        public virtual float CalcMeasValue(float rawData)
        {
            // Computes (raw × DigitCoeff + Shift) × Coeff + Offset with decimal intermediates
            // rather than float; for example raw 1000, DigitCoeff 0.1, Shift 0, Coeff 2 and Offset
            // 5 give (100 + 0) × 2 + 5 = 205. A NaN, infinite or out-of-range float makes the
            // decimal conversion throw an OverflowException.
            return (float)(((decimal)rawData * (decimal)DigitCoeff + (decimal)Shift) * (decimal)Coeff + (decimal)Offset);
        }
    }
}
