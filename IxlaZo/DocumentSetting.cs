/*
 * Holds one measurement document's settings and saves or loads them as one binary file. The
 * document covers the meter, four fixed-size channel lists, intervals, grid column widths, the row
 * filter and the measured data. The constructor numbers and names every channel. WriteFile and
 * ReadFile walk the same fields in the same order, so a field added to one must be added to the
 * other at the same position. ModifyEnd raises a dirty flag and WriteFile clears it, and each
 * change is announced through ModifyChanged. Clone gives every reference field its own Clone
 * result, so a copy can be edited apart from the source.
 */
using System;
using System.IO;
using System.Text;
using ZalviVo.StaticMeter;
using ZalviVo;

namespace IxlaZo
{
    /// <summary>
    /// パフォーマンスメーターの設定情報を提供します。
    /// </summary>
    public class DocumentSetting : ICloneable
    {
        /// <summary>
        /// 測定器名
        /// </summary>
        private DocIdent m_ident;
        /// <summary>
        /// 測定器情報
        /// </summary>
        public MeterStaticBase Meter;
        /// <summary>
        /// テレブありの入力設定情報
        /// </summary>
        public ListEx<ChMain> MainChs;
        /// <summary>
        /// テレブなしの出力設定情報
        /// </summary>
        public ListEx<ChSub> SubChs;
        /// <summary>
        /// 拡張入力チャネル設定情報
        /// </summary>
        public ListEx<ChStatic> ExtChs;
        /// <summary>
        /// 指示数チャネル設定情報
        /// </summary>
        public ListEx<ChDataNo> DataNos;
        /// <summary>
        /// インターバル設定情報
        /// </summary>
        public ListEx<IntervalItem> Intervals;
        /// <summary>
        /// Per-grid column widths, empty after construction, saved and loaded with the file between
        /// the interval list and the row filter.
        /// </summary>
        public ListInt ColWidthMainCh;
        public ListInt ColWidthSubCh;
        public ListInt ColWidthExtCh;
        public ListInt ColWidthDataNo;
        public ListInt ColWidthInterval;
        public ListInt ColWidthMeasData;
        public bool IsRowFilter;
        /// <summary>
        /// 指示値表示取り込み設定
        /// </summary>
        public ToriggerType DataRowFilter;
        /// <summary>
        /// 指示値情報
        /// </summary>
        public MeasDataTable MeasData;

