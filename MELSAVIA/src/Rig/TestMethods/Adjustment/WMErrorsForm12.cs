/*
 * Shows a live percentage error and a coloured gauge bar for each water meter while an adjustment
 * runs. The list constructor first runs the parameterless one, which gathers the twelve designer
 * label, text box and bar slots into arrays and subscribes to two Bridge events. It then caps the
 * meter count, packs the slots into lines when there are fewer meters than slots, and records
 * which meters are disabled. Each adjustment event reads limits and errors from BatchRslts on the
 * UI thread, and Redraw then updates the text and repaints the bars. OK marks the form completed,
 * a forced close ends it with Cancel, and Dispose detaches both event handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MELSAVIA.Resources;
using MELSAVIA.UiBridge;
using MELSAVIA.Rig.GenericDevices;
using Results.Entities;
using MELSAVIA.Rig.Sequences;
using Common;
using System.Collections.Generic;
using System.Linq;
using log4net;
using static MELSAVIA.Rig.Sequences.ProcessData;

namespace MELSAVIA.Rig.TestMethods.Adjustment
{
    /// <summary>
    /// Reports through Completed whether the operator confirmed with OK rather than the form being
    /// closed by a force close request.
    /// </summary>
    public class WMErrorsForm12 : Form, IHasCompleted
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(WMErrorsForm12));
        /// <summary>
        /// Number of label, text box and bar slots laid out in the designer; every slot array is
        /// built with this length.
        /// </summary>
        private const int MaxWMsCount = 12;
        /// <summary>
        /// Assigned only by the list constructor, so it stays 0 after the parameterless one and the
        /// paint loop then draws nothing.
        /// </summary>
        private readonly int waterMetersCount;
        private readonly bool[] disabled;
        /// <summary>
        /// Count of live leading entries in labels, errors and rects; it starts at the full slot
        /// count and ShuffleTextBoxes may lower it.
        /// </summary>
        private int textBoxesCount;
        private Label[] labels;
        private TextBox[] errors;
        private Rectangle[] rects;
        /// <summary>
        /// Latest error per meter position, indexed like the meters; a meter with no result yet
        /// keeps 0.
        /// </summary>
        private double[] error;
        /// <summary>
        /// Written by the adjustment handler and read by the paint handler, so the bars always use
        /// the limits of the last test received.
        /// </summary>
        private double errLimLo, errLimHi;
        private bool completed;
        /// <summary>
        /// Both delegates are kept in fields so that Dispose can remove the same instances it
        /// added.
        /// </summary>
        private EventHandler<AdjustmentInProgressEventArgs> adjustmentInProgressHandler;
        private EventHandler<EventArgs> forceCloseHandler;
        public bool Completed { get { return completed; } }

        public WMErrorsForm12()
        {
            InitializeComponent();
            // No control box, so the window closes only through OK or a forced close request.
            ControlBox = false;
            textBoxesCount = MaxWMsCount;
            // Array order defines meter order: index 0 is meter 1, which Localize labels "WM1".
            labels = new Label[] { wmErrorLabel1, wmErrorLabel2, wmErrorLabel3, wmErrorLabel4,
                wmErrorLabel5, wmErrorLabel6, wmErrorLabel7, wmErrorLabel8, wmErrorLabel9,
                wmErrorLabel10, wmErrorLabel11, wmErrorLabel12 };
            errors = new TextBox[] { wmErrorTextBox1, wmErrorTextBox2, wmErrorTextBox3, wmErrorTextBox4,
                wmErrorTextBox5, wmErrorTextBox6, wmErrorTextBox7, wmErrorTextBox8, wmErrorTextBox9,
                wmErrorTextBox10, wmErrorTextBox11, wmErrorTextBox12 };
            rects = new Rectangle[MaxWMsCount];
            for (int ind = 0; ind < MaxWMsCount; ind++)
            {
                // With MaxWMsCount as divisor, c is always 0, so all bars sit in one column 47 px
                // apart.
                int l = ind % MaxWMsCount;
                int c = ind / MaxWMsCount;
                // Bars start at x 350, to the right of the text boxes that end at x 335; for
                // example, index 2 gives a bar at y 119, 230 by 37 px.
                rects[ind] = new Rectangle(350 + c * 557, 25 + l * 47, 230, 37);
            }
            completed = false;
            StartForceCloseHandler();
            // Results arrive on other threads, so the handler marshals onto the UI thread before
            // touching controls.
            adjustmentInProgressHandler = (sender, args) =>
            {
                if (InvokeRequired)
                {
                    Invoke(new EventHandler<AdjustmentInProgressEventArgs>(OnAdjustmentInProgress), sender, args);
                    return;
                }
                OnAdjustmentInProgress(sender, args);
            };
            Bridge.AdjustmentInProgressHandler += adjustmentInProgressHandler;
        }

        /// <summary>
        /// Chaining to this() matters because ShuffleTextBoxes needs the arrays and textBoxesCount
        /// that the parameterless constructor sets up.
        /// </summary>
        public WMErrorsForm12(IList<IWaterMeter> waterMeters) : this()
        {
            // Capped by WMsCount as well as by the list length, so entries beyond either are never
            // read.
            waterMetersCount = Math.Min(WMsCount, waterMeters.Count);
            ShuffleTextBoxes(waterMetersCount, Data.LineSize);
            disabled = new bool[waterMetersCount];
            for (int ind = 0; ind < waterMetersCount; ind++)
            {
                // Always true after the cap above while WMsCount is at most MaxWMsCount; guards
                // the water meter list against larger counts.
                if (ind < MaxWMsCount)
                    disabled[ind] = waterMeters[ind].Disabled;
            }
            error = new double[waterMetersCount];
        }

        /// <summary>In case of waterMetersCount &lt; textBoxesCount, move labels and textboxes to fill the empty space</summary>
        private void ShuffleTextBoxes(int wmsCount, int lineSize)
        {
            // Runs only when there are fewer meters than slots; with a line size of zero or less
            // the layout is left unchanged.
            if(wmsCount < textBoxesCount && lineSize > 0)
            {
                // Number of lines, rounded up so a partly filled last line still counts.
                int linesCount = (wmsCount + lineSize - 1) / lineSize;
                // Integer division spreads the unused slots evenly over the lines; for example, 5
                // meters in lines of 3 gives 2 lines and space (12-5)/2 = 3, so slots 0-2 and 6-7
                // are kept.
                int space = (textBoxesCount - wmsCount) / linesCount;
                int ind = 0;
                for (int line = 0; line < linesCount; line++)
                {
                    for(int i = 0; i < lineSize && ind < wmsCount; i++)
                    {
                        // Picks controls from the full grid, skipping 'space' slots after each
                        // line, so the kept controls are spread across lines instead of packed at
                        // the top. Example: 8 meters, line size 4, 12 slots gives 2 lines and
                        // space 2, taking slots 0-3 and 6-9.
                        labels[ind] = labels[line * lineSize + line * space + i];
                        errors[ind] = errors[line * lineSize + line * space + i];
                        rects[ind] = rects[line * lineSize + line * space + i];
                        ind++;
                    }
                }
                // From here on only the first wmsCount entries of labels, errors and rects are
                // used.
                textBoxesCount = wmsCount;
            }
        }

        /// <summary>
        /// Labels are numbered by position after shuffling, so the kept slots read WM1, WM2 and so
        /// on with no gaps.
        /// </summary>
        private void Localize()
        {
            Text = Strings.Water_Meter_States;
            for (int ind = 0; ind < textBoxesCount; ind++)
                labels[ind].Text = string.Format("WM{0} {1}", ind + 1, Strings.Error_pct);
             okButton.Text = Strings.OkBtnText;
        }
        
        /// <summary>
        /// Runs after construction, so it sees the final shuffled arrays; the designer hides every
        /// label and text box, and this loop alone makes the enabled ones visible.
        /// </summary>
        private void WMErrorsForm12_Load(object sender, EventArgs e)
        {
            Localize();
            for (int ind = 0; ind < textBoxesCount; ind++ )
            {
                // Without a disabled array, or past its end, the meter is treated as enabled.
                labels[ind].Visible = errors[ind].Visible = disabled == null || ind >= disabled.Length || !disabled[ind];
                // Placeholder until the first result arrives; after that the text shows the error
                // with one decimal.
                errors[ind].Text = "---";
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Completed is set only by OK; a forced close leaves it false and sets DialogResult to
            // Cancel.
            completed = true;
            Close();
        }

        /// <summary>
        /// Always runs on the UI thread through the wrapper lambda; if BatchRslts has no result for
        /// the test name, limits, errors and display all stay as they were.
        /// </summary>
        private void OnAdjustmentInProgress(object sender, AdjustmentInProgressEventArgs args)
        {
            string testName = args.TestName;
            TestRslt testRslt = BatchRslts.GetTestRslt(testName);
            if (testRslt != null)
            {
                // The displayed limits are narrowed by the margin on both sides, so the middle
                // green third of the bar maps to the range inside the margins.
                errLimLo = testRslt.ErrLimLo() + testRslt.ErrLimMargin();
                errLimHi = testRslt.ErrLimHi() - testRslt.ErrLimMargin();
                // Only positions present both on this form and in the batch are read; meters with
                // no result keep their previous value.
                int nSeries = Math.Min(waterMetersCount, BatchRslts.WMPositionsCount);
                for (int ind = 0; ind < nSeries; ind++)
                {
                    MeterTestRslt meterTestRslt = BatchRslts.GetMeterTestRslt(testName, ind, CompoundMeterId.Any);
                    if (meterTestRslt != null)
                        error[ind] = meterTestRslt.Error;
                }
                // Limits and errors change together, so text and bars are refreshed after all
                // values are read.
                Redraw();
            }
        }

        /// <summary>
        /// Text is written only for live slots, and each slot's text and bar share one index, so
        /// meter ind shows in labels[ind], errors[ind] and rects[ind].
        /// </summary>
        private void Redraw()
        {
            for (int ind = 0; ind < textBoxesCount; ind++)
            {
                // "F1" gives one decimal in the current culture, for example -0.84 becomes "-0.8".
                errors[ind].Text = error[ind].ToString("F1");
                // Only the bar area is invalidated; the paint handler redraws each enabled bar
                // from the stored error and limits.
                Invalidate(rects[ind]);
            }
        }

        /// <summary>
        /// Each call draws every enabled bar, and Windows clips the output to the invalidated area,
        /// so only the areas Redraw asked for change on screen.
        /// </summary>
        private void WMErrorsForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics gr = e.Graphics;
            for (int ind = 0; ind < waterMetersCount; ind++)
            {
                // Disabled meters get no bar, matching their hidden label and text box.
                if (ind < MaxWMsCount && !disabled[ind])
                    PaintOne(gr, rects[ind], error[ind], errLimLo, errLimHi);
            }
        }

        private void PaintOne(Graphics g, Rectangle r, double value, double limLo, double limHi)
        {
            // The bar is split into three equal thirds: out of range, within limits, out of range,
            // with a thin centre mark.
            Rectangle rGood = new Rectangle(r.Left, r.Top, r.Width / 3, r.Height);
            Rectangle rMargin = new Rectangle(r.Left + r.Width / 3, r.Top, r.Width / 3, r.Height);
            Rectangle rBad = new Rectangle(r.Left + 2 * (r.Width / 3), r.Top, r.Width / 3, r.Height);
            // The centre mark is 3 px wide, starting one pixel left of the exact middle so that it
            // straddles it.
            Rectangle rCenter = new Rectangle(r.Left + r.Width / 2 - 1, r.Top, 3, r.Height);
            Brush brBad = new SolidBrush(Color.FromName("Salmon"));
            Brush brGood = new SolidBrush(Color.FromName("LightGreen"));
            Brush brCenter = new SolidBrush(Color.FromName("Green"));
            g.FillRectangle(brBad, rGood);
            g.FillRectangle(brGood, rMargin);
            g.FillRectangle(brBad, rBad);
            g.FillRectangle(brCenter, rCenter);

            int cx = r.Left + r.Width / 2;
            // For a 37 px bar, h is 12, so the pointer is a triangle 24 px wide at the top edge
            // with its tip 24 px down.
            int h = r.Height / 3;
            // Pointer offset from centre is width/6 per half-range of deviation from the midpoint
            // of the limits. Example: limits -2..2, value 1, width 230 gives 230*2/4/6 = 19 px
            // right; value 2 gives 38 px, the edge of the middle third.
            int shift = (int)(r.Width * (2.0 * value - limLo - limHi) / (limHi - limLo) / 6.0 + 0.5);
            // The pointer is drawn only when its whole base lies inside the bar; values far enough
            // out of range show no pointer at all.
            if (cx - h + shift >= r.Left && cx + h + shift < r.Left + r.Width)
            {
                Point[] p = new[] {
                    new Point(cx - h + shift, r.Top),
                    new Point(cx + h + shift, r.Top),
                    new Point(cx + shift, r.Top + 2 * r.Height / 3) };
                Brush br = new SolidBrush(Color.Black);
                g.FillPolygon(br, p);
            }
        }

        /// <summary>Handles the event that requires the form to be closed immediately</summary>
        public void StartForceCloseHandler()
        {
            // Invoked from the constructor; the request may come from another thread, so closing
            // is marshalled onto the UI thread.
            forceCloseHandler = (sender, args) =>
            {
                if (InvokeRequired)
                {
                    Invoke(new EventHandler<EventArgs>(OnForceClose), sender, args);
                    return;
                }
                OnForceClose(sender, args);
            };
            Bridge.CloseModelessFormHandler += forceCloseHandler;
        }

        /// <summary>Closes the form after receiving a force close request</summary>
        private void OnForceClose(object sender, EventArgs args)
        {
            // Setting Cancel first lets a caller tell a forced close apart from OK, which leaves
            // DialogResult untouched and sets Completed instead.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                // Detaching here stops Bridge from calling back into a disposed form after it
                // closes.
                Bridge.AdjustmentInProgressHandler -= adjustmentInProgressHandler;
                Bridge.CloseModelessFormHandler -= forceCloseHandler;
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Labels sit at x 33 and text boxes at x 198, in rows roughly 46 px apart; all start
        /// hidden, and their shown text is replaced by Localize and the Load handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.wmErrorTextBox2 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel2 = new System.Windows.Forms.Label();
            this.wmErrorLabel1 = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.wmErrorTextBox3 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel3 = new System.Windows.Forms.Label();
            this.wmErrorTextBox4 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel4 = new System.Windows.Forms.Label();
            this.wmErrorTextBox5 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel5 = new System.Windows.Forms.Label();
            this.wmErrorTextBox6 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel6 = new System.Windows.Forms.Label();
            this.wmErrorTextBox1 = new System.Windows.Forms.TextBox();
            this.wmErrorTextBox7 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel7 = new System.Windows.Forms.Label();
            this.wmErrorTextBox8 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel8 = new System.Windows.Forms.Label();
            this.wmErrorTextBox9 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel9 = new System.Windows.Forms.Label();
            this.wmErrorTextBox10 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel10 = new System.Windows.Forms.Label();
            this.wmErrorTextBox12 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel12 = new System.Windows.Forms.Label();
            this.wmErrorTextBox11 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel11 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // wmErrorTextBox2
            // 
            this.wmErrorTextBox2.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox2.Location = new System.Drawing.Point(198, 74);
            this.wmErrorTextBox2.Name = "wmErrorTextBox2";
            this.wmErrorTextBox2.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox2.TabIndex = 1;
            this.wmErrorTextBox2.Visible = false;
            // 
            // wmErrorLabel2
            // 
            this.wmErrorLabel2.AutoSize = true;
            this.wmErrorLabel2.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel2.Location = new System.Drawing.Point(33, 85);
            this.wmErrorLabel2.Name = "wmErrorLabel2";
            this.wmErrorLabel2.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel2.TabIndex = 0;
            this.wmErrorLabel2.Text = "Error [%]";
            this.wmErrorLabel2.Visible = false;
            // 
            // wmErrorLabel1
            // 
            this.wmErrorLabel1.AutoSize = true;
            this.wmErrorLabel1.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel1.Location = new System.Drawing.Point(33, 39);
            this.wmErrorLabel1.Name = "wmErrorLabel1";
            this.wmErrorLabel1.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel1.TabIndex = 0;
            this.wmErrorLabel1.Text = "Error [%]";
            this.wmErrorLabel1.Visible = false;
            // 
            // okButton
            // 
            this.okButton.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.okButton.ForeColor = System.Drawing.Color.Black;
            this.okButton.Location = new System.Drawing.Point(601, 28);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(98, 63);
            this.okButton.TabIndex = 7;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // wmErrorTextBox3
            // 
            this.wmErrorTextBox3.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox3.Location = new System.Drawing.Point(198, 120);
            this.wmErrorTextBox3.Name = "wmErrorTextBox3";
            this.wmErrorTextBox3.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox3.TabIndex = 1;
            this.wmErrorTextBox3.Visible = false;
            // 
            // wmErrorLabel3
            // 
            this.wmErrorLabel3.AutoSize = true;
            this.wmErrorLabel3.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel3.Location = new System.Drawing.Point(33, 131);
            this.wmErrorLabel3.Name = "wmErrorLabel3";
            this.wmErrorLabel3.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel3.TabIndex = 0;
            this.wmErrorLabel3.Text = "Error [%]";
            this.wmErrorLabel3.Visible = false;
            // 
            // wmErrorTextBox4
            // 
            this.wmErrorTextBox4.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox4.Location = new System.Drawing.Point(198, 166);
            this.wmErrorTextBox4.Name = "wmErrorTextBox4";
            this.wmErrorTextBox4.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox4.TabIndex = 1;
            this.wmErrorTextBox4.Visible = false;
            // 
            // wmErrorLabel4
            // 
            this.wmErrorLabel4.AutoSize = true;
            this.wmErrorLabel4.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel4.Location = new System.Drawing.Point(33, 177);
            this.wmErrorLabel4.Name = "wmErrorLabel4";
            this.wmErrorLabel4.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel4.TabIndex = 0;
            this.wmErrorLabel4.Text = "Error [%]";
            this.wmErrorLabel4.Visible = false;
            // 
            // wmErrorTextBox5
            // 
            this.wmErrorTextBox5.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox5.Location = new System.Drawing.Point(198, 213);
            this.wmErrorTextBox5.Name = "wmErrorTextBox5";
            this.wmErrorTextBox5.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox5.TabIndex = 1;
            this.wmErrorTextBox5.Visible = false;
            // 
            // wmErrorLabel5
            // 
            this.wmErrorLabel5.AutoSize = true;
            this.wmErrorLabel5.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel5.Location = new System.Drawing.Point(33, 224);
            this.wmErrorLabel5.Name = "wmErrorLabel5";
            this.wmErrorLabel5.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel5.TabIndex = 0;
            this.wmErrorLabel5.Text = "Error [%]";
            this.wmErrorLabel5.Visible = false;
            // 
            // wmErrorTextBox6
            // 
            this.wmErrorTextBox6.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox6.Location = new System.Drawing.Point(198, 259);
            this.wmErrorTextBox6.Name = "wmErrorTextBox6";
            this.wmErrorTextBox6.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox6.TabIndex = 1;
            this.wmErrorTextBox6.Visible = false;
            // 
            // wmErrorLabel6
            // 
            this.wmErrorLabel6.AutoSize = true;
            this.wmErrorLabel6.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel6.Location = new System.Drawing.Point(33, 271);
            this.wmErrorLabel6.Name = "wmErrorLabel6";
            this.wmErrorLabel6.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel6.TabIndex = 0;
            this.wmErrorLabel6.Text = "Error [%]";
            this.wmErrorLabel6.Visible = false;
            // 
            // wmErrorTextBox1
            // 
            this.wmErrorTextBox1.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox1.Location = new System.Drawing.Point(198, 28);
            this.wmErrorTextBox1.Name = "wmErrorTextBox1";
            this.wmErrorTextBox1.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox1.TabIndex = 1;
            this.wmErrorTextBox1.Visible = false;
            // 
            // wmErrorTextBox7
            // 
            this.wmErrorTextBox7.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox7.Location = new System.Drawing.Point(198, 305);
            this.wmErrorTextBox7.Name = "wmErrorTextBox7";
            this.wmErrorTextBox7.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox7.TabIndex = 9;
            this.wmErrorTextBox7.Visible = false;
            // 
            // wmErrorLabel7
            // 
            this.wmErrorLabel7.AutoSize = true;
            this.wmErrorLabel7.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel7.Location = new System.Drawing.Point(33, 317);
            this.wmErrorLabel7.Name = "wmErrorLabel7";
            this.wmErrorLabel7.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel7.TabIndex = 8;
            this.wmErrorLabel7.Text = "Error [%]";
            this.wmErrorLabel7.Visible = false;
            // 
            // wmErrorTextBox8
            // 
            this.wmErrorTextBox8.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox8.Location = new System.Drawing.Point(198, 351);
            this.wmErrorTextBox8.Name = "wmErrorTextBox8";
            this.wmErrorTextBox8.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox8.TabIndex = 11;
            this.wmErrorTextBox8.Visible = false;
            // 
            // wmErrorLabel8
            // 
            this.wmErrorLabel8.AutoSize = true;
            this.wmErrorLabel8.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel8.Location = new System.Drawing.Point(33, 363);
            this.wmErrorLabel8.Name = "wmErrorLabel8";
            this.wmErrorLabel8.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel8.TabIndex = 10;
            this.wmErrorLabel8.Text = "Error [%]";
            this.wmErrorLabel8.Visible = false;
            // 
            // wmErrorTextBox9
            // 
            this.wmErrorTextBox9.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox9.Location = new System.Drawing.Point(198, 397);
            this.wmErrorTextBox9.Name = "wmErrorTextBox9";
            this.wmErrorTextBox9.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox9.TabIndex = 13;
            this.wmErrorTextBox9.Visible = false;
            // 
            // wmErrorLabel9
            // 
            this.wmErrorLabel9.AutoSize = true;
            this.wmErrorLabel9.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel9.Location = new System.Drawing.Point(33, 408);
            this.wmErrorLabel9.Name = "wmErrorLabel9";
            this.wmErrorLabel9.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel9.TabIndex = 12;
            this.wmErrorLabel9.Text = "Error [%]";
            this.wmErrorLabel9.Visible = false;
            // 
            // wmErrorTextBox10
            // 
            this.wmErrorTextBox10.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox10.Location = new System.Drawing.Point(198, 443);
            this.wmErrorTextBox10.Name = "wmErrorTextBox10";
            this.wmErrorTextBox10.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox10.TabIndex = 15;
            this.wmErrorTextBox10.Visible = false;
            // 
            // wmErrorLabel10
            // 
            this.wmErrorLabel10.AutoSize = true;
            this.wmErrorLabel10.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel10.Location = new System.Drawing.Point(33, 454);
            this.wmErrorLabel10.Name = "wmErrorLabel10";
            this.wmErrorLabel10.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel10.TabIndex = 14;
            this.wmErrorLabel10.Text = "Error [%]";
            this.wmErrorLabel10.Visible = false;
            // 
            // wmErrorTextBox12
            // 
            this.wmErrorTextBox12.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox12.Location = new System.Drawing.Point(198, 535);
            this.wmErrorTextBox12.Name = "wmErrorTextBox12";
            this.wmErrorTextBox12.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox12.TabIndex = 19;
            this.wmErrorTextBox12.Visible = false;
            // 
            // wmErrorLabel12
            // 
            this.wmErrorLabel12.AutoSize = true;
            this.wmErrorLabel12.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel12.Location = new System.Drawing.Point(33, 546);
            this.wmErrorLabel12.Name = "wmErrorLabel12";
            this.wmErrorLabel12.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel12.TabIndex = 18;
            this.wmErrorLabel12.Text = "Error [%]";
            this.wmErrorLabel12.Visible = false;
            // 
            // wmErrorTextBox11
            // 
            this.wmErrorTextBox11.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox11.Location = new System.Drawing.Point(198, 489);
            this.wmErrorTextBox11.Name = "wmErrorTextBox11";
            this.wmErrorTextBox11.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox11.TabIndex = 17;
            this.wmErrorTextBox11.Visible = false;
            // 
            // wmErrorLabel11
            // 
            this.wmErrorLabel11.AutoSize = true;
            this.wmErrorLabel11.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel11.Location = new System.Drawing.Point(33, 500);
            this.wmErrorLabel11.Name = "wmErrorLabel11";
            this.wmErrorLabel11.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel11.TabIndex = 16;
            this.wmErrorLabel11.Text = "Error [%]";
            this.wmErrorLabel11.Visible = false;
            // 
            // WMErrorsForm12
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.ClientSize = new System.Drawing.Size(731, 592);
            this.Controls.Add(this.wmErrorTextBox12);
            this.Controls.Add(this.wmErrorLabel12);
            this.Controls.Add(this.wmErrorTextBox11);
            this.Controls.Add(this.wmErrorLabel11);
            this.Controls.Add(this.wmErrorTextBox10);
            this.Controls.Add(this.wmErrorLabel10);
            this.Controls.Add(this.wmErrorTextBox9);
            this.Controls.Add(this.wmErrorLabel9);
            this.Controls.Add(this.wmErrorTextBox8);
            this.Controls.Add(this.wmErrorLabel8);
            this.Controls.Add(this.wmErrorTextBox7);
            this.Controls.Add(this.wmErrorLabel7);
            this.Controls.Add(this.wmErrorTextBox6);
            this.Controls.Add(this.wmErrorLabel6);
            this.Controls.Add(this.wmErrorTextBox5);
            this.Controls.Add(this.wmErrorLabel5);
            this.Controls.Add(this.wmErrorTextBox4);
            this.Controls.Add(this.wmErrorLabel4);
            this.Controls.Add(this.wmErrorTextBox3);
            this.Controls.Add(this.wmErrorLabel3);
            this.Controls.Add(this.wmErrorTextBox2);
            this.Controls.Add(this.wmErrorLabel2);
            this.Controls.Add(this.wmErrorTextBox1);
            this.Controls.Add(this.wmErrorLabel1);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "WMErrorsForm12";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Water Meter States";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.WMErrorsForm12_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.WMErrorsForm_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox wmErrorTextBox2;
        private System.Windows.Forms.Label wmErrorLabel2;
        private System.Windows.Forms.Label wmErrorLabel1;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.TextBox wmErrorTextBox3;
        private System.Windows.Forms.Label wmErrorLabel3;
        private System.Windows.Forms.TextBox wmErrorTextBox4;
        private System.Windows.Forms.Label wmErrorLabel4;
        private System.Windows.Forms.TextBox wmErrorTextBox5;
        private System.Windows.Forms.Label wmErrorLabel5;
        private System.Windows.Forms.TextBox wmErrorTextBox6;
        private System.Windows.Forms.Label wmErrorLabel6;
        private System.Windows.Forms.TextBox wmErrorTextBox1;
        private System.Windows.Forms.TextBox wmErrorTextBox7;
        private System.Windows.Forms.Label wmErrorLabel7;
        private System.Windows.Forms.TextBox wmErrorTextBox8;
        private System.Windows.Forms.Label wmErrorLabel8;
        private System.Windows.Forms.TextBox wmErrorTextBox9;
        private System.Windows.Forms.Label wmErrorLabel9;
        private System.Windows.Forms.TextBox wmErrorTextBox10;
        private System.Windows.Forms.Label wmErrorLabel10;
        private System.Windows.Forms.TextBox wmErrorTextBox12;
        private System.Windows.Forms.Label wmErrorLabel12;
        private System.Windows.Forms.TextBox wmErrorTextBox11;
        private System.Windows.Forms.Label wmErrorLabel11;

        #endregion
    }
}
