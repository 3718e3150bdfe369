/*
 * Collects meter readings for up to six heat-meter rows in a WinForms dialog, where each row holds
 * a volume reading and an energy reading, in one of two modes chosen by the constructor. The
 * start-mode constructor leaves the start column editable, and on OK it stores the start readings
 * both as parsed numbers and as raw text. The end-mode constructor takes that raw text back, shows
 * it in the disabled start column, and lets the end column be filled while each end box checks its
 * increase against a reference value. Both constructors run the parameterless one first, which
 * gathers the designer controls into per-row arrays; ShuffleTextBoxes then compacts those arrays
 * to the configured meter count before Load shows the rows and builds the Enter-key focus order.
 * Completed turns true only after OK parses every editable row, and a bridge event can close the
 * form from any thread with Cancel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Common;
using log4net;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.DataEntry.HeatMeters6
{
    public partial class TestStartEndForm : Form, GenericDevices.IHasCompleted
    {
        /// <summary>
        /// Set only by a successful OK click. A forced close or a parse failure leaves it false, so
        /// callers can tell entered data from an abandoned form.
        /// </summary>
        private bool completed;

        public bool Completed => completed;

        /// <summary>
        /// Base setup shared by both public constructors through this(). It must run first because
        /// ShuffleTextBoxes and the Load handler index the control arrays built here.
        /// </summary>
        public TestStartEndForm()
        {
            InitializeComponent();
            // Hides the title-bar control box, so no close button is offered.
            ControlBox = false;
            // Row count of the designer layout for each kind of reading. ShuffleTextBoxes may
            // lower it to Data.HeatMetersCount, after which every loop over rows uses the smaller
            // value.
            TextBoxesCount = 6;
            // Index i of each array is one row: volume controls carry suffixes 1 to 6 and the
            // matching energy controls 13 to 18, so row 0 pairs label1/startTextBox1/endTextBox1
            // with label13/startTextBox13/endTextBox13.
            labels = new Label[]
                {label1, label2, label3, label4, label5, label6};
            startTextBoxes = new TextBox[]
                {startTextBox1, startTextBox2, startTextBox3, startTextBox4, startTextBox5, startTextBox6};
            endTextBoxes = new TextBox[]
                {endTextBox1, endTextBox2, endTextBox3, endTextBox4, endTextBox5, endTextBox6};
            energyLabels = new Label[]
            {
                label13, label14, label15, label16, label17, label18
            };
            energyStartTextBoxes = new TextBox[]
                {
                    startTextBox13, startTextBox14, startTextBox15, startTextBox16, startTextBox17, startTextBox18
                };
            energyEndTextBoxes = new TextBox[]
                {
                    endTextBox13, endTextBox14, endTextBox15, endTextBox16, endTextBox17, endTextBox18
                };
            // Filled in Load in row order, volume box before energy box, and walked by
            // ProcKeyPress to move focus on Enter.
            enabledTextBoxes=new List<TextBox>();
            completed = false;
            // Subscribing in the base constructor gives both modes the bridge close request from
            // construction on; the Disposed hook added there removes it again.
            StartForceCloseHandler();
        }

        /// <summary>
        /// Number of rows the caller wants. Rows at or beyond it stay hidden, and OK reads at most
        /// min(WaterMetersCount, TextBoxesCount) rows.
        /// </summary>
        public readonly int WaterMetersCount;
        private readonly Rig.GenericDevices.IRegReader[] regReaders;
        /// <summary>
        /// Parsed start volumes, allocated only by the start-mode constructor; it stays null in end
        /// mode.
        /// </summary>
        public double[] WMStartState;
        /// <summary>
        /// Start readings as typed. OK writes them in start mode; in end mode the caller supplies
        /// them and they are shown as the start column.
        /// </summary>
        public readonly string[] WMStartStateStr;
        /// <summary>
        /// Parsed end volumes, allocated only in end mode.
        /// </summary>
        public double[] WMEndState;
        /// <summary>
        /// Energy start values after Units.ConvertFrom from the unit chosen in the combo box;
        /// allocated only in start mode.
        /// </summary>
        public double[] EnergyStartState;
        public readonly string[] EnergyStartStateStr;
        /// <summary>
        /// Converted energy end values, allocated only in end mode.
        /// </summary>
        public double[] EnergyEndState;
        /// <summary>
        /// Shared configuration object. The units combo writes the chosen unit straight into it, so
        /// the caller sees the change after the form closes.
        /// </summary>
        private readonly EntryFormCfg entryFormCfg;

        /// <summary>
        /// True when built by the end-mode constructor. It selects which column Load enables and
        /// which arrays OK fills.
        /// </summary>
        private bool endStates;
        /// <summary>
        /// Per-row flags: a true entry keeps that row's editable column disabled and out of the
        /// Enter focus cycle. A null or shorter array leaves the remaining rows enabled.
        /// </summary>
        private readonly bool[] disabled;
        private double refVolume;
        /// <summary>
        /// Warning band in percent for the volume check, set to twice the error limits passed to
        /// the end-mode constructor. In start mode these fields and the reference values stay 0.
        /// </summary>
        private double warningLimLo;
        private double warningLimHi;
        private double refEnergy;
        private double energyWarningLimLo;
        private double energyWarningLimHi;

        private int TextBoxesCount;

        private Label[] labels;
        private TextBox[] startTextBoxes;
        private TextBox[] endTextBoxes;


        private Label[] energyLabels;
        private TextBox[] energyStartTextBoxes;
        private TextBox[] energyEndTextBoxes;
        private IList<TextBox> enabledTextBoxes;

        /// <summary>
        /// Start mode: the start column is editable, and OK fills WMStartState, WMStartStateStr,
        /// EnergyStartState and EnergyStartStateStr, each sized waterMetersCount.
        /// </summary>
        public TestStartEndForm(EntryFormCfg cfg,
                                int waterMetersCount,
                                Rig.GenericDevices.IRegReader[] regReaders,
                                bool[] disabled)
            : this()
        {
            endStates = false;
            this.entryFormCfg = cfg;
            WaterMetersCount = waterMetersCount;
            this.regReaders = regReaders;
            this.disabled = disabled;
            // Runs after the parameterless constructor has built the arrays and before Load, which
            // iterates TextBoxesCount rows.
            ShuffleTextBoxes();
            WMStartState = new double[waterMetersCount];
            WMStartStateStr = new string[waterMetersCount];

            EnergyStartState = new double[waterMetersCount];
            EnergyStartStateStr = new string[waterMetersCount];

        }

        /// <summary>
        /// End mode: the caller passes back the start text from a start-mode run, plus reference
        /// volume and energy with their error limits in percent. OK fills WMEndState and
        /// EnergyEndState.
        /// </summary>
        public TestStartEndForm(EntryFormCfg cfg,
                                int waterMetersCount,
                                Rig.GenericDevices.IRegReader[] regReaders,
                                string[] wmStartStateStr,
                                string[] energyStartStateStr,
                                bool[] disabled,
                                double refVolume,
                                double errLimLo,
                                double errLimHi,
                                double refEnergy,
                                double energyErrLimLo,
                                double energyErrLimHi
            )
           : this()
        {
            endStates = true;
            this.entryFormCfg = cfg;
            WaterMetersCount = waterMetersCount;
            this.regReaders = regReaders;
            // Both start-text arrays must match waterMetersCount exactly; null or a different
            // length throws before the remaining fields are set.
            if (wmStartStateStr == null || wmStartStateStr.Length != waterMetersCount)
            {
                throw new Exception("Invalid 'wmStartStateStr' argument");
            }
            WMStartStateStr = wmStartStateStr;
            if (energyStartStateStr == null || energyStartStateStr.Length != waterMetersCount)
            {
                throw new Exception("Invalid 'energyStartStateStr' argument");
            }
            EnergyStartStateStr = energyStartStateStr;
            this.disabled = disabled;
            this.refVolume = refVolume;
            // The exclamation mark appears only past twice the error limit; for example, limits of
            // -2 and 3 give a warning band of -4 to 6 percent.
            warningLimLo = 2.0 * errLimLo;
            warningLimHi = 2.0 * errLimHi;
            this.refEnergy = refEnergy;
            energyWarningLimLo = 2.0 * energyErrLimLo;
            energyWarningLimHi = 2.0 * energyErrLimHi;
            ShuffleTextBoxes();
            WMEndState = new double[waterMetersCount];
            EnergyEndState = new double[waterMetersCount];

        }

        /// <summary>
        /// Compacts the six-row control arrays down to Data.HeatMetersCount rows, taking
        /// Data.LineSize rows per chunk and skipping a fixed gap of rows after each chunk. Example
        /// with HeatMetersCount 4 and LineSize 2: chunksCount is 2 and diff is (6-4)/2 = 1, so
        /// chunk 0 takes rows 0 and 1, and chunk 1 starts at 2+1 = 3 and takes rows 3 and 4. Rows 2
        /// and 5 are dropped and TextBoxesCount becomes 4.
        /// </summary>
        private void ShuffleTextBoxes()
        {
            // With six or more meters the arrays are left as built.
            if (Data.HeatMetersCount < TextBoxesCount)
            {
                // Max keeps chunksCount at least 1, so the division below cannot divide by zero
                // when HeatMetersCount is smaller than LineSize.
                int chunksCount = Math.Max(1, Data.HeatMetersCount / Data.LineSize);

                int diff = (TextBoxesCount - Data.HeatMetersCount) / chunksCount;

                int idx = 0;
                // The <= bound adds one chunk past chunksCount; the idx < HeatMetersCount test
                // stops copying once enough rows are taken, so in the example above the extra
                // third chunk copies nothing.
                for (int chunkIdx = 0; chunkIdx <= chunksCount; chunkIdx++)
                {
                    for (int lineIdx = 0; lineIdx < Data.LineSize && idx < Data.HeatMetersCount; lineIdx++)
                    {
                        // The source index is never below idx, so the in-place copy reads each
                        // slot before it is overwritten. Exclamation labels are not in these
                        // arrays, and each end box's TextChanged handler still updates its own
                        // mark, whatever row index that box lands at.
                        labels[idx] = labels[chunkIdx * Data.LineSize + chunkIdx * diff + lineIdx];
                        startTextBoxes[idx] = startTextBoxes[chunkIdx * Data.LineSize + chunkIdx * diff + lineIdx];
                        endTextBoxes[idx] = endTextBoxes[chunkIdx * Data.LineSize + chunkIdx * diff + lineIdx];

                        energyLabels[idx] = energyLabels[chunkIdx * Data.LineSize + chunkIdx * diff + lineIdx];
                        energyStartTextBoxes[idx] = energyStartTextBoxes[chunkIdx * Data.LineSize + chunkIdx * diff + lineIdx];
                        energyEndTextBoxes[idx] = energyEndTextBoxes[chunkIdx * Data.LineSize + chunkIdx * diff + lineIdx];

                        idx++;
                    }
                }

                TextBoxesCount = Data.HeatMetersCount;
            }
        }

        /// <summary>
        /// Load runs after construction, so it sees the compacted arrays and the mode fields.
        /// </summary>
        private void TestStartEndForm_Load(object sender, EventArgs e)
        {
            Localize();
            // Offers only the energy units; the loop relies on Unit values running from 0 up to
            // Unit.LAST.
            for (Unit u = 0; u < Unit.LAST; u++)
            {
                if (Units.IsEnergy(u))
                {
                    unitsComboBox.Items.Add(u.ToString());
                }
            }

            unitsComboBox.Text = entryFormCfg.Units.ToString();

            // Rows at or past WaterMetersCount keep the designer default of hidden.
            for (int i = 0; i < TextBoxesCount; i++)
            {
                if (i < WaterMetersCount)
                {
                    labels[i].Visible = true;
                    startTextBoxes[i].Visible = endTextBoxes[i].Visible = true;

                    energyLabels[i].Visible = true;
                    energyStartTextBoxes[i].Visible = energyEndTextBoxes[i].Visible = true;
                }
            }

            if (endStates)
            {
                for (int i = 0; i < TextBoxesCount; i++)
                {
                    // Start text is copied into the start boxes, which stay disabled; the end
                    // boxes' TextChanged handlers read it from there.
                    if (WMStartStateStr != null && i < WMStartStateStr.Length)
                    {
                        startTextBoxes[i].Text = WMStartStateStr[i];
                    }

                    if (EnergyStartStateStr != null && i < EnergyStartStateStr.Length)
                    {
                        energyStartTextBoxes[i].Text = EnergyStartStateStr[i];
                    }


                    // The volume and energy boxes of a row are enabled together; OK checks only
                    // the volume box's state and then reads both.
                    if (disabled != null && i < disabled.Length && disabled[i])
                    {
                        endTextBoxes[i].Enabled = false;
                        energyEndTextBoxes[i].Enabled = false;
                    }
                    else
                    {
                        endTextBoxes[i].Enabled = true;
                        energyEndTextBoxes[i].Enabled = true;

                        // Adding volume then energy for each row gives Enter the order row 1
                        // volume, row 1 energy, row 2 volume, and so on.
                        enabledTextBoxes.Add(endTextBoxes[i]);
                        enabledTextBoxes.Add(energyEndTextBoxes[i]);
                    }
                }
            }
            else
            {
                for (int i = 0; i < TextBoxesCount; i++)
                {
                    if (disabled != null && i < disabled.Length && disabled[i])
                    {
                        startTextBoxes[i].Enabled = false;
                        energyStartTextBoxes[i].Enabled = false;
                    }
                    else
                    {
                        startTextBoxes[i].Enabled = true;
                        energyStartTextBoxes[i].Enabled = true;

                        enabledTextBoxes.Add(startTextBoxes[i]);
                        enabledTextBoxes.Add(energyStartTextBoxes[i]);
                    }
                }

            }
        }

        /// <summary>
        /// Overwrites the designer texts with resource strings. It runs from Load after
        /// ShuffleTextBoxes, so label numbering follows the compacted row index (1 to
        /// TextBoxesCount) rather than the control suffix.
        /// </summary>
        private void Localize()
        {
            this.Text = Resources.Strings.Water_Meter_States;

            for (int i = 0; i < TextBoxesCount; i++)
            {
                labels[i].Text = string.Format("{0} {1} [l]", Resources.Strings.Volume + " ", i + 1);
                energyLabels[i].Text = string.Format("{0} {1}", Resources.Strings.Energy + " ", i + 1);
            }
            startLabel.Text = Resources.Strings.Start;
            endLabel.Text = Resources.Strings.End;
            okButton.Text = Resources.Strings.OkBtnText;
        }

        /// <summary>
        /// Matches the combo text against each unit name and stores the first match in the shared
        /// config. The energy checks and OK read the unit from there at the moment they convert, so
        /// changing it changes how all typed energy values are interpreted from then on.
        /// </summary>
        private void unitsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            for (Unit u = 0; u < Unit.LAST; u++)
            {
                if (u.ToString() == unitsComboBox.Text)
                {
                    entryFormCfg.Units = u;
                    break;
                }
            }
        }

        /// <summary>
        /// Copies the editable column into the arrays for the current mode. Any parse or conversion
        /// exception is logged and the method returns early: the form stays open, Completed stays
        /// false, and rows parsed before the failing one keep their new values.
        /// </summary>
        private void okButton_Click(object sender, EventArgs eArgs)
        {
            try
            {
                if (endStates)
                {
                    for (int i = 0; i < Math.Min(WaterMetersCount, TextBoxesCount); i++)
                    {
                        // Hidden rows and rows disabled through the disabled array are skipped, so
                        // their array slots keep the default 0.
                        if (endTextBoxes[i].Visible && endTextBoxes[i].Enabled)
                        {
                            WMEndState[i] = Utils.ParseUDouble(endTextBoxes[i].Text);
                            // Energy is converted from the currently selected unit before it is
                            // stored; in end mode the raw text is not kept.
                            EnergyEndState[i] =
                                Units.ConvertFrom( entryFormCfg.Units,  Utils.ParseUDouble(energyEndTextBoxes[i].Text));
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < Math.Min(WaterMetersCount, TextBoxesCount); i++)
                    {
                        if (startTextBoxes[i].Visible && startTextBoxes[i].Enabled)
                        {
                            // Raw text is saved before parsing, so if parsing then throws, this
                            // row's text is already stored.
                            WMStartStateStr[i] = startTextBoxes[i].Text;
                            WMStartState[i] = Utils.ParseUDouble(startTextBoxes[i].Text);

                            EnergyStartStateStr[i] = energyStartTextBoxes[i].Text;
                            EnergyStartState[i] =
                                Units.ConvertFrom( entryFormCfg.Units, Utils.ParseUDouble(energyStartTextBoxes[i].Text));
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                log.ErrorFormat("Exception: {0}", ex.Message);
                return;
            }

            // Reached only when every editable row has parsed.
            completed = true;
            Close();
        }

        /// <summary>
        /// Hooks this form to the bridge's close request. The handler is held in a local delegate
        /// so that the same instance can be removed when the form is disposed, which stops the
        /// bridge from calling into a disposed form.
        /// </summary>
        public void StartForceCloseHandler()
        {
            EventHandler<EventArgs> forceCloseHandler = delegate (object sender, EventArgs args)
            {
                // Invoke blocks the raising thread until OnForceClose has run on the UI thread.
                if (this.InvokeRequired)
                {
                    // It's on a different (non-GUI) thread...
                    // Marshal onto the GUI:
                    this.Invoke(new EventHandler<EventArgs>(this.OnForceClose), new object[] { sender, args });
                }
                else
                {
                    // It's on the correct thread already:
                    OnForceClose(sender, args);
                }
                return;
            };
            UiBridge.Bridge.CloseModelessFormHandler += forceCloseHandler;
            this.Disposed += (s, e) => UiBridge.Bridge.CloseModelessFormHandler -= forceCloseHandler;
        }

        /// <summary>
        /// Sets DialogResult to Cancel and closes without touching Completed, so a forced close
        /// reads as not completed.
        /// </summary>
        private void OnForceClose(object sender, EventArgs args)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #region TextChanged event handlers
        /// <summary>
        /// Percent deviation of the measured volume from the reference: 100 * (end - start -
        /// refVolume) / refVolume. Example: start 100, end 110.5 and refVolume 10 give 100 * 0.5 /
        /// 10 = 5, so with a warning band of -4 to 4 the mark shows. The other five volume handlers
        /// repeat this for their own boxes.
        /// </summary>
        private void endTextBox1_TextChanged(object sender, EventArgs e)
        {
            double percentError = 0.0;
            try
            {
                double endValue = Utils.ParseUDouble(endTextBox1.Text);
                double startValue = Utils.ParseUDouble(startTextBox1.Text);
                percentError = 100.0 * (endValue - startValue - refVolume) / refVolume;
            }
            catch { percentError = 1000; }
            // A parse failure sets the error to 1000, which shows the mark unless the high limit
            // is 1000 or more.
            exclamation1.Visible = (percentError < warningLimLo || warningLimHi < percentError);
        }

        private void endTextBox2_TextChanged(object sender, EventArgs e)
        {
            double percentError = 0.0;
            try
            {
                double endValue = Utils.ParseUDouble(endTextBox2.Text);
                double startValue = Utils.ParseUDouble(startTextBox2.Text);
                percentError = 100.0 * (endValue - startValue - refVolume) / refVolume;
            }
            catch{percentError = 1000;}
            exclamation2.Visible = (percentError < warningLimLo || warningLimHi < percentError);
        }

        private void endTextBox3_TextChanged(object sender, EventArgs e)
        {
            double percentError = 0.0;
            try
            {
                double endValue = Utils.ParseUDouble(endTextBox3.Text);
                double startValue = Utils.ParseUDouble(startTextBox3.Text);
                percentError = 100.0 * (endValue - startValue - refVolume) / refVolume;
            }
            catch { percentError = 1000; }
            exclamation3.Visible = (percentError < warningLimLo || warningLimHi < percentError);
        }

        private void endTextBox4_TextChanged(object sender, EventArgs e)
        {
            double percentError = 0.0;
            try
            {
                double endValue = Utils.ParseUDouble(endTextBox4.Text);
                double startValue = Utils.ParseUDouble(startTextBox4.Text);
                percentError = 100.0 * (endValue - startValue - refVolume) / refVolume;
            }
            catch { percentError = 1000; }
            exclamation4.Visible = (percentError < warningLimLo || warningLimHi < percentError);
        }

        private void endTextBox5_TextChanged(object sender, EventArgs e)
        {
            double percentError = 0.0;
            try
            {
                double endValue = Utils.ParseUDouble(endTextBox5.Text);
                double startValue = Utils.ParseUDouble(startTextBox5.Text);
                percentError = 100.0 * (endValue - startValue - refVolume) / refVolume;
            }
            catch { percentError = 1000; }
            exclamation5.Visible = (percentError < warningLimLo || warningLimHi < percentError);
        }

        private void endTextBox6_TextChanged(object sender, EventArgs e)
        {
            double percentError = 0.0;
            try
            {
                double endValue = Utils.ParseUDouble(endTextBox6.Text);
                double startValue = Utils.ParseUDouble(startTextBox6.Text);
                percentError = 100.0 * (endValue - startValue - refVolume) / refVolume;
            }
            catch { percentError = 1000; }
            exclamation6.Visible = (percentError < warningLimLo || warningLimHi < percentError);
        }


        /// <summary>
        /// Same check for energy: both readings are first converted from the selected unit, then
        /// compared with refEnergy against the energy warning band. Handlers 14 to 18 repeat it.
        /// </summary>
        private void endTextBox13_TextChanged(object sender, EventArgs e)
        {
            double percentError = 0.0;
            try
            {
                double endValue =  Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(endTextBox13.Text));
                double startValue =  Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(startTextBox13.Text));
                percentError = 100.0 * (endValue - startValue - refEnergy) / refEnergy;
            }
            catch { percentError = 1000; }
            exclamation13.Visible = (percentError < energyWarningLimLo || energyWarningLimHi < percentError);
        }

        private void endTextBox14_TextChanged(object sender, EventArgs e)
        {
            double percentError = 0.0;
            try
            {
                double endValue = Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(endTextBox14.Text));
                double startValue =  Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(startTextBox14.Text));
                percentError = 100.0 * (endValue - startValue - refEnergy) / refEnergy;
            }
            catch { percentError = 1000; }
            exclamation14.Visible = (percentError < energyWarningLimLo || energyWarningLimHi < percentError);
        }

        private void endTextBox15_TextChanged(object sender, EventArgs e)
        {
            double percentError = 0.0;
            try
            {
                double endValue =  Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(endTextBox15.Text));
                double startValue =  Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(startTextBox15.Text));
                percentError = 100.0 * (endValue - startValue - refEnergy) / refEnergy;
            }
            catch { percentError = 1000; }
            exclamation15.Visible = (percentError < energyWarningLimLo || energyWarningLimHi < percentError);
        }

        private void endTextBox16_TextChanged(object sender, EventArgs e)
        {
            double percentError = 0.0;
            try
            {
                double endValue =  Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(endTextBox16.Text));
                double startValue =  Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(startTextBox16.Text));
                percentError = 100.0 * (endValue - startValue - refEnergy) / refEnergy;
            }
            catch { percentError = 1000; }
            exclamation16.Visible = (percentError < energyWarningLimLo || energyWarningLimHi < percentError);
        }

        private void endTextBox17_TextChanged(object sender, EventArgs e)
        {
            double percentError = 0.0;
            try
            {
                double endValue =  Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(endTextBox17.Text));
                double startValue =  Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(startTextBox17.Text));
                percentError = 100.0 * (endValue - startValue - refEnergy) / refEnergy;
            }
            catch { percentError = 1000; }
            exclamation17.Visible = (percentError < energyWarningLimLo || energyWarningLimHi < percentError);
        }

        private void endTextBox18_TextChanged(object sender, EventArgs e)
        {
            double percentError = 0.0;
            try
            {
                double endValue =  Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(endTextBox18.Text));
                double startValue =  Units.ConvertFrom(entryFormCfg.Units, Utils.ParseUDouble(startTextBox18.Text));
                percentError = 100.0 * (endValue - startValue - refEnergy) / refEnergy;
            }
            catch { percentError = 1000; }
            exclamation18.Visible = (percentError < energyWarningLimLo || energyWarningLimHi < percentError);
        }
        #endregion

        /// <summary>
        /// Shared by every start and end box's KeyPress handler, each of which passes its own box
        /// as currentFocusOwner. '+' acts as OK, and Enter moves focus to the next entry in
        /// enabledTextBoxes, wrapping from the last to the first.
        /// </summary>
        private void ProcKeyPress(object sender, KeyPressEventArgs e, TextBox currentFocusOwner)
        {
            if (e.KeyChar == '+')
            {
                okButton_Click(sender, e);
            }

            if (e.KeyChar == '\r') //Enter
            {
                // With fewer than two editable boxes there is nowhere to move.
                if (enabledTextBoxes.Count < 2)
                {
                    return;
                }

                // A box that is not in the list, such as a disabled one, leaves focus where it is.
                for (int i = 0; i < enabledTextBoxes.Count; i++)
                {
                    if (enabledTextBoxes[i] == currentFocusOwner)
                    {
                        // Example with three enabled boxes and focus on index 2: (2 + 1) % 3 = 0
                        // moves focus back to the first box.
                        enabledTextBoxes[(i + 1) % enabledTextBoxes.Count].Focus();
                        return;
                    }
                }
            }

            return;
        }

        #region keypress events handlers

        /// <summary>
        /// Each handler below only forwards to ProcKeyPress with its own box, so navigation works
        /// on the box instance whatever row it was shuffled to.
        /// </summary>
        private void startTextBox1_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, startTextBox1);
        }
        private void startTextBox2_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, startTextBox2);
        }

        private void startTextBox3_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, startTextBox3);
        }

        private void startTextBox4_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, startTextBox4);
        }

        private void startTextBox5_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, startTextBox5);
        }

        private void startTextBox6_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, startTextBox6);
        }

        private void startTextBox13_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, startTextBox13);
        }

        private void startTextBox14_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, startTextBox14);
        }

        private void startTextBox15_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, startTextBox15);
        }

        private void startTextBox16_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, startTextBox16);
        }

        private void startTextBox17_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, startTextBox17);
        }

        private void startTextBox18_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, startTextBox18);
        }

        private void endTextBox1_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, endTextBox1);
        }

        private void endTextBox2_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, endTextBox2);
        }

        private void endTextBox3_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, endTextBox3);
        }

        private void endTextBox4_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, endTextBox4);
        }

        private void endTextBox5_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, endTextBox5);
        }

        private void endTextBox6_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, endTextBox6);
        }

        private void endTextBox13_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, endTextBox13);
        }

        private void endTextBox14_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, endTextBox14);
        }

        private void endTextBox15_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, endTextBox15);
        }

        private void endTextBox16_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, endTextBox16);
        }

        private void endTextBox17_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, endTextBox17);
        }

        private void endTextBox18_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, endTextBox18);
        }
        #endregion

        /// <summary>
        /// Receives the parse errors caught in okButton_Click.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(TestStartEndForm));
    }
}
