/*
 * Base class for one measuring device, owning the channel list, the per-unit type table, interface
 * settings and acquisition counts, with defaults that derived meters override. The constructor
 * sizes ChList and the unit table from the virtual SupportChNum and SupportUnitNum, which
 * ReadStream and GetUnitType later rely on. A session runs DoConnect, then DoWriteSetting to fix
 * which channels are used, then the measurement actions; DoClose resets the interface state. The
 * action methods throw unless a derived class overrides them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// 測定器のテーブルを管理するクラス
    /// </summary>
    public class MeterBase : ICloneable
    {
        #region 関数(実装推奨)

        /// <summary>
        /// オブジェクトを複製する。
        /// </summary>
        /// <returns>複製されたオブジェクト</returns>
        public virtual object Clone()
        {
            // MemberwiseClone copies references, so the mutable parts are replaced below;
            // Interface, RomVersion and MonitValue remain shared with the original.
            MeterBase cloned = this.MemberwiseClone() as MeterBase;

            cloned.IFParam = (InterfaceParam)IFParam.Clone();
            cloned.unitType = (MeasUnitType[])unitType.Clone();
            cloned.ChList = new List<ChMeas>();
            cloned.ChList.Capacity = ChList.Count;
            foreach (ChMeas item in ChList)
            {
                ChMeas clones = item.Clone() as ChMeas;
                // Each copied channel is pointed at the clone; otherwise it would still refer to
                // this meter.
                clones.Meter = cloned;
                cloned.ChList.Add(clones);
            }
            // UseChs may be null, and then stays null in the clone.
            cloned.UseChs = (int[])UseChs?.Clone();
            return cloned;
        }

        #endregion

        #region プロパティ・フィールド(使用推奨)

        /// <summary>
        /// 測定器の名称
        /// </summary>
        public virtual string Name => @"MeterBase";

        /// <summary>
        /// サポートする測定器数
        /// </summary>
        public virtual int SupportMeterNum => 1;

        /// <summary>
        /// サポートするチャンネル数
        /// </summary>
        public virtual int SupportChNum => 1000;

        /// <summary>
        /// サポートする測定単位数
        /// </summary>
        public virtual int SupportUnitNum => 1;

        /// <summary>
        /// サポートする全チャンネル数
        /// </summary>
        public int SupportChAll => SupportMeterNum * SupportChNum;

        /// <summary>
        /// サポートする測定単位のチャンネル数
        /// </summary>
        public int SupportChUnit => SupportChNum / SupportUnitNum;

        /// <summary>
        /// サポートするI/F
        /// </summary>
        public virtual short SupportInterface => 7;

        /// <summary>
        /// 測定I/F
        /// </summary>
        public InterfaceType IFType;

        /// <summary>
        /// I/Fパラメータ
        /// </summary>
        public InterfaceParam IFParam;

        /// <summary>
        /// I/Fが接続されている状態か？
        /// </summary>
        public bool IsEnableInterface { get; private set; }

        /// <summary>
        /// 速い測定時のサンプリング間隔msec
        /// </summary>
        public virtual float FastClock => 1;

        /// <summary>
        /// 遅い測定時のサンプリング間隔msec
        /// </summary>
        public virtual float SlowClock => 10000;

        /// <summary>
        /// サンプリング間隔msec
        /// </summary>
        public float ClockMSec { get; protected set; }

        /// <summary>
        /// サポートする測定データ数
        /// </summary>
        public virtual int SupportADNum => 64000000;

        /// <summary>
        /// 測定データ数
        /// </summary>
        public int ADDataNum;

        /// <summary>
        /// トリガより前に測る測定データ数
        /// </summary>
        public int PreDataNum;

        /// <summary>
        /// ハードカードが差し込まれているか？
        /// </summary>
        public virtual bool IsCardInsert => false;

        /// <summary>
        /// ハードカードに置かれているチャンネルドライバの単位(ch) or CardSpace<=0ならハードカード無し
        /// </summary>
        public virtual int CardSpace => -1;

        /// <summary>
        /// 指定された測定単位の型名リスト
        /// </summary>
        private MeasUnitType[] unitType;

        /// <summary>
        /// 測定器のシリアルコード文字列
        /// </summary>
        public string SerialCode { get; protected set; }

        /// <summary>
        /// チャンネルリストオブジェクト
        /// </summary>
        public List<ChMeas> ChList;

        /// <summary>
        /// インターフェースオブジェクト
        /// </summary>
        protected InterfaceBase Interface;

        /// <summary>
        /// ファームウエアの版数
        /// </summary>
        protected Version RomVersion;

        /// <summary>
        /// サポートする測定単位のビットフィールド
        /// </summary>
        public virtual uint SupportUnitType => 0;

        /// <summary>
        /// ディスプレイ制御用のDAーCh割り当て情報を作成済みか？
        /// </summary>
        public bool IsCreateDadisp { get; protected set; }

        /// <summary>
        /// N:Total読み込みサイズ(unit)
        /// </summary>
        public int ReadTotalSize { get; protected set; }

        /// <summary>
        /// N:読み込み完了済サイズ(unit)
        /// </summary>
        public int ReadCompleteSize { get; protected set; }

        /// <summary>
        /// Open扱いのチャンネルNo
        /// </summary>
        public int[] UseChs;

        /// <summary>
        /// モニタ値
        /// </summary>
        public float[] MonitValue;

        /// <summary>
        /// Openを閉じる動作をする前に強制的に削除するインスタンスがあるか?
        /// </summary>
        public static bool IsOpenToDel;

        /// <summary>
        /// Readを切り上げて強制的に停止を完了させる
        /// </summary>
        public static bool IsReadToDel;

        #endregion

        #region Property(サポートしない)

        /// <summary>
        /// 測定状態
        /// </summary>
        public virtual MeasStatus MeasStatus => MeasStatus.Standby;

        #endregion

        #region 関数

        /// <summary>
        /// Runs the overrides of SupportChNum and SupportUnitNum while the derived object is still
        /// being built, so those overrides must not depend on fields set in a derived constructor.
        /// Each channel gets Ch equal to its list index and a back-reference to this meter.
        /// </summary>
        public MeterBase()
        {
            IFType = InterfaceType.LAN;
            IFParam = new InterfaceParam();
            // The default 1.0 equals FastClock, the low end of the default CheckClock range.
            ClockMSec = 1.0f;
            ADDataNum = 10000;
            PreDataNum = 0;
            ChList = new List<ChMeas>();
            ChList.Capacity = SupportChNum;
            for (int i = 0; i < SupportChNum; i++)
            {
                ChMeas mes = new ChMeas();
                mes.Meter = this;
                mes.Ch = i;
                ChList.Add(mes);
            }
            unitType = new MeasUnitType[SupportUnitNum];
            for (int i = 0; i < unitType.Length; i++)
                SetUnitType(i, MeasUnitType.Nothing);
            IsEnableInterface = false;
            Interface = null;
            RomVersion = null;
            UseChs = null;
            MonitValue = null;
            SerialCode = string.Empty;
            IsCreateDadisp = false;
            ReadTotalSize = 0;
            ReadCompleteSize = 0;
        }

        /// <summary>
        /// 指定された測定単位の型名を取得
        /// </summary>
        public MeasUnitType GetUnitType(int iUnit) => unitType[iUnit];

        /// <summary>
        /// 指定された測定単位の型名を設定
        /// </summary>
        public virtual void SetUnitType(int iUnit, MeasUnitType type)
        {
            // iUnit must lie in 0..SupportUnitNum-1, matching the array sized by the constructor.
            unitType[iUnit] = type;
        }

        /// <summary>
        /// 並び替え後の指定演算データの番号
        /// </summary>
        public virtual int DispCh(int iCh) => iCh;

        /// <summary>
        /// サンプリング時間msecが適正か？
        /// </summary>
        public virtual bool CheckClock(float msec) => FastClock <= msec && msec <= SlowClock;

        /// <summary>
        /// サンプリング時間を適正に設定
        /// </summary>
        public virtual bool SetClock(float msec)
        {
            // An out-of-range value leaves ClockMSec unchanged; with the defaults, 0.5 is rejected
            // and 1 through 10000 are accepted.
            if (!CheckClock(msec))
                return false;
            ClockMSec = msec;
            return true;
        }

        /// <summary>
        /// 測定器設定のエラー文字列取得 【エラー無しの場合は空文字列】
        /// </summary>
        public virtual string GetSettingError()
        {
            // Checks run in order and the first failure is returned. First the data count must be
            // in 1..SupportADNum. Next PreDataNum must be below ADDataNum, so 10000 data with
            // 10000 pre-trigger fails. Last, every channel's IsSafe flags are checked.
            if (ADDataNum < 1 || SupportADNum < ADDataNum)
                return Properties.Resources.ErrADDataNum;
            if (ADDataNum <= PreDataNum)
                return Properties.Resources.ErrPreDataNum;
            foreach (ChMeas ch in ChList)
            {
                if (!ch.IsSafeDecimal || !ch.IsSafeSensor || !ch.IsSafeRange || !ch.IsSafeLPFVal ||
                    !ch.IsSafeLPFType || !ch.IsSafeHPFVal)
                {
                    return Properties.Resources.ErrChSetting;
                }
            }
            // An empty string means no error was found.
            return string.Empty;
        }

        /// <summary>
        /// 測定器情報のストリーム書き込み
        /// </summary>
        public virtual void WriteStream(Stream stream)
        {
            // The writer leaves the stream open and is disposed at the end of the block. The
            // nested WriteStream calls write into the same stream in between, so the order here is
            // the format ReadStream expects.
            using (BinaryWriter writer = new BinaryWriter(stream, Encoding.Unicode, true))
            {
                // I/F
                writer.Write((uint)IFType);

                // サンプリングレート
                writer.Write(ClockMSec);

                // 測定データ数
                writer.Write(ADDataNum);

                // プリトリガ
                writer.Write(PreDataNum);

                // 単位
                for (int i = 0; i < SupportUnitNum; i++)
                    writer.Write((uint)unitType[i]);

                // Interface parameters follow the unit table, then each channel as its type full
                // name plus its own data.
                IFParam.WriteStream(stream);

                // チャンネル
                foreach (ChMeas ch in ChList)
                {
                    writer.Write(ch.GetType().FullName);
                    ch.WriteStream(stream);
                }
            }
        }

        /// <summary>
        /// 測定器情報のストリーム読み込み
        /// </summary>
        public virtual void ReadStream(Stream stream, Version version)
        {
            // Must read exactly what WriteStream wrote, in the same order; version is passed on to
            // IFParam and to each channel.
            using (BinaryReader reader = new BinaryReader(stream, Encoding.Unicode, true))
            {
                // I/F
                IFType = (InterfaceType)(short)reader.ReadInt32();

                // サンプリングレート
                ClockMSec = reader.ReadSingle();

                // 測定データ数
                ADDataNum = reader.ReadInt32();

                // プリトリガ
                PreDataNum = reader.ReadInt32();

                // 単位
                for (int i = 0; i < SupportUnitNum; i++)
                    unitType[i] = (MeasUnitType)reader.ReadInt32();

                IFParam.ReadStream(stream, version);

                // チャンネル
                for (int i = 0; i < SupportChNum; i++)
                {
                    // Exactly SupportChNum channels are read, each replacing ChList at the same
                    // index, so the list must already hold that many entries, as the constructor
                    // ensures. The saved type name picks the channel class.
                    string str = reader.ReadString();
                    ChMeas ch = Activator.CreateInstance(Type.GetType(str)) as ChMeas;
                    // Meter is set first, so the channel's Meter is already in place when its
                    // ReadStream runs.
                    ch.Meter = this;
                    ch.ReadStream(stream, version);
                    ChList[i] = ch;
                }
            }
        }

        /// <summary>
        /// 測定器との接続をする
        /// </summary>
        public virtual void DoConnect()
        {
            try {
                // Any earlier connection is closed first, so a reconnect does not leave the old
                // interface open.
                DoClose();
                Interface = InterfaceBase.CreateInterface(IFType);
                Interface.Connect(IFParam);
                IsEnableInterface = true;
            }
            catch (Exception)
            {
                // On failure the partly made interface is closed and IsEnableInterface is reset to
                // false before the exception is rethrown.
                DoClose();
                throw;
            }
        }

        /// <summary>
        /// 測定器との接続をクローズする
        /// </summary>
        public virtual void DoClose()
        {
            IsEnableInterface = false;
            IsCreateDadisp = false;
            // Clearing UseChs drops this meter from MeterArray.GetUseNumbers until DoWriteSetting
            // runs again.
            UseChs = null;
            // Interface may already be null, so a second call only resets the flags.
            if (Interface != null) {
                Interface.Close();
                Interface = null;
            }
        }

        /// <summary>
        /// 設定内容を反映する。
        /// </summary>
        public virtual void DoWriteSetting()
        {
            List<int> verifyChs = new List<int>();
            foreach (ChMeas ch in ChList)
            {
                // A channel counts only if its type supports use and Use is set; its Ch, the local
                // index, is stored.
                if (ch.IsSupportUse && ch.Use) {
                    verifyChs.Add(ch.Ch);
                }
            }
            UseChs = verifyChs.ToArray();
            // One monitor slot per used channel, in the same order as UseChs. The array is new on
            // each call, so earlier values are dropped.
            MonitValue = new float[verifyChs.Count];
        }

        /// <summary>
        /// 機器内にある現在設定されている単位の型名をすべて読み出す 【対応しない時はnull返し】
        /// </summary>
        /// <returns>読み出した値</returns>
        public virtual MeasUnitType[] DoReadUnitTypes() => null;
        #endregion

        #region 動作関数

        /// <summary>
        /// モニタ測定
        /// </summary>
        public virtual void DoMonitor() { throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name); }

        /// <summary>
        /// 初期化バランス
        /// </summary>
        public virtual void DoInitBalance(int[] chs) { throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name); }

        /// <summary>
        /// ステータスを取得
        /// </summary>
        public virtual void DoStatus() { throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name); }

        /// <summary>
        /// 動的測定。
        /// </summary>
        public virtual void DoDynamicMeas() { throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name); }

        /// <summary>
        /// 測定を強制的に停止
        /// </summary>
        public virtual void DoHolt() { throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name); }

        /// <summary>
        /// 波形データを取得する
        /// </summary>
        public virtual void DoReadDadisp() { throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name); }

        /// <summary>
        /// ソフトトリガデータ数&プリトリガデータ数を書き込む
        /// </summary>
        public virtual void DoWriteDataNum(int data, int pre) { throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name); }

        /// <summary>
        /// トリガスレッショルドレベル 同時測定の機能
        /// </summary>
        public virtual void DoWriteToriggerLv(ToriggerLv[] tgls) { throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name); }

        /// <summary>
        /// トリガスレッショルドレベルトリガ動的測定開始 同時測定の機能
        /// </summary>
        public virtual void DoToriggerMeas() { throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name); }
        #endregion
    }
}
