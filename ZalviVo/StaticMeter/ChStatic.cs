/*
 * Defines a hierarchy of channel settings. ChStatic holds the fields every channel shares. ChSub
 * adds a coefficient and an offset, ChMain extends ChSub with instrument input settings, and
 * ChDataNo extends ChStatic with one display string. Each level overrides UniqueName and
 * UniqueNumber to give its own prefix and numeric range. Each level also overrides Copy,
 * WriteStream and ReadStream by calling the base version first and then handling only its own
 * fields. Because of that chaining, a stored channel is the base fields followed by each
 * subclass's fields in inheritance order, so only a reader of the same concrete type as the writer
 * consumes exactly the bytes that were written.
 */
using System;
using System.Text;
using System.Drawing;
using System.IO;

namespace ZalviVo.StaticMeter
{
    /// <summary>
    /// 共通生データ用のチャンネルクラスです。
    /// </summary>
    public class ChStatic : ICloneable, IStreamRW
    {
        #region 定義

        /// <summary>メインチャンネル識別子。</summary>
        public const string NameMain = "CH";

        /// <summary>サブチャンネル識別子。</summary>
        public const string NameSub = "CS";

        /// <summary>エクストラチャンネル識別子。</summary>
        public const string NameExt = "CE";

        /// <summary>チャンネル番号のない識別子</summary>
        public const string NameNo = "NO";

        #endregion

        #region プロパティ

        /// <summary>チャンネル番号を設定または取得します。</summary>
        public int Ch { set; get; }

        /// <summary>チャンネルの使用状態を設定または取得します。</summary>
        public bool Use { set; get; }

        /// <summary>チャンネル名文字列を取得します。</summary>
        public string Name { set; get; }

        /// <summary>単位文字列を取得します。</summary>
        public string Unit { set; get; }

        /// <summary>表示用位置位置オフセットを設定または取得します。</summary>
        public int Point { set; get; }

        /// <summary>チャンネルの上限値を設定または取得します。</summary>
        public double LimitUp { set; get; }

        /// <summary>チャンネルの下限値を設定または取得します。</summary>
        public double LimitLow { set; get; }

        /// <summary>チャンネルのユニークな名前を取得します。</summary>
        public virtual string UniqueName
        {
            get
            {
                // The prefix comes from the localized resource table, so the result depends on
                // Resources.Culture or the current UI culture. The prefix and Ch are joined with
                // no separator: prefix P with Ch 7 gives P7.
                string name = Properties.Resources.StrExtCh;
                return string.Format("{0}{1}", name, Ch);
            }
        }

