/*
 * A WinForms dialog that collects meter readings for up to six meters and hands them back through
 * public arrays. The constructor chosen fixes the mode and stores the arrays and limits. The Load
 * handler then hides unused groups, fills the start column in end mode and enables only the boxes
 * of meters not marked disabled. Pressing OK, or typing plus in an entry box, parses the enabled
 * boxes of the active column into the arrays, sets the completion flag and closes the form. In end
 * mode each end box recomputes its meter's percentage error on every change and toggles a red
 * mark. A handler attached to the bridge lets other code close the form from any thread.
 */
using log4net;
using System;
using System.Drawing;
using System.Windows.Forms;

using MELSAVIA.Resources;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UiBridge;


namespace MELSAVIA.Rig.DataEntry.Standard6
{
    /// <summary>
    /// Dialog for up to six meters, used in one of two modes fixed by the constructor: start mode
    /// collects start readings, end mode shows the stored start readings and collects end readings.
    /// Callers read the public arrays after Completed turns true.
    /// </summary>
    public class TestStartEndForm : Form, IHasCompleted
    {
        /// <summary>
        /// OK uses it to log each press at debug level and each parse failure at error level.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(TestStartEndForm));

        // fields

        private bool completed;
        /// <summary>
        /// Fixes how many group boxes stay visible, the form height, the array sizes and which
        /// array slots OK may write.
        /// </summary>
        public readonly int WaterMetersCount;
        private readonly IRegReader[] regReaders;
        /// <summary>
        /// The caller's flags, read only in Load. A true entry at index i keeps meter i's entry box
        /// disabled, so OK neither reads that box nor changes that array slot.
        /// </summary>
        private readonly bool[] disabled;

        /// <summary>
        /// Filled only in start mode, and only at indexes whose start box was enabled when OK was
        /// pressed; other indexes stay 0.
        /// </summary>
        public double[] WMStartState;
        /// <summary>
        /// In start mode, entries for disabled meters stay null. In end mode this is the caller's
        /// array, shown read-only in the start column.
        /// </summary>
        public readonly string[] WMStartStateStr;

        /// <summary>
        /// Allocated only by the end-mode constructor and filled by OK only for enabled end boxes;
        /// other indexes stay 0.
        /// </summary>
        public double[] WMEndState;
        // flag for endstate forms:
        private bool endStates;
        /// <summary>
        /// The volume the reference device measured for the run. The percentage error of each meter
        /// is taken against it.
        /// </summary>
        private double refVolume;

        // error limits for endstate
        private double warningLimLo;
        /// <summary>
        /// Warning bounds in percent, set to twice the error limits passed in. With limits -2 and
        /// 2, a meter is flagged outside -4 to 4.
        /// </summary>
        private double warningLimHi;
        /// <summary>
        /// True only when the upper limit exceeds the lower one. Otherwise the warning falls back
        /// to a fixed band of -6 to 6 percent.
        /// </summary>
        private bool fixedErrorLimits;

        // controls

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Each meter has a group box holding a state label, a start box, an end box and a red '!'
        /// mark, at the same offsets inside every group; only the group's Location differs.
        /// </summary>
        private GroupBox groupBox2;
        /// <summary>
        /// An end box is editable only in end mode, and its TextChanged handler updates the mark of
        /// the same meter.
        /// </summary>
        private TextBox wmEndStateTextBox2;
        private Label wmStateLabel2;
        private GroupBox groupBox1;
        private TextBox wmEndStateTextBox1;
        private Label wmStateLabel1;
        /// <summary>
        /// Its Click runs okButton_Click, and every KeyPress handler also calls that method when
        /// plus is typed.
        /// </summary>
        private Button okButton;
        private GroupBox groupBox3;
        private TextBox wmEndStateTextBox3;
        private Label wmStateLabel3;
        private GroupBox groupBox4;
        private TextBox wmEndStateTextBox4;
        private Label wmStateLabel4;
        private GroupBox groupBox5;
        private TextBox wmEndStateTextBox5;
        private Label wmStateLabel5;
        private GroupBox groupBox6;
        private TextBox wmEndStateTextBox6;
        private Label wmStateLabel6;
        /// <summary>
        /// A start box is editable only in start mode; in end mode Load fills it with the stored
        /// start text and leaves it disabled.
        /// </summary>
        private TextBox wmStartStateTextBox2;
        private TextBox wmStartStateTextBox1;
        private TextBox wmStartStateTextBox3;
        private TextBox wmStartStateTextBox4;
        private TextBox wmStartStateTextBox5;
        private TextBox wmStartStateTextBox6;
        /// <summary>
        /// Column headings placed above the start and end boxes.
        /// </summary>
        private Label startLabel;
        private Label endLabel;
        /// <summary>
        /// Only the TextChanged handler of the same meter's end box shows or hides these marks; the
        /// designer starts them hidden.
        /// </summary>
        private Label exclamation2;
        private Label exclamation1;
        private Label exclamation3;
        private Label exclamation4;
        private Label exclamation5;
        private Label exclamation6;


        // properties

        public bool Completed
        {
            // Set only after every enabled box parsed. A failed parse or a forced close leaves it
            // false.
            get { return completed; }
        }


        // constructors

        public TestStartEndForm(int waterMetersCount, IRegReader[] regReaders, bool[] disabled)
        {
            // Start-mode constructor. Start readings are entered, so no reference volume or limits
            // are needed.
            InitializeComponent();
            // Hides the title-bar buttons in start mode; the end-mode constructor does not set
            // ControlBox, so it keeps its default there.
            ControlBox = false;
            // False selects the start column both in Load and in OK.
            endStates = false;
            this.WaterMetersCount = waterMetersCount;
            this.regReaders = regReaders;
            this.disabled = disabled;
            // Sized to the meter count, so indexes beyond the shown meters never exist.
            WMStartState = new double[waterMetersCount];
            // A fresh array that OK fills per enabled box; in end mode the caller's array takes
            // this slot instead.
            WMStartStateStr = new string[waterMetersCount];
            completed = false;

            // BrIdGE: Force close handler
            StartForceCloseHandler();
        }


