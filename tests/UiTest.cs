using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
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
                // The condition is tested before the time limit, so one that holds at the deadline
                // still returns true.
                if (watch.ElapsedMilliseconds > milliseconds) return false;
                Application.DoEvents();
                // Outside Application.Run the Idle event never fires on its own, so it is raised
                // here after each pump.
                Application.RaiseIdle(EventArgs.Empty);
                System.Threading.Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>A private field of a control, such as a form's button or menu item.</summary>
        public static T Field<T>(object obj, string name)
        {
            // GetType().GetField does not find private fields declared in a base class, so the
            // name must belong to the runtime type itself.
            return (T)obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
        }

        /// <summary>Answers the next modal dialogs (message boxes) in turn, as a user's clicks do.</summary>
        public static void Answer(params DialogResult[] answers)
        {
            var queue = new Queue<DialogResult>(answers);
            Form answered = null;
            // A WinForms timer ticks through the message loop, so it still fires while a modal
            // dialog runs its own loop.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // A dialog already answered may stay in OpenForms until it closes, so it is
                // skipped.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f != answered);
                if (dialog == null) return;
                answered = dialog;
                dialog.DialogResult = queue.Dequeue();
                // The timer is disposed once the answers run out, so Dequeue is never called on an
                // empty queue.
                if (queue.Count == 0) timer.Dispose();
            };
            timer.Start();
        }
    }
}
