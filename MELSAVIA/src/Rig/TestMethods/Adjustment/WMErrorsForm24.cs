/*
 * Shows one row per water meter: a label, a text box with the meter's error to one decimal, and a
 * painted three-band gauge whose triangle marks where that error lies between the test's limits.
 * The constructors subscribe to two Bridge events, adjustment progress and forced close; both
 * handlers are marshalled onto the UI thread and unsubscribed when the form is disposed. The
 * meter-list constructor decides how many of the 24 designer slots are used and packs them into
 * lines, and Load then localizes the rows and hides those of disabled meters. Each progress event
 * reloads limits and errors for the named test and repaints the gauges; OK marks the form
 * completed before closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using MELSAVIA.Rig.GenericDevices;
using System.Collections.Concurrent;
using MELSAVIA.Resources;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.UiBridge;
using log4net;

namespace MELSAVIA.Rig.TestMethods.Adjustment
{
    public partial class WMErrorsForm24 : Form, IHasCompleted
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(WMErrorsForm24));

        /// <summary>
        /// Slot count: the designer lays out 24 label/text box pairs in two columns of 12.
        /// </summary>
        const int MaxWMsCount = 24;
        readonly int waterMetersCount;
        /// <summary>
        /// Per-meter flags indexed like error; stays null when only the parameterless constructor
        /// runs, which Load tolerates.
        /// </summary>
        readonly bool[] disabled;
        /// <summary>
        /// Number of leading entries of labels, errors and rects in use; starts at 24 and shrinks
        /// in ShuffleTextBoxes.
        /// </summary>
        int textBoxesCount;
        Label[] labels;
        TextBox[] errors;
        Rectangle[] rects;
        double[] error;
        /// <summary>
        /// The limit band narrowed by the margin, set on each progress event; both stay 0.0 until
        /// the first one.
        /// </summary>
        double errLimLo = 0.0;
        double errLimHi = 0.0;
        bool completed;

        public bool Completed { get => completed; }

        public WMErrorsForm24()
        {
            InitializeComponent();
            ControlBox = false;
            textBoxesCount = MaxWMsCount;
            labels = new Label[] { wmErrorLabel1, wmErrorLabel2, wmErrorLabel3, wmErrorLabel4, wmErrorLabel5, wmErrorLabel6, wmErrorLabel7, wmErrorLabel8, wmErrorLabel9, wmErrorLabel10, wmErrorLabel11, wmErrorLabel12, wmErrorLabel13, wmErrorLabel14, wmErrorLabel15, wmErrorLabel16, wmErrorLabel17, wmErrorLabel18, wmErrorLabel19, wmErrorLabel20, wmErrorLabel21, wmErrorLabel22, wmErrorLabel23, wmErrorLabel24 };
            errors = new TextBox[] { wmErrorTextBox1, wmErrorTextBox2, wmErrorTextBox3, wmErrorTextBox4, wmErrorTextBox5, wmErrorTextBox6, wmErrorTextBox7, wmErrorTextBox8, wmErrorTextBox9, wmErrorTextBox10, wmErrorTextBox11, wmErrorTextBox12, wmErrorTextBox13, wmErrorTextBox14, wmErrorTextBox15, wmErrorTextBox16, wmErrorTextBox17, wmErrorTextBox18, wmErrorTextBox19, wmErrorTextBox20, wmErrorTextBox21, wmErrorTextBox22, wmErrorTextBox23, wmErrorTextBox24 };
            rects = new Rectangle[MaxWMsCount];
            for (int i = 0; i < MaxWMsCount; i++)
            {
                // Example: i = 13 gives r = 1, c = 1, so Rectangle(907, 72, 230, 37), to the right
                // of the second column's text boxes.
                int r = i % 12;
                int c = i / 12;
                rects[i] = new Rectangle(350 + c * 557, 25 + r * 47, 230, 37);
            }
            completed = false;
            StartForceCloseHandler();
            EventHandler<AdjustmentInProgressEventArgs> adjustmentHandler = (sender, args) =>
            {
                // Invoke blocks the raising thread until the UI thread has handled the event.
                if (InvokeRequired) { Invoke(new EventHandler<AdjustmentInProgressEventArgs>(OnAdjustmentInProgress), sender, args); }
                else { OnAdjustmentInProgress(sender, args); }
            };
            Bridge.AdjustmentInProgressHandler += adjustmentHandler;
            // Removing the handler on Disposed stops Bridge from calling into a disposed form.
            Disposed += (s, e) => Bridge.AdjustmentInProgressHandler -= adjustmentHandler;
        }

        public WMErrorsForm24(IList<IWaterMeter> waterMeters):this()
        {
            // Runs after this(), so the slot arrays already exist when they are packed.
            waterMetersCount = Math.Min(Data.WMsCount, waterMeters.Count);
            ShuffleTextBoxes(waterMetersCount, Data.LineSize);
            disabled = new bool[waterMetersCount];
            for (int i = 0; i < waterMetersCount; i++)
            {
                // Meters beyond slot 24 keep the default false flag.
                if (i < MaxWMsCount) { disabled[i] = waterMeters[i].Disabled; }
            }
            error = new double[waterMetersCount];
        }

        void ShuffleTextBoxes(int wmsCount, int lineSize)
        {
            if (wmsCount < textBoxesCount && lineSize > 0)
            {
                // Example: 10 meters, lineSize 6: lines = 2, emptyLines = (24 - 10) / 2 = 7, so
                // entries 0..5 take slots 0..5 and entries 6..9 take slots 13..16.
                int lines = (wmsCount + lineSize - 1) / lineSize;
                int emptyLines = (textBoxesCount - wmsCount) / lines;
                int n = 0;
                for (int ln = 0; ln < lines; ln++)
                {
                    for (int i = 0; i < lineSize && n < wmsCount; i++)
                    {
                        // The source index is never below n, so the in-place copy never reads a
                        // slot it has already overwritten.
                        labels[n] = labels[ln * lineSize + ln * emptyLines + i];
                        errors[n] = errors[ln * lineSize + ln * emptyLines + i];
                        rects[n] = rects[ln * lineSize + ln * emptyLines + i];
                        n++;
                    }
                }
                // When the condition fails (lineSize 0 or 24 meters), the designer order is kept
                // unchanged.
                textBoxesCount = wmsCount;
            }
        }

        void Localize()
        {
            Text = Strings.Water_Meter_States;
            for (int i = 0; i < textBoxesCount; i++)
            {
                // Numbering follows the packed position, not the designer slot.
                labels[i].Text = string.Format("WM{0} {1}", i + 1, Strings.Error_pct);
            }
            okButton.Text = Strings.OkBtnText;
        }

        private void WMErrorsForm24_Load(object sender, EventArgs e)
        {
            Localize();
            for (int i = 0; i < textBoxesCount; i++)
            {
                // Rows without a flag stay visible; only disabled meters are hidden.
                labels[i].Visible = errors[i].Visible = (disabled == null || i >= disabled.Length || !disabled[i]);
                errors[i].Text = "---";
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            completed = true;
            Close();
        }

        private void OnAdjustmentInProgress(object sender, AdjustmentInProgressEventArgs args)
        {
            string testName = args.TestName;
            Results.Entities.TestRslt rslt = ProcessData.BatchRslts.GetTestRslt(testName);
            if (rslt != null)
            {
                // Example: limits -2 and 2 with margin 0.5 give a band of -1.5 to 1.5.
                errLimLo = rslt.ErrLimLo() + rslt.ErrLimMargin();
                errLimHi = rslt.ErrLimHi() - rslt.ErrLimMargin();
                // Meters whose result is null keep their previous error value.
                int wms = Math.Min(waterMetersCount, ProcessData.BatchRslts.WMPositionsCount);
                for (int i = 0; i < wms; i++)
                {
                    Results.Entities.MeterTestRslt meterRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, i);
                    if (meterRslt != null)
                    {
                        error[i] = meterRslt.Error;
                    }
                }
                Redraw();
            }
        }

        void Redraw()
        {
            for (int i = 0; i < textBoxesCount; i++)
            {
                errors[i].Text = error[i].ToString("F1");
                // Only the gauge area is invalidated; the Paint handler redraws it.
                Invalidate(rects[i]);
            }
        }

        private void WMErrorsForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            for (int i = 0; i < waterMetersCount; i++)
            {
                // Disabled meters get no gauge at all.
                if (i < MaxWMsCount && !disabled[i])
                {
                    PaintOne(g, rects[i], error[i], errLimLo, errLimHi);
                }
            }
        }

        private void PaintOne(Graphics g, Rectangle r, double value, double limLo, double limHi)
        {
            // paint the box in three colors, and a green vertical line in the middle
            Rectangle r1 = new Rectangle(r.Left, r.Top, r.Width / 3, r.Height);
            // Integer division: width 230 gives three bands of 76 px each.
            Rectangle r2 = new Rectangle(r.Left + r.Width / 3, r.Top, r.Width / 3, r.Height);
            Rectangle r3 = new Rectangle(r.Left + 2 * (r.Width / 3), r.Top, r.Width / 3, r.Height);
            Rectangle line = new Rectangle(r.Left + r.Width / 2 - 1, r.Top, 3, r.Height);
            Brush redBr = new SolidBrush(Color.FromName("Salmon"));
            Brush greenBr = new SolidBrush(Color.FromName("LightGreen"));
            Brush darkGreenBr = new SolidBrush(Color.FromName("Green"));
            g.FillRectangle(redBr, r1);
            g.FillRectangle(greenBr, r2);
            g.FillRectangle(redBr, r3);
            g.FillRectangle(darkGreenBr, line);

            // paint a trangle that points to the location of the value
            int lineCenter = r.Left + r.Width / 2;
            int triHalfWidth = r.Height / 3;
            // Maps limLo to -Width/6 and limHi to +Width/6, the edges of the middle band. Example:
            // band -1.5..1.5, value 0.75, width 230 gives 230 * 1.5 / 3 / 6 + 0.5 = 19.67,
            // truncated to 19.
            int deviation = (int)(r.Width * (2 * value - limLo - limHi) / (limHi - limLo) / 6.0 + 0.5);
            // The triangle is drawn only when it fits entirely inside r; far out-of-range values
            // leave the gauge without a marker.
            if (lineCenter - triHalfWidth + deviation >= r.Left && lineCenter + triHalfWidth + deviation < r.Left + r.Width)
            {
                // Base along the top edge, apex pointing down at two thirds of the height.
                Point[] p = new Point[] { new Point(lineCenter - triHalfWidth + deviation, r.Top), new Point(lineCenter + triHalfWidth + deviation, r.Top), new Point(lineCenter + deviation, r.Top + 2 * r.Height / 3) };
                Brush blackBr = new SolidBrush(Color.Black);
                g.FillPolygon(blackBr, p);
            }
        }

        public void StartForceCloseHandler()
        {
            EventHandler<EventArgs> forceCloseHandler = (sender, args) =>
            {
                if (InvokeRequired) { Invoke(new EventHandler<EventArgs>(OnForceClose), sender, args); }
                else { OnForceClose(sender, args); }
            };
            // Each call adds another subscription, and each one is removed on Disposed.
            Bridge.CloseModelessFormHandler += forceCloseHandler;
            Disposed += (s, e) => Bridge.CloseModelessFormHandler -= forceCloseHandler;
        }

        private void OnForceClose(object sender, EventArgs args)
        {
            // Completed stays false, so a forced close is distinguishable from OK.
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