        /// <summary>
        /// End-mode constructor. wmStartStateStr must hold at least waterMetersCount entries,
        /// because Load indexes it up to that count.
        /// </summary>
        public TestStartEndForm(int waterMetersCount, IRegReader[] regReaders, string[] wmStartStateStr,
            bool[] disabled, double refVolume, double errLimLo, double errLimHi)
        {
            // Set first, but nothing reads it until Load, which runs when the form is shown.
            endStates = true;

            this.WaterMetersCount = waterMetersCount;
            this.regReaders = regReaders;
            // The check runs before InitializeComponent and before the bridge handler is attached,
            // so a throw leaves no controls and no event subscription behind. Three meters with a
            // two-entry array throw; a longer array is accepted and its extra entries are ignored.
            if (wmStartStateStr == null || wmStartStateStr.Length < waterMetersCount)
            {
                throw new System.Exception("Invalid 'wmStartStateStr' argument");
            }
            // The caller's array is kept by reference; in end mode the form only reads it, in
            // Load.
            this.WMStartStateStr = wmStartStateStr;
            this.disabled = disabled;
            // Read only by the end-box TextChanged handlers, as the divisor of the percentage
            // error.
            this.refVolume = refVolume;
            // Derived limits are stored before InitializeComponent, which wires up the TextChanged
            // handlers that read them.
            warningLimLo = 2 * errLimLo;
            warningLimHi = 2 * errLimHi;
            // Equal limits, such as both 0, or a reversed pair make this false, so the fixed band
            // replaces the doubled limits.
            fixedErrorLimits = errLimHi > errLimLo;
            
            // Creates the controls and wires the Load, Click, TextChanged and KeyPress handlers;
            // none of them runs before the form is shown or typed into.
            InitializeComponent();

            // The start-mode constructor never creates this array, so WMEndState stays null in
            // start mode.
            WMEndState = new double[waterMetersCount];
            completed = false;

            // BrIdGE: Force close handler
            StartForceCloseHandler();
        }


        /// <summary>
        /// Start mode for the meter count held by Data.
        /// </summary>
        public TestStartEndForm()
          : this(Data.WMsCount, null, new bool[Data.WMsCount])
        {
        }


        /// <summary>
        /// Layout and enabling happen in Load, once the constructor has set the mode and arrays.
        /// </summary>
        private void CycleEndForm_Load(object sender, EventArgs e)
        {
            // Runs first, so the resource texts replace the designer captions before groups are
            // hidden and boxes enabled.
            Localize();
            // Each group box sits 90 pixels below the one before it (at 32, 122, 212 and so on),
            // so the form grows by 90 per meter. Three meters give 70 + 270 = 340.
            Height = 70 + 90 * WaterMetersCount;
            // Groups past the meter count are hidden rather than removed. Their boxes stay
            // disabled, so OK and Enter navigation skip them.
            if (WaterMetersCount < 1)
                groupBox1.Visible = false;
            // Each test hides one group when the count is too low: a count of 4 hides groups 5 and
            // 6 and keeps groups 1 to 4.
            if (WaterMetersCount < 2)
                groupBox2.Visible = false;
            if (WaterMetersCount < 3)
                groupBox3.Visible = false;
            if (WaterMetersCount < 4)
                groupBox4.Visible = false;
            if (WaterMetersCount < 5)
                groupBox5.Visible = false;
            if (WaterMetersCount < 6)
                groupBox6.Visible = false;
            // Setting the start boxes does not raise the end-box TextChanged handlers, so no mark
            // shows until an end reading is typed.
            if (endStates)
            {
                // Each start box gets the caller's text for its meter; the count test keeps the
                // index inside the array, whose length the constructor checked against the count.
                if (WaterMetersCount >= 1)
                {
                    wmStartStateTextBox1.Text = WMStartStateStr[0];
                }
                if (WaterMetersCount >= 2)
                {
                    wmStartStateTextBox2.Text = WMStartStateStr[1];
                }
                if (WaterMetersCount >= 3)
                {
                    wmStartStateTextBox3.Text = WMStartStateStr[2];
                }
                if (WaterMetersCount >= 4)
                {
                    wmStartStateTextBox4.Text = WMStartStateStr[3];
                }
                if (WaterMetersCount >= 5)
                {
                    wmStartStateTextBox5.Text = WMStartStateStr[4];
                }
                if (WaterMetersCount >= 6)
                {
                    wmStartStateTextBox6.Text = WMStartStateStr[5];
                }

                // A box is enabled only when the disabled array reaches its index and leaves it
                // unmarked. A shorter array keeps the rest disabled.
                wmEndStateTextBox1.Enabled = disabled.Length >= 1 && !disabled[0];
                // With disabled = {false, true}, only end box 1 is enabled: box 2 is marked, and
                // boxes 3 to 6 lie beyond the array.
                wmEndStateTextBox2.Enabled = disabled.Length >= 2 && !disabled[1];
                wmEndStateTextBox3.Enabled = disabled.Length >= 3 && !disabled[2];
                wmEndStateTextBox4.Enabled = disabled.Length >= 4 && !disabled[3];
                wmEndStateTextBox5.Enabled = disabled.Length >= 5 && !disabled[4];
                wmEndStateTextBox6.Enabled = disabled.Length >= 6 && !disabled[5];
            }
            else
            {
                // In start mode only the start column becomes editable. The end column stays
                // disabled, as the designer set it.
                wmStartStateTextBox1.Enabled = disabled.Length >= 1 && !disabled[0];
                // Same rule as in the end column, applied to the start boxes of meters 2 to 6.
                wmStartStateTextBox2.Enabled = disabled.Length >= 2 && !disabled[1];
                wmStartStateTextBox3.Enabled = disabled.Length >= 3 && !disabled[2];
                wmStartStateTextBox4.Enabled = disabled.Length >= 4 && !disabled[3];
                wmStartStateTextBox5.Enabled = disabled.Length >= 5 && !disabled[4];
                wmStartStateTextBox6.Enabled = disabled.Length >= 6 && !disabled[5];
            }
        }


        /// <summary>
        /// Replaces the designer's fixed English texts with the resource strings.
        /// </summary>
        private void Localize()
        {
            // Replaces the designer caption "End States", so both modes share one resource title.
            Text = Strings.Water_Meter_States;
            // Group titles are the resource text plus the meter number, so the number itself is
            // never translated.
            groupBox1.Text = Strings.Water_Meter + " 1";
            groupBox2.Text = Strings.Water_Meter + " 2";
            groupBox3.Text = Strings.Water_Meter + " 3";
            groupBox4.Text = Strings.Water_Meter + " 4";
            groupBox5.Text = Strings.Water_Meter + " 5";
            groupBox6.Text = Strings.Water_Meter + " 6";
            // All six state labels share one resource string.
            wmStateLabel1.Text = Strings.WMState;
            wmStateLabel2.Text = Strings.WMState;
            wmStateLabel3.Text = Strings.WMState;
            wmStateLabel4.Text = Strings.WMState;
            wmStateLabel5.Text = Strings.WMState;
            wmStateLabel6.Text = Strings.WMState;
            // Column headings and the OK button text come from resources as well.
            startLabel.Text = Strings.Start;
            endLabel.Text = Strings.End;
            okButton.Text = Strings.OkBtnText;
        }


