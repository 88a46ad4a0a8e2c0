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
            if (!m_client.ConnectAsync(param.LanHost, param.LanPort).Wait(Timeout))
            {
                Close();
                throw new SocketException((int)SocketError.TimedOut);
            }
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
