/*
 * Single-instance entry point. The first process owns a named mutex, starts a background
 * named-pipe listener and runs the main form. A later process instead sends each existing file in
 * its activation arguments to the first process over the pipe and exits. Paths received by the
 * listener are raised as FileOpen on the UI thread.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZalviVo;

namespace IxlaZo
{
    static class Program
    {
        public static event FileOpenEventHandler FileOpen;
        private static FormMain formMain;

        public static FormMain FormMain
        {
            get { return formMain; }
        }

        public const int CountPoint = 6;

        private static string[] cmdArgs;

        public static string[] CommandLineArgs
        {
            get { return cmdArgs; }
        }


        [STAThread]
        static void Main()
        {
            if (AppDomain.CurrentDomain.SetupInformation.ActivationArguments != null)
            {
                // Activation data is used when the AppDomain has activation arguments; otherwise
                // an empty array keeps CommandLineArgs and the loop below non-null.
                cmdArgs = AppDomain.CurrentDomain.SetupInformation.ActivationArguments.ActivationData;
            }
            if (cmdArgs == null)
            {
                cmdArgs = new string[] { };
            }
            bool createdNew;
            // createdNew is true only for the process that creates the mutex. The using block
            // keeps it held until Application.Run returns.
            using (var mutex = new System.Threading.Mutex(true, "IxlaZo_Mutex", out createdNew))
            {
                if (createdNew)
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    StartPipeServer();

                    Function.AppAssembly = Assembly.GetExecutingAssembly();
                    Directory.CreateDirectory(Function.PathAppData);

                    formMain = new FormMain();
                    Application.Run(formMain);
                }
                else
                {
                    // Paths that do not name an existing file are skipped silently.
                    for (int i = 0; i < cmdArgs.Length; i++)
                    {
                        if (File.Exists(cmdArgs[i]))
                        {
                            SendFileToExistingInstance(cmdArgs[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// サーバーでは常にクライアントの接続待ちの
        /// スレッドを立ち上げておく
        /// </summary> 
        private static void StartPipeServer()
        {
            // Each pass creates a fresh server instance, waits for one client, reads one line and
            // disposes the instance. The loop repeats while Application.AllowQuit is true.
            Task.Run(() =>
            {
                do
                {
                    using (var server = new NamedPipeServerStream("IxlaZo_Pipe"))
                    {
                        server.WaitForConnection();

                        using (var sr = new StreamReader(server))
                        {
                            // 受信が完了したら、イベントをメインスレッドで通知
                            FileOpenEventArgs e = new FileOpenEventArgs(sr.ReadLine());
                            // With no FileOpen subscriber, the received line is dropped.
                            if (FileOpen != null)
                            {
                                // Runs the handlers on the form's UI thread with a null sender.
                                formMain.BeginInvoke(FileOpen, null, e);
                            }
                        }
                    }
                } while (Application.AllowQuit == true); // ここで終了を判定
            });
        }

        /// <summary>
        /// こちらは送信側、サーバーではないので、
        /// 送信したら終了
        /// </summary> 
        private static void SendFileToExistingInstance(string filePath)
        {
            using (var client = new NamedPipeClientStream(".", "IxlaZo_Pipe", PipeDirection.Out))
            {
                // Waits up to 5000 ms for the server and throws TimeoutException if none answers.
                client.Connect(5 * 1000);

                using (var sw = new StreamWriter(client))
                {
                    // Disposing the writer flushes this line before the pipe closes.
                    sw.WriteLine(filePath);
                }
            }
        }
    }
}
