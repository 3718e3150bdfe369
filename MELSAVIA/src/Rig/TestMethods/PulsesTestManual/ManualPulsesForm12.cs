/*
 * Shows a dialog of up to twelve rows, each a label and a checkbox, where an operator confirms per
 * water meter that its pulse count is acceptable. The list constructor records each meter's
 * disabled flag and regroups the designer rows into lines through ShuffleTextBoxes. The Load
 * handler then localizes the live rows, shows those of enabled meters and clears their ticks. OK
 * copies the ticks into passed, sets Completed and closes, after which callers read GetPassed by
 * meter index. StartForceCloseHandler lets a bridge event close the form from any thread, and the
 * subscription is removed when the form is disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.TestMethods.PulsesTestManual
{
    public class ManualPulsesForm12 : Form, IHasCompleted, IHasGetPassed
    {
        /// <summary>  
        /// Returns whether the pulses count of water meter i was confirmed  
        /// </summary>  
        public bool GetPassed(int i)
        {
            // Out-of-range indexes report failure instead of throwing.
            if (i < 0 || i >= passed.Length)
            {
                return false;
            }
            return passed[i];
        }

        /// <summary>
        /// Stays false until okButton_Click runs and is never reset, so one instance reports at
        /// most one confirmation.
        /// </summary>
        public bool Completed
        {
            get => completed;
        }

        /// <summary>
        /// Matches the twelve label and checkbox pairs that InitializeComponent creates.
        /// </summary>
        const int MaxWMsCount = 12;

        /// <summary>
        /// Stays 0 when only the parameterless constructor runs.
        /// </summary>
        readonly int waterMetersCount;
        readonly bool[] disabled;
        /// <summary>
        /// Number of live rows: 12 until ShuffleTextBoxes lowers it to the meter count.
        /// </summary>
        int textBoxesCount;
        /// <summary>
        /// After ShuffleTextBoxes, entry i is the row of meter i, and entries at or past
        /// textBoxesCount are not used.
        /// </summary>
        Label[] labels;
        CheckBox[] pulsesCountOKCheckBox;
        bool[] passed;
        double[] pulsesCount;
        double minPulsesCount;
        bool completed;

        IContainer components = null;
        Button okButton;
        CheckBox pulsesCountOKCheckBox1;
        CheckBox pulsesCountOKCheckBox2;
        CheckBox pulsesCountOKCheckBox3;
        CheckBox pulsesCountOKCheckBox4;
        CheckBox pulsesCountOKCheckBox5;
        CheckBox pulsesCountOKCheckBox6;
        CheckBox pulsesCountOKCheckBox7;
        CheckBox pulsesCountOKCheckBox8;
        CheckBox pulsesCountOKCheckBox9;
        CheckBox pulsesCountOKCheckBox10;
        CheckBox pulsesCountOKCheckBox11;
        CheckBox pulsesCountOKCheckBox12;
        Label wmPulsesCountLabel1;
        Label wmPulsesCountLabel2;
        Label wmPulsesCountLabel3;
        Label wmPulsesCountLabel4;
        Label wmPulsesCountLabel5;
        Label wmPulsesCountLabel6;
        Label wmPulsesCountLabel7;
        Label wmPulsesCountLabel8;
        Label wmPulsesCountLabel9;
        Label wmPulsesCountLabel10;
        Label wmPulsesCountLabel11;
        Label wmPulsesCountLabel12;

        static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(ManualPulsesForm12));

        /// <summary>  
        /// ManualPulsesForm12 constructor  
        /// </summary>  
        public ManualPulsesForm12()
        {
            // Must run first, because the arrays built below capture the control fields that it
            // creates.
            InitializeComponent();
            // Hiding the control box leaves OK or a forced close as the only ways to dismiss the
            // form.
            ControlBox = false;
            textBoxesCount = MaxWMsCount;
            // Designer locations put control n above control n + 1, so array order is
            // top-to-bottom screen order.
            labels = new Label[] { wmPulsesCountLabel1, wmPulsesCountLabel2, wmPulsesCountLabel3, wmPulsesCountLabel4, wmPulsesCountLabel5,
                                    wmPulsesCountLabel6, wmPulsesCountLabel7, wmPulsesCountLabel8, wmPulsesCountLabel9, wmPulsesCountLabel10, wmPulsesCountLabel11,
                                    wmPulsesCountLabel12 };
            pulsesCountOKCheckBox = new CheckBox[] { pulsesCountOKCheckBox1, pulsesCountOKCheckBox2, pulsesCountOKCheckBox3, pulsesCountOKCheckBox4,
                                                     pulsesCountOKCheckBox5, pulsesCountOKCheckBox6, pulsesCountOKCheckBox7, pulsesCountOKCheckBox8, pulsesCountOKCheckBox9, pulsesCountOKCheckBox10,
                                                     pulsesCountOKCheckBox11, pulsesCountOKCheckBox12 };
            completed = false;

            // Neither pulsesCount nor this value is read by the form itself.
            minPulsesCount = 1;
        }

        /// <summary>  
        /// ManualPulsesForm12 constructor  
        /// </summary>  
        /// <param name="waterMeters">Connected water meters</param>  
        public ManualPulsesForm12(IList<IWaterMeter> waterMeters) : this()
        {
            waterMetersCount = waterMeters.Count;

            // Runs before disabled and passed exist and uses only the row arrays built by this().
            ShuffleTextBoxes(waterMetersCount, Data.LineSize);

            // One entry per connected meter, which may be fewer than the twelve rows.
            disabled = new bool[waterMetersCount];
            passed = new bool[waterMetersCount];
            for (int i = 0; i < waterMetersCount; i++)
            {
                // The flag is read once here, so the form keeps the value the meter had at
                // construction.
                disabled[i] = waterMeters[i].Disabled;
                passed[i] = false;
            }
        }

        /// <summary>
        /// Compacts the row arrays so that meter k maps to a designer slot grouped by lines,
        /// without moving any control on screen.
        /// </summary>
        void ShuffleTextBoxes(int wmsCount, int lineSize)
        {
            // With 12 or more meters, or no line size, the designer order is kept unchanged.
            if (wmsCount < textBoxesCount && lineSize > 0)
            {
                // Rows fill lines of lineSize, the last possibly partial, leaving a gap of unused slots between lines.
                // For example, 4 meters with lineSize 2 give 2 lines and a gap of (12 - 4) / 2 =
                // 4, so meters use slots 0, 1, 6 and 7.
                int linesCount = (wmsCount + lineSize - 1) / lineSize;
                // A partial last line also works: 5 meters with lineSize 2 give 3 lines and a gap
                // of (12 - 5) / 3 = 2, so meters use slots 0, 1, 4, 5 and 8.
                int groupSpace = (textBoxesCount - wmsCount) / linesCount;

                // k is the destination index and the running count of mapped meters.
                int k = 0;
                for (int i = 0; i < linesCount; i++)
                {
                    // The k bound ends the last, partial line once every meter is mapped.
                    for (int j = 0; j < lineSize && k < wmsCount; j++)
                    {
                        // The source index is never below k, so the in-place compaction reads each
                        // slot before any later step overwrites it.
                        labels[k] = labels[(i * lineSize) + (i * groupSpace) + j];
                        pulsesCountOKCheckBox[k] = pulsesCountOKCheckBox[(i * lineSize) + (i * groupSpace) + j];
                        k++;
                    }
                }
                // From here on, only the first wmsCount array entries are treated as live rows.
                textBoxesCount = wmsCount;
            }
        }

        void Localize()
        {
            Text = MELSAVIA.Resources.Strings.Water_Meter_States;
            for (int i = 0; i < textBoxesCount; i++)
            {
                // Numbers come from the compacted index, so the labels read 1 to n in a row even
                // when their slots have gaps.
                labels[i].Text = $"{MELSAVIA.Resources.Strings.Water_Meter} {i + 1}";
                pulsesCountOKCheckBox[i].Text = MELSAVIA.Resources.Strings.Pulses_count_is_OK;
            }
            okButton.Text = MELSAVIA.Resources.Strings.OkBtnText;
        }

        /// <summary>  
        /// Form load handler  
        /// </summary>  
        void WMPulsesForm12_Load(object sender, EventArgs e)
        {
            Localize();
            // Rows past textBoxesCount are not touched and keep the hidden state the designer gave
            // them.
            for (int i = 0; i < textBoxesCount; i++)
            {
                // With the parameterless constructor, disabled is null and every row is shown. A
                // disabled meter's row is hidden.
                labels[i].Visible = (disabled == null || i >= disabled.Length ? true : !disabled[i]);

                // Index i is both the row and the meter, because the compaction keeps meter order.
                pulsesCountOKCheckBox[i].Visible = (disabled == null || i >= disabled.Length ? true : !disabled[i]);

                // Boxes start unticked, so a hidden disabled meter can only be stored as failed.
                pulsesCountOKCheckBox[i].Checked = false;
            }
        }

        /// <summary>  
        /// OK button clicked, inputs are ok  
        /// </summary>  
        void okButton_Click(object sender, EventArgs e)
        {
            // Only positions that exist both here and in the batch results are copied. Any others
            // keep false.
            int minLength = Math.Min(waterMetersCount, MELSAVIA.Rig.Sequences.ProcessData.BatchRslts.WMPositionsCount);
            // Row i is meter i after compaction, so the tick maps straight to passed[i].
            for (int i = 0; i < minLength; i++)
            {
                passed[i] = pulsesCountOKCheckBox[i].Checked;
            }
            // Completed is set only on OK, so a forced close leaves it false.
            completed = true;
            Close();
        }

        /// <summary>  
        /// Starts force closing handler  
        /// </summary>  
        public void StartForceCloseHandler()
        {
            // The lambda is kept in a local so that the Disposed handler can remove this exact
            // delegate.
            EventHandler<EventArgs> forceCloseHandler = (sender, args) =>
            {
                if (InvokeRequired)
                {
                    // The bridge event may be raised on another thread, and controls must be
                    // closed on the thread that owns them.
                    Invoke(new EventHandler<EventArgs>(OnForceClose), new object[] { sender, args });
                    // Returning here stops OnForceClose from running a second time on the calling
                    // thread.
                    return;
                }

                OnForceClose(sender, args);
            };
            // Each call adds its own subscription, paired with its own removal on Disposed.
            MELSAVIA.UiBridge.Bridge.CloseModelessFormHandler += forceCloseHandler;
            // Without this removal, the bridge event would keep a reference to the disposed form
            // and try to close it again.
            Disposed += (s, e) => MELSAVIA.UiBridge.Bridge.CloseModelessFormHandler -= forceCloseHandler;
        }

        /// <summary>  
        /// Force closing handler  
        /// </summary>  
        void OnForceClose(object sender, EventArgs args)
        {
            // Cancel tells a modal caller that no confirmation was given. The passed values stay
            // false.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>  
        /// Clean up any resources being used.  
        /// </summary>  
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>  
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The controls added to Controls are released by base.Dispose, not through components.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds twelve rows of label and checkbox about 46 pixels apart, all hidden, plus the OK
        /// button. It also wires the Click and Load handlers, and TopMost keeps the dialog above
        /// other windows.
        /// </summary>
        void InitializeComponent()
        {
            this.okButton = new Button();
            this.pulsesCountOKCheckBox1 = new CheckBox();
            this.pulsesCountOKCheckBox2 = new CheckBox();
            this.pulsesCountOKCheckBox3 = new CheckBox();
            this.pulsesCountOKCheckBox4 = new CheckBox();
            this.pulsesCountOKCheckBox5 = new CheckBox();
            this.pulsesCountOKCheckBox6 = new CheckBox();
            this.pulsesCountOKCheckBox7 = new CheckBox();
            this.pulsesCountOKCheckBox8 = new CheckBox();
            this.pulsesCountOKCheckBox9 = new CheckBox();
            this.pulsesCountOKCheckBox10 = new CheckBox();
            this.pulsesCountOKCheckBox11 = new CheckBox();
            this.pulsesCountOKCheckBox12 = new CheckBox();
            this.wmPulsesCountLabel1 = new Label();
            this.wmPulsesCountLabel2 = new Label();
            this.wmPulsesCountLabel3 = new Label();
            this.wmPulsesCountLabel4 = new Label();
            this.wmPulsesCountLabel5 = new Label();
            this.wmPulsesCountLabel6 = new Label();
            this.wmPulsesCountLabel7 = new Label();
            this.wmPulsesCountLabel8 = new Label();
            this.wmPulsesCountLabel9 = new Label();
            this.wmPulsesCountLabel10 = new Label();
            this.wmPulsesCountLabel11 = new Label();
            this.wmPulsesCountLabel12 = new Label();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.okButton.ForeColor = Color.Black;
            this.okButton.Location = new Point(601, 28);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(98, 63);
            this.okButton.TabIndex = 7;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // pulsesCountOKCheckBox1
            // 
            this.pulsesCountOKCheckBox1.AutoSize = true;
            this.pulsesCountOKCheckBox1.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox1.Location = new Point(198, 35);
            this.pulsesCountOKCheckBox1.Name = "pulsesCountOKCheckBox1";
            this.pulsesCountOKCheckBox1.Size = new Size(207, 27);
            this.pulsesCountOKCheckBox1.TabIndex = 20;
            this.pulsesCountOKCheckBox1.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox1.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox1.Visible = false;
            // 
            // pulsesCountOKCheckBox2
            // 
            this.pulsesCountOKCheckBox2.AutoSize = true;
            this.pulsesCountOKCheckBox2.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox2.Location = new Point(198, 81);
            this.pulsesCountOKCheckBox2.Name = "pulsesCountOKCheckBox2";
            this.pulsesCountOKCheckBox2.Size = new Size(207, 27);
            this.pulsesCountOKCheckBox2.TabIndex = 21;
            this.pulsesCountOKCheckBox2.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox2.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox2.Visible = false;
            // 
            // pulsesCountOKCheckBox3
            // 
            this.pulsesCountOKCheckBox3.AutoSize = true;
            this.pulsesCountOKCheckBox3.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox3.Location = new Point(198, 127);
            this.pulsesCountOKCheckBox3.Name = "pulsesCountOKCheckBox3";
            this.pulsesCountOKCheckBox3.Size = new Size(207, 27);
            this.pulsesCountOKCheckBox3.TabIndex = 22;
            this.pulsesCountOKCheckBox3.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox3.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox3.Visible = false;
            // 
            // pulsesCountOKCheckBox4
            // 
            this.pulsesCountOKCheckBox4.AutoSize = true;
            this.pulsesCountOKCheckBox4.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox4.Location = new Point(198, 173);
            this.pulsesCountOKCheckBox4.Name = "pulsesCountOKCheckBox4";
            this.pulsesCountOKCheckBox4.Size = new Size(207, 27);
            this.pulsesCountOKCheckBox4.TabIndex = 23;
            this.pulsesCountOKCheckBox4.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox4.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox4.Visible = false;
            // 
            // pulsesCountOKCheckBox5
            // 
            this.pulsesCountOKCheckBox5.AutoSize = true;
            this.pulsesCountOKCheckBox5.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox5.Location = new Point(198, 220);
            this.pulsesCountOKCheckBox5.Name = "pulsesCountOKCheckBox5";
            this.pulsesCountOKCheckBox5.Size = new Size(207, 27);
            this.pulsesCountOKCheckBox5.TabIndex = 24;
            this.pulsesCountOKCheckBox5.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox5.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox5.Visible = false;
            // 
            // pulsesCountOKCheckBox6
            // 
            this.pulsesCountOKCheckBox6.AutoSize = true;
            this.pulsesCountOKCheckBox6.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox6.Location = new Point(198, 267);
            this.pulsesCountOKCheckBox6.Name = "pulsesCountOKCheckBox6";
            this.pulsesCountOKCheckBox6.Size = new Size(207, 27);
            this.pulsesCountOKCheckBox6.TabIndex = 25;
            this.pulsesCountOKCheckBox6.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox6.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox6.Visible = false;
            // 
            // pulsesCountOKCheckBox7
            // 
            this.pulsesCountOKCheckBox7.AutoSize = true;
            this.pulsesCountOKCheckBox7.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox7.Location = new Point(198, 313);
            this.pulsesCountOKCheckBox7.Name = "pulsesCountOKCheckBox7";
            this.pulsesCountOKCheckBox7.Size = new Size(207, 27);
            this.pulsesCountOKCheckBox7.TabIndex = 26;
            this.pulsesCountOKCheckBox7.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox7.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox7.Visible = false;
            // 
            // pulsesCountOKCheckBox8
            // 
            this.pulsesCountOKCheckBox8.AutoSize = true;
            this.pulsesCountOKCheckBox8.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox8.Location = new Point(198, 359);
            this.pulsesCountOKCheckBox8.Name = "pulsesCountOKCheckBox8";
            this.pulsesCountOKCheckBox8.Size = new Size(207, 27);
            this.pulsesCountOKCheckBox8.TabIndex = 27;
            this.pulsesCountOKCheckBox8.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox8.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox8.Visible = false;
            // 
            // pulsesCountOKCheckBox9
            // 
            this.pulsesCountOKCheckBox9.AutoSize = true;
            this.pulsesCountOKCheckBox9.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox9.Location = new Point(198, 404);
            this.pulsesCountOKCheckBox9.Name = "pulsesCountOKCheckBox9";
            this.pulsesCountOKCheckBox9.Size = new Size(207, 27);
            this.pulsesCountOKCheckBox9.TabIndex = 28;
            this.pulsesCountOKCheckBox9.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox9.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox9.Visible = false;
            // 
            // pulsesCountOKCheckBox10
            // 
            this.pulsesCountOKCheckBox10.AutoSize = true;
            this.pulsesCountOKCheckBox10.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox10.Location = new Point(198, 450);
            this.pulsesCountOKCheckBox10.Name = "pulsesCountOKCheckBox10";
            this.pulsesCountOKCheckBox10.Size = new Size(207, 27);
            this.pulsesCountOKCheckBox10.TabIndex = 29;
            this.pulsesCountOKCheckBox10.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox10.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox10.Visible = false;
            // 
            // pulsesCountOKCheckBox11
            // 
            this.pulsesCountOKCheckBox11.AutoSize = true;
            this.pulsesCountOKCheckBox11.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox11.Location = new Point(198, 496);
            this.pulsesCountOKCheckBox11.Name = "pulsesCountOKCheckBox11";
            this.pulsesCountOKCheckBox11.Size = new Size(207, 27);
            this.pulsesCountOKCheckBox11.TabIndex = 30;
            this.pulsesCountOKCheckBox11.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox11.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox11.Visible = false;
            // 
            // pulsesCountOKCheckBox12
            // 
            this.pulsesCountOKCheckBox12.AutoSize = true;
            this.pulsesCountOKCheckBox12.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.pulsesCountOKCheckBox12.Location = new Point(198, 542);
            this.pulsesCountOKCheckBox12.Name = "pulsesCountOKCheckBox12";
            this.pulsesCountOKCheckBox12.Size = new Size(207, 27);
            this.pulsesCountOKCheckBox12.TabIndex = 31;
            this.pulsesCountOKCheckBox12.Text = "Pulses count is OK";
            this.pulsesCountOKCheckBox12.UseVisualStyleBackColor = true;
            this.pulsesCountOKCheckBox12.Visible = false;
            // 
            // wmPulsesCountLabel1
            // 
            this.wmPulsesCountLabel1.AutoSize = true;
            this.wmPulsesCountLabel1.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel1.Location = new Point(33, 39);
            this.wmPulsesCountLabel1.Name = "wmPulsesCountLabel1";
            this.wmPulsesCountLabel1.Size = new Size(130, 23);
            this.wmPulsesCountLabel1.TabIndex = 0;
            this.wmPulsesCountLabel1.Text = "Pulses count";
            this.wmPulsesCountLabel1.Visible = false;
            // 
            // wmPulsesCountLabel2
            // 
            this.wmPulsesCountLabel2.AutoSize = true;
            this.wmPulsesCountLabel2.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel2.Location = new Point(33, 85);
            this.wmPulsesCountLabel2.Name = "wmPulsesCountLabel2";
            this.wmPulsesCountLabel2.Size = new Size(130, 23);
            this.wmPulsesCountLabel2.TabIndex = 0;
            this.wmPulsesCountLabel2.Text = "Pulses count";
            this.wmPulsesCountLabel2.Visible = false;
            // 
            // wmPulsesCountLabel3
            // 
            this.wmPulsesCountLabel3.AutoSize = true;
            this.wmPulsesCountLabel3.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel3.Location = new Point(33, 131);
            this.wmPulsesCountLabel3.Name = "wmPulsesCountLabel3";
            this.wmPulsesCountLabel3.Size = new Size(130, 23);
            this.wmPulsesCountLabel3.TabIndex = 0;
            this.wmPulsesCountLabel3.Text = "Pulses count";
            this.wmPulsesCountLabel3.Visible = false;
            // 
            // wmPulsesCountLabel4
            // 
            this.wmPulsesCountLabel4.AutoSize = true;
            this.wmPulsesCountLabel4.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel4.Location = new Point(33, 177);
            this.wmPulsesCountLabel4.Name = "wmPulsesCountLabel4";
            this.wmPulsesCountLabel4.Size = new Size(130, 23);
            this.wmPulsesCountLabel4.TabIndex = 0;
            this.wmPulsesCountLabel4.Text = "Pulses count";
            this.wmPulsesCountLabel4.Visible = false;
            // 
            // wmPulsesCountLabel5
            // 
            this.wmPulsesCountLabel5.AutoSize = true;
            this.wmPulsesCountLabel5.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel5.Location = new Point(33, 224);
            this.wmPulsesCountLabel5.Name = "wmPulsesCountLabel5";
            this.wmPulsesCountLabel5.Size = new Size(130, 23);
            this.wmPulsesCountLabel5.TabIndex = 0;
            this.wmPulsesCountLabel5.Text = "Pulses count";
            this.wmPulsesCountLabel5.Visible = false;
            // 
            // wmPulsesCountLabel6
            // 
            this.wmPulsesCountLabel6.AutoSize = true;
            this.wmPulsesCountLabel6.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel6.Location = new Point(33, 271);
            this.wmPulsesCountLabel6.Name = "wmPulsesCountLabel6";
            this.wmPulsesCountLabel6.Size = new Size(130, 23);
            this.wmPulsesCountLabel6.TabIndex = 0;
            this.wmPulsesCountLabel6.Text = "Pulses count";
            this.wmPulsesCountLabel6.Visible = false;
            // 
            // wmPulsesCountLabel7
            // 
            this.wmPulsesCountLabel7.AutoSize = true;
            this.wmPulsesCountLabel7.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel7.Location = new Point(33, 317);
            this.wmPulsesCountLabel7.Name = "wmPulsesCountLabel7";
            this.wmPulsesCountLabel7.Size = new Size(130, 23);
            this.wmPulsesCountLabel7.TabIndex = 8;
            this.wmPulsesCountLabel7.Text = "Pulses count";
            this.wmPulsesCountLabel7.Visible = false;
            // 
            // wmPulsesCountLabel8
            // 
            this.wmPulsesCountLabel8.AutoSize = true;
            this.wmPulsesCountLabel8.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel8.Location = new Point(33, 363);
            this.wmPulsesCountLabel8.Name = "wmPulsesCountLabel8";
            this.wmPulsesCountLabel8.Size = new Size(130, 23);
            this.wmPulsesCountLabel8.TabIndex = 10;
            this.wmPulsesCountLabel8.Text = "Pulses count";
            this.wmPulsesCountLabel8.Visible = false;
            // 
            // wmPulsesCountLabel9
            // 
            this.wmPulsesCountLabel9.AutoSize = true;
            this.wmPulsesCountLabel9.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel9.Location = new Point(33, 408);
            this.wmPulsesCountLabel9.Name = "wmPulsesCountLabel9";
            this.wmPulsesCountLabel9.Size = new Size(130, 23);
            this.wmPulsesCountLabel9.TabIndex = 12;
            this.wmPulsesCountLabel9.Text = "Pulses count";
            this.wmPulsesCountLabel9.Visible = false;
            // 
            // wmPulsesCountLabel10
            // 
            this.wmPulsesCountLabel10.AutoSize = true;
            this.wmPulsesCountLabel10.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel10.Location = new Point(33, 454);
            this.wmPulsesCountLabel10.Name = "wmPulsesCountLabel10";
            this.wmPulsesCountLabel10.Size = new Size(130, 23);
            this.wmPulsesCountLabel10.TabIndex = 14;
            this.wmPulsesCountLabel10.Text = "Pulses count";
            this.wmPulsesCountLabel10.Visible = false;
            // 
            // wmPulsesCountLabel11
            // 
            this.wmPulsesCountLabel11.AutoSize = true;
            this.wmPulsesCountLabel11.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel11.Location = new Point(33, 500);
            this.wmPulsesCountLabel11.Name = "wmPulsesCountLabel11";
            this.wmPulsesCountLabel11.Size = new Size(130, 23);
            this.wmPulsesCountLabel11.TabIndex = 16;
            this.wmPulsesCountLabel11.Text = "Pulses count";
            this.wmPulsesCountLabel11.Visible = false;
            // 
            // wmPulsesCountLabel12
            // 
            this.wmPulsesCountLabel12.AutoSize = true;
            this.wmPulsesCountLabel12.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.wmPulsesCountLabel12.Location = new Point(33, 546);
            this.wmPulsesCountLabel12.Name = "wmPulsesCountLabel12";
            this.wmPulsesCountLabel12.Size = new Size(130, 23);
            this.wmPulsesCountLabel12.TabIndex = 18;
            this.wmPulsesCountLabel12.Text = "Pulses count";
            this.wmPulsesCountLabel12.Visible = false;
            // 
            // ManualPulsesForm12
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.DarkGray;
            this.ClientSize = new Size(731, 592);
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
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "ManualPulsesForm12";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Text = "Water Meter States";
            this.TopMost = true;
            this.Load += new EventHandler(this.WMPulsesForm12_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