        // events

        private void okButton_Click(object sender, EventArgs eArgs)
        {
            // Logged on every press, including presses that end in a parse failure.
            log.Debug("okButton_Click(..)");
            // Parsing happens inside one try block. The first unparseable enabled box aborts the
            // whole OK, and entries parsed before it stay written into the arrays.
            try
            {
                // Only the column of the current mode is parsed; the other column's boxes are
                // never read here.
                if (endStates)
                {
                    // The Enabled check comes first, so disabled meters keep whatever value their
                    // array slot already holds.
                    if (wmEndStateTextBox1.Enabled && WaterMetersCount >= 1)
                    {
                        // The count test keeps the write inside WMEndState, which the constructor
                        // sized to WaterMetersCount; with three meters, indexes 3 to 5 are never
                        // written.
                        WMEndState[0] = Utils.ParseUDouble(wmEndStateTextBox1.Text);
                    }
                    if (wmEndStateTextBox2.Enabled && WaterMetersCount >= 2)
                    {
                        WMEndState[1] = Utils.ParseUDouble(wmEndStateTextBox2.Text);
                    }
                    if (wmEndStateTextBox3.Enabled && WaterMetersCount >= 3)
                    {
                        WMEndState[2] = Utils.ParseUDouble(wmEndStateTextBox3.Text);
                    }
                    if (wmEndStateTextBox4.Enabled && WaterMetersCount >= 4)
                    {
                        WMEndState[3] = Utils.ParseUDouble(wmEndStateTextBox4.Text);
                    }
                    if (wmEndStateTextBox5.Enabled && WaterMetersCount >= 5)
                    {
                        WMEndState[4] = Utils.ParseUDouble(wmEndStateTextBox5.Text);
                    }
                    if (wmEndStateTextBox6.Enabled && WaterMetersCount >= 6)
                    {
                        WMEndState[5] = Utils.ParseUDouble(wmEndStateTextBox6.Text);
                    }

                }
                else
                {// startStates
                    if (wmStartStateTextBox1.Enabled && WaterMetersCount >= 1)
                    {
                        // The raw text is kept next to the parsed number, so the end form can show
                        // the reading exactly as typed.
                        WMStartStateStr[0] = wmStartStateTextBox1.Text;
                        // The text is stored before parsing, so if this parse throws,
                        // WMStartStateStr already holds the unparseable text while WMStartState
                        // keeps its earlier value.
                        WMStartState[0] = Utils.ParseUDouble(wmStartStateTextBox1.Text);
                    }
                    if (wmStartStateTextBox2.Enabled && WaterMetersCount >= 2)
                    {
                        WMStartStateStr[1] = wmStartStateTextBox2.Text;
                        WMStartState[1] = Utils.ParseUDouble(wmStartStateTextBox2.Text);
                    }
                    if (wmStartStateTextBox3.Enabled && WaterMetersCount >= 3)
                    {
                        WMStartStateStr[2] = wmStartStateTextBox3.Text;
                        WMStartState[2] = Utils.ParseUDouble(wmStartStateTextBox3.Text);
                    }
                    if (wmStartStateTextBox4.Enabled && WaterMetersCount >= 4)
                    {
                        WMStartStateStr[3] = wmStartStateTextBox4.Text;
                        WMStartState[3] = Utils.ParseUDouble(wmStartStateTextBox4.Text);
                    }
                    if (wmStartStateTextBox5.Enabled && WaterMetersCount >= 5)
                    {
                        WMStartStateStr[4] = wmStartStateTextBox5.Text;
                        WMStartState[4] = Utils.ParseUDouble(wmStartStateTextBox5.Text);
                    }
                    if (wmStartStateTextBox6.Enabled && WaterMetersCount >= 6)
                    {
                        WMStartStateStr[5] = wmStartStateTextBox6.Text;
                        WMStartState[5] = Utils.ParseUDouble(wmStartStateTextBox6.Text);
                    }

                }
            }
            catch (Exception e)
            {
                // Only the exception message is logged; this method shows the operator no message
                // box.
                log.ErrorFormat("Exception: {0}", e.Message);
                // Returning leaves the form open and Completed false, so the operator can correct
                // the entry and press OK again.
                return;
            }
            // Reached only when every enabled box of the active column parsed without throwing.
            completed = true;

            // Closed without setting DialogResult, so callers learn of success through Completed.
            Close();
        }


        #region BRIDGE Force Close Handler
        //  BrIdGE: Force close handler
        public void StartForceCloseHandler()
        {
            // Start ForceClose Handler
            EventHandler<EventArgs> forceCloseHandler = (sender, args) =>
            {
                // The event may be raised off the UI thread. Invoke marshals the close onto the
                // thread that owns the form.
                if (this.InvokeRequired)
                {
                    // Invoke waits for the UI thread to run OnForceClose, so the raising thread
                    // continues only after that method has returned.
                    Invoke(new EventHandler<EventArgs>(OnForceClose), new object[] { sender, args });
                }
                else
                {
                    // Already on the owning thread, so the close runs directly.
                    OnForceClose(sender, args);
                }
            };
            // Each constructed form adds its own handler, so one raise of the bridge event closes
            // every form subscribed at that moment.
            Bridge.CloseModelessFormHandler += forceCloseHandler;
            // Removed when the form is disposed, so a later raise no longer reaches this form.
            this.Disposed += (s, e) => Bridge.CloseModelessFormHandler -= forceCloseHandler;
        }

        /// <summary>
        /// Handle Force Closing of modal form
        /// </summary>
        private void OnForceClose(object sender, EventArgs args)
        {
            // Cancel tells the caller the form did not finish normally. Completed stays false.
            DialogResult = DialogResult.Cancel;
            // Setting DialogResult closes a form only when it was shown modally; Close makes a
            // form opened with Show close as well.
            Close();
        }
        #endregion


        /// <summary>
        /// Band check for the example in the comment below: with limits -2 and 2 the band is -4 to
        /// 4, so 5 percent shows the mark; under the fixed band of -6 to 6 it stays hidden.
        /// </summary>
        private void wmEndStateTextBox1_TextChanged(object sender, EventArgs e)
        {
            // Percent error of one meter: (end - start - refVolume) / refVolume * 100. Start 100,
            // end 110.5 and refVolume 10 give (10.5 - 10) / 10 * 100 = 5 percent.
            double delta = 0;
            // Both boxes are parsed inside the try, so a failure in either one reaches the catch.
            try
            {
                double wmEnd = Utils.ParseUDouble(wmEndStateTextBox1.Text);
                // In end mode the start box holds the caller's start text, so the error uses the
                // start reading exactly as it was typed.
                double wmStart = Utils.ParseUDouble(wmStartStateTextBox1.Text);
                // With refVolume 0 the double division does not throw: a nonzero numerator gives
                // infinity, which shows the mark, and a zero numerator gives NaN, which fails
                // every comparison and hides it.
                delta = (wmEnd - wmStart - refVolume) / refVolume * 100;
            }
            catch
            {
                // An unreadable reading in either box is forced to 1000 percent. That lies outside
                // any band, so the red mark shows until both readings parse.
                delta = 1000;
            }

            // The mark is recomputed on every keystroke, so it also appears while a number is only
            // partly typed.
            exclamation1.Visible = fixedErrorLimits ?
                delta < warningLimLo || warningLimHi < delta :
                delta < -6 || delta > 6;
        }