        /// <summary>
        /// 測定情報です。
        /// </summary>
        public DocIdent Ident { get { return m_ident; } }
        /// <summary>
        /// このインスタンスの読み込み出力パスを取得します。
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// このインスタンスの内容に変更があったかどうかを示す値を取得します。
        /// </summary>
        bool m_modify;
        /// <summary>
        /// Every assignment raises ModifyChanged, even when the value does not change; the
        /// constructor's assignment happens before any handler can attach.
        /// </summary>
        public bool Modify
        {
            get { return m_modify; }
            private set
            {
                m_modify = value;
                ModifyChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// <see cref="Modify"/>プロパティの値が 変更されたときに発生します。
        /// </summary>
        public event EventHandler ModifyChanged;

        /// <summary>
        /// 測定に使う測定器を取得、設定します。
        /// </summary>
        public MeterType UseMeter
        {
            // The setter ignores every value except Static, and never assigns the value itself;
            // for Static it swaps Meter for a new MeterStaticBase filled by Copy, so code still
            // holding the old Meter reference no longer sees this document's meter.
            get { return Meter.UseMeter; }
            set
            {
                // 上書きの場合は測定器を新規に作る
                if (value == MeterType.Static)
                {
                    var bak = new MeterStaticBase();
                    bak.Copy(Meter);
                    Meter = bak;
                }
            }
        }
        /// <summary>
        /// 測定が可能かどうかを判断します
        /// </summary>
        public bool UseMeasure
        {
            // Not written by WriteFile nor read by ReadFile, so it always starts as false after
            // loading into a new instance.
            get;
            set;
        }

        /// <summary>
        /// パフォーマンスのインスタンスを初期化します
        /// </summary>
        public DocumentSetting()
        {
            // 情報の初期化
            m_ident = new DocIdent();
            Meter = new MeterStaticBase();
            // The loops below index each list from 0 up to its count right after construction, so
            // each list must already hold that many items here.
            MainChs = new ListEx<ChMain>(Define.CountMainCh);
            SubChs = new ListEx<ChSub>(Define.CountSubCh);
            ExtChs = new ListEx<ChStatic>(Define.CountExtCh);
            DataNos = new ListEx<ChDataNo>(Define.CountDataNo);
            // Unlike the channel lists, no loop numbers or names the interval items.
            Intervals = new ListEx<IntervalItem>(100);
            ColWidthMainCh = new ListInt();
            ColWidthSubCh = new ListInt();
            ColWidthExtCh = new ListInt();
            ColWidthDataNo = new ListInt();
            ColWidthInterval = new ListInt();
            ColWidthMeasData = new ListInt();
            IsRowFilter = false;
            DataRowFilter = ToriggerType.Manual;
            MeasData = new MeasDataTable();
            Modify = false;
            FilePath = string.Empty;
            UseMeasure = false;

            // 入力設定
            for (int ch = 0; ch < Define.CountMainCh; ch++)
            {
                // Ch equals the list index, and the name is the kind prefix plus that index, so
                // channel 3 becomes NameMain followed by "3".
                MainChs[ch].Ch = ch;
                MainChs[ch].Name = string.Format("{0}{1}", ChStatic.NameMain, ch);
            }
            // 出力設定
            for (int ch = 0; ch < Define.CountSubCh; ch++)
            {
                SubChs[ch].Ch = ch;
                SubChs[ch].Name = string.Format("{0}{1}", ChStatic.NameSub, ch);
            }
            // 拡張入力設定
            for (int ch = 0; ch < Define.CountExtCh; ch++)
            {
                ExtChs[ch].Ch = ch;
                ExtChs[ch].Name = string.Format("{0}{1}", ChStatic.NameExt, ch);
            }
            // 指示値設定
            for (int ch = 0; ch < Define.CountDataNo; ch++)
            {
                DataNos[ch].Ch = ch;
                DataNos[ch].Name = string.Format("{0}{1}", ChStatic.NameNo, ch);
            }
        }

        /// <summary>
        /// このインスタンスの複製を作成します。
        /// </summary>
        /// <returns>
        /// このインスタンスのコピーである新しいオブジェクト。
        /// </returns>
        public object Clone()
        {
            // MemberwiseClone also copies FilePath, Modify, UseMeasure, the row filter values and
            // the ModifyChanged delegate, so handlers of the source are called when the clone's
            // Modify changes.
            var clone = MemberwiseClone() as DocumentSetting;
            clone.m_ident = m_ident.Clone() as DocIdent;
            clone.Meter = Meter.Clone() as MeterStaticBase;
            clone.MainChs = MainChs.Clone() as ListEx<ChMain>;
            clone.SubChs = SubChs.Clone() as ListEx<ChSub>;
            clone.ExtChs = ExtChs.Clone() as ListEx<ChStatic>;
            clone.DataNos = DataNos.Clone() as ListEx<ChDataNo>;
            clone.Intervals = Intervals.Clone() as ListEx<IntervalItem>;
            clone.ColWidthMainCh = ColWidthMainCh.Clone() as ListInt;
            clone.ColWidthSubCh = ColWidthSubCh.Clone() as ListInt;
            clone.ColWidthExtCh = ColWidthExtCh.Clone() as ListInt;
            clone.ColWidthDataNo = ColWidthDataNo.Clone() as ListInt;
            clone.ColWidthInterval = ColWidthInterval.Clone() as ListInt;
            clone.ColWidthMeasData = ColWidthMeasData.Clone() as ListInt;
            clone.MeasData = MeasData.Clone() as MeasDataTable;
            return clone;
        }

        /// <summary>
        /// <see cref="DocumentSetting"/> クラスのインスタンスを書き込みます。
        /// </summary>
        /// <param name="path">書き込みパス。</param>
        public void WriteFile(string path)
        {
            // The measured-data table is brought up to date against this document before anything
            // is written, so its saved columns match the current settings.
            MeasData.UpdateColumns(this);
            // FileMode.Create truncates an existing file, and FileShare.None keeps others from
            // opening it during the write.
            using (FileStream fs = File.Open(path, FileMode.Create, FileAccess.Write, FileShare.None))
            using (BinaryWriter w = new BinaryWriter(fs, Encoding.Unicode))
            {
                // バージョンを書き込み
                w.Write(Function.AssemblyVersion().ToString());
                // The application version comes first and the library version second; ReadFile
                // reads them in that order, passing the library version to most sections and the
                // application version only to the measured data.
                w.Write(Function.AssemblyVersion(Function.AssemblyZalviVo()).ToString());
                // 測定器情報を書き込み
                m_ident.WriteStream(fs);
                // 測定器設定を書き込み
                {
                    // The concrete meter type is recorded because ReadFile must create that exact
                    // type before its data can be read.
                    Type type = Meter.GetType();
                    // The name has the form type name, comma, module file name without extension;
                    // a type Foo.Bar in Foo.dll gives "Foo.Bar, Foo", which Type.GetType can
                    // resolve on reading.
                    w.Write(type.FullName + ", " + Path.GetFileNameWithoutExtension(type.Module.ScopeName));
                }
                // Values written through w and through each WriteStream(fs) call share one stream,
                // and their order here is the file layout.
                Meter.WriteStream(fs);
                MainChs.WriteStream(fs);
                SubChs.WriteStream(fs);
                ExtChs.WriteStream(fs);
                DataNos.WriteStream(fs);
                Intervals.WriteStream(fs);
                ColWidthMainCh.WriteStream(fs);
                ColWidthSubCh.WriteStream(fs);
                ColWidthExtCh.WriteStream(fs);
                ColWidthDataNo.WriteStream(fs);
                ColWidthInterval.WriteStream(fs);
                ColWidthMeasData.WriteStream(fs);
                w.Write(IsRowFilter);
                // The enum is stored as its int value; ReadFile casts it back without checking
                // that the value is defined.
                w.Write((int)DataRowFilter);
                MeasData.WriteStream(fs);
            }
            // Set only after the file has been closed without an exception, so a failed write
            // leaves FilePath and the dirty flag unchanged.
            FilePath = path;
            Modify = false;
        }

        /// <summary>
        /// 指定したファイルにを読み込みます。
        /// </summary>
        /// <param name="path">ファイルへのパス。</param>
        public void ReadFile(string path)
        {
            // FileShare.Read lets other readers open the file at the same time but blocks writers.
            using (FileStream fs = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (BinaryReader r = new BinaryReader(fs, Encoding.Unicode))
            {
                // 出力時のバージョンを読み込み
                var appVersion = new Version(r.ReadString());
                // The Version constructor throws if either stored string is not a valid version.
                var libraryVersion = new Version(r.ReadString());
                /* 測定器情報を読み込み */
                m_ident.ReadStream(fs, libraryVersion);
                /* 測定器設定を読み込み */
                var typeName = r.ReadString();
                // Type.GetType returns null for a name it cannot resolve, and the check then
                // refuses null, abstract types and any type not derived from MeterStaticBase
                // before Activator creates one.
                var type = Type.GetType(typeName);
                if (type == null || type.IsAbstract || !typeof(MeterStaticBase).IsAssignableFrom(type))
                {
                    throw new InvalidDataException(string.Format("測定器設定の型が不正です: {0}", typeName));
                }
                // Meter is replaced by a fresh instance of the stored type, while the lists below
                // are read into the existing instances.
                Meter = Activator.CreateInstance(type) as MeterStaticBase;
                Meter.ReadStream(fs, libraryVersion);
                MainChs.ReadStream(fs, libraryVersion);
                SubChs.ReadStream(fs, libraryVersion);
                ExtChs.ReadStream(fs, libraryVersion);
                DataNos.ReadStream(fs, libraryVersion);
                Intervals.ReadStream(fs, libraryVersion);
                ColWidthMainCh.ReadStream(fs, libraryVersion);
                ColWidthSubCh.ReadStream(fs, libraryVersion);
                ColWidthExtCh.ReadStream(fs, libraryVersion);
                ColWidthDataNo.ReadStream(fs, libraryVersion);
                ColWidthInterval.ReadStream(fs, libraryVersion);
                ColWidthMeasData.ReadStream(fs, libraryVersion);
                IsRowFilter = r.ReadBoolean();
                DataRowFilter = (ToriggerType)r.ReadInt32();
                // The measured data is the only section read with the application version instead
                // of the library version.
                MeasData.ReadStream(fs, appVersion);
            }
            // Loading does not touch Modify, so the dirty flag keeps whatever value it had before
            // the read.
            FilePath = path;
        }

        /// <summary>
        /// 内容が変更されたことを設定します
        /// </summary>
        public void ModifyEnd()
        {
            // Each call raises ModifyChanged again, even if the document is already marked as
            // modified.
            Modify = true;
        }

        /// <summary>
        /// 指定した固有情報のチャネルを取得します。
        /// </summary>
        /// <remarks>見つからない場合は null が戻ります</remarks>
        /// <param name="uniqueNumber">チャネルの固有情報</param>
        /// <returns>見つからない場合は null</returns>
        public ChStatic GetChInfo(int uniqueNumber)
        {
            // Lists are searched in the order main, sub, extension, indicator number, so if two
            // channels share a unique number, the one in the earlier list wins.
            ChStatic ch = MainChs.Find(item => item.UniqueNumber == uniqueNumber);
            if (ch != null) return ch;
            ch = SubChs.Find(item => item.UniqueNumber == uniqueNumber);
            if (ch != null) return ch;
            ch = ExtChs.Find(item => item.UniqueNumber == uniqueNumber);
            if (ch != null) return ch;
            ch = DataNos.Find(item => item.UniqueNumber == uniqueNumber);
            if (ch != null) return ch;
            return null;
        }

        /// <summary>
        /// Returns true only if every number in chs names a main channel whose Use is set; an empty
        /// array gives true, and chs of {0, 2} where channel 2 is unused gives false.
        /// </summary>
        public bool EnableMainChs(int[] chs)
        {
            for (int index = 0; index < chs.Length; ++index)
            {
                var ch = MainChs.Find(item => item.Ch == chs[index]);
                if (ch == null || ch.Use == false) return false;
            }
            return true;
        }
        /// <summary>
        /// Same rule as EnableMainChs, applied to the output channels.
        /// </summary>
        public bool EnableSubChs(int[] chs)
        {
            for (int index = 0; index < chs.Length; ++index)
            {
                var ch = SubChs.Find(item => item.Ch == chs[index]);
                if (ch == null || ch.Use == false) return false;
            }
            return true;
        }
        /// <summary>
        /// Same rule as EnableMainChs, applied to the extension input channels.
        /// </summary>
        public bool EnableExtChs(int[] chs)
        {
            for (int index = 0; index < chs.Length; ++index)
            {
                var ch = ExtChs.Find(item => item.Ch == chs[index]);
                if (ch == null || ch.Use == false) return false;
            }
            return true;
        }
    }
}
