/*
 * Runs each MeterManage job against a local StubMeter and checks the result the job reports. The
 * constructor creates a form's window handle before building the manager. It then subscribes one
 * handler to every MeterManage event whose name starts with "Res", which keeps the last
 * non-Initial arguments under that event's name. Run clears that record, starts a job and pumps
 * messages through Ui.WaitFor until the named response or ResError arrives. Connected runs
 * ConnectJob and then WriteSettingJob, the order the tests use before other jobs; the assertions
 * then read manager state, commands recorded by the stub, and files in the measurement data
 * directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZalviVo;
using ZalviVo.DynamicMeas;

namespace IxlaZo.Tests
{
    using EventType = ZalviVo.DynamicMeas.EventType;
    using ThrEventArgs = ZalviVo.DynamicMeas.ThrEventArgs;
    using ThrEventHandle = ZalviVo.DynamicMeas.ThrEventHandle;

    /// <summary>Each MeterManage job against the stand-in TMR-300, as the library's caller runs it.</summary>
    [Collection("UI")]
    public class MeterManageTests : IDisposable
    {
        /// <summary>
        /// The stub reports the TMR-300 model and takes channel values from this text, one "CH n
        /// value" line each; a channel left out of it reads as over-range in the monitor test.
        /// </summary>
        private readonly StubMeter m_stub = new StubMeter("TMR-300", "CH 1 120\nCH 2 -35\n");
        private readonly Form m_form = new Form();
        private readonly MeterManage m_manage;
        private readonly System.Collections.Generic.Dictionary<string, ThrEventArgs> m_events = new System.Collections.Generic.Dictionary<string, ThrEventArgs>();

        public MeterManageTests()
        {
            // The application assembly is set first, and the measurement data directory is created
            // so that jobs writing data files have a folder to write into.
            Function.AppAssembly = typeof(DocumentSetting).Assembly;
            Directory.CreateDirectory(Function.PathMeasDataDir);
            m_form.CreateControl();
            // Reading Handle makes sure the window handle exists before the form is passed to
            // MeterManage.
            IntPtr handle = m_form.Handle;
            m_manage = new MeterManage(m_form);
            // Every event is bound by reflection, so each Res* response is recorded without naming
            // it. Initial events are ignored, so the dictionary holds only a job's final report,
            // and a later report under the same name replaces the earlier one.
            foreach (EventInfo info in typeof(MeterManage).GetEvents().Where(i => i.Name.StartsWith("Res")))
            {
                string name = info.Name;
                info.AddEventHandler(m_manage, new ThrEventHandle((s, e) =>
                {
                    if (e.Type != EventType.Initial) m_events[name] = e;
                }));
            }
        }

        public void Dispose()
        {
            m_manage.Dispose();
            m_form.Dispose();
            m_stub.Dispose();
        }

        /// <summary>
        /// Builds a single TMR300 on the stub's loopback port with unit 0 as Tmr321 and every
        /// supported channel at R2000. ADDataNum 200 is the sample count the dynamic-measurement
        /// test expects in its data file.
        /// </summary>
        private MeterArray Meters()
        {
            MeterArray meters = new MeterArray(typeof(MeterTMR300));
            MeterBase meter = meters[0];
            meter.IFParam.LanHost = "127.0.0.1";
            meter.IFParam.LanPort = m_stub.Port;
            meter.SetUnitType(0, MeasUnitType.Tmr321);
            for (int ch = 0; ch < meter.SupportChUnit; ch++) meter.ChList[ch].Range = InputRange.R2000;
            meter.ADDataNum = 200;
            return meters;
        }

        /// <summary>Starts a job and waits for the response event that ends it.</summary>
        private ThrEventArgs Run(Action job, string response)
        {
            // Clearing the record first keeps an event from an earlier job from ending this wait.
            m_events.Clear();
            job();
            // The wait also ends on ResError, so a failing job stops at once with its own message
            // instead of running to the 10 s time-out.
            Assert.True(Ui.WaitFor(() => m_events.ContainsKey(response) || m_events.ContainsKey("ResError")), "no " + response);
            Assert.True(m_events.ContainsKey(response), "ResError instead of " + response);
            return m_events[response];
        }

        private void Connected()
        {
            Assert.Equal(EventType.Complete, Run(() => m_manage.ConnectJob(Meters()), "ResConnect").Type);
            Assert.Equal(EventType.Complete, Run(m_manage.WriteSettingJob, "ResWriteSetting").Type);
        }

        private string[] DataFiles()
        {
            // GetDirectoryName of the path with a trailing separator gives the data directory
            // itself, and the prefix test keeps only files directly inside it.
            string prefix = Function.PathMeasDataDir + @"\";
            return Directory.GetFiles(Path.GetDirectoryName(prefix)).Where(f => f.StartsWith(prefix)).ToArray();
        }

        [Fact]
        public void ConnectWriteSettingAndClose()
        {
            Connected();
            Assert.True(m_manage.IsEnable);
            Assert.Equal(Enumerable.Range(0, 8), m_manage.CloneMeters()[0].UseChs);
            lock (m_stub.Stub.Received) Assert.Contains("ATT 2000", m_stub.Stub.Received);
            Assert.Equal(EventType.Complete, Run(m_manage.CloseJob, "ResClosed").Type);
            Assert.False(m_manage.IsEnable);
        }

        [Fact]
        public void WriteSettingTakesTheFourthOrderFilterOfATmr323()
        {
            // The stub is set to report a TMR-323 before connecting, to match the unit type given
            // to the meter below.
            m_stub.Stub.Units = new[] { "TMR-323" };
            MeterArray meters = Meters();
            MeterBase meter = meters[0];
            meter.SetUnitType(0, MeasUnitType.Tmr323);
            foreach (ChMeas ch in meter.ChList.Take(meter.SupportChUnit))
            {
                ch.Range = InputRange.R20000;
                ch.LPFVal = 100;
                ch.LPFType = LowPassFilter.Butter4;
            }
            Assert.Equal(EventType.Complete, Run(() => m_manage.ConnectJob(meters), "ResConnect").Type);
            Assert.Equal(EventType.Complete, Run(m_manage.WriteSettingJob, "ResWriteSetting").Type);
            lock (m_stub.Stub.Received) Assert.Contains("FPS 5", m_stub.Stub.Received);
        }

        [Fact]
        public void MonitorFillsTheTemperatureBufferUntilStopped()
        {
            Connected();
            // MonitorJob has no completion event to wait for, so the test polls the sample count
            // instead.
            m_manage.MonitorJob();
            Assert.True(Ui.WaitFor(() => m_manage.CountTempMonitor() >= 3));
            Run(m_manage.StopMonitorJob, "ResStopMonitor");
            // Index 0 holds the time stamp and indexes 1 to 8 the channels; each holds two
            // entries, so after reading it only the newest two samples remain.
            var buff = new CircularBuffer<object>[9];
            for (int i = 0; i < buff.Length; i++) buff[i] = new CircularBuffer<object>(2);
            m_manage.GetTempMonitor(buff);
            // GetTempMonitor empties the manager's temperature buffer, so the count falls back to
            // zero.
            Assert.Equal(0, m_manage.CountTempMonitor());
            Assert.Equal(2, buff[1].Count);                  // the newest two
            Assert.IsType<TimeSpan>(buff[0][1]);
            // At range R2000 a raw value is scaled by 1/10: 120 gives 12 and −35 gives −3.5.
            Assert.Equal(12f, buff[1][1]);                  // CH1 120 × 1/10 (range 2000)
            Assert.Equal(-3.5f, buff[2][1]);
            Assert.Equal(float.MaxValue, buff[3][1]);       // not in the values file: over-range
        }

        [Fact]
        public void InitialBalanceAndDataNumberAndTriggerLevel()
        {
            Connected();
            Assert.Equal(EventType.Complete, Run(() => m_manage.InitBalanceJob(new[] { 0, 1 }), "ResInitBalance").Type);
            // Writing 300 and 50 updates the cloned meter's ADDataNum to 300, and the stub then
            // holds the "MRY -50" command checked below.
            Assert.Equal(EventType.Complete, Run(() => m_manage.WriteDataNumJob(300, 50), "ResWriteDataNum").Type);
            Assert.Equal(300, m_manage.CloneMeters()[0].ADDataNum);
            Assert.Equal(EventType.Complete, Run(() => m_manage.WriteToriggerLvJob(new[] { new ToriggerLv { Num = 0, Lv = 10 } }), "ResWriteToriggerLv").Type);
            lock (m_stub.Stub.Received)
            {
                Assert.Contains("BAL", m_stub.Stub.Received);
                Assert.Contains("MRY -50", m_stub.Stub.Received);
                Assert.Contains("TGL 0", m_stub.Stub.Received);
            }
        }

        [Fact]
        public void DynamicMeasurementIsRecordedAndTheStatusJobCreatesItsDataFiles()
        {
            Connected();
            Assert.Equal(EventType.Complete, Run(m_manage.DynamicMeasJob, "ResDynamicMeas").Type);
            // During a dynamic measurement the status is no longer Standby, and the first meter
            // reports a card space of −1.
            Assert.NotEqual(MeasStatus.Standby, m_manage.GetMeasStatusAll()[0]);
            Assert.Equal(-1, m_manage.CardSpaceAll()[0]);
            Assert.Equal(EventType.Complete, Run(m_manage.StatusJob, "ResReadDadisp").Type);
            Assert.Equal(100, m_manage.ReadProgress()[0]);
            Assert.Equal(EventType.Complete, Run(m_manage.StopStatusJob, "ResStopStatus").Type);
            Assert.Equal(MeasStatus.Standby, m_manage.MeasStatus);
            // The newest .dat file by write time belongs to this run. Its length is 200 × 8 × 2 =
            // 3200: the 200 samples set in Meters, the eight channels in use, and a factor of two.
            string dat = DataFiles().Where(f => f.EndsWith(".dat")).OrderBy(File.GetLastWriteTime).Last();
            Assert.Equal(200 * 8 * 2, new FileInfo(dat).Length);
            Assert.True(File.Exists(Path.ChangeExtension(dat, ".hed")));
        }

        [Fact]
        public void TriggerMeasurementHaltedAndItsDataRead()
        {
            Connected();
            // The result of this job is not checked; it only sets the data number before the
            // trigger measurement starts.
            Run(() => m_manage.WriteDataNumJob(100000, 0), "ResWriteDataNum");
            Assert.Equal(EventType.Complete, Run(m_manage.ToriggerMeasJob, "ResToriggerMeas").Type);
            Assert.NotEqual(MeasStatus.Standby, m_manage.MeasStatus);
            Assert.Equal(EventType.Complete, Run(m_manage.HoltJob, "ResHolt").Type);
            Assert.Equal(EventType.Complete, Run(m_manage.CreateDataFileJob, "ResReadDadisp").Type);
            Assert.Equal(100, m_manage.ReadProgress()[0]);
        }

        [Fact]
        public void AMonitorBeforeAConnectionIsNotReportedAsTheWriteSetting()
        {
            // A monitor started before any connection does not end as a write-setting report, and
            // the close that follows is reported as Cancel.
            Assert.Equal(EventType.Cancel, Run(() => { m_manage.MonitorJob(); m_manage.CloseJob(); }, "ResClosed").Type);
            Assert.False(m_events.ContainsKey("ResWriteSetting"));
        }

        [Fact]
        public void AnErrorAnswerReachesResError()
        {
            Connected();
            // Run accepts ResError as the awaited response here. The error's Object is the text
            // that carries the rejected "MRY 0" command.
            ThrEventArgs e = Run(() => m_manage.WriteDataNumJob(0, 0), "ResError");
            Assert.Equal(EventType.Error, e.Type);
            Assert.Contains("MRY 0", (string)e.Object);
        }
    }
}
