/*
 * Tests the measuring path against a stub meter on the local machine. A meter is connected, given
 * its settings and closed, then handed to ThreadMeter. Its jobs monitor, measure, send switch
 * settings or receive unasked values, and queue the measurements for GetMeasureValue. Errors
 * arrive through ThreadEvent and are kept in m_error. The last two tests go through PanelMeas
 * instead: one measures a row with coefficients and a formula applied, and the other checks that a
 * meter refusing its settings is closed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;
using ZalviVo;
using ZalviVo.StaticMeter;

namespace IxlaZo.Tests
{
    [Collection("UI")]
    public class MeasuringTests : IDisposable
    {
        /// <summary>
        /// The stub has values only for main channels 1 and 2 and sub channel 2, so any other
        /// channel comes back without a valid value.
        /// </summary>
        private readonly StubMeter m_stub = new StubMeter("TDS-530", "CH 1 100.5\nCH 2 -20.25\nCS 2 23.5\n");
        private readonly Control m_main = new Control();
        private readonly ThreadMeter m_thread;
        private ThrEventArgs m_error;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own stub, control and
        /// thread, and Dispose removes them afterwards.
        /// </summary>
        public MeasuringTests()
        {
            Function.AppAssembly = typeof(DocumentSetting).Assembly;
            m_main.CreateControl();
            m_thread = new ThreadMeter(m_main);
            // Only Error events are kept, and a later error replaces an earlier one.
            m_thread.ThreadEvent += (sender, e) => { if (e.Type == EventType.Error) m_error = e; };
        }

        public void Dispose()
        {
            // The thread is disposed before the stub it talks to and the control it was given.
            m_thread.Dispose();
            m_stub.Dispose();
            m_main.Dispose();
        }

        /// <summary>The setting sheet's meter as PanelMeas.Show makes it: channels 1, 2 and sub channel 2 in use.</summary>
        private DocumentSetting Sheet()
        {
            var doc = new DocumentSetting();
            doc.Meter.IFParam.LanHost = "127.0.0.1";
            doc.Meter.IFParam.LanPort = m_stub.Port;
            // The channels in use match the stub's values: Main1, Main2 and Sub2.
            doc.MainChs[1].Use = doc.MainChs[2].Use = doc.SubChs[2].Use = true;
            return doc;
        }

        private void Connect()
        {
            DocumentSetting doc = Sheet();
            var meter = new MeterTds530();
            meter.CloneInterfaceParam(doc.Meter);
            meter.CloneChObject(doc.MainChs, doc.SubChs, doc.ExtChs);
            meter.CloneMeterSwitch(new MeterSwitch());
            meter.DoConnect();          // as PanelMeas.Show does before the thread takes the meter
            meter.DoWriteSetting();
            meter.DoClose();
            // The thread takes over the closed meter, and the wait ends only once the meter's
            // interface is enabled again.
            m_thread.ConnectJob(meter);
            Assert.True(Ui.WaitFor(() => m_thread.Meter != null && m_thread.Meter.IsEnableInterface));
        }

        private MeasureValue NextValue()
        {
            // Waits until at least one measurement is queued, then reads one with GetMeasureValue.
            Assert.True(Ui.WaitFor(() => m_thread.GetMeasureCount() > 0));
            return m_thread.GetMeasureValue();
        }

        [Fact]
        public void MonitorFollowsTheValuesUntilStopped()
        {
            Connect();
            DateTime start = DateTime.Now;
            // Monitors main channel 1 only, with no sub or extended channels.
            m_thread.MonitorJob(new[] { 1 }, new int[0], new int[0]);
            Assert.True(Ui.WaitFor(() => m_thread.IsMonitorUpdate(start)));
            Assert.Equal(100.5, m_thread.GetMonitorValue().MainChArray[1]);
            // Rewriting the stub's values file changes what it reports, so the monitored value
            // must follow it to 7.25.
            File.WriteAllText(m_stub.ValuesFile, "CH 1 7.25\n");
            Assert.True(Ui.WaitFor(() => m_thread.GetMonitorValue().MainChArray[1] == 7.25));
            m_thread.MonitorStopJob();
            Assert.True(Ui.WaitFor(() => m_thread.IsRecodeSwitch));
            DateTime stopped = m_thread.GetMonitorValue().Time;
            // After stopping, the monitor time must not change over 300 ms, which shows that no
            // further monitor values arrive.
            System.Threading.Thread.Sleep(300);
            Assert.Equal(stopped, m_thread.GetMonitorValue().Time);
        }

        [Fact]
        public void InitialMeasureMeasuresTheChosenChannelAreas()
        {
            Connect();
            // Channel 5 is requested even though the stub has no value for it, so it comes back
            // invalid.
            m_thread.InitialMeasureJob(new[] { 1, 2, 5 });
            MeasureValue value = NextValue();
            Assert.Equal(ToriggerType.Initial, value.Torigger);
            Assert.Equal(100.5, value.MainChArray[1]);
            Assert.Equal(-20.25, value.MainChArray[2]);
            Assert.False(Function.IsValid(value.MainChArray[5]));
            // Received is locked while it is searched, because the stub's connection side adds to
            // it.
            lock (m_stub.Stub.Received)
            {
                Assert.Contains("FH1", m_stub.Stub.Received);
                Assert.Contains("LH2", m_stub.Stub.Received);
                Assert.Contains("FH5", m_stub.Stub.Received);
                Assert.Equal(2, m_stub.Stub.Received.Count(c => c == "IT"));
                // the switches are all off: recording stays off around the measurement
                Assert.Empty(m_stub.Stub.Received.Intersect(new[] { "DM1", "CF1", "PS1" }));
            }
        }

        [Fact]
        public void SwitchJobSendsTheSwitchSettings()
        {
            Connect();
            m_thread.SwitchJob(new MeterSwitch { PowerFreq = 1, Monitor = 1, Printer = 1 });
            // The test first waits for PS1 to arrive, then checks the other switch commands under
            // the same lock.
            Assert.True(Ui.WaitFor(() => { lock (m_stub.Stub.Received) return m_stub.Stub.Received.Contains("PS1"); }));
            lock (m_stub.Stub.Received)
            {
                Assert.Contains("SEA5-1", m_stub.Stub.Received);
                Assert.Contains("MN1", m_stub.Stub.Received);
            }
        }

        [Fact]
        public void MeasurementsTheMeterSendsUnaskedArrive()
        {
            // Set before Connect, so the stub already sends values unasked at this interval when
            // the thread takes the meter.
            m_stub.Stub.Interval = 0.2;
            Connect();
            // DoMeasureChArea is called on the thread's meter directly to choose channels 1 and 2
            // before ReceiveMeasureJob waits for what the meter sends.
            m_thread.Meter.DoMeasureChArea(new[] { 1, 2 });
            m_thread.ReceiveMeasureJob();
            MeasureValue value = NextValue();
            // Values the meter sends unasked are queued with the Interval trigger.
            Assert.Equal(ToriggerType.Interval, value.Torigger);
            Assert.Equal(100.5, value.MainChArray[1]);
        }

        [Fact]
        public void AMeterThatStopsAnsweringIsReportedAndClosed()
        {
            Connect();
            // After the stub stops, the manual measurement fails. The error must name JobMeasure
            // as its job, and the meter's interface must be left disabled.
            m_stub.Stub.Stop();
            m_thread.MeasureJob(ToriggerType.Manual);
            Assert.True(Ui.WaitFor(() => m_error != null));
            Assert.Equal(typeof(JobMeasure), m_error.Job);
            Assert.False(m_thread.Meter.IsEnableInterface);
        }

        [Fact]
        public void MeasuringPanelFindsATds540AndMeasuresARow()
        {
            using (var stub = new StubMeter("TDS-540", "CH 1 100.5\nCH 2 -20.25\nCS 2 23.5\n"))
            using (var form = new Form { IsMdiContainer = true })
            {
                var dockPanel = new DockPanel();
                form.Controls.Add(dockPanel);
                form.Show();
                DocumentSetting doc = Sheet();
                doc.Meter.IFParam.LanPort = stub.Port;
                // Coefficient 2 and offset 1 apply to Main1 only; Main2 keeps its defaults and is
                // stored as the stub sends it.
                doc.MainChs[1].Coeff = 2;
                doc.MainChs[1].Offset = 1;
                doc.DataNos[0].Use = true;
                doc.DataNos[0].Function = "CH1 + CS2";
                doc.MeasData.UpdateColumns(doc);
                var panel = new PanelMeas();
                int updates = 0;
                panel.MeasureDataUpdate += (s, e) => updates += e.DataCount;
                panel.Show(dockPanel, doc);
                Assert.Equal("TDS-540", panel.Meter.Name);

                var butMeasure = Ui.Field<Button>(panel, "butMeasure");
                Assert.True(Ui.WaitFor(() => panel.Meter.IsEnableInterface && butMeasure.Enabled), "not connected");   // the panel's thread connects
                butMeasure.PerformClick();
                Assert.True(Ui.WaitFor(() => doc.MeasData.ActiveStep == 1), "no row measured");
                DataRow row = doc.MeasData.Rows[0];
                Assert.Equal(200.0, row["Main1"]);                 // 100.5 * 2 - 1
                Assert.Equal(-20.25, row["Main2"]);
                // The formula uses the converted Main1: 200 + 23.5 = 223.5.
                Assert.Equal(223.5, row["DataNo0"]);
                // Torigger is stored as the integer value of the enum.
                Assert.Equal((int)ToriggerType.Manual, row["Torigger"]);
                // The DataCount values of all MeasureDataUpdate events must add up to the one row
                // measured.
                Assert.Equal(1, updates);
                panel.Hide();
                panel.Dispose();
            }
        }

        [Fact]
        public void MeasuringPanelClosesTheMeterThatRefusesTheSettings()
        {
            using (var form = new Form { IsMdiContainer = true })
            {
                var dockPanel = new DockPanel();
                form.Controls.Add(dockPanel);
                form.Show();
                var doc = new DocumentSetting();                    // no channel in use: the meter refuses the settings
                doc.Meter.IFParam.LanHost = "127.0.0.1";
                doc.Meter.IFParam.LanPort = m_stub.Port;
                var panel = new PanelMeas();
                Ui.Answer(DialogResult.OK);
                panel.Show(dockPanel, doc);
                // The panel keeps no meter once its settings have been refused.
                Assert.Null(panel.Meter);
                var clients = Ui.Field<List<TcpClient>>(m_stub.Stub, "m_clients");
                // The stub's m_clients list is locked while it is counted. It must become empty,
                // which shows that the refused meter's connection was closed.
                Assert.True(Ui.WaitFor(() => { lock (clients) return clients.Count == 0; }), "the meter is left connected");
                panel.Dispose();
            }
        }
    }
}
