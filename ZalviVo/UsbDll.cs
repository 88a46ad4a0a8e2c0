/*
 * Declares the USB device operations (count, read, write, reset, timeouts, status and device
 * lookup) as virtual members that each throw. Every body throws the exception built by
 * Function.ErrFunction with the member's own name, so a member works only when a subclass
 * overrides it, and a call to one that is not overridden fails with a message naming it. Each
 * member returns an int result code, read and write buffers pass through a StringBuilder, a string
 * or an int, and device numbers are plain ints.
 */
using System.Reflection;
using System.Text;

namespace ZalviVo
{
    public class UsbDll
    {
        #region UsbDll

        public virtual int CountDevices()
        {
            // GetCurrentMethod().Name gives the name of the member that throws, such as
            // "CountDevices", which the resource message then shows.
            throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name);
        }
        public virtual int Close()
        {
            throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name);
        }
        public virtual int ReadA(int iDev, StringBuilder buffer)
        {
            throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name);
        }
        public virtual int ReadAs(int iDev, StringBuilder buffer)
        {
            throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name);
        }
        public virtual int ReadA0(int iDev, StringBuilder buffer)
        {
            throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name);
        }
        public virtual int ReadB(int iDev, int lpBuffer, int size)
        {
            throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name);
        }
        public virtual int WriteA(int iDev, string buffer, int size)
        {
            throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name);
        }
        public virtual int WriteB(int iDev, int lpBuffer, int size)
        {
            throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name);
        }
        public virtual int ResetDevice(int iDev)
        {
            throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name);
        }
        public virtual int SetReadTimeout(int sec)
        {
            throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name);
        }
        public virtual int GetReadTimeout()
        {
            throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name);
        }
        public virtual int SetWriteTimeout(int sec)
        {
            throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name);
        }
        public virtual int GetWriteTimeout()
        {
            throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name);
        }
        public virtual int Status()
        {
            throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name);
        }
        public virtual int GetDeviceNo(int serial)
        {
            throw Function.ErrFunction(MethodBase.GetCurrentMethod().Name);
        }

        #endregion
    }
}
