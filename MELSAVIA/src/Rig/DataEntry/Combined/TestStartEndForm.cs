/*
 * Collects main and aux register readings for up to three water meters, either as start readings
 * or as end readings. The first full constructor sets up start mode; the second takes the start
 * strings, which Load shows in start boxes that the designer leaves disabled, and sets up end
 * mode. Load shows one group per meter up to the smaller of three and Data.CompoundWMsCount,
 * enables the rows whose meters are not flagged disabled, and records those boxes in order for
 * Enter navigation. OK, or the plus key, parses the enabled boxes into the public arrays, sets
 * Completed and closes. A bridge event can close the form at any time with a Cancel result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Resources;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.DataEntry.Combined {
    public partial class TestStartEndForm : Form, IHasCompleted {
        /// <summary>
        /// Becomes true only after okButton_Click parses every enabled box without an exception; a
        /// forced close leaves it false.
        /// </summary>
        private bool completed;
        public bool Completed {
            get { return completed; }
        }

        /// <summary>
        /// Number of meters under test; only the first Math.Min(WaterMetersCount, TextBoxesCount)
        /// rows are shown and read.
        /// </summary>
        public readonly int WaterMetersCount;
        private readonly IRegReader[] regReaders;
        /// <summary>
        /// Per-meter flags indexed like the rows; a null array, or an index past its end, counts as
        /// not disabled.
        /// </summary>
        private readonly bool[] disabled;

        /// <summary>
        /// Filled only in start mode; in end mode these stay null.
        /// </summary>
        public double[] MainStartState;
        public double[] AuxStartState;
        /// <summary>
        /// In start mode OK fills them from the boxes; in end mode they hold the caller's strings,
        /// already checked to match WaterMetersCount in length, and are copied into the start boxes
        /// on Load.
        /// </summary>
        public readonly string[] MainStartStateStr;
        public readonly string[] AuxStartStateStr;

        /// <summary>
        /// Allocated only by the end-mode constructor, so they are null in start mode; rows that
        /// are disabled keep the default 0.
        /// </summary>
        public double[] MainEndState;
        public double[] AuxEndState;

        /// <summary>
        /// Selects end mode; it decides which column Load enables and which arrays OK fills.
        /// </summary>
        private bool endStates;
        private double refVolume;
        /// <summary>
        /// Twice the error limits passed to the end-mode constructor, e.g. errLimLo -2 and errLimHi
        /// 2 give -4 and 4.
        /// </summary>
        private double warningLimLo;
        private double warningLimHi;
        /// <summary>
        /// Number of meter groups the form can show; it starts at 3, the number of designer groups,
        /// and ShuffleTextBoxes may lower it.
        /// </summary>
        private int TextBoxesCount;
        private Label[] mainLabels;
        private Label[] auxLabels;
        private TextBox[] mainStartTextBoxes;
        private TextBox[] auxStartTextBoxes;
        private TextBox[] mainEndTextBoxes;
        private TextBox[] auxEndTextBoxes;
        /// <summary>
        /// Built on Load as main then aux box per enabled row, e.g. main1, aux1, main2, aux2; Enter
        /// cycles focus through this order.
        /// </summary>
        private IList<TextBox> enabledTextBoxes;

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(TestStartEndForm));

        /// <summary>
        /// Every other constructor chains here, so the control arrays and the force-close
        /// subscription exist for each instance.
        /// </summary>
        public TestStartEndForm() {
            InitializeComponent();
            ControlBox = false;
            TextBoxesCount = 3;
            endStates = false;
            mainLabels = new Label[] {main1Label, main2Label, main3Label};
            auxLabels = new Label[] {aux1Label, aux2Label, aux3Label};

            mainStartTextBoxes = new TextBox[] {main1StartTextBox, main2StartTextBox, main3StartTextBox};
            auxStartTextBoxes = new TextBox[] {aux1StartTextBox, aux2StartTextBox, aux3StartTextBox};

            mainEndTextBoxes = new TextBox[] {main1EndTextBox, main2EndTextBox, main3EndTextBox};
            auxEndTextBoxes = new TextBox[] {aux1EndTextBox, aux2EndTextBox, aux3EndTextBox};

            enabledTextBoxes = new List<TextBox>();
            completed = false;
            StartForceCloseHandler();
        }

        /// <summary>
        /// Start mode: allocates the output arrays sized to the meter count, so OK can write one
        /// entry per row.
        /// </summary>
        public TestStartEndForm(int waterMetersCount, IRegReader[] regReaders, bool[] disabled)
            : this() {
            endStates = false;
            WaterMetersCount = waterMetersCount;
            this.regReaders = regReaders;
            this.disabled = disabled;
            ShuffleTextBoxes();
            MainStartState = new double[waterMetersCount];
            AuxStartState = new double[waterMetersCount];
            MainStartStateStr = new string[waterMetersCount];
            AuxStartStateStr = new string[waterMetersCount];
        }

        /// <summary>
        /// End mode: throws if either start-string array is null or does not match
        /// waterMetersCount; the disabled array is not checked.
        /// </summary>
        public TestStartEndForm(int waterMetersCount, IRegReader[] regReaders,
                                string[] mainStartStateStr, string[] auxStartStateStr,
                                bool[] disabled, double refVolume,
                                double errLimLo, double errLimHi)
            : this() {
            endStates = true;
            WaterMetersCount = waterMetersCount;
            this.regReaders = regReaders;

            if (mainStartStateStr == null || mainStartStateStr.Length != waterMetersCount) {
                throw new Exception("Invalid 'mainStartStateStr' argument");
            }

            MainStartStateStr = mainStartStateStr;

            if (auxStartStateStr == null || auxStartStateStr.Length != waterMetersCount) {
                throw new Exception("Invalid 'auxStartStateStr' argument");
            }

            AuxStartStateStr = auxStartStateStr;
            this.disabled = disabled;
            this.refVolume = refVolume;
            warningLimLo = 2 * errLimLo;
            warningLimHi = 2 * errLimHi;
            ShuffleTextBoxes();
            MainEndState = new double[waterMetersCount];
            AuxEndState = new double[waterMetersCount];
        }

        /// <summary>
        /// Caps the group count at Data.CompoundWMsCount, e.g. a value of 2 leaves only groups 1
        /// and 2 to be shown.
        /// </summary>
        private void ShuffleTextBoxes() {
            if (Data.CompoundWMsCount < TextBoxesCount) {
                TextBoxesCount = Data.CompoundWMsCount;
            }
        }

        private void CycleEndForm_Load(object sender, EventArgs e) {
            Localize();

            // A row is made visible only for meters within WaterMetersCount, while group
            // visibility below depends only on TextBoxesCount, so with three groups and two meters
            // the third group appears empty.
            for (int i = 0; i < TextBoxesCount; i++) {
                if (i < WaterMetersCount) {
                    mainLabels[i].Visible = mainStartTextBoxes[i].Visible =
                    mainEndTextBoxes[i].Visible =
                    auxLabels[i].Visible = auxStartTextBoxes[i].Visible =
                    auxEndTextBoxes[i].Visible = true;
                }
            }

            if (TextBoxesCount >= 1) {
                groupBox1.Visible = true;
            }

            if (TextBoxesCount >= 2) {
                groupBox2.Visible = true;
            }

            if (TextBoxesCount >= 3) {
                groupBox3.Visible = true;
            }

            // Both branches walk the rows up to TextBoxesCount regardless of WaterMetersCount; OK
            // later reads only boxes that are both visible and enabled.
            if (endStates) {
                for (int i = 0; i < TextBoxesCount; i++) {
                    if (MainStartStateStr != null && i < MainStartStateStr.Length) {
                        mainStartTextBoxes[i].Text = MainStartStateStr[i];
                    }
                    if (AuxStartStateStr != null && i < AuxStartStateStr.Length) {
                        auxStartTextBoxes[i].Text = AuxStartStateStr[i];
                    }

                    // A disabled meter keeps its end boxes disabled and out of the Enter cycle.
                    if (disabled != null && i < disabled.Length && disabled[i]) {
                        mainEndTextBoxes[i].Enabled = false;
                        auxEndTextBoxes[i].Enabled = false;
                    } else {
                        mainEndTextBoxes[i].Enabled = true;
                        auxEndTextBoxes[i].Enabled = true;
                        enabledTextBoxes.Add(mainEndTextBoxes[i]);
                        enabledTextBoxes.Add(auxEndTextBoxes[i]);
                    }
                }
            } else {
                for (int i = 0; i < TextBoxesCount; i++) {
                    if (disabled != null && i < disabled.Length && disabled[i]) {
                        mainStartTextBoxes[i].Enabled = false;
                        auxStartTextBoxes[i].Enabled = false;
                    } else {
                        mainStartTextBoxes[i].Enabled = true;
                        auxStartTextBoxes[i].Enabled = true;
                        enabledTextBoxes.Add(mainStartTextBoxes[i]);
                        enabledTextBoxes.Add(auxStartTextBoxes[i]);
                    }
                }
            }
        }

        private void Localize() {
            Text = Strings.Water_Meter_States;
            groupBox1.Text = Strings.Water_Meter + " 1";
            groupBox2.Text = Strings.Water_Meter + " 2";
            groupBox3.Text = Strings.Water_Meter + " 3";

            // Only the label rows within TextBoxesCount are relabelled, matching the groups Load
            // can show.
            for (int i = 0; i < TextBoxesCount; i++) {
                mainLabels[i].Text = Strings.Main_;
                auxLabels[i].Text = Strings.Aux_;
            }

            startLabel.Text = Strings.Start;
            endLabel.Text = Strings.End;

            okButton.Text = Strings.OkBtnText;
        }

        /// <summary>
        /// Only visible and enabled boxes are read. If any parse throws, the message is logged and
        /// the method returns with the form open and Completed false, while values parsed before
        /// the failing box are already stored.
        /// </summary>
        private void okButton_Click(object sender, EventArgs eArgs) {
            try {
                if (endStates) {
                    // The bound stops the loop at the smaller of the meter count and the shown
                    // rows, so arrays sized to WaterMetersCount are never indexed past their end.
                    for (int i = 0; i < Math.Min(WaterMetersCount, TextBoxesCount); i++) {
                        if (mainEndTextBoxes[i].Visible && mainEndTextBoxes[i].Enabled) {
                            MainEndState[i] = Utils.ParseUDouble(mainEndTextBoxes[i].Text);
                        }

                        if (auxEndTextBoxes[i].Visible && auxEndTextBoxes[i].Enabled) {
                            AuxEndState[i] = Utils.ParseUDouble(auxEndTextBoxes[i].Text);
                        }
                    }
                } else {
                    for (int i = 0; i < Math.Min(WaterMetersCount, TextBoxesCount); i++) {
                        if (mainStartTextBoxes[i].Visible && mainStartTextBoxes[i].Enabled) {
                            MainStartStateStr[i] = mainStartTextBoxes[i].Text;
                            MainStartState[i] = Utils.ParseUDouble(mainStartTextBoxes[i].Text);
                        }

                        if (auxStartTextBoxes[i].Visible && auxStartTextBoxes[i].Enabled) {
                            AuxStartStateStr[i] = auxStartTextBoxes[i].Text;
                            AuxStartState[i] = Utils.ParseUDouble(auxStartTextBoxes[i].Text);
                        }
                    }
                }
            } catch (Exception ex) {
                log.ErrorFormat("Exception: {0}", ex.Message);
                return;
            }
            completed = true;
            Close();
        }

        /// <summary>
        /// Public, but already called by the parameterless constructor; a second call would add a
        /// second subscription.
        /// </summary>
        public void StartForceCloseHandler() {
            // The handler is added once per form instance and removed when the form is disposed.
            // Invoke moves the close onto the UI thread when the host raises the event from
            // another thread.
            EventHandler<EventArgs> forceCloseHandler = delegate(object sender, EventArgs args) {
                if (InvokeRequired) {
                    Invoke(new EventHandler<EventArgs>(OnForceClose), new object[] { sender, args });
                } else {
                    OnForceClose(sender, args);
                }
            };
            Bridge.CloseModelessFormHandler += forceCloseHandler;
            Disposed += (s, e) => Bridge.CloseModelessFormHandler -= forceCloseHandler;
        }

        /// <summary>
        /// Sets Cancel before closing, and Completed stays false, so the caller can tell a forced
        /// close from OK.
        /// </summary>
        private void OnForceClose(object sender, EventArgs args) {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void main1EndTextBox_TextChanged(object sender, EventArgs e) {}
        private void aux1EndTextBox_TextChanged(object sender, EventArgs e) {}
        private void main2EndTextBox_TextChanged(object sender, EventArgs e) {}
        private void aux2EndTextBox_TextChanged(object sender, EventArgs e) {}
        private void main3EndTextBox_TextChanged(object sender, EventArgs e) {}
        private void aux3EndTextBox_TextChanged(object sender, EventArgs e) {}

        /// <summary>
        /// The plus character acts like the OK button. Enter moves focus to the next enabled box
        /// and wraps, e.g. with four boxes Enter on index 3 focuses index (3 + 1) % 4 = 0. With
        /// fewer than two boxes, or a box not in the list, Enter does nothing.
        /// </summary>
        private void ProcKeyPress(object sender, KeyPressEventArgs e, TextBox currentFocusOwner) {
            if (e.KeyChar == '\x002b') {
                okButton_Click(sender, e);
            }

            if (e.KeyChar == '\x000d') {
                if (enabledTextBoxes.Count < 2) {
                    return;
                }

                for (int i = 0; i < enabledTextBoxes.Count; i++) {
                    if (enabledTextBoxes[i] == currentFocusOwner) {
                        enabledTextBoxes[(i + 1) % enabledTextBoxes.Count].Focus();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Each box gets its own handler that passes that box as the current focus owner, so
        /// ProcKeyPress can locate it in enabledTextBoxes.
        /// </summary>
        private void main1StartTextBox_KeyPress(object sndr, KeyPressEventArgs e) {
            ProcKeyPress(sndr, e, main1StartTextBox);
        }

        private void main2StartTextBox_KeyPress(object sndr, KeyPressEventArgs e) {
            ProcKeyPress(sndr, e, main2StartTextBox);
        }

        private void main3StartTextBox_KeyPress(object sndr, KeyPressEventArgs e) {
            ProcKeyPress(sndr, e, main3StartTextBox);
        }

        private void aux1StartTextBox_KeyPress(object sndr, KeyPressEventArgs e) {
            ProcKeyPress(sndr, e, aux1StartTextBox);
        }

        private void aux2StartTextBox_KeyPress(object sndr, KeyPressEventArgs e) {
            ProcKeyPress(sndr, e, aux2StartTextBox);
        }

        private void aux3StartTextBox_KeyPress(object sndr, KeyPressEventArgs e) {
            ProcKeyPress(sndr, e, aux3StartTextBox);
        }

        private void main1EndTextBox_KeyPress(object sndr, KeyPressEventArgs e) {
            ProcKeyPress(sndr, e, main1EndTextBox);
        }

        private void main2EndTextBox_KeyPress(object sndr, KeyPressEventArgs e) {
            ProcKeyPress(sndr, e, main2EndTextBox);
        }

        private void main3EndTextBox_KeyPress(object sndr, KeyPressEventArgs e) {
            ProcKeyPress(sndr, e, main3EndTextBox);
        }

        private void aux1EndTextBox_KeyPress(object sndr, KeyPressEventArgs e) {
            ProcKeyPress(sndr, e, aux1EndTextBox);
        }

        private void aux2EndTextBox_KeyPress(object sndr, KeyPressEventArgs e) {
            ProcKeyPress(sndr, e, aux2EndTextBox);
        }

        private void aux3EndTextBox_KeyPress(object sndr, KeyPressEventArgs e) {
            ProcKeyPress(sndr, e, aux3EndTextBox);
        }
    }
}
