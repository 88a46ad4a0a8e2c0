// Stand-in for the meters TDS-530, TDS-540 and TMR-300 (devices this machine lacks).
// It listens on 127.0.0.1 and answers their command protocol, so that the project's own meter
// classes run unchanged through the LAN interface. It is not the device: the measured values
// come from a text file (one "kind channel value" a line, kind CH or CS), read at each measurement.
//
//   mono MeterStub.exe MODEL PORT VALUESFILE [--interval SECONDS] [--card] [--units TMR-321,...]
//
// MODEL is TDS-530, TDS-540 or TMR-300; PORT 0 takes a free port. It prints "port N" once listening.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MeterStub
{
    public class MeterStub
    {
        public readonly string Model;
        public readonly string ValuesFile;
        /// <summary>TDS: seconds between measurements sent unasked (0 = none)</summary>
        public double Interval;
        /// <summary>TMR: a memory card is inserted</summary>
        public bool Card;
        /// <summary>TMR: the unit type of each unit slot (STA 2)</summary>
        public string[] Units = { "TMR-321" };
        public int Port { get; private set; }
        /// <summary>Every command received, in order</summary>
        public readonly List<string> Received = new List<string>();

        private TcpListener m_listener;
        private readonly object m_lock = new object();
        private readonly List<TcpClient> m_clients = new List<TcpClient>();

        // TDS state
        private int m_first, m_last;
        // TMR state
        private readonly SortedSet<int> m_selected = new SortedSet<int>();
        private int m_dataNum = 10000, m_preNum;
        private double m_clockMSec = 1;
        private DateTime m_recStart = DateTime.MinValue, m_recEnd = DateTime.MinValue;
        private bool m_triggerWait;
        private int[] m_recChs = new int[0];
        private short[] m_recValues = new short[0];
        private byte[] m_memory;
        private int m_memorySamples;
        private readonly List<(string Name, byte[] Data, DateTime Time)> m_cardFiles = new List<(string, byte[], DateTime)>();
        private int m_fileSeq;
        private const int CardCapacity = 64000000;

        public MeterStub(string model, string valuesFile)
        {
            Model = model;
            ValuesFile = valuesFile;
        }

        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: MeterStub MODEL PORT VALUESFILE [--interval SECONDS] [--card] [--units TMR-321,...]");
                return 2;
            }
            var stub = new MeterStub(args[0], args[2]);
            for (int i = 3; i < args.Length; i++)
            {
                if (args[i] == "--interval") { stub.Interval = double.Parse(args[++i], CultureInfo.InvariantCulture); }
                else if (args[i] == "--card") { stub.Card = true; }
                else if (args[i] == "--units") { stub.Units = args[++i].Split(','); }
            }
            stub.Start(int.Parse(args[1]));
            Console.WriteLine("port {0}", stub.Port);
            Console.Out.Flush();
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>Listens on 127.0.0.1 and serves each connection on its own thread.</summary>
        public void Start(int port)
        {
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_listener.Start();
            Port = ((IPEndPoint)m_listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        /// <summary>Stops listening and drops every connection, as a meter switched off.</summary>
        public void Stop()
        {
            m_listener.Stop();
            lock (m_clients)
            {
                foreach (TcpClient client in m_clients) { client.Close(); }
                m_clients.Clear();
            }
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = m_listener.AcceptTcpClient();
                    lock (m_clients) { m_clients.Add(client); }
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }   // stopped
        }

        private void Serve(TcpClient client)
        {
            var stream = client.GetStream();
            var send = new object();
            Timer timer = null;
            if (Interval > 0 && Model.StartsWith("TDS"))
            {
                int ms = (int)(Interval * 1000);
                timer = new Timer(_ => Send(stream, send, Encoding.ASCII.GetBytes(Measure("IV"))), null, ms, ms);
            }
            try
            {
                var line = new StringBuilder();
                int b;
                while ((b = stream.ReadByte()) >= 0)
                {
                    if (b != '\n') { line.Append((char)b); continue; }
                    string command = line.ToString().TrimEnd('\r');
                    line.Clear();
                    byte[] answer;
                    lock (m_lock)
                    {
                        lock (Received) { Received.Add(command); }
                        answer = Model.StartsWith("TMR") ? Tmr(command) : Tds(command);
                    }
                    Send(stream, send, answer);
                }
            }
            catch (Exception) { }   // connection dropped
            finally
            {
                timer?.Dispose();
                client.Close();
                lock (m_clients) { m_clients.Remove(client); }
            }
        }

        private static void Send(Stream stream, object send, byte[] data)
        {
            lock (send)
            {
                try { stream.Write(data, 0, data.Length); } catch (Exception) { }
            }
        }

        private static byte[] Lines(params string[] lines)
        {
            return Encoding.ASCII.GetBytes(string.Concat(lines.Select(l => l + "\r\n")));
        }

        /// <summary>The values file: (kind, channel) → value, read anew each time.</summary>
        private Dictionary<string, double> ReadValues()
        {
            var values = new Dictionary<string, double>();
            List<string> lines = new List<string>();
            try
            {
                using (var reader = new StreamReader(new FileStream(ValuesFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)))
                {
                    for (string line = reader.ReadLine(); line != null; line = reader.ReadLine()) lines.Add(line);
                }
            }
            catch (IOException) { return values; }   // being written: read it again next time
            foreach (string text in lines)
            {
                string[] items = text.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length >= 3 && int.TryParse(items[1], out int ch)
                    && double.TryParse(items[2], NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
                {
                    values[items[0].ToUpper() + ch] = value;
                }
            }
            return values;
        }

        #region TDS-530 / TDS-540

        private static readonly string[] TdsAcks = {
            "SE", "FH", "LH", "FM", "TO", "SS", "BX", "ME", "DR", "LD", "SI", "SP", "MN", "DM", "SD", "CF", "PS" };

        private byte[] Tds(string command)
        {
            string head = command.Length >= 2 ? command.Substring(0, 2) : command;
            switch (head)
            {
                case "VS":
                    return Lines(Model, Model == "TDS-530" ? "Main Ver1.0A" : "MAIN VER1.0A", "END");
                case "ST":
                case "IT":
                    return Encoding.ASCII.GetBytes(Measure(head));
                case "FH":
                    m_first = int.Parse(command.Substring(2));
                    break;
                case "LH":
                    m_last = int.Parse(command.Substring(2));
                    break;
            }
            return Lines(Array.IndexOf(TdsAcks, head) >= 0 ? "OK" : "ERR " + command);
        }

        /// <summary>
        /// One measurement of the channels FH..LH: a head line, a line a channel
        /// ("C" + 3-digit channel + " " + "0" main or "1" sub + 8-character value), then "END".
        /// A main channel the file lacks reads as over-range; sub channels only where the file has them.
        /// </summary>
        private string Measure(string trigger)
        {
            Dictionary<string, double> values = ReadValues();
            var sb = new StringBuilder();
            sb.AppendFormat("{0} {1:yyyy/MM/dd HH:mm:ss}\r\n", trigger, DateTime.Now);
            for (int ch = m_first; ch <= m_last; ch++)
            {
                sb.AppendFormat("C{0:D3} 0{1}\r\n", ch, Value8(values, "CH" + ch));
                if (values.ContainsKey("CS" + ch))
                {
                    sb.AppendFormat("C{0:D3} 1{1}\r\n", ch, Value8(values, "CS" + ch));
                }
            }
            sb.Append("END\r\n");
            return sb.ToString();
        }

        private static string Value8(Dictionary<string, double> values, string key)
        {
            if (!values.TryGetValue(key, out double value)) { return "   OVER "; }
            for (int dec = 4; dec >= 0; dec--)
            {
                string text = value.ToString("F" + dec, CultureInfo.InvariantCulture);
                if (text.Length <= 8) { return text.PadLeft(8); }
            }
            return "   OVER ";
        }

        #endregion

        #region TMR-300

        private byte[] Tmr(string command)
        {
            int sp = command.IndexOf(' ');
            string name = sp < 0 ? command : command.Substring(0, sp);
            string arg = sp < 0 ? string.Empty : command.Substring(sp + 1);
            UpdateRecording();
            switch (name)
            {
                case "VER":
                    return Lines("TMR-311 VER1.0A");
                case "STA":
                    if (arg == "2") { return Lines(string.Join(",", Enumerable.Range(0, 10).Select(i => i < Units.Length ? Units[i] : "NONE"))); }
                    if (arg == "3") { return Lines("0001234"); }
                    return Lines(string.Format("{0},{1},0", Status(), Card ? 0x0 : 0x32));
                case "RES":
                    m_selected.Clear();
                    break;
                case "SET":
                    {
                        string[] area = arg.Split(';');
                        int from = int.Parse(area[0]), to = int.Parse(area[1]);
                        if (from < 1 || to > 320 || from > to) { return Lines("ERR"); }
                        for (int ch = from; ch <= to; ch++) { m_selected.Add(ch); }
                    }
                    break;
                case "CLK":
                    m_clockMSec = double.Parse(arg, CultureInfo.InvariantCulture);
                    break;
                case "MRY":
                    {
                        int num = int.Parse(arg);
                        if (num > 0) { m_dataNum = num; }
                        else if (num < 0 || arg.StartsWith("-")) { m_preNum = -num; }
                        else { return Lines("ERR"); }
                    }
                    break;
                case "MDT":
                    {
                        Dictionary<string, double> values = ReadValues();
                        return Lines(string.Join(",", m_selected.Select(ch => Raw(values, ch).ToString(CultureInfo.InvariantCulture))));
                    }
                case "BAL":
                    return Lines(string.Join(",", m_selected.Select(ch => "0")));
                case "CFM":
                case "TRG":
                case "DTG":
                    if (name != "CFM")
                    {
                        Dictionary<string, double> values = ReadValues();
                        m_recChs = m_selected.ToArray();
                        m_recValues = m_recChs.Select(ch => Raw(values, ch)).ToArray();
                        m_triggerWait = name == "DTG";
                        m_recStart = DateTime.Now;
                        m_recEnd = m_recStart.AddMilliseconds(m_dataNum * m_clockMSec);
                    }
                    break;
                case "HLT":
                    if (m_recStart != DateTime.MinValue) { m_recEnd = DateTime.Now; UpdateRecording(); }
                    break;
                case "EOC":
                    if (arg == "2")
                    {
                        TimeSpan t = m_recStart == DateTime.MinValue ? TimeSpan.Zero : DateTime.Now - m_recStart;
                        return Lines(string.Format("{0}:{1:00}:{2:00}", (int)t.TotalHours, t.Minutes, t.Seconds));
                    }
                    return Lines(string.Join(",", m_recChs.Select(ch => m_memorySamples.ToString())));
                case "BDT":
                    return m_memory ?? new byte[0];
                case "DIR":
                    return Lines(m_cardFiles.Select(f => string.Format("{0},{1},{2:yy/MM/dd/HH:mm:ss}", f.Name, f.Data.Length, f.Time))
                        .Concat(new[] { "END" }).ToArray());
                case "FLN":
                    return Lines(string.Format("{0},{1}", m_cardFiles.Count, CardCapacity - m_cardFiles.Sum(f => f.Data.Length) / 2));
                case "DAT":
                    {
                        int idx = m_cardFiles.FindIndex(f => f.Name == arg);
                        return idx < 0 ? Lines("ERR") : m_cardFiles[idx].Data;
                    }
                case "DEL":
                    m_cardFiles.RemoveAll(f => arg == "*" || f.Name == arg);
                    break;
                case "DTE": case "TME": case "DMC": case "TGL":
                case "NAM": case "CFF": case "SFT": case "UNIT": case "PNT":
                case "SSM": case "ATT": case "LPF": case "FPS": case "HPF": case "RJC":
                    break;
                default:
                    return Lines("ERR");
            }
            return Lines("OK");
        }

        /// <summary>Raw value of a channel (1-based), 32767 (over-range) when the file lacks it.</summary>
        private static short Raw(Dictionary<string, double> values, int ch)
        {
            if (!values.TryGetValue("CH" + ch, out double value)) { return 32767; }
            return (short)Math.Max(-32768, Math.Min(32767, Math.Round(value)));
        }

        /// <summary>Motion status (StaMotion): 1 standby, 2 pre-trigger, 3 recording.</summary>
        private int Status()
        {
            if (m_recStart == DateTime.MinValue) { return 1; }
            return m_triggerWait && DateTime.Now < m_recStart.AddMilliseconds(m_preNum * m_clockMSec) ? 2 : 3;
        }

        /// <summary>When a recording has run its time, its samples go to the card or the memory.</summary>
        private void UpdateRecording()
        {
            if (m_recStart == DateTime.MinValue || DateTime.Now < m_recEnd) { return; }
            int samples = Math.Max(1, Math.Min(m_dataNum, (int)((m_recEnd - m_recStart).TotalMilliseconds / m_clockMSec)));
            var data = new byte[samples * m_recChs.Length * 2];
            for (int s = 0, pos = 0; s < samples; s++)
            {
                foreach (short value in m_recValues)
                {
                    data[pos++] = (byte)value;
                    data[pos++] = (byte)(value >> 8);
                }
            }
            if (Card)
            {
                string file = string.Format("TMR{0:D4}", ++m_fileSeq);
                string head = string.Format("NUM_SERIES {0}\r\nNUM_SAMPS {1}\r\nINTERVAL {2}\r\n", m_recChs.Length, samples, m_clockMSec / 1000);
                m_cardFiles.Add((file + ".dat", data, m_recStart));
                m_cardFiles.Add((file + ".hed", Encoding.ASCII.GetBytes(head), m_recStart));
            }
            else
            {
                m_memory = data;
                m_memorySamples = samples;
            }
            m_recStart = m_recEnd = DateTime.MinValue;
        }

        #endregion
    }
}
