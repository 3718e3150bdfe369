/*
 * Shows a fixed grid of 24 label and checkbox pairs, two columns of twelve, where the operator
 * ticks whether each meter's pulse count is acceptable, and turns the ticks into per-meter pass
 * flags. The constructor that takes the meter list builds the slot arrays, compacts them so that
 * slot i belongs to meter i, and records each meter's disabled flag. On load the form numbers the
 * used slots, hides the slots of disabled meters and unticks them. OK copies the ticks into passed
 * and sets Completed before closing. A close raised through the bridge event cancels instead and
 * leaves Completed as it was.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Resources;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.TestMethods.PulsesTestManual
{
    /// <summary>
    /// Dialog where the operator ticks, for each meter, whether its pulse count is acceptable.
    /// Completed and GetPassed report the result after the dialog closes.
    /// </summary>
    public class ManualPulsesForm24 : Form, IHasCompleted, IHasGetPassed
    {
        /// <summary>
        /// Equals the number of designer slots listed in the constructor arrays.
        /// </summary>
        private const int MaxWMsCount = 24;

        private readonly int waterMetersCount;
        private readonly bool[] disabled;
        /// <summary>
        /// Starts at all 24 slots; ShuffleTextBoxes lowers it to the meter count, and Localize and
        /// Load use it as their loop bound.
        /// </summary>
        private int textBoxesCount = MaxWMsCount;
        private Label[] labels;
        private CheckBox[] pulsesCountOKCheckBox;
        /// <summary>
        /// Indexed by meter position, with one entry per meter from the list constructor; only
        /// okButton_Click writes true into it.
        /// </summary>
        private bool[] passed;
        private double[] pulsesCount;
        private double minPulsesCount;
        /// <summary>
        /// Becomes true only in okButton_Click, so callers can tell a confirmed result from a
        /// forced close.
        /// </summary>
        private bool completed;
        private static readonly ILog log = LogManager.GetLogger(typeof (ManualPulsesForm24));

        /// <summary>
        /// An index outside the meter range reads as not passed rather than throwing.
        /// </summary>
        public bool GetPassed(int i)
        {
            if (i < 0 || i >= passed.Length) {
                return false;
            }
            return passed[i];
        }

        public bool Completed { get { return completed; } }

        /// <summary>
        /// Builds the slot arrays in meter order. ShuffleTextBoxes relies on that order and must
        /// run after this constructor.
        /// </summary>
        public ManualPulsesForm24()
        {
            InitializeComponent();
            // Removes the title-bar close box, so in this code the form closes through OK or the
            // bridge force-close handler.
            ControlBox = false;
            // Before compaction, index i holds designer control number i + 1, so index 12 is
            // wmPulsesCountLabel13 at the top of the right column.
            labels = new Label[]
                         {
                             wmPulsesCountLabel1, wmPulsesCountLabel2, wmPulsesCountLabel3, wmPulsesCountLabel4,
                             wmPulsesCountLabel5, wmPulsesCountLabel6, wmPulsesCountLabel7, wmPulsesCountLabel8, wmPulsesCountLabel9, wmPulsesCountLabel10, wmPulsesCountLabel11,
                             wmPulsesCountLabel12, wmPulsesCountLabel13, wmPulsesCountLabel14, wmPulsesCountLabel15,
                             wmPulsesCountLabel16, wmPulsesCountLabel17, wmPulsesCountLabel18, wmPulsesCountLabel19,
                             wmPulsesCountLabel20, wmPulsesCountLabel21, wmPulsesCountLabel22, wmPulsesCountLabel23,
                             wmPulsesCountLabel24
                         };
            // Must stay paired index for index with labels, because ShuffleTextBoxes moves both
            // arrays with the same indices.
            pulsesCountOKCheckBox = new CheckBox[]
                                        {
                                          pulsesCountOKCheckBox1,
                                          pulsesCountOKCheckBox2,
                                          pulsesCountOKCheckBox3,
                                          pulsesCountOKCheckBox4,
                                          pulsesCountOKCheckBox5,
                                          pulsesCountOKCheckBox6,
                                          pulsesCountOKCheckBox7,
                                          pulsesCountOKCheckBox8,
                                          pulsesCountOKCheckBox9,
                                          pulsesCountOKCheckBox10,
                                          pulsesCountOKCheckBox11,
                                          pulsesCountOKCheckBox12,
                                          pulsesCountOKCheckBox13,
                                          pulsesCountOKCheckBox14,
                                          pulsesCountOKCheckBox15,
                                          pulsesCountOKCheckBox16,
                                          pulsesCountOKCheckBox17,
                                          pulsesCountOKCheckBox18,
                                          pulsesCountOKCheckBox19,
                                          pulsesCountOKCheckBox20,
                                          pulsesCountOKCheckBox21,
                                          pulsesCountOKCheckBox22,
                                          pulsesCountOKCheckBox23,
                                          pulsesCountOKCheckBox24
                                        };
            completed = false;
            minPulsesCount = 1;
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the slot arrays exist before they are
        /// rearranged.
        /// </summary>
        public ManualPulsesForm24(IList<IWaterMeter> waterMeters)
            : this()
        {
            // A count of 24 or more leaves every designer slot in its original place.
            waterMetersCount = waterMeters.Count;
            ShuffleTextBoxes(waterMetersCount, Data.LineSize);
            // A meter's disabled flag is captured here, and later changes to it are not seen.
            // Every meter starts as not passed until OK is pressed.
            disabled = new bool[waterMetersCount];
            passed = new bool[waterMetersCount];
            for (int i = 0; i < waterMetersCount; ++i) {
                // Index i here matches slot i after compaction, which is how Load pairs a meter's
                // flag with its checkbox.
                disabled[i] = waterMeters[i].Disabled;
                passed[i] = false;
            }
        }

        /// <summary>
        /// Compacts the first slots of labels and checkboxes so that each group of lineSize meters
        /// starts at the top of a designer column. Example: 24 slots, 10 meters, lineSize 5 gives
        /// groups = 2 and space = (24 - 10) / 2 = 7. Group 0 takes slots 0..4 and group 1 takes
        /// slots 12..16, which is the top of the second column, and these land at 0..9.
        /// </summary>
        private void ShuffleTextBoxes(int wmsCount, int lineSize)
        {
            // With 24 or more meters, or a non-positive line size, the designer order is kept and
            // all 24 slots stay in use.
            if (wmsCount >= textBoxesCount || lineSize <= 0) return;

            // Ceiling division, so a partial last line still counts as a group.
            int groups = (wmsCount + lineSize - 1) / lineSize;
            // Spare slots are shared evenly between groups and rounded down. Example: 24 slots, 7
            // meters, lineSize 4 gives groups = 2 and space = (24 - 7) / 2 = 8. Because (groups -
            // 1) * space never exceeds 24 - wmsCount, the largest source index stays below 24.
            int space = (textBoxesCount - wmsCount) / groups;
            // The last group stops at wmsCount, so a partial last line copies only its meters.
            for (int i = 0, z = 0; i < groups; ++i) {
                for (int j = 0; j < lineSize && z < wmsCount; ++j) {
                    // Source slot: skip i full groups plus i gaps of space. In the 7-meter
                    // example, group 1 reads slots 12, 13 and 14.
                    int o = i * lineSize + i * space + j;
                    // Copying forward in place works because each source index is at or after its
                    // destination, so no source is overwritten before it is read. Slots past
                    // wmsCount keep their old references and are never touched again.
                    labels[z] = labels[o];
                    pulsesCountOKCheckBox[z] = pulsesCountOKCheckBox[o];
                    ++z;
                }
            }

            // From here on, Localize and Load touch only the first wmsCount slots.
            textBoxesCount = wmsCount;
        }   

        /// <summary>
        /// Numbers each visible slot 1..textBoxesCount, so the numbers follow meter order after
        /// compaction, not the designer position.
        /// </summary>
        private void Localize()
        {
            // Runs from Load, after the constructor, so textBoxesCount already reflects
            // compaction.
            Text = Resources.Strings.Water_Meter_States;

            for (int i = 0; i < textBoxesCount; ++i) {
                // Slot 0 shows the Water_Meter string followed by 1, and so on, whichever designer
                // control the slot now holds.
                labels[i].Text = String.Format("{0} {1}", Resources.Strings.Water_Meter, i + 1);
                pulsesCountOKCheckBox[i].Text = Resources.Strings.Pulses_count_is_OK;
            }

            okButton.Text = MELSAVIA.Resources.Strings.OkBtnText;
        }

        /// <summary>
        /// A null or shorter disabled array leaves the slot visible, so the parameterless
        /// constructor shows every slot. Checkboxes always start unticked, so a pass needs an
        /// explicit tick.
        /// </summary>
        private void WMPulsesForm24_Load(object sender, EventArgs e)
        {
            Localize();

            // Controls outside the first textBoxesCount slots keep the designer setting Visible =
            // false, so unused slots never appear.
            for (int i = 0; i < textBoxesCount; ++i) {
                labels[i].Visible = !(disabled != null && i < disabled.Length && disabled[i]);
                pulsesCountOKCheckBox[i].Visible = !(disabled != null && i < disabled.Length && disabled[i]);
                // A hidden slot is also unticked, and the operator cannot tick it, so a disabled
                // meter reads as not passed on OK.
                pulsesCountOKCheckBox[i].Checked = false;
             }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Only the lesser of the meter count and the batch position count is read. Meters
            // beyond that keep false.
            for (int i = 0, n = Math.Min(waterMetersCount, ProcessData.BatchRslts.WMPositionsCount); i < n; ++i) {
                // After compaction, checkbox slot i belongs to meter i, so the tick maps directly
                // to that meter's pass flag.
                passed[i] = pulsesCountOKCheckBox[i].Checked;
            }
            // Set before Close so callers that check Completed on closing see true. A forced close
            // never sets it.
            completed = true;
            Close();
        }

        /// <summary>
        /// The bridge event may be raised off the UI thread, so the handler marshals to the form's
        /// thread before closing.
        /// </summary>
        public void StartForceCloseHandler()
        {
            // The handler is held in a local so that the same delegate instance can be
            // unsubscribed on Disposed.
            EventHandler<EventArgs> forceCloseHandler = delegate (object sender, EventArgs args) {
                if (InvokeRequired) {
                    // Invoke blocks until OnForceClose has run on the UI thread, because form
                    // members may only be touched there.
                    Invoke(new EventHandler<EventArgs>(OnForceClose), new [] { sender, args });
                    return;
                }
                OnForceClose(sender, args);
            };
            Bridge.CloseModelessFormHandler += forceCloseHandler;
            // Unsubscribing when the form is disposed stops the bridge from calling a disposed
            // form. Each call to this method adds another subscription.
            Disposed += (s, e) => Bridge.CloseModelessFormHandler -= forceCloseHandler;
        }

        /// <summary>
        /// Cancel marks the close as not confirmed. The passed entries keep whatever they held, all
        /// false unless OK already ran.
        /// </summary>
        private void OnForceClose(object sender, EventArgs args)
        {
            // For a modal dialog, setting DialogResult closes it by itself. The Close call also
            // closes the form when it is shown modelessly.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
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
            this.wmPulsesCountLabel2 = new System.Windows.Forms.Label();
            this.wmPulsesCountLabel1 = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.wmPulsesCountLabel3 = new System.Windows.Forms.Label();
            this.wmPulsesCountLabel4 = new System.Windows.Forms.Label();
            this.wmPulsesCountLabel5 = new System.Windows.Forms.Label();
            this.wmPulsesCountLabel6 = new System.Windows.Forms.Label();
            this.wmPulsesCountLabel7 = new System.Windows.Forms.Label();
            this.wmPulsesCountLabel8 = new System.Windows.Forms.Label();
            this.wmPulsesCountLabel9 = new System.Windows.Forms.Label();
            this.wmPulsesCountLabel10 = new System.Windows.Forms.Label();
            this.wmPulsesCountLabel12 = new System.Windows.Forms.Label();
            this.wmPulsesCountLabel11 = new System.Windows.Forms.Label();
            this.wmPulsesCountLabel24 = new System.Windows.Forms.Label();
            this.wmPulsesCountLabel23 = new System.Windows.Forms.Label();
            this.wmPulsesCountLabel22 = new System.Windows.Forms.Label();
            this.wmPulsesCountLabel21 = new System.Windows.Forms.Label();
            this.wmPulsesCountLabel20 = new System.Windows.Forms.Label();
            this.wmPulsesCountLabel19 = new System.Windows.Forms.Label();
            this.wmPulsesCountLabel18 = new System.Windows.Forms.Label();
            this.wmPulsesCountLabel17 = new System.Windows.Forms.Label();
            this.wmPulsesCountLabel16 = new System.Windows.Forms.Label();
            this.wmPulsesCountLabel15 = new System.Windows.Forms.Label();
            this.wmPulsesCountLabel14 = new System.Windows.Forms.Label();
            this.wmPulsesCountLabel13 = new System.Windows.Forms.Label();
            this.pulsesCountOKCheckBox1 = new System.Windows.Forms.CheckBox();
            this.pulsesCountOKCheckBox12 = new System.Windows.Forms.CheckBox();
            this.pulsesCountOKCheckBox11 = new System.Windows.Forms.CheckBox();
            this.pulsesCountOKCheckBox10 = new System.Windows.Forms.CheckBox();
            this.pulsesCountOKCheckBox9 = new System.Windows.Forms.CheckBox();
            this.pulsesCountOKCheckBox8 = new System.Windows.Forms.CheckBox();
            this.pulsesCountOKCheckBox7 = new System.Windows.Forms.CheckBox();
            this.pulsesCountOKCheckBox6 = new System.Windows.Forms.CheckBox();
            this.pulsesCountOKCheckBox5 = new System.Windows.Forms.CheckBox();
            this.pulsesCountOKCheckBox4 = new System.Windows.Forms.CheckBox();
            this.pulsesCountOKCheckBox3 = new System.Windows.Forms.CheckBox();
            this.pulsesCountOKCheckBox2 = new System.Windows.Forms.CheckBox();
            this.pulsesCountOKCheckBox13 = new System.Windows.Forms.CheckBox();
            this.pulsesCountOKCheckBox14 = new System.Windows.Forms.CheckBox();
            this.pulsesCountOKCheckBox15 = new System.Windows.Forms.CheckBox();
            this.pulsesCountOKCheckBox16 = new System.Windows.Forms.CheckBox();
            this.pulsesCountOKCheckBox17 = new System.Windows.Forms.CheckBox();
            this.pulsesCountOKCheckBox18 = new System.Windows.Forms.CheckBox();
            this.pulsesCountOKCheckBox19 = new System.Windows.Forms.CheckBox();
            this.pulsesCountOKCheckBox20 = new System.Windows.Forms.CheckBox();
            this.pulsesCountOKCheckBox21 = new System.Windows.Forms.CheckBox();
            this.pulsesCountOKCheckBox22 = new System.Windows.Forms.CheckBox();
            this.pulsesCountOKCheckBox23 = new System.Windows.Forms.CheckBox();
            this.pulsesCountOKCheckBox24 = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // wmPulsesCountLabel2
            // 
            this.wmPulsesCountLabel2.AutoSize = true;
            this.wmPulsesCountLabel2.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel2.Location = new System.Drawing.Point(33, 85);
            this.wmPulsesCountLabel2.Name = "wmPulsesCountLabel2";
            this.wmPulsesCountLabel2.Size = new System.Drawing.Size(130, 23);
            this.wmPulsesCountLabel2.TabIndex = 0;
            this.wmPulsesCountLabel2.Text = "Pulses count";
            this.wmPulsesCountLabel2.Visible = false;
            // 
            // wmPulsesCountLabel1
            // 
            this.wmPulsesCountLabel1.AutoSize = true;
            this.wmPulsesCountLabel1.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel1.Location = new System.Drawing.Point(33, 39);
            this.wmPulsesCountLabel1.Name = "wmPulsesCountLabel1";
            this.wmPulsesCountLabel1.Size = new System.Drawing.Size(130, 23);
            this.wmPulsesCountLabel1.TabIndex = 0;
            this.wmPulsesCountLabel1.Text = "Pulses count";
            this.wmPulsesCountLabel1.Visible = false;
            // 
            // okButton
            // 
            this.okButton.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.okButton.ForeColor = System.Drawing.Color.Black;
            this.okButton.Location = new System.Drawing.Point(1157, 28);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(98, 63);
            this.okButton.TabIndex = 7;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // wmPulsesCountLabel3
            // 
            this.wmPulsesCountLabel3.AutoSize = true;
            this.wmPulsesCountLabel3.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel3.Location = new System.Drawing.Point(33, 131);
            this.wmPulsesCountLabel3.Name = "wmPulsesCountLabel3";
            this.wmPulsesCountLabel3.Size = new System.Drawing.Size(130, 23);
            this.wmPulsesCountLabel3.TabIndex = 0;
            this.wmPulsesCountLabel3.Text = "Pulses count";
            this.wmPulsesCountLabel3.Visible = false;
            // 
            // wmPulsesCountLabel4
            // 
            this.wmPulsesCountLabel4.AutoSize = true;
            this.wmPulsesCountLabel4.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel4.Location = new System.Drawing.Point(33, 177);
            this.wmPulsesCountLabel4.Name = "wmPulsesCountLabel4";
            this.wmPulsesCountLabel4.Size = new System.Drawing.Size(130, 23);
            this.wmPulsesCountLabel4.TabIndex = 0;
            this.wmPulsesCountLabel4.Text = "Pulses count";
            this.wmPulsesCountLabel4.Visible = false;
            // 
            // wmPulsesCountLabel5
            // 
            this.wmPulsesCountLabel5.AutoSize = true;
            this.wmPulsesCountLabel5.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel5.Location = new System.Drawing.Point(33, 224);
            this.wmPulsesCountLabel5.Name = "wmPulsesCountLabel5";
            this.wmPulsesCountLabel5.Size = new System.Drawing.Size(130, 23);
            this.wmPulsesCountLabel5.TabIndex = 0;
            this.wmPulsesCountLabel5.Text = "Pulses count";
            this.wmPulsesCountLabel5.Visible = false;
            // 
            // wmPulsesCountLabel6
            // 
            this.wmPulsesCountLabel6.AutoSize = true;
            this.wmPulsesCountLabel6.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel6.Location = new System.Drawing.Point(33, 271);
            this.wmPulsesCountLabel6.Name = "wmPulsesCountLabel6";
            this.wmPulsesCountLabel6.Size = new System.Drawing.Size(130, 23);
            this.wmPulsesCountLabel6.TabIndex = 0;
            this.wmPulsesCountLabel6.Text = "Pulses count";
            this.wmPulsesCountLabel6.Visible = false;
            // 
            // wmPulsesCountLabel7
            // 
            this.wmPulsesCountLabel7.AutoSize = true;
            this.wmPulsesCountLabel7.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel7.Location = new System.Drawing.Point(33, 317);
            this.wmPulsesCountLabel7.Name = "wmPulsesCountLabel7";
            this.wmPulsesCountLabel7.Size = new System.Drawing.Size(130, 23);
            this.wmPulsesCountLabel7.TabIndex = 8;
            this.wmPulsesCountLabel7.Text = "Pulses count";
            this.wmPulsesCountLabel7.Visible = false;
            // 
            // wmPulsesCountLabel8
            // 
            this.wmPulsesCountLabel8.AutoSize = true;
            this.wmPulsesCountLabel8.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel8.Location = new System.Drawing.Point(33, 363);
            this.wmPulsesCountLabel8.Name = "wmPulsesCountLabel8";
            this.wmPulsesCountLabel8.Size = new System.Drawing.Size(130, 23);
            this.wmPulsesCountLabel8.TabIndex = 10;
            this.wmPulsesCountLabel8.Text = "Pulses count";
            this.wmPulsesCountLabel8.Visible = false;
            // 
            // wmPulsesCountLabel9
            // 
            this.wmPulsesCountLabel9.AutoSize = true;
            this.wmPulsesCountLabel9.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel9.Location = new System.Drawing.Point(33, 408);
            this.wmPulsesCountLabel9.Name = "wmPulsesCountLabel9";
            this.wmPulsesCountLabel9.Size = new System.Drawing.Size(130, 23);
            this.wmPulsesCountLabel9.TabIndex = 12;
            this.wmPulsesCountLabel9.Text = "Pulses count";
            this.wmPulsesCountLabel9.Visible = false;
            // 
            // wmPulsesCountLabel10
            // 
            this.wmPulsesCountLabel10.AutoSize = true;
            this.wmPulsesCountLabel10.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel10.Location = new System.Drawing.Point(33, 454);
            this.wmPulsesCountLabel10.Name = "wmPulsesCountLabel10";
            this.wmPulsesCountLabel10.Size = new System.Drawing.Size(130, 23);
            this.wmPulsesCountLabel10.TabIndex = 14;
            this.wmPulsesCountLabel10.Text = "Pulses count";
            this.wmPulsesCountLabel10.Visible = false;
            // 
            // wmPulsesCountLabel12
            // 
            this.wmPulsesCountLabel12.AutoSize = true;
            this.wmPulsesCountLabel12.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel12.Location = new System.Drawing.Point(33, 546);
            this.wmPulsesCountLabel12.Name = "wmPulsesCountLabel12";
            this.wmPulsesCountLabel12.Size = new System.Drawing.Size(130, 23);
            this.wmPulsesCountLabel12.TabIndex = 18;
            this.wmPulsesCountLabel12.Text = "Pulses count";
            this.wmPulsesCountLabel12.Visible = false;
            // 
            // wmPulsesCountLabel11
            // 
            this.wmPulsesCountLabel11.AutoSize = true;
            this.wmPulsesCountLabel11.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel11.Location = new System.Drawing.Point(33, 500);
            this.wmPulsesCountLabel11.Name = "wmPulsesCountLabel11";
            this.wmPulsesCountLabel11.Size = new System.Drawing.Size(130, 23);
            this.wmPulsesCountLabel11.TabIndex = 16;
            this.wmPulsesCountLabel11.Text = "Pulses count";
            this.wmPulsesCountLabel11.Visible = false;
            // 
            // wmPulsesCountLabel24
            // 
            this.wmPulsesCountLabel24.AutoSize = true;
            this.wmPulsesCountLabel24.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel24.Location = new System.Drawing.Point(589, 546);
            this.wmPulsesCountLabel24.Name = "wmPulsesCountLabel24";
            this.wmPulsesCountLabel24.Size = new System.Drawing.Size(130, 23);
            this.wmPulsesCountLabel24.TabIndex = 42;
            this.wmPulsesCountLabel24.Text = "Pulses count";
            this.wmPulsesCountLabel24.Visible = false;
            // 
            // wmPulsesCountLabel23
            // 
            this.wmPulsesCountLabel23.AutoSize = true;
            this.wmPulsesCountLabel23.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel23.Location = new System.Drawing.Point(589, 500);
            this.wmPulsesCountLabel23.Name = "wmPulsesCountLabel23";
            this.wmPulsesCountLabel23.Size = new System.Drawing.Size(130, 23);
            this.wmPulsesCountLabel23.TabIndex = 40;
            this.wmPulsesCountLabel23.Text = "Pulses count";
            this.wmPulsesCountLabel23.Visible = false;
            // 
            // wmPulsesCountLabel22
            // 
            this.wmPulsesCountLabel22.AutoSize = true;
            this.wmPulsesCountLabel22.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel22.Location = new System.Drawing.Point(589, 454);
            this.wmPulsesCountLabel22.Name = "wmPulsesCountLabel22";
            this.wmPulsesCountLabel22.Size = new System.Drawing.Size(130, 23);
            this.wmPulsesCountLabel22.TabIndex = 38;
            this.wmPulsesCountLabel22.Text = "Pulses count";
            this.wmPulsesCountLabel22.Visible = false;
            // 
            // wmPulsesCountLabel21
            // 
            this.wmPulsesCountLabel21.AutoSize = true;
            this.wmPulsesCountLabel21.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel21.Location = new System.Drawing.Point(589, 408);
            this.wmPulsesCountLabel21.Name = "wmPulsesCountLabel21";
            this.wmPulsesCountLabel21.Size = new System.Drawing.Size(130, 23);
            this.wmPulsesCountLabel21.TabIndex = 36;
            this.wmPulsesCountLabel21.Text = "Pulses count";
            this.wmPulsesCountLabel21.Visible = false;
            // 
            // wmPulsesCountLabel20
            // 
            this.wmPulsesCountLabel20.AutoSize = true;
            this.wmPulsesCountLabel20.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel20.Location = new System.Drawing.Point(589, 363);
            this.wmPulsesCountLabel20.Name = "wmPulsesCountLabel20";
            this.wmPulsesCountLabel20.Size = new System.Drawing.Size(130, 23);
            this.wmPulsesCountLabel20.TabIndex = 34;
            this.wmPulsesCountLabel20.Text = "Pulses count";
            this.wmPulsesCountLabel20.Visible = false;
            // 
            // wmPulsesCountLabel19
            // 
            this.wmPulsesCountLabel19.AutoSize = true;
            this.wmPulsesCountLabel19.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel19.Location = new System.Drawing.Point(589, 317);
            this.wmPulsesCountLabel19.Name = "wmPulsesCountLabel19";
            this.wmPulsesCountLabel19.Size = new System.Drawing.Size(130, 23);
            this.wmPulsesCountLabel19.TabIndex = 32;
            this.wmPulsesCountLabel19.Text = "Pulses count";
            this.wmPulsesCountLabel19.Visible = false;
            // 
            // wmPulsesCountLabel18
            // 
            this.wmPulsesCountLabel18.AutoSize = true;
            this.wmPulsesCountLabel18.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel18.Location = new System.Drawing.Point(589, 271);
            this.wmPulsesCountLabel18.Name = "wmPulsesCountLabel18";
            this.wmPulsesCountLabel18.Size = new System.Drawing.Size(130, 23);
            this.wmPulsesCountLabel18.TabIndex = 23;
            this.wmPulsesCountLabel18.Text = "Pulses count";
            this.wmPulsesCountLabel18.Visible = false;
            // 
            // wmPulsesCountLabel17
            // 
            this.wmPulsesCountLabel17.AutoSize = true;
            this.wmPulsesCountLabel17.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel17.Location = new System.Drawing.Point(589, 224);
            this.wmPulsesCountLabel17.Name = "wmPulsesCountLabel17";
            this.wmPulsesCountLabel17.Size = new System.Drawing.Size(130, 23);
            this.wmPulsesCountLabel17.TabIndex = 22;
            this.wmPulsesCountLabel17.Text = "Pulses count";
            this.wmPulsesCountLabel17.Visible = false;
            // 
            // wmPulsesCountLabel16
            // 
            this.wmPulsesCountLabel16.AutoSize = true;
            this.wmPulsesCountLabel16.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel16.Location = new System.Drawing.Point(589, 177);
            this.wmPulsesCountLabel16.Name = "wmPulsesCountLabel16";
            this.wmPulsesCountLabel16.Size = new System.Drawing.Size(130, 23);
            this.wmPulsesCountLabel16.TabIndex = 21;
            this.wmPulsesCountLabel16.Text = "Pulses count";
            this.wmPulsesCountLabel16.Visible = false;
            // 
            // wmPulsesCountLabel15
            // 
            this.wmPulsesCountLabel15.AutoSize = true;
            this.wmPulsesCountLabel15.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel15.Location = new System.Drawing.Point(589, 131);
            this.wmPulsesCountLabel15.Name = "wmPulsesCountLabel15";
            this.wmPulsesCountLabel15.Size = new System.Drawing.Size(130, 23);
            this.wmPulsesCountLabel15.TabIndex = 20;
            this.wmPulsesCountLabel15.Text = "Pulses count";
            this.wmPulsesCountLabel15.Visible = false;
            // 
            // wmPulsesCountLabel14
            // 
            this.wmPulsesCountLabel14.AutoSize = true;
            this.wmPulsesCountLabel14.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel14.Location = new System.Drawing.Point(589, 85);
            this.wmPulsesCountLabel14.Name = "wmPulsesCountLabel14";
            this.wmPulsesCountLabel14.Size = new System.Drawing.Size(130, 23);
            this.wmPulsesCountLabel14.TabIndex = 25;
            this.wmPulsesCountLabel14.Text = "Pulses count";
            this.wmPulsesCountLabel14.Visible = false;
            // 
            // wmPulsesCountLabel13
            // 
            this.wmPulsesCountLabel13.AutoSize = true;
            this.wmPulsesCountLabel13.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel13.Location = new System.Drawing.Point(589, 39);
            this.wmPulsesCountLabel13.Name = "wmPulsesCountLabel13";
            this.wmPulsesCountLabel13.Size = new System.Drawing.Size(130, 23);
            this.wmPulsesCountLabel13.TabIndex = 24;
            this.wmPulsesCountLabel13.Text = "Pulses count";
            this.wmPulsesCountLabel13.Visible = false;
            // 
            // pulsesCountOKCheckBox1
            // 
            this.pulsesCountOKCheckBox1.AutoSize = true;
            this.pulsesCountOKCheckBox1.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox1.Location = new System.Drawing.Point(198, 35);
            this.pulsesCountOKCheckBox1.Name = "pulsesCountOKCheckBox1";
            this.pulsesCountOKCheckBox1.Size = new System.Drawing.Size(207, 27);
            this.pulsesCountOKCheckBox1.TabIndex = 44;
            this.pulsesCountOKCheckBox1.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox1.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox1.Visible = false;
            // 
            // pulsesCountOKCheckBox12
            // 
            this.pulsesCountOKCheckBox12.AutoSize = true;
            this.pulsesCountOKCheckBox12.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox12.Location = new System.Drawing.Point(198, 542);
            this.pulsesCountOKCheckBox12.Name = "pulsesCountOKCheckBox12";
            this.pulsesCountOKCheckBox12.Size = new System.Drawing.Size(207, 27);
            this.pulsesCountOKCheckBox12.TabIndex = 55;
            this.pulsesCountOKCheckBox12.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox12.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox12.Visible = false;
            // 
            // pulsesCountOKCheckBox11
            // 
            this.pulsesCountOKCheckBox11.AutoSize = true;
            this.pulsesCountOKCheckBox11.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox11.Location = new System.Drawing.Point(198, 496);
            this.pulsesCountOKCheckBox11.Name = "pulsesCountOKCheckBox11";
            this.pulsesCountOKCheckBox11.Size = new System.Drawing.Size(207, 27);
            this.pulsesCountOKCheckBox11.TabIndex = 54;
            this.pulsesCountOKCheckBox11.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox11.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox11.Visible = false;
            // 
            // pulsesCountOKCheckBox10
            // 
            this.pulsesCountOKCheckBox10.AutoSize = true;
            this.pulsesCountOKCheckBox10.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox10.Location = new System.Drawing.Point(198, 450);
            this.pulsesCountOKCheckBox10.Name = "pulsesCountOKCheckBox10";
            this.pulsesCountOKCheckBox10.Size = new System.Drawing.Size(207, 27);
            this.pulsesCountOKCheckBox10.TabIndex = 53;
            this.pulsesCountOKCheckBox10.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox10.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox10.Visible = false;
            // 
            // pulsesCountOKCheckBox9
            // 
            this.pulsesCountOKCheckBox9.AutoSize = true;
            this.pulsesCountOKCheckBox9.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox9.Location = new System.Drawing.Point(198, 404);
            this.pulsesCountOKCheckBox9.Name = "pulsesCountOKCheckBox9";
            this.pulsesCountOKCheckBox9.Size = new System.Drawing.Size(207, 27);
            this.pulsesCountOKCheckBox9.TabIndex = 52;
            this.pulsesCountOKCheckBox9.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox9.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox9.Visible = false;
            // 
            // pulsesCountOKCheckBox8
            // 
            this.pulsesCountOKCheckBox8.AutoSize = true;
            this.pulsesCountOKCheckBox8.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox8.Location = new System.Drawing.Point(198, 359);
            this.pulsesCountOKCheckBox8.Name = "pulsesCountOKCheckBox8";
            this.pulsesCountOKCheckBox8.Size = new System.Drawing.Size(207, 27);
            this.pulsesCountOKCheckBox8.TabIndex = 51;
            this.pulsesCountOKCheckBox8.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox8.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox8.Visible = false;
            // 
            // pulsesCountOKCheckBox7
            // 
            this.pulsesCountOKCheckBox7.AutoSize = true;
            this.pulsesCountOKCheckBox7.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox7.Location = new System.Drawing.Point(198, 313);
            this.pulsesCountOKCheckBox7.Name = "pulsesCountOKCheckBox7";
            this.pulsesCountOKCheckBox7.Size = new System.Drawing.Size(207, 27);
            this.pulsesCountOKCheckBox7.TabIndex = 50;
            this.pulsesCountOKCheckBox7.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox7.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox7.Visible = false;
            // 
            // pulsesCountOKCheckBox6
            // 
            this.pulsesCountOKCheckBox6.AutoSize = true;
            this.pulsesCountOKCheckBox6.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox6.Location = new System.Drawing.Point(198, 267);
            this.pulsesCountOKCheckBox6.Name = "pulsesCountOKCheckBox6";
            this.pulsesCountOKCheckBox6.Size = new System.Drawing.Size(207, 27);
            this.pulsesCountOKCheckBox6.TabIndex = 49;
            this.pulsesCountOKCheckBox6.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox6.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox6.Visible = false;
            // 
            // pulsesCountOKCheckBox5
            // 
            this.pulsesCountOKCheckBox5.AutoSize = true;
            this.pulsesCountOKCheckBox5.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox5.Location = new System.Drawing.Point(198, 220);
            this.pulsesCountOKCheckBox5.Name = "pulsesCountOKCheckBox5";
            this.pulsesCountOKCheckBox5.Size = new System.Drawing.Size(207, 27);
            this.pulsesCountOKCheckBox5.TabIndex = 48;
            this.pulsesCountOKCheckBox5.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox5.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox5.Visible = false;
            // 
            // pulsesCountOKCheckBox4
            // 
            this.pulsesCountOKCheckBox4.AutoSize = true;
            this.pulsesCountOKCheckBox4.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox4.Location = new System.Drawing.Point(198, 173);
            this.pulsesCountOKCheckBox4.Name = "pulsesCountOKCheckBox4";
            this.pulsesCountOKCheckBox4.Size = new System.Drawing.Size(207, 27);
            this.pulsesCountOKCheckBox4.TabIndex = 47;
            this.pulsesCountOKCheckBox4.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox4.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox4.Visible = false;
            // 
            // pulsesCountOKCheckBox3
            // 
            this.pulsesCountOKCheckBox3.AutoSize = true;
            this.pulsesCountOKCheckBox3.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox3.Location = new System.Drawing.Point(198, 127);
            this.pulsesCountOKCheckBox3.Name = "pulsesCountOKCheckBox3";
            this.pulsesCountOKCheckBox3.Size = new System.Drawing.Size(207, 27);
            this.pulsesCountOKCheckBox3.TabIndex = 46;
            this.pulsesCountOKCheckBox3.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox3.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox3.Visible = false;
            // 
            // pulsesCountOKCheckBox2
            // 
            this.pulsesCountOKCheckBox2.AutoSize = true;
            this.pulsesCountOKCheckBox2.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox2.Location = new System.Drawing.Point(198, 81);
            this.pulsesCountOKCheckBox2.Name = "pulsesCountOKCheckBox2";
            this.pulsesCountOKCheckBox2.Size = new System.Drawing.Size(207, 27);
            this.pulsesCountOKCheckBox2.TabIndex = 45;
            this.pulsesCountOKCheckBox2.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox2.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox2.Visible = false;
            // 
            // pulsesCountOKCheckBox13
            // 
            this.pulsesCountOKCheckBox13.AutoSize = true;
            this.pulsesCountOKCheckBox13.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox13.Location = new System.Drawing.Point(754, 35);
            this.pulsesCountOKCheckBox13.Name = "pulsesCountOKCheckBox13";
            this.pulsesCountOKCheckBox13.Size = new System.Drawing.Size(207, 27);
            this.pulsesCountOKCheckBox13.TabIndex = 56;
            this.pulsesCountOKCheckBox13.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox13.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox13.Visible = false;
            // 
            // pulsesCountOKCheckBox14
            // 
            this.pulsesCountOKCheckBox14.AutoSize = true;
            this.pulsesCountOKCheckBox14.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox14.Location = new System.Drawing.Point(754, 81);
            this.pulsesCountOKCheckBox14.Name = "pulsesCountOKCheckBox14";
            this.pulsesCountOKCheckBox14.Size = new System.Drawing.Size(207, 27);
            this.pulsesCountOKCheckBox14.TabIndex = 57;
            this.pulsesCountOKCheckBox14.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox14.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox14.Visible = false;
            // 
            // pulsesCountOKCheckBox15
            // 
            this.pulsesCountOKCheckBox15.AutoSize = true;
            this.pulsesCountOKCheckBox15.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox15.Location = new System.Drawing.Point(754, 127);
            this.pulsesCountOKCheckBox15.Name = "pulsesCountOKCheckBox15";
            this.pulsesCountOKCheckBox15.Size = new System.Drawing.Size(207, 27);
            this.pulsesCountOKCheckBox15.TabIndex = 58;
            this.pulsesCountOKCheckBox15.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox15.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox15.Visible = false;
            // 
            // pulsesCountOKCheckBox16
            // 
            this.pulsesCountOKCheckBox16.AutoSize = true;
            this.pulsesCountOKCheckBox16.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox16.Location = new System.Drawing.Point(754, 173);
            this.pulsesCountOKCheckBox16.Name = "pulsesCountOKCheckBox16";
            this.pulsesCountOKCheckBox16.Size = new System.Drawing.Size(207, 27);
            this.pulsesCountOKCheckBox16.TabIndex = 59;
            this.pulsesCountOKCheckBox16.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox16.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox16.Visible = false;
            // 
            // pulsesCountOKCheckBox17
            // 
            this.pulsesCountOKCheckBox17.AutoSize = true;
            this.pulsesCountOKCheckBox17.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox17.Location = new System.Drawing.Point(754, 220);
            this.pulsesCountOKCheckBox17.Name = "pulsesCountOKCheckBox17";
            this.pulsesCountOKCheckBox17.Size = new System.Drawing.Size(207, 27);
            this.pulsesCountOKCheckBox17.TabIndex = 60;
            this.pulsesCountOKCheckBox17.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox17.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox17.Visible = false;
            // 
            // pulsesCountOKCheckBox18
            // 
            this.pulsesCountOKCheckBox18.AutoSize = true;
            this.pulsesCountOKCheckBox18.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox18.Location = new System.Drawing.Point(754, 267);
            this.pulsesCountOKCheckBox18.Name = "pulsesCountOKCheckBox18";
            this.pulsesCountOKCheckBox18.Size = new System.Drawing.Size(207, 27);
            this.pulsesCountOKCheckBox18.TabIndex = 61;
            this.pulsesCountOKCheckBox18.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox18.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox18.Visible = false;
            // 
            // pulsesCountOKCheckBox19
            // 
            this.pulsesCountOKCheckBox19.AutoSize = true;
            this.pulsesCountOKCheckBox19.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox19.Location = new System.Drawing.Point(754, 313);
            this.pulsesCountOKCheckBox19.Name = "pulsesCountOKCheckBox19";
            this.pulsesCountOKCheckBox19.Size = new System.Drawing.Size(207, 27);
            this.pulsesCountOKCheckBox19.TabIndex = 62;
            this.pulsesCountOKCheckBox19.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox19.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox19.Visible = false;
            // 
            // pulsesCountOKCheckBox20
            // 
            this.pulsesCountOKCheckBox20.AutoSize = true;
            this.pulsesCountOKCheckBox20.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox20.Location = new System.Drawing.Point(754, 359);
            this.pulsesCountOKCheckBox20.Name = "pulsesCountOKCheckBox20";
            this.pulsesCountOKCheckBox20.Size = new System.Drawing.Size(207, 27);
            this.pulsesCountOKCheckBox20.TabIndex = 63;
            this.pulsesCountOKCheckBox20.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox20.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox20.Visible = false;
            // 
            // pulsesCountOKCheckBox21
            // 
            this.pulsesCountOKCheckBox21.AutoSize = true;
            this.pulsesCountOKCheckBox21.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox21.Location = new System.Drawing.Point(754, 404);
            this.pulsesCountOKCheckBox21.Name = "pulsesCountOKCheckBox21";
            this.pulsesCountOKCheckBox21.Size = new System.Drawing.Size(207, 27);
            this.pulsesCountOKCheckBox21.TabIndex = 64;
            this.pulsesCountOKCheckBox21.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox21.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox21.Visible = false;
            // 
            // pulsesCountOKCheckBox22
            // 
            this.pulsesCountOKCheckBox22.AutoSize = true;
            this.pulsesCountOKCheckBox22.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox22.Location = new System.Drawing.Point(754, 450);
            this.pulsesCountOKCheckBox22.Name = "pulsesCountOKCheckBox22";
            this.pulsesCountOKCheckBox22.Size = new System.Drawing.Size(207, 27);
            this.pulsesCountOKCheckBox22.TabIndex = 65;
            this.pulsesCountOKCheckBox22.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox22.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox22.Visible = false;
            // 
            // pulsesCountOKCheckBox23
            // 
            this.pulsesCountOKCheckBox23.AutoSize = true;
            this.pulsesCountOKCheckBox23.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox23.Location = new System.Drawing.Point(754, 496);
            this.pulsesCountOKCheckBox23.Name = "pulsesCountOKCheckBox23";
            this.pulsesCountOKCheckBox23.Size = new System.Drawing.Size(207, 27);
            this.pulsesCountOKCheckBox23.TabIndex = 66;
            this.pulsesCountOKCheckBox23.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox23.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox23.Visible = false;
            // 
            // pulsesCountOKCheckBox24
            // 
            this.pulsesCountOKCheckBox24.AutoSize = true;
            this.pulsesCountOKCheckBox24.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox24.Location = new System.Drawing.Point(754, 542);
            this.pulsesCountOKCheckBox24.Name = "pulsesCountOKCheckBox24";
            this.pulsesCountOKCheckBox24.Size = new System.Drawing.Size(207, 27);
            this.pulsesCountOKCheckBox24.TabIndex = 67;
            this.pulsesCountOKCheckBox24.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox24.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox24.Visible = false;
            // 
            // ManualPulsesForm24
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.ClientSize = new System.Drawing.Size(1267, 592);
            this.Controls.Add(this.pulsesCountOKCheckBox24);
            this.Controls.Add(this.pulsesCountOKCheckBox23);
            this.Controls.Add(this.pulsesCountOKCheckBox22);
            this.Controls.Add(this.pulsesCountOKCheckBox21);
            this.Controls.Add(this.pulsesCountOKCheckBox20);
            this.Controls.Add(this.pulsesCountOKCheckBox19);
            this.Controls.Add(this.pulsesCountOKCheckBox18);
            this.Controls.Add(this.pulsesCountOKCheckBox17);
            this.Controls.Add(this.pulsesCountOKCheckBox16);
            this.Controls.Add(this.pulsesCountOKCheckBox15);
            this.Controls.Add(this.pulsesCountOKCheckBox14);
            this.Controls.Add(this.pulsesCountOKCheckBox13);
            this.Controls.Add(this.pulsesCountOKCheckBox12);
            this.Controls.Add(this.pulsesCountOKCheckBox11);
            this.Controls.Add(this.pulsesCountOKCheckBox10);
            this.Controls.Add(this.pulsesCountOKCheckBox9);
            this.Controls.Add(this.pulsesCountOKCheckBox8);
            this.Controls.Add(this.pulsesCountOKCheckBox7);
            this.Controls.Add(this.pulsesCountOKCheckBox6);
            this.Controls.Add(this.pulsesCountOKCheckBox5);
            this.Controls.Add(this.pulsesCountOKCheckBox4);
            this.Controls.Add(this.pulsesCountOKCheckBox3);
            this.Controls.Add(this.pulsesCountOKCheckBox2);
            this.Controls.Add(this.pulsesCountOKCheckBox1);
            this.Controls.Add(this.wmPulsesCountLabel24);
            this.Controls.Add(this.wmPulsesCountLabel23);
            this.Controls.Add(this.wmPulsesCountLabel22);
            this.Controls.Add(this.wmPulsesCountLabel21);
            this.Controls.Add(this.wmPulsesCountLabel20);
            this.Controls.Add(this.wmPulsesCountLabel19);
            this.Controls.Add(this.wmPulsesCountLabel18);
            this.Controls.Add(this.wmPulsesCountLabel17);
            this.Controls.Add(this.wmPulsesCountLabel16);
            this.Controls.Add(this.wmPulsesCountLabel15);
            this.Controls.Add(this.wmPulsesCountLabel14);
            this.Controls.Add(this.wmPulsesCountLabel13);
            this.Controls.Add(this.wmPulsesCountLabel12);
            this.Controls.Add(this.wmPulsesCountLabel11);
            this.Controls.Add(this.wmPulsesCountLabel10);
            this.Controls.Add(this.wmPulsesCountLabel9);
            this.Controls.Add(this.wmPulsesCountLabel8);
            this.Controls.Add(this.wmPulsesCountLabel7);
            this.Controls.Add(this.wmPulsesCountLabel6);
            this.Controls.Add(this.wmPulsesCountLabel5);
            this.Controls.Add(this.wmPulsesCountLabel4);
            this.Controls.Add(this.wmPulsesCountLabel3);
            this.Controls.Add(this.wmPulsesCountLabel2);
            this.Controls.Add(this.wmPulsesCountLabel1);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ManualPulsesForm24";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Water Meter States";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.WMPulsesForm24_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// These are declared in designer order rather than meter order, and the constructor arrays
        /// impose the meter order.
        /// </summary>
        private System.Windows.Forms.Label wmPulsesCountLabel2;
        private System.Windows.Forms.Label wmPulsesCountLabel1;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Label wmPulsesCountLabel3;
        private System.Windows.Forms.Label wmPulsesCountLabel4;
        private System.Windows.Forms.Label wmPulsesCountLabel5;
        private System.Windows.Forms.Label wmPulsesCountLabel6;
        private System.Windows.Forms.Label wmPulsesCountLabel7;
        private System.Windows.Forms.Label wmPulsesCountLabel8;
        private System.Windows.Forms.Label wmPulsesCountLabel9;
        private System.Windows.Forms.Label wmPulsesCountLabel10;
        private System.Windows.Forms.Label wmPulsesCountLabel12;
        private System.Windows.Forms.Label wmPulsesCountLabel11;
        private System.Windows.Forms.Label wmPulsesCountLabel24;
        private System.Windows.Forms.Label wmPulsesCountLabel23;
        private System.Windows.Forms.Label wmPulsesCountLabel22;
        private System.Windows.Forms.Label wmPulsesCountLabel21;
        private System.Windows.Forms.Label wmPulsesCountLabel20;
        private System.Windows.Forms.Label wmPulsesCountLabel19;
        private System.Windows.Forms.Label wmPulsesCountLabel18;
        private System.Windows.Forms.Label wmPulsesCountLabel17;
        private System.Windows.Forms.Label wmPulsesCountLabel16;
        private System.Windows.Forms.Label wmPulsesCountLabel15;
        private System.Windows.Forms.Label wmPulsesCountLabel14;
        private System.Windows.Forms.Label wmPulsesCountLabel13;
        private System.Windows.Forms.CheckBox pulsesCountOKCheckBox1;
        private System.Windows.Forms.CheckBox pulsesCountOKCheckBox12;
        private System.Windows.Forms.CheckBox pulsesCountOKCheckBox11;
        private System.Windows.Forms.CheckBox pulsesCountOKCheckBox10;
        private System.Windows.Forms.CheckBox pulsesCountOKCheckBox9;
        private System.Windows.Forms.CheckBox pulsesCountOKCheckBox8;
        private System.Windows.Forms.CheckBox pulsesCountOKCheckBox7;
        private System.Windows.Forms.CheckBox pulsesCountOKCheckBox6;
        private System.Windows.Forms.CheckBox pulsesCountOKCheckBox5;
        private System.Windows.Forms.CheckBox pulsesCountOKCheckBox4;
        private System.Windows.Forms.CheckBox pulsesCountOKCheckBox3;
        private System.Windows.Forms.CheckBox pulsesCountOKCheckBox2;
        private System.Windows.Forms.CheckBox pulsesCountOKCheckBox13;
        private System.Windows.Forms.CheckBox pulsesCountOKCheckBox14;
        private System.Windows.Forms.CheckBox pulsesCountOKCheckBox15;
        private System.Windows.Forms.CheckBox pulsesCountOKCheckBox16;
        private System.Windows.Forms.CheckBox pulsesCountOKCheckBox17;
        private System.Windows.Forms.CheckBox pulsesCountOKCheckBox18;
        private System.Windows.Forms.CheckBox pulsesCountOKCheckBox19;
        private System.Windows.Forms.CheckBox pulsesCountOKCheckBox20;
        private System.Windows.Forms.CheckBox pulsesCountOKCheckBox21;
        private System.Windows.Forms.CheckBox pulsesCountOKCheckBox22;
        private System.Windows.Forms.CheckBox pulsesCountOKCheckBox23;
        private System.Windows.Forms.CheckBox pulsesCountOKCheckBox24;
    }
}