        /// <summary>
        /// Same calculation and band test as for meter 1, using meter 2's boxes and mark.
        /// </summary>
        private void wmEndStateTextBox2_TextChanged(object sender, EventArgs e)
        {
            double delta = 0;
            try
            {
                double wmEnd = Utils.ParseUDouble(wmEndStateTextBox2.Text);
                double wmStart = Utils.ParseUDouble(wmStartStateTextBox2.Text);
                delta = (wmEnd - wmStart - refVolume) / refVolume * 100;
            }
            catch
            {
                delta = 1000;
            }

            exclamation2.Visible = fixedErrorLimits ?
                delta < warningLimLo || warningLimHi < delta :
                delta < -6 || delta > 6;
        }


        /// <summary>
        /// Same calculation and band test as for meter 1, using meter 3's boxes and mark.
        /// </summary>
        private void wmEndStateTextBox3_TextChanged(object sender, EventArgs e)
        {
            double delta = 0;
            try
            {
                double wmEnd = Utils.ParseUDouble(wmEndStateTextBox3.Text);
                double wmStart = Utils.ParseUDouble(wmStartStateTextBox3.Text);
                delta = (wmEnd - wmStart - refVolume) / refVolume * 100;
            }
            catch
            {
                delta = 1000;
            }

            exclamation3.Visible = fixedErrorLimits ?
                delta < warningLimLo || warningLimHi < delta :
                delta < -6 || delta > 6;
        }


        /// <summary>
        /// Same calculation and band test as for meter 1, using meter 4's boxes and mark.
        /// </summary>
        private void wmEndStateTextBox4_TextChanged(object sender, EventArgs e)
        {
            double delta = 0;
            try
            {
                double wmEnd = Utils.ParseUDouble(wmEndStateTextBox4.Text);
                double wmStart = Utils.ParseUDouble(wmStartStateTextBox4.Text);
                delta = (wmEnd - wmStart - refVolume) / refVolume * 100;
            }
            catch
            {
                delta = 1000;
            }

            exclamation4.Visible = fixedErrorLimits ?
                delta < warningLimLo || warningLimHi < delta :
                delta < -6 || delta > 6;
        }


        /// <summary>
        /// Same calculation and band test as for meter 1, using meter 5's boxes and mark.
        /// </summary>
        private void wmEndStateTextBox5_TextChanged(object sender, EventArgs e)
        {
            double delta = 0;
            try
            {
                double wmEnd = Utils.ParseUDouble(wmEndStateTextBox5.Text);
                double wmStart = Utils.ParseUDouble(wmStartStateTextBox5.Text);
                delta = (wmEnd - wmStart - refVolume) / refVolume * 100;
            }
            catch
            {
                delta = 1000;
            }

            exclamation5.Visible = fixedErrorLimits ?
                delta < warningLimLo || warningLimHi < delta :
                delta < -6 || delta > 6;
        }



        /// <summary>
        /// Same calculation and band test as for meter 1, using meter 6's boxes and mark.
        /// </summary>
        private void wmEndStateTextBox6_TextChanged(object sender, EventArgs e)
        {
            double delta = 0;
            try
            {
                double wmEnd = Utils.ParseUDouble(wmEndStateTextBox6.Text);
                double wmStart = Utils.ParseUDouble(wmStartStateTextBox6.Text);
                delta = (wmEnd - wmStart - refVolume) / refVolume * 100;
            }
            catch
            {
                delta = 1000;
            }

            exclamation6.Visible = fixedErrorLimits ?
                delta < warningLimLo || warningLimHi < delta :
                delta < -6 || delta > 6;
        }


        /// <summary>
        /// Enter moves focus to the next enabled start box, wrapping round to the first. With none
        /// enabled, focus stays put. The plus key works like OK.
        /// </summary>
        private void wmStartStateTextBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The carriage-return character is what the Enter key delivers to KeyPress.
            if (e.KeyChar == '\r') // enter
            {
                // The search runs upward from box 2; box 1 is not a candidate, so with no later
                // box enabled the focus stays on box 1.
                if (wmStartStateTextBox2.Enabled)
                {
                    wmStartStateTextBox2.Focus();
                }
                else if (wmStartStateTextBox3.Enabled)
                {
                    wmStartStateTextBox3.Focus();
                }
                else if (wmStartStateTextBox4.Enabled)
                {
                    wmStartStateTextBox4.Focus();
                }
                else if (wmStartStateTextBox5.Enabled)
                {
                    wmStartStateTextBox5.Focus();
                }
                else if (wmStartStateTextBox6.Enabled)
                {
                    wmStartStateTextBox6.Focus();
                }
            }
            else if (e.KeyChar == '+')
            {
                // OK runs inside this handler, so a parse failure keeps the form open just as a
                // button click does.
                okButton_Click(sender, e);
            }
        }

