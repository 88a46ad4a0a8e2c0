/*
 * A USB transport through a meter-specific UsbDll subclass created from InterfaceParam.UsbClass.
 * No Stream is opened, so Write and ReadBinary call the DLL directly, and text reads reach it
 * through ReadPort one byte at a time. Device number 1 is always used.
 */
using System;
using System.Runtime.InteropServices;

namespace ZalviVo
{
    /// <summary>
    /// USB インターフェース (InterfaceParam.UsbClassの測定器用DLLを使う)
    /// </summary>
    public class InterfaceUsb : InterfaceBase
    {
        private UsbDll m_dll;
        private int m_device;
        private bool m_hasStatus;

        public override void Connect(InterfaceParam param)
        {
            m_dll = (UsbDll)Activator.CreateInstance(param.UsbClass);
            int count = m_dll.CountDevices();
            if (count <= 0)
            {
                throw new Exception(string.Format(Properties.Resources.ErrConnect, count, param.UsbClass.Name));
            }
            m_device = 1;
            // GetMethod returns the most-derived declaration of Status. A DeclaringType other than
            // UsbDll therefore means the subclass overrides it.
            m_hasStatus = m_dll.GetType().GetMethod(nameof(UsbDll.Status)).DeclaringType != typeof(UsbDll);
        }

        public override void Close()
        {
            m_dll?.Close();
            m_dll = null;
        }

        protected override int PortAvailable
        {
            // Statusのない測定器用DLLでは受信済みのデータだけで答える
            get { return m_hasStatus ? m_dll.Status() : 0; }
        }

        public override void Write(string command)
        {
            LastCommand = command;
            int result = m_dll.WriteA(m_device, command, command.Length);
            if (result < 0) { throw Function.ErrUsbResult(command, result); }
        }

        /// <summary>
        /// 応答の長さは読むまでわからないので1バイトずつ読む
        /// </summary>
        protected override int ReadPort(byte[] buffer, int size)
        {
            return ReadB(buffer, 1);
        }

        public override void ReadBinary(byte[] buffer, int size)
        {
            ReadB(buffer, size);
        }

        /// <summary>
        /// 測定器用DLLのReadBで読む(どの測定器用DLLにもある)
        /// </summary>
        private int ReadB(byte[] buffer, int size)
        {
            // Timeout in milliseconds becomes whole seconds, at least 1. For example, 3000 gives 3
            // and 500 gives 1.
            m_dll.SetReadTimeout(Math.Max(1, Timeout / 1000));
            // The buffer is pinned so the address handed to the DLL stays valid during the call.
            // The finally block releases the pin even when the read fails.
            GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                int result = m_dll.ReadB(m_device, handle.AddrOfPinnedObject().ToInt32(), size);
                if (result < 0) { throw Function.ErrUsbResult(LastCommand, result); }
                return result;
            }
            finally
            {
                handle.Free();
            }
        }
    }
}