        /// <summary>チャンネルのユニークな数値を取得します。</summary>
        public virtual int UniqueNumber
        {
            // Each class adds its own offset to Ch: main channels use Ch itself, sub channels
            // 2000+Ch, this base type 3000+Ch and data-number channels 4000+Ch. So Ch 5 gives 5,
            // 2005, 3005 and 4005, and the ranges are only guaranteed not to overlap while Ch
            // stays between 0 and 999.
            get { return 3000 + Ch; }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// 新しい共通生データチャンネルクラスのインスタンスを初期化します。
        /// </summary>
        public ChStatic()
        {
            Ch = 0;
            Use = false;
            // Name and Unit start empty rather than null because WriteStream passes them to
            // BinaryWriter.Write(string), which throws on null.
            Name = string.Empty;
            Unit = string.Empty;
            Point = int.MaxValue;
            // The limits start at the extremes of double, so before any setting every finite value
            // lies between LimitLow and LimitUp.
            LimitUp = double.MaxValue;
            LimitLow = double.MinValue;
        }

        #endregion   

        #region インターフェース実装

        /// <summary>
        /// 現在のインスタンスのクローンを作成します。
        /// </summary>
        public virtual object Clone()
        {
            // MemberwiseClone copies the fields of the runtime type, so a ChMain or ChDataNo clone
            // keeps its subclass fields even though only this class implements Clone. Reference
            // fields such as the strings are shared with the original, not duplicated.
            return MemberwiseClone();
        }

        #endregion  

        #region 関数

        /// <summary>
        /// 別のインスタンスの複製を作成します。  
        /// </summary>
        /// <param name="source">チャンネルデータ</param>
        public virtual void Copy(object source)
        {
            // A source that is not a ChStatic, null included, leaves this instance unchanged.
            // Subclasses call this first and then apply their own fields only when the source is
            // of their type.
            ChStatic data = source as ChStatic;
            if (data == null) return;
            Ch = data.Ch;
            Use = data.Use;
            Name = data.Name;
            Unit = data.Unit;
            Point = data.Point;
            LimitUp = data.LimitUp;
            LimitLow = data.LimitLow;
        }

        /// <summary>
        /// チャンネルデータ構造体をストリームに書き込みます。
        /// </summary>
        /// <param name="stream">書き込みストリーム</param>
        public virtual void WriteStream(Stream stream)
        {
            // The writer encodes strings as UTF-16 and is created with leaveOpen true. Disposing
            // it flushes the bytes without closing the stream, which lets a subclass override open
            // its own writer afterwards and append its fields.
            using (BinaryWriter writer = new BinaryWriter(stream, Encoding.Unicode, true))
            {
                // Layout: Int32 Ch (4 bytes), Boolean Use (1 byte), Name and Unit as
                // length-prefixed strings, Int32 Point, then the two doubles (8 bytes each).
                writer.Write(Ch);
                writer.Write(Use);
                writer.Write(Name);
                writer.Write(Unit);
                writer.Write(Point);
                writer.Write(LimitUp);
                writer.Write(LimitLow);
            }
        }

        /// <summary>
        /// チャンネルデータ構造体をストリームから読み出します。
        /// </summary>
        /// <param name="stream">読み出しストリーム</param>
        /// <param name="version">バージョン</param>
        public virtual void ReadStream(Stream stream, Version version)
        {
            // Reads the fields in the same order and widths that WriteStream writes them. A change
            // on one side must be mirrored on the other, or every later field and channel in the
            // stream is misread.
            using (BinaryReader reader = new BinaryReader(stream, Encoding.Unicode, true))
            {
                Ch = reader.ReadInt32();
                Use = reader.ReadBoolean();
                // ReadString expects the length prefix written by BinaryWriter.Write(string) in
                // the same UTF-16 encoding.
                Name = reader.ReadString();
                Unit = reader.ReadString();
                Point = reader.ReadInt32();
                LimitUp = reader.ReadDouble();
                LimitLow = reader.ReadDouble();
            }
        }

        #endregion
    }

    /// <summary>
    /// サブチャンネル及びエクストラチャンネル用のチャンネルクラスです。
    /// </summary>
    public class ChSub : ChStatic
    {
        #region プロパティ

        /// <summary>係数値を設定または取得します。</summary>
        public double Coeff { set; get; }

        /// <summary>代入値を設定または取得します。</summary>
        public double Offset { set; get; }

        /// <summary>
        /// チャンネルのユニークな名前を取得します。
        /// </summary>
        public override string UniqueName
        {
            get
            {
                string name = Properties.Resources.StrSubCh;
                return string.Format("{0}{1}", name, Ch);
            }
        }

        /// <summary>チャンネルのユニークな数値を取得します。</summary>
        public override int UniqueNumber
        {
            // Sub channels take the 2000 range, above main channels and below this class's base
            // range.
            get { return 2000 + Ch; }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// 新しいサブないし、エクストラチャンネルクラスのインスタンスを初期化します。
        /// </summary>
        public ChSub()
        {
            // ChMain inherits these defaults, because this constructor runs before the ChMain
            // constructor body.
            Coeff = 1;
            Offset = double.MaxValue;
        }

        #endregion    

        #region 関数

        /// <summary>
        /// 別のクラスの複製を作成します。  
        /// </summary>
        /// <param name="source">チャンネルデータ</param>
        public override void Copy(object source)
        {
            // The base fields are copied even when the source is a plain ChStatic. Coeff and
            // Offset change only if the source is also a ChSub, so copying a ChStatic into a ChSub
            // keeps the old coefficient and offset.
            base.Copy(source);
            ChSub data = source as ChSub;
            if (data == null) return;
            Coeff = data.Coeff;
            Offset = data.Offset;
        }

        /// <summary>
        /// チャンネルデータ構造体をストリームに書き込みます。
        /// </summary>
        /// <param name="stream">書き込みストリーム</param>
        public override void WriteStream(Stream stream)
        {
            // The base fields are written first, then Coeff and Offset as two 8-byte doubles,
            // adding 16 bytes after the ChStatic layout.
            base.WriteStream(stream);
            using (BinaryWriter writer = new BinaryWriter(stream, Encoding.Unicode, true))
            {
                writer.Write(Coeff);
                writer.Write(Offset);
            }
        }

        /// <summary>
        /// チャンネルデータ構造体をストリームから読み出します。
        /// </summary>
        /// <param name="stream">読み出しストリーム</param>
        /// <param name="version">バージョン</param>
        public override void ReadStream(Stream stream, Version version)
        {
            // Base fields must be read before Coeff and Offset to match the order WriteStream
            // uses.
            base.ReadStream(stream, version);
            using (BinaryReader reader = new BinaryReader(stream, Encoding.Unicode, true))
            {
                Coeff = reader.ReadDouble();
                Offset = reader.ReadDouble();
            }
        }

        #endregion
    }

