/*
 * Base for static measuring instruments driven by text commands over a selectable interface. It
 * holds the interface parameters, the main, sub and extended channel lists and the switch
 * settings; DoConnect opens the interface, then DoWriteSetting pushes settings in a fixed order,
 * and DoMeasure, DoReceiveMeasure and MeasureStringToValue fetch and parse readings. Every command
 * goes through WriteReadLine or WriteReadEnd, which need a live connection, and many steps walk
 * MainChs and SubChs, so those lists must be set before settings are written. Derived meters
 * override the name, the connection check and the switch commands.
 */
using System;
using System.IO;
using System.Text;

namespace ZalviVo.StaticMeter
{
    /// <summary>
    /// スタティック測定器ベース
    /// </summary>
    public class MeterStaticBase : ICloneable, IStreamRW
    {
        /// <summary>
        /// 使用インタフェース
        /// </summary>
        public InterfaceType IFType;
        /// <summary>
        /// インターフェースパラメータ
        /// </summary>
        public InterfaceParam IFParam;
        /// <summary>
        /// 測定chリスト
        /// </summary>
        public ListEx<ChMain> MainChs;
        /// <summary>
        /// 温度chリスト
        /// </summary>
        public ListEx<ChSub> SubChs;
        /// <summary>
        /// 拡張chリスト
        /// </summary>
        public ListEx<ChStatic> ExtChs;
        /// <summary>
        /// 測定器設定
        /// </summary>
        public MeterSwitch Switch;
        /// <summary>
        /// 記録ch範囲 記録・計測前に再確認したch範囲 null=未記録
        /// </summary>
        public int[] RecodeChArea;
        /// <summary>
        /// 測定器現在設定ch範囲 null=未設定
        /// </summary>
        public int[] NowChArea;
        /// <summary>
        /// インターフェース
        /// </summary>
        protected InterfaceBase Interface;
        /// <summary>
        /// Set by derived DoConnect from the instrument's reply and cleared by DoClose.
        /// </summary>
        public Version RomVersion;
        /// <summary>
        /// True only between a successful DoConnect and the next DoClose.
        /// </summary>
        protected bool m_enableInterface;
        /// <summary>
        /// 更新ありのインターフェースが有効か
        /// </summary>
        public bool IsEnableInterface { get { return m_enableInterface; } }

