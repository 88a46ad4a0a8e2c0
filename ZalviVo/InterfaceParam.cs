/*
 * Holds the connection settings for all three interface kinds at once, with defaults set in the
 * constructor. It saves and loads them as binary over a caller's stream, leaving that stream open.
 * Reading must follow the write order field by field, with enums stored as int. UsbClass is not
 * written, so after ReadStream it keeps whatever value the object already had.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Text;

namespace ZalviVo
{
    /// <summary>
    /// 通信インターフェースのパラメータ
    /// </summary>
    public class InterfaceParam : ICloneable, IStreamRW
    {
        /// <summary>LAN ホスト</summary>
        public string LanHost;
        /// <summary>LAN ポート番号</summary>
        public int LanPort;
        /// <summary>RS-232C ポート名</summary>
        public string RsPortName;
        /// <summary>RS-232C ボーレート</summary>
        public int RsBaudRate;
        /// <summary>RS-232C パリティ</summary>
        public Parity RsParity;
        /// <summary>RS-232C データビット</summary>
        public int RsDataBits;
        /// <summary>RS-232C ストップビット</summary>
        public StopBits RsStopBits;
        /// <summary>RS-232C ハンドシェイク</summary>
        public Handshake RsHandshake;
        /// <summary>USB 通信クラス(UsbDll派生) 測定器ごとに決まるため保存しない</summary>
        public Type UsbClass;
        /// <summary>USB 複数台接続時にシリアルで機器を確認するか</summary>
        public bool UsbCheckSer;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public InterfaceParam()
        {
            LanHost = "127.0.0.1";
            LanPort = 7000;
            RsPortName = "COM1";
            RsBaudRate = 9600;
            RsParity = Parity.None;
            RsDataBits = 8;
            RsStopBits = StopBits.One;
            RsHandshake = Handshake.RequestToSend;
            UsbClass = null;
            UsbCheckSer = false;
        }

        /// <summary>
        /// クローン
        /// </summary>
        public object Clone()
        {
            // A shallow copy. The fields are value types, strings or a Type, none of which either
            // copy changes in place.
            return MemberwiseClone();
        }

        /// <summary>
        /// ストリーム保存
        /// </summary>
        public void WriteStream(Stream stream)
        {
            // Strings are written length-prefixed in UTF-16 (Encoding.Unicode), so ReadStream must
            // use the same encoding.
            using (BinaryWriter bw = new BinaryWriter(stream, Encoding.Unicode, true))
            {
                bw.Write(LanHost);
                bw.Write(LanPort);
                bw.Write(RsPortName);
                bw.Write(RsBaudRate);
                bw.Write((int)RsParity);
                bw.Write(RsDataBits);
                bw.Write((int)RsStopBits);
                bw.Write((int)RsHandshake);
                bw.Write(UsbCheckSer);
            }
        }

        /// <summary>
        /// ストリーム読込
        /// </summary>
        public void ReadStream(Stream stream, Version version)
        {
            using (BinaryReader br = new BinaryReader(stream, Encoding.Unicode, true))
            {
                LanHost = br.ReadString();
                LanPort = br.ReadInt32();
                RsPortName = br.ReadString();
                RsBaudRate = br.ReadInt32();
                RsParity = (Parity)br.ReadInt32();
                RsDataBits = br.ReadInt32();
                RsStopBits = (StopBits)br.ReadInt32();
                RsHandshake = (Handshake)br.ReadInt32();
                // A stream shorter than the nine written values throws EndOfStreamException
                // partway through, after the earlier fields have already been overwritten.
                UsbCheckSer = br.ReadBoolean();
            }
        }
    }
}
