/*
 * Holds the meters of a combined measurement and gives them one channel numbering, in which each
 * meter's channels follow those of the meters before it. Shared settings such as interface type,
 * data counts and clock are written to every meter. The matching getters read the first meter, so
 * those getters need at least one meter in the list. Channel-number lookups go through
 * ConvertIndex, which maps a combined number to a meter index and a local channel index.
 * WriteStream and ReadStream save and restore the whole list, with each meter recreated from its
 * stored type name.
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
    /// 測定器のコレクションクラス
    /// </summary>
    public class MeterArray : List<MeterBase>, ICloneable
    {
        public MeterArray()
        {
        }

        public MeterArray(Type MeterClassType)
        {
            AddMeter(MeterClassType);
        }

        public object Clone()
        {
            MeterArray res = new MeterArray();
            // Each meter is copied through its own Clone, so the new list shares no meter objects
            // with this one.
            res.AddRange(this.Select(item => (MeterBase)item.Clone()));
            return res;
        }

        public MeterBase AddMeter(Type MeterClassType)
        {
            // The type needs a public parameterless constructor; if the created object is not a
            // MeterBase, nothing is added and null is returned.
            MeterBase meter = Activator.CreateInstance(MeterClassType) as MeterBase;
            if (meter != null) {
                // チャンネル番号設定
                int num = 0;
                // Numbering starts after the SupportChNum of every earlier meter. With two
                // 8-channel meters already present, the new meter's channels get No 16, 17, ...
                // and names No17, No18, ...
                foreach (MeterBase mbase in this) {
                    num += mbase.SupportChNum;
                }
                foreach (ChMeas m in meter.ChList) {
                    m.Name = string.Format("No{0}", num + 1);
                    m.No = num;
                    num++;
                }
                Add(meter);
                // Once two or more meters are present, all of them take the first meter's
                // interface type and each has UsbCheckSer switched on.
                if (Count > 1) {
                    var ift = IFType;
                    foreach (var item in this) {
                        item.IFType = ift;
                        item.IFParam.UsbCheckSer = true;
                    }
                }
            }
            return meter;
        }

        public void RemoveMeter(int index)
        {
            RemoveAt(index);
            // When only one meter is left, its UsbCheckSer is switched back off; removing the last
            // meter skips this.
            if (Count == 1) {
                this[0].IFParam.UsbCheckSer = false;
            }
        }

        /// <summary>
        /// 測定器共通の測定I/F
        /// </summary>
        public InterfaceType IFType
        {
            // Reads the first meter, so it throws on an empty list; the setter writes to every
            // meter.
            get { return this[0].IFType; }
            set
            {
                foreach (MeterBase mbase in this)
                {
                    mbase.IFType = value;
                }
            }
        }

        /// <summary>
        /// サンプリング間隔msec
        /// </summary>
        public float ClockMSec => this[0].ClockMSec;

        /// <summary>
        /// 測定データ数
        /// </summary>
        public int ADDataNum
        {
            get { return this[0].ADDataNum; }
            set
            {
                foreach (MeterBase mbase in this)
                {
                    mbase.ADDataNum = value;
                }
            }
        }

        /// <summary>
        /// トリガより前に測る測定データ数
        /// </summary>
        public int PreDataNum
        {
            get { return this[0].PreDataNum; }
            set
            {
                foreach (MeterBase mbase in this)
                {
                    mbase.PreDataNum = value;
                }
            }
        }

        /// <summary>
        /// サポートする測定器数
        /// </summary>
        public int SupportMeterNum => this[0].SupportMeterNum;

        /// <summary>
        /// サポートする測定単位数
        /// </summary>
        public int SupportUnitNum => this[0].SupportUnitNum;

        /// <summary>
        /// サポートする測定単位のビットフィールド
        /// </summary>
        public uint SupportUnitType => this[0].SupportUnitType;

        /// <summary>
        /// サポートするI/F
        /// </summary>
        public short SupportInterface => this[0].SupportInterface;

        /// <summary>
        /// サポートする測定データ数
        /// </summary>
        public int SupportADNum => this[0].SupportADNum;

        /// <summary>
        /// サンプリング時間msecが適正か？
        /// </summary>
        public bool CheckClock(float msec)
        {
            bool ret = true;
            // &= does not stop at the first false, so every meter is asked, and the result is true
            // only if all accept msec.
            foreach (MeterBase mbase in this)
            {
                ret &= mbase.CheckClock(msec);
            }
            return ret;
        }

        /// <summary>
        /// サンプリング時間を適正に設定
        /// </summary>
        public bool SetClock(float msec)
        {
            bool ret = true;
            // Every meter is tried. Meters that accept msec take it even if another one refuses,
            // in which case false is returned.
            foreach (MeterBase mbase in this)
            {
                ret &= mbase.SetClock(msec);
            }
            return ret;
        }

        /// <summary>
        /// Open扱いのチャンネルNoを取得
        /// </summary>
        public int[] GetUseNumbers()
        {
            List<int> list = new List<int>();
            foreach (MeterBase mbase in this)
            {
                // Meters whose UseChs is null, as after DoClose or before DoWriteSetting, are
                // skipped; the rest map their local indices to the combined No.
                if (mbase.UseChs != null)
                {
                    foreach (int i in mbase.UseChs)
                        list.Add(mbase.ChList[i].No);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// 組み合わせられる物理チャンネル数
        /// </summary>
        public int CountValidCh
        {
            get {
                int all = 0;
                foreach (MeterBase mbase in this) {
                    all += mbase.ChList.Count;
                }
                return all;
            }
        }

        /// <summary>
        /// チャンネル番号を機器配列番号に変換
        /// </summary>
        public bool ConvertIndex(int iNo, out int iMeter, out int iCh)
        {
            int num = 0;
            // Walks the meters by their actual ChList.Count. With meters of 4 and 8 channels, iNo
            // 6 skips the first meter (0-3) and gives iMeter 1, iCh 2.
            for(iMeter = 0;iMeter<Count;iMeter++)
            {
                if (num <= iNo && iNo < num + this[iMeter].ChList.Count)
                {
                    iCh = iNo - num;
                    return true;
                }
                num += this[iMeter].ChList.Count;
            }

            // A negative or too large iNo ends here, with both outputs set to -1.
            iMeter = iCh = -1;
            return false;
        }

        /// <summary>
        /// 測定器Chクラスオブジェクトを取得する。
        /// </summary>
        /// <param name="iNo">チャンネル番号</param>
        /// <returns>指定チャンネルのクラスオブジェクト</returns>
        public ChMeas GetChObj(int iNo)
        {
            int iSub, iCh;
            if (!ConvertIndex(iNo, out iSub, out iCh))
            {
                return null;
            }
            return this[iSub].ChList[iCh];
        }

        /// <summary>
        /// 実際のサンプリング方法順で、指定演算データの番号 【サポートしない時、同じ値をchに返して終わり】
        /// </summary>
        /// <param name="iNo">組み合わせチャンネル番号</param>
        /// <returns>外部取出しチャンネル番号</returns>
        public int ConvertDispCh(int iNo)
        {
            int iMeter, iCh;
            if (!ConvertIndex(iNo, out iMeter, out iCh))
            {
                return -1;
            }
            // The meter decides the reordering; MeterBase.DispCh returns iCh unchanged.
            return this[iMeter].DispCh(iCh);
        }

        /// <summary>
        /// 指定チャンネルの測定器の表示名を取得
        /// </summary>
        /// <param name="iNo">組み合わせチャンネル番号</param>
        /// <param name="param">器名が重複した時の番号付加の仕方</param>
        /// <returns>表示器名</returns>
        public string MeterName(int iNo, MeterNameAddNum param)
        {
            int iMeter, iCh;
            if (!ConvertIndex(iNo, out iMeter, out iCh))
                return string.Empty;

            string name = string.Empty;
            switch (param)
            {
                case MeterNameAddNum.Nothing:
                    name = this[iMeter].Name;
                    break;
                case MeterNameAddNum.Add:
                    name = string.Format("{0} ({1})", this[iMeter].Name, iMeter + 1);
                    break;
                // Auto adds the 1-based meter index only when several meters are listed, for
                // example "Name (2)" for the second meter. A param outside the three cases gives
                // an empty string.
                case MeterNameAddNum.Auto:
                    if (Count == 1)
                        name = this[iMeter].Name;
                    else
                        name = string.Format("{0} ({1})", this[iMeter].Name, iMeter + 1);
                    break;
            }
            return name;
        }

        /// <summary>
        /// チャンネルNoの単位タイプを取得
        /// </summary>
        public MeasUnitType GetUnitType(int iNo)
        {
            int iMeter, iCh;
            if (!ConvertIndex(iNo, out iMeter, out iCh))
                return MeasUnitType.Nothing;
            // The local channel is divided by the channels per unit; with SupportChUnit 4, iCh 9
            // falls in unit 2.
            int iUnit = iCh / this[iMeter].SupportChUnit;
            return this[iMeter].GetUnitType(iUnit);
        }

        /// <summary>
        /// 測定器情報のストリーム書き込み
        /// </summary>
        public void WriteStream(Stream stream)
        {
            using (BinaryWriter writer = new BinaryWriter(stream, Encoding.Unicode, true))
            {
                // Layout: the assembly version string, the meter count, then for each meter its
                // type full name followed by that meter's own data; ReadStream reads in the same
                // order. The writer leaves the stream open so each meter can write to it directly.
                writer.Write(Function.AssemblyVersion(Assembly.GetExecutingAssembly()).ToString());

                writer.Write(this.Count);

                foreach (MeterBase meter in this)
                {
                    writer.Write(meter.GetType().FullName);

                    meter.WriteStream(stream);
                }
            }
        }

        /// <summary>
        /// 測定器情報のストリーム読み込み。
        /// バージョンが異なる時でも最大限読み込み可能
        /// </summary>
        public void ReadStream(Stream stream)
        {
            this.Clear();
            using (BinaryReader reader = new BinaryReader(stream, Encoding.Unicode, true))
            {
                Version file_ver = new Version(reader.ReadString());

                // Capacity is set to the stored meter count and then used as the loop bound.
                Capacity = reader.ReadInt32();
                for (int i = 0; i < Capacity; i++)
                {
                    string str = reader.ReadString();
                    // The stored full type name is resolved with Type.GetType and instantiated, so
                    // each meter class must be findable by that name. The file version is passed
                    // to the meter.
                    MeterBase meter = Activator.CreateInstance(Type.GetType(str)) as MeterBase;
                    Add(meter);

                    meter.ReadStream(stream, file_ver);
                }
            }
        }
    }
}
