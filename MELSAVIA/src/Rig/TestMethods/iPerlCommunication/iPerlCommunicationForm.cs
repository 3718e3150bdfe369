/*
 * Lists iPerl heads and, in its communication mode, works each test's activity through every head
 * on a worker thread, writing each meter's pass or fail into the batch results. The constructors
 * build the parallel positions and heads lists: from register readers that are IperlHead
 * instances, or, for the overview, from ProcessData.IperlHeads. Load adds one list row and one
 * switch per head. It then either stops (overview) or starts CommunicateAll, which calls
 * Communicate for each head, raises CommCompleted per head and raises AllCompleted once at the
 * end. List updates go through ShowState on the UI thread. OK copies the switches into the heads
 * in the overview; otherwise it closes the form only once allDone is set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using log4net;
using Common;
using Config.Entities;
using Results.Entities;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.TestMethods.iPerlCommunication
{
    /// <summary>
    /// Modeless form of the iPerl communication: one row per meter position whose register reader
    /// is an iPerl head. For every test (its activity) the heads are worked through on a worker
    /// thread; each head reports CommCompleted with its CommErr, and the meter's result of that
    /// test passes when the communication succeeded. When all heads are done, AllCompleted is raised
    /// and OK completes the form. A head disabled by the operator, or a disabled meter, is skipped.
    /// A head not in SystemOff debug mode has no port open (IperlHead.Initialize) and is
    /// simulated: its communication succeeds without data.
    /// Built with a bool, the form is the overview of the bench's opto heads (menu Opto heads):
    /// their state and a switch per head to disable it for the next communications.
    /// </summary>
    public class iPerlCommunicationForm : Form, IHasCompleted
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(iPerlCommunicationForm));

        /// <summary>
        /// The values are sub-item indexes of a list row and must follow the order in which Load
        /// adds the columns; Count equals the four columns added.
        /// </summary>
        private enum Column { Position, Head, Activity, State, Count }

        private readonly TestMethodCfg cfg;
        private readonly IList<Test> tests;
        /// <summary>
        /// Paired with tests by index; a missing entry leaves that test without an activity.
        /// </summary>
        private readonly IList<iPerlCommunicationParams> testParams;
        private readonly bool headsOverview;
        /// <summary>
        /// Parallel to heads: positions[h] is the zero-based meter or head index of heads[h], shown
        /// one-based.
        /// </summary>
        private readonly List<int> positions = new List<int>();
        private readonly List<IperlHead> heads = new List<IperlHead>();
        /// <summary>
        /// Parallel to heads; Checked means the head is enabled.
        /// </summary>
        private readonly List<CheckBoxImage> headSwitches = new List<CheckBoxImage>();
        private Thread commThread;
        /// <summary>
        /// Written by FormClosing on the UI thread and checked by the worker between heads and
        /// tests, hence volatile.
        /// </summary>
        private volatile bool stopRequested;
        /// <summary>
        /// Set in OnAllCompleted on the worker; okButton_Click needs it outside the overview.
        /// </summary>
        private bool allDone;
        private bool completed;

        private Label activityLabel;
        private ListView headsListView;
        private FlowLayoutPanel switchesPanel;
        private Button okButton;

        /// <summary>Raised (on the worker thread) when a head finished one activity.</summary>
        public event EventHandler<CommCompletedEventArgs> CommCompleted;

        /// <summary>Raised (on the worker thread) when all heads finished all activities.</summary>
        public event EventHandler<AllCompletedEventArgs> AllCompleted;

        public bool Completed
        {
            get { return completed; }
        }

        /// <summary>
        /// Wraps the single test and its parameters in one-item lists.
        /// </summary>
        public iPerlCommunicationForm(TestMethodCfg cfg, Test test, iPerlCommunicationParams testParams)
            : this(cfg, new List<Test> { test }, new List<iPerlCommunicationParams> { testParams })
        {
        }

        public iPerlCommunicationForm(TestMethodCfg cfg, IList<Test> tests, IList<iPerlCommunicationParams> testParams)
        {
            this.cfg = cfg;
            this.tests = tests ?? new List<Test>();
            this.testParams = testParams ?? new List<iPerlCommunicationParams>();
            headsOverview = false;
            InitializeComponent();

            // Meter position i is read by register reader i of the meters path.
            IList<IRegReader> readers = ProcessData.sensPath != null && ProcessData.sensPath.RegisterReaders != null
                ? ProcessData.sensPath.RegisterReaders : ProcessData.RegisterReaders;
            // The meters path's readers take precedence over the process-wide list; if neither
            // exists, no heads are listed and the worker has nothing to do.
            if (readers != null)
            {
                for (int i = 0; i < readers.Count; i++)
                {
                    // Readers of other kinds are left out, so a row and its position can differ.
                    // For example, readers {other, head} give row 0 for position 1, shown as #2.
                    if (readers[i] is IperlHead)
                    {
                        positions.Add(i);
                        heads.Add(readers[i] as IperlHead);
                    }
                }
            }
            // Only the communication mode subscribes; the overview constructor does not, so a
            // sequence stop does not close the overview.
            StartForceCloseHandler();
        }

        /// <summary>
        /// The overview of the bench's opto heads. The argument only selects this form of the dialog.
        /// </summary>
        public iPerlCommunicationForm(bool headsOverview)
        {
            // Empty lists keep the shared Load and ActivitiesOf code working without null checks.
            tests = new List<Test>();
            testParams = new List<iPerlCommunicationParams>();
            this.headsOverview = true;
            InitializeComponent();
            // Here positions are indexes into ProcessData.IperlHeads, not register reader indexes.
            if (ProcessData.IperlHeads != null)
            {
                for (int i = 0; i < ProcessData.IperlHeads.Count; i++)
                {
                    positions.Add(i);
                    heads.Add(ProcessData.IperlHeads[i]);
                }
            }
        }

        private void iPerlCommunicationForm_Load(object sender, EventArgs e)
        {
            Text = headsOverview ? "Opto heads" : Resources.Strings.iPerl_Communication_in_progress;
            okButton.Text = Resources.Strings.OkBtnText;
            // Added in Column order so the enum values index these sub-items.
            headsListView.Columns.Add("#", 40);
            headsListView.Columns.Add(Resources.Strings.Name, 160);
            headsListView.Columns.Add(Resources.Strings.Activity, 220);
            headsListView.Columns.Add(string.Empty, 260);

            for (int i = 0; i < heads.Count; i++)
            {
                ListViewItem item = new ListViewItem((positions[i] + 1).ToString());
                item.SubItems.Add(heads[i].Name);
                // In the overview, the activity column shows the head's type, firmware and
                // calibration factor instead.
                item.SubItems.Add(headsOverview ? HeadInfo(heads[i]) : string.Empty);
                item.SubItems.Add(HeadState(heads[i]));
                headsListView.Items.Add(item);

                // The switch shows whether the head is enabled; the operator can change it only in
                // the overview.
                CheckBoxImage headSwitch = new CheckBoxImage { Size = new Size(48, 24), Checked = !heads[i].Disabled };
                headSwitch.Enabled = headsOverview;
                headSwitches.Add(headSwitch);
                switchesPanel.Controls.Add(new Label { Text = (positions[i] + 1).ToString(), AutoSize = true, Padding = new Padding(0, 5, 0, 0) });
                switchesPanel.Controls.Add(headSwitch);
            }

            if (headsOverview)
            {
                // The overview starts no thread, so OK is available at once.
                activityLabel.Text = string.Format("{0} opto heads", heads.Count);
                okButton.Enabled = true;
                return;
            }

            activityLabel.Text = string.Join(", ", ActivitiesOf(testParams));
            okButton.Enabled = false;
            // A background thread does not keep the process alive if the application exits during
            // communication.
            commThread = new Thread(CommunicateAll) { IsBackground = true, Name = "iPerlCommunication" };
            commThread.Start();
        }

        private static IList<string> ActivitiesOf(IList<iPerlCommunicationParams> testParams)
        {
            List<string> activities = new List<string>();
            foreach (iPerlCommunicationParams prms in testParams)
                if (prms != null)
                    activities.Add(prms.Activity);
            return activities;
        }

        private static string HeadInfo(IperlHead head)
        {
            // An empty firmware version leaves a blank in its place.
            string fw = head.FWVersion;
            return string.Format("{0} {1} Calib={2}", head.MeterType, string.IsNullOrEmpty(fw) ? string.Empty : fw, head.CalibFactor);
        }

        private static string HeadState(IperlHead head)
        {
            // A disabled head reports that first, even if its last communication failed.
            if (head.Disabled)
                return CommErr.HeadDisabledByUser.ToString();
            if (head.CommFailed)
                return CommErr.CommFailed.ToString();
            return head.ConfigStruct != null ? head.ConfigStruct.ToString(0) : string.Empty;
        }

        /// <summary>
        /// Works all tests' activities through all heads, one after the other.
        /// </summary>
        private void CommunicateAll()
        {
            string summary = string.Empty;
            int failed = 0;
            try
            {
                for (int t = 0; t < tests.Count && !stopRequested; t++)
                {
                    Test test = tests[t];
                    // A missing activity becomes empty, which Communicate treats as nothing to do
                    // and passes.
                    string activity = t < testParams.Count && testParams[t] != null ? testParams[t].Activity : string.Empty;
                    string testName = Results.Utils.GetTestName(test.Name, test.Repeats, 1);
                    TestRslt testRslt = ProcessData.BatchRslts != null ? ProcessData.BatchRslts.GetTestRslt(testName, test.Part) : null;
                    if (testRslt != null)
                        testRslt.StartTime = DateTime.Now;

                    for (int h = 0; h < heads.Count && !stopRequested; h++)
                    {
                        int wmNr0 = positions[h];
                        WaterMeter wm = ProcessData.BatchRslts != null && ProcessData.BatchRslts.Batch != null
                            && ProcessData.BatchRslts.Batch.WaterMeters != null && wmNr0 < ProcessData.BatchRslts.Batch.WaterMeters.Count
                            ? ProcessData.BatchRslts.Batch.WaterMeters[wmNr0] : null;
                        // Meters outside the batch, and disabled ones, are skipped with no result,
                        // no count and no event.
                        if (wm == null || wm.Disabled)
                            continue;

                        ShowState(h, activity, "...");
                        string message;
                        CommErr commErr = Communicate(heads[h], activity, out message);
                        // Every error counts, including a head disabled by the operator.
                        if (commErr != CommErr.None)
                            failed++;
                        // Only a port or communication error marks the head failed for HeadState;
                        // any other outcome clears the mark.
                        heads[h].CommFailed = commErr == CommErr.CommFailed || commErr == CommErr.OpenPort;

                        // BatchRslts is non-null here because wm could only be found through it.
                        MeterTestRslt mtr = ProcessData.BatchRslts.GetMeterTestRslt(testName, wmNr0);
                        if (mtr != null)
                        {
                            mtr.Passed = commErr == CommErr.None;
                            mtr.TestDone = true;
                        }
                        ShowState(h, activity, commErr == CommErr.None ? message : string.Format("{0} {1}", commErr, message));
                        // Raised on the worker thread; handlers must marshal to the UI themselves.
                        OnCommCompleted(new CommCompletedEventArgs(Thread.CurrentThread.ManagedThreadId, wmNr0, heads[h], wm, message, commErr));
                    }

                    if (testRslt != null)
                    {
                        testRslt.EndTime = DateTime.Now;
                        testRslt.TestDone = true;
                    }
                }
                // For example, activities A and B with two failures give "A, B : 2 failed"; the
                // text lists all activities even after an early stop.
                summary = string.Format("{0} : {1} failed", string.Join(", ", ActivitiesOf(testParams)), failed);
            }
            catch (Exception ex)
            {
                log.ErrorFormat("iPerl communication failed: {0}", ex.Message);
                // The exception message replaces the summary, and AllCompleted is still raised
                // below.
                summary = ex.Message;
            }

            // Raised even after a stop, so allDone gets set and OK can close the form.
            OnAllCompleted(new AllCompletedEventArgs(summary));
        }

        /// <summary>
        /// One activity with one head. A head in simulation (no port of its own) succeeds with no
        /// data.
        /// </summary>
        private CommErr Communicate(IperlHead head, string activity, out string message)
        {
            message = string.Empty;
            // Checked in order: a disabled head fails before the activity is looked at.
            if (head.Disabled)
            {
                message = "disabled";
                return CommErr.HeadDisabledByUser;
            }
            // An empty activity or "---" means nothing to do for this test and counts as success.
            if (string.IsNullOrEmpty(activity) || activity == "---")
            {
                return CommErr.None;
            }
            // Any debug level other than SystemOff simulates the head.
            if (head.DebugLevel != DebugMode.SystemOff)
            {
                message = "simulated";
                return CommErr.None;
            }

            // A real head is reached through its RFID reader (COM RfidComPortNr). The reader's
            // protocol is not part of this program: a port that opens still gives no answer here.
            try
            {
                // Opens COM<n> at 9600 baud, 8N1, only to see that it can be opened; the using
                // block closes it again.
                using (SerialPort port = new SerialPort(string.Format("COM{0}", head.RfidComPortNr), 9600, Parity.None, 8, StopBits.One))
                {
                    port.Open();
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return CommErr.OpenPort;
            }
            message = "no RFID protocol";
            return CommErr.CommFailed;
        }

        private void ShowState(int row, string activity, string state)
        {
            // The worker can still report after the form is closed; those updates are dropped.
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                // Re-posted to the UI thread without waiting, so the worker never blocks on the
                // list.
                BeginInvoke(new Action<int, string, string>(ShowState), row, activity, state);
                return;
            }
            // Guards against a row index beyond the list's items.
            if (row < headsListView.Items.Count)
            {
                headsListView.Items[row].SubItems[(int)Column.Activity].Text = activity;
                headsListView.Items[row].SubItems[(int)Column.State].Text = state;
            }
        }

        private void OnCommCompleted(CommCompletedEventArgs args)
        {
            log.Info(args.ToString());
            try
            {
                // A handler's exception is logged so that it does not end the loop over the
                // remaining heads.
                CommCompleted?.Invoke(this, args);
            }
            catch (Exception ex)
            {
                log.Error("CommCompleted handler failed", ex);
            }
        }

        private void OnAllCompleted(AllCompletedEventArgs args)
        {
            // Set before the handlers run, so OK is accepted as soon as it is enabled.
            allDone = true;
            try
            {
                AllCompleted?.Invoke(this, args);
            }
            catch (Exception ex)
            {
                log.Error("AllCompleted handler failed", ex);
            }
            // A form already closed gets no UI update; the event has still been raised.
            if (IsDisposed)
                return;
            BeginInvoke(new Action(() =>
            {
                // The label then shows the failure summary or the exception message.
                activityLabel.Text = args.CommMessage;
                okButton.Enabled = true;
            }));
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (headsOverview)
            {
                // The switches disable or enable the heads for the next communications.
                for (int i = 0; i < heads.Count; i++)
                    heads[i].Disabled = !headSwitches[i].Checked;
            }
            // The communication form cannot be confirmed while the worker is still running.
            if (!headsOverview && !allDone)
                return;
            completed = true;
            Close();
        }

        /// <summary>
        /// The sequence closes the form through the bridge when the test is stopped.
        /// </summary>
        public void StartForceCloseHandler()
        {
            // The handler stays on the bridge event, so later raises after the form is disposed
            // return at once.
            Bridge.CloseModelessFormHandler += (sender, args) =>
            {
                if (IsDisposed)
                    return;
                if (InvokeRequired)
                {
                    // Invoke waits until the form has closed on the UI thread before the bridge
                    // call returns.
                    Invoke(new EventHandler<EventArgs>(OnForceClose), new object[] { sender, args });
                    return;
                }
                OnForceClose(sender, args);
            };
        }

        private void OnForceClose(object sender, EventArgs args)
        {
            // Completed stays false on this path, so a forced close is not taken as confirmation.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void iPerlCommunicationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing stops the communication after the head being worked on.
            stopRequested = true;
        }

        /// <summary>
        /// Builds the controls only; list columns, rows and switches are added in Load from the
        /// heads collected in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            activityLabel = new Label();
            headsListView = new ListView();
            switchesPanel = new FlowLayoutPanel();
            okButton = new Button();
            SuspendLayout();
            // 
            // activityLabel
            // 
            activityLabel.AutoSize = true;
            activityLabel.Font = new Font("Verdana", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            activityLabel.Location = new Point(12, 12);
            activityLabel.Name = "activityLabel";
            activityLabel.TabIndex = 0;
            // 
            // headsListView
            // 
            headsListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            headsListView.FullRowSelect = true;
            headsListView.Location = new Point(12, 44);
            headsListView.Name = "headsListView";
            headsListView.Size = new Size(700, 330);
            headsListView.TabIndex = 1;
            headsListView.View = View.Details;
            // 
            // switchesPanel
            // 
            switchesPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            switchesPanel.Location = new Point(12, 384);
            switchesPanel.Name = "switchesPanel";
            switchesPanel.Size = new Size(580, 60);
            switchesPanel.TabIndex = 2;
            // 
            // okButton
            // 
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.Location = new Point(612, 392);
            okButton.Name = "okButton";
            okButton.Size = new Size(100, 44);
            okButton.TabIndex = 3;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new EventHandler(okButton_Click);
            // 
            // iPerlCommunicationForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(724, 456);
            ControlBox = false;
            Controls.Add(activityLabel);
            Controls.Add(headsListView);
            Controls.Add(switchesPanel);
            Controls.Add(okButton);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Name = "iPerlCommunicationForm";
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            Load += new EventHandler(iPerlCommunicationForm_Load);
            FormClosing += new FormClosingEventHandler(iPerlCommunicationForm_FormClosing);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
