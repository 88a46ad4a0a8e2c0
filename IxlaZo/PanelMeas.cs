/*
 * Runs a dockable measuring panel: it connects to a static meter, polls a background meter thread
 * from a UI timer, and shows the selected channels' values with alarm colours. Show tries each
 * meter type, writes the channel and switch settings, and closes the connection. It then starts
 * timerMain, whose ticks take monitor and measurement results from ThreadMeter, scale them into
 * DataRows through CalcMeasureValue, check limits with UpdateMonitorValue and start new
 * measurement jobs for the active triggers. The active triggers are kept in m_useTorigger, which
 * the buttons, the interval scheduler's events and the auto-measure dialog set and the tick reads.
 * Show must succeed before the timer or any dialog does work, because they read m_doc, Meter and
 * m_dataMonitor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZalviVo;
using ZalviVo.StaticMeter;

namespace IxlaZo
{
    public class PanelMeas : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// Set only after Show has configured the meter, and set back to null when the panel is
        /// hidden; the timer and menu handlers dereference it without a null check.
        /// </summary>
        public MeterStaticBase Meter;
        /// <summary>
        /// Runs the meter jobs and queues their results; it is created once per panel and disposed
        /// on FormClosed, not when the panel is hidden.
        /// </summary>
        private ThreadMeter m_threadMeter;
        private DocumentSetting m_doc;
        private CalcFunction m_calcFunc;
        /// <summary>
        /// Detached row with the measurement table's schema that holds the latest values for the
        /// grid; its "Time" cell is the reference that IsMonitorUpdate compares against.
        /// </summary>
        private DataRow m_dataMonitor;
        /// <summary>
        /// Time of the last tick with a working interface, or of the last reconnect attempt; it
        /// spaces reconnect attempts 10 seconds apart.
        /// </summary>
        private DateTime m_dtConnect;
        /// <summary>
        /// Pending request to send the switch settings on the next tick while the interface is up;
        /// the switch dialog sets it, and so does a failed JobSwitch.
        /// </summary>
        private bool m_doSwitch;
        /// <summary>
        /// Set of active triggers: Manual lasts for one tick, while Interval and Alarm stay until
        /// they are turned off.
        /// </summary>
        private ToriggerType m_useTorigger;
        private CalcInterval m_calcInterval;
        private DlgInitMeasure m_dlgInitMeasure;
        /// <summary>
        /// Channels that have a valid upper or lower limit; they drive alarm detection, separately
        /// from the list bound to the grid.
        /// </summary>
        private List<MonitorItem> m_listUseLimit;
        private SoundAlarm m_sound;

        /// <summary>
        /// Each string is used as both the column Name and its DataPropertyName, so bound items
        /// must expose properties with these names.
        /// </summary>
        private const string ColName = "Name";
        private const string ColData = "Value";
        private const string ColUnit = "Unit";

        private System.ComponentModel.IContainer components = null;
        private StatusStrip statusStrip1;
        private Panel panel1;
        private DataGridView dataGridView;
        private Button butSettingSheet;
        private Label labClock;
        private Button butAutoMeasure;
        private Button butMonitor;
        private Button butMeasure;
        private Button butOther;
        private ContextMenuStrip menuOther;
        private ToolStripMenuItem tsmiInitial;
        private ToolStripMenuItem tsmiMonitorSetting;
        private ToolStripMenuItem tsmiAlarmSetting;
        private ToolStripMenuItem tsmiAlarmList;
        private ToolStripMenuItem tsmiSwitch;
        private Timer timerMain;
        private BindingSource bindSource;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripStatusLabel labInterval;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel labAlarm;

        /// <summary>
        /// Null until the first successful Show.
        /// </summary>
        public DocumentSetting Document
        {
            get
            {
                return m_doc;
            }
        }

        /// <summary>
        /// Rebuilt by Show and null after the panel is hidden.
        /// </summary>
        public List<MonitorItem> MonitorList
        {
            get
            {
                return m_listUseLimit;
            }
        }

        /// <summary>
        /// MeasureDataUpdate carries the first step and the step count written in one tick;
        /// MonitorDataUpdate carries the monitor row's step and a count of 1.
        /// </summary>
        public event MeasureEventHandler MeasureDataUpdate;
        public event MeasureEventHandler MonitorDataUpdate;
        /// <summary>
        /// Raised at the end of a successful Show and when the panel becomes hidden.
        /// </summary>
        public event EventHandler ShowChanged;

        public PanelMeas()
        {
            InitializeComponent();

            Meter = null;
            m_threadMeter = new ThreadMeter(this);
            m_threadMeter.ThreadEvent += new ThrEventHandle(ThreadMeter_ThreadEvent);
            m_calcInterval = new CalcInterval();
            m_calcInterval.StartAfter += new EventHandler(CalcInterval_StartAfter);
            m_calcInterval.StopAfter += new EventHandler(CalcInterval_StopAfter);
            m_calcInterval.Error += new EventHandler(CalcInterval_Error);
            m_doc = null;
            m_calcFunc = null;

            m_sound = new SoundAlarm();
            // An alarmSound setting of 2 selects a wave file and any other value a beep; the tick
            // plays nothing when the setting is 0 or less.
            m_sound.Type = Properties.Settings.Default.alarmSound == 2 ? SoundType.WavFile : SoundType.Beep;
            m_sound.SoundFile(Properties.Settings.Default.alarmWaveFile);

            // The grid's DoubleBuffered property is protected, so reflection turns it on; the grid
            // is invalidated on many timer ticks.
            typeof(DataGridView)
                .GetProperty("DoubleBuffered",
                    System.Reflection.BindingFlags.Instance |
                    System.Reflection.BindingFlags.NonPublic)
                .SetValue(dataGridView, true, null);
            dataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            // With column generation off, only the three columns added below appear.
            dataGridView.AutoGenerateColumns = false;
            dataGridView.DataSource = bindSource;
            // リストを替えたらバインドし直す (Monoは新しいリストの値を表示しないため)
            bindSource.DataSourceChanged += (sender, e) => { dataGridView.DataSource = null; dataGridView.DataSource = bindSource; };

            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.Name = ColName;
            column.DataPropertyName = ColName;
            column.HeaderText = Properties.Resources.StrName;
            dataGridView.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.Name = ColData;
            column.DataPropertyName = ColData;
            column.HeaderText = Properties.Resources.StrData;
            dataGridView.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.Name = ColUnit;
            column.DataPropertyName = ColUnit;
            column.HeaderText = Properties.Resources.StrUnit;
            dataGridView.Columns.Add(column);
        }

        /// <summary>
        /// Connects, configures the meter and only then docks the panel; on any failure it shows an
        /// error box and returns without changing a field.
        /// </summary>
        public void Show(WeifenLuo.WinFormsUI.Docking.DockPanel panel, DocumentSetting doc)
        {
            MeterStaticBase meter = null;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (doc.UseMeter == MeterType.Static)
                {
                    // Tries the types in order and keeps the first that connects; a type whose
                    // creation, parameter copy or connect throws is skipped. After each failed
                    // attempt, if more than 10 s have passed it stops: if MeterTds530 fails after
                    // 12 s, MeterTds540 is never tried.
                    DateTime startTime = DateTime.Now;
                    Type[] types = new[] { typeof(MeterTds530), typeof(MeterTds540) };
                    for (int i = 0; i < types.Length; i++)
                    {
                        try
                        {
                            meter = (Activator.CreateInstance(types[i]) as MeterStaticBase);
                            meter.CloneInterfaceParam(doc.Meter);
                            meter.DoConnect();
                            break;
                        }
                        catch (Exception)
                        {
                            meter = null;
                        }
                        if ((DateTime.Now - startTime).TotalMilliseconds > 10000)
                        {
                            throw (new Exception(Properties.Resources.ErrConnectMeter));
                        }
                    }
                    // Reached when every type failed inside the 10-second window.
                    if (meter == null) throw (new Exception(Properties.Resources.ErrConnectMeter));
                }
                else
                {
                    // Any meter type other than Static is rejected here.
                    throw (new Exception(Properties.Resources.ErrSupportMeter));
                }
                // The settings are written during this short connection, which is then closed; the
                // tick reconnects later through ConnectJob.
                meter.CloneChObject(doc.MainChs, doc.SubChs, doc.ExtChs);
                meter.CloneMeterSwitch(CreateMeterSwitch(meter.Name));
                meter.DoWriteSetting();
                meter.DoClose();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                // Null-conditional, because the failure can come before any meter instance exists.
                meter?.DoClose();
                Cursor.Current = Cursors.Default;
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            
            this.Show(panel);
            Meter = meter;
            m_doc = doc;
            // Assigning DataSource raises DataSourceChanged, which rebinds the grid (see
            // constructor).
            bindSource.DataSource = CreateMonitorList();
            m_calcFunc = new CalcFunction();
            // Built from the data-number channels; CalcMeasureValue's DoCalc and ClassifyCh's
            // GetDeepRefChs depend on it.
            m_calcFunc.CreateFunctions(m_doc.DataNos);
            // NewRow gives a row that is not added to the table, so monitor values never become
            // measured data.
            m_dataMonitor = m_doc.MeasData.NewRow();
            // The tick casts this cell to DateTime, so it must hold a date before the timer
            // starts.
            m_dataMonitor["Time"] = DateTime.Now;
            m_listUseLimit = CreateUseLimitList();
            // MinValue makes the first disconnected tick try to reconnect at once.
            m_dtConnect = DateTime.MinValue;
            m_doSwitch = false;
            m_useTorigger = ToriggerType.Nothing;
            timerMain.Enabled = true;
            butSettingSheet.Text = System.IO.Path.GetFileNameWithoutExtension(doc.FilePath);
            labClock.Text = DateTime.Now.ToString("HH\\:mm\\:ss");
            // One dialog instance is reused for every opening rather than created per call.
            m_dlgInitMeasure = new DlgInitMeasure(m_doc);
            ShowChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Builds the switch settings from application settings. For a meter whose Name is not
        /// "TDS-540", a stored FileType above 1 is reduced to 1 in the settings themselves: a
        /// stored 2 becomes 1 before it is copied.
        /// </summary>
        private MeterSwitch CreateMeterSwitch(string name)
        {
            if (name != "TDS-540" && Properties.Settings.Default.swFileType > 1)
            {
                Properties.Settings.Default.swFileType = 1;
            }
            return new MeterSwitch()
            {
                PowerFreq = Properties.Settings.Default.swPowerFreq,
                Comet = Properties.Settings.Default.swComet,
                FileType = Properties.Settings.Default.swFileType,
                SimpleMeas = Properties.Settings.Default.swSimpleMeas,
                DataMem = Properties.Settings.Default.swDataMem,
                MemCard = Properties.Settings.Default.swMemCard,
                Monitor = Properties.Settings.Default.swMonitor,
                Printer = Properties.Settings.Default.swPrinter,
            };
        }

        /// <summary>
        /// Builds the grid list from the saved unique numbers in saved order, skipping numbers with
        /// no channel or an unused one. A null setting gives an empty list, and a number saved
        /// twice gives two rows.
        /// </summary>
        private List<MonitorItem> CreateMonitorList()
        {
            List<MonitorItem> list = new List<MonitorItem>();
            if (Properties.Settings.Default.listMonitorUniqueNum != null)
            {
                List<int> num = Properties.Settings.Default.listMonitorUniqueNum;
                for (int i = 0; i < num.Count; i++)
                {
                    ChStatic chInfo = m_doc.GetChInfo(num[i]);
                    if (chInfo != null && chInfo.Use)
                    {
                        MonitorItem item = new MonitorItem();
                        item.chInfo = chInfo;
                        list.Add(item);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 監視リミット値が設定されているチャンネルをリスト化
        /// </summary>
        private List<MonitorItem> CreateUseLimitList()
        {
            // Checks the main, sub, extended and data-number channels, in that order; a used
            // channel qualifies if either limit passes Function.IsValid.
            List<MonitorItem> list = new List<MonitorItem>();
            List<ChStatic> listAll = new List<ChStatic>();
            listAll.AddRange(m_doc.MainChs);
            listAll.AddRange(m_doc.SubChs);
            listAll.AddRange(m_doc.ExtChs);
            listAll.AddRange(m_doc.DataNos);
            foreach (ChStatic chInfo in listAll)
            {
                if (chInfo.Use)
                {
                    if (Function.IsValid(chInfo.LimitLow) || Function.IsValid(chInfo.LimitUp))
                    {
                        MonitorItem item = new MonitorItem();
                        item.chInfo = chInfo;
                        list.Add(item);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 監視値の更新
        /// </summary>
        private void UpdateMonitorValue(List<MonitorItem> list, DataRow dataRow)
        {
            // For the grid list: the per-item alarm flags drive cell colour, and the combined flag
            // is dropped.
            bool alarm;
            UpdateMonitorValue(list, dataRow, out alarm);
        }

        /// <summary>
        /// 監視値の更新
        /// </summary>
        private void UpdateMonitorValue(List<MonitorItem> list, DataRow dataRow, out bool alarm)
        {
            // Formats each item's value from its column and sets its alarm flag; the out flag is
            // true if any item is out of range. DBNull is stored as-is and never alarms.
            alarm = false;
            foreach (MonitorItem item in list)
            {
                object value = dataRow[MeasDataTable.GetColName(item.chInfo)];
                item.alarm = false;
                if (value == DBNull.Value)
                {
                    item.Value = value;
                }
                else
                {
                    // A valid Point sets the decimals: Point 2 turns 3.14159 into "3.14";
                    // otherwise the "G" format is used.
                    if (Function.IsValid(item.chInfo.Point))
                    {
                        item.Value = ((double)value).ToString("F" + item.chInfo.Point);
                    }
                    else
                    {
                        item.Value = ((double)value).ToString("G");
                    }
                    // Both comparisons are strict: with LimitUp 100, a value of 100 does not alarm
                    // but 100.1 does.
                    if ((Function.IsValid(item.chInfo.LimitUp) && (double)value > item.chInfo.LimitUp) ||
                        (Function.IsValid(item.chInfo.LimitLow) && (double)value < item.chInfo.LimitLow))
                    {
                        item.alarm = true;
                        alarm = true;
                    }
                }
            }
        }

        /// <summary>
        /// メジャリングの計算
        /// </summary>
        private void CalcMeasureValue(DataRow dataRow, MeasureValue value)
        {
            // Unused channels are not written, so a reused row keeps their old values.
            dataRow["Time"] = value.Time;
            dataRow["Torigger"] = value.Torigger;
            foreach (ChMain chInfo in m_doc.MainChs)
            {
                if (chInfo.Use)
                {
                    string name = MeasDataTable.GetColName("Main", chInfo.Ch);
                    // The raw array is indexed by channel number; invalid readings become DBNull.
                    if (Function.IsValid(value.MainChArray[chInfo.Ch]))
                    {
                        if (Function.IsValid(chInfo.Offset))
                        {
                            // Scaled value is raw × Coeff − Offset: raw 2.5, Coeff 4, Offset 1
                            // gives 9. Without a valid Offset it is just raw × Coeff.
                            dataRow[name] = value.MainChArray[chInfo.Ch] * chInfo.Coeff - chInfo.Offset;
                        }
                        else
                        {
                            dataRow[name] = value.MainChArray[chInfo.Ch] * chInfo.Coeff;
                        }
                    }
                    else
                    {
                        dataRow[name] = DBNull.Value;
                    }
                }
            }
            foreach (ChSub chInfo in m_doc.SubChs)
            {
                if (chInfo.Use)
                {
                    string name = MeasDataTable.GetColName("Sub", chInfo.Ch);
                    if (Function.IsValid(value.SubChArray[chInfo.Ch]))
                    {
                        if (Function.IsValid(chInfo.Offset))
                        {
                            dataRow[name] = value.SubChArray[chInfo.Ch] * chInfo.Coeff - chInfo.Offset;
                        }
                        else
                        {
                            dataRow[name] = value.SubChArray[chInfo.Ch] * chInfo.Coeff;
                        }
                    }
                    else
                    {
                        dataRow[name] = DBNull.Value;
                    }
                }
            }
            // Extended channels are copied without scaling.
            foreach (ChStatic chInfo in m_doc.ExtChs)
            {
                if (chInfo.Use)
                {
                    string name = MeasDataTable.GetColName("Extend", chInfo.Ch);
                    if (Function.IsValid(value.ExtChArray[chInfo.Ch]))
                    {
                        dataRow[name] = value.ExtChArray[chInfo.Ch];
                    }
                    else
                    {
                        dataRow[name] = DBNull.Value;
                    }
                }
            }
            // Called after this reading's channel columns are written.
            m_calcFunc.DoCalc(dataRow);
        }

        /// <summary>
        /// モニターの開始処理
        /// </summary>
        private bool MonitorStart()
        {
            List<int> listNum = Properties.Settings.Default.listMonitorUniqueNum;
            // Returns false when the saved list is null, or when it and the limit list are both
            // empty; the Monitor button then stays off.
            if (listNum == null || listNum.Count + m_listUseLimit.Count <= 0) return false;

            if (Properties.Settings.Default.dmsMonitRange == 0)
            {   //エンドマンのみ
                m_threadMeter.MonitorJob();
            }
            else
            {
                // Collects the channels needed for both the grid and the limit checks, grouped by
                // kind, so one job requests all of them.
                List<int> listMains = new List<int>();
                List<int> listSubs = new List<int>();
                List<int> listExts = new List<int>();
                for (int i = 0; i < listNum.Count; i++)
                {
                    ChStatic chInfo = m_doc.GetChInfo(listNum[i]);
                    if (chInfo != null && chInfo.Use)
                    {
                        ClassifyCh(listMains, listSubs, listExts, chInfo);
                    }
                }
                foreach (MonitorItem item in m_listUseLimit)
                {
                    ClassifyCh(listMains, listSubs, listExts, item.chInfo);
                }
                // Removes duplicates and sorts each array; a channel can come from both lists or
                // from several data-number references.
                Function.DellDuplicate(listMains);
                listMains.Sort();
                Function.DellDuplicate(listSubs);
                listSubs.Sort();
                Function.DellDuplicate(listExts);
                listExts.Sort();
                m_threadMeter.MonitorJob(listMains.ToArray(), listSubs.ToArray(), listExts.ToArray());
            }
            // Moves the reference time forward so the tick uses only monitor values newer than
            // this start.
            m_dataMonitor["Time"] = DateTime.Now;
            return true;
        }

        /// <summary>
        /// 測定ch情報からマルチ測定ジョブの要求ch配列を作成
        /// </summary>
        private void ClassifyCh(List<int> mains, List<int> subs, List<int> extends, ChStatic chInfo)
        {
            // Compares exact runtime types, so the test order does not matter, and an instance of
            // any other subclass adds nothing.
            if (chInfo.GetType() == typeof(ChMain))
            {
                mains.Add(chInfo.Ch);
            }
            else if (chInfo.GetType() == typeof(ChSub))
            {
                subs.Add(chInfo.Ch);
            }
            else if (chInfo.GetType() == typeof(ChStatic))
            {
                extends.Add(chInfo.Ch);
            }
            else if (chInfo.GetType() == typeof(ChDataNo))
            {   //データ番号の参照先をすべて計算
                // Gets every channel the data number depends on, directly or through other data
                // numbers.
                int[] array_m, array_s, array_e;
                bool result = m_calcFunc.GetDeepRefChs(chInfo.Ch, out array_m, out array_s, out array_e);
                // Uses & instead of && so all three Enable calls run even when an earlier one
                // fails; the channels are added only when every call succeeded.
                result = m_doc.EnableMainChs(array_m) & result;
                result = m_doc.EnableSubChs(array_s) & result;
                result = m_doc.EnableExtChs(array_e) & result;
                if (!result) return;
                mains.AddRange(array_m);
                subs.AddRange(array_s);
                extends.AddRange(array_e);
            }
        }

        /// <summary>
        /// 指定測定ボタンの更新
        /// </summary>
        private void UpdateMeasureButton()
        {
            // Each property is assigned only when it differs, so the button does not change on
            // every tick without need; it is highlighted while a measurement job runs.
            if (butMeasure.Enabled != Meter.IsEnableInterface)
            {
                butMeasure.Enabled = Meter.IsEnableInterface;
            }
            if (m_threadMeter.IsMeasureDoing)
            {
                if (butMeasure.BackColor != System.Drawing.SystemColors.Highlight)
                {
                    butMeasure.BackColor = System.Drawing.SystemColors.Highlight;
                    butMeasure.ForeColor = System.Drawing.SystemColors.HighlightText;
                }
            }
            else
            {
                if (butMeasure.BackColor != System.Drawing.SystemColors.Control)
                {
                    butMeasure.BackColor = System.Drawing.SystemColors.Control;
                    butMeasure.ForeColor = System.Drawing.SystemColors.ControlText;
                }
            }
        }

        /// <summary>
        /// While Interval is active, the next scheduled time follows in parentheses, for example
        /// "10:15:30 (10:20:00)".
        /// </summary>
        private void UpdateClockLabel()
        {
            if (m_useTorigger.HasFlag(ToriggerType.Interval))
            {
                labClock.Text = string.Format("{0:HH\\:mm\\:ss} ({1:HH\\:mm\\:ss})", DateTime.Now, m_calcInterval.NextDateTime);
            }
            else
            {
                labClock.Text = DateTime.Now.ToString("HH\\:mm\\:ss");
            }
        }

        /// <summary>
        /// Updates the IV and AR status labels only when their text would change.
        /// </summary>
        private void UpdateAutoMeasureLable()
        {
            string intervalText = m_useTorigger.HasFlag(ToriggerType.Interval) ? "IV : ON" : "IV : OFF";
            if (labInterval.Text != intervalText)
            {
                labInterval.Text = intervalText;
            }
            string alarmText = m_useTorigger.HasFlag(ToriggerType.Alarm) ? "AR : ON" : "AR : OFF";
            if (labAlarm.Text != alarmText)
            {
                labAlarm.Text = alarmText;
            }
        }

        /// <summary>
        /// Dockがhideになった時の処理
        /// </summary>
        private void PanelMeas_DockStateChanged(object sender, EventArgs e)
        {
            // HideOnClose is set, so closing the panel also lands here. Show must run again before
            // reuse, because Meter and m_listUseLimit are cleared.
            if (this.IsHidden)
            {
                timerMain.Enabled = false;
                Meter = null;
                m_threadMeter.CloseJob();
                m_listUseLimit = null;
                ShowChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// formが閉じた時の処理
        /// </summary>
        private void PanelMeas_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The meter thread's lifetime matches the form's, not its visibility.
            m_threadMeter.Dispose();
        }

        /// <summary>
        /// Error events with a string payload are logged with the time and the job type's name. A
        /// failed switch job sets m_doSwitch again, so the next connected tick resends the
        /// settings.
        /// </summary>
        private void ThreadMeter_ThreadEvent(object sender, ThrEventArgs e)
        {
            if (e.Type == EventType.Error && e.Object is string)
            {
                var log = string.Format("{0} {1}\r\n{2}\r\n", e.Time, e.Job.Name, (string)e.Object);
                Program.FormMain.SetErrorLog(log);
            }
            if(e.Job == typeof(JobSwitch) && e.Type == EventType.Error)
            {
                m_doSwitch = true;
            }
        }

        /// <summary>
        /// Fixed order per tick: new monitor data, queued measurements, trigger decision,
        /// connection handling, then screen updates. The alarm flag gathered in the first two steps
        /// feeds the Alarm trigger and the sound.
        /// </summary>
        private void timerMain_Tick(object sender, EventArgs e)
        {
            DateTime dtNow = DateTime.Now;
            bool alarm = false;
            ToriggerType newTorigger;
            if (m_threadMeter.IsMonitorUpdate((DateTime)m_dataMonitor["Time"]))
            {
                var value = m_threadMeter.GetMonitorValue();
                // The Step cell is set to one past ActiveStep before the values are computed.
                m_dataMonitor["Step"] = m_doc.MeasData.ActiveStep + 1;
                CalcMeasureValue(m_dataMonitor, value);
                UpdateMonitorValue(bindSource.DataSource as List<MonitorItem>, m_dataMonitor);
                UpdateMonitorValue(m_listUseLimit, m_dataMonitor, out alarm);
                dataGridView.Invalidate();
                MonitorDataUpdate?.Invoke(this, new MeasureEventArgs(m_doc, (int)m_dataMonitor["Step"], 1));
            }
            if (m_threadMeter.GetMeasureCount() > 0)
            {
                DataRow dataRow = null;
                // start and end are read before and after the queue is emptied, so the event
                // covers however far ActiveStep moved while the values were written.
                int start = m_doc.MeasData.ActiveStep;
                int end;
                while (m_threadMeter.GetMeasureCount() > 0)
                {
                    var value = m_threadMeter.GetMeasureValue();
                    // Each queued value is written into the table row at the current ActiveStep,
                    // and its limit check adds to the tick's alarm flag.
                    dataRow = m_doc.MeasData.Rows[m_doc.MeasData.ActiveStep];
                    CalcMeasureValue(dataRow, value);
                    bool subAlarm; //アラーム(or評価)フラグ
                    UpdateMonitorValue(m_listUseLimit, dataRow, out subAlarm);
                    alarm |= subAlarm;
                }
                end = m_doc.MeasData.ActiveStep;
                MeasureDataUpdate?.Invoke(this, new MeasureEventArgs(m_doc, start, end - start));

                //モニター表示の更新
                for (int i = 0; i < m_doc.MeasData.Columns.Count; i++)
                {
                    // Copies the last written row into the monitor row by column index; this works
                    // because both rows share the table's schema.
                    m_dataMonitor[i] = dataRow[i];
                }
                UpdateMonitorValue(bindSource.DataSource as List<MonitorItem>, m_dataMonitor);
                dataGridView.Invalidate();
            }

            //newTorigger：レイヤー接続するトリガ
            newTorigger = ToriggerType.Nothing;
            // Manual is cleared as soon as it is read, so one click asks for one measurement.
            if (m_useTorigger.HasFlag(ToriggerType.Manual))
            {
                newTorigger |= ToriggerType.Manual;
                m_useTorigger &= ~ToriggerType.Manual;
            }
            if (m_useTorigger.HasFlag(ToriggerType.Interval))
            {   //インターバルでの自動測定
                // CheckToNext reports whether an interval time has arrived since the last check.
                newTorigger |= m_calcInterval.CheckToNext()
                    ? ToriggerType.Interval : ToriggerType.Nothing;
            }
            if (m_useTorigger.HasFlag(ToriggerType.Alarm))
            {   //アラームでの自動測定
                newTorigger |= alarm
                    ? ToriggerType.Alarm : ToriggerType.Nothing;
            }
            // Jobs are sent only while the interface is up; a trigger chosen on a disconnected
            // tick is not kept.
            if (Meter.IsEnableInterface)
            {
                m_dtConnect = dtNow;
                if (m_doSwitch)
                {
                    m_doSwitch = false;
                    m_threadMeter.SwitchJob(CreateMeterSwitch(Meter.Name));
                }
                if(newTorigger != ToriggerType.Nothing)
                {
                    m_threadMeter.MeasureJob(newTorigger);
                }
            }
            else if ((dtNow - m_dtConnect).TotalSeconds >= 10)
            {
                // Reached only when disconnected and at least 10 s after the last attempt; it
                // queues a reconnect and then a receive job.
                m_threadMeter.ConnectJob(Meter);
                m_threadMeter.ReceiveMeasureJob();
                m_dtConnect = dtNow;
            }
            UpdateMeasureButton();
            UpdateClockLabel();
            UpdateAutoMeasureLable();
            // Plays only when alarmSound is above 0 and this tick produced an alarm.
            if (alarm && Properties.Settings.Default.alarmSound > 0)
            {
                m_sound.Play();
            }
        }

        /// <summary>
        /// The Interval flag follows the scheduler's own start and stop events, not the dialog's
        /// choice directly.
        /// </summary>
        private void CalcInterval_StartAfter(object sender, EventArgs e)
        {   //トリガON
            m_useTorigger |= ToriggerType.Interval;
        }

        private void CalcInterval_StopAfter(object sender, EventArgs e)
        {   //トリガOFF
            m_useTorigger &= ~ToriggerType.Interval;
        }

        /// <summary>
        /// Logs the interval error with the scheduler's step shown from 1.
        /// </summary>
        private void CalcInterval_Error(object sender, EventArgs e)
        {
            var log = string.Format("{0} {1}\r\n", DateTime.Now,
                Properties.Resources.StrInterval) +
                string.Format("{0} {1}\r\n", Properties.Resources.StrStep,
                m_calcInterval.ActiveStep + 1);
            Program.FormMain.SetErrorLog(log);
        }

        /// <summary>
        /// Only raises the flag; the next tick sends the job, and clicks during a measurement or
        /// while disconnected are ignored.
        /// </summary>
        private void butMeasure_Click(object sender, EventArgs e)
        {
            if (m_threadMeter.IsMeasureDoing || !Meter.IsEnableInterface) return; //測定中

            m_useTorigger |= ToriggerType.Manual;
        }

        /// <summary>
        /// The button's BackColor is the monitor's on/off state; it turns on only when MonitorStart
        /// accepted the request.
        /// </summary>
        private void butMonitor_Click(object sender, EventArgs e)
        {
            if (butMonitor.BackColor != System.Drawing.SystemColors.Highlight)
            {
                if (MonitorStart())
                {
                    butMonitor.BackColor = System.Drawing.SystemColors.Highlight;
                    butMonitor.ForeColor = System.Drawing.SystemColors.HighlightText;
                }
            }
            else
            {
                m_threadMeter.MonitorStopJob();
                butMonitor.BackColor = System.Drawing.SystemColors.Control;
                butMonitor.ForeColor = System.Drawing.SystemColors.ControlText;
            }
        }

        private void butAutoMeasure_Click(object sender, EventArgs e)
        {
            ShowDlgAutoMeasure();
        }

        public void ShowDlgAutoMeasure()
        {
            using DlgAutoMeasure dlg = new DlgAutoMeasure(m_useTorigger);
            // The dialog starts from the current triggers; nothing changes unless it returns OK.
            if (dlg.ShowDialog() != DialogResult.OK) return;

            //オートメジャーが変更なら
            if ((m_useTorigger & ToriggerType.Interval) != (dlg.UseTorigger & ToriggerType.Interval))
            {   //IV変更
                // A change in Interval starts or stops the scheduler, and its events then update
                // m_useTorigger.
                if (dlg.UseTorigger.HasFlag(ToriggerType.Interval))
                {   //IV開始
                    m_calcInterval.Start(m_doc.Intervals.ToArray());
                }
                else
                {   //IV終了
                    m_calcInterval.Stop();
                }
            }
            // Alarm is applied directly; Freerun is never stored and only serves to start
            // monitoring below.
            if (dlg.UseTorigger.HasFlag(ToriggerType.Alarm))
            {   //アラーム選択
                m_useTorigger |= ToriggerType.Alarm;
            }
            else
            {
                m_useTorigger &= ~ToriggerType.Alarm;
            }
            if (Properties.Settings.Default.autoMonitor)
            {   //START,RETURN,MONITOR or STOPは常にモニター監視
                if (butMonitor.BackColor != System.Drawing.SystemColors.Highlight)
                {   //モニターが監視をしていなかったら
                    // Starts monitoring by simulating a click, so the usual checks in MonitorStart
                    // apply.
                    if (dlg.UseTorigger.HasFlag(ToriggerType.Alarm) || //アラーム被選択 or
                        dlg.UseTorigger.HasFlag(ToriggerType.Freerun)) //モニタートリガ被選択
                        butMonitor_Click(butMonitor, EventArgs.Empty);
                }
            }
        }

        private void butOther_Click(object sender, EventArgs e)
        {
            menuOther.Show(butOther, new Point(0, butOther.Size.Height));
        }

        /// <summary>
        /// Initial measurement can be chosen only while the meter interface is up.
        /// </summary>
        private void menuOther_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            tsmiInitial.Enabled = Meter.IsEnableInterface;
        }

        private void tsmiInitial_Click(object sender, EventArgs e)
        {
            ShowDlgInitMeasure();
        }

        /// <summary>
        /// Sends the channel array chosen in the reused dialog as an initial measurement job.
        /// </summary>
        public void ShowDlgInitMeasure()
        {
            if(m_dlgInitMeasure.ShowDialog() != DialogResult.OK) return;

            var chArray = m_dlgInitMeasure.GetUseChArray();
            m_threadMeter.InitialMeasureJob(chArray);
        }

        private void tsmiMonitorSetting_Click(object sender, EventArgs e)
        {
            ShowDlgMonitorSetting();
        }

        public void ShowDlgMonitorSetting()
        {
            using DlgMonitorSetting dlg = new DlgMonitorSetting(m_doc);
            if (dlg.ShowDialog() != DialogResult.OK) return;

            //リスト再作成
            var list = CreateMonitorList();
            // Fills the new list from the current monitor row before binding, so the grid shows
            // values at once.
            UpdateMonitorValue(list, m_dataMonitor);
            bindSource.DataSource = list;

            // While monitoring is on, the job is restarted so the thread requests the new channel
            // set.
            if (butMonitor.BackColor != System.Drawing.SystemColors.Highlight) return; //停止中の場合

            m_threadMeter.MonitorStopJob();
            MonitorStart();
        }

        private void tsmiAlarmSetting_Click(object sender, EventArgs e)
        {
            ShowDlgAlarmSetting();
        }

        public void ShowDlgAlarmSetting()
        {
            using DlgAlarmSetting dlg = new DlgAlarmSetting();
            if (dlg.ShowDialog() != DialogResult.OK) return;
            // Applies the new sound choice as in the constructor; the grid repaint picks up colour
            // changes.
            m_sound.Type = Properties.Settings.Default.alarmSound == 2 ? SoundType.WavFile : SoundType.Beep;
            m_sound.SoundFile(Properties.Settings.Default.alarmWaveFile);
            if (!this.IsHidden)
            {
                dataGridView.Invalidate();
            }
        }

        /// <summary>
        /// Forwards to the main form's menu item; MenuChecked_AlarmList lets the main form mirror
        /// its check state here.
        /// </summary>
        private void tsmiAlarmList_Click(object sender, EventArgs e)
        {
            Program.FormMain.tsmiAlarmList.PerformClick();
        }

        public void MenuChecked_AlarmList(bool check)
        {
            tsmiAlarmList.Checked = check;
        }

        private void tsmiSwitch_Click(object sender, EventArgs e)
        {
            ShowDlgMeterSwitch();
        }

        public void ShowDlgMeterSwitch()
        {
            using DlgMeterSwitch dlg = new DlgMeterSwitch(Meter != null ? Meter.Name : string.Empty);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The switch settings are sent by the tick on the next connected tick, and only
                // when a meter exists.
                m_doSwitch = Meter != null;
            }
        }

        private void dataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Header cells are skipped; other cells are coloured by their bound item's alarm flag
            // when alarmColor is enabled.
            if (e.ColumnIndex < 0 || e.RowIndex < 0) return;
            var item = dataGridView.Rows[e.RowIndex].DataBoundItem as MonitorItem;
            if (Properties.Settings.Default.alarmColor && item.alarm)
            {   //アラーム色設定有り
                e.CellStyle.ForeColor = Properties.Settings.Default.alarmForeColor;
                e.CellStyle.BackColor = Properties.Settings.Default.alarmBackColor;
            }
            else
            {
                e.CellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
                e.CellStyle.BackColor = System.Drawing.SystemColors.Window;
            }
        }

        private void butSettingSheet_Click(object sender, EventArgs e)
        {
            //ドキュメントをアクティブに
            Program.FormMain.SetActiveDocument(m_doc);
        }

        /// <summary>
        /// Disposes the designer-created components, which include the timer, binding source and
        /// context menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls; timerMain has no Interval set, so the WinForms default of 100 ms
        /// applies, and HideOnClose makes closing go through DockStateChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.labInterval = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.labAlarm = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.butOther = new System.Windows.Forms.Button();
            this.menuOther = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiInitial = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMonitorSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiAlarmSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAlarmList = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSwitch = new System.Windows.Forms.ToolStripMenuItem();
            this.butAutoMeasure = new System.Windows.Forms.Button();
            this.butMonitor = new System.Windows.Forms.Button();
            this.butMeasure = new System.Windows.Forms.Button();
            this.butSettingSheet = new System.Windows.Forms.Button();
            this.labClock = new System.Windows.Forms.Label();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.timerMain = new System.Windows.Forms.Timer(this.components);
            this.bindSource = new System.Windows.Forms.BindingSource(this.components);
            this.statusStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.menuOther.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindSource)).BeginInit();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labInterval,
            this.toolStripStatusLabel1,
            this.labAlarm});
            this.statusStrip1.Location = new System.Drawing.Point(0, 475);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(475, 26);
            this.statusStrip1.TabIndex = 0;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // labInterval
            // 
            this.labInterval.Name = "labInterval";
            this.labInterval.Size = new System.Drawing.Size(58, 20);
            this.labInterval.Text = "IV : OFF";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(13, 20);
            this.toolStripStatusLabel1.Text = "|";
            // 
            // labAlarm
            // 
            this.labAlarm.Name = "labAlarm";
            this.labAlarm.Size = new System.Drawing.Size(64, 20);
            this.labAlarm.Text = "AR : OFF";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.butOther);
            this.panel1.Controls.Add(this.butAutoMeasure);
            this.panel1.Controls.Add(this.butMonitor);
            this.panel1.Controls.Add(this.butMeasure);
            this.panel1.Controls.Add(this.butSettingSheet);
            this.panel1.Controls.Add(this.labClock);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(475, 120);
            this.panel1.TabIndex = 1;
            // 
            // butOther
            // 
            this.butOther.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butOther.BackColor = System.Drawing.SystemColors.Control;
            this.butOther.ContextMenuStrip = this.menuOther;
            this.butOther.Location = new System.Drawing.Point(376, 80);
            this.butOther.Name = "butOther";
            this.butOther.Size = new System.Drawing.Size(88, 32);
            this.butOther.TabIndex = 2;
            this.butOther.Text = "その他";
            this.butOther.UseVisualStyleBackColor = false;
            this.butOther.Click += new System.EventHandler(this.butOther_Click);
            // 
            // menuOther
            // 
            this.menuOther.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuOther.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiInitial,
            this.tsmiMonitorSetting,
            this.toolStripSeparator1,
            this.tsmiAlarmSetting,
            this.tsmiAlarmList,
            this.toolStripSeparator2,
            this.tsmiSwitch});
            this.menuOther.Name = "menuOther";
            this.menuOther.Size = new System.Drawing.Size(176, 136);
            this.menuOther.Opening += new System.ComponentModel.CancelEventHandler(this.menuOther_Opening);
            // 
            // tsmiInitial
            // 
            this.tsmiInitial.Name = "tsmiInitial";
            this.tsmiInitial.Size = new System.Drawing.Size(175, 24);
            this.tsmiInitial.Text = "イニシャル...";
            this.tsmiInitial.Click += new System.EventHandler(this.tsmiInitial_Click);
            // 
            // tsmiMonitorSetting
            // 
            this.tsmiMonitorSetting.Name = "tsmiMonitorSetting";
            this.tsmiMonitorSetting.Size = new System.Drawing.Size(175, 24);
            this.tsmiMonitorSetting.Text = "モニター設定...";
            this.tsmiMonitorSetting.Click += new System.EventHandler(this.tsmiMonitorSetting_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(172, 6);
            // 
            // tsmiAlarmSetting
            // 
            this.tsmiAlarmSetting.Name = "tsmiAlarmSetting";
            this.tsmiAlarmSetting.Size = new System.Drawing.Size(175, 24);
            this.tsmiAlarmSetting.Text = "アラーム設定...";
            this.tsmiAlarmSetting.Click += new System.EventHandler(this.tsmiAlarmSetting_Click);
            // 
            // tsmiAlarmList
            // 
            this.tsmiAlarmList.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmiAlarmList.Name = "tsmiAlarmList";
            this.tsmiAlarmList.Size = new System.Drawing.Size(175, 24);
            this.tsmiAlarmList.Text = "アラーム一覧";
            this.tsmiAlarmList.Click += new System.EventHandler(this.tsmiAlarmList_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(172, 6);
            // 
            // tsmiSwitch
            // 
            this.tsmiSwitch.Name = "tsmiSwitch";
            this.tsmiSwitch.Size = new System.Drawing.Size(175, 24);
            this.tsmiSwitch.Text = "測定器スイッチ...";
            this.tsmiSwitch.Click += new System.EventHandler(this.tsmiSwitch_Click);
            // 
            // butAutoMeasure
            // 
            this.butAutoMeasure.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butAutoMeasure.BackColor = System.Drawing.SystemColors.Control;
            this.butAutoMeasure.Location = new System.Drawing.Point(376, 48);
            this.butAutoMeasure.Name = "butAutoMeasure";
            this.butAutoMeasure.Size = new System.Drawing.Size(88, 32);
            this.butAutoMeasure.TabIndex = 2;
            this.butAutoMeasure.Text = "自動...";
            this.butAutoMeasure.UseVisualStyleBackColor = false;
            this.butAutoMeasure.Click += new System.EventHandler(this.butAutoMeasure_Click);
            // 
            // butMonitor
            // 
            this.butMonitor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butMonitor.BackColor = System.Drawing.SystemColors.Control;
            this.butMonitor.Location = new System.Drawing.Point(296, 48);
            this.butMonitor.Name = "butMonitor";
            this.butMonitor.Size = new System.Drawing.Size(80, 64);
            this.butMonitor.TabIndex = 2;
            this.butMonitor.Text = "モニター";
            this.butMonitor.UseVisualStyleBackColor = false;
            this.butMonitor.Click += new System.EventHandler(this.butMonitor_Click);
            // 
            // butMeasure
            // 
            this.butMeasure.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.butMeasure.BackColor = System.Drawing.SystemColors.Control;
            this.butMeasure.Location = new System.Drawing.Point(8, 48);
            this.butMeasure.Name = "butMeasure";
            this.butMeasure.Size = new System.Drawing.Size(288, 64);
            this.butMeasure.TabIndex = 2;
            this.butMeasure.Text = "測定";
            this.butMeasure.UseVisualStyleBackColor = false;
            this.butMeasure.Click += new System.EventHandler(this.butMeasure_Click);
            // 
            // butSettingSheet
            // 
            this.butSettingSheet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.butSettingSheet.BackColor = System.Drawing.SystemColors.Control;
            this.butSettingSheet.Location = new System.Drawing.Point(8, 8);
            this.butSettingSheet.Name = "butSettingSheet";
            this.butSettingSheet.Size = new System.Drawing.Size(288, 40);
            this.butSettingSheet.TabIndex = 1;
            this.butSettingSheet.Text = "設定シート";
            this.butSettingSheet.UseVisualStyleBackColor = false;
            this.butSettingSheet.Click += new System.EventHandler(this.butSettingSheet_Click);
            // 
            // labClock
            // 
            this.labClock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labClock.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labClock.Location = new System.Drawing.Point(296, 8);
            this.labClock.Name = "labClock";
            this.labClock.Size = new System.Drawing.Size(168, 40);
            this.labClock.TabIndex = 0;
            this.labClock.Text = "時刻 (IV予定時刻)";
            this.labClock.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.ColumnHeadersHeight = 34;
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.Location = new System.Drawing.Point(0, 120);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.RowHeadersWidth = 62;
            this.dataGridView.RowTemplate.Height = 27;
            this.dataGridView.ShowCellToolTips = false;
            this.dataGridView.Size = new System.Drawing.Size(475, 355);
            this.dataGridView.TabIndex = 2;
            this.dataGridView.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView_CellPainting);
            // 
            // timerMain
            // 
            this.timerMain.Tick += new System.EventHandler(this.timerMain_Tick);
            // 
            // PanelMeas
            // 
            this.ClientSize = new System.Drawing.Size(475, 501);
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)(((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
            this.HideOnClose = true;
            this.Name = "PanelMeas";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Float;
            this.Text = "計測パネル";
            this.DockStateChanged += new System.EventHandler(this.PanelMeas_DockStateChanged);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PanelMeas_FormClosed);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.menuOther.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
