/*
 * Displays live pulse counts for the water meters on a test rig during a pulses test, and draws a
 * red or green indicator beside each one against a minimum count. The list constructor first runs
 * the parameterless one through this(), which builds the controls and subscribes to Bridge events;
 * both subscriptions are removed on Disposed. It then records the meter count, the disabled flags
 * and the indicator rectangles. Each progress event is moved onto the UI thread, copies per-meter
 * results from BatchRslts into pulsesCount, and calls Redraw. Redraw refreshes the text boxes and
 * invalidates the rectangles so Paint redraws the indicators, while a force-close event closes the
 * form with Cancel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MELSAVIA.Rig.GenericDevices;
using Results.Entities;
using MELSAVIA.UiBridge;
using static MELSAVIA.Rig.Sequences.ProcessData;

namespace MELSAVIA.Rig.TestMethods.PulsesTest
{
    public partial class WMPulsesForm : Form, IHasCompleted
    {
        /// <summary>
        /// When only the parameterless constructor runs, the count stays zero and the arrays stay
        /// null; every check below tests the count first, so the arrays are never read.
        /// </summary>
        private readonly int waterMetersCount;
        private readonly bool[] disabled;
        /// <summary>
        /// Indicator areas to the right of the group boxes, which end at x = 358; meter i sits at y
        /// = 30 + 90 * i, so the second meter is at y = 120.
        /// </summary>
        private readonly Rectangle[] rects;

        /// <summary>
        /// Each entry stays 0 until a result arrives, and 0 is below the default minimum of 1.0, so
        /// indicators start red.
        /// </summary>
        private readonly double[] pulsesCount;
        private double minPulsesCount;
        private bool completed;

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(WMPulsesForm));

        public bool Completed
        {
            get { return completed; }
        }

        public WMPulsesForm(IList<IWaterMeter> waterMeters)
            : this()
        {
            // waterMeters must be non-null, because Count is read without a check.
            waterMetersCount = waterMeters.Count;
            rects = new Rectangle[waterMetersCount];
            for (int i = 0; i < waterMetersCount; i++)
                rects[i] = new Rectangle(385, 30 + 90 * i, 324, 57);

            disabled = new bool[waterMetersCount];
            for (int i = 0; i < waterMetersCount; i++)
                disabled[i] = waterMeters[i].Disabled;

            pulsesCount = new double[waterMetersCount];
        }

        public WMPulsesForm()
        {
            InitializeComponent();
            this.ControlBox = false;

            this.completed = false;

            this.minPulsesCount = 1.0;
            StartForceCloseHandler();
            Bridge.PulsesTestInProgressHandler += BridgePulsesTestInProgress;
            this.Disposed += (s, e) => Bridge.PulsesTestInProgressHandler -= BridgePulsesTestInProgress;
        }

        private void BridgePulsesTestInProgress(object sender, PulsesTestInProgressEventArgs args) {
                if (this.InvokeRequired) {
                    // Invoke blocks the raising thread until the handler has run on the UI thread.
                    Invoke(new EventHandler<PulsesTestInProgressEventArgs>(OnPulsesTestInProgress), new object[] {sender, args});
                    return;
                }
                OnPulsesTestInProgress(sender, args);}

        private void Localize() {
            this.Text = Resources.Strings.Water_Meter_States;

            this.groupBox1.Text = Resources.Strings.Water_Meter + " 1";
            this.groupBox2.Text = Resources.Strings.Water_Meter + " 2";
            this.groupBox3.Text = Resources.Strings.Water_Meter + " 3";
            this.groupBox4.Text = Resources.Strings.Water_Meter + " 4";
            this.groupBox5.Text = Resources.Strings.Water_Meter + " 5";
            this.groupBox6.Text = Resources.Strings.Water_Meter + " 6";

            this.wmPulsesCountLabel1.Text = Resources.Strings.Pulses_count;
            this.wmPulsesCountLabel2.Text = Resources.Strings.Pulses_count;
            this.wmPulsesCountLabel3.Text = Resources.Strings.Pulses_count;
            this.wmPulsesCountLabel4.Text = Resources.Strings.Pulses_count;
            this.wmPulsesCountLabel5.Text = Resources.Strings.Pulses_count;
            this.wmPulsesCountLabel6.Text = Resources.Strings.Pulses_count;
        }

        private void WMPulsesForm_Load(object sender, EventArgs e)
        {
            Localize();
            // 50 px plus one 90 px row per meter; three meters give 320 px, which covers the third
            // box ending at y = 273.
            this.Height = 50 + 90 * waterMetersCount;

            // The short-circuit on the count keeps disabled from being indexed past its length,
            // and disabled meters keep their box hidden.
            if (waterMetersCount < 1 || disabled[0])
                groupBox1.Visible = false;
            if (waterMetersCount < 2 || disabled[1])
                groupBox2.Visible = false;
            if (waterMetersCount < 3 || disabled[2])
                groupBox3.Visible = false;
            if (waterMetersCount < 4 || disabled[3])
                groupBox4.Visible = false;
            if (waterMetersCount < 5 || disabled[4])
                groupBox5.Visible = false;
            if (waterMetersCount < 6 || disabled[5])
                groupBox6.Visible = false;

            // Placeholder text until the first progress event; Redraw overwrites it only for
            // meters that exist and are enabled.
            wmPulsesCountTextBox1.Text = "---";
            wmPulsesCountTextBox2.Text = "---";
            wmPulsesCountTextBox3.Text = "---";
            wmPulsesCountTextBox4.Text = "---";
            wmPulsesCountTextBox5.Text = "---";
            wmPulsesCountTextBox6.Text = "---";
        }

        private void OnPulsesTestInProgress(object sender, PulsesTestInProgressEventArgs args) {
            string testName = args.TestName;
            // Replaces the 1.0 default, so a later Paint judges each meter against the limit for
            // this test.
            this.minPulsesCount = args.MinPulsesCount;

            BatchRslts.GetTestRslt(testName, 0);

            // Clamping to both counts keeps i valid for pulsesCount and for the batch positions; a
            // null result leaves the previous value in place.
            int count = Math.Min(waterMetersCount, BatchRslts.WMPositionsCount);
            for(int i = 0; i < count; i++) {
                MeterTestRslt meterRslt = BatchRslts.GetMeterTestRslt(testName, i);
                if(meterRslt != null)
                    pulsesCount[i] = meterRslt.PulsesMeter;
            }
            Redraw();
        }

        private void Redraw()
        {
            // "F0" rounds to a whole number, so 12.6 shows as "13".
            if (waterMetersCount > 0 &&
                !disabled[0])
                wmPulsesCountTextBox1.Text = pulsesCount[0].ToString("F0");

            if (waterMetersCount > 1 &&
                !disabled[1])
                wmPulsesCountTextBox2.Text = pulsesCount[1].ToString("F0");

            if (waterMetersCount > 2 &&
                !disabled[2])
                wmPulsesCountTextBox3.Text = pulsesCount[2].ToString("F0");

            if (waterMetersCount > 3 &&
                !disabled[3])
                wmPulsesCountTextBox4.Text = pulsesCount[3].ToString("F0");

            if (waterMetersCount > 4 &&
                !disabled[4])
                wmPulsesCountTextBox5.Text = pulsesCount[4].ToString("F0");

            if (waterMetersCount > 5 &&
                !disabled[5])
                wmPulsesCountTextBox6.Text = pulsesCount[5].ToString("F0");

            // Invalidating only the indicator areas raises Paint for those regions without
            // redrawing the rest of the form.
            for (int i = 0; i < waterMetersCount; i++)
                Invalidate(rects[i]);
        }

        private void WMPulsesForm_Paint(object sender, PaintEventArgs e)
        {
            // The Graphics is created for the form and disposed after the loop; disabled meters
            // get no indicator.
            using (Graphics g = CreateGraphics())
            for (int i = 0; i < waterMetersCount; i++)
            {
                if (!disabled[i])
                    PaintOne(g, rects[i], pulsesCount[i], minPulsesCount);
            }
        }

        private void PaintOne(Graphics g, Rectangle r, double value, double limLo)
        {
            // Uses the middle third of r; for the 324 px wide rectangle at x = 385 that is x =
            // 493, 108 px wide.
            Rectangle rm = new Rectangle(r.Left + r.Width / 3, r.Top, r.Width / 3, r.Height);

            Brush brushRed = new SolidBrush(Color.FromName("Salmon"));
            Brush brushGreen = new SolidBrush(Color.FromName("LightGreen"));

            // Reaching the limit exactly counts as a pass, so 1 pulse against a limit of 1.0
            // paints green.
            if (value >= limLo)
            {
                g.FillRectangle(brushGreen, rm);
            }
            else
            {
                g.FillRectangle(brushRed, rm);
            }

        }


        /// <summary>
        /// Subscribes for the form's life; the handler is removed when the form is disposed.
        /// </summary>
        public void StartForceCloseHandler() {
            Bridge.CloseModelessFormHandler += BridgeForceClose;
            this.Disposed += (s, e) => Bridge.CloseModelessFormHandler -= BridgeForceClose;
        }

        private void BridgeForceClose(object sender, EventArgs args) {
                if (this.InvokeRequired) {
                    Invoke(new EventHandler<EventArgs>(OnForceClose), new object[] {sender, args});
                    return;
                }
                // Force-close events use the same UI-thread marshalling as progress events.
                OnForceClose(sender, args);}

        private void OnForceClose(object sender, EventArgs args)
        {
            // Setting Cancel before Close lets a caller that opened the form with ShowDialog tell
            // a forced close apart from a normal one.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
