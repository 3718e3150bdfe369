/*
 * Shows a live view of per-meter adjustment errors. Each meter gets a text box with its error to
 * one decimal place and a painted bar whose triangle marker shows the error against the test's
 * narrowed limits. The list constructor packs the 48 designer slots into evenly spaced line
 * groups, and Load then labels the used slots and shows those of enabled meters. Each adjustment
 * event raised through the bridge copies the current errors from BatchRslts into the error array,
 * writes the boxes and invalidates the bar areas so Paint redraws them. errLimLo, errLimHi and
 * error are written by the event handler and read by Paint, both on the UI thread. Dispose removes
 * both bridge subscriptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using log4net;

using MELSAVIA.Resources;
using MELSAVIA.UiBridge;
using MELSAVIA.Rig.GenericDevices;
using static MELSAVIA.Rig.Sequences.ProcessData;


namespace MELSAVIA.Rig.TestMethods.Adjustment
{
    /// <summary>
    /// Live view of adjustment errors for up to 48 meters, arranged in two columns of 24.
    /// </summary>
    public class WMErrorsForm48 : Form, IHasCompleted
    {
        /// <summary>
        /// The designer provides exactly this many label/text box pairs.
        /// </summary>
        private const int MaxWMsCount = 48;
        /// <summary>
        /// Set only by the list constructor. With the parameterless constructor it stays 0, so no
        /// result is read and no bar is painted.
        /// </summary>
        private readonly int waterMetersCount;
        /// <summary>
        /// One flag per meter, copied from the meter list at construction. Load uses it for
        /// visibility and Paint uses it to skip bars. It is null with the parameterless
        /// constructor.
        /// </summary>
        private readonly bool[] disabled;

        /// <summary>
        /// Number of slots in use. It starts at 48 and ShuffleTextBoxes lowers it to the meter
        /// count. Localize, Load and Redraw bound their loops by it.
        /// </summary>
        private int textBoxesCount;
        /// <summary>
        /// labels, errors and rects are parallel arrays indexed by slot. After shuffling, index i
        /// belongs to meter i, whichever designer control that turns out to be.
        /// </summary>
        private Label[] labels;
        private TextBox[] errors;
        private Rectangle[] rects;

        /// <summary>
        /// Latest error per meter, indexed like the meter list. Every entry is 0.0 until an event
        /// supplies a value.
        /// </summary>
        private double[] error;
        /// <summary>
        /// Limits already narrowed by the margin, taken from the most recent event that found a
        /// test result. Both are 0 before that.
        /// </summary>
        private double errLimLo;
        private double errLimHi;

        private bool completed;
        private static readonly log4net.ILog log = LogManager.GetLogger(typeof(WMErrorsForm48));

        private IContainer components;
        private Button okButton;
        private Label wmErrorLabel1;
        private Label wmErrorLabel2;
        private Label wmErrorLabel3;
        private Label wmErrorLabel4;
        private Label wmErrorLabel5;
        private Label wmErrorLabel6;
        private Label wmErrorLabel7;
        private Label wmErrorLabel8;
        private Label wmErrorLabel9;
        private Label wmErrorLabel10;
        private Label wmErrorLabel11;
        private Label wmErrorLabel12;
        private Label wmErrorLabel13;
        private Label wmErrorLabel14;
        private Label wmErrorLabel15;
        private Label wmErrorLabel16;
        private Label wmErrorLabel17;
        private Label wmErrorLabel18;
        private Label wmErrorLabel19;
        private Label wmErrorLabel20;
        private Label wmErrorLabel21;
        private Label wmErrorLabel22;
        private Label wmErrorLabel23;
        private Label wmErrorLabel24;
        private Label wmErrorLabel25;
        private Label wmErrorLabel26;
        private Label wmErrorLabel27;
        private Label wmErrorLabel28;
        private Label wmErrorLabel29;
        private Label wmErrorLabel30;
        private Label wmErrorLabel31;
        private Label wmErrorLabel32;
        private Label wmErrorLabel33;
        private Label wmErrorLabel34;
        private Label wmErrorLabel35;
        private Label wmErrorLabel36;
        private Label wmErrorLabel37;
        private Label wmErrorLabel38;
        private Label wmErrorLabel39;
        private Label wmErrorLabel40;
        private Label wmErrorLabel41;
        private Label wmErrorLabel42;
        private Label wmErrorLabel43;
        private Label wmErrorLabel44;
        private Label wmErrorLabel45;
        private Label wmErrorLabel46;
        private Label wmErrorLabel47;
        private Label wmErrorLabel48;
        private TextBox wmErrorTextBox1;
        private TextBox wmErrorTextBox2;
        private TextBox wmErrorTextBox3;
        private TextBox wmErrorTextBox4;
        private TextBox wmErrorTextBox5;
        private TextBox wmErrorTextBox6;
        private TextBox wmErrorTextBox7;
        private TextBox wmErrorTextBox8;
        private TextBox wmErrorTextBox9;
        private TextBox wmErrorTextBox10;
        private TextBox wmErrorTextBox11;
        private TextBox wmErrorTextBox12;
        private TextBox wmErrorTextBox13;
        private TextBox wmErrorTextBox14;
        private TextBox wmErrorTextBox15;
        private TextBox wmErrorTextBox16;
        private TextBox wmErrorTextBox17;
        private TextBox wmErrorTextBox18;
        private TextBox wmErrorTextBox19;
        private TextBox wmErrorTextBox20;
        private TextBox wmErrorTextBox21;
        private TextBox wmErrorTextBox22;
        private TextBox wmErrorTextBox23;
        private TextBox wmErrorTextBox24;
        private TextBox wmErrorTextBox25;
        private TextBox wmErrorTextBox26;
        private TextBox wmErrorTextBox27;
        private TextBox wmErrorTextBox28;
        private TextBox wmErrorTextBox29;
        private TextBox wmErrorTextBox30;
        private TextBox wmErrorTextBox31;
        private TextBox wmErrorTextBox32;
        private TextBox wmErrorTextBox33;
        private TextBox wmErrorTextBox34;
        private TextBox wmErrorTextBox35;
        private TextBox wmErrorTextBox36;
        private TextBox wmErrorTextBox37;
        private TextBox wmErrorTextBox38;
        private TextBox wmErrorTextBox39;
        private TextBox wmErrorTextBox40;
        private TextBox wmErrorTextBox41;
        private TextBox wmErrorTextBox42;
        private TextBox wmErrorTextBox43;
        private TextBox wmErrorTextBox44;
        private TextBox wmErrorTextBox45;
        private TextBox wmErrorTextBox46;
        private TextBox wmErrorTextBox47;
        private TextBox wmErrorTextBox48;

        /// <summary>
        /// Nothing resets the flag, so once OK has been pressed it stays true for this instance.
        /// </summary>
        public bool Completed
        {
            get
            {
                return completed;
            }
        }

        public WMErrorsForm48()
        {
            // Must run before the arrays are built, because the arrays copy the designer fields,
            // which are null until this call.
            InitializeComponent();

            // Without a control box the window can only close through OK or a forced close.
            ControlBox = false;

            textBoxesCount = MaxWMsCount;

            // Entries 0..23 are the left column top to bottom and 24..47 the right column. The
            // rects loop below assumes this order.
            labels = new Label[]
            {
                wmErrorLabel1,  wmErrorLabel2,  wmErrorLabel3,  wmErrorLabel4,  wmErrorLabel5,  wmErrorLabel6,  wmErrorLabel7,  wmErrorLabel8,  wmErrorLabel9,  wmErrorLabel10, wmErrorLabel11, wmErrorLabel12,
                wmErrorLabel13, wmErrorLabel14, wmErrorLabel15, wmErrorLabel16, wmErrorLabel17, wmErrorLabel18, wmErrorLabel19, wmErrorLabel20, wmErrorLabel21, wmErrorLabel22, wmErrorLabel23, wmErrorLabel24,
                wmErrorLabel25, wmErrorLabel26, wmErrorLabel27, wmErrorLabel28, wmErrorLabel29, wmErrorLabel30, wmErrorLabel31, wmErrorLabel32, wmErrorLabel33, wmErrorLabel34, wmErrorLabel35, wmErrorLabel36,
                wmErrorLabel37, wmErrorLabel38, wmErrorLabel39, wmErrorLabel40, wmErrorLabel41, wmErrorLabel42, wmErrorLabel43, wmErrorLabel44, wmErrorLabel45, wmErrorLabel46, wmErrorLabel47, wmErrorLabel48
            };

            errors = new TextBox[]
            {
                wmErrorTextBox1,  wmErrorTextBox2,  wmErrorTextBox3,  wmErrorTextBox4,  wmErrorTextBox5,  wmErrorTextBox6,  wmErrorTextBox7,  wmErrorTextBox8,  wmErrorTextBox9,  wmErrorTextBox10, wmErrorTextBox11, wmErrorTextBox12,
                wmErrorTextBox13, wmErrorTextBox14, wmErrorTextBox15, wmErrorTextBox16, wmErrorTextBox17, wmErrorTextBox18, wmErrorTextBox19, wmErrorTextBox20, wmErrorTextBox21, wmErrorTextBox22, wmErrorTextBox23, wmErrorTextBox24,
                wmErrorTextBox25, wmErrorTextBox26, wmErrorTextBox27, wmErrorTextBox28, wmErrorTextBox29, wmErrorTextBox30, wmErrorTextBox31, wmErrorTextBox32, wmErrorTextBox33, wmErrorTextBox34, wmErrorTextBox35, wmErrorTextBox36,
                wmErrorTextBox37, wmErrorTextBox38, wmErrorTextBox39, wmErrorTextBox40, wmErrorTextBox41, wmErrorTextBox42, wmErrorTextBox43, wmErrorTextBox44, wmErrorTextBox45, wmErrorTextBox46, wmErrorTextBox47, wmErrorTextBox48
            };

            // Bar areas are computed instead of taken from designer controls, and they follow the
            // same slot order as the label and text box arrays.
            rects = new Rectangle[MaxWMsCount];

            for (int index = 0; index < MaxWMsCount; index++)
            {
                // 24 rows per column. Columns are 557 px apart, matching the 33/589 label
                // positions. Bars start at x=350, just right of the text boxes, which end at
                // 207+137.
                int row = index % 24;
                // Example: index 30 gives row 6 and column 1, so the bar is at x=350+557=907,
                // y=22+6*34=226, beside text box 31 at y=222.
                int column = index / 24;
                // The 34 px row pitch matches the spacing of the designer controls.
                rects[index] = new Rectangle(350 + column * 557, 22 + row * 34, 230, 25);
            }

            completed = false;

            // Events may be raised off the UI thread. The handler marshals them with Invoke before
            // touching controls.
            UiBridge.Bridge.AdjustmentInProgressHandler += OnAdjustmentInProgressRaised;
        }

        /// <summary>
        /// Invoke waits until the UI thread has finished the update, so the thread raising the
        /// event is held up for that time.
        /// </summary>
        private void OnAdjustmentInProgressRaised(object sender, AdjustmentInProgressEventArgs args)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler<AdjustmentInProgressEventArgs>(OnAdjustmentInProgress), new object[] { sender, args });
                return;
            }
            OnAdjustmentInProgress(sender, args);
        }

        /// <summary>
        /// Chains to the parameterless constructor so the arrays, rects and event subscription
        /// exist before the slots are shuffled.
        /// </summary>
        public WMErrorsForm48(IList<IWaterMeter> waterMeters) : this()
        {
            // The meter count is capped by both the configured count and the list passed in.
            waterMetersCount = Math.Min(Data.WMsCount, waterMeters.Count);

            // The layout must be packed before Load runs, because Localize and Load only walk
            // textBoxesCount slots.
            ShuffleTextBoxes(waterMetersCount, Data.LineSize);

            disabled = new bool[waterMetersCount];
            // disabled has waterMetersCount entries. Any meter at index 48 or later has no slot,
            // so its flag stays false.
            for (int i = 0; i < waterMetersCount; i++)
            {
                if (i < MaxWMsCount)
                {
                    disabled[i] = waterMeters[i].Disabled;
                }
            }

            // Sized by meter count, not slot count. Redraw takes the smaller of the two.
            error = new double[waterMetersCount];
        }

        /// <summary>
        /// Packs the first wmsCount slots so that each line of lineSize meters starts on a fresh
        /// group of slots. The lines are spaced evenly over the 48 positions. This rewrites labels,
        /// errors and rects in place, and lowers textBoxesCount. Nothing changes when all 48 slots
        /// are used or lineSize is not positive.
        /// </summary>
        private void ShuffleTextBoxes(int wmsCount, int lineSize)
        {
            if ((wmsCount < textBoxesCount) && (lineSize > 0))
            {
                // Ceiling division, for example 20 meters with lineSize 10 gives 2 lines.
                int linesCount = (wmsCount + lineSize - 1) / lineSize;
                // Unused slots are spread between the lines. With 20 meters and lineSize 10, delta
                // is (48-20)/2 = 14. Each line then starts at slot i*(10+14) = i*24, so line 2
                // begins the second column.
                int delta = (textBoxesCount - wmsCount) / linesCount;

                // Write position in the packed arrays. It advances by one per copied meter, while
                // the read position jumps by delta at each new line.
                int idxNew = 0;
                for (int i = 0; i < linesCount; i++)
                {
                    // Example with 30 meters and lineSize 8: linesCount is 4 and delta is
                    // (48-30)/4=4. Lines read from slots 0, 12, 24 and 36, and the last line stops
                    // after 6 meters when idxNew reaches 30. Integer division can leave trailing
                    // slots unused.
                    for (int j = 0; (j < lineSize) && (idxNew < wmsCount); j++)
                    {
                        // Reading the source index never falls behind idxNew, so a slot is only
                        // overwritten after it has been read.
                        labels[idxNew] = labels[i * lineSize + i * delta + j];
                        // Only array entries are reassigned. The controls keep their designer
                        // positions, and the rect moves with its text box so each bar still sits
                        // beside its value.
                        errors[idxNew] = errors[i * lineSize + i * delta + j];
                        rects[idxNew] = rects[i * lineSize + i * delta + j];
                        idxNew++;
                    }
                }

                // Slots past this count are never touched again, so they keep the hidden state set
                // by the designer.
                textBoxesCount = wmsCount;
            }
        }

        /// <summary>
        /// Numbers follow packed position, not designer slot. The labels read WM1 to WMn even when
        /// lines are spread apart.
        /// </summary>
        private void Localize()
        {
            Text = Strings.Water_Meter_States;

            for (int index = 0; index < textBoxesCount; index++)
            {
                labels[index].Text = string.Format("WM{0} {1}", index + 1, Strings.Error_pct);
            }

            okButton.Text = Strings.OkBtnText;
        }

        /// <summary>
        /// Runs once, before the form is first shown. Localize comes first so the texts are set
        /// before the labels become visible.
        /// </summary>
        private void WMErrorsForm48_Load(object sender, EventArgs e)
        {
            Localize();
            for (int index = 0; index < textBoxesCount; index++)
            {
                // With the parameterless constructor, disabled is null and every slot is shown.
                // Slots beyond the disabled array are also shown.
                labels[index].Visible =
                errors[index].Visible = (disabled == null) || (index >= disabled.Length) || !disabled[index];

                // This placeholder stays until the first adjustment event fills in real values.
                errors[index].Text = "---";
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Completed becomes true only here. A forced close leaves it false.
            completed = true;
            Close();
        }

        #region AdjustmentInProgress

        /// <summary>
        /// Runs on the UI thread. The event's test name selects both the overall result, which
        /// supplies the limits, and each meter's result.
        /// </summary>
        private void OnAdjustmentInProgress(object sender, AdjustmentInProgressEventArgs args)
        {
            string testName = args.TestName;
            var rslt = BatchRslts.GetTestRslt(testName);
            if (rslt != null)
            {
                // The drawn window is the error limits narrowed by the margin on both sides. The
                // marker's borders therefore show the limits with margin applied, not the raw
                // limits.
                errLimLo = rslt.ErrLimLo() + rslt.ErrLimMargin();
                // Example: limits -2..2 with margin 0.5 give a drawn window of -1.5..1.5.
                errLimHi = rslt.ErrLimHi() - rslt.ErrLimMargin();

                // Only meters that have both a slot here and a result position are updated. Any
                // other error stays at its last value, or at 0.
                int count = Math.Min(waterMetersCount, BatchRslts.WMPositionsCount);
                // Result positions are read with the same index as the meter list, so meter i
                // takes its value from position i.
                for (int i = 0; i < count; i++)
                {
                    // Values are copied into the error array rather than read during painting, so
                    // Paint works from the last event's snapshot.
                    var meterRslt = BatchRslts.GetMeterTestRslt(testName, i);
                    if (meterRslt != null)
                    {
                        // A meter without a result keeps its previous error, so the box shows the
                        // old value.
                        error[i] = meterRslt.Error;
                    }
                }

                // Redraw runs only when the test result exists. Otherwise the display is left
                // unchanged.
                Redraw();
            }
        }

        private void Redraw()
        {
            // Both bounds matter. error is null for the parameterless constructor, and
            // textBoxesCount can exceed the meter count when ShuffleTextBoxes left the slots
            // unchanged.
            int count = (error == null) ? 0 : Math.Min(textBoxesCount, error.Length);
            for (int i = 0; i < count; i++)
            {
                // Every box with a meter gets a value, and the bar areas are invalidated so that
                // Paint redraws the markers.
                errors[i].Text = error[i].ToString("F1");
                // F1 rounds, so an error of 0.456 shows as 0.5 in the current culture's format.
                // Invalidate only marks the area. Painting runs later from the message loop and
                // uses the limits already stored.
                Invalidate(rects[i]);
            }
        }

        private void WMErrorsForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Loops over meters, not slots, and reads disabled directly. Each call paints every
            // enabled meter's bar, and Windows clips drawing to the invalid region.
            for (int i = 0; i < waterMetersCount; i++)
            {
                if (!disabled[i])
                {
                    PaintOne(g, rects[i], error[i], errLimLo, errLimHi);
                }
            }
        }

        /// <summary>
        /// Draws one meter's bar in three equal thirds: red, light green, red. A 3-pixel green tick
        /// marks the centre. A black triangle shows the error. The narrowed limits fall on the
        /// borders of the middle third.
        /// </summary>
        private void PaintOne(Graphics g, Rectangle r, double value, double limLo, double limHi)
        {
            // With width 230 each third is 76 px, at x 350..426, 426..502 and 502..578. The last 2
            // px of the 230 px area, 578..580, are not filled.
            Rectangle r1 = new Rectangle(r.Left, r.Top, r.Width / 3, r.Height);
            Rectangle r2 = new Rectangle(r.Left + r.Width / 3, r.Top, r.Width / 3, r.Height);
            Rectangle r3 = new Rectangle(r.Left + 2 * (r.Width / 3), r.Top, r.Width / 3, r.Height);
            // The centre tick is 3 px wide, starting one pixel left of centre. For the default
            // rect it covers x 464..466.
            Rectangle r4 = new Rectangle(r.Left + r.Width / 2 - 1, r.Top, 3, r.Height);

            // Every PaintOne call creates new brushes.
            Brush brRed = new SolidBrush(Color.FromName("Salmon"));
            Brush brYellow = new SolidBrush(Color.FromName("LightGreen"));
            Brush brGreen = new SolidBrush(Color.FromName("Green"));

            g.FillRectangle(brRed, r1);
            g.FillRectangle(brYellow, r2);
            g.FillRectangle(brRed, r3);
            g.FillRectangle(brGreen, r4);

            // Centre of the bar. For the default rect this is 350+115=465, the x where the
            // midpoint of the limits is drawn.
            int x0 = r.Left + r.Width / 2;
            // Half the triangle's base, and one third of the bar height. For height 25 this is 8.
            int a = r.Height / 3;
            // Offset of the marker from the centre, in pixels. The limits' midpoint maps to 0, and
            // each limit maps to ±Width/6, which is the edge of the middle third. Example: Width
            // 230, limits -2..2, value 1 gives 230*(2+2-2)/4/6 + 0.5 = 19.67, cast to 19.
            int dlt = (int)((double)r.Width * (2.0 * value - limLo - limHi) / (limHi - limLo) / 6 + 0.5);

            // The triangle is drawn only if its full base (2*a wide) fits inside the bar. An error
            // far outside the limits shows no marker at all.
            if (((x0 - a + dlt) >= r.Left) && ((x0 + a + dlt) < (r.Left + r.Width)))
            {
                // The triangle points down. Its base runs along the top edge and its tip sits at
                // two thirds of the height, 16 px for a height of 25.
                Point[] points = { new Point(x0 - a + dlt, r.Top), new Point(x0 + a + dlt, r.Top), new Point(x0 + dlt, r.Top + 2 * r.Height / 3) };

                Brush brBlack = new SolidBrush(Color.Black);
                g.FillPolygon(brBlack, points);
            }
        }
        #endregion

        #region IHasForcibleClose
        /// <summary>
        /// Subscribes to the external close request. Until this is called, only OK closes the
        /// window.
        /// </summary>
        public void StartForceCloseHandler()
        {
            // Each call adds another handler to the bridge. Dispose removes one.
            Bridge.CloseModelessFormHandler += OnForceCloseRaised;
        }

        private void OnForceCloseRaised(object sender, EventArgs args)
        {
            if (InvokeRequired)
            {
                // Invoke blocks the raising thread until the form has handled the close.
                Invoke(new EventHandler<EventArgs>(OnForceClose), new object[] { sender, args });
                return;
            }
            OnForceClose(sender, args);
        }

        private void OnForceClose(object sender, EventArgs args)
        {
            // Cancel tells the caller this close was not a confirmation.
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion

        /// <summary>
        /// Removing the handlers stops the bridge from calling into a disposed form and from
        /// keeping it reachable through its handler lists.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                UiBridge.Bridge.AdjustmentInProgressHandler -= OnAdjustmentInProgressRaised;
                Bridge.CloseModelessFormHandler -= OnForceCloseRaised;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Every label and text box starts hidden and labelled "Error [%]". Load shows the used
        /// slots and Localize replaces their texts.
        /// </summary>
        private void InitializeComponent()
        {
            this.okButton = new Button();
            this.wmErrorLabel1 = new Label();
            this.wmErrorLabel2 = new Label();
            this.wmErrorLabel3 = new Label();
            this.wmErrorLabel4 = new Label();
            this.wmErrorLabel5 = new Label();
            this.wmErrorLabel6 = new Label();
            this.wmErrorLabel7 = new Label();
            this.wmErrorLabel8 = new Label();
            this.wmErrorLabel9 = new Label();
            this.wmErrorLabel10 = new Label();
            this.wmErrorLabel11 = new Label();
            this.wmErrorLabel12 = new Label();
            this.wmErrorLabel13 = new Label();
            this.wmErrorLabel14 = new Label();
            this.wmErrorLabel15 = new Label();
            this.wmErrorLabel16 = new Label();
            this.wmErrorLabel17 = new Label();
            this.wmErrorLabel18 = new Label();
            this.wmErrorLabel19 = new Label();
            this.wmErrorLabel20 = new Label();
            this.wmErrorLabel21 = new Label();
            this.wmErrorLabel22 = new Label();
            this.wmErrorLabel23 = new Label();
            this.wmErrorLabel24 = new Label();
            this.wmErrorLabel25 = new Label();
            this.wmErrorLabel26 = new Label();
            this.wmErrorLabel27 = new Label();
            this.wmErrorLabel28 = new Label();
            this.wmErrorLabel29 = new Label();
            this.wmErrorLabel30 = new Label();
            this.wmErrorLabel31 = new Label();
            this.wmErrorLabel32 = new Label();
            this.wmErrorLabel33 = new Label();
            this.wmErrorLabel34 = new Label();
            this.wmErrorLabel35 = new Label();
            this.wmErrorLabel36 = new Label();
            this.wmErrorLabel37 = new Label();
            this.wmErrorLabel38 = new Label();
            this.wmErrorLabel39 = new Label();
            this.wmErrorLabel40 = new Label();
            this.wmErrorLabel41 = new Label();
            this.wmErrorLabel42 = new Label();
            this.wmErrorLabel43 = new Label();
            this.wmErrorLabel44 = new Label();
            this.wmErrorLabel45 = new Label();
            this.wmErrorLabel46 = new Label();
            this.wmErrorLabel47 = new Label();
            this.wmErrorLabel48 = new Label();
            this.wmErrorTextBox1 = new TextBox();
            this.wmErrorTextBox2 = new TextBox();
            this.wmErrorTextBox3 = new TextBox();
            this.wmErrorTextBox4 = new TextBox();
            this.wmErrorTextBox5 = new TextBox();
            this.wmErrorTextBox6 = new TextBox();
            this.wmErrorTextBox7 = new TextBox();
            this.wmErrorTextBox8 = new TextBox();
            this.wmErrorTextBox9 = new TextBox();
            this.wmErrorTextBox10 = new TextBox();
            this.wmErrorTextBox11 = new TextBox();
            this.wmErrorTextBox12 = new TextBox();
            this.wmErrorTextBox13 = new TextBox();
            this.wmErrorTextBox14 = new TextBox();
            this.wmErrorTextBox15 = new TextBox();
            this.wmErrorTextBox16 = new TextBox();
            this.wmErrorTextBox17 = new TextBox();
            this.wmErrorTextBox18 = new TextBox();
            this.wmErrorTextBox19 = new TextBox();
            this.wmErrorTextBox20 = new TextBox();
            this.wmErrorTextBox21 = new TextBox();
            this.wmErrorTextBox22 = new TextBox();
            this.wmErrorTextBox23 = new TextBox();
            this.wmErrorTextBox24 = new TextBox();
            this.wmErrorTextBox25 = new TextBox();
            this.wmErrorTextBox26 = new TextBox();
            this.wmErrorTextBox27 = new TextBox();
            this.wmErrorTextBox28 = new TextBox();
            this.wmErrorTextBox29 = new TextBox();
            this.wmErrorTextBox30 = new TextBox();
            this.wmErrorTextBox31 = new TextBox();
            this.wmErrorTextBox32 = new TextBox();
            this.wmErrorTextBox33 = new TextBox();
            this.wmErrorTextBox34 = new TextBox();
            this.wmErrorTextBox35 = new TextBox();
            this.wmErrorTextBox36 = new TextBox();
            this.wmErrorTextBox37 = new TextBox();
            this.wmErrorTextBox38 = new TextBox();
            this.wmErrorTextBox39 = new TextBox();
            this.wmErrorTextBox40 = new TextBox();
            this.wmErrorTextBox41 = new TextBox();
            this.wmErrorTextBox42 = new TextBox();
            this.wmErrorTextBox43 = new TextBox();
            this.wmErrorTextBox44 = new TextBox();
            this.wmErrorTextBox45 = new TextBox();
            this.wmErrorTextBox46 = new TextBox();
            this.wmErrorTextBox47 = new TextBox();
            this.wmErrorTextBox48 = new TextBox();
            this.SuspendLayout();

            this.okButton.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.okButton.ForeColor = Color.Black;
            this.okButton.Location = new Point(1157, 18);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(98, 63);
            this.okButton.TabIndex = 7;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);

            this.wmErrorTextBox1.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox1.Location = new Point(207, 18);
            this.wmErrorTextBox1.Name = "wmErrorTextBox1";
            this.wmErrorTextBox1.Size = new Size(137, 31);
            this.wmErrorTextBox1.TabIndex = 1;
            this.wmErrorTextBox1.Visible = false;
            this.wmErrorLabel1.AutoSize = true;
            this.wmErrorLabel1.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel1.Location = new Point(33, 23);
            this.wmErrorLabel1.Name = "wmErrorLabel1";
            this.wmErrorLabel1.Size = new Size(103, 23);
            this.wmErrorLabel1.TabIndex = 0;
            this.wmErrorLabel1.Text = "Error [%]";
            this.wmErrorLabel1.Visible = false;

            this.wmErrorTextBox2.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox2.Location = new Point(207, 52);
            this.wmErrorTextBox2.Name = "wmErrorTextBox2";
            this.wmErrorTextBox2.Size = new Size(137, 31);
            this.wmErrorTextBox2.TabIndex = 1;
            this.wmErrorTextBox2.Visible = false;
            this.wmErrorLabel2.AutoSize = true;
            this.wmErrorLabel2.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel2.Location = new Point(33, 57);
            this.wmErrorLabel2.Name = "wmErrorLabel2";
            this.wmErrorLabel2.Size = new Size(103, 23);
            this.wmErrorLabel2.TabIndex = 0;
            this.wmErrorLabel2.Text = "Error [%]";
            this.wmErrorLabel2.Visible = false;

            this.wmErrorTextBox3.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox3.Location = new Point(207, 86);
            this.wmErrorTextBox3.Name = "wmErrorTextBox3";
            this.wmErrorTextBox3.Size = new Size(137, 31);
            this.wmErrorTextBox3.TabIndex = 1;
            this.wmErrorTextBox3.Visible = false;
            this.wmErrorLabel3.AutoSize = true;
            this.wmErrorLabel3.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel3.Location = new Point(33, 91);
            this.wmErrorLabel3.Name = "wmErrorLabel3";
            this.wmErrorLabel3.Size = new Size(103, 23);
            this.wmErrorLabel3.TabIndex = 0;
            this.wmErrorLabel3.Text = "Error [%]";
            this.wmErrorLabel3.Visible = false;

            this.wmErrorTextBox4.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox4.Location = new Point(207, 120);
            this.wmErrorTextBox4.Name = "wmErrorTextBox4";
            this.wmErrorTextBox4.Size = new Size(137, 31);
            this.wmErrorTextBox4.TabIndex = 1;
            this.wmErrorTextBox4.Visible = false;
            this.wmErrorLabel4.AutoSize = true;
            this.wmErrorLabel4.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel4.Location = new Point(33, 125);
            this.wmErrorLabel4.Name = "wmErrorLabel4";
            this.wmErrorLabel4.Size = new Size(103, 23);
            this.wmErrorLabel4.TabIndex = 0;
            this.wmErrorLabel4.Text = "Error [%]";
            this.wmErrorLabel4.Visible = false;

            this.wmErrorTextBox5.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox5.Location = new Point(207, 154);
            this.wmErrorTextBox5.Name = "wmErrorTextBox5";
            this.wmErrorTextBox5.Size = new Size(137, 31);
            this.wmErrorTextBox5.TabIndex = 1;
            this.wmErrorTextBox5.Visible = false;
            this.wmErrorLabel5.AutoSize = true;
            this.wmErrorLabel5.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel5.Location = new Point(33, 159);
            this.wmErrorLabel5.Name = "wmErrorLabel5";
            this.wmErrorLabel5.Size = new Size(103, 23);
            this.wmErrorLabel5.TabIndex = 0;
            this.wmErrorLabel5.Text = "Error [%]";
            this.wmErrorLabel5.Visible = false;

            this.wmErrorTextBox6.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox6.Location = new Point(207, 188);
            this.wmErrorTextBox6.Name = "wmErrorTextBox6";
            this.wmErrorTextBox6.Size = new Size(137, 31);
            this.wmErrorTextBox6.TabIndex = 1;
            this.wmErrorTextBox6.Visible = false;
            this.wmErrorLabel6.AutoSize = true;
            this.wmErrorLabel6.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel6.Location = new Point(33, 194);
            this.wmErrorLabel6.Name = "wmErrorLabel6";
            this.wmErrorLabel6.Size = new Size(103, 23);
            this.wmErrorLabel6.TabIndex = 0;
            this.wmErrorLabel6.Text = "Error [%]";
            this.wmErrorLabel6.Visible = false;

            this.wmErrorTextBox7.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox7.Location = new Point(207, 222);
            this.wmErrorTextBox7.Name = "wmErrorTextBox7";
            this.wmErrorTextBox7.Size = new Size(137, 31);
            this.wmErrorTextBox7.TabIndex = 9;
            this.wmErrorTextBox7.Visible = false;
            this.wmErrorLabel7.AutoSize = true;
            this.wmErrorLabel7.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel7.Location = new Point(33, 228);
            this.wmErrorLabel7.Name = "wmErrorLabel7";
            this.wmErrorLabel7.Size = new Size(103, 23);
            this.wmErrorLabel7.TabIndex = 8;
            this.wmErrorLabel7.Text = "Error [%]";
            this.wmErrorLabel7.Visible = false;

            this.wmErrorTextBox8.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox8.Location = new Point(207, 256);
            this.wmErrorTextBox8.Name = "wmErrorTextBox8";
            this.wmErrorTextBox8.Size = new Size(137, 31);
            this.wmErrorTextBox8.TabIndex = 11;
            this.wmErrorTextBox8.Visible = false;
            this.wmErrorLabel8.AutoSize = true;
            this.wmErrorLabel8.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel8.Location = new Point(33, 262);
            this.wmErrorLabel8.Name = "wmErrorLabel8";
            this.wmErrorLabel8.Size = new Size(103, 23);
            this.wmErrorLabel8.TabIndex = 10;
            this.wmErrorLabel8.Text = "Error [%]";
            this.wmErrorLabel8.Visible = false;

            this.wmErrorTextBox9.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox9.Location = new Point(207, 290);
            this.wmErrorTextBox9.Name = "wmErrorTextBox9";
            this.wmErrorTextBox9.Size = new Size(137, 31);
            this.wmErrorTextBox9.TabIndex = 13;
            this.wmErrorTextBox9.Visible = false;
            this.wmErrorLabel9.AutoSize = true;
            this.wmErrorLabel9.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel9.Location = new Point(33, 295);
            this.wmErrorLabel9.Name = "wmErrorLabel9";
            this.wmErrorLabel9.Size = new Size(103, 23);
            this.wmErrorLabel9.TabIndex = 12;
            this.wmErrorLabel9.Text = "Error [%]";
            this.wmErrorLabel9.Visible = false;

            this.wmErrorTextBox10.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox10.Location = new Point(207, 324);
            this.wmErrorTextBox10.Name = "wmErrorTextBox10";
            this.wmErrorTextBox10.Size = new Size(137, 31);
            this.wmErrorTextBox10.TabIndex = 15;
            this.wmErrorTextBox10.Visible = false;
            this.wmErrorLabel10.AutoSize = true;
            this.wmErrorLabel10.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel10.Location = new Point(33, 329);
            this.wmErrorLabel10.Name = "wmErrorLabel10";
            this.wmErrorLabel10.Size = new Size(103, 23);
            this.wmErrorLabel10.TabIndex = 14;
            this.wmErrorLabel10.Text = "Error [%]";
            this.wmErrorLabel10.Visible = false;

            this.wmErrorTextBox11.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox11.Location = new Point(207, 358);
            this.wmErrorTextBox11.Name = "wmErrorTextBox11";
            this.wmErrorTextBox11.Size = new Size(137, 31);
            this.wmErrorTextBox11.TabIndex = 17;
            this.wmErrorTextBox11.Visible = false;
            this.wmErrorLabel11.AutoSize = true;
            this.wmErrorLabel11.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel11.Location = new Point(33, 363);
            this.wmErrorLabel11.Name = "wmErrorLabel11";
            this.wmErrorLabel11.Size = new Size(103, 23);
            this.wmErrorLabel11.TabIndex = 16;
            this.wmErrorLabel11.Text = "Error [%]";
            this.wmErrorLabel11.Visible = false;

            this.wmErrorTextBox12.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox12.Location = new Point(207, 392);
            this.wmErrorTextBox12.Name = "wmErrorTextBox12";
            this.wmErrorTextBox12.Size = new Size(137, 31);
            this.wmErrorTextBox12.TabIndex = 19;
            this.wmErrorTextBox12.Visible = false;
            this.wmErrorLabel12.AutoSize = true;
            this.wmErrorLabel12.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel12.Location = new Point(33, 397);
            this.wmErrorLabel12.Name = "wmErrorLabel12";
            this.wmErrorLabel12.Size = new Size(103, 23);
            this.wmErrorLabel12.TabIndex = 18;
            this.wmErrorLabel12.Text = "Error [%]";
            this.wmErrorLabel12.Visible = false;

            this.wmErrorTextBox13.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox13.Location = new Point(207, 426);
            this.wmErrorTextBox13.Name = "wmErrorTextBox13";
            this.wmErrorTextBox13.Size = new Size(137, 31);
            this.wmErrorTextBox13.TabIndex = 29;
            this.wmErrorTextBox13.Visible = false;
            this.wmErrorLabel13.AutoSize = true;
            this.wmErrorLabel13.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel13.Location = new Point(33, 431);
            this.wmErrorLabel13.Name = "wmErrorLabel13";
            this.wmErrorLabel13.Size = new Size(103, 23);
            this.wmErrorLabel13.TabIndex = 24;
            this.wmErrorLabel13.Text = "Error [%]";
            this.wmErrorLabel13.Visible = false;

            this.wmErrorTextBox14.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox14.Location = new Point(207, 460);
            this.wmErrorTextBox14.Name = "wmErrorTextBox14";
            this.wmErrorTextBox14.Size = new Size(137, 31);
            this.wmErrorTextBox14.TabIndex = 28;
            this.wmErrorTextBox14.Visible = false;
            this.wmErrorLabel14.AutoSize = true;
            this.wmErrorLabel14.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel14.Location = new Point(33, 465);
            this.wmErrorLabel14.Name = "wmErrorLabel14";
            this.wmErrorLabel14.Size = new Size(103, 23);
            this.wmErrorLabel14.TabIndex = 25;
            this.wmErrorLabel14.Text = "Error [%]";
            this.wmErrorLabel14.Visible = false;

            this.wmErrorTextBox15.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox15.Location = new Point(207, 494);
            this.wmErrorTextBox15.Name = "wmErrorTextBox15";
            this.wmErrorTextBox15.Size = new Size(137, 31);
            this.wmErrorTextBox15.TabIndex = 31;
            this.wmErrorTextBox15.Visible = false;
            this.wmErrorLabel15.AutoSize = true;
            this.wmErrorLabel15.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel15.Location = new Point(33, 499);
            this.wmErrorLabel15.Name = "wmErrorLabel15";
            this.wmErrorLabel15.Size = new Size(103, 23);
            this.wmErrorLabel15.TabIndex = 20;
            this.wmErrorLabel15.Text = "Error [%]";
            this.wmErrorLabel15.Visible = false;

            this.wmErrorTextBox16.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox16.Location = new Point(207, 528);
            this.wmErrorTextBox16.Name = "wmErrorTextBox16";
            this.wmErrorTextBox16.Size = new Size(137, 31);
            this.wmErrorTextBox16.TabIndex = 30;
            this.wmErrorTextBox16.Visible = false;
            this.wmErrorLabel16.AutoSize = true;
            this.wmErrorLabel16.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel16.Location = new Point(33, 533);
            this.wmErrorLabel16.Name = "wmErrorLabel16";
            this.wmErrorLabel16.Size = new Size(103, 23);
            this.wmErrorLabel16.TabIndex = 21;
            this.wmErrorLabel16.Text = "Error [%]";
            this.wmErrorLabel16.Visible = false;

            this.wmErrorTextBox17.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox17.Location = new Point(207, 562);
            this.wmErrorTextBox17.Name = "wmErrorTextBox17";
            this.wmErrorTextBox17.Size = new Size(137, 31);
            this.wmErrorTextBox17.TabIndex = 26;
            this.wmErrorTextBox17.Visible = false;
            this.wmErrorLabel17.AutoSize = true;
            this.wmErrorLabel17.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel17.Location = new Point(33, 567);
            this.wmErrorLabel17.Name = "wmErrorLabel17";
            this.wmErrorLabel17.Size = new Size(103, 23);
            this.wmErrorLabel17.TabIndex = 22;
            this.wmErrorLabel17.Text = "Error [%]";
            this.wmErrorLabel17.Visible = false;

            this.wmErrorTextBox18.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox18.Location = new Point(207, 596);
            this.wmErrorTextBox18.Name = "wmErrorTextBox18";
            this.wmErrorTextBox18.Size = new Size(137, 31);
            this.wmErrorTextBox18.TabIndex = 27;
            this.wmErrorTextBox18.Visible = false;
            this.wmErrorLabel18.AutoSize = true;
            this.wmErrorLabel18.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel18.Location = new Point(33, 602);
            this.wmErrorLabel18.Name = "wmErrorLabel18";
            this.wmErrorLabel18.Size = new Size(103, 23);
            this.wmErrorLabel18.TabIndex = 23;
            this.wmErrorLabel18.Text = "Error [%]";
            this.wmErrorLabel18.Visible = false;

            this.wmErrorTextBox19.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox19.Location = new Point(207, 630);
            this.wmErrorTextBox19.Name = "wmErrorTextBox19";
            this.wmErrorTextBox19.Size = new Size(137, 31);
            this.wmErrorTextBox19.TabIndex = 33;
            this.wmErrorTextBox19.Visible = false;
            this.wmErrorLabel19.AutoSize = true;
            this.wmErrorLabel19.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel19.Location = new Point(33, 636);
            this.wmErrorLabel19.Name = "wmErrorLabel19";
            this.wmErrorLabel19.Size = new Size(103, 23);
            this.wmErrorLabel19.TabIndex = 32;
            this.wmErrorLabel19.Text = "Error [%]";
            this.wmErrorLabel19.Visible = false;

            this.wmErrorTextBox20.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox20.Location = new Point(207, 664);
            this.wmErrorTextBox20.Name = "wmErrorTextBox20";
            this.wmErrorTextBox20.Size = new Size(137, 31);
            this.wmErrorTextBox20.TabIndex = 35;
            this.wmErrorTextBox20.Visible = false;
            this.wmErrorLabel20.AutoSize = true;
            this.wmErrorLabel20.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel20.Location = new Point(33, 670);
            this.wmErrorLabel20.Name = "wmErrorLabel20";
            this.wmErrorLabel20.Size = new Size(103, 23);
            this.wmErrorLabel20.TabIndex = 34;
            this.wmErrorLabel20.Text = "Error [%]";
            this.wmErrorLabel20.Visible = false;

            this.wmErrorTextBox21.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox21.Location = new Point(207, 698);
            this.wmErrorTextBox21.Name = "wmErrorTextBox21";
            this.wmErrorTextBox21.Size = new Size(137, 31);
            this.wmErrorTextBox21.TabIndex = 37;
            this.wmErrorTextBox21.Visible = false;
            this.wmErrorLabel21.AutoSize = true;
            this.wmErrorLabel21.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel21.Location = new Point(33, 703);
            this.wmErrorLabel21.Name = "wmErrorLabel21";
            this.wmErrorLabel21.Size = new Size(103, 23);
            this.wmErrorLabel21.TabIndex = 36;
            this.wmErrorLabel21.Text = "Error [%]";
            this.wmErrorLabel21.Visible = false;

            this.wmErrorTextBox22.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox22.Location = new Point(207, 732);
            this.wmErrorTextBox22.Name = "wmErrorTextBox22";
            this.wmErrorTextBox22.Size = new Size(137, 31);
            this.wmErrorTextBox22.TabIndex = 39;
            this.wmErrorTextBox22.Visible = false;
            this.wmErrorLabel22.AutoSize = true;
            this.wmErrorLabel22.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel22.Location = new Point(33, 737);
            this.wmErrorLabel22.Name = "wmErrorLabel22";
            this.wmErrorLabel22.Size = new Size(103, 23);
            this.wmErrorLabel22.TabIndex = 38;
            this.wmErrorLabel22.Text = "Error [%]";
            this.wmErrorLabel22.Visible = false;

            this.wmErrorTextBox23.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox23.Location = new Point(207, 766);
            this.wmErrorTextBox23.Name = "wmErrorTextBox23";
            this.wmErrorTextBox23.Size = new Size(137, 31);
            this.wmErrorTextBox23.TabIndex = 41;
            this.wmErrorTextBox23.Visible = false;
            this.wmErrorLabel23.AutoSize = true;
            this.wmErrorLabel23.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel23.Location = new Point(33, 771);
            this.wmErrorLabel23.Name = "wmErrorLabel23";
            this.wmErrorLabel23.Size = new Size(103, 23);
            this.wmErrorLabel23.TabIndex = 40;
            this.wmErrorLabel23.Text = "Error [%]";
            this.wmErrorLabel23.Visible = false;

            this.wmErrorTextBox24.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox24.Location = new Point(207, 800);
            this.wmErrorTextBox24.Name = "wmErrorTextBox24";
            this.wmErrorTextBox24.Size = new Size(137, 31);
            this.wmErrorTextBox24.TabIndex = 43;
            this.wmErrorTextBox24.Visible = false;
            this.wmErrorLabel24.AutoSize = true;
            this.wmErrorLabel24.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel24.Location = new Point(33, 805);
            this.wmErrorLabel24.Name = "wmErrorLabel24";
            this.wmErrorLabel24.Size = new Size(103, 23);
            this.wmErrorLabel24.TabIndex = 42;
            this.wmErrorLabel24.Text = "Error [%]";
            this.wmErrorLabel24.Visible = false;

            this.wmErrorTextBox25.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox25.Location = new Point(763, 18);
            this.wmErrorTextBox25.Name = "wmErrorTextBox25";
            this.wmErrorTextBox25.Size = new Size(137, 31);
            this.wmErrorTextBox25.TabIndex = 45;
            this.wmErrorTextBox25.Visible = false;
            this.wmErrorLabel25.AutoSize = true;
            this.wmErrorLabel25.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel25.Location = new Point(589, 23);
            this.wmErrorLabel25.Name = "wmErrorLabel25";
            this.wmErrorLabel25.Size = new Size(103, 23);
            this.wmErrorLabel25.TabIndex = 44;
            this.wmErrorLabel25.Text = "Error [%]";
            this.wmErrorLabel25.Visible = false;

            this.wmErrorTextBox26.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox26.Location = new Point(763, 52);
            this.wmErrorTextBox26.Name = "wmErrorTextBox26";
            this.wmErrorTextBox26.Size = new Size(137, 31);
            this.wmErrorTextBox26.TabIndex = 47;
            this.wmErrorTextBox26.Visible = false;
            this.wmErrorLabel26.AutoSize = true;
            this.wmErrorLabel26.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel26.Location = new Point(589, 57);
            this.wmErrorLabel26.Name = "wmErrorLabel26";
            this.wmErrorLabel26.Size = new Size(103, 23);
            this.wmErrorLabel26.TabIndex = 46;
            this.wmErrorLabel26.Text = "Error [%]";
            this.wmErrorLabel26.Visible = false;

            this.wmErrorTextBox27.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox27.Location = new Point(763, 86);
            this.wmErrorTextBox27.Name = "wmErrorTextBox27";
            this.wmErrorTextBox27.Size = new Size(137, 31);
            this.wmErrorTextBox27.TabIndex = 49;
            this.wmErrorTextBox27.Visible = false;
            this.wmErrorLabel27.AutoSize = true;
            this.wmErrorLabel27.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel27.Location = new Point(589, 91);
            this.wmErrorLabel27.Name = "wmErrorLabel27";
            this.wmErrorLabel27.Size = new Size(103, 23);
            this.wmErrorLabel27.TabIndex = 48;
            this.wmErrorLabel27.Text = "Error [%]";
            this.wmErrorLabel27.Visible = false;

            this.wmErrorTextBox28.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox28.Location = new Point(763, 120);
            this.wmErrorTextBox28.Name = "wmErrorTextBox28";
            this.wmErrorTextBox28.Size = new Size(137, 31);
            this.wmErrorTextBox28.TabIndex = 51;
            this.wmErrorTextBox28.Visible = false;
            this.wmErrorLabel28.AutoSize = true;
            this.wmErrorLabel28.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel28.Location = new Point(589, 125);
            this.wmErrorLabel28.Name = "wmErrorLabel28";
            this.wmErrorLabel28.Size = new Size(103, 23);
            this.wmErrorLabel28.TabIndex = 50;
            this.wmErrorLabel28.Text = "Error [%]";
            this.wmErrorLabel28.Visible = false;

            this.wmErrorTextBox29.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox29.Location = new Point(763, 154);
            this.wmErrorTextBox29.Name = "wmErrorTextBox29";
            this.wmErrorTextBox29.Size = new Size(137, 31);
            this.wmErrorTextBox29.TabIndex = 53;
            this.wmErrorTextBox29.Visible = false;
            this.wmErrorLabel29.AutoSize = true;
            this.wmErrorLabel29.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel29.Location = new Point(589, 159);
            this.wmErrorLabel29.Name = "wmErrorLabel29";
            this.wmErrorLabel29.Size = new Size(103, 23);
            this.wmErrorLabel29.TabIndex = 52;
            this.wmErrorLabel29.Text = "Error [%]";
            this.wmErrorLabel29.Visible = false;

            this.wmErrorTextBox30.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox30.Location = new Point(763, 188);
            this.wmErrorTextBox30.Name = "wmErrorTextBox30";
            this.wmErrorTextBox30.Size = new Size(137, 31);
            this.wmErrorTextBox30.TabIndex = 55;
            this.wmErrorTextBox30.Visible = false;
            this.wmErrorLabel30.AutoSize = true;
            this.wmErrorLabel30.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel30.Location = new Point(589, 193);
            this.wmErrorLabel30.Name = "wmErrorLabel30";
            this.wmErrorLabel30.Size = new Size(103, 23);
            this.wmErrorLabel30.TabIndex = 54;
            this.wmErrorLabel30.Text = "Error [%]";
            this.wmErrorLabel30.Visible = false;

            this.wmErrorTextBox31.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox31.Location = new Point(763, 222);
            this.wmErrorTextBox31.Name = "wmErrorTextBox31";
            this.wmErrorTextBox31.Size = new Size(137, 31);
            this.wmErrorTextBox31.TabIndex = 57;
            this.wmErrorTextBox31.Visible = false;
            this.wmErrorLabel31.AutoSize = true;
            this.wmErrorLabel31.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel31.Location = new Point(589, 227);
            this.wmErrorLabel31.Name = "wmErrorLabel31";
            this.wmErrorLabel31.Size = new Size(103, 23);
            this.wmErrorLabel31.TabIndex = 56;
            this.wmErrorLabel31.Text = "Error [%]";
            this.wmErrorLabel31.Visible = false;

            this.wmErrorTextBox32.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox32.Location = new Point(763, 256);
            this.wmErrorTextBox32.Name = "wmErrorTextBox32";
            this.wmErrorTextBox32.Size = new Size(137, 31);
            this.wmErrorTextBox32.TabIndex = 59;
            this.wmErrorTextBox32.Visible = false;
            this.wmErrorLabel32.AutoSize = true;
            this.wmErrorLabel32.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel32.Location = new Point(589, 261);
            this.wmErrorLabel32.Name = "wmErrorLabel32";
            this.wmErrorLabel32.Size = new Size(103, 23);
            this.wmErrorLabel32.TabIndex = 58;
            this.wmErrorLabel32.Text = "Error [%]";
            this.wmErrorLabel32.Visible = false;

            this.wmErrorTextBox33.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox33.Location = new Point(763, 290);
            this.wmErrorTextBox33.Name = "wmErrorTextBox33";
            this.wmErrorTextBox33.Size = new Size(137, 31);
            this.wmErrorTextBox33.TabIndex = 61;
            this.wmErrorTextBox33.Visible = false;
            this.wmErrorLabel33.AutoSize = true;
            this.wmErrorLabel33.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel33.Location = new Point(589, 295);
            this.wmErrorLabel33.Name = "wmErrorLabel33";
            this.wmErrorLabel33.Size = new Size(103, 23);
            this.wmErrorLabel33.TabIndex = 60;
            this.wmErrorLabel33.Text = "Error [%]";
            this.wmErrorLabel33.Visible = false;

            this.wmErrorTextBox34.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox34.Location = new Point(763, 324);
            this.wmErrorTextBox34.Name = "wmErrorTextBox34";
            this.wmErrorTextBox34.Size = new Size(137, 31);
            this.wmErrorTextBox34.TabIndex = 63;
            this.wmErrorTextBox34.Visible = false;
            this.wmErrorLabel34.AutoSize = true;
            this.wmErrorLabel34.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel34.Location = new Point(589, 329);
            this.wmErrorLabel34.Name = "wmErrorLabel34";
            this.wmErrorLabel34.Size = new Size(103, 23);
            this.wmErrorLabel34.TabIndex = 62;
            this.wmErrorLabel34.Text = "Error [%]";
            this.wmErrorLabel34.Visible = false;

            this.wmErrorTextBox35.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox35.Location = new Point(763, 358);
            this.wmErrorTextBox35.Name = "wmErrorTextBox35";
            this.wmErrorTextBox35.Size = new Size(137, 31);
            this.wmErrorTextBox35.TabIndex = 65;
            this.wmErrorTextBox35.Visible = false;
            this.wmErrorLabel35.AutoSize = true;
            this.wmErrorLabel35.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel35.Location = new Point(589, 363);
            this.wmErrorLabel35.Name = "wmErrorLabel35";
            this.wmErrorLabel35.Size = new Size(103, 23);
            this.wmErrorLabel35.TabIndex = 64;
            this.wmErrorLabel35.Text = "Error [%]";
            this.wmErrorLabel35.Visible = false;

            this.wmErrorTextBox36.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox36.Location = new Point(763, 392);
            this.wmErrorTextBox36.Name = "wmErrorTextBox36";
            this.wmErrorTextBox36.Size = new Size(137, 31);
            this.wmErrorTextBox36.TabIndex = 67;
            this.wmErrorTextBox36.Visible = false;
            this.wmErrorLabel36.AutoSize = true;
            this.wmErrorLabel36.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel36.Location = new Point(589, 397);
            this.wmErrorLabel36.Name = "wmErrorLabel36";
            this.wmErrorLabel36.Size = new Size(103, 23);
            this.wmErrorLabel36.TabIndex = 66;
            this.wmErrorLabel36.Text = "Error [%]";
            this.wmErrorLabel36.Visible = false;

            this.wmErrorTextBox37.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox37.Location = new Point(763, 426);
            this.wmErrorTextBox37.Name = "wmErrorTextBox37";
            this.wmErrorTextBox37.Size = new Size(137, 31);
            this.wmErrorTextBox37.TabIndex = 69;
            this.wmErrorTextBox37.Visible = false;
            this.wmErrorLabel37.AutoSize = true;
            this.wmErrorLabel37.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel37.Location = new Point(589, 431);
            this.wmErrorLabel37.Name = "wmErrorLabel37";
            this.wmErrorLabel37.Size = new Size(103, 23);
            this.wmErrorLabel37.TabIndex = 68;
            this.wmErrorLabel37.Text = "Error [%]";
            this.wmErrorLabel37.Visible = false;

            this.wmErrorTextBox38.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox38.Location = new Point(763, 460);
            this.wmErrorTextBox38.Name = "wmErrorTextBox38";
            this.wmErrorTextBox38.Size = new Size(137, 31);
            this.wmErrorTextBox38.TabIndex = 71;
            this.wmErrorTextBox38.Visible = false;
            this.wmErrorLabel38.AutoSize = true;
            this.wmErrorLabel38.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel38.Location = new Point(589, 465);
            this.wmErrorLabel38.Name = "wmErrorLabel38";
            this.wmErrorLabel38.Size = new Size(103, 23);
            this.wmErrorLabel38.TabIndex = 70;
            this.wmErrorLabel38.Text = "Error [%]";
            this.wmErrorLabel38.Visible = false;

            this.wmErrorTextBox39.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox39.Location = new Point(763, 494);
            this.wmErrorTextBox39.Name = "wmErrorTextBox39";
            this.wmErrorTextBox39.Size = new Size(137, 31);
            this.wmErrorTextBox39.TabIndex = 73;
            this.wmErrorTextBox39.Visible = false;
            this.wmErrorLabel39.AutoSize = true;
            this.wmErrorLabel39.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel39.Location = new Point(589, 499);
            this.wmErrorLabel39.Name = "wmErrorLabel39";
            this.wmErrorLabel39.Size = new Size(103, 23);
            this.wmErrorLabel39.TabIndex = 72;
            this.wmErrorLabel39.Text = "Error [%]";
            this.wmErrorLabel39.Visible = false;

            this.wmErrorTextBox40.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox40.Location = new Point(763, 528);
            this.wmErrorTextBox40.Name = "wmErrorTextBox40";
            this.wmErrorTextBox40.Size = new Size(137, 31);
            this.wmErrorTextBox40.TabIndex = 75;
            this.wmErrorTextBox40.Visible = false;
            this.wmErrorLabel40.AutoSize = true;
            this.wmErrorLabel40.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel40.Location = new Point(589, 533);
            this.wmErrorLabel40.Name = "wmErrorLabel40";
            this.wmErrorLabel40.Size = new Size(103, 23);
            this.wmErrorLabel40.TabIndex = 74;
            this.wmErrorLabel40.Text = "Error [%]";
            this.wmErrorLabel40.Visible = false;

            this.wmErrorTextBox41.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox41.Location = new Point(763, 562);
            this.wmErrorTextBox41.Name = "wmErrorTextBox41";
            this.wmErrorTextBox41.Size = new Size(137, 31);
            this.wmErrorTextBox41.TabIndex = 77;
            this.wmErrorTextBox41.Visible = false;
            this.wmErrorLabel41.AutoSize = true;
            this.wmErrorLabel41.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel41.Location = new Point(589, 567);
            this.wmErrorLabel41.Name = "wmErrorLabel41";
            this.wmErrorLabel41.Size = new Size(103, 23);
            this.wmErrorLabel41.TabIndex = 76;
            this.wmErrorLabel41.Text = "Error [%]";
            this.wmErrorLabel41.Visible = false;

            this.wmErrorTextBox42.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox42.Location = new Point(763, 596);
            this.wmErrorTextBox42.Name = "wmErrorTextBox42";
            this.wmErrorTextBox42.Size = new Size(137, 31);
            this.wmErrorTextBox42.TabIndex = 79;
            this.wmErrorTextBox42.Visible = false;
            this.wmErrorLabel42.AutoSize = true;
            this.wmErrorLabel42.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel42.Location = new Point(589, 601);
            this.wmErrorLabel42.Name = "wmErrorLabel42";
            this.wmErrorLabel42.Size = new Size(103, 23);
            this.wmErrorLabel42.TabIndex = 78;
            this.wmErrorLabel42.Text = "Error [%]";
            this.wmErrorLabel42.Visible = false;

            this.wmErrorTextBox43.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox43.Location = new Point(763, 630);
            this.wmErrorTextBox43.Name = "wmErrorTextBox43";
            this.wmErrorTextBox43.Size = new Size(137, 31);
            this.wmErrorTextBox43.TabIndex = 81;
            this.wmErrorTextBox43.Visible = false;
            this.wmErrorLabel43.AutoSize = true;
            this.wmErrorLabel43.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel43.Location = new Point(589, 635);
            this.wmErrorLabel43.Name = "wmErrorLabel43";
            this.wmErrorLabel43.Size = new Size(103, 23);
            this.wmErrorLabel43.TabIndex = 80;
            this.wmErrorLabel43.Text = "Error [%]";
            this.wmErrorLabel43.Visible = false;

            this.wmErrorTextBox44.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox44.Location = new Point(763, 664);
            this.wmErrorTextBox44.Name = "wmErrorTextBox44";
            this.wmErrorTextBox44.Size = new Size(137, 31);
            this.wmErrorTextBox44.TabIndex = 83;
            this.wmErrorTextBox44.Visible = false;
            this.wmErrorLabel44.AutoSize = true;
            this.wmErrorLabel44.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel44.Location = new Point(589, 669);
            this.wmErrorLabel44.Name = "wmErrorLabel44";
            this.wmErrorLabel44.Size = new Size(103, 23);
            this.wmErrorLabel44.TabIndex = 82;
            this.wmErrorLabel44.Text = "Error [%]";
            this.wmErrorLabel44.Visible = false;

            this.wmErrorTextBox45.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox45.Location = new Point(763, 698);
            this.wmErrorTextBox45.Name = "wmErrorTextBox45";
            this.wmErrorTextBox45.Size = new Size(137, 31);
            this.wmErrorTextBox45.TabIndex = 85;
            this.wmErrorTextBox45.Visible = false;
            this.wmErrorLabel45.AutoSize = true;
            this.wmErrorLabel45.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel45.Location = new Point(589, 703);
            this.wmErrorLabel45.Name = "wmErrorLabel45";
            this.wmErrorLabel45.Size = new Size(103, 23);
            this.wmErrorLabel45.TabIndex = 84;
            this.wmErrorLabel45.Text = "Error [%]";
            this.wmErrorLabel45.Visible = false;

            this.wmErrorTextBox46.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox46.Location = new Point(763, 732);
            this.wmErrorTextBox46.Name = "wmErrorTextBox46";
            this.wmErrorTextBox46.Size = new Size(137, 31);
            this.wmErrorTextBox46.TabIndex = 87;
            this.wmErrorTextBox46.Visible = false;
            this.wmErrorLabel46.AutoSize = true;
            this.wmErrorLabel46.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel46.Location = new Point(589, 737);
            this.wmErrorLabel46.Name = "wmErrorLabel46";
            this.wmErrorLabel46.Size = new Size(103, 23);
            this.wmErrorLabel46.TabIndex = 86;
            this.wmErrorLabel46.Text = "Error [%]";
            this.wmErrorLabel46.Visible = false;

            this.wmErrorTextBox47.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox47.Location = new Point(763, 766);
            this.wmErrorTextBox47.Name = "wmErrorTextBox47";
            this.wmErrorTextBox47.Size = new Size(137, 31);
            this.wmErrorTextBox47.TabIndex = 89;
            this.wmErrorTextBox47.Visible = false;
            this.wmErrorLabel47.AutoSize = true;
            this.wmErrorLabel47.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel47.Location = new Point(589, 771);
            this.wmErrorLabel47.Name = "wmErrorLabel47";
            this.wmErrorLabel47.Size = new Size(103, 23);
            this.wmErrorLabel47.TabIndex = 88;
            this.wmErrorLabel47.Text = "Error [%]";
            this.wmErrorLabel47.Visible = false;

            this.wmErrorTextBox48.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.wmErrorTextBox48.Location = new Point(763, 800);
            this.wmErrorTextBox48.Name = "wmErrorTextBox48";
            this.wmErrorTextBox48.Size = new Size(137, 31);
            this.wmErrorTextBox48.TabIndex = 91;
            this.wmErrorTextBox48.Visible = false;
            this.wmErrorLabel48.AutoSize = true;
            this.wmErrorLabel48.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.wmErrorLabel48.Location = new Point(589, 805);
            this.wmErrorLabel48.Name = "wmErrorLabel48";
            this.wmErrorLabel48.Size = new Size(103, 23);
            this.wmErrorLabel48.TabIndex = 90;
            this.wmErrorLabel48.Text = "Error [%]";
            this.wmErrorLabel48.Visible = false;

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.DarkGray;
            this.ClientSize = new Size(1267, 841);
            this.Controls.Add(this.wmErrorTextBox48);
            this.Controls.Add(this.wmErrorLabel48);
            this.Controls.Add(this.wmErrorTextBox47);
            this.Controls.Add(this.wmErrorLabel47);
            this.Controls.Add(this.wmErrorTextBox46);
            this.Controls.Add(this.wmErrorLabel46);
            this.Controls.Add(this.wmErrorTextBox45);
            this.Controls.Add(this.wmErrorLabel45);
            this.Controls.Add(this.wmErrorTextBox44);
            this.Controls.Add(this.wmErrorLabel44);
            this.Controls.Add(this.wmErrorTextBox43);
            this.Controls.Add(this.wmErrorLabel43);
            this.Controls.Add(this.wmErrorTextBox42);
            this.Controls.Add(this.wmErrorLabel42);
            this.Controls.Add(this.wmErrorTextBox41);
            this.Controls.Add(this.wmErrorLabel41);
            this.Controls.Add(this.wmErrorTextBox40);
            this.Controls.Add(this.wmErrorLabel40);
            this.Controls.Add(this.wmErrorTextBox39);
            this.Controls.Add(this.wmErrorLabel39);
            this.Controls.Add(this.wmErrorTextBox38);
            this.Controls.Add(this.wmErrorLabel38);
            this.Controls.Add(this.wmErrorTextBox37);
            this.Controls.Add(this.wmErrorLabel37);
            this.Controls.Add(this.wmErrorTextBox36);
            this.Controls.Add(this.wmErrorLabel36);
            this.Controls.Add(this.wmErrorTextBox35);
            this.Controls.Add(this.wmErrorLabel35);
            this.Controls.Add(this.wmErrorTextBox34);
            this.Controls.Add(this.wmErrorLabel34);
            this.Controls.Add(this.wmErrorTextBox33);
            this.Controls.Add(this.wmErrorLabel33);
            this.Controls.Add(this.wmErrorTextBox32);
            this.Controls.Add(this.wmErrorLabel32);
            this.Controls.Add(this.wmErrorTextBox31);
            this.Controls.Add(this.wmErrorLabel31);
            this.Controls.Add(this.wmErrorTextBox30);
            this.Controls.Add(this.wmErrorLabel30);
            this.Controls.Add(this.wmErrorTextBox29);
            this.Controls.Add(this.wmErrorLabel29);
            this.Controls.Add(this.wmErrorTextBox28);
            this.Controls.Add(this.wmErrorLabel28);
            this.Controls.Add(this.wmErrorTextBox27);
            this.Controls.Add(this.wmErrorLabel27);
            this.Controls.Add(this.wmErrorTextBox26);
            this.Controls.Add(this.wmErrorLabel26);
            this.Controls.Add(this.wmErrorTextBox25);
            this.Controls.Add(this.wmErrorLabel25);
            this.Controls.Add(this.wmErrorTextBox24);
            this.Controls.Add(this.wmErrorLabel24);
            this.Controls.Add(this.wmErrorTextBox23);
            this.Controls.Add(this.wmErrorLabel23);
            this.Controls.Add(this.wmErrorTextBox22);
            this.Controls.Add(this.wmErrorLabel22);
            this.Controls.Add(this.wmErrorTextBox21);
            this.Controls.Add(this.wmErrorLabel21);
            this.Controls.Add(this.wmErrorTextBox20);
            this.Controls.Add(this.wmErrorLabel20);
            this.Controls.Add(this.wmErrorTextBox19);
            this.Controls.Add(this.wmErrorLabel19);
            this.Controls.Add(this.wmErrorTextBox18);
            this.Controls.Add(this.wmErrorLabel18);
            this.Controls.Add(this.wmErrorTextBox17);
            this.Controls.Add(this.wmErrorLabel17);
            this.Controls.Add(this.wmErrorTextBox16);
            this.Controls.Add(this.wmErrorLabel16);
            this.Controls.Add(this.wmErrorTextBox15);
            this.Controls.Add(this.wmErrorLabel15);
            this.Controls.Add(this.wmErrorTextBox14);
            this.Controls.Add(this.wmErrorLabel14);
            this.Controls.Add(this.wmErrorTextBox13);
            this.Controls.Add(this.wmErrorLabel13);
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
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "WMErrorsForm48";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Text = "Water Meter Adjustment";
            this.TopMost = true;
            this.Load += new EventHandler(this.WMErrorsForm48_Load);
            this.Paint += new PaintEventHandler(this.WMErrorsForm_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
