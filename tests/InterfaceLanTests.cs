/*
 * Checks that a LAN interface's ReadLine throws once its 300 ms Timeout passes when the peer
 * accepts the connection and never answers.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;
using ZalviVo;

namespace IxlaZo.Tests
{
    public class InterfaceLanTests
    {
        [Fact]
        public void ReadTimesOutWhenMeterIsSilent()
        {
            // 127.0.0.1の空きポートで1接続だけ受け、何も答えない
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // The server accepts the one connection, stops listening and reads until the client
            // closes. ReadByte returns -1 at end of stream, which ends the loop and the thread.
            var server = new Thread(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    listener.Stop();
                    while (client.GetStream().ReadByte() >= 0) { }
                }
            });
            server.Start();
            InterfaceBase lan = InterfaceBase.CreateInterface(InterfaceType.LAN);
            lan.Timeout = 300;
            lan.Connect(new InterfaceParam { LanHost = "127.0.0.1", LanPort = ((IPEndPoint)listener.LocalEndpoint).Port });
            lan.Write("ST\r\n");
            Assert.ThrowsAny<System.Exception>(() => lan.ReadLine());
            lan.Close();
            // Close must end the connection, so that the server thread finishes within two
            // seconds.
            Assert.True(server.Join(2000));
        }
    }
}
