// The library's example: the caller's part of a dynamic measurement with MeterManage.
// One TMR-300 (a TMR-321 unit in slot 1) on LAN; each job is started when the event of the one before arrives.
//
//   mono DynamicMeasExample.exe PORT [HOST]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ZalviVo;
using ZalviVo.DynamicMeas;

namespace DynamicMeasExample
{
    /// <summary>
    /// Drives one meter through a fixed series of MeterManage jobs, inside a hidden WinForms
    /// message loop. Main sets up the meter over LAN, routes the manager's result events to Done,
    /// PrintStatus or a close handler, and fills s_next with the jobs in the order they must run.
    /// The form's Shown event starts the connect job. After that, each non-Initial event that
    /// reaches Done dequeues and starts the next action. Some actions are delayed with WinForms
    /// timers, and the loop ends when a completed close event closes the form, after which the
    /// manager is disposed.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Shared by Main, the event handlers and the print helpers, which all read the same
        /// manager.
        /// </summary>
        private static MeterManage s_manage;
        /// <summary>
        /// Done takes one action per ending event, so the order of the Enqueue calls in Main is the
        /// order the jobs run in.
        /// </summary>
        private static readonly Queue<Action> s_next = new Queue<Action>();
        /// <summary>
        /// Lets DataFiles skip data files that were already there before this run.
        /// </summary>
        private static readonly DateTime s_start = DateTime.Now;

        [STAThread]
        public static int Main(string[] args)
        {
            // With no PORT argument this returns 2 before any library call; a PORT that is not a
            // number makes int.Parse throw.
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: DynamicMeasExample PORT [HOST]");
                return 2;
            }
            Function.AppAssembly = Assembly.GetExecutingAssembly();
            Directory.CreateDirectory(Function.PathMeasDataDir);

            // The meters: one TMR-300 with a TMR-321 unit, its first 8 channels measured
            MeterArray meters = new MeterArray(typeof(MeterTMR300));
            MeterBase meter = meters[0];
            meter.IFType = InterfaceType.LAN;
            meter.IFParam.LanHost = args.Length > 1 ? args[1] : "127.0.0.1";
            meter.IFParam.LanPort = int.Parse(args[0]);
            meter.SetUnitType(0, MeasUnitType.Tmr321);
            for (int ch = 0; ch < meter.SupportChUnit; ch++)
            {
                meter.ChList[ch].Range = InputRange.R2000;
            }
            meter.SetClock(1);
            meter.ADDataNum = 500;

            // The form only gives Application.Run a message loop and is passed to MeterManage; it
            // is hidden as soon as it is shown (see Shown below).
            Form form = new Form { ShowInTaskbar = false, WindowState = FormWindowState.Minimized };
            s_manage = new MeterManage(form);
            // Errors go through Done like results, so an error also starts the next job; the final
            // WriteDataNumJob relies on this to reach CloseJob.
            s_manage.ResError += (s, e) => Done("Error", e);
            s_manage.ResConnect += (s, e) => Done("Connect", e);
            s_manage.ResWriteSetting += (s, e) => Done("WriteSetting", e);
            s_manage.ResStopMonitor += (s, e) => Done("StopMonitor", e, PrintMonitor);
            s_manage.ResInitBalance += (s, e) => Done("InitBalance", e);
            // Status events only print and never take the next job from the queue.
            s_manage.ResStatus += (s, e) => PrintStatus(e);
            s_manage.ResStopStatus += (s, e) => Done("StopStatus", e);
            s_manage.ResWriteDataNum += (s, e) => Done("WriteDataNum", e);
            s_manage.ResWriteToriggerLv += (s, e) => Done("WriteToriggerLv", e);
            s_manage.ResDynamicMeas += (s, e) => Done("DynamicMeas", e);
            s_manage.ResToriggerMeas += (s, e) => Done("ToriggerMeas", e);
            s_manage.ResHolt += (s, e) => Done("Holt", e);
            s_manage.ResReadDadisp += (s, e) => Done("CreateDataFile", e, PrintFiles);
            // Closing does not go through Done, so nothing more is dequeued, and only a Complete
            // event ends Application.Run.
            s_manage.ResClosed += (s, e) =>
            {
                Print("Close", e);
                if (e.Type == EventType.Complete) form.Close();   // a connect first closes nothing: Cancel
            };