        /// <summary>
        /// 器名称(継承先によって退避)
        /// </summary>
        public virtual string Name
        {
            get { return "MeterStaticBase"; }
        }
        /// <summary>
        /// Mainch 最小ch番号(継承先によって退避)
        /// </summary>
        public virtual int MinMainCh
        {
            get { return 0; }
        }
        /// <summary>
        /// Mainch 最大ch番号(継承先によって退避)
        /// </summary>
        public virtual int MaxMainCh
        {
            get { return 999; }
        }
        /// <summary>
        /// 利用器の区分(継承先によって退避)
        /// </summary>
        public virtual MeterType UseMeter
        {
            get { return MeterType.Static; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MeterStaticBase()
        {
            // Only IFParam is created here; channel lists and Switch stay null until cloned or
            // assigned, and derived constructors then set IFParam.UsbClass.
            IFType = InterfaceType.LAN;
            IFParam = new InterfaceParam();

            MainChs = null;
            SubChs = null;
            ExtChs = null;
            Switch = null;

            RecodeChArea = null;
            NowChArea = null;

            Interface = null;
            RomVersion = null;
            m_enableInterface = false;
        }
        /// <summary>
        /// クローン
        /// </summary>
        /// <returns>クローンオブジェクト</returns>
        public virtual object Clone()
        {
            // MemberwiseClone shares the open Interface and the RecodeChArea and NowChArea arrays
            // with the clone, while parameters, lists, switch and version get their own clone
            // instances.
            MeterStaticBase ret = MemberwiseClone() as MeterStaticBase;

            ret.IFParam = (InterfaceParam)IFParam.Clone();
            ret.MainChs = MainChs?.Clone() as ListEx<ChMain>;
            ret.SubChs = SubChs?.Clone() as ListEx<ChSub>;
            ret.ExtChs = ExtChs?.Clone() as ListEx<ChStatic>;
            ret.Switch = Switch?.Clone() as MeterSwitch;
            ret.RomVersion = (Version)RomVersion?.Clone();

            return ret;
        }
        /// <summary>
        /// コピー
        /// </summary>
        /// <param name="sur">コピー元オブジェクト</param>
        public virtual void Copy(object sur)
        {
            // Non-meter sources are ignored. Unlike Clone, Copy takes over the source's Interface
            // reference and leaves RecodeChArea, NowChArea and the enable flag untouched.
            MeterStaticBase source = sur as MeterStaticBase;
            if (source == null) { return; }

            IFType = source.IFType;
            IFParam = (InterfaceParam)source.IFParam.Clone();
            MainChs = source.MainChs?.Clone() as ListEx<ChMain>;
            SubChs = source.SubChs?.Clone() as ListEx<ChSub>;
            ExtChs = source.ExtChs?.Clone() as ListEx<ChStatic>;
            Switch = source.Switch?.Clone() as MeterSwitch;
            Interface = source.Interface;
            RomVersion = (Version)source.RomVersion?.Clone();
        }
        /// <summary>
        /// インターフェースパラメーター複製
        /// </summary>
        /// <param name="meter">複製元オブジェクト</param>
        public void CloneInterfaceParam(MeterStaticBase meter)
        {
            IFType = meter.IFType;

            // The current UsbClass, set by the derived constructor, is saved and put back after
            // cloning, so copying parameters from a different meter type keeps this meter's USB
            // class.
            Type ifClass = IFParam.UsbClass;
            IFParam = (InterfaceParam)meter.IFParam.Clone();   // 型情報を無視するため個別にコピー
            IFParam.UsbClass = ifClass;
        }
        /// <summary>
        /// chオブジェクト複製
        /// </summary>
        /// <param name="main">測定ch複製元オブジェクト</param>
        /// <param name="sub">温度ch複製元オブジェクト</param>
        /// <param name="ext">拡張ch複製元オブジェクト</param>
        public void CloneChObject(ListEx<ChMain> main, ListEx<ChSub> sub, ListEx<ChStatic> ext)
        {
            // Each list is replaced by a new clone object rather than the passed instance; a null
            // argument throws when Clone is called on it.
            MainChs = main.Clone() as ListEx<ChMain>;
            SubChs = sub.Clone() as ListEx<ChSub>;
            ExtChs = ext.Clone() as ListEx<ChStatic>;
        }
        /// <summary>
        /// MeterSwitch複製
        /// </summary>
        /// <param name="sw">複製元オブジェクト</param>
        public void CloneMeterSwitch(MeterSwitch sw)
        {
            Switch = sw.Clone() as MeterSwitch;
        }
        /// <summary>
        /// 使用ch設定
        /// </summary>
        /// <param name="arMain">Mainch配列</param>
        /// <param name="arSub">Subch配列</param>
        /// <param name="arExt">Extch配列</param>
        public void AddUse(int[] arMain, int[] arSub, int[] arExt)
        {
            // Only sets Use to true; channels not named keep their current flag, and numbers with
            // no matching channel are skipped. All three arrays and lists must be non-null.
            ChMain ma;
            for (int i = 0; i < arMain.Length; i++)
            {
                ma = MainChs.Find(item => item.Ch == arMain[i]);
                if (ma != null)
                {
                    ma.Use = true;
                }
            }

            ChSub sb;
            for (int i = 0; i < arSub.Length; i++)
            {
                sb = SubChs.Find(item => item.Ch == arSub[i]);
                if (sb != null)
                {
                    sb.Use = true;
                }
            }

            ChStatic se;
            for (int i = 0; i < arExt.Length; i++)
            {
                se = ExtChs.Find(item => item.Ch == arExt[i]);
                if (se != null)
                {
                    se.Use = true;
                }
            }
        }

        #region IStreamRW
        /// <summary>
        /// ストリーム保存
        /// </summary>
        /// <param name="stream"></param>
        public void WriteStream(Stream stream)
        {
            using (BinaryWriter bw = new BinaryWriter(stream, Encoding.Unicode, true))
            {
                // Only the interface type, as a 16-bit value, and the interface parameters are
                // saved; channel lists and switches are not part of this record, and ReadStream
                // must read them back in the same order.
                bw.Write((short)IFType);
                IFParam.WriteStream(stream);
            }
        }
        /// <summary>
        /// ストリーム読込
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="version"></param>
        public void ReadStream(Stream stream, Version version)
        {
            using (BinaryReader br = new BinaryReader(stream, Encoding.Unicode, true))
            {
                IFType = (InterfaceType)br.ReadInt16();
                IFParam.ReadStream(stream, version);
            }
        }
        #endregion

        #region IO設定
        /// <summary>
        /// 書込み、応答&read
        /// </summary>
        /// <param name="command">コマンド</param>
        protected void WriteReadLine(in string command)
        {
            // Appends CRLF, sends, then reads and discards one reply line without checking its
            // content.
            Interface.Write(command + "\r\n");
            Interface.ReadLine();
        }
        /// <summary>
        /// 書込み、応答&end
        /// </summary>
        /// <param name="command">コマンド</param>
        /// <returns>read結果</returns>
        protected string WriteReadEnd(in string command)
        {
            // Same framing as WriteReadLine, but returns everything the interface reads to the end
            // instead of one line.
            Interface.Write(command + "\r\n");
            return Interface.ReadToEnd();
        }
        /// <summary>
        /// 接続する(システム起動利用可能チェック)
        /// </summary>
        public virtual void DoConnect()
        {
            try
            {
                // Any previous interface is closed first, so reconnecting replaces it; on any
                // failure the new interface is closed too and the exception is rethrown, leaving
                // IsEnableInterface false.
                DoClose();
                Interface = InterfaceBase.CreateInterface(IFType);
                Interface.Connect(IFParam);

                m_enableInterface = true;
            }
            catch (Exception)
            {
                DoClose();
                throw;
            }
        }
        /// <summary>
        /// 閉じる
        /// </summary>
        public virtual void DoClose()
        {
            // The flag is cleared even when no interface exists; RomVersion is cleared only when
            // there was an interface to close.
            m_enableInterface = false;
            if (Interface == null) { return; }
            Interface.Close();
            Interface = null;
            RomVersion = null;
        }
        /// <summary>
        /// 設定を適用する
        /// </summary>
        public virtual void DoWriteSetting()
        {
            // Requires a connection and non-null MainChs and SubChs; derived overrides send their
            // own fixed commands before calling this.
            DoMeterSwitch(true);
            DoRecodeChArea();
            DoSensorType();
            DoBoxType();
            DoMajorType();
            DoRenreniaNetID();
        }
        /// <summary>
        /// 器のスイッチ設定
        /// </summary>
        /// <param name="recode">記録スイッチも変更するか</param>
        public virtual void DoMeterSwitch(bool recode) { }
        /// <summary>
        /// 測定・記録chを確認する
        /// </summary>
        public virtual void DoRecodeChArea()
        {
            // 使用ch範囲算出
            if (RecodeChArea == null)
            {
                // Min starts at int.MaxValue and max at int.MinValue so the first used channel
                // sets both. Example: used main channels 3 and 7 and used sub channel 12 give {3,
                // 12}; extended channels are not considered.
                RecodeChArea = new int[] { int.MaxValue, int.MinValue };
                foreach (ChMain ma in MainChs)
                {
                    if (ma.Use)
                    {
                        RecodeChArea[0] = Math.Min(RecodeChArea[0], ma.Ch);
                        RecodeChArea[1] = Math.Max(RecodeChArea[1], ma.Ch);
                    }
                }
                foreach (ChSub sb in SubChs)
                {
                    if (sb.Use)
                    {
                        RecodeChArea[0] = Math.Min(RecodeChArea[0], sb.Ch);
                        RecodeChArea[1] = Math.Max(RecodeChArea[1], sb.Ch);
                    }
                }
                // The lower bound is checked with Function.IsValid; on failure RecodeChArea is
                // reset to null so the next call recomputes it, and an error is thrown. Once
                // computed, the range is reused until something sets it to null.
                if (!Function.IsValid(RecodeChArea[0]))
                {
                    RecodeChArea = null;
                    throw new Exception(Properties.Resources.ErrUseCh);
                }
            }
            // The arrays are compared by reference: FH and LH are sent only when NowChArea is not
            // this same array instance, for example after DoMeasureChArea stored a different
            // array.
            if (NowChArea != RecodeChArea)
            {
                string cmd = string.Format("FH{0}", RecodeChArea[0]);
                WriteReadLine(in cmd);
                cmd = string.Format("LH{0}", RecodeChArea[1]);
                WriteReadLine(in cmd);
                NowChArea = RecodeChArea;
            }
        }
        /// <summary>
        /// センサータイプを設定する
        /// </summary>
        private void DoSensorType()
        {
            // Groups used main channels into runs of equal sensor type in list order, sending one
            // range per run; an unused channel or a change of type closes the run. Example:
            // channels 0 to 3 used with types A, A, B, B, channel 4 unused and channel 5 type A
            // give ranges 0–1 A, 2–3 B and 5–5 A. The first flush in each change passes Nothing
            // and sends nothing.
            int st = 0;
            int ed = 0;
            StaticSensor ss = StaticSensor.Nothing;
            for (int i = 0; i < MainChs.Count; i++)
            {
                if (MainChs[i].Use)
                {
                    if (ss != MainChs[i].SensorTypeS)
                    {
                        DoSensorType(st, ed, ss);
                        ss = MainChs[i].SensorTypeS;
                        st = ed = MainChs[i].Ch;
                    }
                    else
                    {
                        ed = MainChs[i].Ch;
                    }
                }
                else
                {
                    if (ss != StaticSensor.Nothing)
                    {
                        DoSensorType(st, ed, ss);
                        ss = StaticSensor.Nothing;
                    }
                }
            }

            // Flushes the last run when the list ends on a used channel.
            if (ss != StaticSensor.Nothing)
            {
                DoSensorType(st, ed, ss);
            }
        }
        /// <summary>
        /// センサータイプを設定する
        /// </summary>
        /// <param name="from">ch始点</param>
        /// <param name="to">ch終点</param>
        /// <param name="ssm">センサータイプ</param>
        private void DoSensorType(int from, int to, StaticSensor ssm)
        {
            // Nothing means no run is open, so no commands are sent.
            if (ssm == StaticSensor.Nothing) { return; }

            string cmd = string.Format("FM{0}", from);
            WriteReadLine(in cmd);
            cmd = string.Format("TO{0}", to);
            WriteReadLine(in cmd);
            cmd = string.Format("SS{0}", CommonAttribute.GetParamInt(ssm));
            WriteReadLine(in cmd);
        }
        /// <summary>
        /// BOX型式を設定する
        /// </summary>
        private void DoBoxType()
        {
            for (int i = 0; i < MainChs.Count; i++)
            {
                if (MainChs[i].Use && MainChs[i].BoxType != SwitchBox.Nothing)
                {
                    // Box type is set per block of ten channels: channel 23 gives the range 20 to
                    // 29.
                    int st = (MainChs[i].Ch / 10) * 10;
                    int ed = st + 9;
                    string cmd = string.Format("FM{0}", st);
                    WriteReadLine(in cmd);
                    cmd = string.Format("TO{0}", ed);
                    WriteReadLine(in cmd);
                    cmd = string.Format("BX{0}", CommonAttribute.GetParamInt(MainChs[i].BoxType));
                    WriteReadLine(in cmd);
                    i = ed;
                }
            }
        }
        /// <summary>
        /// 大偏差判定ch列挙を設定する
        /// </summary>
        private void DoMajorType()
        {
            // This first pass only records whether any used channel asks for Major or Direct; with
            // neither, no command is sent.
            bool major = false;
            bool direct = false;
            foreach (ChMain ma in MainChs)
            {
                if (ma.Use)
                {
                    if (ma.MajorType == MajorMode.Major) { major = true; }
                    if (ma.MajorType == MajorMode.Direct) { direct = true; }
                }
            }

            if (!major && !direct) { return; }

            // With at least one Major channel, ME is sent and runs of equal type are sent as
            // ranges exactly as in DoSensorType, Direct runs included; if only Direct channels
            // exist, the else branch sends DR alone with no ranges.
            if (major)
            {
                string cmd = "ME";
                WriteReadLine(in cmd);
                int st = 0;
                int ed = 0;
                MajorMode md = MajorMode.Nothing;
                for (int i = 0; i < MainChs.Count; i++)
                {
                    if (MainChs[i].Use)
                    {
                        if (md != MainChs[i].MajorType)
                        {
                            DoLimitedDirect(st, ed, md);
                            md = MainChs[i].MajorType;
                            st = ed = MainChs[i].Ch;
                        }
                        else
                        {
                            ed = MainChs[i].Ch;
                        }
                    }
                    else
                    {
                        if (md != MajorMode.Nothing)
                        {
                            DoLimitedDirect(st, ed, md);
                            md = MajorMode.Nothing;
                        }
                    }
                }

                if (md != MajorMode.Nothing)
                {
                    DoLimitedDirect(st, ed, md);
                }
            }
            else
            {
                string cmd = "DR";
                WriteReadLine(in cmd);
            }
        }
        /// <summary>
        /// 指定ch間の大偏差判定を設定する
        /// </summary>
        /// <param name="from">ch始点</param>
        /// <param name="to">ch終点</param>
        /// <param name="type">大偏差判定タイプ</param>
        private void DoLimitedDirect(int from, int to, MajorMode type)
        {
            // Nothing marks no open run and sends nothing.
            if (type == MajorMode.Nothing) { return; }

            string cmd = string.Format("FM{0}", from);
            WriteReadLine(in cmd);
            cmd = string.Format("TO{0}", to);
            WriteReadLine(in cmd);
            cmd = string.Format("LD{0}", CommonAttribute.GetParamInt(type));
            WriteReadLine(in cmd);
        }
        /// <summary>
        /// RenreniaNetIDを設定する
        /// </summary>
        private void DoRenreniaNetID()
        {
            for (int i = 0; i < MainChs.Count; i++)
            {
                // Only used channels whose ID passes Function.IsValid are sent; the format pads
                // the channel to three digits and the ID to seven, so channel 5 with ID 1234 gives
                // SI005,0001234.
                if (MainChs[i].Use && Function.IsValid(MainChs[i].RenreniaNetID))
                {
                    string cmd = string.Format("SI{0:D3},{1:D7}", MainChs[i].Ch, MainChs[i].RenreniaNetID);
                    WriteReadLine(in cmd);
                }
            }
        }
        /// <summary>
        /// 測定・記録chを設定する
        /// </summary>
        /// <param name="chArea">ch範囲</param>
        public virtual void DoMeasureChArea(int[] chArea)
        {
            // chArea is expected to hold {first, last}; as in DoRecodeChArea, the comparison is by
            // reference and the array instance is kept as NowChArea, so passing the same array
            // again sends nothing.
            if (NowChArea != chArea)
            {
                string cmd = string.Format("FH{0}", chArea[0]);
                WriteReadLine(in cmd);
                cmd = string.Format("LH{0}", chArea[1]);
                WriteReadLine(in cmd);
                NowChArea = chArea;
            }
        }
        /// <summary>
        /// 器の記録スイッチ設定
        /// </summary>
        /// <param name="recode">記録switch</param>
        public virtual void DoRecodeSwitch(bool recode) { }
        /// <summary>
        /// 測定開始
        /// </summary>
        /// <param name="response">機器からの返信データ</param>
        public virtual void DoMeasure(out string response)
        {
            // Sends ST and returns the full reply text for MeasureStringToValue.
            string exe = "ST";
            response = WriteReadEnd(in exe);
        }
        /// <summary>
        /// 測定データ返信有
        /// </summary>
        public bool IsReceiveMeasure
        {
            // Needs a connected interface; reports whether reply data is waiting to be read.
            get { return Interface.DataAvailable(); }
        }
        /// <summary>
        /// 測定器からの返信データ回収
        /// </summary>
        /// <param name="response"></param>
        public virtual void DoReceiveMeasure(out string response)
        {
            response = Interface.ReadToEnd();
        }
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="response">機器からの返信データ</param>
        public virtual void DoInitialMeasure(out string response)
        {
            string exe = "IT";
            response = WriteReadEnd(in exe);
        }
        /// <summary>
        /// 返信データを測定値に変換する
        /// </summary>
        /// <param name="value">格納先の測定値</param>
        /// <param name="response">機器からの返信データ</param>
        public virtual void MeasureStringToValue(MeasureValue value, in string response)
        {
            // Skips the first reply line, taking CR to be followed by one more character, then
            // reads one fixed-layout record per line until a line starts with E: characters 1 to 3
            // give the channel number, character 5 equal to '1' selects the sub array and anything
            // else the main array, and the 8 characters from position 6 give the value. Example: a
            // record whose characters 1 to 3 are 012 and character 5 is 1 stores into
            // SubChArray[12].
            int pos = response.IndexOf('\r') + 2;
            while (response[pos] != 'E')
            {
                int ch = int.Parse(response.Substring(pos + 1, 3));
                double[] arDbl;
                if (response[pos + 5] == '1')
                {
                    arDbl = value.SubChArray;
                }
                else
                {
                    arDbl = value.MainChArray;
                }
                // Text that does not parse as a double stores the over-range marker, so each
                // record leaves a value in its slot.
                if (!double.TryParse(response.Substring(pos + 6, 8), out arDbl[ch]))
                {
                    arDbl[ch] = Function.MeasOver;
                }
                // Moves past the 14 characters of the current record to the next CR and skips it
                // and the following character.
                pos = response.IndexOf('\r', pos + 14) + 2;
            }
        }
        #endregion
    }
}
