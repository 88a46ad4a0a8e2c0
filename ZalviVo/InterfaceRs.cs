/*
 * A serial-port transport. Connect opens a SerialPort with the configured name, baud rate, parity,
 * data bits, stop bits and handshake, and uses its BaseStream as Port. PortAvailable reports the
 * bytes waiting in the driver.
 */
using System.IO.Ports;

namespace ZalviVo
{
    /// <summary>
    /// シリアル (RS-232C) インターフェース
    /// </summary>
    public class InterfaceRs : InterfaceBase
    {
        private SerialPort m_serial;

        public override void Connect(InterfaceParam param)
        {
            m_serial = new SerialPort(param.RsPortName, param.RsBaudRate, param.RsParity, param.RsDataBits, param.RsStopBits);
            m_serial.Handshake = param.RsHandshake;
            m_serial.WriteTimeout = Timeout;
            m_serial.Open();
            Port = m_serial.BaseStream;
        }

        public override void Close()
        {
            base.Close();
            m_serial?.Close();
            m_serial = null;
        }

        protected override int PortAvailable
        {
            get { return m_serial.BytesToRead; }
        }
    }
}
