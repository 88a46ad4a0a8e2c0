using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;
using ZalviVo;

namespace IxlaZo.Tests
{
    public class InterfaceLanTests
    {
        /// <summary>127.0.0.1の空きポートで1接続だけ受け、受信したコマンドに答える</summary>
        private static InterfaceBase Connect(Func<string, byte[]> answer, out Thread server)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            server = new Thread(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    listener.Stop();
                    var stream = client.GetStream();
                    var cmd = new StringBuilder();
                    int b;
                    while ((b = stream.ReadByte()) >= 0)
                    {
                        cmd.Append((char)b);
                        if (b != '\n') { continue; }
                        byte[] res = answer(cmd.ToString().TrimEnd());
                        stream.Write(res, 0, res.Length);
                        cmd.Clear();
                    }
                }
            });
            server.Start();
            var param = new InterfaceParam { LanHost = "127.0.0.1", LanPort = ((IPEndPoint)listener.LocalEndpoint).Port };
            InterfaceBase lan = InterfaceBase.CreateInterface(InterfaceType.LAN);
            lan.Timeout = 2000;
            lan.Connect(param);
            return lan;
        }

        [Fact]
        public void ReadsLinesWholeAnswersAndBinary()
        {
            byte[] binary = new byte[3000];
            new Random(1).NextBytes(binary);
            InterfaceBase lan = Connect(cmd =>
            {
                switch (cmd)
                {
                    case "VER": return Encoding.ASCII.GetBytes("TMR-311 VER1.0A\r\n");
                    case "VS": return Encoding.ASCII.GetBytes("TDS-530\r\nMain Ver1.0A\r\nEND\r\n");
                    case "BDT": return binary;
                    case "BAL": return Encoding.ASCII.GetBytes("ERR 1\r\n");
                }
                return Encoding.ASCII.GetBytes("OK\r\n");
            }, out Thread server);

            lan.Write("VER\r\n");
            Assert.Equal("TMR-311 VER1.0A", lan.ReadLine());

            lan.Write("VS\r\n");
            Assert.Equal("TDS-530\r\nMain Ver1.0A\r\nEND\r\n", lan.ReadToEnd());

            lan.Write("BDT\r\n");
            byte[] got = new byte[binary.Length];
            byte[] part = new byte[1024];
            for (int pos = 0; pos < got.Length; pos += 1024)
            {
                int size = Math.Min(1024, got.Length - pos);
                lan.ReadBinary(part, size);
                Array.Copy(part, 0, got, pos, size);
            }
            Assert.Equal(binary, got);
            Assert.False(lan.DataAvailable());

            lan.Write("BAL\r\n");
            Assert.Throws<Exception>(() => lan.ReadLine());
            lan.ResponseErrorException = false;
            lan.Write("BAL\r\n");
            Assert.Equal("ERR 1", lan.ReadLine());

            lan.Close();
            Assert.True(server.Join(2000));
        }

        [Fact]
        public void ReadTimesOutWhenMeterIsSilent()
        {
            InterfaceBase lan = Connect(cmd => new byte[0], out Thread server);
            lan.Timeout = 300;
            lan.Write("ST\r\n");
            Assert.ThrowsAny<Exception>(() => lan.ReadLine());
            lan.Close();
        }
    }
}
