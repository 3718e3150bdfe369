/*
 * Collects water meter readings for up to 24 meters in one of three modes set by the constructor:
 * start entry, start entry pre-filled from a given array of end strings, and end entry with live
 * error warnings against a reference volume. The constructor maps the 24 designer rows onto the
 * meter count through ShuffleTextBoxes. The Load handler then numbers, shows and enables rows,
 * skips rows marked disabled or lacking a reader, and builds the ordered list of active boxes that
 * Enter cycles through. Per-box event handlers forward to shared routines that echo the current
 * value in a large text box and, in end mode, flag rows whose error is out of limits. OK, or a
 * configured close key, parses each usable row, converts it from the selected volume unit into the
 * public state arrays, sets Completed and closes; a bridge event can instead close the form with
 * Cancel and leave Completed false.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Common;
using MELSAVIA.Resources;
using MELSAVIA.Rig.GenericDevices;

#endregion

namespace MELSAVIA.Rig.DataEntry.Standard24
{
    public partial class TestStartEndForm : Form, IHasCompleted
    {
		#region Private Class Constants

		/// <summary>
		/// Chooses which boxes are editable, what Load pre-fills, and whether OK fills start or end
		/// arrays; it is fixed by whichever constructor ran.
		/// </summary>
		private enum Kind
		{
			/// <summary>
			/// Left in place only when the parameterless constructor is used alone; Load then
			/// matches no branch, so no box becomes active and OK writes nothing.
			/// </summary>
			Undefined,
			Start,
			AdvancedStart,
			End
		}
		#endregion

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(TestStartEndForm));

        /// <summary>
        /// Becomes true only through okButton_Click, which the OK button or a close key reaches; a
        /// forced close through OnForceClose leaves it false, so callers can tell the two endings
        /// apart.
        /// </summary>
        public bool Completed
        {
            get { return (completed); }
        }

        private bool completed;
        /// <summary>
        /// Number of meters and rows in use; ShuffleTextBoxes and every later loop and bound depend
        /// on it being set before they run.
        /// </summary>
        public readonly int WaterMetersCount;
        /// <summary>
        /// Indexed by meter number; a null entry disables that meter's row in Load. Only entries
        /// inside the array length are checked, so a shorter array leaves the remaining rows
        /// enabled.
        /// </summary>
        private readonly IRegReader[] regReaders;
        /// <summary>
        /// Indexed by meter number like regReaders; only indexes inside its length are read, so
        /// meters past its end count as enabled.
        /// </summary>
        private readonly bool[] disabled;
        /// <summary>
        /// Each character typed into any box that matches one of these acts like pressing OK; only
        /// the start-entry constructor sets it, so in the other modes it stays null and the check
        /// is skipped.
        /// </summary>
        private readonly string closeFormKeys;

        /// <summary>
        /// Readings converted with Units.ConvertFrom from VolumeUnit; rows that were disabled or
        /// failed to parse keep the default 0.
        /// </summary>
        public double[] WMStartState;
        /// <summary>
        /// Raw start text per meter. In end mode this is the caller's array, shown read-only in the
        /// start boxes; in the start modes it is a new array that OK fills, and unused rows stay
        /// null.
        /// </summary>
        public readonly string[] WMStartStateStr;
        /// <summary>
        /// Exists only in end mode; OK fills it from parsed end readings, again leaving 0 for
        /// skipped rows.
        /// </summary>
        public double[] WMEndState;
        /// <summary>
        /// In advanced-start mode this is the caller's array, used only to pre-fill start boxes; in
        /// end mode it is a new array that OK fills with the raw end text.
        /// </summary>
        public readonly string[] WMEndStateStr;
        /// <summary>
        /// Unit the typed numbers are read in; both the constructor and the unit combo box set it,
        /// and every conversion and warning check uses the value current at that moment.
        /// </summary>
        public Unit VolumeUnit;

		private Kind kind;
		/// <summary>
		/// Expected volume for end mode; error percentages are measured against it.
		/// </summary>
		private double refVolume;
		/// <summary>
		/// Twice the lower error limit passed to the end-mode constructor; a row is flagged when
		/// its error percentage falls below this.
		/// </summary>
		private double warningLimLo;
		private double warningLimHi;
		/// <summary>
		/// True only when the given upper limit exceeds the lower one; otherwise the warning checks
		/// fall back to a fixed band of -6 to 6 percent.
		/// </summary>
		private bool fixedErrorLimits;
		/// <summary>
		/// Starts at 24 and becomes WaterMetersCount when ShuffleTextBoxes compacts the rows, so
		/// loops bounded by it touch only rows in use.
		/// </summary>
		private int TextBoxesCount;
		private Label[] labels;
		private TextBox[] startTextBoxes;
		private TextBox[] endTextBoxes;
		private Label[] exclamations;
		/// <summary>
		/// Boxes the user can type into, in ascending meter order; Enter moves through this list
		/// and Load focuses its first entry.
		/// </summary>
		private IList<TextBox> activeTextBoxes;
		/// <summary>
		/// Meter index of each box in activeTextBoxes at the same position, used to print the meter
		/// number beside a focused value.
		/// </summary>
		private IList<int> activeWmNrs;

        /// <summary>
        /// Shared setup run first by every mode constructor: it builds index-ordered arrays over
        /// the designer controls so later code can address rows by number, and fills the unit list.
        /// </summary>
        public TestStartEndForm()
        {
            InitializeComponent();

            // Removes the title-bar control box, so the form is meant to close through OK, a close
            // key or the bridge event.
            ControlBox = false;
            TextBoxesCount = 24;

            labels = new Label[] { label1, label2, label3, label4, label5, label6, label7, label8,
                                    label9, label10, label11, label12, label13, label14, label15, label16,
                                    label17, label18, label19, label20, label21, label22, label23, label24 };
            startTextBoxes = new TextBox[] { startTextBox1, startTextBox2, startTextBox3, startTextBox4, startTextBox5, startTextBox6, startTextBox7, startTextBox8,
                                              startTextBox9, startTextBox10, startTextBox11, startTextBox12, startTextBox13, startTextBox14, startTextBox15, startTextBox16,
                                              startTextBox17, startTextBox18, startTextBox19, startTextBox20, startTextBox21, startTextBox22, startTextBox23, startTextBox24};
            endTextBoxes = new TextBox[] { endTextBox1, endTextBox2, endTextBox3, endTextBox4, endTextBox5, endTextBox6, endTextBox7, endTextBox8,
                                            endTextBox9, endTextBox10, endTextBox11, endTextBox12, endTextBox13, endTextBox14, endTextBox15, endTextBox16,
                                            endTextBox17, endTextBox18, endTextBox19, endTextBox20, endTextBox21, endTextBox22, endTextBox23, endTextBox24 };
            exclamations = new Label[] { exclamation1, exclamation2, exclamation3, exclamation4, exclamation5, exclamation6, exclamation7, exclamation8,
                                          exclamation9, exclamation10, exclamation11, exclamation12, exclamation13, exclamation14, exclamation15, exclamation16,
                                          exclamation17, exclamation18, exclamation19, exclamation20, exclamation21, exclamation22, exclamation23, exclamation24 };

            activeTextBoxes = new List<TextBox>();
            activeWmNrs = new List<int>();

            // Tries every Unit value below 73 and lists only those Units.IsVolume accepts, so the
            // combo box offers volume units alone.
            for (Unit i = 0; (int)i < 73; i++)
            {
                if (Common.Units.IsVolume(i))
                {
                    unitComboBox.Items.Add(Common.GetDescription.ToDescription(i));
                }
            }

            completed = false;
            // Subscribes here so that a forced close works in every mode, including before the
            // form has loaded.
            StartForceCloseHandler();
        }

        /// <summary>
        /// Start-entry mode: readings are typed into the start boxes and the given close keys can
        /// finish the form.
        /// </summary>
        public TestStartEndForm(int waterMetersCount, IRegReader[] regReaders, bool[] disabled, string closeFormKeys, Common.Unit initialVolumeUnit) : this()
        {
            kind = Kind.Start;
            WaterMetersCount = waterMetersCount;
            this.regReaders = regReaders;
            this.disabled = disabled;
            this.closeFormKeys = closeFormKeys;
            // Must run after WaterMetersCount is set, because the row compaction is computed from
            // it.
            this.ShuffleTextBoxes();

            WMStartState = new double[waterMetersCount];
            WMStartStateStr = new string[waterMetersCount];
            // Setting the combo box text shows the caller's initial unit as the selected one.
            VolumeUnit = initialVolumeUnit;
            unitComboBox.Text = Common.GetDescription.ToDescription(VolumeUnit);
        }
        /// <summary>
        /// Advanced-start mode: start boxes are pre-filled from wmEndStateStr, no close keys are
        /// set and VolumeUnit is not assigned here.
        /// </summary>
        public TestStartEndForm(int waterMetersCount, IRegReader[] regReaders, string[] wmEndStateStr, bool[] disabled) : this()
        {
            kind = Kind.AdvancedStart;
            WaterMetersCount = waterMetersCount;
            this.regReaders = regReaders;
            // Rejects a missing end-string array or one whose length differs from the meter count,
            // because Load indexes it by meter number.
            if ((wmEndStateStr == null) || (wmEndStateStr.Length != waterMetersCount)) throw new Exception("Invalid 'wmStartStateStr' argument");
            WMEndStateStr = wmEndStateStr;
            this.disabled = disabled;
            this.ShuffleTextBoxes();

            WMStartState = new double[waterMetersCount];
            WMStartStateStr = new string[waterMetersCount];
        }
        /// <summary>
        /// End-entry mode: start boxes show wmStartStateStr, end boxes take new readings, and each
        /// end entry is checked against refVolume using the error limits.
        /// </summary>
        public TestStartEndForm(int waterMetersCount, IRegReader[] regReaders, string[] wmStartStateStr, bool[] disabled, double refVolume, double errLimLo, double errLimHi, Common.Unit initialVolumeUnit) : this()
        {
            kind = Kind.End;
            WaterMetersCount = waterMetersCount;
            this.regReaders = regReaders;
            if ((wmStartStateStr == null) || (wmStartStateStr.Length != waterMetersCount)) throw new Exception("Invalid 'wmStartStateStr' argument");
            WMStartStateStr = wmStartStateStr;
            this.disabled = disabled;
            this.refVolume = refVolume;
            // Warnings are raised at twice the error limits; for example, errLimLo = -2 and
            // errLimHi = 2 give a warning band of -4 to 4 percent.
            this.warningLimLo = 2 * errLimLo;
            this.warningLimHi = 2 * errLimHi;
            // Equal or reversed limits, such as both 0, count as not given and switch the checks
            // to the fixed plus or minus 6 percent band.
            fixedErrorLimits = (errLimHi > errLimLo);
            this.ShuffleTextBoxes();

            WMStartState = new double[waterMetersCount];
            WMEndState = new double[waterMetersCount];
            WMEndStateStr = new string[waterMetersCount];
            VolumeUnit = initialVolumeUnit;
            unitComboBox.Text = Common.GetDescription.ToDescription(VolumeUnit);
        }

        /// <summary>
        /// Compacts the 24 designer rows so that the first WaterMetersCount entries of each control
        /// array are the rows to use, taken in equal blocks of Data.LineSize from each screen
        /// column and leaving a gap of vTab rows between blocks. For example, if Data.LineSize were
        /// 6 and there were 12 meters, clCount would be 2 and vTab would be (24 - 12) / 2 = 6.
        /// Column 0 would then take rows 0..5 and column 1 would take rows 12..17. A last, partial
        /// block takes the remaining meters.
        /// </summary>
        private void ShuffleTextBoxes()
        {
            // With 24 or more meters every designer row is used as it is and the arrays stay in
            // designer order.
            if (TextBoxesCount > WaterMetersCount)
            {
                // Number of full blocks; the outer loop runs one pass more than this so a partial
                // last block is also taken.
                int clCount = WaterMetersCount / Data.LineSize;
                int vTab = (TextBoxesCount - WaterMetersCount) / clCount;
                int k = 0;
                // For example, with Data.LineSize 6 and 14 meters, clCount is 2 and vTab is 5, so
                // the rows taken are 0..5, 11..16 and 22..23.
                for (int cl = 0; cl <= clCount; cl++)
                {
                    for (int i = 0; i < Data.LineSize && k < WaterMetersCount; i++)
                    {
                        // The source index equals k plus cl * vTab, which is never below k, so
                        // copying in place never reads a slot that has already been overwritten.
                        labels[k] = labels[cl * Data.LineSize + (cl * vTab) + i];
                        startTextBoxes[k] = startTextBoxes[cl * Data.LineSize + (cl * vTab) + i];
                        endTextBoxes[k] = endTextBoxes[cl * Data.LineSize + (cl * vTab) + i];
                        exclamations[k] = exclamations[cl * Data.LineSize + (cl * vTab) + i];
                        k++;
                    }
                }

                // From here on TextBoxesCount equals the meter count, which is how the Load, OK
                // and text handlers limit themselves to rows in use.
                TextBoxesCount = WaterMetersCount;
            }
        }

        /// <summary>
        /// Runs after a mode constructor has compacted the rows, so numbering and enabling apply to
        /// meter indexes, not to designer positions.
        /// </summary>
        private void TestStartEndForm_Load(object sender, EventArgs e)
        {
            // Numbers the labels after the compaction, so label i shows meter i + 1 wherever its
            // row sits on screen.
            Localize();

            // Makes the row's label, start box and end box visible; exclamation marks are left to
            // the warning checks.
            for (int i = 0; i < TextBoxesCount; i++)
            {
                if (i < WaterMetersCount)
                {
                    bool visible = labels[i].Visible = startTextBoxes[i].Visible = endTextBoxes[i].Visible = true;
                }
            }

            // End mode: only end boxes become editable, and start boxes show the given start
            // strings read-only.
            if (kind == Kind.End)
            {
                for (int i = 0; i < TextBoxesCount; i++)
                {
                    // A row is skipped when it is flagged in disabled or its reader is null;
                    // skipped rows are not added to the Enter cycle and OK ignores them because
                    // their box is disabled.
                    if (((i < disabled.Length) && (disabled[i])) || ((i < regReaders.Length) && (regReaders[i] == null)))
                    {
                        endTextBoxes[i].Enabled = false;
                    }
                    else
                    {
                        // Start text is shown only for usable rows, and only when the given array
                        // has an entry for that meter.
                        if ((WMStartStateStr != null) && (i < WMStartStateStr.Length))
                        {
                            startTextBoxes[i].Text = WMStartStateStr[i];
                        }
                        endTextBoxes[i].Enabled = true;
                        // Adding in loop order keeps activeTextBoxes and activeWmNrs aligned by
                        // position and sorted by meter number.
                        activeTextBoxes.Add(endTextBoxes[i]);
                        activeWmNrs.Add(i);
                    }
                }
            }
            else if ((kind == Kind.Start) || (kind == Kind.AdvancedStart))
            {
                for (int i = 0; i < TextBoxesCount; i++)
                {
                    if (((i < disabled.Length) && (disabled[i])) || ((i < regReaders.Length) && (regReaders[i] == null)))
                    {
                        startTextBoxes[i].Enabled = false;
                    }
                    else
                    {
                        startTextBoxes[i].Enabled = true;
                        activeTextBoxes.Add(startTextBoxes[i]);
                        activeWmNrs.Add(i);
                        // Advanced-start pre-fills the start box from the end string when one
                        // exists; empty or null entries leave the box blank for typing.
                        if ((kind == Kind.AdvancedStart) && (WMEndStateStr != null) && (i < WMEndStateStr.Length) && (!string.IsNullOrEmpty(WMEndStateStr[i])))
                        {
                            startTextBoxes[i].Text = WMEndStateStr[i];
                        }
                    }
                }
            }

            // With no usable row nothing is focused and the large box stays as designed; otherwise
            // the first usable meter is focused and shown with an empty value.
            if ((activeTextBoxes.Count > 0) && (activeWmNrs.Count > 0))
            {
                activeTextBoxes[0].Focus();
                largeTextBox.Text = string.Format("{0}:   {1}", activeWmNrs[0] + 1, string.Empty);
            }
        }

        /// <summary>
        /// Sets the window title, row numbers and caption texts from the resource strings.
        /// </summary>
        private void Localize()
        {
            Text = Strings.Water_Meter_States;

            for (int i = 0; i < TextBoxesCount; i++)
            {
                // Numbers only the TextBoxesCount rows in use.
                labels[i].Text = (i + 1).ToString();
            }

            startLabel.Text = startLabel2.Text = Strings.Start;
            endLabel.Text = endLabel2.Text = Strings.End;
            okButton.Text = Strings.OkBtnText;
        }

		/// <summary>
		/// Fills the public state arrays from the boxes and closes. A row is taken only if its box
		/// is visible and enabled and its text parses, so disabled or unparsable rows keep their
		/// array defaults.
		/// </summary>
		private void okButton_Click(Object sender, EventArgs eArgs)
		{
            // Bounded by both counts so it never reads past the compacted rows or past the state
            // arrays.
            for (int i = 0; i < Math.Min(WaterMetersCount, TextBoxesCount); i++)
            {
                // End mode needs both texts to parse, because start and end are stored together; a
                // row with only one valid value is skipped entirely.
                if (kind == Kind.End)
                {
                    double startValue, endValue;
                    // For example, start text 100 and end text 110.5 are each passed through
                    // Units.ConvertFrom from VolumeUnit before being stored.
                    if (endTextBoxes[i].Visible && endTextBoxes[i].Enabled && Utils.TryParseUDouble(startTextBoxes[i].Text, out startValue) && Utils.TryParseUDouble(endTextBoxes[i].Text, out endValue))
                    {
                        WMStartState[i] = Common.Units.ConvertFrom(VolumeUnit, startValue);
                        WMEndState[i] = Common.Units.ConvertFrom(VolumeUnit, endValue);
                        // Only the end text is stored as a string; the start strings already live
                        // in the caller's array.
                        WMEndStateStr[i] = endTextBoxes[i].Text;
                    }
                }
                else
                {
                    double value;
                    // Both start modes store the raw text and the converted value for each usable
                    // row.
                    if (startTextBoxes[i].Visible && startTextBoxes[i].Enabled && Utils.TryParseUDouble(startTextBoxes[i].Text, out value))
                    {
                        WMStartStateStr[i] = startTextBoxes[i].Text;
                        WMStartState[i] = Common.Units.ConvertFrom(this.VolumeUnit, value);
                    }
                }
            }

            // Set before Close so code reacting to the closing form already sees Completed as
            // true.
            completed = true;
			Close();
		}

        /// <summary>
        /// Subscribes to the bridge event so that other code can close this form. The lambda
        /// captures this form, so the form stays reachable from that event until it is disposed.
        /// </summary>
        public void StartForceCloseHandler()
        {
            // Bridge events may be raised on another thread, so the handler marshals to the form's
            // UI thread with Invoke before touching the form.
            EventHandler<EventArgs> forceCloseHandler = (sender, args) =>
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler<EventArgs>(OnForceClose), new object[] { sender, args });
                }
                else
                {
                    OnForceClose(sender, args);
                }
            };
            // The matching unsubscribe on Disposed detaches this form from the bridge once it is
            // disposed.
            MELSAVIA.UiBridge.Bridge.CloseModelessFormHandler += forceCloseHandler;
            this.Disposed += (s, e) => MELSAVIA.UiBridge.Bridge.CloseModelessFormHandler -= forceCloseHandler;
        }

        /// <summary>
        /// Ends the form as cancelled; completed is not set, so the state arrays are not meant to
        /// be read.
        /// </summary>
        private void OnForceClose(object sender, EventArgs args)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

		/// <summary>
		/// Checks one end box against the limits and echoes its value in the large box; text-change
		/// and mouse-click handlers share it.
		/// </summary>
		private void ProcEndTextChanged(Object sender, EventArgs e, TextBox endTBox)
        {
            int index = -1;
            // Finds the meter index by reference; boxes not in use after compaction sit only at
            // positions from TextBoxesCount upward, so the next check drops them.
            for (int i = 0; i < endTextBoxes.Length; i++)
            {
                if (endTextBoxes[i] == endTBox)
                {
                    index = i;
                    break;
                }
            }
            // Ignores unknown boxes and rows outside the meters in use.
            if ((index < 0) || (index >= TextBoxesCount)) return;

            double enteredStartValue, enteredEndValue;
            if (Utils.TryParseUDouble(startTextBoxes[index].Text, out enteredStartValue) && Utils.TryParseUDouble(endTextBoxes[index].Text, out enteredEndValue))
            {
                double startState = Common.Units.ConvertFrom(VolumeUnit, enteredStartValue);
                double endState = Common.Units.ConvertFrom(VolumeUnit, enteredEndValue);
                // Error percentage of the measured volume against refVolume. For example, start
                // 100, end 110.5 and refVolume 10 give 100 * 0.5 / 10 = 5. A zero refVolume gives
                // 1000, which is outside the fixed band and outside any upper limit below 1000, so
                // the row is flagged.
                double errorPercentage = (refVolume != 0) ? (100 * (endState - startState - refVolume) / refVolume) : 1000;
                // Continuing the example, 5 percent passes the fixed plus or minus 6 band but is
                // flagged against a -4 to 4 band built from limits of -2 and 2.
                largeExclamationLabel.Visible = exclamations[index].Visible = (fixedErrorLimits ? ((errorPercentage < warningLimLo) || (warningLimHi < errorPercentage)) : ((errorPercentage < -6) || (6 < errorPercentage)));
            }
            else
            {
                // Text that does not parse is flagged unless the box is empty, so a cleared box
                // shows no warning.
                largeExclamationLabel.Visible = exclamations[index].Visible = (!string.IsNullOrEmpty(endTextBoxes[index].Text));
            }

			// The large box always shows the meter number and the raw end text, even when parsing
			// failed.
			largeTextBox.Text = string.Format("{0}:   {1}", index + 1, endTextBoxes[index].Text);
        }

        /// <summary>
        /// Each end box's text change is checked at once, so warnings follow typing.
        /// </summary>
        private void endTextBox1_TextChanged(Object sndr, EventArgs e) { ProcEndTextChanged(sndr, e, endTextBox1); }
        private void endTextBox2_TextChanged(Object sndr, EventArgs e) { ProcEndTextChanged(sndr, e, endTextBox2); }
        private void endTextBox3_TextChanged(Object sndr, EventArgs e) { ProcEndTextChanged(sndr, e, endTextBox3); }
        private void endTextBox4_TextChanged(Object sndr, EventArgs e) { ProcEndTextChanged(sndr, e, endTextBox4); }
        private void endTextBox5_TextChanged(Object sndr, EventArgs e) { ProcEndTextChanged(sndr, e, endTextBox5); }
        private void endTextBox6_TextChanged(Object sndr, EventArgs e) { ProcEndTextChanged(sndr, e, endTextBox6); }
        private void endTextBox7_TextChanged(Object sndr, EventArgs e) { ProcEndTextChanged(sndr, e, endTextBox7); }
        private void endTextBox8_TextChanged(Object sndr, EventArgs e) { ProcEndTextChanged(sndr, e, endTextBox8); }
        private void endTextBox9_TextChanged(Object sndr, EventArgs e) { ProcEndTextChanged(sndr, e, endTextBox9); }
        private void endTextBox10_TextChanged(Object sndr, EventArgs e) { ProcEndTextChanged(sndr, e, endTextBox10); }
        private void endTextBox11_TextChanged(Object sndr, EventArgs e) { ProcEndTextChanged(sndr, e, endTextBox11); }
        private void endTextBox12_TextChanged(Object sndr, EventArgs e) { ProcEndTextChanged(sndr, e, endTextBox12); }
        private void endTextBox13_TextChanged(Object sndr, EventArgs e) { ProcEndTextChanged(sndr, e, endTextBox13); }
        private void endTextBox14_TextChanged(Object sndr, EventArgs e) { ProcEndTextChanged(sndr, e, endTextBox14); }
        private void endTextBox15_TextChanged(Object sndr, EventArgs e) { ProcEndTextChanged(sndr, e, endTextBox15); }
        private void endTextBox16_TextChanged(Object sndr, EventArgs e) { ProcEndTextChanged(sndr, e, endTextBox16); }
        private void endTextBox17_TextChanged(Object sndr, EventArgs e) { ProcEndTextChanged(sndr, e, endTextBox17); }
        private void endTextBox18_TextChanged(Object sndr, EventArgs e) { ProcEndTextChanged(sndr, e, endTextBox18); }
        private void endTextBox19_TextChanged(Object sndr, EventArgs e) { ProcEndTextChanged(sndr, e, endTextBox19); }
        private void endTextBox20_TextChanged(Object sndr, EventArgs e) { ProcEndTextChanged(sndr, e, endTextBox20); }
        private void endTextBox21_TextChanged(Object sndr, EventArgs e) { ProcEndTextChanged(sndr, e, endTextBox21); }
        private void endTextBox22_TextChanged(Object sndr, EventArgs e) { ProcEndTextChanged(sndr, e, endTextBox22); }
        private void endTextBox23_TextChanged(Object sndr, EventArgs e) { ProcEndTextChanged(sndr, e, endTextBox23); }
        private void endTextBox24_TextChanged(Object sndr, EventArgs e) { ProcEndTextChanged(sndr, e, endTextBox24); }
        /// <summary>
        /// Clicking an end box runs the same check, which also shows that box's meter and value in
        /// the large box.
        /// </summary>
        private void endTextBox1_MouseClick(object sender, MouseEventArgs e) { ProcEndTextChanged(sender, e, endTextBox1); }
        private void endTextBox2_MouseClick(object sender, MouseEventArgs e) { ProcEndTextChanged(sender, e, endTextBox2); }
        private void endTextBox3_MouseClick(object sender, MouseEventArgs e) { ProcEndTextChanged(sender, e, endTextBox3); }
        private void endTextBox4_MouseClick(object sender, MouseEventArgs e) { ProcEndTextChanged(sender, e, endTextBox4); }
        private void endTextBox5_MouseClick(object sender, MouseEventArgs e) { ProcEndTextChanged(sender, e, endTextBox5); }
        private void endTextBox6_MouseClick(object sender, MouseEventArgs e) { ProcEndTextChanged(sender, e, endTextBox6); }
        private void endTextBox7_MouseClick(object sender, MouseEventArgs e) { ProcEndTextChanged(sender, e, endTextBox7); }
        private void endTextBox8_MouseClick(object sender, MouseEventArgs e) { ProcEndTextChanged(sender, e, endTextBox8); }
        private void endTextBox9_MouseClick(object sender, MouseEventArgs e) { ProcEndTextChanged(sender, e, endTextBox9); }
        private void endTextBox10_MouseClick(object sender, MouseEventArgs e) { ProcEndTextChanged(sender, e, endTextBox10); }
        private void endTextBox11_MouseClick(object sender, MouseEventArgs e) { ProcEndTextChanged(sender, e, endTextBox11); }
        private void endTextBox12_MouseClick(object sender, MouseEventArgs e) { ProcEndTextChanged(sender, e, endTextBox12); }
        private void endTextBox13_MouseClick(object sender, MouseEventArgs e) { ProcEndTextChanged(sender, e, endTextBox13); }
        private void endTextBox14_MouseClick(object sender, MouseEventArgs e) { ProcEndTextChanged(sender, e, endTextBox14); }
        private void endTextBox15_MouseClick(object sender, MouseEventArgs e) { ProcEndTextChanged(sender, e, endTextBox15); }
        private void endTextBox16_MouseClick(object sender, MouseEventArgs e) { ProcEndTextChanged(sender, e, endTextBox16); }
        private void endTextBox17_MouseClick(object sender, MouseEventArgs e) { ProcEndTextChanged(sender, e, endTextBox17); }
        private void endTextBox18_MouseClick(object sender, MouseEventArgs e) { ProcEndTextChanged(sender, e, endTextBox18); }
        private void endTextBox19_MouseClick(object sender, MouseEventArgs e) { ProcEndTextChanged(sender, e, endTextBox19); }
        private void endTextBox20_MouseClick(object sender, MouseEventArgs e) { ProcEndTextChanged(sender, e, endTextBox20); }
        private void endTextBox21_MouseClick(object sender, MouseEventArgs e) { ProcEndTextChanged(sender, e, endTextBox21); }
        private void endTextBox22_MouseClick(object sender, MouseEventArgs e) { ProcEndTextChanged(sender, e, endTextBox22); }
        private void endTextBox23_MouseClick(object sender, MouseEventArgs e) { ProcEndTextChanged(sender, e, endTextBox23); }
        private void endTextBox24_MouseClick(object sender, MouseEventArgs e) { ProcEndTextChanged(sender, e, endTextBox24); }

        /// <summary>
        /// Handles keys typed in any start or end box: close keys finish the form, and Enter moves
        /// focus to the next usable box.
        /// </summary>
        private void ProcKeyPress(Object sender, KeyPressEventArgs e, TextBox currentFocusOwner)
        {
            // Any single character in closeFormKeys triggers OK, whichever box has focus, and the
            // key is not processed further here.
            if (!string.IsNullOrEmpty(closeFormKeys))
            {
                for (int i = 0; i < closeFormKeys.Length; i++)
                {
                    if (e.KeyChar == closeFormKeys[i])
                    {
                        okButton_Click(sender, e);
                        return;
                    }
                }
            }

			// Carriage return is the character Enter produces in KeyPress.
			if (e.KeyChar == '\r')
			{
                // With fewer than two usable boxes there is nowhere else to move, so Enter does
                // nothing.
                if (activeTextBoxes.Count < 2) return;

                for (int k = 0; k < activeTextBoxes.Count; k++)
                {                  
                    // A box outside the active list, such as a start box in end mode, matches
                    // nothing, so Enter there has no effect.
                    if (activeTextBoxes[k] == currentFocusOwner)
                    {
                        // Wraps around: with three usable boxes, Enter in the third (k = 2) moves
                        // to (2 + 1) % 3 = 0, the first.
                        int newIndex = (k + 1) % activeTextBoxes.Count;
                        activeTextBoxes[newIndex].Focus();
                        largeTextBox.Text = string.Format("{0}:   {1}", activeWmNrs[newIndex] + 1, activeTextBoxes[newIndex].Text);
                        // The warning is cleared on moving; it comes back only when the newly
                        // focused end box changes text or is clicked.
                        largeExclamationLabel.Visible = false;
                        return;
                    }
                }
			}
		}

		/// <summary>
		/// Every start and end box forwards its key presses, so close keys and Enter work in all
		/// modes.
		/// </summary>
		private void startTextBox1_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox1); }
		private void startTextBox2_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox2); }
		private void startTextBox3_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox3); }
		private void startTextBox4_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox4); }
		private void startTextBox5_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox5); }
		private void startTextBox6_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox6); }
		private void startTextBox7_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox7); }
		private void startTextBox8_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox8); }
		private void startTextBox9_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox9); }
		private void startTextBox10_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox10); }
		private void startTextBox11_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox11); }
		private void startTextBox12_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox12); }
		private void startTextBox13_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox13); }
		private void startTextBox14_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox14); }
		private void startTextBox15_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox15); }
		private void startTextBox16_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox16); }
		private void startTextBox17_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox17); }
		private void startTextBox18_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox18); }
		private void startTextBox19_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox19); }
		private void startTextBox20_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox20); }
		private void startTextBox21_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox21); }
		private void startTextBox22_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox22); }
		private void startTextBox23_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox23); }
		private void startTextBox24_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox24); }
		private void endTextBox1_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox1); }
		private void endTextBox2_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox2); }
		private void endTextBox3_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox3); }
		private void endTextBox4_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox4); }
		private void endTextBox5_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox5); }
		private void endTextBox6_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox6); }
		private void endTextBox7_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox7); }
		private void endTextBox8_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox8); }
		private void endTextBox9_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox9); }
		private void endTextBox10_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox10); }
		private void endTextBox11_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox11); }
		private void endTextBox12_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox12); }
		private void endTextBox13_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox13); }
		private void endTextBox14_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox14); }
		private void endTextBox15_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox15); }
		private void endTextBox16_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox16); }
		private void endTextBox17_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox17); }
		private void endTextBox18_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox18); }
		private void endTextBox19_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox19); }
		private void endTextBox20_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox20); }
		private void endTextBox21_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox21); }
		private void endTextBox22_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox22); }
		private void endTextBox23_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox23); }
		private void endTextBox24_KeyPress(Object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox24); }

        /// <summary>
        /// Echoes a start box's meter number and text in the large box and clears the large
        /// warning, since start text alone is not checked against limits.
        /// </summary>
        private void ProcStartTextChanged(Object sender, EventArgs e, TextBox startTBox)
        {
            // Searches all 24 entries without a TextBoxesCount bound; the first match is the box's
            // meter position after compaction.
            for (int i = 0; i < startTextBoxes.Length; i++)
            {
                if (startTextBoxes[i] == startTBox)
                {
                    largeTextBox.Text = string.Format("{0}:   {1}", i + 1, startTextBoxes[i].Text);
                    largeExclamationLabel.Visible = false;
                    return;
                }
            }
        }

        /// <summary>
        /// Text changes in any start box update the large display.
        /// </summary>
        private void startTextBox1_TextChanged(object sender, EventArgs e) { ProcStartTextChanged(sender, e, startTextBox1); }
        private void startTextBox2_TextChanged(object sender, EventArgs e) { ProcStartTextChanged(sender, e, startTextBox2); }
        private void startTextBox3_TextChanged(object sender, EventArgs e) { ProcStartTextChanged(sender, e, startTextBox3); }
        private void startTextBox4_TextChanged(object sender, EventArgs e) { ProcStartTextChanged(sender, e, startTextBox4); }
        private void startTextBox5_TextChanged(object sender, EventArgs e) { ProcStartTextChanged(sender, e, startTextBox5); }
        private void startTextBox6_TextChanged(object sender, EventArgs e) { ProcStartTextChanged(sender, e, startTextBox6); }
        private void startTextBox7_TextChanged(object sender, EventArgs e) { ProcStartTextChanged(sender, e, startTextBox7); }
        private void startTextBox8_TextChanged(object sender, EventArgs e) { ProcStartTextChanged(sender, e, startTextBox8); }
        private void startTextBox9_TextChanged(object sender, EventArgs e) { ProcStartTextChanged(sender, e, startTextBox9); }
        private void startTextBox10_TextChanged(object sender, EventArgs e) { ProcStartTextChanged(sender, e, startTextBox10); }
        private void startTextBox11_TextChanged(object sender, EventArgs e) { ProcStartTextChanged(sender, e, startTextBox11); }
        private void startTextBox12_TextChanged(object sender, EventArgs e) { ProcStartTextChanged(sender, e, startTextBox12); }
        private void startTextBox13_TextChanged(object sender, EventArgs e) { ProcStartTextChanged(sender, e, startTextBox13); }
        private void startTextBox14_TextChanged(object sender, EventArgs e) { ProcStartTextChanged(sender, e, startTextBox14); }
        private void startTextBox15_TextChanged(object sender, EventArgs e) { ProcStartTextChanged(sender, e, startTextBox15); }
        private void startTextBox16_TextChanged(object sender, EventArgs e) { ProcStartTextChanged(sender, e, startTextBox16); }
        private void startTextBox17_TextChanged(object sender, EventArgs e) { ProcStartTextChanged(sender, e, startTextBox17); }
        private void startTextBox18_TextChanged(object sender, EventArgs e) { ProcStartTextChanged(sender, e, startTextBox18); }
        private void startTextBox19_TextChanged(object sender, EventArgs e) { ProcStartTextChanged(sender, e, startTextBox19); }
        private void startTextBox20_TextChanged(object sender, EventArgs e) { ProcStartTextChanged(sender, e, startTextBox20); }
        private void startTextBox21_TextChanged(object sender, EventArgs e) { ProcStartTextChanged(sender, e, startTextBox21); }
        private void startTextBox22_TextChanged(object sender, EventArgs e) { ProcStartTextChanged(sender, e, startTextBox22); }
        private void startTextBox23_TextChanged(object sender, EventArgs e) { ProcStartTextChanged(sender, e, startTextBox23); }
        private void startTextBox24_TextChanged(object sender, EventArgs e) { ProcStartTextChanged(sender, e, startTextBox24); }
        /// <summary>
        /// Clicking a start box shows its meter and value in the large box as a text change would.
        /// </summary>
        private void startTextBox1_MouseClick(object sender, MouseEventArgs e) { ProcStartTextChanged(sender, e, startTextBox1); }
        private void startTextBox2_MouseClick(object sender, MouseEventArgs e) { ProcStartTextChanged(sender, e, startTextBox2); }
        private void startTextBox3_MouseClick(object sender, MouseEventArgs e) { ProcStartTextChanged(sender, e, startTextBox3); }
        private void startTextBox4_MouseClick(object sender, MouseEventArgs e) { ProcStartTextChanged(sender, e, startTextBox4); }
        private void startTextBox5_MouseClick(object sender, MouseEventArgs e) { ProcStartTextChanged(sender, e, startTextBox5); }
        private void startTextBox6_MouseClick(object sender, MouseEventArgs e) { ProcStartTextChanged(sender, e, startTextBox6); }
        private void startTextBox7_MouseClick(object sender, MouseEventArgs e) { ProcStartTextChanged(sender, e, startTextBox7); }
        private void startTextBox8_MouseClick(object sender, MouseEventArgs e) { ProcStartTextChanged(sender, e, startTextBox8); }
        private void startTextBox9_MouseClick(object sender, MouseEventArgs e) { ProcStartTextChanged(sender, e, startTextBox9); }
        private void startTextBox10_MouseClick(object sender, MouseEventArgs e) { ProcStartTextChanged(sender, e, startTextBox10); }
        private void startTextBox11_MouseClick(object sender, MouseEventArgs e) { ProcStartTextChanged(sender, e, startTextBox11); }
        private void startTextBox12_MouseClick(object sender, MouseEventArgs e) { ProcStartTextChanged(sender, e, startTextBox12); }
        private void startTextBox13_MouseClick(object sender, MouseEventArgs e) { ProcStartTextChanged(sender, e, startTextBox13); }
        private void startTextBox14_MouseClick(object sender, MouseEventArgs e) { ProcStartTextChanged(sender, e, startTextBox14); }
        private void startTextBox15_MouseClick(object sender, MouseEventArgs e) { ProcStartTextChanged(sender, e, startTextBox15); }
        private void startTextBox16_MouseClick(object sender, MouseEventArgs e) { ProcStartTextChanged(sender, e, startTextBox16); }
        private void startTextBox17_MouseClick(object sender, MouseEventArgs e) { ProcStartTextChanged(sender, e, startTextBox17); }
        private void startTextBox18_MouseClick(object sender, MouseEventArgs e) { ProcStartTextChanged(sender, e, startTextBox18); }
        private void startTextBox19_MouseClick(object sender, MouseEventArgs e) { ProcStartTextChanged(sender, e, startTextBox19); }
        private void startTextBox20_MouseClick(object sender, MouseEventArgs e) { ProcStartTextChanged(sender, e, startTextBox20); }
        private void startTextBox21_MouseClick(object sender, MouseEventArgs e) { ProcStartTextChanged(sender, e, startTextBox21); }
        private void startTextBox22_MouseClick(object sender, MouseEventArgs e) { ProcStartTextChanged(sender, e, startTextBox22); }
        private void startTextBox23_MouseClick(object sender, MouseEventArgs e) { ProcStartTextChanged(sender, e, startTextBox23); }
        private void startTextBox24_MouseClick(object sender, MouseEventArgs e) { ProcStartTextChanged(sender, e, startTextBox24); }

        /// <summary>
        /// Text changes in the unit combo box are handled exactly as selection changes.
        /// </summary>
        private void unitComboBox_TextChanged(object sender, EventArgs e)
        {
            unitComboBox_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Applies a newly chosen volume unit and, in end mode, re-checks every row, because the
        /// converted values and so the error percentages depend on the unit.
        /// </summary>
        private void unitComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Text that is not a volume unit is ignored and VolumeUnit keeps its previous value.
            Unit selectedUnit = Common.Units.FromDescription(unitComboBox.Text);

            if (Common.Units.IsVolume(selectedUnit))
            {
                VolumeUnit = selectedUnit;

                // Start modes only record the unit; values are converted with it when OK is
                // pressed.
                if (kind == Kind.End)
                {
                    for (int i = 0; i < TextBoxesCount; i++)
                    {
                        double enteredStartValue, enteredEndValue;
                        if (Utils.TryParseUDouble(startTextBoxes[i].Text, out enteredStartValue) && Utils.TryParseUDouble(endTextBoxes[i].Text, out enteredEndValue))
                        {
                            double startState = Common.Units.ConvertFrom(VolumeUnit, enteredStartValue);
                            double endState = Common.Units.ConvertFrom(VolumeUnit, enteredEndValue);
                            // Same error formula and zero-refVolume rule as ProcEndTextChanged,
                            // applied to every row in use.
                            double errorPercentage = (refVolume != 0) ? (100 * (endState - startState - refVolume) / refVolume) : 1000;
                            exclamations[i].Visible = (fixedErrorLimits ? ((errorPercentage < warningLimLo) || (warningLimHi < errorPercentage)) : ((errorPercentage < -6) || (6 < errorPercentage)));
                        }
                        else
                        {
                            exclamations[i].Visible = (!string.IsNullOrEmpty(endTextBoxes[i].Text));
                        }
                    }

                    // The large box and its warning are cleared because no single row is being
                    // shown after the re-check.
                    largeTextBox.Text = string.Empty;
                    largeExclamationLabel.Visible = false;
                }
            }
        }

    }
}
