/*
 * Shows one row per connected meter, in which the operator ticks a check box when that meter's
 * pulse count is right. GetPassed reports these ticks once the form is completed. The constructor
 * that takes the meter list maps the six designer rows onto the meters and records which meters
 * are disabled. Load then names the rows, hides the disabled meters and clears every tick. OK
 * copies the ticks and completes the form. A close request from the UI bridge, which reaches the
 * form only after StartForceCloseHandler, cancels it instead.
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
    /// <summary>
    /// Confirmation of the pulse counts of up to six water meters, one row per meter.
    /// </summary>
    public class ManualPulsesForm : Form, IHasCompleted, IHasGetPassed
    {
        /// <summary>  
        /// Returns whether the pulses count of water meter i was confirmed  
        /// </summary>  
        public bool GetPassed(int i)
        {
            // Indices outside the connected meters report false, as does any meter that was not
            // ticked.
            if (i < 0 || i >= passed.Length)
            {
                return false;
            }
            return passed[i];
        }

        public bool Completed
        {
            get => completed;
        }

        const int MaxWMsCount = 6;

        readonly int waterMetersCount;
        readonly bool[] disabled;
        /// <summary>
        /// Rows in use: 6 from the designer, cut down to the meter count when ShuffleTextBoxes
        /// remaps them.
        /// </summary>
        int textBoxesCount;
        /// <summary>
        /// Entry i of labels and of pulsesCountOKCheckBox is the row of meter i; both arrays start
        /// in designer order and are remapped together.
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
        Label wmPulsesCountLabel1;
        Label wmPulsesCountLabel2;
        Label wmPulsesCountLabel3;
        Label wmPulsesCountLabel4;
        Label wmPulsesCountLabel5;
        Label wmPulsesCountLabel6;

        static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(ManualPulsesForm));

        /// <summary>  
        /// ManualPulsesForm constructor  
        /// </summary>  
        public ManualPulsesForm()
        {
            InitializeComponent();
            ControlBox = false;
            textBoxesCount = MaxWMsCount;
            labels = new Label[] { wmPulsesCountLabel1, wmPulsesCountLabel2, wmPulsesCountLabel3, wmPulsesCountLabel4, wmPulsesCountLabel5,
                                    wmPulsesCountLabel6 };
            pulsesCountOKCheckBox = new CheckBox[] { pulsesCountOKCheckBox1, pulsesCountOKCheckBox2, pulsesCountOKCheckBox3, pulsesCountOKCheckBox4,
                                                     pulsesCountOKCheckBox5, pulsesCountOKCheckBox6 };
            completed = false;

            minPulsesCount = 1;
        }

        /// <summary>  
        /// ManualPulsesForm constructor  
        /// </summary>  
        /// <param name="waterMeters">Connected water meters</param>  
        public ManualPulsesForm(IList<IWaterMeter> waterMeters) : this()
        {
            waterMetersCount = waterMeters.Count;

            // This relies on the labels and check box arrays filled by the parameterless
            // constructor, which the this() chain runs first.
            ShuffleTextBoxes(waterMetersCount, Data.LineSize);

            // One entry per connected meter, which may be fewer than the six rows.
            disabled = new bool[waterMetersCount];
            passed = new bool[waterMetersCount];
            for (int i = 0; i < waterMetersCount; i++)
            {
                disabled[i] = waterMeters[i].Disabled;
                passed[i] = false;
            }
        }

        void ShuffleTextBoxes(int wmsCount, int lineSize)
        {
            // With 6 or more meters, or no line size, the designer order is kept unchanged.
            if (wmsCount < textBoxesCount && lineSize > 0)
            {
                // Rows fill whole lines of lineSize, leaving a gap of unused slots between lines.
                // For example, 4 meters with lineSize 2 give 2 lines and a gap of (6 - 4) / 2 =
                // 1, so meters use slots 0, 1, 3 and 4.
                int linesCount = (wmsCount + lineSize - 1) / lineSize;
                // The gap is rounded down: 3 meters with lineSize 2 give 2 lines and (6 - 3) / 2 =
                // 1, so the meters use slots 0, 1 and 3.
                int groupSpace = (textBoxesCount - wmsCount) / linesCount;

                int k = 0;
                for (int i = 0; i < linesCount; i++)
                {
                    for (int j = 0; j < lineSize && k < wmsCount; j++)
                    {
                        // The remap works in place because the source slot is never below k and
                        // grows with k, so no slot is overwritten before it is read.
                        labels[k] = labels[(i * lineSize) + (i * groupSpace) + j];
                        pulsesCountOKCheckBox[k] = pulsesCountOKCheckBox[(i * lineSize) + (i * groupSpace) + j];
                        k++;
                    }
                }
                // Localize and Load then touch only the meters' rows, and the unused rows keep
                // their designer state, which is hidden.
                textBoxesCount = wmsCount;
            }
        }

        void Localize()
        {
            Text = MELSAVIA.Resources.Strings.Water_Meter_States;
            for (int i = 0; i < textBoxesCount; i++)
            {
                labels[i].Text = $"{MELSAVIA.Resources.Strings.Water_Meter} {i + 1}";
                pulsesCountOKCheckBox[i].Text = MELSAVIA.Resources.Strings.Pulses_count_is_OK;
            }
            okButton.Text = MELSAVIA.Resources.Strings.OkBtnText;
        }

        /// <summary>  
        /// Form load handler  
        /// </summary>  
        void ManualPulsesForm_Load(object sender, EventArgs e)
        {
            Localize();
            for (int i = 0; i < textBoxesCount; i++)
            {
                // A row is shown unless its meter is disabled; without a meter list, as with the
                // parameterless constructor, all six rows are shown.
                labels[i].Visible = (disabled == null || i >= disabled.Length ? true : !disabled[i]);

                pulsesCountOKCheckBox[i].Visible = (disabled == null || i >= disabled.Length ? true : !disabled[i]);

                // The ticks are cleared on every load, so each confirmation has to be made anew.
                pulsesCountOKCheckBox[i].Checked = false;
            }
        }

        /// <summary>  
        /// OK button clicked, inputs are ok  
        /// </summary>  
        void okButton_Click(object sender, EventArgs e)
        {
            // Only as many ticks are copied as there are both meters and batch result positions;
            // the rest of passed stays false.
            int minLength = Math.Min(waterMetersCount, MELSAVIA.Rig.Sequences.ProcessData.BatchRslts.WMPositionsCount);
            for (int i = 0; i < minLength; i++)
            {
                passed[i] = pulsesCountOKCheckBox[i].Checked;
            }
            // Completed is set only here, after the ticks are copied, so closing the form in any
            // other way leaves it false.
            completed = true;
            Close();
        }

        /// <summary>  
        /// Starts force closing handler  
        /// </summary>  
        public void StartForceCloseHandler()
        {
            EventHandler<EventArgs> forceCloseHandler = (sender, args) =>
            {
                // When the event is raised on a thread other than the form's, the close is run on
                // the form's thread through Invoke.
                if (InvokeRequired)
                {
                    Invoke(new EventHandler<EventArgs>(OnForceClose), new object[] { sender, args });
                    return;
                }

                OnForceClose(sender, args);
            };
            MELSAVIA.UiBridge.Bridge.CloseModelessFormHandler += forceCloseHandler;
            // Unsubscribing when the form is disposed stops the bridge from calling into a
            // disposed form.
            Disposed += (s, e) => MELSAVIA.UiBridge.Bridge.CloseModelessFormHandler -= forceCloseHandler;
        }

        /// <summary>  
        /// Force closing handler  
        /// </summary>  
        void OnForceClose(object sender, EventArgs args)
        {
            // Marks the result as cancelled, and completed and passed are left as they were.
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
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            this.okButton = new Button();
            this.pulsesCountOKCheckBox1 = new CheckBox();
            this.pulsesCountOKCheckBox2 = new CheckBox();
            this.pulsesCountOKCheckBox3 = new CheckBox();
            this.pulsesCountOKCheckBox4 = new CheckBox();
            this.pulsesCountOKCheckBox5 = new CheckBox();
            this.pulsesCountOKCheckBox6 = new CheckBox();
            this.wmPulsesCountLabel1 = new Label();
            this.wmPulsesCountLabel2 = new Label();
            this.wmPulsesCountLabel3 = new Label();
            this.wmPulsesCountLabel4 = new Label();
            this.wmPulsesCountLabel5 = new Label();
            this.wmPulsesCountLabel6 = new Label();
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
            // ManualPulsesForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.DarkGray;
            this.ClientSize = new Size(731, 320);
            this.Controls.Add(this.pulsesCountOKCheckBox6);
            this.Controls.Add(this.pulsesCountOKCheckBox5);
            this.Controls.Add(this.pulsesCountOKCheckBox4);
            this.Controls.Add(this.pulsesCountOKCheckBox3);
            this.Controls.Add(this.pulsesCountOKCheckBox2);
            this.Controls.Add(this.pulsesCountOKCheckBox1);
            this.Controls.Add(this.wmPulsesCountLabel6);
            this.Controls.Add(this.wmPulsesCountLabel5);
            this.Controls.Add(this.wmPulsesCountLabel4);
            this.Controls.Add(this.wmPulsesCountLabel3);
            this.Controls.Add(this.wmPulsesCountLabel2);
            this.Controls.Add(this.wmPulsesCountLabel1);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "ManualPulsesForm";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Text = "Water Meter States";
            this.TopMost = true;
            this.Load += new EventHandler(this.ManualPulsesForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
