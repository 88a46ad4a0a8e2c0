/*
 * Holds the name, correction coefficient, unit and decimal-place count shared by every channel
 * type, and gives them copy, clone and binary stream save and load. Derived channels extend Copy,
 * WriteStream and ReadStream by calling these base versions first, so the base fields lead each
 * saved record and are copied before derived ones.
 */
using System;
using System.IO;
using System.Text;
using ZalviVo.StaticMeter;

namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// 測定・拡張ch基底
    /// </summary>
    public class ChBase : ICloneable
    {
        // プロパティ
        #region プロパティ
        /// <summary>
        /// ch名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 測定値補正係数
        /// </summary>
        public float Coeff { get; set; }
        /// <summary>
        /// 単位
        /// </summary>
        public string Unit { get; set; }
        /// <summary>
        /// 小数点以下表示ch数設定
        /// </summary>
        public int Decimal { get; set; }
        #endregion
        // コンストラクタ
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ChBase()
        {
            Name = string.Empty;
            // Coeff starts at 1 so a fresh channel leaves measured values unscaled in the derived
            // value calculation.
            Coeff = 1;
            Unit = string.Empty;
            Decimal = 0;
        }
        /// <summary>
        /// コピー
        /// </summary>
        /// <param name="obj">コピー元オブジェクト</param>
        public virtual void Copy(object obj)
        {
            ChBase source = obj as ChBase;
            // Anything that is not a ChBase, including null, leaves this object unchanged.
            if (source == null) { return; }

            Name = source.Name;
            Coeff = source.Coeff;
            Unit = source.Unit;
            Decimal = source.Decimal;
        }
        /// <summary>
        /// クローンを作成する
        /// </summary>
        /// <returns>クローンオブジェクト</returns>
        public virtual object Clone()
        {
            // MemberwiseClone is shallow: reference-typed members added by derived classes are
            // shared with the clone, not duplicated.
            return MemberwiseClone();
        }
        #endregion

        #region IStreamRW
        /// <summary>
        /// ストリーム保存
        /// </summary>
        /// <param name="stream"></param>
        public virtual void WriteStream(Stream stream)
        {
            // The writer leaves the stream open so derived overrides can keep appending fields
            // after these; ReadStream must read the same fields in the same order.
            using (BinaryWriter bw = new BinaryWriter(stream, Encoding.Unicode, true))
            {
                bw.Write(Name);
                bw.Write(Coeff);
                bw.Write(Unit);
                bw.Write(Decimal);
            }
        }
        /// <summary>
        /// ストリーム読込
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="version"></param>
        public virtual void ReadStream(Stream stream, Version version)
        {
            using (BinaryReader br = new BinaryReader(stream, Encoding.Unicode, true))
            {
                Name = br.ReadString();
                Coeff = br.ReadSingle();
                Unit = br.ReadString();
                Decimal = br.ReadInt32();
            }
        }
        #endregion
    }
}
