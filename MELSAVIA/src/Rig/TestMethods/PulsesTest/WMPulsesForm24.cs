/*
 * Shows a top-most window with the live pulse count of up to 24 water meters during a pulses test,
 * each as a labelled text box plus a coloured status box painted on the form. The constructor that
 * takes the meter list packs the designer's fixed slots so each line of meters starts at a
 * spread-out slot, and records which meters are disabled. Progress events from the Bridge are
 * moved onto the UI thread, where the minimum and each meter's count are read from BatchRslts.
 * Redraw then writes the text and invalidates the status rectangles so Paint recolours them. A
 * close request from the Bridge closes the form, and both Bridge subscriptions are removed when
 * the form is disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Common;
using log4net;
using Results;
using Results.Entities;
using MELSAVIA.Resources;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UiBridge;
using Button = System.Windows.Forms.Button;
using Control = System.Windows.Forms.Control;
using static MELSAVIA.Rig.Sequences.ProcessData;


namespace MELSAVIA.Rig.TestMethods.PulsesTest
{
    public class WMPulsesForm24 : Form, IHasCompleted
    {
        /// <summary>
        /// Number of label and text box pairs built by the designer, and so the size of every slot
        /// array before packing.
        /// </summary>
        private const int MaxWMsCount = 24;
        private readonly int waterMetersCount; // Exact Water Meters Count.
        private readonly bool[] disabled; // Disabled value for each water meter.

        /// <summary>
        /// Number of slots in use. It is 24 until ShuffleTextBoxes packs the arrays down to the
        /// meter count, and Localize, Load and Redraw loop only over this many.
        /// </summary>
        private int textBoxesCount;
        private Label[] labels;
        private TextBox[] pulsesCountTextBox;
        /// <summary>
        /// Screen area of each slot's status box. It is reordered together with labels and text
        /// boxes, so index i in all three arrays always refers to the same meter.
        /// </summary>
        private Rectangle[] rects;

        /// <summary>
        /// Latest pulse count per meter position, indexed like BatchRslts meter positions rather
        /// than like designer slots.
        /// </summary>
        private double[] pulsesCount;
        /// <summary>
        /// Threshold that a count must reach for its status box to be drawn LightGreen.
        /// </summary>
        private double minPulsesCount;
        private bool completed;

        public bool Completed
        {
            get { return completed; }
        }

        public WMPulsesForm24()
        {
            // This must run before the arrays below are built, or they would be filled with null
            // references.
            InitializeComponent();
            // Hiding the control box leaves the close request from the run as the way to close the
            // window.
            ControlBox = false;
            
            // ShuffleTextBoxes compares against this value, so it must be set before the chained
            // constructor body runs.
            textBoxesCount = MaxWMsCount;
            
            labels = new Label[]
            {
                wmPulsesCountLabel1, wmPulsesCountLabel2, wmPulsesCountLabel3, wmPulsesCountLabel4,
                wmPulsesCountLabel5, wmPulsesCountLabel6, wmPulsesCountLabel7, wmPulsesCountLabel8,
                wmPulsesCountLabel9, wmPulsesCountLabel10, wmPulsesCountLabel11, wmPulsesCountLabel12,
                wmPulsesCountLabel13, wmPulsesCountLabel14, wmPulsesCountLabel15, wmPulsesCountLabel16,
                wmPulsesCountLabel17, wmPulsesCountLabel18, wmPulsesCountLabel19, wmPulsesCountLabel20,wmPulsesCountLabel21,wmPulsesCountLabel22,wmPulsesCountLabel23,wmPulsesCountLabel24
            };

            pulsesCountTextBox = new TextBox[]
            {
                wmPulsesCountTextBox1, wmPulsesCountTextBox2, wmPulsesCountTextBox3, wmPulsesCountTextBox4,
                wmPulsesCountTextBox5, wmPulsesCountTextBox6, wmPulsesCountTextBox7, wmPulsesCountTextBox8,
                wmPulsesCountTextBox9, wmPulsesCountTextBox10, wmPulsesCountTextBox11, wmPulsesCountTextBox12,
                wmPulsesCountTextBox13, wmPulsesCountTextBox14, wmPulsesCountTextBox15, wmPulsesCountTextBox16,
                wmPulsesCountTextBox17, wmPulsesCountTextBox18, wmPulsesCountTextBox19, wmPulsesCountTextBox20,wmPulsesCountTextBox21,wmPulsesCountTextBox22,wmPulsesCountTextBox23,wmPulsesCountTextBox24
            };

            // The status boxes sit to the right of each text box column. Text boxes end at x 198 +
            // 137 = 335 and 754 + 137 = 891, while the rects start at 350 and 907 and are 230
            // wide.
            rects = new Rectangle[MaxWMsCount];
            for (int i = 0; i < MaxWMsCount; i++)
            {
                // Slots fill column-major, 12 per column. For example, slot 13 is column 1, row 1,
                // so its rectangle is at (907, 72).
                int j = i % 12;
                int k = i / 12;
                rects[i] = new Rectangle(350 + k * 557, 25 + j * 47, 230, 37);
            }

            completed = false;
            // The default minimum is 1 until the first progress event supplies the real value.
            minPulsesCount = 1;
            // Both Bridge subscriptions are made here, so the parameterless constructor also takes
            // progress and close events.
            StartForceCloseHandler();
            // Progress events can arrive on a worker thread, so the handler is marshalled to the
            // UI thread before any control is touched.
            EventHandler<PulsesTestInProgressEventArgs> pulsesHandler = (sender, args) =>
            {
                if (InvokeRequired)
                {
                    // Invoke is synchronous, so the sending thread waits until the UI thread has
                    // applied the new counts.
                    Invoke(new EventHandler<PulsesTestInProgressEventArgs>(OnPulsesTestInProgress), sender, args);
                }
                else
                {
                    OnPulsesTestInProgress(sender, args);
                }
            };
            Bridge.PulsesTestInProgressHandler += pulsesHandler;
            // Unsubscribing on dispose stops the Bridge from calling into a form that no longer
            // exists.
            Disposed += (s, e) => Bridge.PulsesTestInProgressHandler -= pulsesHandler;
        }

        /// <summary>
        /// The chained constructor must run first so that the control arrays and rects exist before
        /// ShuffleTextBoxes rearranges them.
        /// </summary>
        public WMPulsesForm24(IList<IWaterMeter> waterMeters)
            : this()
        {
            // With the parameterless constructor this stays 0 and disabled stays null, so Paint
            // draws no status boxes.
            waterMetersCount = waterMeters.Count;
            ShuffleTextBoxes(waterMetersCount, Data.LineSize);
            disabled = new bool[waterMetersCount];
            pulsesCount = new double[waterMetersCount];
            for (int i = 0; i < waterMetersCount; i++)
            {
                disabled[i] = waterMeters[i].Disabled;
                // Every count starts at zero. An unmet minimum is drawn as Salmon from the first
                // paint.
                pulsesCount[i] = 0;
            }
        }

        /// <summary>
        /// Packs the first wmsCount slots of labels, text boxes and rects so that each line of
        /// lineSize meters starts at a spread-out slot. It runs only when fewer than 24 meters are
        /// present and lineSize is positive, and it leaves textBoxesCount equal to wmsCount.
        /// </summary>
        private void ShuffleTextBoxes(int wmsCount, int lineSize)
        {
            // With 24 meters, or a lineSize of 0 or less, the arrays keep the designer order and
            // textBoxesCount stays 24.
            if (wmsCount < textBoxesCount && lineSize > 0)
            {
                // This is the number of lines rounded up. For example, 8 meters with lineSize 4
                // give 2 lines.
                int fullLinesCount = (wmsCount + lineSize - 1) / lineSize;
                // This is the number of unused slots skipped after each line. For 8 meters on 2
                // lines it is (24 - 8) / 2 = 8, so line 0 uses slots 0..3 and line 1 uses slots
                // 12..15.
                int d = (textBoxesCount - wmsCount) / fullLinesCount;
                // Copying forward in place works because the source index i*lineSize + i*d + k is
                // never below the target j, so each source is read before it can be overwritten.
                for (int i = 0, j = 0; i < fullLinesCount; i++)
                {
                    // The j < wmsCount test ends the last line early when it is only partly
                    // filled, as with the two meters on the third line above.
                    for (int k = 0; k < lineSize && j < wmsCount; k++, j++)
                    {
                        // labels,textboxes,rectangles
                        // have to shift right,
                        // because of translation "from picture to picture text boxes" 
                        labels[j] = labels[i * lineSize + i * d + k];
                        pulsesCountTextBox[j] = pulsesCountTextBox[i * lineSize + i * d + k];
                        rects[j] = rects[i * lineSize + i * d + k];
                    }
                }

                // Slots past wmsCount keep the Visible = false set by the designer, because no
                // later loop reaches them.
                textBoxesCount = wmsCount;
            }
        }

        private void Localize()
        {
            Text = Strings.Water_Meter_States;
            for (int i = 0; i < textBoxesCount; i++)
            {
                // The number follows the packed position, so the control in slot j is labelled
                // WM(j + 1) whichever designer slot it came from.
                labels[i].Text = String.Format("WM{0} {1}", i + 1, Strings.Pulses);
            }
        }

        private void WMPulsesForm24_Load(object sender, EventArgs e)
        {
            Localize();
            for (int i = 0; i < textBoxesCount; i++)
            {
                // With the parameterless constructor, disabled is null and every slot is shown.
                // Otherwise only meters that are not disabled are shown.
                labels[i].Visible = pulsesCountTextBox[i].Visible = disabled == null || i >= disabled.Length || !disabled[i];
            }
            Redraw();
            // This runs after Redraw, so the boxes show "---" instead of zeros until the first
            // progress event arrives.
            for (int i = 0; i < textBoxesCount; i++)
            {
                pulsesCountTextBox[i].Text = "---";
            }
        }

        /// <summary>
        /// Takes the required minimum from every progress event. Only positions below both the
        /// meter count and BatchRslts.WMPositionsCount are read. A null result keeps the previous
        /// count for that meter.
        /// </summary>
        private void OnPulsesTestInProgress(object sender, PulsesTestInProgressEventArgs args)
        {
            String testName = args.TestName;
            // The minimum is stored before Redraw, so the Paint that Redraw triggers already
            // compares against the new threshold.
            minPulsesCount = args.MinPulsesCount;
            TestRslt meterBaseTestRslt = BatchRslts.GetTestRslt(testName, 0);
            // For example, with 10 meters and 8 result positions, only meters 0..7 are updated and
            // meters 8 and 9 keep their earlier counts.
            int limitedWaterMetersCount = Math.Min(waterMetersCount, BatchRslts.WMPositionsCount);
            for (int i = 0; i < limitedWaterMetersCount; i++)
            {
                MeterTestRslt mtr = BatchRslts.GetMeterTestRslt(testName, i);
                if (mtr != null)
                {
                    pulsesCount[i] = mtr.PulsesMeter;
                }
            }
            Redraw();
        }

        /// <summary>
        /// Invalidating each rect queues a Paint event, which recolours the status boxes to match
        /// the new counts.
        /// </summary>
        private void Redraw()
        {
            for (int i = 0; i < textBoxesCount; i++)
            {
                // F0 rounds to a whole number, so a count of 12.6 is shown as 13.
                pulsesCountTextBox[i].Text = pulsesCount[i].ToString("F0");
                // Only the status rectangles are invalidated, not the whole form, so the text
                // boxes are not repainted by this step.
                Invalidate(rects[i]);
            }
        }

        /// <summary>
        /// Draws the status box for each meter that is not disabled, using the rects chosen after
        /// the shuffle.
        /// </summary>
        private void WMPulsesForm24_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The loop runs over the meter count rather than textBoxesCount, and rects[i] is the
            // packed rect for meter i.
            for (int i = 0; i < waterMetersCount; i++)
            {
                if (!disabled[i])
                {
                    PaintOne(g, rects[i], pulsesCount[i], minPulsesCount);
                }
            }
        }

        /// <summary>
        /// Fills only the middle third of r. It uses LightGreen when value is at least limLo and
        /// Salmon otherwise.
        /// </summary>
        private void PaintOne(Graphics g, Rectangle r, double value, double limLo)
        {      //Salmon, LightGreen, Green

            // Each third is r.Width / 3 with integer division. For the 230-wide rects this is 76,
            // so the middle third covers x + 76 to x + 152.
            Rectangle rectangleRed = new Rectangle(r.Left, r.Top, r.Width / 3, r.Height);
            Rectangle rectangleYellow = new Rectangle(r.Left + r.Width / 3, r.Top, r.Width / 3, r.Height);
            Rectangle rectangleGreen = new Rectangle(r.Left + 2 * (r.Width / 3), r.Top, r.Width / 3, r.Height);
            Brush brushRed = new SolidBrush(Color.FromName("Salmon"));
            Brush brushYellow = new SolidBrush(Color.FromName("LightGreen"));
            Brush brushGreen = new SolidBrush(Color.FromName("Green"));
            // The test is inclusive, so a count equal to the minimum, such as 5 against 5, is
            // drawn LightGreen. Before the first event the counts are 0 against the default of 1,
            // so every box is Salmon.
            if (value >= limLo)
            {
                g.FillRectangle(brushYellow, rectangleYellow);
            }
            else
            {
                g.FillRectangle(brushRed, rectangleYellow);
            }
        }

        /// <summary>
        /// The close request may come from another thread. Invoke moves it onto the UI thread
        /// before the form closes.
        /// </summary>
        public void StartForceCloseHandler()
        {
            EventHandler<EventArgs> forceCloseHandler = (sender, args) =>
            {
                if (InvokeRequired)
                {
                    Invoke(new EventHandler<EventArgs>(OnForceClose), sender, args);
                }
                else
                {
                    OnForceClose(sender, args);
                }
            };
            Bridge.CloseModelessFormHandler += forceCloseHandler;
            Disposed += (s, e) => Bridge.CloseModelessFormHandler -= forceCloseHandler;
        }

        private void OnForceClose(object sender, EventArgs args)
        {
            // Cancel marks the closing as requested by the run rather than chosen by the user.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so this branch is skipped and
            // only the base disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out two columns of 12 label and text box pairs. Labels sit at x 33 and 589 and text
        /// boxes at x 198 and 754, about 46 px apart vertically. Every control starts hidden, and
        /// Load decides which ones to show.
        /// </summary>
        private void InitializeComponent()
        {
      this.wmPulsesCountTextBox2 = new System.Windows.Forms.TextBox();
      this.wmPulsesCountLabel2 = new System.Windows.Forms.Label();
      this.wmPulsesCountLabel1 = new System.Windows.Forms.Label();
      this.wmPulsesCountTextBox3 = new System.Windows.Forms.TextBox();
      this.wmPulsesCountLabel3 = new System.Windows.Forms.Label();
      this.wmPulsesCountTextBox4 = new System.Windows.Forms.TextBox();
      this.wmPulsesCountLabel4 = new System.Windows.Forms.Label();
      this.wmPulsesCountTextBox5 = new System.Windows.Forms.TextBox();
      this.wmPulsesCountLabel5 = new System.Windows.Forms.Label();
      this.wmPulsesCountTextBox6 = new System.Windows.Forms.TextBox();
      this.wmPulsesCountLabel6 = new System.Windows.Forms.Label();
      this.wmPulsesCountTextBox1 = new System.Windows.Forms.TextBox();
      this.wmPulsesCountTextBox7 = new System.Windows.Forms.TextBox();
      this.wmPulsesCountLabel7 = new System.Windows.Forms.Label();
      this.wmPulsesCountTextBox8 = new System.Windows.Forms.TextBox();
      this.wmPulsesCountLabel8 = new System.Windows.Forms.Label();
      this.wmPulsesCountTextBox9 = new System.Windows.Forms.TextBox();
      this.wmPulsesCountLabel9 = new System.Windows.Forms.Label();
      this.wmPulsesCountTextBox10 = new System.Windows.Forms.TextBox();
      this.wmPulsesCountLabel10 = new System.Windows.Forms.Label();
      this.wmPulsesCountTextBox12 = new System.Windows.Forms.TextBox();
      this.wmPulsesCountLabel12 = new System.Windows.Forms.Label();
      this.wmPulsesCountTextBox11 = new System.Windows.Forms.TextBox();
      this.wmPulsesCountLabel11 = new System.Windows.Forms.Label();
      this.wmPulsesCountTextBox24 = new System.Windows.Forms.TextBox();
      this.wmPulsesCountLabel24 = new System.Windows.Forms.Label();
      this.wmPulsesCountTextBox23 = new System.Windows.Forms.TextBox();
      this.wmPulsesCountLabel23 = new System.Windows.Forms.Label();
      this.wmPulsesCountTextBox22 = new System.Windows.Forms.TextBox();
      this.wmPulsesCountLabel22 = new System.Windows.Forms.Label();
      this.wmPulsesCountTextBox21 = new System.Windows.Forms.TextBox();
      this.wmPulsesCountLabel21 = new System.Windows.Forms.Label();
      this.wmPulsesCountTextBox20 = new System.Windows.Forms.TextBox();
      this.wmPulsesCountLabel20 = new System.Windows.Forms.Label();
      this.wmPulsesCountTextBox19 = new System.Windows.Forms.TextBox();
      this.wmPulsesCountLabel19 = new System.Windows.Forms.Label();
      this.wmPulsesCountTextBox18 = new System.Windows.Forms.TextBox();
      this.wmPulsesCountLabel18 = new System.Windows.Forms.Label();
      this.wmPulsesCountTextBox17 = new System.Windows.Forms.TextBox();
      this.wmPulsesCountLabel17 = new System.Windows.Forms.Label();
      this.wmPulsesCountTextBox16 = new System.Windows.Forms.TextBox();
      this.wmPulsesCountLabel16 = new System.Windows.Forms.Label();
      this.wmPulsesCountTextBox15 = new System.Windows.Forms.TextBox();
      this.wmPulsesCountLabel15 = new System.Windows.Forms.Label();
      this.wmPulsesCountTextBox14 = new System.Windows.Forms.TextBox();
      this.wmPulsesCountLabel14 = new System.Windows.Forms.Label();
      this.wmPulsesCountTextBox13 = new System.Windows.Forms.TextBox();
      this.wmPulsesCountLabel13 = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // wmPulsesCountTextBox2
      // 
      this.wmPulsesCountTextBox2.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.wmPulsesCountTextBox2.Location = new System.Drawing.Point(198, 74);
      this.wmPulsesCountTextBox2.Name = "wmPulsesCountTextBox2";
      this.wmPulsesCountTextBox2.Size = new System.Drawing.Size(137, 40);
      this.wmPulsesCountTextBox2.TabIndex = 1;
      this.wmPulsesCountTextBox2.Visible = false;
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
      // wmPulsesCountTextBox3
      // 
      this.wmPulsesCountTextBox3.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.wmPulsesCountTextBox3.Location = new System.Drawing.Point(198, 120);
      this.wmPulsesCountTextBox3.Name = "wmPulsesCountTextBox3";
      this.wmPulsesCountTextBox3.Size = new System.Drawing.Size(137, 40);
      this.wmPulsesCountTextBox3.TabIndex = 1;
      this.wmPulsesCountTextBox3.Visible = false;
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
      // wmPulsesCountTextBox4
      // 
      this.wmPulsesCountTextBox4.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.wmPulsesCountTextBox4.Location = new System.Drawing.Point(198, 166);
      this.wmPulsesCountTextBox4.Name = "wmPulsesCountTextBox4";
      this.wmPulsesCountTextBox4.Size = new System.Drawing.Size(137, 40);
      this.wmPulsesCountTextBox4.TabIndex = 1;
      this.wmPulsesCountTextBox4.Visible = false;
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
      // wmPulsesCountTextBox5
      // 
      this.wmPulsesCountTextBox5.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.wmPulsesCountTextBox5.Location = new System.Drawing.Point(198, 213);
      this.wmPulsesCountTextBox5.Name = "wmPulsesCountTextBox5";
      this.wmPulsesCountTextBox5.Size = new System.Drawing.Size(137, 40);
      this.wmPulsesCountTextBox5.TabIndex = 1;
      this.wmPulsesCountTextBox5.Visible = false;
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
      // wmPulsesCountTextBox6
      // 
      this.wmPulsesCountTextBox6.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.wmPulsesCountTextBox6.Location = new System.Drawing.Point(198, 259);
      this.wmPulsesCountTextBox6.Name = "wmPulsesCountTextBox6";
      this.wmPulsesCountTextBox6.Size = new System.Drawing.Size(137, 40);
      this.wmPulsesCountTextBox6.TabIndex = 1;
      this.wmPulsesCountTextBox6.Visible = false;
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
      // wmPulsesCountTextBox1
      // 
      this.wmPulsesCountTextBox1.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.wmPulsesCountTextBox1.Location = new System.Drawing.Point(198, 28);
      this.wmPulsesCountTextBox1.Name = "wmPulsesCountTextBox1";
      this.wmPulsesCountTextBox1.Size = new System.Drawing.Size(137, 40);
      this.wmPulsesCountTextBox1.TabIndex = 1;
      this.wmPulsesCountTextBox1.Visible = false;
      // 
      // wmPulsesCountTextBox7
      // 
      this.wmPulsesCountTextBox7.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.wmPulsesCountTextBox7.Location = new System.Drawing.Point(198, 305);
      this.wmPulsesCountTextBox7.Name = "wmPulsesCountTextBox7";
      this.wmPulsesCountTextBox7.Size = new System.Drawing.Size(137, 40);
      this.wmPulsesCountTextBox7.TabIndex = 9;
      this.wmPulsesCountTextBox7.Visible = false;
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
      // wmPulsesCountTextBox8
      // 
      this.wmPulsesCountTextBox8.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.wmPulsesCountTextBox8.Location = new System.Drawing.Point(198, 351);
      this.wmPulsesCountTextBox8.Name = "wmPulsesCountTextBox8";
      this.wmPulsesCountTextBox8.Size = new System.Drawing.Size(137, 40);
      this.wmPulsesCountTextBox8.TabIndex = 11;
      this.wmPulsesCountTextBox8.Visible = false;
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
      // wmPulsesCountTextBox9
      // 
      this.wmPulsesCountTextBox9.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.wmPulsesCountTextBox9.Location = new System.Drawing.Point(198, 397);
      this.wmPulsesCountTextBox9.Name = "wmPulsesCountTextBox9";
      this.wmPulsesCountTextBox9.Size = new System.Drawing.Size(137, 40);
      this.wmPulsesCountTextBox9.TabIndex = 13;
      this.wmPulsesCountTextBox9.Visible = false;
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
      // wmPulsesCountTextBox10
      // 
      this.wmPulsesCountTextBox10.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.wmPulsesCountTextBox10.Location = new System.Drawing.Point(198, 443);
      this.wmPulsesCountTextBox10.Name = "wmPulsesCountTextBox10";
      this.wmPulsesCountTextBox10.Size = new System.Drawing.Size(137, 40);
      this.wmPulsesCountTextBox10.TabIndex = 15;
      this.wmPulsesCountTextBox10.Visible = false;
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
      // wmPulsesCountTextBox12
      // 
      this.wmPulsesCountTextBox12.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.wmPulsesCountTextBox12.Location = new System.Drawing.Point(198, 535);
      this.wmPulsesCountTextBox12.Name = "wmPulsesCountTextBox12";
      this.wmPulsesCountTextBox12.Size = new System.Drawing.Size(137, 40);
      this.wmPulsesCountTextBox12.TabIndex = 19;
      this.wmPulsesCountTextBox12.Visible = false;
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
      // wmPulsesCountTextBox11
      // 
      this.wmPulsesCountTextBox11.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.wmPulsesCountTextBox11.Location = new System.Drawing.Point(198, 489);
      this.wmPulsesCountTextBox11.Name = "wmPulsesCountTextBox11";
      this.wmPulsesCountTextBox11.Size = new System.Drawing.Size(137, 40);
      this.wmPulsesCountTextBox11.TabIndex = 17;
      this.wmPulsesCountTextBox11.Visible = false;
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
      // wmPulsesCountTextBox24
      // 
      this.wmPulsesCountTextBox24.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.wmPulsesCountTextBox24.Location = new System.Drawing.Point(754, 535);
      this.wmPulsesCountTextBox24.Name = "wmPulsesCountTextBox24";
      this.wmPulsesCountTextBox24.Size = new System.Drawing.Size(137, 40);
      this.wmPulsesCountTextBox24.TabIndex = 43;
      this.wmPulsesCountTextBox24.Visible = false;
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
      // wmPulsesCountTextBox23
      // 
      this.wmPulsesCountTextBox23.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.wmPulsesCountTextBox23.Location = new System.Drawing.Point(754, 489);
      this.wmPulsesCountTextBox23.Name = "wmPulsesCountTextBox23";
      this.wmPulsesCountTextBox23.Size = new System.Drawing.Size(137, 40);
      this.wmPulsesCountTextBox23.TabIndex = 41;
      this.wmPulsesCountTextBox23.Visible = false;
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
      // wmPulsesCountTextBox22
      // 
      this.wmPulsesCountTextBox22.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.wmPulsesCountTextBox22.Location = new System.Drawing.Point(754, 443);
      this.wmPulsesCountTextBox22.Name = "wmPulsesCountTextBox22";
      this.wmPulsesCountTextBox22.Size = new System.Drawing.Size(137, 40);
      this.wmPulsesCountTextBox22.TabIndex = 39;
      this.wmPulsesCountTextBox22.Visible = false;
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
      // wmPulsesCountTextBox21
      // 
      this.wmPulsesCountTextBox21.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.wmPulsesCountTextBox21.Location = new System.Drawing.Point(754, 397);
      this.wmPulsesCountTextBox21.Name = "wmPulsesCountTextBox21";
      this.wmPulsesCountTextBox21.Size = new System.Drawing.Size(137, 40);
      this.wmPulsesCountTextBox21.TabIndex = 37;
      this.wmPulsesCountTextBox21.Visible = false;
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
      // wmPulsesCountTextBox20
      // 
      this.wmPulsesCountTextBox20.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.wmPulsesCountTextBox20.Location = new System.Drawing.Point(754, 351);
      this.wmPulsesCountTextBox20.Name = "wmPulsesCountTextBox20";
      this.wmPulsesCountTextBox20.Size = new System.Drawing.Size(137, 40);
      this.wmPulsesCountTextBox20.TabIndex = 35;
      this.wmPulsesCountTextBox20.Visible = false;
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
      // wmPulsesCountTextBox19
      // 
      this.wmPulsesCountTextBox19.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.wmPulsesCountTextBox19.Location = new System.Drawing.Point(754, 305);
      this.wmPulsesCountTextBox19.Name = "wmPulsesCountTextBox19";
      this.wmPulsesCountTextBox19.Size = new System.Drawing.Size(137, 40);
      this.wmPulsesCountTextBox19.TabIndex = 33;
      this.wmPulsesCountTextBox19.Visible = false;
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
      // wmPulsesCountTextBox18
      // 
      this.wmPulsesCountTextBox18.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.wmPulsesCountTextBox18.Location = new System.Drawing.Point(754, 259);
      this.wmPulsesCountTextBox18.Name = "wmPulsesCountTextBox18";
      this.wmPulsesCountTextBox18.Size = new System.Drawing.Size(137, 40);
      this.wmPulsesCountTextBox18.TabIndex = 27;
      this.wmPulsesCountTextBox18.Visible = false;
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
      // wmPulsesCountTextBox17
      // 
      this.wmPulsesCountTextBox17.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.wmPulsesCountTextBox17.Location = new System.Drawing.Point(754, 213);
      this.wmPulsesCountTextBox17.Name = "wmPulsesCountTextBox17";
      this.wmPulsesCountTextBox17.Size = new System.Drawing.Size(137, 40);
      this.wmPulsesCountTextBox17.TabIndex = 26;
      this.wmPulsesCountTextBox17.Visible = false;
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
      // wmPulsesCountTextBox16
      // 
      this.wmPulsesCountTextBox16.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.wmPulsesCountTextBox16.Location = new System.Drawing.Point(754, 166);
      this.wmPulsesCountTextBox16.Name = "wmPulsesCountTextBox16";
      this.wmPulsesCountTextBox16.Size = new System.Drawing.Size(137, 40);
      this.wmPulsesCountTextBox16.TabIndex = 30;
      this.wmPulsesCountTextBox16.Visible = false;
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
      // wmPulsesCountTextBox15
      // 
      this.wmPulsesCountTextBox15.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.wmPulsesCountTextBox15.Location = new System.Drawing.Point(754, 120);
      this.wmPulsesCountTextBox15.Name = "wmPulsesCountTextBox15";
      this.wmPulsesCountTextBox15.Size = new System.Drawing.Size(137, 40);
      this.wmPulsesCountTextBox15.TabIndex = 31;
      this.wmPulsesCountTextBox15.Visible = false;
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
      // wmPulsesCountTextBox14
      // 
      this.wmPulsesCountTextBox14.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.wmPulsesCountTextBox14.Location = new System.Drawing.Point(754, 74);
      this.wmPulsesCountTextBox14.Name = "wmPulsesCountTextBox14";
      this.wmPulsesCountTextBox14.Size = new System.Drawing.Size(137, 40);
      this.wmPulsesCountTextBox14.TabIndex = 28;
      this.wmPulsesCountTextBox14.Visible = false;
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
      // wmPulsesCountTextBox13
      // 
      this.wmPulsesCountTextBox13.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.wmPulsesCountTextBox13.Location = new System.Drawing.Point(754, 28);
      this.wmPulsesCountTextBox13.Name = "wmPulsesCountTextBox13";
      this.wmPulsesCountTextBox13.Size = new System.Drawing.Size(137, 40);
      this.wmPulsesCountTextBox13.TabIndex = 29;
      this.wmPulsesCountTextBox13.Visible = false;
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
      // WMPulsesForm24
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.DarkGray;
      this.ClientSize = new System.Drawing.Size(1267, 592);
      this.Controls.Add(this.wmPulsesCountTextBox24);
      this.Controls.Add(this.wmPulsesCountLabel24);
      this.Controls.Add(this.wmPulsesCountTextBox23);
      this.Controls.Add(this.wmPulsesCountLabel23);
      this.Controls.Add(this.wmPulsesCountTextBox22);
      this.Controls.Add(this.wmPulsesCountLabel22);
      this.Controls.Add(this.wmPulsesCountTextBox21);
      this.Controls.Add(this.wmPulsesCountLabel21);
      this.Controls.Add(this.wmPulsesCountTextBox20);
      this.Controls.Add(this.wmPulsesCountLabel20);
      this.Controls.Add(this.wmPulsesCountTextBox19);
      this.Controls.Add(this.wmPulsesCountLabel19);
      this.Controls.Add(this.wmPulsesCountTextBox18);
      this.Controls.Add(this.wmPulsesCountLabel18);
      this.Controls.Add(this.wmPulsesCountTextBox17);
      this.Controls.Add(this.wmPulsesCountLabel17);
      this.Controls.Add(this.wmPulsesCountTextBox16);
      this.Controls.Add(this.wmPulsesCountLabel16);
      this.Controls.Add(this.wmPulsesCountTextBox15);
      this.Controls.Add(this.wmPulsesCountLabel15);
      this.Controls.Add(this.wmPulsesCountTextBox14);
      this.Controls.Add(this.wmPulsesCountLabel14);
      this.Controls.Add(this.wmPulsesCountTextBox13);
      this.Controls.Add(this.wmPulsesCountLabel13);
      this.Controls.Add(this.wmPulsesCountTextBox12);
      this.Controls.Add(this.wmPulsesCountLabel12);
      this.Controls.Add(this.wmPulsesCountTextBox11);
      this.Controls.Add(this.wmPulsesCountLabel11);
      this.Controls.Add(this.wmPulsesCountTextBox10);
      this.Controls.Add(this.wmPulsesCountLabel10);
      this.Controls.Add(this.wmPulsesCountTextBox9);
      this.Controls.Add(this.wmPulsesCountLabel9);
      this.Controls.Add(this.wmPulsesCountTextBox8);
      this.Controls.Add(this.wmPulsesCountLabel8);
      this.Controls.Add(this.wmPulsesCountTextBox7);
      this.Controls.Add(this.wmPulsesCountLabel7);
      this.Controls.Add(this.wmPulsesCountTextBox6);
      this.Controls.Add(this.wmPulsesCountLabel6);
      this.Controls.Add(this.wmPulsesCountTextBox5);
      this.Controls.Add(this.wmPulsesCountLabel5);
      this.Controls.Add(this.wmPulsesCountTextBox4);
      this.Controls.Add(this.wmPulsesCountLabel4);
      this.Controls.Add(this.wmPulsesCountTextBox3);
      this.Controls.Add(this.wmPulsesCountLabel3);
      this.Controls.Add(this.wmPulsesCountTextBox2);
      this.Controls.Add(this.wmPulsesCountLabel2);
      this.Controls.Add(this.wmPulsesCountTextBox1);
      this.Controls.Add(this.wmPulsesCountLabel1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "WMPulsesForm24";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.Text = "Water Meter States";
      this.TopMost = true;
      this.Load += new System.EventHandler(this.WMPulsesForm24_Load);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.WMPulsesForm24_Paint);
      this.ResumeLayout(false);
      this.PerformLayout();

        }

        private static readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        private TextBox wmPulsesCountTextBox2;
        private Label wmPulsesCountLabel2;
        private Label wmPulsesCountLabel1;
        private TextBox wmPulsesCountTextBox3;
        private Label wmPulsesCountLabel3;
        private TextBox wmPulsesCountTextBox4;
        private Label wmPulsesCountLabel4;
        private TextBox wmPulsesCountTextBox5;
        private Label wmPulsesCountLabel5;
        private TextBox wmPulsesCountTextBox6;
        private Label wmPulsesCountLabel6;
        private TextBox wmPulsesCountTextBox1;
        private TextBox wmPulsesCountTextBox7;
        private Label wmPulsesCountLabel7;
        private TextBox wmPulsesCountTextBox8;
        private Label wmPulsesCountLabel8;
        private TextBox wmPulsesCountTextBox9;
        private Label wmPulsesCountLabel9;
        private TextBox wmPulsesCountTextBox10;
        private Label wmPulsesCountLabel10;
        private TextBox wmPulsesCountTextBox12;
        private Label wmPulsesCountLabel12;
        private TextBox wmPulsesCountTextBox11;
        private Label wmPulsesCountLabel11;
        private TextBox wmPulsesCountTextBox24;
        private Label wmPulsesCountLabel24;
        private TextBox wmPulsesCountTextBox23;
        private Label wmPulsesCountLabel23;
        private TextBox wmPulsesCountTextBox22;
        private Label wmPulsesCountLabel22;
        private TextBox wmPulsesCountTextBox21;
        private Label wmPulsesCountLabel21;
        private TextBox wmPulsesCountTextBox20;
        private Label wmPulsesCountLabel20;
        private TextBox wmPulsesCountTextBox19;
        private Label wmPulsesCountLabel19;
        private TextBox wmPulsesCountTextBox18;
        private Label wmPulsesCountLabel18;
        private TextBox wmPulsesCountTextBox17;
        private Label wmPulsesCountLabel17;
        private TextBox wmPulsesCountTextBox16;
        private Label wmPulsesCountLabel16;
        private TextBox wmPulsesCountTextBox15;
        private Label wmPulsesCountLabel15;
        private TextBox wmPulsesCountTextBox14;
        private Label wmPulsesCountLabel14;
        private TextBox wmPulsesCountTextBox13;
        private Label wmPulsesCountLabel13;

        /// <summary>
        /// This stays null because InitializeComponent adds no components that need a container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