        /// <summary>
        /// From box 2 the search runs through boxes 3 to 6, then wraps to box 1, and never lands on
        /// box 2 itself.
        /// </summary>
        private void wmStartStateTextBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') // enter
            {
                if (wmStartStateTextBox3.Enabled)
                {
                    wmStartStateTextBox3.Focus();
                }
                else if(wmStartStateTextBox4.Enabled)
                {
                    wmStartStateTextBox4.Focus();
                }
                else if (wmStartStateTextBox5.Enabled)
                {
                    wmStartStateTextBox5.Focus();
                }
                else if (wmStartStateTextBox6.Enabled)
                {
                    wmStartStateTextBox6.Focus();
                }
                else if (wmStartStateTextBox1.Enabled)
                {
                    wmStartStateTextBox1.Focus();
                }
            }
            else if (e.KeyChar == '+')
            {
                // Start boxes are disabled in end mode and receive no keys there, so plus typed
                // here always parses the start column.
                okButton_Click(sender, e);
            }
        }

        /// <summary>
        /// Order from box 3: boxes 4, 5 and 6, then boxes 1 and 2.
        /// </summary>
        private void wmStartStateTextBox3_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') // enter
            {
                if (wmStartStateTextBox4.Enabled)
                {
                    wmStartStateTextBox4.Focus();
                }
                else if (wmStartStateTextBox5.Enabled)
                {
                    wmStartStateTextBox5.Focus();
                }
                else if (wmStartStateTextBox6.Enabled)
                {
                    wmStartStateTextBox6.Focus();
                }
                else if (wmStartStateTextBox1.Enabled)
                {
                    wmStartStateTextBox1.Focus();
                }
                else if (wmStartStateTextBox2.Enabled)
                {
                    wmStartStateTextBox2.Focus();
                }
            }
            else if (e.KeyChar == '+')
            {
                okButton_Click(sender, e);
            }
        }

        /// <summary>
        /// Order from box 4: boxes 5 and 6, then boxes 1 to 3.
        /// </summary>
        private void wmStartStateTextBox4_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') // enter
            {
                if (wmStartStateTextBox5.Enabled)
                {
                    wmStartStateTextBox5.Focus();
                }
                else if (wmStartStateTextBox6.Enabled)
                {
                    wmStartStateTextBox6.Focus();
                }
                else if (wmStartStateTextBox1.Enabled)
                {
                    wmStartStateTextBox1.Focus();
                }
                else if (wmStartStateTextBox2.Enabled)
                {
                    wmStartStateTextBox2.Focus();
                }
                else if (wmStartStateTextBox3.Enabled)
                {
                    wmStartStateTextBox3.Focus();
                }
            }
            else if (e.KeyChar == '+')
            {
                okButton_Click(sender, e);
            }
        }

        /// <summary>
        /// Order from box 5: box 6, then boxes 1 to 4.
        /// </summary>
        private void wmStartStateTextBox5_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') // enter
            {
                if (wmStartStateTextBox6.Enabled)
                {
                    wmStartStateTextBox6.Focus();
                }
                else if (wmStartStateTextBox1.Enabled)
                {
                    wmStartStateTextBox1.Focus();
                }
                else if (wmStartStateTextBox2.Enabled)
                {
                    wmStartStateTextBox2.Focus();
                }
                else if (wmStartStateTextBox3.Enabled)
                {
                    wmStartStateTextBox3.Focus();
                }
                else if (wmStartStateTextBox4.Enabled)
                {
                    wmStartStateTextBox4.Focus();
                }
            }
            else if (e.KeyChar == '+')
            {
                okButton_Click(sender, e);
            }
        }

        /// <summary>
        /// Box 6 is the last, so its search starts over at box 1 and runs to box 5.
        /// </summary>
        private void wmStartStateTextBox6_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') // enter
            {
                if (wmStartStateTextBox1.Enabled)
                {
                    wmStartStateTextBox1.Focus();
                }
                else if (wmStartStateTextBox2.Enabled)
                {
                    wmStartStateTextBox2.Focus();
                }
                else if (wmStartStateTextBox3.Enabled)
                {
                    wmStartStateTextBox3.Focus();
                }
                else if (wmStartStateTextBox4.Enabled)
                {
                    wmStartStateTextBox4.Focus();
                }
                else if (wmStartStateTextBox5.Enabled)
                {
                    wmStartStateTextBox5.Focus();
                }
            }
            else if (e.KeyChar == '+')
            {
                okButton_Click(sender, e);
            }
        }

        /// <summary>
        /// Same navigation as in the start column, but over the end boxes only.
        /// </summary>
        private void wmEndStateTextBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // From end box 1 the candidates are end boxes 2 to 6 only, as in the start column.
            if (e.KeyChar == '\r') // enter
            {
                if (wmEndStateTextBox2.Enabled)
                {
                    wmEndStateTextBox2.Focus();
                }
                else if (wmEndStateTextBox3.Enabled)
                {
                    wmEndStateTextBox3.Focus();
                }
                else if (wmEndStateTextBox4.Enabled)
                {
                    wmEndStateTextBox4.Focus();
                }
                else if (wmEndStateTextBox5.Enabled)
                {
                    wmEndStateTextBox5.Focus();
                }
                else if (wmEndStateTextBox6.Enabled)
                {
                    wmEndStateTextBox6.Focus();
                }
            }
            else if (e.KeyChar == '+')
            {
                // End boxes are enabled only in end mode, so plus typed here always parses the end
                // column.
                okButton_Click(sender, e);
            }
        }

        /// <summary>
        /// Order from end box 2: end boxes 3 to 6, then end box 1.
        /// </summary>
        private void wmEndStateTextBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') // enter
            {
                if (wmEndStateTextBox3.Enabled)
                {
                    wmEndStateTextBox3.Focus();
                }
                else if (wmEndStateTextBox4.Enabled)
                {
                    wmEndStateTextBox4.Focus();
                }
                else if (wmEndStateTextBox5.Enabled)
                {
                    wmEndStateTextBox5.Focus();
                }
                else if (wmEndStateTextBox6.Enabled)
                {
                    wmEndStateTextBox6.Focus();
                }
                else if (wmEndStateTextBox1.Enabled)
                {
                    wmEndStateTextBox1.Focus();
                }
            }
            else if (e.KeyChar == '+')
            {
                okButton_Click(sender, e);
            }
        }

        /// <summary>
        /// Order from end box 3: end boxes 4, 5 and 6, then end boxes 1 and 2.
        /// </summary>
        private void wmEndStateTextBox3_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') // enter
            {
                if (wmEndStateTextBox4.Enabled)
                {
                    wmEndStateTextBox4.Focus();
                }
                else if (wmEndStateTextBox5.Enabled)
                {
                    wmEndStateTextBox5.Focus();
                }
                else if (wmEndStateTextBox6.Enabled)
                {
                    wmEndStateTextBox6.Focus();
                }
                else if (wmEndStateTextBox1.Enabled)
                {
                    wmEndStateTextBox1.Focus();
                }
                else if (wmEndStateTextBox2.Enabled)
                {
                    wmEndStateTextBox2.Focus();
                }
            }
            else if (e.KeyChar == '+')
            {
                okButton_Click(sender, e);
            }
        }

        /// <summary>
        /// Order from end box 4: end boxes 5 and 6, then end boxes 1 to 3.
        /// </summary>
        private void wmEndStateTextBox4_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') // enter
            {
                if (wmEndStateTextBox5.Enabled)
                {
                    wmEndStateTextBox5.Focus();
                }
                else if (wmEndStateTextBox6.Enabled)
                {
                    wmEndStateTextBox6.Focus();
                }
                else if (wmEndStateTextBox1.Enabled)
                {
                    wmEndStateTextBox1.Focus();
                }
                else if (wmEndStateTextBox2.Enabled)
                {
                    wmEndStateTextBox2.Focus();
                }
                else if (wmEndStateTextBox3.Enabled)
                {
                    wmEndStateTextBox3.Focus();
                }
            }
            else if (e.KeyChar == '+')
            {
                okButton_Click(sender, e);
            }
        }

        /// <summary>
        /// Order from end box 5: end box 6, then end boxes 1 to 4.
        /// </summary>
        private void wmEndStateTextBox5_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') // enter
            {
                if (wmEndStateTextBox6.Enabled)
                {
                    wmEndStateTextBox6.Focus();
                }
                else if (wmEndStateTextBox1.Enabled)
                {
                    wmEndStateTextBox1.Focus();
                }
                else if (wmEndStateTextBox2.Enabled)
                {
                    wmEndStateTextBox2.Focus();
                }
                else if (wmEndStateTextBox3.Enabled)
                {
                    wmEndStateTextBox3.Focus();
                }
                else if (wmEndStateTextBox4.Enabled)
                {
                    wmEndStateTextBox4.Focus();
                }
            }
            else if (e.KeyChar == '+')
            {
                okButton_Click(sender, e);
            }
        }

        /// <summary>
        /// End box 6 is the last, so its search starts over at end box 1 and runs to end box 5.
        /// </summary>
        private void wmEndStateTextBox6_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') // enter
            {
                if (wmEndStateTextBox1.Enabled)
                {
                    wmEndStateTextBox1.Focus();
                }
                else if (wmEndStateTextBox2.Enabled)
                {
                    wmEndStateTextBox2.Focus();
                }
                else if (wmEndStateTextBox3.Enabled)
                {
                    wmEndStateTextBox3.Focus();
                }
                else if (wmEndStateTextBox4.Enabled)
                {
                    wmEndStateTextBox4.Focus();
                }
                else if (wmEndStateTextBox5.Enabled)
                {
                    wmEndStateTextBox5.Focus();
                }
            }
            else if (e.KeyChar == '+')
            {
                okButton_Click(sender, e);
            }
        }


        /// <summary>
        /// Releases the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on managed disposal, and only when one exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call disposes the form's controls and raises Disposed, which removes the
            // bridge handler attached in StartForceCloseHandler.
            base.Dispose(disposing);
        }


        /// <summary>
        /// All entry boxes start disabled and all marks start hidden. Load enables only the column
        /// and meters that apply.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2 = new GroupBox();
            this.exclamation2 = new Label();
            this.wmStartStateTextBox2 = new TextBox();
            this.wmEndStateTextBox2 = new TextBox();
            this.wmStateLabel2 = new Label();
            this.groupBox1 = new GroupBox();
            this.exclamation1 = new Label();
            this.wmStartStateTextBox1 = new TextBox();
            this.wmEndStateTextBox1 = new TextBox();
            this.wmStateLabel1 = new Label();
            this.okButton = new Button();
            this.groupBox3 = new GroupBox();
            this.exclamation3 = new Label();
            this.wmStartStateTextBox3 = new TextBox();
            this.wmEndStateTextBox3 = new TextBox();
            this.wmStateLabel3 = new Label();
            this.groupBox4 = new GroupBox();
            this.exclamation4 = new Label();
            this.wmStartStateTextBox4 = new TextBox();
            this.wmEndStateTextBox4 = new TextBox();
            this.wmStateLabel4 = new Label();
            this.groupBox5 = new GroupBox();
            this.exclamation5 = new Label();
            this.wmStartStateTextBox5 = new TextBox();
            this.wmEndStateTextBox5 = new TextBox();
            this.wmStateLabel5 = new Label();
            this.groupBox6 = new GroupBox();
            this.exclamation6 = new Label();
            this.wmStartStateTextBox6 = new TextBox();
            this.wmEndStateTextBox6 = new TextBox();
            this.wmStateLabel6 = new Label();
            this.startLabel = new Label();
            this.endLabel = new Label();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.exclamation2);
            this.groupBox2.Controls.Add(this.wmStartStateTextBox2);
            this.groupBox2.Controls.Add(this.wmEndStateTextBox2);
            this.groupBox2.Controls.Add(this.wmStateLabel2);
            this.groupBox2.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.groupBox2.ForeColor = Color.Black;
            this.groupBox2.Location = new Point(25, 122);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(547, 81);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Water Meter 2";
            // 
            // exclamation2
            // 
            this.exclamation2.AutoSize = true;
            this.exclamation2.Font = new Font("Verdana", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.exclamation2.ForeColor = Color.Red;
            this.exclamation2.Location = new Point(515, 27);
            this.exclamation2.Name = "exclamation2";
            this.exclamation2.Size = new Size(30, 38);
            this.exclamation2.TabIndex = 4;
            this.exclamation2.Text = "!";
            this.exclamation2.Visible = false;
            // 
            // wmStartStateTextBox2
            // 
            this.wmStartStateTextBox2.Enabled = false;
            this.wmStartStateTextBox2.Location = new Point(164, 31);
            this.wmStartStateTextBox2.Name = "wmStartStateTextBox2";
            this.wmStartStateTextBox2.Size = new Size(163, 31);
            this.wmStartStateTextBox2.TabIndex = 3;
            this.wmStartStateTextBox2.KeyPress += new KeyPressEventHandler(this.wmStartStateTextBox2_KeyPress);
            // 
            // wmEndStateTextBox2
            // 
            this.wmEndStateTextBox2.Enabled = false;
            this.wmEndStateTextBox2.Location = new Point(350, 31);
            this.wmEndStateTextBox2.Name = "wmEndStateTextBox2";
            this.wmEndStateTextBox2.Size = new Size(163, 31);
            this.wmEndStateTextBox2.TabIndex = 1;
            this.wmEndStateTextBox2.TextChanged += new EventHandler(this.wmEndStateTextBox2_TextChanged);
            this.wmEndStateTextBox2.KeyPress += new KeyPressEventHandler(this.wmEndStateTextBox2_KeyPress);
            // 
            // wmStateLabel2
            // 
            this.wmStateLabel2.AutoSize = true;
            this.wmStateLabel2.Location = new Point(18, 34);
            this.wmStateLabel2.Name = "wmStateLabel2";
            this.wmStateLabel2.Size = new Size(68, 23);
            this.wmStateLabel2.TabIndex = 0;
            this.wmStateLabel2.Text = "State:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.exclamation1);
            this.groupBox1.Controls.Add(this.wmStartStateTextBox1);
            this.groupBox1.Controls.Add(this.wmEndStateTextBox1);
            this.groupBox1.Controls.Add(this.wmStateLabel1);
            this.groupBox1.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.groupBox1.ForeColor = Color.Black;
            this.groupBox1.Location = new Point(25, 32);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(547, 81);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Water Meter 1";
            // 
            // exclamation1
            // 
            this.exclamation1.AutoSize = true;
            this.exclamation1.Font = new Font("Verdana", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.exclamation1.ForeColor = Color.Red;
            this.exclamation1.Location = new Point(515, 27);
            this.exclamation1.Name = "exclamation1";
            this.exclamation1.Size = new Size(30, 38);
            this.exclamation1.TabIndex = 3;
            this.exclamation1.Text = "!";
            this.exclamation1.Visible = false;
            // 
            // wmStartStateTextBox1
            // 
            this.wmStartStateTextBox1.Enabled = false;
            this.wmStartStateTextBox1.Location = new Point(164, 31);
            this.wmStartStateTextBox1.Name = "wmStartStateTextBox1";
            this.wmStartStateTextBox1.Size = new Size(163, 31);
            this.wmStartStateTextBox1.TabIndex = 2;
            this.wmStartStateTextBox1.KeyPress += new KeyPressEventHandler(this.wmStartStateTextBox1_KeyPress);
            // 
            // wmEndStateTextBox1
            // 
            this.wmEndStateTextBox1.Enabled = false;
            this.wmEndStateTextBox1.Location = new Point(350, 31);
            this.wmEndStateTextBox1.Name = "wmEndStateTextBox1";
            this.wmEndStateTextBox1.Size = new Size(163, 31);
            this.wmEndStateTextBox1.TabIndex = 1;
            this.wmEndStateTextBox1.TextChanged += new EventHandler(this.wmEndStateTextBox1_TextChanged);
            this.wmEndStateTextBox1.KeyPress += new KeyPressEventHandler(this.wmEndStateTextBox1_KeyPress);
            // 
            // wmStateLabel1
            // 
            this.wmStateLabel1.AutoSize = true;
            this.wmStateLabel1.Location = new Point(18, 34);
            this.wmStateLabel1.Name = "wmStateLabel1";
            this.wmStateLabel1.Size = new Size(68, 23);
            this.wmStateLabel1.TabIndex = 0;
            this.wmStateLabel1.Text = "State:";
            // 
            // okButton
            // 
            this.okButton.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.okButton.ForeColor = Color.Black;
            this.okButton.Location = new Point(603, 46);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(98, 63);
            this.okButton.TabIndex = 7;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.exclamation3);
            this.groupBox3.Controls.Add(this.wmStartStateTextBox3);
            this.groupBox3.Controls.Add(this.wmEndStateTextBox3);
            this.groupBox3.Controls.Add(this.wmStateLabel3);
            this.groupBox3.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.groupBox3.ForeColor = Color.Black;
            this.groupBox3.Location = new Point(25, 212);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(547, 81);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Water Meter 3";
            // 
            // exclamation3
            // 
            this.exclamation3.AutoSize = true;
            this.exclamation3.Font = new Font("Verdana", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.exclamation3.ForeColor = Color.Red;
            this.exclamation3.Location = new Point(515, 27);
            this.exclamation3.Name = "exclamation3";
            this.exclamation3.Size = new Size(30, 38);
            this.exclamation3.TabIndex = 5;
            this.exclamation3.Text = "!";
            this.exclamation3.Visible = false;
            // 
            // wmStartStateTextBox3
            // 
            this.wmStartStateTextBox3.Enabled = false;
            this.wmStartStateTextBox3.Location = new Point(164, 31);
            this.wmStartStateTextBox3.Name = "wmStartStateTextBox3";
            this.wmStartStateTextBox3.Size = new Size(163, 31);
            this.wmStartStateTextBox3.TabIndex = 4;
            this.wmStartStateTextBox3.KeyPress += new KeyPressEventHandler(this.wmStartStateTextBox3_KeyPress);
            // 
            // wmEndStateTextBox3
            // 
            this.wmEndStateTextBox3.Enabled = false;
            this.wmEndStateTextBox3.Location = new Point(350, 31);
            this.wmEndStateTextBox3.Name = "wmEndStateTextBox3";
            this.wmEndStateTextBox3.Size = new Size(163, 31);
            this.wmEndStateTextBox3.TabIndex = 1;
            this.wmEndStateTextBox3.TextChanged += new EventHandler(this.wmEndStateTextBox3_TextChanged);
            this.wmEndStateTextBox3.KeyPress += new KeyPressEventHandler(this.wmEndStateTextBox3_KeyPress);
            // 
            // wmStateLabel3
            // 
            this.wmStateLabel3.AutoSize = true;
            this.wmStateLabel3.Location = new Point(18, 34);
            this.wmStateLabel3.Name = "wmStateLabel3";
            this.wmStateLabel3.Size = new Size(68, 23);
            this.wmStateLabel3.TabIndex = 0;
            this.wmStateLabel3.Text = "State:";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.exclamation4);
            this.groupBox4.Controls.Add(this.wmStartStateTextBox4);
            this.groupBox4.Controls.Add(this.wmEndStateTextBox4);
            this.groupBox4.Controls.Add(this.wmStateLabel4);
            this.groupBox4.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.groupBox4.ForeColor = Color.Black;
            this.groupBox4.Location = new Point(25, 302);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(547, 81);
            this.groupBox4.TabIndex = 4;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Water Meter 4";
            // 
            // exclamation4
            // 
            this.exclamation4.AutoSize = true;
            this.exclamation4.Font = new Font("Verdana", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.exclamation4.ForeColor = Color.Red;
            this.exclamation4.Location = new Point(515, 27);
            this.exclamation4.Name = "exclamation4";
            this.exclamation4.Size = new Size(30, 38);
            this.exclamation4.TabIndex = 5;
            this.exclamation4.Text = "!";
            this.exclamation4.Visible = false;
            // 
            // wmStartStateTextBox4
            // 
            this.wmStartStateTextBox4.Enabled = false;
            this.wmStartStateTextBox4.Location = new Point(164, 31);
            this.wmStartStateTextBox4.Name = "wmStartStateTextBox4";
            this.wmStartStateTextBox4.Size = new Size(163, 31);
            this.wmStartStateTextBox4.TabIndex = 4;
            this.wmStartStateTextBox4.KeyPress += new KeyPressEventHandler(this.wmStartStateTextBox4_KeyPress);
            // 
            // wmEndStateTextBox4
            // 
            this.wmEndStateTextBox4.Enabled = false;
            this.wmEndStateTextBox4.Location = new Point(350, 31);
            this.wmEndStateTextBox4.Name = "wmEndStateTextBox4";
            this.wmEndStateTextBox4.Size = new Size(163, 31);
            this.wmEndStateTextBox4.TabIndex = 1;
            this.wmEndStateTextBox4.TextChanged += new EventHandler(this.wmEndStateTextBox4_TextChanged);
            this.wmEndStateTextBox4.KeyPress += new KeyPressEventHandler(this.wmEndStateTextBox4_KeyPress);
            // 
            // wmStateLabel4
            // 
            this.wmStateLabel4.AutoSize = true;
            this.wmStateLabel4.Location = new Point(18, 34);
            this.wmStateLabel4.Name = "wmStateLabel4";
            this.wmStateLabel4.Size = new Size(68, 23);
            this.wmStateLabel4.TabIndex = 0;
            this.wmStateLabel4.Text = "State:";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.exclamation5);
            this.groupBox5.Controls.Add(this.wmStartStateTextBox5);
            this.groupBox5.Controls.Add(this.wmEndStateTextBox5);
            this.groupBox5.Controls.Add(this.wmStateLabel5);
            this.groupBox5.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.groupBox5.ForeColor = Color.Black;
            this.groupBox5.Location = new Point(25, 392);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new Size(547, 81);
            this.groupBox5.TabIndex = 5;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Water Meter 5";
            // 
            // exclamation5
            // 
            this.exclamation5.AutoSize = true;
            this.exclamation5.Font = new Font("Verdana", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.exclamation5.ForeColor = Color.Red;
            this.exclamation5.Location = new Point(515, 27);
            this.exclamation5.Name = "exclamation5";
            this.exclamation5.Size = new Size(30, 38);
            this.exclamation5.TabIndex = 5;
            this.exclamation5.Text = "!";
            this.exclamation5.Visible = false;
            // 
            // wmStartStateTextBox5
            // 
            this.wmStartStateTextBox5.Enabled = false;
            this.wmStartStateTextBox5.Location = new Point(164, 31);
            this.wmStartStateTextBox5.Name = "wmStartStateTextBox5";
            this.wmStartStateTextBox5.Size = new Size(163, 31);
            this.wmStartStateTextBox5.TabIndex = 4;
            this.wmStartStateTextBox5.KeyPress += new KeyPressEventHandler(this.wmStartStateTextBox5_KeyPress);
            // 
            // wmEndStateTextBox5
            // 
            this.wmEndStateTextBox5.Enabled = false;
            this.wmEndStateTextBox5.Location = new Point(350, 31);
            this.wmEndStateTextBox5.Name = "wmEndStateTextBox5";
            this.wmEndStateTextBox5.Size = new Size(163, 31);
            this.wmEndStateTextBox5.TabIndex = 1;
            this.wmEndStateTextBox5.TextChanged += new EventHandler(this.wmEndStateTextBox5_TextChanged);
            this.wmEndStateTextBox5.KeyPress += new KeyPressEventHandler(this.wmEndStateTextBox5_KeyPress);
            // 
            // wmStateLabel5
            // 
            this.wmStateLabel5.AutoSize = true;
            this.wmStateLabel5.Location = new Point(18, 34);
            this.wmStateLabel5.Name = "wmStateLabel5";
            this.wmStateLabel5.Size = new Size(68, 23);
            this.wmStateLabel5.TabIndex = 0;
            this.wmStateLabel5.Text = "State:";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.exclamation6);
            this.groupBox6.Controls.Add(this.wmStartStateTextBox6);
            this.groupBox6.Controls.Add(this.wmEndStateTextBox6);
            this.groupBox6.Controls.Add(this.wmStateLabel6);
            this.groupBox6.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.groupBox6.ForeColor = Color.Black;
            this.groupBox6.Location = new Point(25, 482);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new Size(547, 81);
            this.groupBox6.TabIndex = 6;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Water Meter 6";
            // 
            // exclamation6
            // 
            this.exclamation6.AutoSize = true;
            this.exclamation6.Font = new Font("Verdana", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.exclamation6.ForeColor = Color.Red;
            this.exclamation6.Location = new Point(515, 27);
            this.exclamation6.Name = "exclamation6";
            this.exclamation6.Size = new Size(30, 38);
            this.exclamation6.TabIndex = 5;
            this.exclamation6.Text = "!";
            this.exclamation6.Visible = false;
            // 
            // wmStartStateTextBox6
            // 
            this.wmStartStateTextBox6.Enabled = false;
            this.wmStartStateTextBox6.Location = new Point(164, 31);
            this.wmStartStateTextBox6.Name = "wmStartStateTextBox6";
            this.wmStartStateTextBox6.Size = new Size(163, 31);
            this.wmStartStateTextBox6.TabIndex = 4;
            this.wmStartStateTextBox6.KeyPress += new KeyPressEventHandler(this.wmStartStateTextBox6_KeyPress);
            // 
            // wmEndStateTextBox6
            // 
            this.wmEndStateTextBox6.Enabled = false;
            this.wmEndStateTextBox6.Location = new Point(350, 31);
            this.wmEndStateTextBox6.Name = "wmEndStateTextBox6";
            this.wmEndStateTextBox6.Size = new Size(163, 31);
            this.wmEndStateTextBox6.TabIndex = 1;
            this.wmEndStateTextBox6.TextChanged += new EventHandler(this.wmEndStateTextBox6_TextChanged);
            this.wmEndStateTextBox6.KeyPress += new KeyPressEventHandler(this.wmEndStateTextBox6_KeyPress);
            // 
            // wmStateLabel6
            // 
            this.wmStateLabel6.AutoSize = true;
            this.wmStateLabel6.Location = new Point(18, 34);
            this.wmStateLabel6.Name = "wmStateLabel6";
            this.wmStateLabel6.Size = new Size(68, 23);
            this.wmStateLabel6.TabIndex = 0;
            this.wmStateLabel6.Text = "State:";
            // 
            // startLabel
            // 
            this.startLabel.AutoSize = true;
            this.startLabel.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.startLabel.Location = new Point(245, 11);
            this.startLabel.Name = "startLabel";
            this.startLabel.Size = new Size(56, 23);
            this.startLabel.TabIndex = 8;
            this.startLabel.Text = "Start";
            // 
            // endLabel
            // 
            this.endLabel.AutoSize = true;
            this.endLabel.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.endLabel.Location = new Point(431, 11);
            this.endLabel.Name = "endLabel";
            this.endLabel.Size = new Size(46, 23);
            this.endLabel.TabIndex = 9;
            this.endLabel.Text = "End";
            // 
            // TestStartEndForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.DarkGray;
            this.ClientSize = new Size(729, 586);
            this.Controls.Add(this.endLabel);
            this.Controls.Add(this.startLabel);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "TestStartEndForm";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "End States";
            this.TopMost = true;
            this.Load += new EventHandler(this.CycleEndForm_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
