/*
 * Talks to a TMR-311 logger over a line-based command channel: most commands are written with a
 * CRLF terminator and followed by one ReadLine of the reply, while DIR replies are read until an
 * END line and DAT/BDT transfers are read as raw bytes. DoWriteSetting selects channels with
 * RES/SET ranges and sends clock, record counts and per-property commands. DoStatus polls STA 1,
 * FLN and EOC 2 and caches the replies in ResSta, ResFln, ResEoc2 and TimeStartRec, which
 * IsCardInsert, CardSpace and MeasStatus read back. When a poll shows a finished recording,
 * IsCreateDadisp is set and DoStatus stops polling until DoReadDadisp copies new card files or
 * memory data into the measurement data folder and clears the flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// TMR300型動態測定器クラス
    /// </summary>
    public class MeterTMR300 : MeterBase
    {
        /// <summary>計測状態</summary>
        private int[] ResSta;
        /// <summary>カード空き容量</summary>
        private int[] ResFln;
        /// <summary>測定経過時間</summary>
        private TimeSpan ResEoc2;
        /// <summary>記録開始時間</summary>
        private DateTime TimeStartRec;
        /// <summary>ダディスプ作成日時</summary>
        private DateTime TimeDadisp;
        /// <summary>カードデータファイル名</summary>
        private List<string> CardFiles;
        /// <summary>バイナリデータ転送用バッファ</summary>
        private byte[] BinaryBuff;
        /// <summary>バイナリデータ転送用バッファサイズ</summary>
        private const int BinBuffSize = 1024;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MeterTMR300()
        {
            // Every channel starts in use; the status cache is reset so the properties that read
            // it have values before the first poll.
            foreach (ChMeas ch in this.ChList) ch.Use = true;
            IFParam.UsbClass = typeof(UsbTmr300);
            this.InitStatusMember();
        }

        /// <summary>
        /// 計測状態メンバーの初期化
        /// </summary>
        private void InitStatusMember()
        {
            // ResSta mirrors the first three integers of the STA 1 reply: motion state in [0],
            // card state in [1], and a third value that this class stores but does not read.
            this.ResSta = new int[] {
                (int)StaMotion.Standby, (int)StaCard.Nothing, 0
            };
            // ResFln mirrors the two FLN values. int.MaxValue in [0] means no card, so DoStatus's
            // "previous < current" test cannot fire on the first FLN read after a card appears; -1
            // in [1] is what CardSpace reports without a card.
            this.ResFln = new int[] {
                int.MaxValue, -1,
            };
            this.ResEoc2 = new TimeSpan(0);
            this.TimeStartRec = DateTime.MinValue;
            this.TimeDadisp = DateTime.MinValue;
            this.CardFiles = null;
            // The buffer has one spare byte past BinBuffSize, set to zero; each transfer chunk
            // fills and writes at most BinBuffSize bytes.
            this.BinaryBuff = new byte[BinBuffSize + 1];
            this.BinaryBuff[BinBuffSize] = 0;
        }

        /// <summary>
        /// ディレクトリファイル日時の変換
        /// </summary>
        /// <param name="splitItem">mm/dd/hh:mm:ss</param>
        /// <returns></returns>
        private DateTime ConvertDirTime(string splitItem)
        {
            // The code reads four slash-separated fields, two-digit year, month, day and h:m:s,
            // even though the summary shows three. The century comes from the current year, so a
            // year field of 7 becomes 2007 while the clock is in the 2000s. A malformed field
            // throws from int.Parse or from the DateTime constructor.
            int[] nums = new int[6];
            string[] splits = splitItem.Split('/');
            nums[0] = DateTime.Now.Year / 100 * 100 + int.Parse(splits[0]);
            nums[1] = int.Parse(splits[1]);
            nums[2] = int.Parse(splits[2]);
            splits = splits[3].Split(':');
            nums[3] = int.Parse(splits[0]);
            nums[4] = int.Parse(splits[1]);
            nums[5] = int.Parse(splits[2]);
            return new DateTime(nums[0], nums[1], nums[2], nums[3], nums[4], nums[5]);
        }

        /// <summary>
        /// 測定器名
        /// </summary>
        public override string Name
        {
            get { return "TMR-311"; }
        }

        /// <summary>
        /// サポート測定器数
        /// </summary>
        public override int SupportMeterNum
        {
            get { return 4; }
        }

        /// <summary>
        /// サポートチャンネル数
        /// </summary>
        public override int SupportChNum
        {
            get { return 80; }
        }

        /// <summary>
        /// サポート測定器タイプ数
        /// </summary>
        public override int SupportUnitNum
        {
            get { return 10; }
        }

        /// <summary>
        /// サポートデータ転送方法
        /// </summary>
        public override short SupportInterface
        {
            get { return 3; }
        }

        /// <summary>
        /// 高速サンプルクロック[msec]
        /// </summary>
        public override float FastClock
        {
            get { return 0.01f; }
        }

        /// <summary>
        /// 低速サンプルクロック[msec]
        /// </summary>
        public override float SlowClock
        {
            get { return 32767.0f; }
        }

        /// <summary>
        /// サポート総収録データ数
        /// </summary>
        public override int SupportADNum
        {
            get { return 64000000; }
        }

        /// <summary>
        /// サポート測定器タイプ
        /// </summary>
        public override uint SupportUnitType
        {
            get { return 0xFF; }
        }

        /// <summary>
        /// カード挿入有無確認
        /// </summary>
        public override bool IsCardInsert
        {
            get
            {
                // These three card states count as inserted. The value comes from the last STA 1
                // reply cached in ResSta, not from a fresh query.
                return this.ResSta[1] == (int)StaCard.Normal
                    || this.ResSta[1] == (int)StaCard.Full
                    || this.ResSta[1] == (int)StaCard.Over;
            }
        }

        /// <summary>
        /// カード空きデータ数
        /// </summary>
        public override int CardSpace
        {
            get { return this.ResFln[1]; }
        }

        /// <summary>
        /// 測定状態
        /// </summary>
        public override MeasStatus MeasStatus
        {
            get
            {
                switch ((StaMotion)this.ResSta[0])
                {
                    case StaMotion.PreMeas:
                        return MeasStatus.PreMeasuring;
                    case StaMotion.PostMeas:
                        // ResEoc2 is the elapsed time the meter last reported, and TimeStartRec is
                        // set from it. Writing is reported once wall time since the start, less
                        // one second of slack, runs ahead of it. Example: started 10 s ago and
                        // last reported 8 s gives 9 > 8, so Writing; a last report of 9.5 s gives
                        // Measuring.
                        if (DateTime.Now - this.TimeStartRec - new TimeSpan(0, 0, 1) > this.ResEoc2)
                            return MeasStatus.Writing;
                        else
                            return MeasStatus.Measuring;
                }
                // Standby, and any motion value without a case above, maps to Standby.
                return MeasStatus.Standby;
            }
        }

        /// <summary>
        /// 測定器タイプ設定
        /// </summary>
        /// <param name="iUnit">測定器IDX</param>
        /// <param name="type">測定器タイプ</param>
        public override void SetUnitType(int iUnit, MeasUnitType type)
        {
            // types and utl are parallel arrays: the unit type at index k in utl selects the
            // channel class at index k, and Nothing maps to ChTmr300.
            Type[] types = {
                typeof(ChTmr300), typeof(ChTmr321), typeof(ChTmr322), typeof(ChTmr323),
                typeof(ChTmr331), typeof(ChTmr332), typeof(ChTmr341), typeof(ChTmr353),
                typeof(ChTmr361),
            };
            MeasUnitType[] utl = {
                MeasUnitType.Nothing, MeasUnitType.Tmr321, MeasUnitType.Tmr322, MeasUnitType.Tmr323,
                MeasUnitType.Tmr331, MeasUnitType.Tmr332, MeasUnitType.Tmr341, MeasUnitType.Tmr353,
                MeasUnitType.Tmr361,
            };
            int iType;
            // The loop stops at the matching index, so iType indexes both arrays.
            for (iType = 0; iType < utl.Length; iType++)
                if (utl[iType] == type) break;
            // Each unit owns SupportChUnit consecutive ChList slots. With SupportChUnit = 8, unit
            // 2 covers indices 16 to 23.
            int begin = this.SupportChUnit * iUnit, end = begin + this.SupportChUnit;
            for (int i = begin; i < end; i++)
            {
                // Each slot is replaced by a new object of the unit's channel class, with the old
                // channel's settings copied in through Copy.
                ChMeas chmeas = (ChMeas)Activator.CreateInstance(types[iType]);
                chmeas.Copy(this.ChList[i]);
                this.ChList[i] = chmeas;
            }
            // The base call runs only after every slot of the unit holds the new class.
            base.SetUnitType(iUnit, type);
        }

        /// <summary>
        /// データ表示上のチャンネルを返します
        /// </summary>
        /// <param name="iCh">チャンネルインデックス</param>
        /// <returns>チャンネル番号</returns>
        public override int DispCh(int iCh)
        {
            // Channel indices are zero-based; the displayed number, the SET commands and the
            // header's CH_ names are one-based.
            return iCh + 1;
        }

        /// <summary>
        /// 収録クロック設定
        /// </summary>
        /// <param name="msec">収録クロック（msec）</param>
        /// <returns>実行結果</returns>
        public override bool SetClock(float msec)
        {
            // Clocks below 0.1 ms are rounded to two decimals and clocks below 1 ms to one
            // decimal, e.g. 0.034 becomes 0.03 and 0.46 becomes 0.5. Values of 1 ms or more pass
            // through unchanged.
            if (msec < 0.1f) msec = (float)Math.Round(msec, 2);
            else if (msec < 1) msec = (float)Math.Round(msec, 1);
            return base.SetClock(msec);
        }

        /// <summary>
        /// 設定エラーメッセージの取得
        /// </summary>
        /// <returns>エラーメッセージ</returns>
        public override string GetSettingError()
        {
            // Only channels that are both supported and marked for use count toward the limits
            // below.
            int useNum = 0;
            foreach (ChMeas ch in this.ChList)
                if (ch.IsSupportUse && ch.Use) { useNum++; }
            bool limitClock;
            // limitClock is true when the clock is faster than the minimum for this channel count.
            // For example, 10 channels have a threshold of 0.1 ms, so a 0.05 ms clock sets it.
            if (useNum <= 4) limitClock = this.ClockMSec < 0.02f;
            else if (useNum <= 6) limitClock = this.ClockMSec < 0.04f;
            else if (useNum <= 8) limitClock = this.ClockMSec < 0.05f;
            else if (useNum <= 16) limitClock = this.ClockMSec < 0.1f;
            else if (useNum <= 32) limitClock = this.ClockMSec < 0.2f;
            else if (useNum <= 48) limitClock = this.ClockMSec < 0.3f;
            else if (useNum <= 64) limitClock = this.ClockMSec < 0.4f;
            else limitClock = this.ClockMSec < 0.5f;
            int limitADNum;
            // Up to 8 channels, the sample limit depends only on the count. Above 8, the smaller
            // table applies when the clock is fast or the interface is enabled with no card;
            // otherwise the limit is 10,000,000. Example: 20 channels at 0.5 ms with a card
            // inserted allow 10,000,000 samples, and the same 20 channels at 0.1 ms allow
            // 4,000,000 because 0.1 < 0.2.
            if (useNum <= 2) limitADNum = 64000000;
            else if (useNum <= 4) limitADNum = 32000000;
            else if (useNum <= 8) limitADNum = 16000000;
            else if (limitClock || (this.IsEnableInterface && !this.IsCardInsert))
            {
                if (useNum <= 16) limitADNum = 8000000;
                else if (useNum <= 32) limitADNum = 4000000;
                else if (useNum <= 64) limitADNum = 2000000;
                else limitADNum = 1600000;
            }
            else limitADNum = 10000000;
            // This limit is checked first; the base checks run only when ADDataNum is within it.
            if (this.ADDataNum > limitADNum)
                return string.Format(Properties.Resources.ErrADDataNum2, limitADNum);
            return base.GetSettingError();
        }

        /// <summary>
        /// 測定器へ接続します
        /// </summary>
        public override void DoConnect()
        {
            try
            {
                // After the base connection opens, the VER reply must start with Name, or the
                // connection is refused. The rest of the reply is parsed into RomVersion.
                base.DoConnect();
                this.Interface.Write("VER\r\n");
                string res = this.Interface.ReadLine();
                if (res.IndexOf(this.Name) != 0)
                    throw new Exception(string.Format(Properties.Resources.ErrUseMeter, this.Name));
                this.RomVersion = Function.ComvertFWVersion(res);
            }
            catch (Exception)
            {
                // On any failure the connection is closed, which also resets the cached status,
                // before the exception is rethrown.
                this.DoClose();
                throw;
            }
        }

        /// <summary>
        /// 測定器との接続を切断します
        /// </summary>
        public override void DoClose()
        {
            // Resetting the status members means no card, motion or timing state survives into a
            // later connection.
            base.DoClose();
            this.InitStatusMember();
        }

        /// <summary>
        /// 測定器タイプの読み込み
        /// </summary>
        /// <returns>取得されたタイプ</returns>
        public override MeasUnitType[] DoReadUnitTypes()
        {
            // The STA 2 reply holds one comma-separated token per unit. The result has as many
            // entries as there are tokens.
            this.Interface.Write("STA 2\r\n");
            string[] tps = this.Interface.ReadLine().Split(',');
            MeasUnitType[] list = Enum.GetValues(typeof(MeasUnitType)) as MeasUnitType[], types = new MeasUnitType[tps.Length];
            for (int i = 0; i < tps.Length; i++)
            {
                types[i] = MeasUnitType.Nothing;
                // Each token maps to the first enum value whose string value starts with it; a
                // token with no match stays Nothing.
                for (int j = 0; j < list.Length; j++)
                    if (CommonAttribute.GetStringValue(list[j]).IndexOf(tps[i]) == 0)
                    {
                        types[i] = list[j];
                        break;
                    }
            }
            return types;
        }

        /// <summary>
        /// 設定の書き込み
        /// </summary>
        public override void DoWriteSetting()
        {
            base.DoWriteSetting();
            // Every used channel's configured unit must equal the unit type the meter reports for
            // its slot (channel / SupportChUnit), otherwise an exception stops the write before
            // any setting command is sent.
            MeasUnitType[] types = this.DoReadUnitTypes();
            foreach (int ch in (int[])this.UseChs.Clone())
            {
                int iUnit = ch / this.SupportChUnit;
                if (this.ChList[ch].MeasUnit != types[iUnit])
                    throw new Exception(Properties.Resources.ErrMeasUnit);
            }
            // STA 1 is refreshed here so that GetSettingError's IsCardInsert test uses the current
            // card state.
            this.DoCommandSTA();
            string chkerr = this.GetSettingError();
            if (!string.IsNullOrEmpty(chkerr)) throw new Exception(chkerr);
            DateTime dt = DateTime.Now;
            // The year is sent as its last two digits (Year - Year / 100 * 100), matching the
            // two-digit year that ConvertDirTime reads back.
            this.Interface.Write(string.Format("DTE {0:00};{1:00};{2:00}\r\n", dt.Year - dt.Year / 100 * 100, dt.Month, dt.Day));
            this.Interface.ReadLine();
            this.Interface.Write(string.Format("TME {0:00};{1:00};{2:00}\r\n", dt.Hour, dt.Minute, dt.Second));
            this.Interface.ReadLine();
            // The used-channel selection is written before CLK and MRY.
            this.MeterWriteUse();
            this.Interface.Write(string.Format("CLK {0}\r\n", this.ClockMSec));
            this.Interface.ReadLine();
            this.Interface.Write(string.Format("MRY {0}\r\n", this.ADDataNum));
            this.Interface.ReadLine();
            // The pre-trigger count is sent with MRY as a negated value; DoWriteDataNum uses the
            // same pair of commands.
            this.Interface.Write(string.Format("MRY -{0}\r\n", this.PreDataNum));
            this.Interface.ReadLine();
            // Properties given a null support name go to all used channels. The others go only to
            // channels whose named IsSupport flag is true.
            this.MeterWritePropaty("Name", null);
            this.MeterWritePropaty("Coeff", null);
            this.MeterWritePropaty("Shift", null);
            this.MeterWritePropaty("Unit", null);
            this.MeterWritePropaty("Decimal", null);
            this.MeterWritePropaty("Sensor", "IsSupportSensor");
            this.MeterWritePropaty("Range", "IsSupportRange");
            this.MeterWritePropaty("LPFVal", "IsSupportLPFVal");
            this.MeterWritePropaty("LPFType", "IsSupportLPFType");
            this.MeterWritePropaty("HPFVal", "IsSupportHPFVal");
            this.MeterWritePropaty("IntRJC", "IsSupportRJC");
            // MeterWritePropaty leaves the selection at the last group it set, so the full
            // used-channel selection is written again.
            this.MeterWriteUse();
            this.Interface.Write("STA 3\r\n");
            // The trimmed STA 3 reply becomes SerialCode, which prefixes every data and header
            // file name written later.
            this.SerialCode = this.Interface.ReadLine().Trim();
            if (IsOpenToDel && this.IsCardInsert)
            {
                // Card erasure runs with a 10 s timeout, and the finally block restores the
                // previous timeout even if the command fails.
                int tmo = this.Interface.Timeout;
                this.Interface.Timeout = 10000;
                try
                {
                    this.Interface.Write("DEL *\r\n");
                    this.Interface.ReadLine();
                }
                finally
                {
                    this.Interface.Timeout = tmo;
                }
            }
        }

        /// <summary>
        /// 設定のコマンド取得
        /// </summary>
        /// <param name="name">メンバー名</param>
        /// <param name="value">設定値</param>
        /// <returns>コマンド</returns>
        private string GetCommand(string name, object value)
        {
            // Enum values are converted through CommonAttribute, booleans are sent as 1 or 0, and
            // other values are formatted as they are. An unknown name yields an empty string.
            switch (name)
            {
                case "Name": return string.Format("NAM {0}\r\n", value);
                case "Coeff": return string.Format("CFF {0}\r\n", value);
                case "Shift": return string.Format("SFT {0}\r\n", value);
                case "Unit": return string.Format("UNIT {0}\r\n", value);
                case "Decimal": return string.Format("PNT {0}\r\n", value);
                case "Sensor": return string.Format("SSM {0}\r\n", CommonAttribute.GetParamInt((SensorMode)value));
                case "Range": return string.Format("ATT {0}\r\n", CommonAttribute.GetStringValue((InputRange)value));
                case "LPFVal": return string.Format("LPF {0}\r\n", value);
                case "LPFType": return string.Format("FPS {0}\r\n", CommonAttribute.GetParamInt((LowPassFilter)value));
                case "HPFVal": return string.Format("HPF {0}\r\n", value);
                case "IntRJC": return string.Format("RJC {0}\r\n", ((bool)value) ? 1 : 0);
            }
            return string.Empty;
        }

        /// <summary>
        /// 計測チャンネルの書き込み
        /// </summary>
        private void MeterWriteUse()
        {
            this.MeterWriteUse(this.UseChs);
        }

        /// <summary>
        /// 計測チャンネルの書き込み
        /// </summary>
        /// <param name="useChs">使用チャンネルインデックス</param>
        private void MeterWriteUse(int[] useChs)
        {
            // The selection starts with RES, then one SET per run of consecutive indices, numbered
            // from one. For [0,1,2,5,7,8] this sends SET 1;3, SET 6;6 and SET 8;9.
            this.Interface.Write("RES\r\n");
            this.Interface.ReadLine();
            for (int i = 0; i < useChs.Length; i++)
            {
                int chbgn = useChs[i], chend = useChs[i], chnext = useChs[i];
                for (int j = i; j < useChs.Length; j++)
                {
                    if (useChs[j] != chnext)
                        break;
                    chend = useChs[j];
                    chnext++;
                    // Advancing i to the end of the run makes the outer i++ start the next run.
                    i = j;
                }
                this.Interface.Write(string.Format("SET {0};{1}\r\n", chbgn + 1, chend + 1));
                this.Interface.ReadLine();
            }
        }

        /// <summary>
        /// 設定プロパティ値の書き込み
        /// </summary>
        /// <param name="name">プロパティ名</param>
        /// <param name="support">プロパティサポートフラグプロパティ名</param>
        private void MeterWritePropaty(string name, string support)
        {
            // The list is cloned because groups that have been sent are marked -1 in it below.
            int[] uchs = (int[])this.UseChs.Clone();
            if (!string.IsNullOrEmpty(support))
            {
                List<int> list = new List<int>();
                // The support flag is read by reflection by property name, so the name must match
                // a bool property of ChMeas.
                System.Reflection.PropertyInfo info = typeof(ChMeas).GetProperty(support);
                foreach (int ch in uchs)
                    if ((bool)info.GetValue(this.ChList[ch]))
                        list.Add(ch);
                uchs = list.ToArray();
            }
            System.Reflection.PropertyInfo prop = typeof(ChMeas).GetProperty(name);
            // Each pass takes the first unsent channel's value, selects every unsent channel whose
            // value has the same GetHashCode result as SET ranges of consecutive indices, then
            // sends one property command for that selection. Example: channels 0 to 3 with values
            // A, A, B, A give SET 1;2, SET 4;4 and A, then SET 3;3 and B.
            for (int i = 0; i < uchs.Length; i++)
            {
                int chi = uchs[i];
                if (chi < 0) continue;
                this.Interface.Write("RES\r\n");
                this.Interface.ReadLine();
                object value = prop.GetValue(this.ChList[chi]);
                for (int j = i; j < uchs.Length; j++)
                {
                    int chj = uchs[j];
                    if (chj < 0) continue;
                    object valuej = prop.GetValue(this.ChList[chj]);
                    if (value.GetHashCode() != valuej.GetHashCode())
                        continue;
                    int chbgn = chj, chend = chj, chnext = chj;
                    for (int k = j; k < uchs.Length; k++)
                    {
                        int chk = uchs[k];
                        if (chk < 0) break;
                        object valuek = prop.GetValue(this.ChList[chk]);
                        if (chk != chnext || value.GetHashCode() != valuek.GetHashCode())
                            break;
                        chend = chk;
                        // Marking a channel -1 keeps later outer passes from sending it again.
                        uchs[k] = -1;
                        chnext++;
                        j = k;
                    }
                    this.Interface.Write(string.Format("SET {0};{1}\r\n", chbgn + 1, chend + 1));
                    this.Interface.ReadLine();
                }
                this.Interface.Write(this.GetCommand(name, value));
                this.Interface.ReadLine();
            }
        }

        /// <summary>
        /// モニター計測の開始
        /// </summary>
        public override void DoMonitor()
        {
            // The MDT reply has one value per used channel in UseChs order. Each value is
            // converted by its channel's CalcMeasValue into MonitValue at the same position.
            this.Interface.Write("MDT\r\n");
            string[] data = this.Interface.ReadLine().Split(',');
            for (int i = 0; i < data.Length; i++)
            {
                float value = float.Parse(data[i]);
                int ch = this.UseChs[i];
                this.MonitValue[i] = this.ChList[ch].CalcMeasValue(value);
            }
        }

        /// <summary>
        /// 初期バランスの実行
        /// </summary>
        /// <param name="chs">計測チャンネル</param>
        public override void DoInitBalance(int[] chs)
        {
            // Only the given channels are selected for balancing; the full used-channel selection
            // is restored at the end.
            this.MeterWriteUse(chs);
            bool bkup = this.Interface.ResponseErrorException;
            // ResponseErrorException is cleared while the replies are read, and the finally block
            // restores it even if a read or parse throws.
            this.Interface.ResponseErrorException = false;
            try
            {
                this.Interface.Write("DMC 0\r\n");
                this.Interface.ReadLine();
                this.Interface.Write("BAL\r\n");
                string[] balres = this.Interface.ReadLine().Split(',');
                this.Interface.Write("MDT\r\n");
                string[] mondat = this.Interface.ReadLine().Split(',');
                for (int i = 0; i < chs.Length; i++)
                {
                    // Replies are matched to chs by position. When the BAL entry does not start
                    // with ERR, Shift is reset to 0. When it does, Shift takes the MDT value,
                    // unless that entry also starts with ERR.
                    if (balres[i].IndexOf("ERR") != 0)
                    {
                        this.ChList[chs[i]].Shift = 0.0f;
                        continue;
                    }
                    if (mondat[i].IndexOf("ERR") != 0)
                        this.ChList[chs[i]].Shift = float.Parse(mondat[i]);
                }
            }
            finally
            {
                this.Interface.ResponseErrorException = bkup;
            }
            this.MeterWriteUse();
        }

        /// <summary>
        /// 計測状態の取得
        /// </summary>
        public override void DoStatus()
        {
            // While a data read is pending, polling stops and the cached state is left as it was
            // until DoReadDadisp clears the flag.
            if (this.IsCreateDadisp) return;
            string[] resStr;
            // New values are collected in locals and copied in only at the end. Until then, the
            // ResFln comparison and IsCardInsert below still see the previous poll.
            int[] nowSta = new int[this.ResSta.Length], nowFln = new int[this.ResFln.Length];
            this.Interface.Write("STA 1\r\n");
            resStr = this.Interface.ReadLine().Split(',');
            for (int i = 0; i < nowSta.Length; i++)
                nowSta[i] = int.Parse(resStr[i]);
            if (nowSta[1] == (int)StaCard.Normal
                || nowSta[1] == (int)StaCard.Full
                || nowSta[1] == (int)StaCard.Over)
            {
                // On the first poll with a card, the DIR listing is stored as a baseline of base
                // names without extensions, each listed once. Later reads treat only names outside
                // this baseline as new.
                if (this.CardFiles == null)
                {
                    this.CardFiles = new List<string>();
                    this.Interface.Write("DIR\r\n");
                    while (true)
                    {
                        resStr = this.Interface.ReadLine().Split(',');
                        if (resStr[0].IndexOf("END") == 0) break;
                        string fname = Path.GetFileNameWithoutExtension(resStr[0]);
                        if (this.CardFiles.FindIndex(text => { return text == fname; }) < 0)
                            this.CardFiles.Add(fname);
                    }
                }
                this.Interface.Write("FLN\r\n");
                resStr = this.Interface.ReadLine().Split(',');
                nowFln[0] = int.Parse(resStr[0]);
                nowFln[1] = int.Parse(resStr[1]);
                // A rise in the first FLN value since the last poll flags a card read and resets
                // the progress counters.
                if (this.ResFln[0] < nowFln[0])
                {
                    this.IsCreateDadisp = true;
                    this.ReadTotalSize = 0;
                    this.ReadCompleteSize = 0;
                }
            }
            else
            {
                // Without a card, the no-card defaults are used and the baseline is dropped, so
                // the next insertion takes a new one.
                nowFln[0] = int.MaxValue;
                nowFln[1] = -1;
                this.CardFiles = null;
            }
            switch ((StaMotion)nowSta[0])
            {
                case StaMotion.Standby:
                    // A move from PostMeas to Standby while the previous poll saw no card flags a
                    // read of memory data.
                    if (!this.IsCardInsert && this.ResSta[0] == (int)StaMotion.PostMeas)
                    {
                        this.IsCreateDadisp = true;
                        this.ReadTotalSize = 0;
                        this.ReadCompleteSize = 0;
                    }
                    this.TimeStartRec = DateTime.MinValue;
                    break;
                case StaMotion.PostMeas:
                    // The EOC 2 reply is h:m:s. TimeStartRec is set only once per recording, to
                    // now minus the elapsed time, and TimeDadisp takes the same value for the
                    // header.
                    this.Interface.Write("EOC 2\r\n");
                    resStr = this.Interface.ReadLine().Split(':');
                    this.ResEoc2 = new TimeSpan(int.Parse(resStr[0]), int.Parse(resStr[1]), int.Parse(resStr[2]));
                    if (this.TimeStartRec == DateTime.MinValue)
                        this.TimeStartRec = this.TimeDadisp = DateTime.Now - this.ResEoc2;
                    break;
            }
            nowSta.CopyTo(this.ResSta, 0);
            nowFln.CopyTo(this.ResFln, 0);
        }

        /// <summary>
        /// STAコマンドの実行
        /// </summary>
        private void DoCommandSTA()
        {
            // This refresh overwrites ResSta directly and skips the card listing and read
            // detection that DoStatus does.
            this.Interface.Write("STA 1\r\n");
            string[] resStr = this.Interface.ReadLine().Split(',');
            for (int i = 0; i < ResSta.Length; i++)
                this.ResSta[i] = int.Parse(resStr[i]);
        }

        /// <summary>
        /// ダディスプの読み込み
        /// </summary>
        public override void DoReadDadisp()
        {
            // The card is read only when a DIR baseline exists. The flag is cleared only after the
            // read and STA refresh succeed, so a failed read leaves it set.
            if (this.IsCardInsert && this.CardFiles != null)
                this.DoReadCardFile();
            else
                this.DoReadMemoryData();
            this.DoCommandSTA();
            this.IsCreateDadisp = false;
        }

        /// <summary>
        /// カードファイルの読み込み
        /// </summary>
        private void DoReadCardFile()
        {
            // DIR entries whose base name is outside the baseline are new. Their name, byte size
            // and time stamp are collected, and their sizes are summed for progress.
            List<string> names = new List<string>();
            List<int> sizes = new List<int>();
            List<DateTime> times = new List<DateTime>();
            int totalSize = 0;
            this.Interface.Write("DIR\r\n");
            while (true)
            {
                string[] resStr = this.Interface.ReadLine().Split(',');
                if (resStr[0].IndexOf("END") == 0) break;
                string fname = Path.GetFileNameWithoutExtension(resStr[0]);
                if (this.CardFiles.FindIndex(text => { return text == fname; }) < 0)
                {
                    names.Add(resStr[0]);
                    int sz = int.Parse(resStr[1]);
                    sizes.Add(sz);
                    totalSize += sz;
                    DateTime dt = this.ConvertDirTime(resStr[2]);
                    times.Add(dt);
                }
            }
            // With nothing new, the method returns before touching the progress counters.
            if (names.Count == 0) return;
            this.ReadTotalSize = totalSize;
            this.ReadCompleteSize = 0;
            // Each .hed file takes the time stamp of the .dat file with the same name, so both are
            // saved under the same local base name.
            for (int i = 0; i < names.Count; i++)
            {
                if (Path.GetExtension(names[i]) != ".dat")
                    continue;
                string hfname = names[i].Replace(".dat", ".hed");
                for (int j = 0; j < names.Count; j++)
                {
                    if (names[j] != hfname)
                        continue;
                    times[j] = times[i];
                }
            }
            for (int i = 0; i < names.Count; i++)
            {
                // Local files are named folder\Serial_yyyyMMdd_HHmmss plus the card file's
                // extension. FileMode.Create overwrites any file with that name.
                using (FileStream fs = File.Open(
                    string.Format("{0}\\{1}_{2}{3}", Function.PathMeasDataDir, this.SerialCode
                    , times[i].ToString("yyyyMMdd_HHmmss"), Path.GetExtension(names[i])),
                     FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    try
                    {
                        this.Interface.Write(string.Format("DAT {0}\r\n", names[i]));
                        int size = 0;
                        do
                        {
                            int bufSize;
                            // Bytes arrive in chunks of at most BinBuffSize, with a short final
                            // chunk. A 2500-byte file is read as 1024, 1024 and 452 bytes.
                            if (size + BinBuffSize > sizes[i])
                                bufSize = sizes[i] - size;
                            else bufSize = BinBuffSize;
                            this.Interface.ReadBinary(this.BinaryBuff, bufSize);
                            fs.Write(this.BinaryBuff, 0, bufSize);
                            size += bufSize;
                            this.ReadCompleteSize += bufSize;
                        } while (size < sizes[i]);
                    }
                    catch (Exception)
                    {
                        // On failure the local file is truncated to zero length before the
                        // exception is rethrown.
                        fs.SetLength(0);
                        throw;
                    }
                }
            }
            // After deletion the files are not added to the baseline; otherwise their names are
            // added so they are not copied again.
            if (IsReadToDel)
            {
                for (int i = 0; i < names.Count; i++)
                {
                    this.Interface.Write(string.Format("DEL {0}\r\n", names[i]));
                    this.Interface.ReadLine();
                }
                return;
            }
            for (int i = 0; i < names.Count; i++)
            {
                string fname = Path.GetFileNameWithoutExtension(names[i]);
                if (this.CardFiles.FindIndex(text => { return text == fname; }) < 0)
                    this.CardFiles.Add(fname);
            }
        }

        /// <summary>
        /// メモリーデータの読み込み
        /// </summary>
        private void DoReadMemoryData()
        {
            this.Interface.Write("EOC\r\n");
            string[] data = this.Interface.ReadLine().Split(',');
            // The EOC reply's first field is the sample count. The byte total is the count times
            // the number of comma-separated fields times 2, so 3 fields and 1000 samples give 6000
            // bytes.
            int sampNum = int.Parse(data[0]);
            this.ReadTotalSize = sampNum * data.Length * 2;
            this.ReadCompleteSize = 0;
            // One time-stamp name is shared by the .dat file and the .hed file written by
            // CreateHeaderFile.
            string fileName = DateTime.Now.ToString("yyyyMMdd_HHmmss");
            using (FileStream fs = File.Open(
                 string.Format("{0}\\{1}_{2}.dat", Function.PathMeasDataDir, this.SerialCode, fileName),
                 FileMode.Create, FileAccess.Write, FileShare.None))
            {
                try
                {
                    this.Interface.Write("BDT\r\n");
                    int size = 0;
                    do
                    {
                        int bufSize;
                        if (size + BinBuffSize > this.ReadTotalSize)
                            bufSize = this.ReadTotalSize - size;
                        else bufSize = BinBuffSize;
                        this.Interface.ReadBinary(this.BinaryBuff, bufSize);
                        fs.Write(this.BinaryBuff, 0, bufSize);
                        size += bufSize;
                        this.ReadCompleteSize += bufSize;
                    } while (size < this.ReadTotalSize);
                }
                catch (Exception)
                {
                    fs.SetLength(0);
                    throw;
                }
            }
            // The header is written only after the whole data transfer succeeds.
            this.CreateHeaderFile(fileName, sampNum);
        }

        /// <summary>
        /// ソフト用ヘッダーファイルの作成
        /// </summary>
        /// <param name="fileName">データファイル名</param>
        /// <param name="numsamps">サンプル数</param>
        private void CreateHeaderFile(string fileName, int numsamps)
        {
            // Writes an ASCII keyword-per-line header. Per-channel lists follow UseChs order, and
            // each list drops its trailing comma.
            using (FileStream fs = File.Open(
                 string.Format("{0}\\{1}_{2}.hed", Function.PathMeasDataDir, this.SerialCode, fileName),
                 FileMode.Create, FileAccess.Write, FileShare.None))
            using (StreamWriter sw = new StreamWriter(fs, Encoding.ASCII))
            {
                try
                {
                    sw.WriteLine("DATASET Data memory");
                    sw.WriteLine("VERSION 1");
                    string sr = "SERIES ";
                    foreach (int ch in this.UseChs) sr += string.Format("CH_{0},", this.DispCh(ch));
                    sw.WriteLine(sr.Remove(sr.Length - 1));
                    // DATE and TIME come from TimeDadisp, the recording start that DoStatus
                    // derived.
                    sr = string.Format("DATE {0}", this.TimeDadisp.ToString("MM-dd-yyyy"));
                    sw.WriteLine(sr);
                    sr = string.Format("TIME {0}", this.TimeDadisp.ToString("HH:mm:ss"));
                    sw.WriteLine(sr);
                    // INTERVAL is in seconds and is computed in decimal: a 0.5 ms clock gives
                    // 0.0005.
                    sr = string.Format("INTERVAL {0}", (decimal)this.ClockMSec / 1000M);
                    sw.WriteLine(sr);
                    sr = "VERT_UNITS ";
                    foreach (int ch in this.UseChs) sr += string.Format("{0},", this.ChList[ch].Unit);
                    sw.WriteLine(sr.Remove(sr.Length - 1));
                    sw.WriteLine("HORZ_UNITS SEC");
                    sr = string.Format("NUM_SERIES {0}", this.UseChs.Length);
                    sw.WriteLine(sr);
                    sw.WriteLine("STORAGE_MODE INTERLACED");
                    sw.WriteLine("FILE_TYPE INTEGER");
                    sr = "SLOPE ";
                    // SLOPE is DigitCoeff × Coeff and Y_OFFSET is Shift × Coeff for each channel.
                    foreach (int ch in this.UseChs) sr += string.Format("{0},", this.ChList[ch].DigitCoeff * this.ChList[ch].Coeff);
                    sw.WriteLine(sr.Remove(sr.Length - 1));
                    sw.WriteLine("X_OFFSET 0");
                    sr = "Y_OFFSET ";
                    foreach (int ch in this.UseChs) sr += string.Format("{0},", this.ChList[ch].Shift * this.ChList[ch].Coeff);
                    sw.WriteLine(sr.Remove(sr.Length - 1));
                    sr = string.Format("NUM_SAMPS {0}", numsamps);
                    sw.WriteLine(sr);
                    sw.WriteLine("DATA");
                    sr = "POINT ";
                    foreach (int ch in this.UseChs) sr += string.Format("{0},", this.ChList[ch].Decimal);
                    sw.WriteLine(sr.Remove(sr.Length - 1));
                }
                catch (Exception)
                {
                    // A failed header write leaves a zero-length file before the exception is
                    // rethrown.
                    fs.SetLength(0);
                    throw;
                }
            }
        }

        /// <summary>
        /// 動特性計測の開始
        /// </summary>
        public override void DoDynamicMeas()
        {
            this.Interface.Write("CFM S\r\n");
            this.Interface.ReadLine();
            this.Interface.Write("TRG\r\n");
            this.Interface.ReadLine();
            // STA 1 is refreshed right after the start so that MeasStatus reflects the new motion
            // state.
            this.DoCommandSTA();
        }

        /// <summary>
        /// 計測の停止
        /// </summary>
        public override void DoHolt()
        {
            this.Interface.Write("HLT\r\n");
            this.Interface.ReadLine();
        }

        /// <summary>
        /// 予収・収録回数の書き込み
        /// </summary>
        /// <param name="data">収録回数</param>
        /// <param name="pre">予収回数</param>
        public override void DoWriteDataNum(int data, int pre)
        {
            // The counts are stored first and then sent with the same MRY pair that DoWriteSetting
            // uses.
            this.ADDataNum = data;
            this.PreDataNum = pre;
            this.Interface.Write(string.Format("MRY {0}\r\n", this.ADDataNum));
            this.Interface.ReadLine();
            this.Interface.Write(string.Format("MRY -{0}\r\n", this.PreDataNum));
            this.Interface.ReadLine();
        }

        /// <summary>
        /// トリガレベルの書き込み
        /// </summary>
        /// <param name="tgls">トリガレベル</param>
        public override void DoWriteToriggerLv(ToriggerLv[] tgls)
        {
            this.Interface.Write("RES\r\n");
            this.Interface.ReadLine();
            // TGL 0 goes to the range 1 to 80, matching SupportChNum; then the used-channel
            // selection is restored.
            this.Interface.Write("SET 1;80\r\n");
            this.Interface.ReadLine();
            this.Interface.Write("TGL 0\r\n");
            this.Interface.ReadLine();
            this.MeterWriteUse();
        }

        /// <summary>
        /// トリガ計測の開始
        /// </summary>
        public override void DoToriggerMeas()
        {
            this.Interface.Write("DTG\r\n");
            this.Interface.ReadLine();
            // As in DoDynamicMeas, the cached state is refreshed right after the start.
            this.DoCommandSTA();
        }
    }
}
