using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace IxlaZo.Tests
{
    /// <summary>Tests that use WinForms controls run one at a time on one thread.</summary>
    [CollectionDefinition("UI", DisableParallelization = true)]
    public class UiCollection { }

    public static class Ui
    {
        /// <summary>Pumps the message queue, idling as Application.Run does, until the condition holds (false after the time-out).</summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 10000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds) return false;
                Application.DoEvents();
                Application.RaiseIdle(EventArgs.Empty);
                System.Threading.Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>A private field of a control, such as a form's button or menu item.</summary>
        public static T Field<T>(object obj, string name)
        {
            return (T)obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
        }
    }
}