    /// <summary>
    /// メインチャンネル用のチャンネルクラスです。
    /// </summary>
    public class ChMain : ChSub
    {
        #region プロパティ

        /// <summary>スイッチボックスの種類を設定または取得します。</summary>
        public SwitchBox BoxType { set; get; }

        /// <summary>スタティックセンサタイプを設定または取得します。</summary>
        public StaticSensor SensorTypeS { set; get; }

        /// <summary>ネットワークIDを設定または取得します。</summary>
        public int RenreniaNetID { set; get; }

        /// <summary>レンジ専用のメジャーモードを設定または取得します。</summary>
        public MajorMode MajorType { set; get; }

        /// <summary>動歪の入力タイプを設定または取得します。</summary>
        public DynamicSensor SensorTypeD { set; get; }

        /// <summary>入力レンジを設定または取得します。</summary>
        public InputRange RangeType { set; get; }

        /// <summary>ローパス設定値を設定または取得します。</summary>
        public float LPFVal { set; get; }

        /// <summary>ローパスフィルタタイプを設定または取得します。</summary>
        public LowPassFilter LPFType { set; get; }

        /// <summary>ハイパス設定値を設定または取得します。</summary>
        public float HPFVal { set; get; }

        /// <summary>内部補償有無を設定または取得します。</summary>
        public bool IntRJC { set; get; }

        /// <summary>
        /// チャンネルのユニークな名前を取得します。
        /// </summary>
        public override string UniqueName
        {
            get
            {
                string name = Properties.Resources.StrMainCh;
                return string.Format("{0}{1}", name, Ch);
            }
        }

        /// <summary>チャンネルのユニークな数値を取得します。</summary>
        public override int UniqueNumber
        {
            // Main channels return Ch unchanged, so they take the lowest range of unique numbers.
            get { return Ch; }
        }

        #endregion  

        #region コンストラクタ

        /// <summary>
        /// 新しいメインチャンネルクラスのインスタンスを初期化します。
        /// </summary>
        public ChMain()
        {
            // These assignments run after the ChStatic and ChSub constructors, so a new ChMain
            // also carries Coeff 1, Offset double.MaxValue and the base defaults.
            BoxType = SwitchBox.Nothing;
            SensorTypeS = StaticSensor.Nothing;
            RenreniaNetID = int.MaxValue;
            MajorType = MajorMode.Nothing;
            SensorTypeD = DynamicSensor.Bridge2V;
            RangeType = InputRange.R20000;
            LPFVal = 0;
            LPFType = LowPassFilter.Bessel2;
            HPFVal = 0;
            IntRJC = true;
        }

        #endregion

        #region 関数

        /// <summary>
        /// 別のクラスの複製を作成します。  
        /// </summary>
        /// <param name="source">チャンネルデータ</param>
        public override void Copy(object source)
        {
            // Only a ChMain source supplies the input settings below. A ChSub source updates the
            // base and coefficient fields and leaves these settings as they were.
            base.Copy(source);
            ChMain data = source as ChMain;
            if (data == null) return;
            BoxType = data.BoxType;
            SensorTypeS = data.SensorTypeS;
            RenreniaNetID = data.RenreniaNetID;
            MajorType = data.MajorType;
            SensorTypeD = data.SensorTypeD;
            RangeType = data.RangeType;
            LPFVal = data.LPFVal;
            LPFType = data.LPFType;
            HPFVal = data.HPFVal;
            IntRJC = data.IntRJC;
        }

