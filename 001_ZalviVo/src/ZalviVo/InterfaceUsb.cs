using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ZalviVo
{
    /// <summary>
    /// USB インターフェース (InterfaceParam.UsbClassの測定器用DLLを使う)
    /// </summary>
    public class InterfaceUsb : InterfaceBase
    {
        private UsbDll m_dll;
        private int m_device;

        public override void Connect(InterfaceParam param)
        {
            m_dll = (UsbDll)Activator.CreateInstance(param.UsbClass);
            int count = m_dll.CountDevices();
            if (count <= 0)
            {
                throw new Exception(string.Format(Properties.Resources.ErrConnect, count, param.UsbClass.Name));
            }
            m_device = 1;
        }

        public override void Close()
        {
            m_dll?.Close();
            m_dll = null;
        }

        protected override int PortAvailable
        {
            get { return m_dll.Status(); }
        }

        public override void Write(string command)
        {
            LastCommand = command;
            int result = m_dll.WriteA(m_device, command, command.Length);
            if (result < 0) { throw Function.ErrUsbResult(command, result); }
        }

        public override string ReadLine()
        {
            m_dll.SetReadTimeout(Math.Max(1, Timeout / 1000));
            StringBuilder buffer = new StringBuilder(256);
            int result = m_dll.ReadA(m_device, buffer);
            if (result < 0) { throw Function.ErrUsbResult(LastCommand, result); }
            return CheckResponse(buffer.ToString().TrimEnd('\r', '\n'));
        }

        public override void ReadBinary(byte[] buffer, int size)
        {
            m_dll.SetReadTimeout(Math.Max(1, Timeout / 1000));
            GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                int result = m_dll.ReadB(m_device, handle.AddrOfPinnedObject().ToInt32(), size);
                if (result < 0) { throw Function.ErrUsbResult(LastCommand, result); }
            }
            finally
            {
                handle.Free();
            }
        }

        public override bool DataAvailable()
        {
            return PortAvailable > 0;
        }
    }
}
