/*
 * A line-based command/response transport over a Stream. Write sends a command. ReadLine and
 * ReadToEnd parse text replies, and ReadBinary reads a fixed number of raw bytes. Every read goes
 * through one private receive buffer, refilled only when empty, so text and binary reads consume
 * received bytes in order. Subclasses must set Port in Connect and supply PortAvailable, and may
 * override ReadPort or Write to use another channel.
 */
using System;
using System.IO;
using System.Text;

namespace ZalviVo
{
    /// <summary>
    /// 通信インターフェースのベース
    /// コマンド・応答はCR LFで終わる行、複数行の応答は"END"で始まる行で終わる
    /// </summary>
    public abstract class InterfaceBase
    {
        /// <summary>応答待ちのタイムアウト[msec]</summary>
        public int Timeout { get; set; }
        /// <summary>エラー応答("ERR"で始まる行)で例外を発生させるか</summary>
        public bool ResponseErrorException { get; set; }
        /// <summary>最後に送信したコマンド</summary>
        protected string LastCommand;
        /// <summary>通信ストリーム(LAN、RS-232C)</summary>
        protected Stream Port;
        /// <summary>受信バッファ</summary>
        private readonly byte[] m_recv = new byte[4096];
        /// <summary>
        /// m_recvPos is the next unread byte and m_recvLen the count of valid bytes in m_recv. The
        /// buffer is empty when the two are equal.
        /// </summary>
        private int m_recvPos;
        private int m_recvLen;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        protected InterfaceBase()
        {
            Timeout = 3000;
            ResponseErrorException = true;
            LastCommand = string.Empty;
        }

        /// <summary>
        /// インターフェースの種類に応じたインスタンスを作成する
        /// </summary>
        /// <param name="type">インターフェースの種類</param>
        public static InterfaceBase CreateInterface(InterfaceType type)
        {
            switch (type)
            {
                case InterfaceType.LAN: return new InterfaceLan();
                case InterfaceType.RS232C: return new InterfaceRs();
                case InterfaceType.USB: return new InterfaceUsb();
            }
            throw Function.ErrFunction(type.ToString());
        }

        /// <summary>接続する</summary>
        public abstract void Connect(InterfaceParam param);

        /// <summary>閉じる</summary>
        public virtual void Close()
        {
            Port?.Dispose();
            Port = null;
            // Resetting the positions discards unread bytes, so a reconnect never sees leftovers
            // from the old connection.
            m_recvPos = m_recvLen = 0;
        }

        /// <summary>ポートに受信済みのバイト数</summary>
        protected abstract int PortAvailable { get; }

        /// <summary>送信する</summary>
        /// <param name="command">コマンド(CR LF付き)</param>
        public virtual void Write(string command)
        {
            LastCommand = command;
            // Commands are encoded with Encoding.Default, the same encoding ReadLine uses to
            // decode replies.
            byte[] data = Encoding.Default.GetBytes(command);
            Port.Write(data, 0, data.Length);
            Port.Flush();
        }

        /// <summary>応答を1行読む(CR LFを除く)</summary>
        public virtual string ReadLine()
        {
            using (MemoryStream line = new MemoryStream())
            {
                while (true)
                {
                    FillRecv();
                    byte b = m_recv[m_recvPos++];
                    // Only LF ends a line. A preceding CR is kept here and trimmed after decoding,
                    // so a reply ending in a bare LF is also accepted.
                    if (b == '\n') { break; }
                    line.WriteByte(b);
                }
                string text = Encoding.Default.GetString(line.ToArray()).TrimEnd('\r');
                return CheckResponse(text);
            }
        }

        /// <summary>"END"の行までの複数行の応答を読む(各行CR LF付き)</summary>
        public virtual string ReadToEnd()
        {
            StringBuilder sb = new StringBuilder();
            string line;
            do
            {
                line = ReadLine();
                sb.Append(line).Append("\r\n");
            } while (!line.StartsWith("END"));
            return sb.ToString();
        }

        /// <summary>バイナリデータを指定サイズ読む</summary>
        public virtual void ReadBinary(byte[] buffer, int size)
        {
            int pos = 0;
            while (pos < size)
            {
                FillRecv();
                // Uses buffered bytes first, never more than still wanted. For example, with 10
                // bytes buffered and 30 wanted, it copies 10, refills, then copies up to 20 more.
                int len = Math.Min(size - pos, m_recvLen - m_recvPos);
                Array.Copy(m_recv, m_recvPos, buffer, pos, len);
                m_recvPos += len;
                pos += len;
            }
        }

        /// <summary>要求していないデータを受信しているか</summary>
        public virtual bool DataAvailable()
        {
            return m_recvPos < m_recvLen || PortAvailable > 0;
        }

        /// <summary>エラー応答を確認する</summary>
        protected string CheckResponse(string response)
        {
            if (ResponseErrorException && response.StartsWith("ERR"))
            {
                // LastCommand still carries its CR LF, so it is trimmed before going into the
                // error.
                throw Function.ErrCommand(LastCommand.TrimEnd(), response);
            }
            return response;
        }

        /// <summary>ポートから受信する</summary>
        /// <returns>受信したバイト数</returns>
        protected virtual int ReadPort(byte[] buffer, int size)
        {
            Port.ReadTimeout = Timeout;
            return Port.Read(buffer, 0, size);
        }

        /// <summary>受信バッファが空なら受信する</summary>
        private void FillRecv()
        {
            // Refills only once every buffered byte is consumed, so received data is never
            // overwritten.
            if (m_recvPos < m_recvLen) { return; }
            m_recvPos = 0;
            m_recvLen = ReadPort(m_recv, m_recv.Length);
            // A zero-byte read means the stream has ended, and it becomes an IOException. A
            // timeout surfaces as whatever exception the stream's Read throws.
            if (m_recvLen <= 0)
            {
                m_recvLen = 0;
                throw new IOException(string.Format(Properties.Resources.ErrConnect, 0, LastCommand.TrimEnd()));
            }
        }
    }
}