            // This first action is started by the Connect result.
            s_next.Enqueue(() => s_manage.WriteSettingJob());
            // No handler is attached to the monitor job itself, so the queue moves on only when
            // the StopMonitor result arrives, after about 500 ms of monitoring.
            s_next.Enqueue(() => { s_manage.MonitorJob(); After(500, () => s_manage.StopMonitorJob()); });
            s_next.Enqueue(() => s_manage.InitBalanceJob(new[] { 0, 1 }));
            s_next.Enqueue(() => s_manage.WriteDataNumJob(500, 100));
            s_next.Enqueue(() => s_manage.WriteToriggerLvJob(new[] { new ToriggerLv { Num = 0, Lv = 100, Mode = ToriggerMode.Upper } }));
            s_next.Enqueue(() => s_manage.DynamicMeasJob());
            s_next.Enqueue(() => s_manage.StatusJob());      // the status job creates the data files when the recording ends
            s_next.Enqueue(() => s_manage.StopStatusJob());
            s_next.Enqueue(() => After(1000, () => s_manage.ToriggerMeasJob()));   // data files are named by the second
            s_next.Enqueue(() => After(100, () => s_manage.HoltJob()));
            s_next.Enqueue(() => s_manage.CreateDataFileJob());
            s_next.Enqueue(() => s_manage.WriteDataNumJob(0, 0));   // the meter refuses 0 samples: ResError
            s_next.Enqueue(() => s_manage.CloseJob());

            // Starting the connection from Shown means its events arrive once Application.Run is
            // already pumping messages.
            form.Shown += (s, e) => { form.Hide(); s_manage.ConnectJob(meters); };
            Application.Run(form);
            // Runs after the form has closed and Application.Run has returned.
            s_manage.Dispose();
            return 0;
        }

        /// <summary>Prints what the event brings; once the job has ended (not its Initial event), starts the next one.</summary>
        private static void Done(string job, ThrEventArgs e, Action print = null)
        {
            Print(job, e);
            // An Initial event is printed but neither prints extra data nor advances. For example,
            // StopMonitor Initial only prints, while StopMonitor Complete prints, runs
            // PrintMonitor and starts InitBalanceJob.
            if (e.Type == EventType.Initial) return;
            print?.Invoke();
            // Once the queue is empty, later events only print.
            if (s_next.Count > 0) s_next.Dequeue()();
        }

        private static void After(int milliseconds, Action action)
        {
            // A WinForms timer ticks on the UI thread. Disposing it in its first tick stops it, so
            // the action runs once.
            Timer timer = new Timer { Interval = milliseconds };
            timer.Tick += (s, e) => { timer.Dispose(); action(); };
            timer.Start();
        }

        private static void Print(string job, ThrEventArgs e)
        {
            // A non-string Object prints as an empty field.
            Console.WriteLine("{0,-16} {1} {2}", job, e.Type, e.Object as string);
        }

        /// <summary>The temperature monitor buffer: [0] the time, then one buffer a channel.</summary>
        private static void PrintMonitor()
        {
            int count = s_manage.CountTempMonitor();
            MeterArray meters = s_manage.CloneMeters();
            int chs = meters.Sum(m => m.UseChs.Length);
            // Buffer 0 holds the times and each channel gets one more buffer; for example, 8
            // channels in use give 9 buffers, each holding up to count samples.
            CircularBuffer<object>[] buff = new CircularBuffer<object>[chs + 1];
            for (int i = 0; i < buff.Length; i++) buff[i] = new CircularBuffer<object>(count);
            s_manage.GetTempMonitor(buff);
            // Uses the time buffer's last index for every channel, so one line shows a single
            // instant.
            int last = buff[0].Count - 1;
            Console.WriteLine("  monitor: {0} samples, the last at {1}: {2}", count, buff[0][last], string.Join(", ", buff.Skip(1).Select(b => b[last])));
        }

        /// <summary>
        /// Starts as null, so the first status is always printed.
        /// </summary>
        private static string s_status;

        /// <summary>The status while recording, each time it changes.</summary>
        private static void PrintStatus(ThrEventArgs e)
        {
            string status = string.Format("{0} {1} card {2} progress {3}", e.Type,
                string.Join(",", s_manage.GetMeasStatusAll()), string.Join(",", s_manage.CardSpaceAll()),
                string.Join(",", s_manage.ReadProgress()));
            if (status != s_status) Console.WriteLine("Status           {0}", status);
            s_status = status;
        }

        private static string[] DataFiles()
        {
            // On Windows, GetDirectoryName of this prefix is the data folder itself. Where '\' is
            // no separator, it is the folder above, and the files there have names that begin with
            // the data folder's name and '\'; StartsWith matches both cases.
            string prefix = Function.PathMeasDataDir + @"\";   // the library names files with '\' on every system
            return Directory.GetFiles(Path.GetDirectoryName(prefix))
                .Where(f => f.StartsWith(prefix) && File.GetLastWriteTime(f) >= s_start.AddSeconds(-1)).ToArray();
        }

        private static void PrintFiles()
        {
            Console.WriteLine("  progress {0}", string.Join(",", s_manage.ReadProgress()));
            foreach (string file in DataFiles())
            {
                // Drops the folder and the one separator character, leaving the file name.
                Console.WriteLine("  {0} {1} bytes", file.Substring(Function.PathMeasDataDir.Length + 1), new FileInfo(file).Length);
            }
        }
    }
}
