/*
 * A TCP transport. Connect opens a client with Nagle's algorithm off and uses its network stream
 * as Port. Close also closes the client, and PortAvailable reports the socket's pending bytes.
 */
using System.Net.Sockets;

namespace ZalviVo
{
    /// <summary>
    /// LAN (TCP/IP) インターフェース
    /// </summary>
    public class InterfaceLan : InterfaceBase
    {
        private TcpClient m_client;

        public override void Connect(InterfaceParam param)
        {
            m_client = new TcpClient();
            m_client.NoDelay = true;
            m_client.SendTimeout = Timeout;
            m_client.Connect(param.LanHost, param.LanPort);
            Port = m_client.GetStream();
        }

        public override void Close()
        {
            base.Close();
            m_client?.Close();
            m_client = null;
        }

        protected override int PortAvailable
        {
            get { return m_client.Available; }
        }
    }
}