        /// <summary>
        /// チャンネルデータ構造体をストリームに書き込みます。
        /// </summary>
        /// <param name="stream">書き込みストリーム</param>
        public override void WriteStream(Stream stream)
        {
            // Each enum is written at a fixed width chosen by its cast, and ReadStream reads the
            // same width back. Changing a cast changes the stored layout, so data written before
            // the change no longer reads correctly.
            base.WriteStream(stream);
            using (BinaryWriter writer = new BinaryWriter(stream, Encoding.Unicode, true))
            {
                // Widths after the ChSub block are BoxType 2 bytes, SensorTypeS 8, RenreniaNetID
                // 4, MajorType 2, SensorTypeD 4, RangeType 4, LPFVal 4, LPFType 4, HPFVal 4 and
                // IntRJC 1, for 37 bytes in all.
                writer.Write((ushort)BoxType);
                writer.Write((ulong)SensorTypeS);
                writer.Write(RenreniaNetID);
                writer.Write((ushort)MajorType);
                writer.Write((uint)SensorTypeD);
                writer.Write((uint)RangeType);
                writer.Write(LPFVal);
                writer.Write((uint)LPFType);
                writer.Write(HPFVal);
                writer.Write(IntRJC);
            }
        }

        /// <summary>
        /// チャンネルデータ構造体をストリームから読み出します。
        /// </summary>
        /// <param name="stream">読み出しストリーム</param>
        /// <param name="version">バージョン</param>
        public override void ReadStream(Stream stream, Version version)
        {
            // Each raw integer is cast straight to its enum, so a stored value that matches no
            // named member is kept as it is rather than rejected.
            base.ReadStream(stream, version);
            using (BinaryReader reader = new BinaryReader(stream, Encoding.Unicode, true))
            {
                BoxType = (SwitchBox)reader.ReadUInt16();
                SensorTypeS = (StaticSensor)reader.ReadUInt64();
                RenreniaNetID = reader.ReadInt32();
                MajorType = (MajorMode)reader.ReadUInt16();
                SensorTypeD = (DynamicSensor)reader.ReadUInt32();
                RangeType = (InputRange)reader.ReadUInt32();
                LPFVal = reader.ReadSingle();
                LPFType = (LowPassFilter)reader.ReadUInt32();
                HPFVal = reader.ReadSingle();
                IntRJC = reader.ReadBoolean();
            }
        }
        #endregion          
    }

    /// <summary>
    /// データNo.用のチャンネルクラスです。
    /// </summary>
    public class ChDataNo:ChStatic
    {
        #region プロパティ

        /// <summary>
        /// 結果データ項目に表示する文字列。
        /// </summary>
        public string Function { set; get; }

        /// <summary>
        /// チャンネルのユニークな名前を取得します。
        /// </summary>
        public override string UniqueName
        {
            get
            {
                string name = Properties.Resources.StrDataNo;
                return string.Format("{0}{1}", name, Ch);
            }
        }

        /// <summary>チャンネルのユニークな数値を取得します。</summary>
        public override int UniqueNumber
        {
            // Data-number channels take the 4000 range, above every other channel kind.
            get { return 4000 + Ch; }
        }

        #endregion  

        #region コンストラクタ

        /// <summary>
        /// 新しいデータNo.チャンネルクラスのインスタンスを初期化します。
        /// </summary>
        public ChDataNo()
        {
            // Function starts empty rather than null so that WriteStream can write it.
            Function = string.Empty;
        }

        #endregion

        #region 関数

        /// <summary>
        /// 別のクラスの複製を作成します。  
        /// </summary>
        /// <param name="source">チャンネルデータ</param>
        public override void Copy(object source)
        {
            // Function is copied only from another ChDataNo; any other ChStatic source updates the
            // base fields alone.
            base.Copy(source);
            ChDataNo data = source as ChDataNo;
            if (data == null) return;
            Function = data.Function;
        }

        /// <summary>
        /// チャンネルデータ構造体をストリームに書き込みます。
        /// </summary>
        /// <param name="stream">書き込みストリーム</param>
        public override void WriteStream(Stream stream)
        {
            // The record is the ChStatic layout followed by Function as one length-prefixed UTF-16
            // string. Since this class derives from ChStatic and not ChSub, it has no Coeff or
            // Offset.
            base.WriteStream(stream);
            using (BinaryWriter writer = new BinaryWriter(stream, Encoding.Unicode, true))
            {
                writer.Write(Function);
            }
        }

        /// <summary>
        /// チャンネルデータ構造体をストリームから読み出します。
        /// </summary>
        /// <param name="stream">読み出しストリーム</param>
        /// <param name="version">バージョン</param>
        public override void ReadStream(Stream stream, Version version)
        {
            // Reads in the order WriteStream uses: base fields first, then the single Function
            // string.
            base.ReadStream(stream, version);
            using (BinaryReader reader = new BinaryReader(stream, Encoding.Unicode, true))
            {
                Function = reader.ReadString();
            }
        }

        #endregion
    }
}
