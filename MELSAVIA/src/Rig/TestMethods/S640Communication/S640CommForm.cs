/*
 * Runs a file handshake with an external programming tool from a WinForms dialog and records each
 * meter's pass or fail in the batch results. Load fills a grid from the enabled meters. It then
 * either starts the background exchange at once or waits for the Start button, which first copies
 * the edited serial numbers back into the meters. ExchangeAll runs on that worker thread and calls
 * Exchange once per test. Exchange fills the shared results dictionary, and ExchangeAll reads it
 * to set each meter's test result and the overall pass flag. Grid updates go through ShowState on
 * the UI thread; closing the form sets stopRequested, which ends both the test loop and the wait
 * for a result file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using log4net;
using Common;
using Config.Entities;
using Results.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.TestMethods.S640Communication
{
    /// <summary>
    /// Modeless form of the S640 programming: the meters are handed to the programming software
    /// (eRegister Programming) through files in the configured exchange folder, and its answer
    /// gives each meter's result.
    /// For every test (activity Start or End) the form writes the task file
    /// "S640_&lt;activity&gt;_&lt;batch&gt;_&lt;test&gt;.task": a header line "activity;batch;test",
    /// the module parameters as "name=value" lines, then one line per meter "position;serial
    /// number". The software answers with the file of the same name and the extension ".result":
    /// one line per meter "position;OK" or "position;Error[;text]". Without an answer within the
    /// exchange timeout (0 = wait until the operator stops), the meters time out and fail.
    /// Serial numbers are shown (DisplayReadonly), or entered by the operator before the exchange
    /// starts (EnterManually); a meter without one fails, or is skipped with SkipBadMeters.
    /// The form is completed once the operator confirms the results with OK; IsSealedOk tells
    /// whether every meter passed.
    /// </summary>
    public class S640CommForm : Form, IHasCompleted
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(S640CommForm));

        /// <summary>
        /// The values are grid column indexes, so their order must match the order in which Load
        /// adds the columns; Count equals the three columns added.
        /// </summary>
        private enum Column { Position, SerialNr, State, Count }

        /// <summary>
        /// Paired with tests by index; a test without a matching activity runs as Start (see
        /// ExchangeAll).
        /// </summary>
        private readonly IList<S640Activity> activities;
        private readonly I640Cfg config;
        /// <summary>
        /// Null when the given procedure parameters do not implement IParamsProvider; the task file
        /// then has no name=value lines.
        /// </summary>
        private readonly IParamsProvider procParams;
        private readonly IList<Test> tests;
        private readonly IList<WaterMeter> waterMeters;
        /// <summary>
        /// The non-null, non-disabled subset of waterMeters, in the same order; grid row i shows
        /// meters[i], and startButton_Click and ShowState rely on that match.
        /// </summary>
        private readonly List<WaterMeter> meters = new List<WaterMeter>();
        /// <summary>
        /// Keyed by meter position; cleared at the start of each Exchange, filled there and read by
        /// ExchangeAll right after, all on the worker thread.
        /// </summary>
        private readonly Dictionary<int, Result> results = new Dictionary<int, Result>();
        private Thread exchangeThread;
        /// <summary>
        /// Written by FormClosing on the UI thread and polled by the worker thread, hence volatile.
        /// </summary>
        private volatile bool stopRequested;
        /// <summary>
        /// Set by the worker after its last test or after an exception; okButton_Click ignores
        /// clicks until then.
        /// </summary>
        private bool exchangeDone;
        private bool completed;
        private bool sealedOk;

        private Label activityLabel;
        private DataGridView metersGridView;
        private Button startButton;
        private Button okButton;

        public bool Completed
        {
            get { return completed; }
        }

        /// <summary>
        /// True when the exchange ended with every meter OK.
        /// </summary>
        public bool IsSealedOk
        {
            get { return sealedOk; }
        }

        /// <summary>
        /// Wraps the single activity and test in one-item lists; the ProcParams argument is passed
        /// on as IProcedureParams.
        /// </summary>
        public S640CommForm(S640Activity activity, I640Cfg config, ProcParams procParams, Test test, IList<WaterMeter> waterMeters)
            : this(new List<S640Activity> { activity }, config, procParams, new List<Test> { test }, waterMeters)
        {
        }

        /// <summary>
        /// Null lists are replaced by empty ones so the later loops need no null checks.
        /// </summary>
        public S640CommForm(IList<S640Activity> activities, I640Cfg config, IProcedureParams procParams, IList<Test> tests, IList<WaterMeter> waterMeters)
        {
            this.activities = activities ?? new List<S640Activity>();
            this.config = config;
            this.procParams = procParams as IParamsProvider;
            this.tests = tests ?? new List<Test>();
            this.waterMeters = waterMeters ?? new List<WaterMeter>();
            foreach (WaterMeter wm in this.waterMeters)
            {
                if (wm != null && !wm.Disabled)
                    meters.Add(wm);
            }
            InitializeComponent();
            // Subscribed in the constructor, so a stop from the sequence can close the form even
            // before it is shown.
            StartForceCloseHandler();
        }

        private void S640CommForm_Load(object sender, EventArgs e)
        {
            Text = Resources.Strings.iPerl_Communication_in_progress;
            okButton.Text = Resources.Strings.OkBtnText;
            activityLabel.Text = string.Join(", ", ActivityNames());

            // Added in Column order so the enum values index these columns.
            metersGridView.Columns.Add("position", "#");
            metersGridView.Columns.Add("serialNr", "S/N");
            metersGridView.Columns.Add("state", string.Empty);
            metersGridView.Columns[(int)Column.Position].ReadOnly = true;
            metersGridView.Columns[(int)Column.State].ReadOnly = true;
            // Serial numbers can be edited only in EnterManually mode; a missing config keeps them
            // read-only.
            metersGridView.Columns[(int)Column.SerialNr].ReadOnly = config == null || config.SerialNumbers != SerialNumbers.EnterManually;
            metersGridView.Columns[(int)Column.State].Width = 260;
            foreach (WaterMeter wm in meters)
            {
                // With SerialNumbers.None the cell stays blank, but each meter keeps its serial
                // number and Exchange still writes it to the task file.
                metersGridView.Rows.Add(wm.WMPosition.ToString(), config != null && config.SerialNumbers == SerialNumbers.None ? string.Empty : wm.SerialNr, string.Empty);
            }

            // OK stays disabled until the worker ends and enables it from ExchangeAll.
            okButton.Enabled = false;
            // Entered serial numbers need the operator's start; otherwise the exchange starts now.
            if (config != null && config.SerialNumbers == SerialNumbers.EnterManually)
            {
                startButton.Enabled = true;
            }
            else
            {
                startButton.Enabled = false;
                StartExchange();
            }
        }

        private IList<string> ActivityNames()
        {
            List<string> names = new List<string>();
            foreach (S640Activity activity in activities)
                names.Add(activity.ToString());
            return names;
        }

        private void startButton_Click(object sender, EventArgs e)
        {
            // Commits a cell still being edited so its value is read below; row i maps to
            // meters[i] because Load added the rows in that order.
            metersGridView.EndEdit();
            for (int i = 0; i < meters.Count; i++)
            {
                // An empty cell (null) becomes an empty string, which Exchange treats as a missing
                // serial number.
                meters[i].SerialNr = Convert.ToString(metersGridView.Rows[i].Cells[(int)Column.SerialNr].Value);
            }
            metersGridView.Columns[(int)Column.SerialNr].ReadOnly = true;
            startButton.Enabled = false;
            StartExchange();
        }

        private void StartExchange()
        {
            // A background thread does not keep the process alive if the application exits while
            // the loop is still waiting for a result file.
            exchangeThread = new Thread(ExchangeAll) { IsBackground = true, Name = "S640Communication" };
            exchangeThread.Start();
        }

        /// <summary>
        /// Runs the file exchange of every test in turn and stores the meters' results.
        /// </summary>
        private void ExchangeAll()
        {
            // With no meters the run counts as failed, since nothing was programmed.
            bool allOk = meters.Count > 0;
            try
            {
                for (int t = 0; t < tests.Count && !stopRequested; t++)
                {
                    // Test t uses activity t. For example, activities {End} with two tests run End
                    // and then Start.
                    S640Activity activity = t < activities.Count ? activities[t] : S640Activity.Start;
                    Test test = tests[t];
                    string testName = Results.Utils.GetTestName(test.Name, test.Repeats, 1);
                    // Without batch results there is no test result, and start and end times are
                    // simply not recorded.
                    TestRslt testRslt = Sequences.ProcessData.BatchRslts != null ? Sequences.ProcessData.BatchRslts.GetTestRslt(testName, test.Part) : null;
                    if (testRslt != null)
                        testRslt.StartTime = DateTime.Now;

                    Exchange(activity, test);

                    for (int i = 0; i < meters.Count; i++)
                    {
                        // After Exchange, the only meters without an entry are those without a
                        // serial number under SkipBadMeters; they stay None.
                        Result result = results.ContainsKey(meters[i].WMPosition) ? results[meters[i].WMPosition] : Result.None;
                        // A skipped meter neither lowers allOk nor gets its meter test result
                        // marked.
                        bool skipped = result == Result.None && config != null && config.SkipBadMeters && string.IsNullOrEmpty(meters[i].SerialNr);
                        if (!skipped)
                            allOk &= result == Result.OK;
                        MeterTestRslt mtr = meters[i].GetMeterTestRslt(testName);
                        if (mtr != null && !skipped)
                        {
                            mtr.Passed = result == Result.OK;
                            mtr.TestDone = true;
                        }
                        // Shows the enum name, e.g. OK, Error or Timeout.
                        ShowState(i, skipped ? "skipped" : result.ToString());
                    }

                    if (testRslt != null)
                    {
                        testRslt.EndTime = DateTime.Now;
                        testRslt.TestDone = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception here, e.g. an I/O error on the exchange folder, ends the remaining
                // tests and marks the whole run failed.
                log.ErrorFormat("S640 communication failed: {0}", ex.Message);
                allOk = false;
            }

            // A run stopped by closing the form is never sealed, even if every meter that was
            // answered passed.
            sealedOk = allOk && !stopRequested;
            exchangeDone = true;
            if (!IsDisposed)
            {
                // Enabling OK is marshalled to the UI thread because this runs on the worker.
                BeginInvoke(new Action(() => { okButton.Enabled = true; }));
            }
        }

        /// <summary>
        /// Writes the task file of the activity and waits for the software's result file.
        /// </summary>
        private void Exchange(S640Activity activity, Test test)
        {
            // Clearing here keeps one test's answers from counting for the next.
            results.Clear();
            string path = config != null && !string.IsNullOrEmpty(config.FileExchangePath) ? config.FileExchangePath : Constants.SirtLogDir;
            string batchNr = Sequences.ProcessData.BatchRslts != null && Sequences.ProcessData.BatchRslts.Batch != null
                ? Sequences.ProcessData.BatchRslts.Batch.BatchNr.ToString() : "0";
            // For example, activity End, batch 12 and test "Prog 1" give S640_End_12_Prog_1.task
            // and S640_End_12_Prog_1.result.
            string baseName = string.Format("S640_{0}_{1}_{2}", activity, batchNr, FileNamePart(test.Name));
            string taskFile = Path.Combine(path, baseName + ".task");
            string resultFile = Path.Combine(path, baseName + ".result");

            Directory.CreateDirectory(path);
            // Deleting an old answer with the same name before the task is written means the wait
            // below only sees a fresh result file.
            if (File.Exists(resultFile))
                File.Delete(resultFile);

            StringBuilder sb = new StringBuilder();
            // The header carries the test name unchanged; only the file name uses the sanitized
            // form.
            sb.AppendLine(string.Format("{0};{1};{2}", activity, batchNr, test.Name));
            if (procParams != null)
            {
                for (int i = 0; i < procParams.ParamsCount(); i++)
                    sb.AppendLine(string.Format("{0}={1}", procParams.ParamName(i), procParams.ToString(i)));
            }
            for (int i = 0; i < meters.Count; i++)
            {
                // Meters without a serial number are left out of the task: they fail with Error,
                // or under SkipBadMeters get no result at all.
                if (string.IsNullOrEmpty(meters[i].SerialNr))
                {
                    ShowState(i, config != null && config.SkipBadMeters ? "skipped" : Result.Error.ToString());
                    if (!(config != null && config.SkipBadMeters))
                        results[meters[i].WMPosition] = Result.Error;
                    continue;
                }
                sb.AppendLine(string.Format("{0};{1}", meters[i].WMPosition, meters[i].SerialNr));
                ShowState(i, "...");
            }
            File.WriteAllText(taskFile, sb.ToString());
            log.InfoFormat("S640 task written: {0}", taskFile);

            // The timeout is in seconds; 0 makes the loop below wait until the form is closed.
            int timeout = config != null ? config.FileExchangeTimeout : 0;
            DateTime until = DateTime.Now.AddSeconds(timeout);
            // Polls every 500 ms, so a stop or a new file is noticed within about half a second.
            while (!stopRequested && !File.Exists(resultFile) && (timeout == 0 || DateTime.Now < until))
            {
                Thread.Sleep(500);
            }

            // Without an answer, every meter listed in the task times out; meters already marked
            // Error keep that result.
            if (!File.Exists(resultFile))
            {
                foreach (WaterMeter wm in meters)
                    if (!results.ContainsKey(wm.WMPosition) && !string.IsNullOrEmpty(wm.SerialNr))
                        results[wm.WMPosition] = Result.Timeout;
                return;
            }

            // The software may still be writing the file; it is read once it can be opened.
            string[] lines = null;
            // Up to 10 tries, 200 ms apart. If every try fails, lines stays null and every listed
            // meter becomes Error below.
            for (int attempt = 0; attempt < 10 && lines == null; attempt++)
            {
                try
                {
                    lines = File.ReadAllLines(resultFile);
                }
                catch (IOException)
                {
                    Thread.Sleep(200);
                }
            }
            foreach (string line in lines ?? new string[0])
            {
                string[] parts = line.Split(';');
                int position;
                // Lines with fewer than two fields or a non-numeric position are ignored; answered
                // positions that match no meter are stored but never read.
                if (parts.Length < 2 || !int.TryParse(parts[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out position))
                    continue;
                // Anything other than OK, in any letter case, counts as Error; if a position
                // appears twice, its last line wins.
                results[position] = parts[1].Trim().Equals("OK", StringComparison.OrdinalIgnoreCase) ? Result.OK : Result.Error;
            }
            // A meter written to the task but missing from the answer fails with Error.
            foreach (WaterMeter wm in meters)
                if (!results.ContainsKey(wm.WMPosition) && !string.IsNullOrEmpty(wm.SerialNr))
                    results[wm.WMPosition] = Result.Error;
        }

        private static string FileNamePart(string name)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in name ?? string.Empty)
                sb.Append(Array.IndexOf(Path.GetInvalidFileNameChars(), c) >= 0 || c == ' ' ? '_' : c);
            return sb.ToString();
        }

        private void ShowState(int row, string state)
        {
            // The worker can still report after the form is closed; those updates are dropped.
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                // Re-posted to the UI thread without waiting, so the worker never blocks on the
                // grid.
                BeginInvoke(new Action<int, string>(ShowState), row, state);
                return;
            }
            // Guards against a row index beyond the grid's rows.
            if (row < metersGridView.Rows.Count)
                metersGridView.Rows[row].Cells[(int)Column.State].Value = state;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Clicks before the worker ends are ignored, so Completed cannot be set while results
            // are still open.
            if (!exchangeDone)
                return;
            completed = true;
            Close();
        }

        /// <summary>
        /// The sequence closes the form through the bridge when it is stopped.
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
            // Completed stays false on this path, so the sequence can tell a forced close from a
            // confirmed one.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void S640CommForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops the worker's polling and its test loop; the worker then sets exchangeDone and
            // sealedOk itself.
            stopRequested = true;
        }

        /// <summary>
        /// Builds the controls only; the grid's columns and rows, the button texts and the start
        /// mode are set in Load.
        /// </summary>
        private void InitializeComponent()
        {
            activityLabel = new Label();
            metersGridView = new DataGridView();
            startButton = new Button();
            okButton = new Button();
            ((System.ComponentModel.ISupportInitialize)(metersGridView)).BeginInit();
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
            // metersGridView
            // 
            metersGridView.AllowUserToAddRows = false;
            metersGridView.AllowUserToDeleteRows = false;
            metersGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            metersGridView.Location = new Point(12, 44);
            metersGridView.Name = "metersGridView";
            metersGridView.RowHeadersVisible = false;
            metersGridView.Size = new Size(560, 330);
            metersGridView.TabIndex = 1;
            // 
            // startButton
            // 
            startButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            startButton.Location = new Point(366, 386);
            startButton.Name = "startButton";
            startButton.Size = new Size(100, 44);
            startButton.TabIndex = 2;
            startButton.Text = "Start";
            startButton.UseVisualStyleBackColor = true;
            startButton.Click += new EventHandler(startButton_Click);
            // 
            // okButton
            // 
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.Location = new Point(472, 386);
            okButton.Name = "okButton";
            okButton.Size = new Size(100, 44);
            okButton.TabIndex = 3;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new EventHandler(okButton_Click);
            // 
            // S640CommForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(584, 442);
            ControlBox = false;
            Controls.Add(activityLabel);
            Controls.Add(metersGridView);
            Controls.Add(startButton);
            Controls.Add(okButton);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Name = "S640CommForm";
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            Load += new EventHandler(S640CommForm_Load);
            FormClosing += new FormClosingEventHandler(S640CommForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(metersGridView)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
