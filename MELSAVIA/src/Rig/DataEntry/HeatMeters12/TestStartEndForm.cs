/*
 * Collects volume and energy readings for up to twelve meters in one of two sessions chosen by the
 * constructor: a start session that records typed start readings, and an end session that shows
 * stored start texts read-only and records end readings. Both session constructors first run the
 * parameterless one, which maps the numbered designer controls into arrays, and then
 * ShuffleTextBoxes, which may compact those arrays before Load shows, fills and enables rows. OK,
 * or the '+' key, parses the editable rows into the public result arrays, converting energy from
 * the unit picked in the combo box. Completed is set only when every parse succeeds. In the end
 * session each end box's TextChanged handler shows a red mark when the measured difference strays
 * too far from the reference. A close request raised on UiBridge.Bridge cancels and closes the
 * form from any thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MELSAVIA.Rig.GenericDevices;
using log4net;
using System.Reflection;
using Common;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.DataEntry.HeatMeters12
{
    /// <summary>
    /// Summary description for TestStartEndForm.
    /// </summary>
    public class TestStartEndForm : Form, IHasCompleted
    {
        /// <summary>
        /// One logger for the class; OK uses it to record the parse failures that keep the dialog
        /// open.
        /// </summary>
        readonly static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The parameterless constructor sets this to false, and only the last step of a successful
        /// OK sets it to true.
        /// </summary>
        private bool completed = false;
        /// <summary>
        /// Becomes true only when OK succeeds, so callers can tell it apart from a forced close.
        /// </summary>
        public bool Completed { get { return completed; } }

        /// <summary>
        /// Shared with the caller: the combo box writes the chosen unit into its Units field, and
        /// every energy conversion reads the unit back from there.
        /// </summary>
        private readonly EntryFormCfg entryFormCfg;

        /// <summary>
        /// Sets the length of every result array and bounds the rows that Load makes visible.
        /// </summary>
        public readonly int WaterMetersCount;
        private readonly IRegReader[] regReaders;
        /// <summary>
        /// Indexed by meter; stored as given, so it may be null or shorter than the meter count.
        /// </summary>
        private readonly bool[] disabled;
        /// <summary>
        /// Parsed start volumes, written by OK in the start session only; rows that are skipped
        /// keep zero.
        /// </summary>
        public double[] WMStartState;
        /// <summary>
        /// Raw start texts. In the end session this is the caller's array, shown read-only in the
        /// start boxes.
        /// </summary>
        public readonly string[] WMStartStateStr;
        /// <summary>
        /// Parsed end volumes, allocated only by the end-session constructor; in a start session
        /// the field stays null.
        /// </summary>
        public double[] WMEndState;
        /// <summary>
        /// Start energies after conversion from the selected unit; allocated only in the start
        /// session.
        /// </summary>
        public double[] EnergyStartState;
        /// <summary>
        /// Raw start energy texts, kept for the end session to show them unchanged.
        /// </summary>
        public readonly string[] EnergyStartStateStr;
        /// <summary>
        /// End energies after conversion from the selected unit; null in a start session.
        /// </summary>
        public double[] EnergyEndState;

        /// <summary>
        /// Chooses the mode: false collects start readings, true collects end readings and shows
        /// deviation warnings.
        /// </summary>
        private bool endStates = false;

        // IR end states
        private double refVolume;
        /// <summary>
        /// Lower and upper warning bounds in percent, set to twice the error limits passed in.
        /// </summary>
        private double warningLimLo;
        /// <summary>
        /// Both volume bounds stay zero in a start session, where no end box is ever enabled for
        /// typing.
        /// </summary>
        private double warningLimHi;
        /// <summary>
        /// Compared with readings after Units.ConvertFrom, so it has to be given in the unit that
        /// conversion produces.
        /// </summary>
        private double refEnergy;
        /// <summary>
        /// Energy bounds, twice the energy error limits, used only by the handlers of end boxes 13
        /// to 24.
        /// </summary>
        private double energyWarningLimLo;
        private double energyWarningLimHi;

        /// <summary>
        /// Starts at twelve and drops to the configured meter count after compaction; Load,
        /// Localize and OK all loop up to this number.
        /// </summary>
        private int TextBoxesCount;

        /// <summary>
        /// Indexed by meter slot; after compaction slot i may hold a control from a later designer
        /// row.
        /// </summary>
        private Label[] labels;
        /// <summary>
        /// startTextBox1 to 12 line up with label1 to 12, row by row, before any compaction.
        /// </summary>
        private TextBox[] startTextBoxes;
        /// <summary>
        /// End volume boxes; their fixed-name TextChanged handlers still refer to their designer
        /// names, not to their slots.
        /// </summary>
        private TextBox[] endTextBoxes;

        /// <summary>
        /// Energy controls use designer numbers 13 to 24, so energyLabels[0] is label13 and belongs
        /// to the same meter row as label1.
        /// </summary>
        private Label[] energyLabels;
        private TextBox[] energyStartTextBoxes;
        /// <summary>
        /// endTextBox13 to 24; only these are converted through the selected unit, both in OK and
        /// in the warning checks.
        /// </summary>
        private TextBox[] energyEndTextBoxes;

        /// <summary>
        /// Holds only the boxes of the current mode, so Enter never moves into the read-only
        /// column.
        /// </summary>
        private IList<TextBox> enabledTextBoxes;

        /// <summary>
        /// Constructor.
        /// </summary>
        public TestStartEndForm()
        {
            //
            // Required for Windows Form Designer support.
            //
            InitializeComponent();
            // Without a control box the only ways out are OK, the '+' key, or a forced close.
            ControlBox = false;

            // Twelve rows exist in the designer; compaction can reduce this number to the
            // configured meter count.
            TextBoxesCount = 12; // maximum textboxes count
            // The order here decides which designer row becomes meter 1, 2 and so on before
            // compaction.
            labels = new Label[] {
                    this.label1,
                    this.label2,
                    this.label3,
                    this.label4,
                    this.label5,
                    this.label6,
                    this.label7,
                    this.label8,
                    this.label9,
                    this.label10,
                    this.label11,
                    this.label12
                };
            // Same row order as labels, so index i always pairs a label with its own start box.
            startTextBoxes = new TextBox[] {
                    this.startTextBox1,
                    this.startTextBox2,
                    this.startTextBox3,
                    this.startTextBox4,
                    this.startTextBox5,
                    this.startTextBox6,
                    this.startTextBox7,
                    this.startTextBox8,
                    this.startTextBox9,
                    this.startTextBox10,
                    this.startTextBox11,
                    this.startTextBox12
                };
            // Keeps the end box of each row at the same index as its start box.
            endTextBoxes = new TextBox[] {
                    this.endTextBox1,
                    this.endTextBox2,
                    this.endTextBox3,
                    this.endTextBox4,
                    this.endTextBox5,
                    this.endTextBox6,
                    this.endTextBox7,
                    this.endTextBox8,
                    this.endTextBox9,
                    this.endTextBox10,
                    this.endTextBox11,
                    this.endTextBox12
                };

            // Energy rows follow the volume rows index for index: energyLabels[i] sits on the same
            // screen line as labels[i].
            energyLabels = new Label[] {
                    this.label13,
                    this.label14,
                    this.label15,
                    this.label16,
                    this.label17,
                    this.label18,
                    this.label19,
                    this.label20,
                    this.label21,
                    this.label22,
                    this.label23,
                    this.label24
                };
            // startTextBox13 lands at index 0, next to startTextBox1 in startTextBoxes.
            energyStartTextBoxes = new TextBox[] {
                    this.startTextBox13,
                    this.startTextBox14,
                    this.startTextBox15,
                    this.startTextBox16,
                    this.startTextBox17,
                    this.startTextBox18,
                    this.startTextBox19,
                    this.startTextBox20,
                    this.startTextBox21,
                    this.startTextBox22,
                    this.startTextBox23,
                    this.startTextBox24
                };
            // Last of the six arrays that ShuffleTextBoxes rearranges together.
            energyEndTextBoxes = new TextBox[] {
                    this.endTextBox13,
                    this.endTextBox14,
                    this.endTextBox15,
                    this.endTextBox16,
                    this.endTextBox17,
                    this.endTextBox18,
                    this.endTextBox19,
                    this.endTextBox20,
                    this.endTextBox21,
                    this.endTextBox22,
                    this.endTextBox23,
                    this.endTextBox24
                };

            // Filled in Load with the editable boxes in Enter order.
            enabledTextBoxes = new List<TextBox>();

            // The flag starts false on every construction path, since both parametric constructors
            // run this one first.
            completed = false;

            // Subscribed here so both session constructors get the handler through their call to
            // this(); the Disposed hook in StartForceCloseHandler removes it.
            StartForceCloseHandler();
        }

        /// <summary>
        /// Parametric constructor - for starting sessions
        /// </summary>
        /// <param name="cfg"></param>
        /// <param name="waterMetersCount"></param>
        /// <param name="regReaders"></param>
        /// <param name="disabled"></param>
        public TestStartEndForm(EntryFormCfg cfg, int waterMetersCount, IRegReader[] regReaders, bool[] disabled)
            : this()
        {
            // Start-states session: only the start boxes are editable, and the end arrays stay
            // null because they are never written in this mode.
            this.endStates = false;
            // Load reads the preselected unit from this config, so it must not be null.
            this.entryFormCfg = cfg;
            // Sizes the four start arrays allocated below.
            this.WaterMetersCount = waterMetersCount;
            this.regReaders = regReaders;
            // Kept as given; null leaves every row editable.
            this.disabled = disabled;

            // Compaction has to happen before Load, because Load and Localize index the control
            // arrays by meter number.
            ShuffleTextBoxes();

            // One slot per meter. After OK, rows that were skipped keep 0 in the value arrays and
            // null in the text arrays.
            WMStartState = new double[waterMetersCount];
            WMStartStateStr = new string[waterMetersCount];
            // Filled by OK with values already converted from the unit chosen in the combo box.
            EnergyStartState = new double[waterMetersCount];
            EnergyStartStateStr = new string[waterMetersCount];
        }

        /// <summary>
        /// Parametric constructor - for end states session
        /// </summary>
        /// <param name="waterMetersCount"></param>
        /// <param name="regReaders"></param>
        /// <param name="wmStartStateStr"></param>
        public TestStartEndForm(EntryFormCfg cfg, int waterMetersCount, IRegReader[] regReaders,
            string[] wmStartStateStr, string[] energyStartStateStr, bool[] disabled,
            double refVolume, double errLimLo, double errLimHi,
            double refEnergy, double energyErrLimLo, double energyErrLimHi)
            : this()
        {
            // End-states session: the start readings are shown read-only and only the end boxes
            // can be typed into.
            this.endStates = true;
            // The same config object as the start session is expected, so the unit chosen then is
            // preselected here.
            this.entryFormCfg = cfg;
            this.WaterMetersCount = waterMetersCount;
            this.regReaders = regReaders;
            // The start strings must have exactly one entry per meter, because they are written
            // into the start boxes by index on load.
            if (wmStartStateStr == null || (wmStartStateStr.Length != waterMetersCount))
                throw new Exception("Invalid 'wmStartStateStr' argument");
            // The caller's array is kept by reference, not copied.
            WMStartStateStr = wmStartStateStr;
            if (energyStartStateStr == null || (energyStartStateStr.Length != waterMetersCount))
                throw new Exception("Invalid 'energyStartStateStr' argument");
            EnergyStartStateStr = energyStartStateStr;
            this.disabled = disabled;

            // Compared directly with end minus start, with no unit conversion, so it shares the
            // litre unit shown in the volume labels.
            this.refVolume = refVolume;
            // Warnings are raised at twice the error limits. Example: limits of -2 and +2 percent
            // give warnings below -4 or above +4 percent.
            warningLimLo = 2 * errLimLo;
            warningLimHi = 2 * errLimHi;

            this.refEnergy = refEnergy;
            // Energy bounds are doubled the same way: limits of -3 and +5 percent give warnings
            // below -6 or above +10 percent.
            energyWarningLimLo = 2 * energyErrLimLo;
            energyWarningLimHi = 2 * energyErrLimHi;

            // Compaction does not use the arguments; it reads only the meter and line counts from
            // Data.
            ShuffleTextBoxes();

            // Only the end arrays are allocated here; WMStartState and EnergyStartState stay null
            // in this session.
            WMEndState = new double[waterMetersCount];
            EnergyEndState = new double[waterMetersCount];
        }

        /// <summary>
        /// Compacts the text boxes when fewer heat meters are configured than there are text boxes.
        /// </summary>
        private void ShuffleTextBoxes()
        {
            // Compaction only runs when fewer meters are configured than the twelve rows; with a
            // full set the designer order is kept as is.
            if (Data.HeatMetersCount < TextBoxesCount)
            {
                // Number of display lines, never below one, so the later division cannot divide by
                // zero when the meter count is smaller than one line.
                int linesCount = Math.Max(1, Data.HeatMetersCount / Data.LineSize);
                // Rows to skip after each line so every line starts at the same offset it would
                // have with a full set. Example: 12 rows, 8 meters, line size 4 gives 2 lines and
                // a gap of (12-8)/2 = 2 rows per line.
                int dist = (TextBoxesCount - Data.HeatMetersCount) / linesCount;

                int i = 0;
                // Copies the controls in place from lower to higher indices. The source index is
                // always at or above the target, so each slot is read before it is overwritten.
                for (int line = 0; line <= linesCount; line++)
                    for (int item = 0; item < Data.LineSize && i < Data.HeatMetersCount; item++)
                    {
                        // Source row is line*LineSize + line*dist + item. With line size 4 and a
                        // gap of 2, line 1 item 0 reads row 6 into slot 4.
                        labels[i] = labels[line * Data.LineSize + (line * dist) + item];
                        // All six arrays use the same source index, so a row's label, boxes and
                        // energy counterparts move together.
                        startTextBoxes[i] = startTextBoxes[line * Data.LineSize + (line * dist) + item];
                        endTextBoxes[i] = endTextBoxes[line * Data.LineSize + (line * dist) + item];

                        // Energy controls move with their volume row, keeping each meter's two
                        // readings on one screen line.
                        energyLabels[i] = energyLabels[line * Data.LineSize + (line * dist) + item];
                        energyStartTextBoxes[i] = energyStartTextBoxes[line * Data.LineSize + (line * dist) + item];
                        energyEndTextBoxes[i] = energyEndTextBoxes[line * Data.LineSize + (line * dist) + item];

                        // The inner loop also stops once i reaches the meter count, so the last
                        // line may be shorter than LineSize.
                        i++;
                    }
                // From here on, every loop over the controls stops at the configured meter count,
                // so the rows past it stay hidden and disabled.
                TextBoxesCount = Data.HeatMetersCount;
            }
        }

        private void TestStartEndForm_Load(object sender, EventArgs e)
        {
            // Localize runs first and writes label text only for the slots left after compaction.
            Localize();

            // Only energy units are offered, and they are listed in enum order up to the Lim
            // sentinel.
            for (Unit u = 0; u < Unit.Lim; u++)
            {
                // Units that are not energy units are left out of the list.
                if (Units.IsEnergy(u))
                    unitsComboBox.Items.Add(u.ToString());
            }
            // Setting Text preselects the unit stored in the configuration; the selection handler
            // then writes the matching unit back.
            unitsComboBox.Text = entryFormCfg.Units.ToString();

            // Only rows below the meter count are made visible; the other rows stay hidden as set
            // in the designer.
            for (int i = 0; i < TextBoxesCount; i++)
            {
                // Rows at or past WaterMetersCount stay hidden, and OK skips them through its
                // Visible check.
                if (i < WaterMetersCount)
                {
                    // The chained assignment makes the label and both boxes of a row visible
                    // together.
                    labels[i].Visible = startTextBoxes[i].Visible = endTextBoxes[i].Visible = true;
                    energyLabels[i].Visible = energyStartTextBoxes[i].Visible = energyEndTextBoxes[i].Visible = true;
                }
            }

            // Displaying existing states
            if (endStates)
            {
                // Covers every slot left after compaction; start strings are written only where
                // the passed arrays have an entry.
                for (int i = 0; i < TextBoxesCount; i++)
                {
                    if ((WMStartStateStr != null) && (i < WMStartStateStr.Length))
                        startTextBoxes[i].Text = WMStartStateStr[i];
                    if ((EnergyStartStateStr != null) && (i < EnergyStartStateStr.Length))
                        energyStartTextBoxes[i].Text = EnergyStartStateStr[i];

                    // A meter counts as enabled when there is no disabled array, when its index
                    // lies beyond that array, or when its flag is false.
                    if ((disabled == null) || (i >= disabled.Length) || !disabled[i])
                    {
                        // End boxes start disabled in the designer, so only rows that pass the
                        // check become editable.
                        endTextBoxes[i].Enabled = true;
                        energyEndTextBoxes[i].Enabled = true;

                        // Volume and energy boxes are added in pairs, row by row, so Enter moves
                        // volume, energy, then the next meter.
                        enabledTextBoxes.Add(endTextBoxes[i]);
                        enabledTextBoxes.Add(energyEndTextBoxes[i]);
                    }
                    else
                    {
                        // Disabling again keeps a disabled meter's end boxes read-only and out of
                        // the Enter order.
                        endTextBoxes[i].Enabled = false;
                        energyEndTextBoxes[i].Enabled = false;
                    }
                }
            }
            // Enabling entry of starting states
            else
            {
                // Start session: the start column is the editable one and the end column stays as
                // the designer left it.
                for (int i = 0; i < TextBoxesCount; i++)
                {
                    if ((disabled == null) || (i >= disabled.Length) || !disabled[i])
                    {
                        // reading starting states
                        startTextBoxes[i].Enabled = true;
                        // Energy start box of the same meter, made editable together with the
                        // volume box.
                        energyStartTextBoxes[i].Enabled = true;

                        // Same pairing as for end states, so the Enter order is the same in both
                        // sessions.
                        enabledTextBoxes.Add(startTextBoxes[i]);
                        enabledTextBoxes.Add(energyStartTextBoxes[i]);
                    }
                    else
                    {
                        // Disabled meters keep empty start boxes, and OK skips them, so their
                        // start values stay 0 and their texts null.
                        startTextBoxes[i].Enabled = false;
                        energyStartTextBoxes[i].Enabled = false;
                    }
                }
            }
        }

        private void Localize()
        {
            // Replaces the designer caption with the localized title.
            this.Text = Strings.Water_Meter_States;
            for (int i = 0; i < TextBoxesCount; i++)
            {
                // Volume labels carry the litre unit; energy labels get no unit because it is
                // chosen in the combo box.
                labels[i].Text = String.Format("{0} {1} [l]", Strings.Volume + " ", i + 1);
                energyLabels[i].Text = String.Format("{0} {1}", Strings.Energy + " ", i + 1);
			}
            // Only the first pair of column headings is set here; label35 and label37 over the
            // energy columns keep their designer text.
            startLabel.Text = Strings.Start;
            endLabel.Text = Strings.End;
            okButton.Text = Strings.OkBtnText;
		}

        private void unitsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Walks the same enum range as Load, from 0 up to Lim.
            for (Unit u = 0; u < Unit.Lim; u++)
            {
                // Matches the unit by the name shown in the combo box; a name with no match leaves
                // the configured unit as it was.
                if (u.ToString() == unitsComboBox.Text)
                {
                    // Writes into the shared config, so the caller's config keeps this unit after
                    // the form closes. Marks already shown are recomputed only when an end box's
                    // text changes again.
                    entryFormCfg.Units = u;
                    break;
                }
            }
        }

        private void okButton_Click(object sender, EventArgs eArgs)
        {
            // One try covers every row, so the first parse error stops OK; values already written
            // for earlier rows keep them.
            try
            {
                if (endStates)
                {
                    // The loop bound is the smaller of the meter count and the number of rows left
                    // after compaction, so it never indexes past either array.
                    for (int i = 0; i < Math.Min(WaterMetersCount, TextBoxesCount); i++)
                    {
                        // Hidden or disabled rows are skipped, so the end values of disabled
                        // meters stay at zero.
                        if (endTextBoxes[i].Visible && endTextBoxes[i].Enabled)
                        {
                            // Volume is stored as parsed, with no unit conversion.
                            WMEndState[i] = Utils.ParseUDouble(endTextBoxes[i].Text);
                            // Energy is stored after conversion from the selected unit; the raw
                            // text is not kept for end readings.
                            EnergyEndState[i] = Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(energyEndTextBoxes[i].Text));
						}
					}
                }
                else
                {
                    for (int i = 0; i < Math.Min(WaterMetersCount, TextBoxesCount); i++)
                    {
                        if (startTextBoxes[i].Visible && startTextBoxes[i].Enabled)
                        {
                            // The raw start text is kept next to the parsed value so that the
                            // end-states session can show exactly what was typed.
                            WMStartStateStr[i] = startTextBoxes[i].Text;
                            // Parsed after the text is saved, so a failing parse still leaves this
                            // row's raw text stored.
                            WMStartState[i] = Utils.ParseUDouble(startTextBoxes[i].Text);
                            EnergyStartStateStr[i] = energyStartTextBoxes[i].Text;
                            // Energy start values are stored after conversion from the selected
                            // unit.
                            EnergyStartState[i] = Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(energyStartTextBoxes[i].Text));
						}
					}
                }
            }
            catch (Exception e)
            {
                // Any parse failure keeps the dialog open with Completed still false; the operator
                // is not told on screen, only the log records it.
                log.ErrorFormat("Exception: {0}", e.Message);
                // Returning here skips both setting completed and Close, so the operator can
                // correct the text and press OK again.
                return;
            }
            // The dialog is marked completed only after every enabled row has parsed without
            // error.
            completed = true;
            // Close runs only after completed is set, so any closing handler already sees
            // Completed as true.
            Close();
        }

        /// <summary>
        /// Handles "Close" event comming from Database listener.
        /// Invokes the closing on the UI thread when required.
        /// </summary>
        public void StartForceCloseHandler()
        {
            // Adds a lambda to a shared event each time this is called; it is removed when the form
            // is disposed.
            EventHandler<EventArgs> forceCloseHandler =
                (sender, args) =>
                {
                    // The close request can arrive on a thread other than the UI thread, so it is
                    // sent over to the control's own thread before the form is touched.
                    if (InvokeRequired)
                    {
                        // Invoke blocks the raising thread until OnForceClose has run on the UI
                        // thread.
                        Invoke(new EventHandler<EventArgs>(OnForceClose), new object[] { sender, args });
                    }
                    else
                    {
                        OnForceClose(sender, args);
                    }
                };
            UiBridge.Bridge.CloseModelessFormHandler += forceCloseHandler;
            // Unsubscribing on Disposed drops the bridge's reference to this form's lambda, so a
            // later close request no longer reaches a disposed form.
            Disposed += (s, e) => UiBridge.Bridge.CloseModelessFormHandler -= forceCloseHandler;
        }

        /// <summary>
        /// Changes dialog result to "Cancel" and closes the Form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnForceClose(object sender, EventArgs args)
        {
            // A forced close ends with Cancel and leaves Completed false, so callers can tell it
            // apart from an OK.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // completed stays false because okButton_Click is bypassed, whatever has been typed.
            Close();
        }

        #region End states: percent errors

        /// <summary>
        /// Volume check for designer row 1. Like the other handlers it names its boxes directly;
        /// compaction moves whole designer rows, so the row's own start box and mark stay with it.
        /// </summary>
        private void endTextBox1_TextChanged(object sender, EventArgs e)
        {
            // Overwritten on every path: by the computation or by the catch.
            double percentDiff = 0;
            try
            {
                double endReading = Utils.ParseUDouble(endTextBox1.Text);
                double startReading = Utils.ParseUDouble(startTextBox1.Text);
                // Relative deviation of the measured volume from the reference, in percent.
                // Example: start 100, end 210, reference 100 gives 100*(110-100)/100 = 10 percent.
                percentDiff = 100 * ((endReading - startReading) - refVolume) / refVolume;
			}
            catch
            {
                // Text that cannot be parsed is treated as a 1000 percent deviation, so the mark
                // stays visible until both readings are valid numbers.
                percentDiff = 1000;
            }
            // The mark shows only outside the warning band; a value exactly on a limit does not
            // raise it.
            exclamation1.Visible = ((percentDiff < warningLimLo) || (warningLimHi < percentDiff));
        }

        /// <summary>
        /// Example: start 50, end 148.5, reference 100 gives -1.5 percent; with error limits of -2
        /// and +2 the bounds are -4 and +4, so no mark.
        /// </summary>
        private void endTextBox2_TextChanged(object sender, EventArgs e)
        {
            double percentDiff = 0;
            try
            {
                double endReading = Utils.ParseUDouble(endTextBox2.Text);
                double startReading = Utils.ParseUDouble(startTextBox2.Text);
                percentDiff = 100 * ((endReading - startReading) - refVolume) / refVolume;
			}
            catch
            {
                percentDiff = 1000;
            }
            exclamation2.Visible = ((percentDiff < warningLimLo) || (warningLimHi < percentDiff));
        }

        /// <summary>
        /// A zero reference does not throw, because double division gives infinity, or NaN when end
        /// minus start is also zero; NaN fails both comparisons, so the mark stays hidden.
        /// </summary>
        private void endTextBox3_TextChanged(object sender, EventArgs e)
        {
            double percentDiff = 0;
            try
            {
                double endReading = Utils.ParseUDouble(endTextBox3.Text);
                double startReading = Utils.ParseUDouble(startTextBox3.Text);
                percentDiff = 100 * ((endReading - startReading) - refVolume) / refVolume;
			}
            catch
            {
                percentDiff = 1000;
            }
            exclamation3.Visible = ((percentDiff < warningLimLo) || (warningLimHi < percentDiff));
        }

        /// <summary>
        /// Example: start 0, end 95, reference 100 gives -5 percent, below a bound of -4, so the
        /// mark shows.
        /// </summary>
        private void endTextBox4_TextChanged(object sender, EventArgs e)
        {
            double percentDiff = 0;
            try
            {
                double endReading = Utils.ParseUDouble(endTextBox4.Text);
                double startReading = Utils.ParseUDouble(startTextBox4.Text);
                percentDiff = 100 * ((endReading - startReading) - refVolume) / refVolume;
			}
            catch
            {
                percentDiff = 1000;
            }
            exclamation4.Visible = ((percentDiff < warningLimLo) || (warningLimHi < percentDiff));
        }

        /// <summary>
        /// An end reading below the start gives a negative flow: start 200, end 150, reference 100
        /// gives -150 percent and the mark shows.
        /// </summary>
        private void endTextBox5_TextChanged(object sender, EventArgs e)
        {
            double percentDiff = 0;
            try
            {
                double endReading = Utils.ParseUDouble(endTextBox5.Text);
                double startReading = Utils.ParseUDouble(startTextBox5.Text);
                percentDiff = 100 * ((endReading - startReading) - refVolume) / refVolume;
			}
            catch
            {
                percentDiff = 1000;
            }
            exclamation5.Visible = ((percentDiff < warningLimLo) || (warningLimHi < percentDiff));
        }

        /// <summary>
        /// Example on the bound: start 10, end 114, reference 100 gives exactly +4 percent, which
        /// with an upper bound of 4 leaves the mark hidden.
        /// </summary>
        private void endTextBox6_TextChanged(object sender, EventArgs e)
        {
            double percentDiff = 0;
            try
            {
                double endReading = Utils.ParseUDouble(endTextBox6.Text);
                double startReading = Utils.ParseUDouble(startTextBox6.Text);
                percentDiff = 100 * ((endReading - startReading) - refVolume) / refVolume;
			}
            catch
            {
                percentDiff = 1000;
            }
            exclamation6.Visible = ((percentDiff < warningLimLo) || (warningLimHi < percentDiff));
        }

        /// <summary>
        /// With 8 meters and line size 4, this designer row moves to slot 4, so here it checks
        /// meter 5's volume.
        /// </summary>
        private void endTextBox7_TextChanged(object sender, EventArgs e)
        {
            double percentDiff = 0;
            try
            {
                double endReading = Utils.ParseUDouble(endTextBox7.Text);
                double startReading = Utils.ParseUDouble(startTextBox7.Text);
                percentDiff = 100 * ((endReading - startReading) - refVolume) / refVolume;
			}
            catch
            {
                percentDiff = 1000;
            }
            exclamation7.Visible = ((percentDiff < warningLimLo) || (warningLimHi < percentDiff));
        }

        /// <summary>
        /// Only edits of the end box run this check; in an end session the start box is read-only
        /// and filled once in Load.
        /// </summary>
        private void endTextBox8_TextChanged(object sender, EventArgs e)
        {
            double percentDiff = 0;
            try
            {
                double endReading = Utils.ParseUDouble(endTextBox8.Text);
                double startReading = Utils.ParseUDouble(startTextBox8.Text);
                percentDiff = 100 * ((endReading - startReading) - refVolume) / refVolume;
			}
            catch
            {
                percentDiff = 1000;
            }
            exclamation8.Visible = ((percentDiff < warningLimLo) || (warningLimHi < percentDiff));
        }

        /// <summary>
        /// The start text comes from the box itself, not from WMStartStateStr, so it uses exactly
        /// what Load put into startTextBox9.
        /// </summary>
        private void endTextBox9_TextChanged(object sender, EventArgs e)
        {
            double percentDiff = 0;
            try
            {
                double endReading = Utils.ParseUDouble(endTextBox9.Text);
                double startReading = Utils.ParseUDouble(startTextBox9.Text);
                percentDiff = 100 * ((endReading - startReading) - refVolume) / refVolume;
			}
            catch
            {
                percentDiff = 1000;
            }
            exclamation9.Visible = ((percentDiff < warningLimLo) || (warningLimHi < percentDiff));
        }

        /// <summary>
        /// Example: start 1000, end 2003, reference 1000 gives +0.3 percent, well inside bounds of
        /// ±4.
        /// </summary>
        private void endTextBox10_TextChanged(object sender, EventArgs e)
        {
            double percentDiff = 0;
            try
            {
                double endReading = Utils.ParseUDouble(endTextBox10.Text);
                double startReading = Utils.ParseUDouble(startTextBox10.Text);
                percentDiff = 100 * ((endReading - startReading) - refVolume) / refVolume;
			}
            catch
            {
                percentDiff = 1000;
            }
            exclamation10.Visible = ((percentDiff < warningLimLo) || (warningLimHi < percentDiff));
        }

        /// <summary>
        /// Asymmetric limits give asymmetric bounds: error limits of -1 and +3 give -2 and +6, so
        /// -3 percent shows the mark and +5 does not.
        /// </summary>
        private void endTextBox11_TextChanged(object sender, EventArgs e)
        {
            double percentDiff = 0;
            try
            {
                double endReading = Utils.ParseUDouble(endTextBox11.Text);
                double startReading = Utils.ParseUDouble(startTextBox11.Text);
                percentDiff = 100 * ((endReading - startReading) - refVolume) / refVolume;
			}
            catch
            {
                percentDiff = 1000;
            }
            exclamation11.Visible = ((percentDiff < warningLimLo) || (warningLimHi < percentDiff));
        }

        /// <summary>
        /// Last of the twelve volume checks; the energy checks that follow use endTextBox13 to 24
        /// and the energy bounds instead.
        /// </summary>
        private void endTextBox12_TextChanged(object sender, EventArgs e)
        {
            double percentDiff = 0;
            try
            {
                double endReading = Utils.ParseUDouble(endTextBox12.Text);
                double startReading = Utils.ParseUDouble(startTextBox12.Text);
                percentDiff = 100 * ((endReading - startReading) - refVolume) / refVolume;
			}
            catch
            {
                percentDiff = 1000;
            }
            exclamation12.Visible = ((percentDiff < warningLimLo) || (warningLimHi < percentDiff));
        }

        /// <summary>
        /// Energy check for designer row 1, on the same screen line as the volume check of
        /// endTextBox1.
        /// </summary>
        private void endTextBox13_TextChanged(object sender, EventArgs e)
        {
            double percentDiff = 0;
            try
            {
                // Both energy readings go through the unit currently selected in the combo box
                // before being compared with the reference energy.
                double endEnergy = Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(endTextBox13.Text));
                double startEnergy = Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(startTextBox13.Text));
                // Energy counterpart of the volume check. Example: start 0, end 9.5, reference 10
                // gives -5 percent.
                percentDiff = 100 * ((endEnergy - startEnergy) - refEnergy) / refEnergy;
            }
            catch
            {
                // An unparsable energy value gives a 1000 percent deviation, so the warning mark
                // stays on.
                percentDiff = 1000;
            }
            exclamation13.Visible = ((percentDiff < energyWarningLimLo) || (energyWarningLimHi < percentDiff));
		}

        /// <summary>
        /// Example after conversion: start 3, end 13.3, reference 10 gives +3 percent.
        /// </summary>
        private void endTextBox14_TextChanged(object sender, EventArgs e)
        {
            double percentDiff = 0;
            try
            {
                double endEnergy = Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(endTextBox14.Text));
                double startEnergy = Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(startTextBox14.Text));
                percentDiff = 100 * ((endEnergy - startEnergy) - refEnergy) / refEnergy;
			}
            catch
            {
                percentDiff = 1000;
            }
            exclamation14.Visible = ((percentDiff < energyWarningLimLo) || (energyWarningLimHi < percentDiff));
        }

        /// <summary>
        /// If the combo unit changes after typing, this mark keeps the result computed with the old
        /// unit until the text changes again.
        /// </summary>
        private void endTextBox15_TextChanged(object sender, EventArgs e)
        {
            double percentDiff = 0;
            try
            {
                double endEnergy = Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(endTextBox15.Text));
                double startEnergy = Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(startTextBox15.Text));
                percentDiff = 100 * ((endEnergy - startEnergy) - refEnergy) / refEnergy;
			}
            catch
            {
                percentDiff = 1000;
            }
            exclamation15.Visible = ((percentDiff < energyWarningLimLo) || (energyWarningLimHi < percentDiff));
        }

        /// <summary>
        /// Example: energy limits of -3 and +5 give bounds of -6 and +10; start 0, end 11.2,
        /// reference 10 gives +12 percent and the mark shows.
        /// </summary>
        private void endTextBox16_TextChanged(object sender, EventArgs e)
        {
            double percentDiff = 0;
            try
            {
                double endEnergy = Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(endTextBox16.Text));
                double startEnergy = Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(startTextBox16.Text));
                percentDiff = 100 * ((endEnergy - startEnergy) - refEnergy) / refEnergy;
			}
            catch
            {
                percentDiff = 1000;
            }
            exclamation16.Visible = ((percentDiff < energyWarningLimLo) || (energyWarningLimHi < percentDiff));
        }

        /// <summary>
        /// An unparsable start energy also lands in the catch, since both parses share one try.
        /// </summary>
        private void endTextBox17_TextChanged(object sender, EventArgs e)
        {
            double percentDiff = 0;
            try
            {
                double endEnergy = Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(endTextBox17.Text));
                double startEnergy = Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(startTextBox17.Text));
                percentDiff = 100 * ((endEnergy - startEnergy) - refEnergy) / refEnergy;
			}
            catch
            {
                percentDiff = 1000;
            }
            exclamation17.Visible = ((percentDiff < energyWarningLimLo) || (energyWarningLimHi < percentDiff));
        }

        /// <summary>
        /// Uses energyWarningLimLo and energyWarningLimHi, which are independent of the volume
        /// bounds.
        /// </summary>
        private void endTextBox18_TextChanged(object sender, EventArgs e)
        {
            double percentDiff = 0;
            try
            {
                double endEnergy = Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(endTextBox18.Text));
                double startEnergy = Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(startTextBox18.Text));
                percentDiff = 100 * ((endEnergy - startEnergy) - refEnergy) / refEnergy;
			}
            catch
            {
                percentDiff = 1000;
            }
            exclamation18.Visible = ((percentDiff < energyWarningLimLo) || (energyWarningLimHi < percentDiff));
        }

        /// <summary>
        /// With 8 meters and line size 4, this row moves to slot 4 along with endTextBox7, so it
        /// checks meter 5's energy.
        /// </summary>
        private void endTextBox19_TextChanged(object sender, EventArgs e)
        {
            double percentDiff = 0;
            try
            {
                double endEnergy = Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(endTextBox19.Text));
                double startEnergy = Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(startTextBox19.Text));
                percentDiff = 100 * ((endEnergy - startEnergy) - refEnergy) / refEnergy;
			}
            catch
            {
                percentDiff = 1000;
            }
            exclamation19.Visible = ((percentDiff < energyWarningLimLo) || (energyWarningLimHi < percentDiff));
        }

        /// <summary>
        /// Example: start 5, end 14.8, reference 10 gives -2 percent, inside bounds of -6 and +10.
        /// </summary>
        private void endTextBox20_TextChanged(object sender, EventArgs e)
        {
            double percentDiff = 0;
            try
            {
                double endEnergy = Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(endTextBox20.Text));
                double startEnergy = Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(startTextBox20.Text));
                percentDiff = 100 * ((endEnergy - startEnergy) - refEnergy) / refEnergy;
			}
            catch
            {
                percentDiff = 1000;
            }
            exclamation20.Visible = ((percentDiff < energyWarningLimLo) || (energyWarningLimHi < percentDiff));
        }

        /// <summary>
        /// The start energy box is read-only in an end session, so only edits of endTextBox21
        /// refresh this mark.
        /// </summary>
        private void endTextBox21_TextChanged(object sender, EventArgs e)
        {
            double percentDiff = 0;
            try
            {
                double endEnergy = Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(endTextBox21.Text));
                double startEnergy = Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(startTextBox21.Text));
                percentDiff = 100 * ((endEnergy - startEnergy) - refEnergy) / refEnergy;
			}
            catch
            {
                percentDiff = 1000;
            }
            exclamation21.Visible = ((percentDiff < energyWarningLimLo) || (energyWarningLimHi < percentDiff));
        }

        /// <summary>
        /// Both readings go through ConvertFrom before subtraction, so the check compares converted
        /// values with refEnergy.
        /// </summary>
        private void endTextBox22_TextChanged(object sender, EventArgs e)
        {
            double percentDiff = 0;
            try
            {
                double endEnergy = Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(endTextBox22.Text));
                double startEnergy = Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(startTextBox22.Text));
                percentDiff = 100 * ((endEnergy - startEnergy) - refEnergy) / refEnergy;
			}
            catch
            {
                percentDiff = 1000;
            }
            exclamation22.Visible = ((percentDiff < energyWarningLimLo) || (energyWarningLimHi < percentDiff));
        }

        /// <summary>
        /// Example: start 20, end 20, reference 10 gives -100 percent, so a reading that has not
        /// moved shows the mark.
        /// </summary>
        private void endTextBox23_TextChanged(object sender, EventArgs e)
        {
            double percentDiff = 0;
            try
            {
                double endEnergy = Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(endTextBox23.Text));
                double startEnergy = Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(startTextBox23.Text));
                percentDiff = 100 * ((endEnergy - startEnergy) - refEnergy) / refEnergy;
			}
            catch
            {
                percentDiff = 1000;
            }
            exclamation23.Visible = ((percentDiff < energyWarningLimLo) || (energyWarningLimHi < percentDiff));
        }

        /// <summary>
        /// Last energy check, for designer row 12; its mark is exclamation24.
        /// </summary>
        private void endTextBox24_TextChanged(object sender, EventArgs e)
        {
            double percentDiff = 0;
            try
            {
                double endEnergy = Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(endTextBox24.Text));
                double startEnergy = Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(startTextBox24.Text));
                percentDiff = 100 * ((endEnergy - startEnergy) - refEnergy) / refEnergy;
            }
            catch
            {
                percentDiff = 1000;
            }
            exclamation24.Visible = ((percentDiff < energyWarningLimLo) || (energyWarningLimHi < percentDiff));
        }

        #endregion

        #region End states seesion: OK button (+ key)

        /// <summary>
        /// e.Handled is never set, so each key is still passed on to the text box after this method
        /// returns.
        /// </summary>
        private void ProcKeyPress(object sender, KeyPressEventArgs e, TextBox currentFocusOwner)
        {
            // The '+' key acts as the OK button, and in the end-states session it saves and closes
            // the form.
            if (e.KeyChar == '+')
                okButton_Click(sender, e);
            // '\r' is the character KeyPress reports for the Enter key.
            if (e.KeyChar == '\r') /* Jump to the next enabled text box */
            {
                // With fewer than two enabled boxes there is nowhere to move focus.
                if (enabledTextBoxes.Count < 2)
                    return;
                // A box that is not in the list is ignored. Example: with four enabled boxes,
                // Enter in the fourth gives (3+1)%4 = 0 and focus returns to the first.
                for (int i = 0; i < enabledTextBoxes.Count; i++)
                    if (enabledTextBoxes[i] == currentFocusOwner)
                    {
                        // Focus wraps from the last enabled box back to the first.
                        enabledTextBoxes[(i + 1) % enabledTextBoxes.Count].Focus();
                        return;
                    }
            }
        }

        /// <summary>
        /// Each key handler passes its own box so ProcKeyPress can find its position in the Enter
        /// order; the sender is only passed on to okButton_Click.
        /// </summary>
        private void startTextBox1_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox1);
        }

        private void startTextBox2_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox2);
        }

        /// <summary>
        /// Same forwarding as the other start boxes; in an end session these boxes are disabled and
        /// get no key presses.
        /// </summary>
        private void startTextBox3_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox3);
        }

        private void startTextBox4_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox4);
        }

        private void startTextBox5_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox5);
        }

        private void startTextBox6_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox6);
        }

        private void startTextBox7_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox7);
        }

        private void startTextBox8_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox8);
        }

        /// <summary>
        /// startTextBox9 is the volume start box of designer row 9.
        /// </summary>
        private void startTextBox9_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox9);
        }

        private void startTextBox10_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox10);
        }

        private void startTextBox11_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox11);
        }

        private void startTextBox12_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox12);
        }

        /// <summary>
        /// startTextBox13 to 24 are the energy start boxes, so Enter from here moves to the next
        /// meter's volume box in Load's pairing.
        /// </summary>
        private void startTextBox13_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox13);
        }

        private void startTextBox14_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox14);
        }

        private void startTextBox15_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox15);
        }

        private void startTextBox16_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox16);
        }

        private void startTextBox17_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox17);
        }

        private void startTextBox18_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox18);
        }

        /// <summary>
        /// Energy start box of designer row 7.
        /// </summary>
        private void startTextBox19_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox19);
        }

        private void startTextBox20_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox20);
        }

        private void startTextBox21_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox21);
        }

        private void startTextBox22_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox22);
        }

        private void startTextBox23_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox23);
        }

        /// <summary>
        /// Last start-box handler; Enter from the last enabled box wraps to the first.
        /// </summary>
        private void startTextBox24_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox24);
        }

        /// <summary>
        /// End-box handlers forward '+' and Enter the same way; in a start session these boxes stay
        /// disabled.
        /// </summary>
        private void endTextBox1_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox1);
        }

        private void endTextBox2_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox2);
        }

        private void endTextBox3_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox3);
        }

        private void endTextBox4_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox4);
        }

        private void endTextBox5_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox5);
        }

        private void endTextBox6_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox6);
        }

        private void endTextBox7_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox7);
        }

        private void endTextBox8_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox8);
        }

        /// <summary>
        /// Besides this handler, endTextBox9 also has a TextChanged handler that updates
        /// exclamation9.
        /// </summary>
        private void endTextBox9_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox9);
        }

        private void endTextBox10_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox10);
        }

        private void endTextBox11_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox11);
        }

        private void endTextBox12_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox12);
        }

        /// <summary>
        /// Energy end box of designer row 1; Enter here moves to endTextBox2 when that row is
        /// enabled.
        /// </summary>
        private void endTextBox13_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox13);
        }

        private void endTextBox14_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox14);
        }

        private void endTextBox15_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox15);
        }

        private void endTextBox16_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox16);
        }

        private void endTextBox17_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox17);
        }

        private void endTextBox18_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox18);
        }

        /// <summary>
        /// Energy end box of designer row 7.
        /// </summary>
        private void endTextBox19_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox19);
        }

        private void endTextBox20_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox20);
        }

        private void endTextBox21_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox21);
        }

        private void endTextBox22_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox22);
        }

        private void endTextBox23_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox23);
        }

        private void endTextBox24_KeyPress(object sndr, KeyPressEventArgs e)
        {
            // Every start and end box in the designer is wired to one of these key handlers.
            ProcKeyPress(sndr, e, this.endTextBox24);
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so only the base disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.exclamation1 = new System.Windows.Forms.Label();
            this.startTextBox1 = new System.Windows.Forms.TextBox();
            this.endTextBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.exclamation3 = new System.Windows.Forms.Label();
            this.startTextBox3 = new System.Windows.Forms.TextBox();
            this.endTextBox3 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.exclamation4 = new System.Windows.Forms.Label();
            this.startTextBox4 = new System.Windows.Forms.TextBox();
            this.endTextBox4 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.exclamation5 = new System.Windows.Forms.Label();
            this.startTextBox5 = new System.Windows.Forms.TextBox();
            this.endTextBox5 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.exclamation6 = new System.Windows.Forms.Label();
            this.startTextBox6 = new System.Windows.Forms.TextBox();
            this.endTextBox6 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.startLabel = new System.Windows.Forms.Label();
            this.endLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.endTextBox2 = new System.Windows.Forms.TextBox();
            this.startTextBox2 = new System.Windows.Forms.TextBox();
            this.exclamation2 = new System.Windows.Forms.Label();
            this.exclamation7 = new System.Windows.Forms.Label();
            this.startTextBox7 = new System.Windows.Forms.TextBox();
            this.endTextBox7 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.exclamation8 = new System.Windows.Forms.Label();
            this.startTextBox8 = new System.Windows.Forms.TextBox();
            this.endTextBox8 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.exclamation9 = new System.Windows.Forms.Label();
            this.startTextBox9 = new System.Windows.Forms.TextBox();
            this.endTextBox9 = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.exclamation10 = new System.Windows.Forms.Label();
            this.startTextBox10 = new System.Windows.Forms.TextBox();
            this.endTextBox10 = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.exclamation11 = new System.Windows.Forms.Label();
            this.startTextBox11 = new System.Windows.Forms.TextBox();
            this.endTextBox11 = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.exclamation12 = new System.Windows.Forms.Label();
            this.startTextBox12 = new System.Windows.Forms.TextBox();
            this.endTextBox12 = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.exclamation24 = new System.Windows.Forms.Label();
            this.startTextBox24 = new System.Windows.Forms.TextBox();
            this.endTextBox24 = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.exclamation23 = new System.Windows.Forms.Label();
            this.startTextBox23 = new System.Windows.Forms.TextBox();
            this.endTextBox23 = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.exclamation22 = new System.Windows.Forms.Label();
            this.startTextBox22 = new System.Windows.Forms.TextBox();
            this.endTextBox22 = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.exclamation21 = new System.Windows.Forms.Label();
            this.startTextBox21 = new System.Windows.Forms.TextBox();
            this.endTextBox21 = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.exclamation20 = new System.Windows.Forms.Label();
            this.startTextBox20 = new System.Windows.Forms.TextBox();
            this.endTextBox20 = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.exclamation19 = new System.Windows.Forms.Label();
            this.startTextBox19 = new System.Windows.Forms.TextBox();
            this.endTextBox19 = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.exclamation18 = new System.Windows.Forms.Label();
            this.exclamation17 = new System.Windows.Forms.Label();
            this.startTextBox18 = new System.Windows.Forms.TextBox();
            this.exclamation16 = new System.Windows.Forms.Label();
            this.endTextBox18 = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.startTextBox17 = new System.Windows.Forms.TextBox();
            this.exclamation15 = new System.Windows.Forms.Label();
            this.endTextBox17 = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.startTextBox16 = new System.Windows.Forms.TextBox();
            this.exclamation14 = new System.Windows.Forms.Label();
            this.endTextBox16 = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.startTextBox15 = new System.Windows.Forms.TextBox();
            this.exclamation13 = new System.Windows.Forms.Label();
            this.endTextBox15 = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.startTextBox14 = new System.Windows.Forms.TextBox();
            this.label35 = new System.Windows.Forms.Label();
            this.endTextBox14 = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.startTextBox13 = new System.Windows.Forms.TextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.endTextBox13 = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.unitsComboBox = new System.Windows.Forms.ComboBox();
            this.unitsLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // exclamation1
            // 
            this.exclamation1.AutoSize = true;
            this.exclamation1.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation1.ForeColor = System.Drawing.Color.Red;
            this.exclamation1.Location = new System.Drawing.Point(532, 56);
            this.exclamation1.Name = "exclamation1";
            this.exclamation1.Size = new System.Drawing.Size(30, 38);
            this.exclamation1.TabIndex = 5;
            this.exclamation1.Text = "!";
            this.exclamation1.Visible = false;
            // 
            // startTextBox1
            // 
            this.startTextBox1.Enabled = false;
            this.startTextBox1.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox1.Location = new System.Drawing.Point(185, 60);
            this.startTextBox1.Name = "startTextBox1";
            this.startTextBox1.Size = new System.Drawing.Size(163, 31);
            this.startTextBox1.TabIndex = 3;
            this.startTextBox1.Visible = false;
            this.startTextBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox1_KeyPress);
            // 
            // endTextBox1
            // 
            this.endTextBox1.Enabled = false;
            this.endTextBox1.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox1.Location = new System.Drawing.Point(367, 60);
            this.endTextBox1.Name = "endTextBox1";
            this.endTextBox1.Size = new System.Drawing.Size(163, 31);
            this.endTextBox1.TabIndex = 4;
            this.endTextBox1.Visible = false;
            this.endTextBox1.TextChanged += new System.EventHandler(this.endTextBox1_TextChanged);
            this.endTextBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox1_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new System.Drawing.Point(23, 63);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(132, 23);
            this.label1.TabIndex = 2;
            this.label1.Text = "Volume 1 [l]";
            this.label1.Visible = false;
            // 
            // okButton
            // 
            this.okButton.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.okButton.ForeColor = System.Drawing.Color.Black;
            this.okButton.Location = new System.Drawing.Point(1159, 60);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(98, 63);
            this.okButton.TabIndex = 100;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // exclamation3
            // 
            this.exclamation3.AutoSize = true;
            this.exclamation3.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation3.ForeColor = System.Drawing.Color.Red;
            this.exclamation3.Location = new System.Drawing.Point(532, 144);
            this.exclamation3.Name = "exclamation3";
            this.exclamation3.Size = new System.Drawing.Size(30, 38);
            this.exclamation3.TabIndex = 13;
            this.exclamation3.Text = "!";
            this.exclamation3.Visible = false;
            // 
            // startTextBox3
            // 
            this.startTextBox3.Enabled = false;
            this.startTextBox3.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox3.Location = new System.Drawing.Point(185, 148);
            this.startTextBox3.Name = "startTextBox3";
            this.startTextBox3.Size = new System.Drawing.Size(163, 31);
            this.startTextBox3.TabIndex = 11;
            this.startTextBox3.Visible = false;
            this.startTextBox3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox3_KeyPress);
            // 
            // endTextBox3
            // 
            this.endTextBox3.Enabled = false;
            this.endTextBox3.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox3.Location = new System.Drawing.Point(367, 148);
            this.endTextBox3.Name = "endTextBox3";
            this.endTextBox3.Size = new System.Drawing.Size(163, 31);
            this.endTextBox3.TabIndex = 12;
            this.endTextBox3.Visible = false;
            this.endTextBox3.TextChanged += new System.EventHandler(this.endTextBox3_TextChanged);
            this.endTextBox3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox3_KeyPress);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label3.Location = new System.Drawing.Point(23, 151);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(132, 23);
            this.label3.TabIndex = 10;
            this.label3.Text = "Volume 3 [l]";
            this.label3.Visible = false;
            // 
            // exclamation4
            // 
            this.exclamation4.AutoSize = true;
            this.exclamation4.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation4.ForeColor = System.Drawing.Color.Red;
            this.exclamation4.Location = new System.Drawing.Point(532, 188);
            this.exclamation4.Name = "exclamation4";
            this.exclamation4.Size = new System.Drawing.Size(30, 38);
            this.exclamation4.TabIndex = 17;
            this.exclamation4.Text = "!";
            this.exclamation4.Visible = false;
            // 
            // startTextBox4
            // 
            this.startTextBox4.Enabled = false;
            this.startTextBox4.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox4.Location = new System.Drawing.Point(185, 192);
            this.startTextBox4.Name = "startTextBox4";
            this.startTextBox4.Size = new System.Drawing.Size(163, 31);
            this.startTextBox4.TabIndex = 15;
            this.startTextBox4.Visible = false;
            this.startTextBox4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox4_KeyPress);
            // 
            // endTextBox4
            // 
            this.endTextBox4.Enabled = false;
            this.endTextBox4.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox4.Location = new System.Drawing.Point(367, 192);
            this.endTextBox4.Name = "endTextBox4";
            this.endTextBox4.Size = new System.Drawing.Size(163, 31);
            this.endTextBox4.TabIndex = 16;
            this.endTextBox4.Visible = false;
            this.endTextBox4.TextChanged += new System.EventHandler(this.endTextBox4_TextChanged);
            this.endTextBox4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox4_KeyPress);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label4.Location = new System.Drawing.Point(23, 195);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(132, 23);
            this.label4.TabIndex = 14;
            this.label4.Text = "Volume 4 [l]";
            this.label4.Visible = false;
            // 
            // exclamation5
            // 
            this.exclamation5.AutoSize = true;
            this.exclamation5.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation5.ForeColor = System.Drawing.Color.Red;
            this.exclamation5.Location = new System.Drawing.Point(532, 232);
            this.exclamation5.Name = "exclamation5";
            this.exclamation5.Size = new System.Drawing.Size(30, 38);
            this.exclamation5.TabIndex = 21;
            this.exclamation5.Text = "!";
            this.exclamation5.Visible = false;
            // 
            // startTextBox5
            // 
            this.startTextBox5.Enabled = false;
            this.startTextBox5.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox5.Location = new System.Drawing.Point(185, 236);
            this.startTextBox5.Name = "startTextBox5";
            this.startTextBox5.Size = new System.Drawing.Size(163, 31);
            this.startTextBox5.TabIndex = 19;
            this.startTextBox5.Visible = false;
            this.startTextBox5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox5_KeyPress);
            // 
            // endTextBox5
            // 
            this.endTextBox5.Enabled = false;
            this.endTextBox5.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox5.Location = new System.Drawing.Point(367, 236);
            this.endTextBox5.Name = "endTextBox5";
            this.endTextBox5.Size = new System.Drawing.Size(163, 31);
            this.endTextBox5.TabIndex = 20;
            this.endTextBox5.Visible = false;
            this.endTextBox5.TextChanged += new System.EventHandler(this.endTextBox5_TextChanged);
            this.endTextBox5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox5_KeyPress);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label5.Location = new System.Drawing.Point(23, 239);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(132, 23);
            this.label5.TabIndex = 18;
            this.label5.Text = "Volume 5 [l]";
            this.label5.Visible = false;
            // 
            // exclamation6
            // 
            this.exclamation6.AutoSize = true;
            this.exclamation6.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation6.ForeColor = System.Drawing.Color.Red;
            this.exclamation6.Location = new System.Drawing.Point(532, 276);
            this.exclamation6.Name = "exclamation6";
            this.exclamation6.Size = new System.Drawing.Size(30, 38);
            this.exclamation6.TabIndex = 25;
            this.exclamation6.Text = "!";
            this.exclamation6.Visible = false;
            // 
            // startTextBox6
            // 
            this.startTextBox6.Enabled = false;
            this.startTextBox6.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox6.Location = new System.Drawing.Point(185, 280);
            this.startTextBox6.Name = "startTextBox6";
            this.startTextBox6.Size = new System.Drawing.Size(163, 31);
            this.startTextBox6.TabIndex = 23;
            this.startTextBox6.Visible = false;
            this.startTextBox6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox6_KeyPress);
            // 
            // endTextBox6
            // 
            this.endTextBox6.Enabled = false;
            this.endTextBox6.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox6.Location = new System.Drawing.Point(367, 280);
            this.endTextBox6.Name = "endTextBox6";
            this.endTextBox6.Size = new System.Drawing.Size(163, 31);
            this.endTextBox6.TabIndex = 24;
            this.endTextBox6.Visible = false;
            this.endTextBox6.TextChanged += new System.EventHandler(this.endTextBox6_TextChanged);
            this.endTextBox6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox6_KeyPress);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label6.Location = new System.Drawing.Point(23, 283);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(132, 23);
            this.label6.TabIndex = 22;
            this.label6.Text = "Volume 6 [l]";
            this.label6.Visible = false;
            // 
            // startLabel
            // 
            this.startLabel.AutoSize = true;
            this.startLabel.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startLabel.Location = new System.Drawing.Point(237, 21);
            this.startLabel.Name = "startLabel";
            this.startLabel.Size = new System.Drawing.Size(56, 23);
            this.startLabel.TabIndex = 0;
            this.startLabel.Text = "Start";
            // 
            // endLabel
            // 
            this.endLabel.AutoSize = true;
            this.endLabel.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endLabel.Location = new System.Drawing.Point(423, 21);
            this.endLabel.Name = "endLabel";
            this.endLabel.Size = new System.Drawing.Size(46, 23);
            this.endLabel.TabIndex = 1;
            this.endLabel.Text = "End";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label2.Location = new System.Drawing.Point(23, 107);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(132, 23);
            this.label2.TabIndex = 6;
            this.label2.Text = "Volume 2 [l]";
            this.label2.Visible = false;
            // 
            // endTextBox2
            // 
            this.endTextBox2.Enabled = false;
            this.endTextBox2.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox2.Location = new System.Drawing.Point(367, 104);
            this.endTextBox2.Name = "endTextBox2";
            this.endTextBox2.Size = new System.Drawing.Size(163, 31);
            this.endTextBox2.TabIndex = 8;
            this.endTextBox2.Visible = false;
            this.endTextBox2.TextChanged += new System.EventHandler(this.endTextBox2_TextChanged);
            this.endTextBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox2_KeyPress);
            // 
            // startTextBox2
            // 
            this.startTextBox2.Enabled = false;
            this.startTextBox2.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox2.Location = new System.Drawing.Point(185, 104);
            this.startTextBox2.Name = "startTextBox2";
            this.startTextBox2.Size = new System.Drawing.Size(163, 31);
            this.startTextBox2.TabIndex = 7;
            this.startTextBox2.Visible = false;
            this.startTextBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox2_KeyPress);
            // 
            // exclamation2
            // 
            this.exclamation2.AutoSize = true;
            this.exclamation2.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation2.ForeColor = System.Drawing.Color.Red;
            this.exclamation2.Location = new System.Drawing.Point(532, 100);
            this.exclamation2.Name = "exclamation2";
            this.exclamation2.Size = new System.Drawing.Size(30, 38);
            this.exclamation2.TabIndex = 9;
            this.exclamation2.Text = "!";
            this.exclamation2.Visible = false;
            // 
            // exclamation7
            // 
            this.exclamation7.AutoSize = true;
            this.exclamation7.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation7.ForeColor = System.Drawing.Color.Red;
            this.exclamation7.Location = new System.Drawing.Point(532, 320);
            this.exclamation7.Name = "exclamation7";
            this.exclamation7.Size = new System.Drawing.Size(30, 38);
            this.exclamation7.TabIndex = 29;
            this.exclamation7.Text = "!";
            this.exclamation7.Visible = false;
            // 
            // startTextBox7
            // 
            this.startTextBox7.Enabled = false;
            this.startTextBox7.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox7.Location = new System.Drawing.Point(185, 324);
            this.startTextBox7.Name = "startTextBox7";
            this.startTextBox7.Size = new System.Drawing.Size(163, 31);
            this.startTextBox7.TabIndex = 27;
            this.startTextBox7.Visible = false;
            this.startTextBox7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox7_KeyPress);
            // 
            // endTextBox7
            // 
            this.endTextBox7.Enabled = false;
            this.endTextBox7.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox7.Location = new System.Drawing.Point(367, 324);
            this.endTextBox7.Name = "endTextBox7";
            this.endTextBox7.Size = new System.Drawing.Size(163, 31);
            this.endTextBox7.TabIndex = 28;
            this.endTextBox7.Visible = false;
            this.endTextBox7.TextChanged += new System.EventHandler(this.endTextBox7_TextChanged);
            this.endTextBox7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox7_KeyPress);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label7.Location = new System.Drawing.Point(23, 327);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(132, 23);
            this.label7.TabIndex = 26;
            this.label7.Text = "Volume 7 [l]";
            this.label7.Visible = false;
            // 
            // exclamation8
            // 
            this.exclamation8.AutoSize = true;
            this.exclamation8.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation8.ForeColor = System.Drawing.Color.Red;
            this.exclamation8.Location = new System.Drawing.Point(532, 364);
            this.exclamation8.Name = "exclamation8";
            this.exclamation8.Size = new System.Drawing.Size(30, 38);
            this.exclamation8.TabIndex = 33;
            this.exclamation8.Text = "!";
            this.exclamation8.Visible = false;
            // 
            // startTextBox8
            // 
            this.startTextBox8.Enabled = false;
            this.startTextBox8.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox8.Location = new System.Drawing.Point(185, 368);
            this.startTextBox8.Name = "startTextBox8";
            this.startTextBox8.Size = new System.Drawing.Size(163, 31);
            this.startTextBox8.TabIndex = 31;
            this.startTextBox8.Visible = false;
            this.startTextBox8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox8_KeyPress);
            // 
            // endTextBox8
            // 
            this.endTextBox8.Enabled = false;
            this.endTextBox8.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox8.Location = new System.Drawing.Point(367, 368);
            this.endTextBox8.Name = "endTextBox8";
            this.endTextBox8.Size = new System.Drawing.Size(163, 31);
            this.endTextBox8.TabIndex = 32;
            this.endTextBox8.Visible = false;
            this.endTextBox8.TextChanged += new System.EventHandler(this.endTextBox8_TextChanged);
            this.endTextBox8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox8_KeyPress);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label8.Location = new System.Drawing.Point(23, 371);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(132, 23);
            this.label8.TabIndex = 30;
            this.label8.Text = "Volume 8 [l]";
            this.label8.Visible = false;
            // 
            // exclamation9
            // 
            this.exclamation9.AutoSize = true;
            this.exclamation9.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation9.ForeColor = System.Drawing.Color.Red;
            this.exclamation9.Location = new System.Drawing.Point(532, 408);
            this.exclamation9.Name = "exclamation9";
            this.exclamation9.Size = new System.Drawing.Size(30, 38);
            this.exclamation9.TabIndex = 37;
            this.exclamation9.Text = "!";
            this.exclamation9.Visible = false;
            // 
            // startTextBox9
            // 
            this.startTextBox9.Enabled = false;
            this.startTextBox9.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox9.Location = new System.Drawing.Point(185, 412);
            this.startTextBox9.Name = "startTextBox9";
            this.startTextBox9.Size = new System.Drawing.Size(163, 31);
            this.startTextBox9.TabIndex = 35;
            this.startTextBox9.Visible = false;
            this.startTextBox9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox9_KeyPress);
            // 
            // endTextBox9
            // 
            this.endTextBox9.Enabled = false;
            this.endTextBox9.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox9.Location = new System.Drawing.Point(367, 412);
            this.endTextBox9.Name = "endTextBox9";
            this.endTextBox9.Size = new System.Drawing.Size(163, 31);
            this.endTextBox9.TabIndex = 36;
            this.endTextBox9.Visible = false;
            this.endTextBox9.TextChanged += new System.EventHandler(this.endTextBox9_TextChanged);
            this.endTextBox9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox9_KeyPress);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label9.Location = new System.Drawing.Point(23, 415);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(132, 23);
            this.label9.TabIndex = 34;
            this.label9.Text = "Volume 9 [l]";
            this.label9.Visible = false;
            // 
            // exclamation10
            // 
            this.exclamation10.AutoSize = true;
            this.exclamation10.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation10.ForeColor = System.Drawing.Color.Red;
            this.exclamation10.Location = new System.Drawing.Point(532, 452);
            this.exclamation10.Name = "exclamation10";
            this.exclamation10.Size = new System.Drawing.Size(30, 38);
            this.exclamation10.TabIndex = 41;
            this.exclamation10.Text = "!";
            this.exclamation10.Visible = false;
            // 
            // startTextBox10
            // 
            this.startTextBox10.Enabled = false;
            this.startTextBox10.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox10.Location = new System.Drawing.Point(185, 456);
            this.startTextBox10.Name = "startTextBox10";
            this.startTextBox10.Size = new System.Drawing.Size(163, 31);
            this.startTextBox10.TabIndex = 39;
            this.startTextBox10.Visible = false;
            this.startTextBox10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox10_KeyPress);
            // 
            // endTextBox10
            // 
            this.endTextBox10.Enabled = false;
            this.endTextBox10.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox10.Location = new System.Drawing.Point(367, 456);
            this.endTextBox10.Name = "endTextBox10";
            this.endTextBox10.Size = new System.Drawing.Size(163, 31);
            this.endTextBox10.TabIndex = 40;
            this.endTextBox10.Visible = false;
            this.endTextBox10.TextChanged += new System.EventHandler(this.endTextBox10_TextChanged);
            this.endTextBox10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox10_KeyPress);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label10.Location = new System.Drawing.Point(23, 459);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(144, 23);
            this.label10.TabIndex = 38;
            this.label10.Text = "Volume 10 [l]";
            this.label10.Visible = false;
            // 
            // exclamation11
            // 
            this.exclamation11.AutoSize = true;
            this.exclamation11.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation11.ForeColor = System.Drawing.Color.Red;
            this.exclamation11.Location = new System.Drawing.Point(532, 496);
            this.exclamation11.Name = "exclamation11";
            this.exclamation11.Size = new System.Drawing.Size(30, 38);
            this.exclamation11.TabIndex = 45;
            this.exclamation11.Text = "!";
            this.exclamation11.Visible = false;
            // 
            // startTextBox11
            // 
            this.startTextBox11.Enabled = false;
            this.startTextBox11.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox11.Location = new System.Drawing.Point(185, 500);
            this.startTextBox11.Name = "startTextBox11";
            this.startTextBox11.Size = new System.Drawing.Size(163, 31);
            this.startTextBox11.TabIndex = 43;
            this.startTextBox11.Visible = false;
            this.startTextBox11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox11_KeyPress);
            // 
            // endTextBox11
            // 
            this.endTextBox11.Enabled = false;
            this.endTextBox11.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox11.Location = new System.Drawing.Point(367, 500);
            this.endTextBox11.Name = "endTextBox11";
            this.endTextBox11.Size = new System.Drawing.Size(163, 31);
            this.endTextBox11.TabIndex = 44;
            this.endTextBox11.Visible = false;
            this.endTextBox11.TextChanged += new System.EventHandler(this.endTextBox11_TextChanged);
            this.endTextBox11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox11_KeyPress);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label11.Location = new System.Drawing.Point(23, 503);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(144, 23);
            this.label11.TabIndex = 42;
            this.label11.Text = "Volume 11 [l]";
            this.label11.Visible = false;
            // 
            // exclamation12
            // 
            this.exclamation12.AutoSize = true;
            this.exclamation12.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation12.ForeColor = System.Drawing.Color.Red;
            this.exclamation12.Location = new System.Drawing.Point(532, 540);
            this.exclamation12.Name = "exclamation12";
            this.exclamation12.Size = new System.Drawing.Size(30, 38);
            this.exclamation12.TabIndex = 49;
            this.exclamation12.Text = "!";
            this.exclamation12.Visible = false;
            // 
            // startTextBox12
            // 
            this.startTextBox12.Enabled = false;
            this.startTextBox12.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox12.Location = new System.Drawing.Point(185, 544);
            this.startTextBox12.Name = "startTextBox12";
            this.startTextBox12.Size = new System.Drawing.Size(163, 31);
            this.startTextBox12.TabIndex = 47;
            this.startTextBox12.Visible = false;
            this.startTextBox12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox12_KeyPress);
            // 
            // endTextBox12
            // 
            this.endTextBox12.Enabled = false;
            this.endTextBox12.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox12.Location = new System.Drawing.Point(367, 544);
            this.endTextBox12.Name = "endTextBox12";
            this.endTextBox12.Size = new System.Drawing.Size(163, 31);
            this.endTextBox12.TabIndex = 48;
            this.endTextBox12.Visible = false;
            this.endTextBox12.TextChanged += new System.EventHandler(this.endTextBox12_TextChanged);
            this.endTextBox12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox12_KeyPress);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label12.Location = new System.Drawing.Point(23, 547);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(144, 23);
            this.label12.TabIndex = 46;
            this.label12.Text = "Volume 12 [l]";
            this.label12.Visible = false;
            // 
            // exclamation24
            // 
            this.exclamation24.AutoSize = true;
            this.exclamation24.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation24.ForeColor = System.Drawing.Color.Red;
            this.exclamation24.Location = new System.Drawing.Point(1101, 540);
            this.exclamation24.Name = "exclamation24";
            this.exclamation24.Size = new System.Drawing.Size(30, 38);
            this.exclamation24.TabIndex = 99;
            this.exclamation24.Text = "!";
            this.exclamation24.Visible = false;
            // 
            // startTextBox24
            // 
            this.startTextBox24.Enabled = false;
            this.startTextBox24.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox24.Location = new System.Drawing.Point(754, 544);
            this.startTextBox24.Name = "startTextBox24";
            this.startTextBox24.Size = new System.Drawing.Size(163, 31);
            this.startTextBox24.TabIndex = 97;
            this.startTextBox24.Visible = false;
            this.startTextBox24.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox24_KeyPress);
            // 
            // endTextBox24
            // 
            this.endTextBox24.Enabled = false;
            this.endTextBox24.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox24.Location = new System.Drawing.Point(936, 544);
            this.endTextBox24.Name = "endTextBox24";
            this.endTextBox24.Size = new System.Drawing.Size(163, 31);
            this.endTextBox24.TabIndex = 98;
            this.endTextBox24.Visible = false;
            this.endTextBox24.TextChanged += new System.EventHandler(this.endTextBox24_TextChanged);
            this.endTextBox24.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox24_KeyPress);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label24.Location = new System.Drawing.Point(592, 547);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(107, 23);
            this.label24.TabIndex = 96;
            this.label24.Text = "Energy 12";
            this.label24.Visible = false;
            // 
            // exclamation23
            // 
            this.exclamation23.AutoSize = true;
            this.exclamation23.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation23.ForeColor = System.Drawing.Color.Red;
            this.exclamation23.Location = new System.Drawing.Point(1101, 496);
            this.exclamation23.Name = "exclamation23";
            this.exclamation23.Size = new System.Drawing.Size(30, 38);
            this.exclamation23.TabIndex = 95;
            this.exclamation23.Text = "!";
            this.exclamation23.Visible = false;
            // 
            // startTextBox23
            // 
            this.startTextBox23.Enabled = false;
            this.startTextBox23.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox23.Location = new System.Drawing.Point(754, 500);
            this.startTextBox23.Name = "startTextBox23";
            this.startTextBox23.Size = new System.Drawing.Size(163, 31);
            this.startTextBox23.TabIndex = 93;
            this.startTextBox23.Visible = false;
            this.startTextBox23.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox23_KeyPress);
            // 
            // endTextBox23
            // 
            this.endTextBox23.Enabled = false;
            this.endTextBox23.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox23.Location = new System.Drawing.Point(936, 500);
            this.endTextBox23.Name = "endTextBox23";
            this.endTextBox23.Size = new System.Drawing.Size(163, 31);
            this.endTextBox23.TabIndex = 94;
            this.endTextBox23.Visible = false;
            this.endTextBox23.TextChanged += new System.EventHandler(this.endTextBox23_TextChanged);
            this.endTextBox23.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox23_KeyPress);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label23.Location = new System.Drawing.Point(592, 503);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(107, 23);
            this.label23.TabIndex = 92;
            this.label23.Text = "Energy 11";
            this.label23.Visible = false;
            // 
            // exclamation22
            // 
            this.exclamation22.AutoSize = true;
            this.exclamation22.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation22.ForeColor = System.Drawing.Color.Red;
            this.exclamation22.Location = new System.Drawing.Point(1101, 452);
            this.exclamation22.Name = "exclamation22";
            this.exclamation22.Size = new System.Drawing.Size(30, 38);
            this.exclamation22.TabIndex = 91;
            this.exclamation22.Text = "!";
            this.exclamation22.Visible = false;
            // 
            // startTextBox22
            // 
            this.startTextBox22.Enabled = false;
            this.startTextBox22.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox22.Location = new System.Drawing.Point(754, 456);
            this.startTextBox22.Name = "startTextBox22";
            this.startTextBox22.Size = new System.Drawing.Size(163, 31);
            this.startTextBox22.TabIndex = 89;
            this.startTextBox22.Visible = false;
            this.startTextBox22.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox22_KeyPress);
            // 
            // endTextBox22
            // 
            this.endTextBox22.Enabled = false;
            this.endTextBox22.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox22.Location = new System.Drawing.Point(936, 456);
            this.endTextBox22.Name = "endTextBox22";
            this.endTextBox22.Size = new System.Drawing.Size(163, 31);
            this.endTextBox22.TabIndex = 90;
            this.endTextBox22.Visible = false;
            this.endTextBox22.TextChanged += new System.EventHandler(this.endTextBox22_TextChanged);
            this.endTextBox22.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox22_KeyPress);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label22.Location = new System.Drawing.Point(592, 459);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(107, 23);
            this.label22.TabIndex = 88;
            this.label22.Text = "Energy 10";
            this.label22.Visible = false;
            // 
            // exclamation21
            // 
            this.exclamation21.AutoSize = true;
            this.exclamation21.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation21.ForeColor = System.Drawing.Color.Red;
            this.exclamation21.Location = new System.Drawing.Point(1101, 408);
            this.exclamation21.Name = "exclamation21";
            this.exclamation21.Size = new System.Drawing.Size(30, 38);
            this.exclamation21.TabIndex = 87;
            this.exclamation21.Text = "!";
            this.exclamation21.Visible = false;
            // 
            // startTextBox21
            // 
            this.startTextBox21.Enabled = false;
            this.startTextBox21.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox21.Location = new System.Drawing.Point(754, 412);
            this.startTextBox21.Name = "startTextBox21";
            this.startTextBox21.Size = new System.Drawing.Size(163, 31);
            this.startTextBox21.TabIndex = 85;
            this.startTextBox21.Visible = false;
            this.startTextBox21.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox21_KeyPress);
            // 
            // endTextBox21
            // 
            this.endTextBox21.Enabled = false;
            this.endTextBox21.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox21.Location = new System.Drawing.Point(936, 412);
            this.endTextBox21.Name = "endTextBox21";
            this.endTextBox21.Size = new System.Drawing.Size(163, 31);
            this.endTextBox21.TabIndex = 86;
            this.endTextBox21.Visible = false;
            this.endTextBox21.TextChanged += new System.EventHandler(this.endTextBox21_TextChanged);
            this.endTextBox21.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox21_KeyPress);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label21.Location = new System.Drawing.Point(592, 415);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(95, 23);
            this.label21.TabIndex = 84;
            this.label21.Text = "Energy 9";
            this.label21.Visible = false;
            // 
            // exclamation20
            // 
            this.exclamation20.AutoSize = true;
            this.exclamation20.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation20.ForeColor = System.Drawing.Color.Red;
            this.exclamation20.Location = new System.Drawing.Point(1101, 364);
            this.exclamation20.Name = "exclamation20";
            this.exclamation20.Size = new System.Drawing.Size(30, 38);
            this.exclamation20.TabIndex = 83;
            this.exclamation20.Text = "!";
            this.exclamation20.Visible = false;
            // 
            // startTextBox20
            // 
            this.startTextBox20.Enabled = false;
            this.startTextBox20.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox20.Location = new System.Drawing.Point(754, 368);
            this.startTextBox20.Name = "startTextBox20";
            this.startTextBox20.Size = new System.Drawing.Size(163, 31);
            this.startTextBox20.TabIndex = 81;
            this.startTextBox20.Visible = false;
            this.startTextBox20.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox20_KeyPress);
            // 
            // endTextBox20
            // 
            this.endTextBox20.Enabled = false;
            this.endTextBox20.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox20.Location = new System.Drawing.Point(936, 368);
            this.endTextBox20.Name = "endTextBox20";
            this.endTextBox20.Size = new System.Drawing.Size(163, 31);
            this.endTextBox20.TabIndex = 82;
            this.endTextBox20.Visible = false;
            this.endTextBox20.TextChanged += new System.EventHandler(this.endTextBox20_TextChanged);
            this.endTextBox20.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox20_KeyPress);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label20.Location = new System.Drawing.Point(592, 371);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(95, 23);
            this.label20.TabIndex = 80;
            this.label20.Text = "Energy 8";
            this.label20.Visible = false;
            // 
            // exclamation19
            // 
            this.exclamation19.AutoSize = true;
            this.exclamation19.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation19.ForeColor = System.Drawing.Color.Red;
            this.exclamation19.Location = new System.Drawing.Point(1101, 320);
            this.exclamation19.Name = "exclamation19";
            this.exclamation19.Size = new System.Drawing.Size(30, 38);
            this.exclamation19.TabIndex = 79;
            this.exclamation19.Text = "!";
            this.exclamation19.Visible = false;
            // 
            // startTextBox19
            // 
            this.startTextBox19.Enabled = false;
            this.startTextBox19.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox19.Location = new System.Drawing.Point(754, 324);
            this.startTextBox19.Name = "startTextBox19";
            this.startTextBox19.Size = new System.Drawing.Size(163, 31);
            this.startTextBox19.TabIndex = 77;
            this.startTextBox19.Visible = false;
            this.startTextBox19.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox19_KeyPress);
            // 
            // endTextBox19
            // 
            this.endTextBox19.Enabled = false;
            this.endTextBox19.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox19.Location = new System.Drawing.Point(936, 324);
            this.endTextBox19.Name = "endTextBox19";
            this.endTextBox19.Size = new System.Drawing.Size(163, 31);
            this.endTextBox19.TabIndex = 78;
            this.endTextBox19.Visible = false;
            this.endTextBox19.TextChanged += new System.EventHandler(this.endTextBox19_TextChanged);
            this.endTextBox19.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox19_KeyPress);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label19.Location = new System.Drawing.Point(592, 327);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(95, 23);
            this.label19.TabIndex = 76;
            this.label19.Text = "Energy 7";
            this.label19.Visible = false;
            // 
            // exclamation18
            // 
            this.exclamation18.AutoSize = true;
            this.exclamation18.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation18.ForeColor = System.Drawing.Color.Red;
            this.exclamation18.Location = new System.Drawing.Point(1101, 276);
            this.exclamation18.Name = "exclamation18";
            this.exclamation18.Size = new System.Drawing.Size(30, 38);
            this.exclamation18.TabIndex = 75;
            this.exclamation18.Text = "!";
            this.exclamation18.Visible = false;
            // 
            // exclamation17
            // 
            this.exclamation17.AutoSize = true;
            this.exclamation17.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation17.ForeColor = System.Drawing.Color.Red;
            this.exclamation17.Location = new System.Drawing.Point(1101, 232);
            this.exclamation17.Name = "exclamation17";
            this.exclamation17.Size = new System.Drawing.Size(30, 38);
            this.exclamation17.TabIndex = 71;
            this.exclamation17.Text = "!";
            this.exclamation17.Visible = false;
            // 
            // startTextBox18
            // 
            this.startTextBox18.Enabled = false;
            this.startTextBox18.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox18.Location = new System.Drawing.Point(754, 280);
            this.startTextBox18.Name = "startTextBox18";
            this.startTextBox18.Size = new System.Drawing.Size(163, 31);
            this.startTextBox18.TabIndex = 73;
            this.startTextBox18.Visible = false;
            this.startTextBox18.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox18_KeyPress);
            // 
            // exclamation16
            // 
            this.exclamation16.AutoSize = true;
            this.exclamation16.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation16.ForeColor = System.Drawing.Color.Red;
            this.exclamation16.Location = new System.Drawing.Point(1101, 188);
            this.exclamation16.Name = "exclamation16";
            this.exclamation16.Size = new System.Drawing.Size(30, 38);
            this.exclamation16.TabIndex = 67;
            this.exclamation16.Text = "!";
            this.exclamation16.Visible = false;
            // 
            // endTextBox18
            // 
            this.endTextBox18.Enabled = false;
            this.endTextBox18.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox18.Location = new System.Drawing.Point(936, 280);
            this.endTextBox18.Name = "endTextBox18";
            this.endTextBox18.Size = new System.Drawing.Size(163, 31);
            this.endTextBox18.TabIndex = 74;
            this.endTextBox18.Visible = false;
            this.endTextBox18.TextChanged += new System.EventHandler(this.endTextBox18_TextChanged);
            this.endTextBox18.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox18_KeyPress);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label18.Location = new System.Drawing.Point(592, 283);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(95, 23);
            this.label18.TabIndex = 72;
            this.label18.Text = "Energy 6";
            this.label18.Visible = false;
            // 
            // startTextBox17
            // 
            this.startTextBox17.Enabled = false;
            this.startTextBox17.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox17.Location = new System.Drawing.Point(754, 236);
            this.startTextBox17.Name = "startTextBox17";
            this.startTextBox17.Size = new System.Drawing.Size(163, 31);
            this.startTextBox17.TabIndex = 69;
            this.startTextBox17.Visible = false;
            this.startTextBox17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox17_KeyPress);
            // 
            // exclamation15
            // 
            this.exclamation15.AutoSize = true;
            this.exclamation15.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation15.ForeColor = System.Drawing.Color.Red;
            this.exclamation15.Location = new System.Drawing.Point(1101, 144);
            this.exclamation15.Name = "exclamation15";
            this.exclamation15.Size = new System.Drawing.Size(30, 38);
            this.exclamation15.TabIndex = 63;
            this.exclamation15.Text = "!";
            this.exclamation15.Visible = false;
            // 
            // endTextBox17
            // 
            this.endTextBox17.Enabled = false;
            this.endTextBox17.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox17.Location = new System.Drawing.Point(936, 236);
            this.endTextBox17.Name = "endTextBox17";
            this.endTextBox17.Size = new System.Drawing.Size(163, 31);
            this.endTextBox17.TabIndex = 70;
            this.endTextBox17.Visible = false;
            this.endTextBox17.TextChanged += new System.EventHandler(this.endTextBox17_TextChanged);
            this.endTextBox17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox17_KeyPress);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label17.Location = new System.Drawing.Point(592, 239);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(95, 23);
            this.label17.TabIndex = 68;
            this.label17.Text = "Energy 5";
            this.label17.Visible = false;
            // 
            // startTextBox16
            // 
            this.startTextBox16.Enabled = false;
            this.startTextBox16.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox16.Location = new System.Drawing.Point(754, 192);
            this.startTextBox16.Name = "startTextBox16";
            this.startTextBox16.Size = new System.Drawing.Size(163, 31);
            this.startTextBox16.TabIndex = 65;
            this.startTextBox16.Visible = false;
            this.startTextBox16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox16_KeyPress);
            // 
            // exclamation14
            // 
            this.exclamation14.AutoSize = true;
            this.exclamation14.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation14.ForeColor = System.Drawing.Color.Red;
            this.exclamation14.Location = new System.Drawing.Point(1101, 100);
            this.exclamation14.Name = "exclamation14";
            this.exclamation14.Size = new System.Drawing.Size(30, 38);
            this.exclamation14.TabIndex = 59;
            this.exclamation14.Text = "!";
            this.exclamation14.Visible = false;
            // 
            // endTextBox16
            // 
            this.endTextBox16.Enabled = false;
            this.endTextBox16.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox16.Location = new System.Drawing.Point(936, 192);
            this.endTextBox16.Name = "endTextBox16";
            this.endTextBox16.Size = new System.Drawing.Size(163, 31);
            this.endTextBox16.TabIndex = 66;
            this.endTextBox16.Visible = false;
            this.endTextBox16.TextChanged += new System.EventHandler(this.endTextBox16_TextChanged);
            this.endTextBox16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox16_KeyPress);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label16.Location = new System.Drawing.Point(592, 195);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(95, 23);
            this.label16.TabIndex = 64;
            this.label16.Text = "Energy 4";
            this.label16.Visible = false;
            // 
            // startTextBox15
            // 
            this.startTextBox15.Enabled = false;
            this.startTextBox15.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox15.Location = new System.Drawing.Point(754, 148);
            this.startTextBox15.Name = "startTextBox15";
            this.startTextBox15.Size = new System.Drawing.Size(163, 31);
            this.startTextBox15.TabIndex = 61;
            this.startTextBox15.Visible = false;
            this.startTextBox15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox15_KeyPress);
            // 
            // exclamation13
            // 
            this.exclamation13.AutoSize = true;
            this.exclamation13.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation13.ForeColor = System.Drawing.Color.Red;
            this.exclamation13.Location = new System.Drawing.Point(1101, 56);
            this.exclamation13.Name = "exclamation13";
            this.exclamation13.Size = new System.Drawing.Size(30, 38);
            this.exclamation13.TabIndex = 55;
            this.exclamation13.Text = "!";
            this.exclamation13.Visible = false;
            // 
            // endTextBox15
            // 
            this.endTextBox15.Enabled = false;
            this.endTextBox15.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox15.Location = new System.Drawing.Point(936, 148);
            this.endTextBox15.Name = "endTextBox15";
            this.endTextBox15.Size = new System.Drawing.Size(163, 31);
            this.endTextBox15.TabIndex = 62;
            this.endTextBox15.Visible = false;
            this.endTextBox15.TextChanged += new System.EventHandler(this.endTextBox15_TextChanged);
            this.endTextBox15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox15_KeyPress);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label15.Location = new System.Drawing.Point(592, 151);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(95, 23);
            this.label15.TabIndex = 60;
            this.label15.Text = "Energy 3";
            this.label15.Visible = false;
            // 
            // startTextBox14
            // 
            this.startTextBox14.Enabled = false;
            this.startTextBox14.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox14.Location = new System.Drawing.Point(754, 104);
            this.startTextBox14.Name = "startTextBox14";
            this.startTextBox14.Size = new System.Drawing.Size(163, 31);
            this.startTextBox14.TabIndex = 57;
            this.startTextBox14.Visible = false;
            this.startTextBox14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox14_KeyPress);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label35.Location = new System.Drawing.Point(992, 21);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(46, 23);
            this.label35.TabIndex = 51;
            this.label35.Text = "End";
            // 
            // endTextBox14
            // 
            this.endTextBox14.Enabled = false;
            this.endTextBox14.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox14.Location = new System.Drawing.Point(936, 104);
            this.endTextBox14.Name = "endTextBox14";
            this.endTextBox14.Size = new System.Drawing.Size(163, 31);
            this.endTextBox14.TabIndex = 58;
            this.endTextBox14.Visible = false;
            this.endTextBox14.TextChanged += new System.EventHandler(this.endTextBox14_TextChanged);
            this.endTextBox14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox14_KeyPress);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label14.Location = new System.Drawing.Point(592, 107);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(95, 23);
            this.label14.TabIndex = 56;
            this.label14.Text = "Energy 2";
            this.label14.Visible = false;
            // 
            // startTextBox13
            // 
            this.startTextBox13.Enabled = false;
            this.startTextBox13.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox13.Location = new System.Drawing.Point(754, 60);
            this.startTextBox13.Name = "startTextBox13";
            this.startTextBox13.Size = new System.Drawing.Size(163, 31);
            this.startTextBox13.TabIndex = 53;
            this.startTextBox13.Visible = false;
            this.startTextBox13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox13_KeyPress);
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label37.Location = new System.Drawing.Point(806, 21);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(56, 23);
            this.label37.TabIndex = 50;
            this.label37.Text = "Start";
            // 
            // endTextBox13
            // 
            this.endTextBox13.Enabled = false;
            this.endTextBox13.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox13.Location = new System.Drawing.Point(936, 60);
            this.endTextBox13.Name = "endTextBox13";
            this.endTextBox13.Size = new System.Drawing.Size(163, 31);
            this.endTextBox13.TabIndex = 54;
            this.endTextBox13.Visible = false;
            this.endTextBox13.TextChanged += new System.EventHandler(this.endTextBox13_TextChanged);
            this.endTextBox13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox13_KeyPress);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label13.Location = new System.Drawing.Point(592, 63);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(95, 23);
            this.label13.TabIndex = 52;
            this.label13.Text = "Energy 1";
            this.label13.Visible = false;
            // 
            // unitsComboBox
            // 
            this.unitsComboBox.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.unitsComboBox.FormattingEnabled = true;
            this.unitsComboBox.Location = new System.Drawing.Point(1159, 192);
            this.unitsComboBox.Name = "unitsComboBox";
            this.unitsComboBox.Size = new System.Drawing.Size(98, 31);
            this.unitsComboBox.TabIndex = 101;
            this.unitsComboBox.SelectedIndexChanged += new System.EventHandler(this.unitsComboBox_SelectedIndexChanged);
            // 
            // unitsLabel
            // 
            this.unitsLabel.AutoSize = true;
            this.unitsLabel.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.unitsLabel.Location = new System.Drawing.Point(1155, 159);
            this.unitsLabel.Name = "unitsLabel";
            this.unitsLabel.Size = new System.Drawing.Size(68, 23);
            this.unitsLabel.TabIndex = 102;
            this.unitsLabel.Text = "Units:";
            // 
            // TestStartEndForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.ClientSize = new System.Drawing.Size(1292, 613);
            this.Controls.Add(this.unitsLabel);
            this.Controls.Add(this.unitsComboBox);
            this.Controls.Add(this.exclamation24);
            this.Controls.Add(this.startTextBox24);
            this.Controls.Add(this.endTextBox24);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.exclamation23);
            this.Controls.Add(this.startTextBox23);
            this.Controls.Add(this.endTextBox23);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.exclamation22);
            this.Controls.Add(this.startTextBox22);
            this.Controls.Add(this.endTextBox22);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.exclamation21);
            this.Controls.Add(this.startTextBox21);
            this.Controls.Add(this.endTextBox21);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.exclamation20);
            this.Controls.Add(this.startTextBox20);
            this.Controls.Add(this.endTextBox20);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.exclamation19);
            this.Controls.Add(this.startTextBox19);
            this.Controls.Add(this.endTextBox19);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.exclamation18);
            this.Controls.Add(this.exclamation17);
            this.Controls.Add(this.startTextBox18);
            this.Controls.Add(this.exclamation16);
            this.Controls.Add(this.endTextBox18);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.startTextBox17);
            this.Controls.Add(this.exclamation15);
            this.Controls.Add(this.endTextBox17);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.startTextBox16);
            this.Controls.Add(this.exclamation14);
            this.Controls.Add(this.endTextBox16);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.startTextBox15);
            this.Controls.Add(this.exclamation13);
            this.Controls.Add(this.endTextBox15);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.startTextBox14);
            this.Controls.Add(this.label35);
            this.Controls.Add(this.endTextBox14);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.startTextBox13);
            this.Controls.Add(this.label37);
            this.Controls.Add(this.endTextBox13);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.exclamation12);
            this.Controls.Add(this.startTextBox12);
            this.Controls.Add(this.endTextBox12);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.exclamation11);
            this.Controls.Add(this.startTextBox11);
            this.Controls.Add(this.endTextBox11);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.exclamation10);
            this.Controls.Add(this.startTextBox10);
            this.Controls.Add(this.endTextBox10);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.exclamation9);
            this.Controls.Add(this.startTextBox9);
            this.Controls.Add(this.endTextBox9);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.exclamation8);
            this.Controls.Add(this.startTextBox8);
            this.Controls.Add(this.endTextBox8);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.exclamation7);
            this.Controls.Add(this.startTextBox7);
            this.Controls.Add(this.endTextBox7);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.exclamation6);
            this.Controls.Add(this.exclamation5);
            this.Controls.Add(this.startTextBox6);
            this.Controls.Add(this.exclamation4);
            this.Controls.Add(this.endTextBox6);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.startTextBox5);
            this.Controls.Add(this.exclamation3);
            this.Controls.Add(this.endTextBox5);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.startTextBox4);
            this.Controls.Add(this.exclamation2);
            this.Controls.Add(this.endTextBox4);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.startTextBox3);
            this.Controls.Add(this.exclamation1);
            this.Controls.Add(this.endTextBox3);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.startTextBox2);
            this.Controls.Add(this.endLabel);
            this.Controls.Add(this.endTextBox2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.startTextBox1);
            this.Controls.Add(this.startLabel);
            this.Controls.Add(this.endTextBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "TestStartEndForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "End States";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.TestStartEndForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox endTextBox1;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Also triggered by the '+' key through ProcKeyPress.
        /// </summary>
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.TextBox endTextBox3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox endTextBox4;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox endTextBox5;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox endTextBox6;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox startTextBox1;
        private System.Windows.Forms.TextBox startTextBox3;
        private System.Windows.Forms.TextBox startTextBox4;
        private System.Windows.Forms.TextBox startTextBox5;
        private System.Windows.Forms.TextBox startTextBox6;
        /// <summary>
        /// Heading of the volume start column; Localize sets its text.
        /// </summary>
        private System.Windows.Forms.Label startLabel;
        private System.Windows.Forms.Label endLabel;
        /// <summary>
        /// Red '!' next to row 1's end box, hidden in the designer until endTextBox1_TextChanged
        /// finds a deviation outside the bounds.
        /// </summary>
        private System.Windows.Forms.Label exclamation1;
        private System.Windows.Forms.Label exclamation3;
        private System.Windows.Forms.Label exclamation4;
        private System.Windows.Forms.Label exclamation5;
        private System.Windows.Forms.Label exclamation6;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox endTextBox2;
        private System.Windows.Forms.TextBox startTextBox2;
        private System.Windows.Forms.Label exclamation2;
        private System.Windows.Forms.Label exclamation7;
        private System.Windows.Forms.TextBox startTextBox7;
        private System.Windows.Forms.TextBox endTextBox7;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label exclamation8;
        private System.Windows.Forms.TextBox startTextBox8;
        private System.Windows.Forms.TextBox endTextBox8;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label exclamation9;
        private System.Windows.Forms.TextBox startTextBox9;
        private System.Windows.Forms.TextBox endTextBox9;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label exclamation10;
        private System.Windows.Forms.TextBox startTextBox10;
        private System.Windows.Forms.TextBox endTextBox10;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label exclamation11;
        private System.Windows.Forms.TextBox startTextBox11;
        private System.Windows.Forms.TextBox endTextBox11;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label exclamation12;
        private System.Windows.Forms.TextBox startTextBox12;
        private System.Windows.Forms.TextBox endTextBox12;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label exclamation24;
        private System.Windows.Forms.TextBox startTextBox24;
        private System.Windows.Forms.TextBox endTextBox24;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label exclamation23;
        private System.Windows.Forms.TextBox startTextBox23;
        private System.Windows.Forms.TextBox endTextBox23;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label exclamation22;
        private System.Windows.Forms.TextBox startTextBox22;
        private System.Windows.Forms.TextBox endTextBox22;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label exclamation21;
        private System.Windows.Forms.TextBox startTextBox21;
        private System.Windows.Forms.TextBox endTextBox21;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label exclamation20;
        private System.Windows.Forms.TextBox startTextBox20;
        private System.Windows.Forms.TextBox endTextBox20;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label exclamation19;
        private System.Windows.Forms.TextBox startTextBox19;
        private System.Windows.Forms.TextBox endTextBox19;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label exclamation18;
        private System.Windows.Forms.Label exclamation17;
        private System.Windows.Forms.TextBox startTextBox18;
        private System.Windows.Forms.Label exclamation16;
        private System.Windows.Forms.TextBox endTextBox18;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox startTextBox17;
        private System.Windows.Forms.Label exclamation15;
        private System.Windows.Forms.TextBox endTextBox17;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox startTextBox16;
        private System.Windows.Forms.Label exclamation14;
        private System.Windows.Forms.TextBox endTextBox16;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox startTextBox15;
        /// <summary>
        /// Mark for the energy of designer row 1, placed in the right-hand column.
        /// </summary>
        private System.Windows.Forms.Label exclamation13;
        private System.Windows.Forms.TextBox endTextBox15;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox startTextBox14;
        /// <summary>
        /// End heading over the energy columns, fixed in the designer.
        /// </summary>
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.TextBox endTextBox14;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox startTextBox13;
        /// <summary>
        /// Start heading over the energy columns, fixed in the designer.
        /// </summary>
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.TextBox endTextBox13;
        private System.Windows.Forms.Label label13;
        /// <summary>
        /// Filled with energy unit names in Load; a selection writes entryFormCfg.Units.
        /// </summary>
        private System.Windows.Forms.ComboBox unitsComboBox;
        private System.Windows.Forms.Label unitsLabel;
	}
}
