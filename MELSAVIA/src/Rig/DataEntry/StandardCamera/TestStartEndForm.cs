/*
 * Collects start and end readings for up to 24 water meters in a grid of paired text boxes, with
 * one constructor each for start-only, end-only and combined entry. Box positions and 1-based
 * meter numbers are linked through two lookup arrays built at construction, and every handler goes
 * through them. When a recognition engine is given, a worker thread reads each meter's image and
 * hands the text back to the UI thread by Invoke. Focusing or clicking a box shows that meter's
 * image, with static zoom and rotation state. OK parses the texts into the public state arrays and
 * marks the dialog completed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using log4net;
using Common;
using MELSAVIA.UiBridge;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.DataEntry.StandardCamera
{
    using Resources = MELSAVIA.Resources.Strings;

    public partial class TestStartEndForm : Form, IHasCompleted
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(TestStartEndForm));
        /// <summary>
        /// Every text box value is in this unit; Units.ConvertFrom turns it into the stored value,
        /// both on OK and when the warning flag is computed.
        /// </summary>
        private const Unit unit = Unit.M3;

        /// <summary>
        /// True only after OK has gone through all boxes without an exception; a forced close or a
        /// failed OK leaves it false, so callers can tell whether the state arrays were updated.
        /// </summary>
        public bool Completed => completed;

        /// <summary>
        /// Signature used to marshal a recognition result to the UI thread: ix is a box position,
        /// isEnd picks the end column and text replaces the box content.
        /// </summary>
        public delegate void OcrTextObtainedDelegate(int ix, bool isEnd, string text);

        /// <summary>
        /// Set by the constructor overload that was called; Load, the worker thread, the
        /// exclamation check and OK all branch on it.
        /// </summary>
        private readonly Tst mode;
        /// <summary>
        /// Bounds every per-meter loop, and the image and state arrays are checked or sized against
        /// it.
        /// </summary>
        public readonly int WaterMetersCount;

        /// <summary>
        /// Indexed by 0-based meter number; a null entry disables that meter's boxes, and its
        /// PulsesPerLtr picks the recognition scaling.
        /// </summary>
        private readonly IRegReader[] regReaders;
        /// <summary>
        /// May be null or shorter than the meter count; Load only reads an entry when it exists.
        /// </summary>
        private readonly bool[] disabled;
        /// <summary>
        /// Indexed by 0-based meter number; a null or empty path means no recognition and a blank
        /// picture for that meter.
        /// </summary>
        private readonly string[] startImages;
        private readonly string[] endImages;
        /// <summary>
        /// Reference volume for the deviation check; the Start constructor does not set it, so it
        /// stays 0 there, where the check is skipped.
        /// </summary>
        private readonly double refVolume;
        private readonly double warningLimLo;
        private readonly double warningLimHi;
        /// <summary>
        /// When null, no worker thread is started and the title shows no engine or stream.
        /// </summary>
        private readonly OcrVidi ocrVidi;
        /// <summary>
        /// Shown once in a warning box during Load when it is not empty.
        /// </summary>
        private readonly string ocrMessage;
        private readonly string streamName;

        /// <summary>
        /// Written by the background thread per meter before each recognition call; the UI thread
        /// does not read them.
        /// </summary>
        private double denominator;
        /// <summary>
        /// Numeric format passed to Recognize together with denominator; both are chosen by
        /// GetOcrParameters for the same meter.
        /// </summary>
        private string format;

        /// <summary>
        /// In End mode this is the caller's array, so OK writes the new start values straight into
        /// it.
        /// </summary>
        public double[] WMStartState;
        /// <summary>
        /// Text last accepted for each start value; OK only reparses a start box whose text differs
        /// from its entry here.
        /// </summary>
        public readonly string[] WMStartStateStr;
        /// <summary>
        /// Not created in Start mode, so it stays null there.
        /// </summary>
        public double[] WMEndState;

        /// <summary>
        /// Number of designer boxes per column; it sizes the control arrays, the position map and
        /// the static zoom arrays.
        /// </summary>
        private const int TextBoxesCount = 24;        
        /// <summary>
        /// The four control arrays are indexed by box position 0 to 23, in designer order, so index
        /// k is the box labelled k+1.
        /// </summary>
        private readonly Label[] labels;
        private readonly TextBox[] startTextBoxes;
        private readonly TextBox[] endTextBoxes;
        private readonly Label[] exclamations;
        /// <summary>
        /// phys2wm maps a box position to a 1-based meter number or 0; wm2phys maps a 1-based meter
        /// number back to a box position or -1.
        /// </summary>
        private int[] phys2wm;
        private int[] wm2phys;
        /// <summary>
        /// Filled during Load in box order; Enter moves focus through it.
        /// </summary>
        private IList<TextBox> enabledTextBoxes;
        /// <summary>
        /// Created in Load before the worker starts, and passed by the worker to Invoke.
        /// </summary>
        private OcrTextObtainedDelegate ocrTextObtained;
        
        /// <summary>
        /// Overlay resources reused on every draw: the dark brush goes on bright images, the light
        /// one on dark images, the large font on full images and the small one on zoomed images.
        /// </summary>
        private readonly Brush lightBrush = new SolidBrush(Color.LightGreen);
        private readonly Brush darkBrush = new SolidBrush(Color.Green);
        private readonly Font largeFont = new Font("arial", 24, FontStyle.Bold);
        private readonly Font smallFont = new Font("arial", 12, FontStyle.Bold);

        /// <summary>
        /// Shared by all instances and updated by LoadImage; the zoom and overlay code read it as
        /// the index of the meter currently shown.
        /// </summary>
        static int wmNr0b = 0;
        /// <summary>
        /// Path shown last; starts as null, so even a first call with an empty path is not treated
        /// as a repeat.
        /// </summary>
        private string lastImageName;
        /// <summary>
        /// 1-based meter number drawn in the top-left corner of the picture.
        /// </summary>
        private int lastWmNr1;
        /// <summary>
        /// Centred square crop of the current image, or null when none is shown; zoomedImage is a
        /// half-size crop of it.
        /// </summary>
        private Bitmap lastImage;
        private Bitmap zoomedImage;
        private Thread imageProcessingThread;

        /// <summary>
        /// Rotation, zoom flags and zoom centres are static, so they carry over to the next dialog
        /// that is opened; arrays are indexed by 0-based meter number.
        /// </summary>
        private static Rotation imageRotation;
        private static bool[] isZoomed = new bool[TextBoxesCount];
        private static Point[] zoomCenterLoc = new Point[TextBoxesCount];

        /// <summary>
        /// Links the designer controls into position-indexed arrays; every other constructor chains
        /// to this one before setting its own fields.
        /// </summary>
        public TestStartEndForm()
        {
            InitializeComponent();
            // Hides the title-bar buttons, leaving OK and the forced-close event as the ways this
            // code closes the dialog.
            ControlBox = false;

            labels = new Label[] {
                label1, label2, label3, label4, label5, label6,
                label7, label8, label9, label10, label11, label12,
                label13, label14, label15, label16, label17, label18,
                label19, label20, label21, label22, label23, label24
            };

            startTextBoxes = new TextBox[] {
                startTextBox1, startTextBox2, startTextBox3, startTextBox4, startTextBox5, startTextBox6,
                startTextBox7, startTextBox8, startTextBox9, startTextBox10, startTextBox11, startTextBox12,
                startTextBox13, startTextBox14, startTextBox15, startTextBox16, startTextBox17, startTextBox18,
                startTextBox19, startTextBox20, startTextBox21, startTextBox22, startTextBox23, startTextBox24
            };

            endTextBoxes = new TextBox[] {
                endTextBox1, endTextBox2, endTextBox3, endTextBox4, endTextBox5, endTextBox6,
                endTextBox7, endTextBox8, endTextBox9, endTextBox10, endTextBox11, endTextBox12,
                endTextBox13, endTextBox14, endTextBox15, endTextBox16, endTextBox17, endTextBox18,
                endTextBox19, endTextBox20, endTextBox21, endTextBox22, endTextBox23, endTextBox24
            };

            exclamations = new Label[] {
                exclamation1, exclamation2, exclamation3, exclamation4, exclamation5, exclamation6,
                exclamation7, exclamation8, exclamation9, exclamation10, exclamation11, exclamation12,
                exclamation13, exclamation14, exclamation15, exclamation16, exclamation17, exclamation18,
                exclamation19, exclamation20, exclamation21, exclamation22, exclamation23, exclamation24
            };
            enabledTextBoxes = new List<TextBox>();
            imageProcessingThread = null;
            this.completed = false;
            // The handler subscribes to a static bridge event and is removed when the form closes.
            StartForceCloseHandler();
        }
        
        /// <summary>
        /// Start mode: only start images are needed; the end image array is created with every
        /// entry null so LoadImage can still index it, and WMEndState stays null.
        /// </summary>
        public TestStartEndForm(int waterMetersCount, IRegReader[] regReaders, OcrVidi ocrVidi, string ocrMessage, string streamName, string[] startImages, bool[] disabled) : this()
        {
            mode = Tst.Start;
            this.regReaders = regReaders;
            // Meters beyond the number of register readers are dropped; the image and state arrays
            // must then match this reduced count.
            this.WaterMetersCount = Math.Min(waterMetersCount, regReaders.Length);
            this.ocrVidi = ocrVidi;
            this.ocrMessage = ocrMessage;
            this.streamName = streamName;
            this.startImages = startImages;
            this.disabled = disabled;
            
            // The image array must match the capped count exactly; otherwise the dialog is not
            // built.
            if(startImages == null || startImages.Length != WaterMetersCount)
            {
                throw new Exception("Invalid 'startImages' argument");
            }

            this.endImages = new string[WaterMetersCount];
            this.WMStartState = new double[WaterMetersCount];
            // All entries start null, so in Start mode OK accepts any start text that parses.
            this.WMStartStateStr = new string[WaterMetersCount];

            ConstructorCommon(regReaders);
        }

        /// <summary>
        /// End mode: the caller passes the stored start values and their strings, which Load shows
        /// in the start boxes and OK may overwrite.
        /// </summary>
        public TestStartEndForm(int waterMetersCount, IRegReader[] regReaders, OcrVidi ocrVidi, string ocrMessage, string streamName, string[] startImages, double[] wmStartState, string[] wmStartStateStr, string[] endImages, bool[] disabled, double refVolume, double errLimLo, double errLimHi) : this()
        {
            mode = Tst.End;
            this.regReaders = regReaders;
            this.WaterMetersCount = Math.Min(waterMetersCount, regReaders.Length);

            this.ocrVidi = ocrVidi;
            this.ocrMessage = ocrMessage;
            this.streamName = streamName;
            this.startImages = startImages;
            this.WMStartState = wmStartState;
            this.WMStartStateStr = wmStartStateStr;
            this.endImages = endImages;
            this.disabled = disabled;
            this.refVolume = refVolume;
            // The warning band is twice the error limits, in percent, as compared in
            // UpdateExclamation.
            this.warningLimLo = 2 * errLimLo;
            this.warningLimHi = 2 * errLimHi;

            // All four per-meter arrays must match the capped count, so every meter index used
            // later stays in range.
            if(startImages == null || startImages.Length != WaterMetersCount ||
               wmStartState == null || wmStartState.Length != WaterMetersCount ||
               wmStartStateStr == null || wmStartStateStr.Length != WaterMetersCount ||
               endImages == null || endImages.Length != WaterMetersCount) {
                throw new Exception("Invalid argument(s)");
            }

            // Created fresh; OK fills an entry only for enabled boxes whose text parses.
            this.WMEndState = new double[WaterMetersCount];

            ConstructorCommon(regReaders);
        }
        
        /// <summary>
        /// Both mode: start and end readings are taken in the same dialog, with no stored start
        /// strings.
        /// </summary>
        public TestStartEndForm(int waterMetersCount, IRegReader[] regReaders, OcrVidi ocrVidi, string ocrMessage, string streamName, string[] startImages, string[] endImages, bool[] disabled, double refVolume, double errLimLo, double errLimHi) : this()
        {
            mode = Tst.Both;
            this.regReaders = regReaders;
            this.WaterMetersCount = Math.Min(waterMetersCount, regReaders.Length);
            this.ocrVidi = ocrVidi;
            this.ocrMessage = ocrMessage;
            this.streamName = streamName;
            this.startImages = startImages;
            this.endImages = endImages;
            this.disabled = disabled;
            this.refVolume = refVolume;
            this.warningLimLo = 2 * errLimLo;
            this.warningLimHi = 2 * errLimHi;

            // This check uses the requested count rather than WaterMetersCount, so it throws when
            // there are fewer readers than meters.
            if(startImages == null || startImages.Length != waterMetersCount ||
               endImages == null || endImages.Length != waterMetersCount) {
                throw new Exception("Invalid argument(s)");
            }
            
            // These arrays are sized by the requested count and may be longer than
            // WaterMetersCount; only the first WaterMetersCount entries are filled.
            this.WMStartState = new double[waterMetersCount];
            this.WMStartStateStr = new string[waterMetersCount];
            this.WMEndState = new double[waterMetersCount];

            ConstructorCommon(regReaders);
        }

        /// <summary>
        /// Builds both position maps from the capped meter count and sets the dialog width; it must
        /// run after WaterMetersCount is set.
        /// </summary>
        private void ConstructorCommon(IRegReader[] regReaders)
        {
            // Up to 6 meters fill a single row of exactly that many boxes; more meters use the
            // shared line size.
            int reservedLineSize = this.WaterMetersCount <= 6 ? this.WaterMetersCount : Data.LineSize;

            // The maps are built for all 24 boxes; with 6 meters or fewer the line size equals the
            // meter count, so they fill one row from position 0.
            DeterminePhysPosWMPos(TextBoxesCount, this.WaterMetersCount, reservedLineSize, out this.phys2wm, out this.wm2phys);

            // The width decision reads the global meter count in Data, not WaterMetersCount, so a
            // dialog for fewer meters can still open at full width.
            var numberOfLines = (Data.WMsCount - 1) / Data.LineSize + 1;
            if (numberOfLines == 1)
            {
                // 1040 pixels cuts off the right-hand column, which starts at x=955 in the
                // designer layout.
                this.Width = 1040;
            }
        }

        /// <summary>
        /// Fills the two maps row by row with lineSize meters per row and a gap after each row.
        /// Example: 8 meters, lineSize 6, 24 boxes gives 2 rows and emptySpace (24-8)/2 = 8; meters
        /// 1 to 6 land on positions 0 to 5 and meters 7 and 8 on positions 14 and 15.
        /// </summary>
        private void DeterminePhysPosWMPos(int textBoxesCount, int waterMetersCount, int lineSize, out int[] physPos2wmPos, out int[] wmPos2PhysPos)
        {
            physPos2wmPos = new int[textBoxesCount];
            // One entry longer than the meter count so 1-based meter numbers can index it
            // directly.
            wmPos2PhysPos = new int[waterMetersCount + 1];
            for (int ct = 0; ct < waterMetersCount + 1; ct++)
            {
                wmPos2PhysPos[ct] = -1;
            }
            
            // With 24 or more meters the mapping is one-to-one over the first 24 boxes; meters
            // past 24 keep -1 in wm2phys.
            if (waterMetersCount < textBoxesCount)
            {
                // Meters are placed row by row; a partial last row (e.g. 8 meters with lineSize 6)
                // holds the remaining meters.
                int rowsCount = (waterMetersCount + lineSize - 1) / lineSize;
                // Leftover boxes are spread evenly after each row. Example: 12 meters, lineSize 6,
                // 24 boxes gives 2 rows, emptySpace 6, so meter 7 lands on box 12, the first box
                // of the right column.
                int emptySpace = (textBoxesCount - waterMetersCount) / rowsCount;
                int wmNr = 1;
                for (int row = 0; row < rowsCount; row++)
                {
                    for (int col = 0; col < lineSize && wmNr <= waterMetersCount; col++)
                    {
                        // phys2wm uses 1-based meter numbers and 0 for an unused box; wm2phys
                        // index 0 stays -1 and every other index is a box position.
                        physPos2wmPos[row * lineSize + row * emptySpace + col] = wmNr;
                        wmPos2PhysPos[wmNr] = row * lineSize + row * emptySpace + col;
                        wmNr++;
                    }
                }
            }
            else
            {
                int wmNr = 1;
                for (int ct = 0; ct < textBoxesCount; ct++)
                {
                    physPos2wmPos[ct] = wmNr;
                    wmPos2PhysPos[wmNr] = ct;
                    wmNr++;
                }
            }
        }

        /// <summary>
        /// Runs once when the form is first shown: labels, visibility and enabled state are set
        /// first, then the warning is shown, then images are counted and the worker started.
        /// </summary>
        private void TestStartEndForm_Load(object sender, EventArgs e)
        {
            Localize();
            
            for(int physPos = 0; physPos < TextBoxesCount; physPos++)
            {
                int wm = phys2wm[physPos];
                Label lab = labels[physPos];

                // Boxes and labels at positions without a meter are hidden.
                startTextBoxes[physPos].Visible = endTextBoxes[physPos].Visible = lab.Visible = (wm > 0);
                if(wm > 0)
                {
                    // Labels show the 1-based meter number, which can differ from the position
                    // when rows have gaps.
                    labels[physPos].Text = wm.ToString();

                    switch(mode)
                    {
                        case Tst.Start:
                            // A meter gets no input when it is flagged disabled or has no register
                            // reader; bounds checks let shorter arrays mean "not disabled".
                            if((disabled != null && wm <= disabled.Length && disabled[wm - 1]) ||
                               (regReaders != null && wm <= regReaders.Length && regReaders[wm - 1] == null))
                            {
                                startTextBoxes[physPos].Enabled = false;
                            }
                            else
                            {
                                startTextBoxes[physPos].Enabled = true;
                                // The order of additions sets the Enter navigation order: box
                                // position order, start before end for each meter.
                                enabledTextBoxes.Add(startTextBoxes[physPos]);
                            }
                            break;

                        // End mode: the start reading stays editable, and both boxes of a meter
                        // join the Enter order.
                        case Tst.End:
                            if((disabled != null && wm <= disabled.Length && disabled[wm - 1]) ||
                               (regReaders != null && wm <= regReaders.Length && regReaders[wm - 1] == null))
                            {
                                startTextBoxes[physPos].Enabled = false;
                                endTextBoxes[physPos].Enabled = false;
                            }
                            else
                            {
                                startTextBoxes[physPos].Enabled = true;
                                // In End mode the start reading is pre-filled from the stored
                                // string, so OK can detect an unchanged start value by string
                                // comparison.
                                startTextBoxes[physPos].Text = this.WMStartStateStr[wm - 1];
                                endTextBoxes[physPos].Enabled = true;
                                enabledTextBoxes.Add(startTextBoxes[physPos]);
                                enabledTextBoxes.Add(endTextBoxes[physPos]);
                            }
                            break;
                        
                        // Both mode enables both columns with no prefilled text.
                        case Tst.Both:
                            if((disabled != null && wm <= disabled.Length && disabled[wm - 1]) ||
                               (regReaders != null && wm <= regReaders.Length && regReaders[wm - 1] == null))
                            {
                                startTextBoxes[physPos].Enabled = false;
                                endTextBoxes[physPos].Enabled = false;
                            }
                            else
                            {
                                startTextBoxes[physPos].Enabled = true;
                                endTextBoxes[physPos].Enabled = true;
                                enabledTextBoxes.Add(startTextBoxes[physPos]);
                                enabledTextBoxes.Add(endTextBoxes[physPos]);
                            }
                            break;
                    }
                }
            }

            if(!string.IsNullOrEmpty(ocrMessage))
            {
                // The message box is modal, so Load waits for it to be dismissed and recognition
                // starts only afterwards.
                MessageBox.Show(ocrMessage, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            // Counting must follow the Enabled settings above, because it reads them; the count
            // becomes the progress bar maximum.
            int count = ImagesToProcessCount();
            log.Warn($"Images to process count = {count}");

            // Recognition runs on a worker thread so the dialog stays responsive; results return
            // through Invoke to OnOcrTextObtained.
            if(count > 0 && ocrVidi != null)
            {
                log.Warn($"Starting image processing thread with {nameof(OcrVidi)}={ocrVidi} and OcrStream={this.streamName}");

                // Bound to this instance so Invoke runs OnOcrTextObtained on the UI thread.
                this.ocrTextObtained = new OcrTextObtainedDelegate(this.OnOcrTextObtained);

                this.imageProcessingProgressLabel.Visible = true;
                this.imageProcessingProgressBar.Visible = true;
                this.imageProcessingProgressBar.Minimum = 0;
                this.imageProcessingProgressBar.Value = 0;
                // Each result that Invoke delivers adds one step, so the bar reaches its maximum
                // only when every counted image was recognised.
                this.imageProcessingProgressBar.Maximum = count;

                // Created as a foreground thread with default settings; FormClosed waits for it
                // for a limited time.
                imageProcessingThread = new Thread(ImageProcessingThread);
                imageProcessingThread.Start();
            }
        }

        /// <summary>
        /// Removes the bridge subscription first, so a later close request does not reach this
        /// closed form.
        /// </summary>
        private void TestStartEndForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Bridge.CloseModelessFormHandler -= OnForceCloseRequested;
            if(imageProcessingThread != null && imageProcessingThread.IsAlive)
            {
                // Waits at most 2 seconds; a worker still running after that can call Invoke on
                // the disposed form, and its exception is swallowed by the loop's catch.
                imageProcessingThread.Join(2 * 1000);
            }
        }

        /// <summary>
        /// The title names the engine and stream only when recognition is configured; the column
        /// headers show the reading unit.
        /// </summary>
        private void Localize()
        {
            this.Text = ocrVidi != null ? string.Format("{0} ({1} / {2})", Resources.Water_Meter_States, ocrVidi, streamName) : Resources.Water_Meter_States;
            this.startLabel.Text = this.startLabel2.Text = string.Format("{0} [{1}]", Resources.Start, unit.ToDescription());
            this.endLabel.Text = this.endLabel2.Text = string.Format("{0} [{1}]", Resources.End, unit.ToDescription());
            this.okButton.Text = Resources.OkBtnText;
        }

        /// <summary>
        /// Counts the images the worker will try, from 0 to twice the meter count. Example: Both
        /// mode with 3 enabled meters and all six paths set gives 6.
        /// </summary>
        private int ImagesToProcessCount()
        {
            int count = 0;

            for(int wmNr0b = 0; wmNr0b < this.WaterMetersCount; wmNr0b++)
            {
                // Start
                if(this.mode == Tst.Start || this.mode == Tst.Both)
                {
                    // Same eligibility test as the worker thread, so the counted images match the
                    // progress increments when every recognition succeeds.
                    if(this.startTextBoxes[wm2phys[wmNr0b + 1]].Enabled &&
                       this.startImages != null && this.startImages.Length > wmNr0b && !string.IsNullOrEmpty(this.startImages[wmNr0b]))
                    {
                        count++;
                    }
                }
                //End
                if (mode == Tst.End || mode == Tst.Both)
                {
                    if (endTextBoxes[wm2phys[wmNr0b + 1]].Enabled &&
                       this.endImages != null && this.endImages.Length > wmNr0b && !string.IsNullOrEmpty(this.endImages[wmNr0b]))
                    {
                        count++;
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// This is a thread, so runs in the background.
        /// Shouldn't access UI elements.
        /// Invokes OnOcrTextObtained() to set UI elements instead.
        /// </summary>
        private void ImageProcessingThread()
        {
            // Delay before the first recognition, giving the form time to finish showing before
            // Invoke is used.
            Thread.Sleep(2 * 1000);

            // Per-meter flags that keep a meter from being recognised again in later passes once
            // its text was delivered.
            bool[] startDone = new bool[this.WaterMetersCount];
            bool[] endDone = new bool[this.WaterMetersCount];

            // Up to three passes; a failed recognition is retried in a later pass, and a meter
            // that fails all three keeps its text box as it was.
            for(int loop0b = 0; loop0b < 3; loop0b++)
            {
                // The scaling is worked out again for every meter because readers can differ in
                // pulses per litre.
                for(int wmNr0b = 0; wmNr0b < this.WaterMetersCount; wmNr0b++)
                {
                    // A meter without a reader uses 1 pulse per litre, which falls to the default
                    // scaling of 1000 and "F3".
                    double ppl = this.regReaders != null && this.regReaders.Length > wmNr0b && this.regReaders[wmNr0b] != null ? this.regReaders[wmNr0b].PulsesPerLtr : 1;
                    GetOcrParameters(ppl, out this.denominator, out this.format);
                    
                    // Start
                    if(this.mode == Tst.Start || this.mode == Tst.Both)
                    {
                        // Same test as ImagesToProcessCount, plus the done flag, so successful
                        // images are skipped in retry passes.
                        if(this.startTextBoxes[wm2phys[wmNr0b + 1]].Enabled && this.startImages != null && this.startImages.Length > wmNr0b && !string.IsNullOrEmpty(this.startImages[wmNr0b]) && !startDone[wmNr0b])
                        {
                            try
                            {
                                var text = this.ocrVidi.Recognize(this.streamName, this.startImages[wmNr0b], this.denominator, this.format);
                                
                                // Invoke blocks until the UI thread has applied the text; the
                                // position passed is a box position, not a meter number.
                                this.Invoke(this.ocrTextObtained, wm2phys[wmNr0b + 1], false, text);
                                
                                // Set only after Invoke returns, so a failure in either Recognize
                                // or Invoke leaves the meter for the next pass.
                                startDone[wmNr0b] = true; //else keep trying in the next loop
                            }
                            catch(Exception) { }
                        }
                    }

                    //End
                    if (this.mode == Tst.End || this.mode == Tst.Both)
                    {
                        // The end column follows the same rules as the start column, with its own
                        // done flags.
                        if (this.endTextBoxes[wm2phys[wmNr0b + 1]].Enabled && this.endImages != null && this.endImages.Length > wmNr0b && !string.IsNullOrEmpty(this.endImages[wmNr0b]) && !endDone[wmNr0b])
                        {
                            try
                            {
                                var text = this.ocrVidi.Recognize(this.streamName, this.endImages[wmNr0b], this.denominator, this.format);

                                this.Invoke(this.ocrTextObtained, wm2phys[wmNr0b + 1], true, text);

                                // Start and end of a meter are tracked apart, so one can succeed
                                // while the other is retried.
                                endDone[wmNr0b] = true; //else keep trying in the next loop
                            }
                            catch (Exception) { }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Exact floating-point comparison: only the literal values 0.1, 0.01 and 10 match.
        /// Example: 0.1 pulses per litre gives denominator 100 and two decimals.
        /// </summary>
        private void GetOcrParameters(double pulsesPerLtr, out double denominator, out string format)
        {
            if(pulsesPerLtr == 0.1)
            {
                denominator = 100;
                format = "F2";
            }
            else if(pulsesPerLtr == 0.01)
            {
                denominator = 10;
                format = "F1";
            }
            else if(pulsesPerLtr == 10)
            {
                denominator = 10000;
                format = "F4";
            }
            else
            {
                // Any other rate, for example 1 pulse per litre, gives denominator 1000 and three
                // decimals.
                denominator = 1000;
                format = "F3";
            }
        }

        /// <summary>
        /// Runs on the UI thread. The progress bar is advanced even when the box has been disabled,
        /// so the bar reaches its maximum once every counted image has a result.
        /// </summary>
        public void OnOcrTextObtained(int ix, bool isEnd, string text)
        {
            if(isEnd)
            {
                if(ix < endTextBoxes.Length && endTextBoxes[ix].Enabled)
                {
                    // Setting Text raises TextChanged when the text changes, which reruns
                    // UpdateExclamation for this position.
                    endTextBoxes[ix].Text = text;
                    // The sender is null because the result is not tied to any control; this also
                    // shows the recognised image.
                    LoadImage(null, Tst.End, ix);
                }
            }
            else 
            {
                if(ix < startTextBoxes.Length && startTextBoxes[ix].Enabled)
                {
                    startTextBoxes[ix].Text = text;
                    // Loading the image here moves the shown picture and the shared meter index to
                    // the meter just recognised.
                    LoadImage(null, Tst.Start, ix);
                }
            }

            imageProcessingProgressBar.Value++;
        }

        /// <summary>
        /// Goes through every box position, parses each enabled box and writes the value into the
        /// state arrays at meter number minus one; on any exception it logs and returns without
        /// closing, leaving earlier entries already written.
        /// </summary>
        private void okButton_Click(object sender, EventArgs eArgs)
        {
            try
            {   
                log.Debug($"{nameof(okButton_Click)} - TextBoxesCount: [{TextBoxesCount}], phys2wm:[{this.phys2wm.ToArray().ToString()}]");

                for (int physPos = 0; physPos < TextBoxesCount; physPos++)
                {
                    int wmPos = this.phys2wm[physPos];
                    if (wmPos > 0)
                    {
                        double value;
                        
                        // The start value is taken only when its text differs from the stored
                        // string; in Start mode the stored string is null at first, so any text
                        // passes.
                        if (this.startTextBoxes[physPos].Enabled && this.startTextBoxes[physPos].Text != this.WMStartStateStr[wmPos - 1])
                        {
                            // Text that cannot be parsed is ignored, leaving the previous value in
                            // the state array without any message.
                            if(Utils.TryParseUDouble(this.startTextBoxes[physPos].Text, out value))
                            {
                                // Stored after conversion from the entry unit; the entered text is
                                // kept alongside it.
                                this.WMStartState[wmPos - 1] = Units.ConvertFrom(unit, value);
                                // Storing the accepted text lets a later End dialog prefill the
                                // box with exactly what was typed.
                                this.WMStartStateStr[wmPos - 1] = this.startTextBoxes[physPos].Text;
                                log.Debug($"startTextBoxes[{physPos}]= {this.startTextBoxes[physPos].Text} - wmPos= {wmPos} - WMStartState[{wmPos - 1}]= {this.WMStartState[wmPos - 1]} ");
                            }
                        }

                        // End boxes are disabled in Start mode, where WMEndState is null; this
                        // check avoids writing to it.
                        if (this.endTextBoxes[physPos].Enabled)
                        {
                            // End values are parsed every time, without comparing against earlier
                            // text.
                            if (Utils.TryParseUDouble(this.endTextBoxes[physPos].Text, out value))
                            {
                                this.WMEndState[wmPos - 1] = Units.ConvertFrom(unit, value);
                                log.Debug($"endTextBoxes[{physPos}]= {this.endTextBoxes[physPos].Text} - wmPos= {wmPos} - WMEndState[{wmPos - 1}]= {this.WMEndState[wmPos - 1]} ");
                            }
                        }
                    }
                }
            }
            catch(Exception e)
            {
                log.Error($"Exception: {e.Message}");
                return;
            }

            // Set before Close so the flag is already true while the form closes.
            this.completed = true;

            this.Close();
        }
        
        private void previousButton_Click(object sender, EventArgs e)
        {

        }

        private void nextButton_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Called from the default constructor; each call adds one more subscription, and
        /// FormClosed removes one.
        /// </summary>
        public void StartForceCloseHandler()
        {
            Bridge.CloseModelessFormHandler += OnForceCloseRequested;
        }

        /// <summary>
        /// The bridge event may be raised on any thread; the close itself must run on the thread
        /// that owns the form.
        /// </summary>
        private void OnForceCloseRequested(object sender, EventArgs args)
        {
            if (this.InvokeRequired)
            {
                // Invoke blocks the raising thread until the form has handled the close.
                this.Invoke(new EventHandler<EventArgs>(OnForceClose), sender, args);
                return;
            }
            this.OnForceClose(sender, args);
        }
       
        /// <summary>
        /// Closes with a Cancel result and leaves completed false, so no readings are reported as
        /// taken.
        /// </summary>
        private void OnForceClose(object sender, EventArgs args)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();            
        }

        // ReSharper disable once InconsistentNaming
        private bool completed;
        #region Text boxes events

        #region TextChanged

        /// <summary>
        /// Each TextChanged handler passes its box position, 0 to 23; start and end boxes at the
        /// same position share one warning flag.
        /// </summary>
        private void startTextBox1_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(0);
        }

        private void startTextBox2_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(1);
        }

        private void startTextBox3_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(2);
        }

        private void startTextBox4_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(3);
        }

        private void startTextBox5_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(4);
        }

        private void startTextBox6_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(5);
        }

        private void startTextBox7_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(6);
        }

        private void startTextBox8_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(7);
        }

        private void startTextBox9_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(8);
        }

        private void startTextBox10_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(9);
        }

        private void startTextBox11_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(10);
        }

        private void startTextBox12_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(11);
        }

        private void startTextBox13_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(12);
        }

        private void startTextBox14_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(13);
        }

        private void startTextBox15_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(14);
        }

        private void startTextBox16_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(15);
        }

        private void startTextBox17_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(16);
        }

        private void startTextBox18_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(17);
        }

        private void startTextBox19_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(18);
        }

        private void startTextBox20_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(19);
        }

        private void startTextBox21_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(20);
        }

        private void startTextBox22_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(21);
        }

        private void startTextBox23_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(22);
        }

        private void startTextBox24_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(23);
        }

        /// <summary>
        /// End boxes pass the same positions as the start boxes above, so a change in either column
        /// rechecks the same pair.
        /// </summary>
        private void endTextBox1_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(0);
        }

        private void endTextBox2_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(1);
        }

        private void endTextBox3_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(2);
        }

        private void endTextBox4_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(3);
        }

        private void endTextBox5_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(4);
        }

        private void endTextBox6_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(5);
        }

        private void endTextBox7_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(6);
        }

        private void endTextBox8_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(7);
        }

        private void endTextBox9_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(8);
        }

        private void endTextBox10_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(9);
        }

        private void endTextBox11_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(10);
        }

        private void endTextBox12_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(11);
        }

        private void endTextBox13_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(12);
        }

        private void endTextBox14_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(13);
        }

        private void endTextBox15_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(14);
        }

        private void endTextBox16_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(15);
        }

        private void endTextBox17_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(16);
        }

        private void endTextBox18_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(17);
        }

        private void endTextBox19_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(18);
        }

        private void endTextBox20_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(19);
        }

        private void endTextBox21_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(20);
        }

        private void endTextBox22_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(21);
        }

        private void endTextBox23_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(22);
        }

        private void endTextBox24_TextChanged(object sender, EventArgs e)
        {
            UpdateExclamation(23);
        }

        /// <summary>
        /// Recomputes the warning flag at one box position from both texts there, on every change
        /// in either box; it does nothing in Start mode, where there is no end reading or reference
        /// volume.
        /// </summary>
        private void UpdateExclamation(int uiCtrlPos)
        {
            if (this.mode == Tst.End || this.mode == Tst.Both)
            {
                try
                {
                    // Parsing errors, such as an empty box, land in the catch and hide the flag.
                    double startV = Utils.ParseUDouble(this.startTextBoxes[uiCtrlPos].Text);
                    // Both readings are converted the same way, so the difference is in the stored
                    // unit, the same unit as refVolume is compared in.
                    double startVolume = Units.ConvertFrom(unit, startV);

                    double endV = Utils.ParseUDouble(this.endTextBoxes[uiCtrlPos].Text);
                    double endVolume = Units.ConvertFrom(unit, endV);

                    // Percentage deviation of the measured volume from the reference. Example:
                    // start 1.000, end 1.105, reference 0.1 gives 5%, flagged when the limits are
                    // ±2 (band ±4).
                    double err = 100 * (endVolume - startVolume - this.refVolume) / this.refVolume;
                    // The flag shows when the deviation lies outside the doubled limits set by the
                    // constructor.
                    this.exclamations[uiCtrlPos].Visible = err < this.warningLimLo || this.warningLimHi < err;
                    log.Debug($"DataEntry - Update unit:[{unit}], startV: {startV} -> {startVolume}, endV: {endV} -> {endVolume} ");
                }
                catch
                {
                    this.exclamations[uiCtrlPos].Visible = false;
                    log.Debug(@"DataEntry - Update unit - Error uiCtrlPos: " + uiCtrlPos);
                }
            }
        }

        #endregion

        #region KeyPress

        /// <summary>
        /// Each KeyPress handler passes its own box as the focus owner, which ProcKeyPress looks up
        /// by reference in the Enter order.
        /// </summary>
        private void startTextBox1_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox1);
        }

        private void startTextBox2_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox2);
        }

        private void startTextBox3_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox3);
        }

        private void startTextBox4_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox4);
        }

        private void startTextBox5_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox5);
        }

        private void startTextBox6_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox6);
        }

        private void startTextBox7_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox7);
        }

        private void startTextBox8_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox8);
        }

        private void startTextBox9_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox9);
        }

        private void startTextBox10_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox10);
        }

        private void startTextBox11_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox11);
        }

        private void startTextBox12_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox12);
        }

        private void startTextBox13_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox13);
        }

        private void startTextBox14_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox14);
        }

        private void startTextBox15_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox15);
        }

        private void startTextBox16_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox16);
        }

        private void startTextBox17_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox17);
        }

        private void startTextBox18_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox18);
        }

        private void startTextBox19_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox19);
        }

        private void startTextBox20_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox20);
        }

        private void startTextBox21_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox21);
        }

        private void startTextBox22_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox22);
        }

        private void startTextBox23_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox23);
        }

        private void startTextBox24_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.startTextBox24);
        }

        /// <summary>
        /// End boxes use the same shared handler, so Enter moves from each start box to the end box
        /// of the same meter in End and Both modes.
        /// </summary>
        private void endTextBox1_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox1);
        }

        private void endTextBox2_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox2);
        }

        private void endTextBox3_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox3);
        }

        private void endTextBox4_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox4);
        }

        private void endTextBox5_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox5);
        }

        private void endTextBox6_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox6);
        }

        private void endTextBox7_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox7);
        }

        private void endTextBox8_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox8);
        }

        private void endTextBox9_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox9);
        }

        private void endTextBox10_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox10);
        }

        private void endTextBox11_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox11);
        }

        private void endTextBox12_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox12);
        }

        private void endTextBox13_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox13);
        }

        private void endTextBox14_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox14);
        }

        private void endTextBox15_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox15);
        }

        private void endTextBox16_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox16);
        }

        private void endTextBox17_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox17);
        }

        private void endTextBox18_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox18);
        }

        private void endTextBox19_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox19);
        }

        private void endTextBox20_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox20);
        }

        private void endTextBox21_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox21);
        }

        private void endTextBox22_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox22);
        }

        private void endTextBox23_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox23);
        }

        private void endTextBox24_KeyPress(object sndr, KeyPressEventArgs e)
        {
            ProcKeyPress(sndr, e, this.endTextBox24);
        }

        /// <summary>
        /// Handles two keys for every box: '+' submits the dialog and Enter moves focus to the next
        /// enabled box and shows its image.
        /// </summary>
        private void ProcKeyPress(object sender, KeyPressEventArgs e, TextBox currentFocusOwner)
        {
            // '+' acts as a keyboard shortcut for OK; the key is still passed on to the text box
            // afterwards.
            if (e.KeyChar == '+')
            {
                // OK may close the form here; the following Enter check then does not match
                // because the key is '+'.
                this.okButton_Click(sender, e);
            }

            if(e.KeyChar == '\r') //VK_ENTER)
            {
                // With fewer than two enabled boxes, Enter has nowhere to move.
                if(this.enabledTextBoxes.Count < 2)
                {
                    return;
                }

                for(int ix = 0; ix < this.enabledTextBoxes.Count; ix++)
                {
                    // Reference comparison; the focus owner is always one of the designer boxes,
                    // so a match means it is enabled.
                    if(this.enabledTextBoxes[ix] == currentFocusOwner)
                    {
                        // Wraps from the last enabled box back to the first one.
                        var next = this.enabledTextBoxes[(ix + 1) % this.enabledTextBoxes.Count];
                        next.Focus();
                        
                        // The column of the next box is found by searching the start boxes first
                        // and then the end boxes, which gives both the column and the position for
                        // LoadImage.
                        for(int physPos = 0; physPos < startTextBoxes.Length; physPos++)
                        {
                            if(startTextBoxes[physPos] == next)
                            {
                                this.LoadImage(next, Tst.Start, physPos);
                                return;
                            }
                        }
                        for(int physPos = 0; physPos < endTextBoxes.Length; physPos++)
                        {
                            if(endTextBoxes[physPos] == next)
                            {
                                this.LoadImage(next, Tst.End, physPos);
                                return;
                            }
                        }
                        return;
                    }
                }
            }
        }
        #endregion

        #region AcceptsTabChanged

        /// <summary>
        /// Each handler loads the start image for its fixed position; LoadImage ignores positions
        /// with no meter.
        /// </summary>
        private void startTextBox1_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 0);
        }

        private void startTextBox2_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 1);
        }

        private void startTextBox3_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 2);
        }

        private void startTextBox4_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 3);
        }

        private void startTextBox5_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 4);
        }

        private void startTextBox6_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 5);
        }

        private void startTextBox7_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 6);
        }

        private void startTextBox8_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 7);
        }

        private void startTextBox9_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 8);
        }

        private void startTextBox10_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 9);
        }

        private void startTextBox11_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 10);
        }

        private void startTextBox12_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 11);
        }

        private void startTextBox13_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 12);
        }

        private void startTextBox14_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 13);
        }

        private void startTextBox15_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 14);
        }

        private void startTextBox16_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 15);
        }

        private void startTextBox17_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 16);
        }

        private void startTextBox18_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 17);
        }

        private void startTextBox19_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 18);
        }

        private void startTextBox20_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 19);
        }

        private void startTextBox21_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 20);
        }

        private void startTextBox22_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 21);
        }

        private void startTextBox23_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 22);
        }

        private void startTextBox24_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 23);
        }

        #endregion

        #region MouseClick

        /// <summary>
        /// Pressing the mouse on a start box shows that meter's start image; keyboard moves reach
        /// LoadImage through ProcKeyPress instead.
        /// </summary>
        private void startTextBox1_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 0);
        }

        private void startTextBox2_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 1);
        }

        private void startTextBox3_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 2);
        }

        private void startTextBox4_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 3);
        }

        private void startTextBox5_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 4);
        }

        private void startTextBox6_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 5);
        }

        private void startTextBox7_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 6);
        }

        private void startTextBox8_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 7);
        }

        private void startTextBox9_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 8);
        }

        private void startTextBox10_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 9);
        }

        private void startTextBox11_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 10);
        }

        private void startTextBox12_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 11);
        }

        private void startTextBox13_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 12);
        }

        private void startTextBox14_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 13);
        }

        private void startTextBox15_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 14);
        }

        private void startTextBox16_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 15);
        }

        private void startTextBox17_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 16);
        }

        private void startTextBox18_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 17);
        }

        private void startTextBox19_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 18);
        }

        private void startTextBox20_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 19);
        }

        private void startTextBox21_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 20);
        }

        private void startTextBox22_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 21);
        }

        private void startTextBox23_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 22);
        }

        private void startTextBox24_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.Start, 23);
        }

        #endregion

        #region AcceptsTabChanged

        /// <summary>
        /// The end column handlers mirror the start column, passing Tst.End with the same
        /// positions.
        /// </summary>
        private void endTextBox1_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.End, 0);
        }

        private void endTextBox2_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.End, 1);
        }

        private void endTextBox3_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.End, 2);
        }

        private void endTextBox4_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.End, 3);
        }

        private void endTextBox5_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.End, 4);
        }

        private void endTextBox6_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.End, 5);
        }

        private void endTextBox7_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.End, 6);
        }

        private void endTextBox8_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.End, 7);
        }

        private void endTextBox9_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.End, 8);
        }

        private void endTextBox10_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.End, 9);
        }

        private void endTextBox11_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.End, 10);
        }

        private void endTextBox12_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.End, 11);
        }

        private void endTextBox13_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.End, 12);
        }

        private void endTextBox14_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.End, 13);
        }

        private void endTextBox15_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.End, 14);
        }

        private void endTextBox16_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.End, 15);
        }

        private void endTextBox17_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.End, 16);
        }

        private void endTextBox18_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.End, 17);
        }

        private void endTextBox19_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.End, 18);
        }

        private void endTextBox20_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.End, 19);
        }

        private void endTextBox21_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.End, 20);
        }

        private void endTextBox22_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.End, 21);
        }

        /// <summary>
        /// The handler names for 23 and 24 are crossed, but each is wired to the box that matches
        /// its position, so box 23 loads position 22 and box 24 loads position 23.
        /// </summary>
        private void endTextBox24_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.End, 22);
        }

        private void endTextBox23_AcceptsTabChanged(object sender, EventArgs e)
        {
            this.LoadImage(sender, Tst.End, 23);
        }

        #endregion

        #region MouseClick

        /// <summary>
        /// Pressing the mouse on an end box shows that meter's end image; as with start boxes, a
        /// disabled meter still has a mapped position.
        /// </summary>
        private void endTextBox1_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.End, 0);
        }

        private void endTextBox2_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.End, 1);
        }

        private void endTextBox3_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.End, 2);
        }

        private void endTextBox4_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.End, 3);
        }

        private void endTextBox5_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.End, 4);
        }

        private void endTextBox6_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.End, 5);
        }

        private void endTextBox7_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.End, 6);
        }

        private void endTextBox8_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.End, 7);
        }

        private void endTextBox9_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.End, 8);
        }

        private void endTextBox10_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.End, 9);
        }

        private void endTextBox11_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.End, 10);
        }

        private void endTextBox12_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.End, 11);
        }

        private void endTextBox13_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.End, 12);
        }

        private void endTextBox14_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.End, 13);
        }

        private void endTextBox15_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.End, 14);
        }

        private void endTextBox16_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.End, 15);
        }

        private void endTextBox17_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.End, 16);
        }

        private void endTextBox18_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.End, 17);
        }

        private void endTextBox19_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.End, 18);
        }

        private void endTextBox20_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.End, 19);
        }

        private void endTextBox21_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.End, 20);
        }

        private void endTextBox22_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.End, 21);
        }

        private void endTextBox23_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.End, 22);
        }

        private void endTextBox24_MouseDown(object sender, MouseEventArgs e)
        {
            this.LoadImage(sender, Tst.End, 23);
        }

        #endregion

        #endregion

        /// <summary>
        /// Maps a box position to its meter, picks the start or end path, skips a repeat of the
        /// same file, then loads, crops, re-zooms if needed and shows the result.
        /// </summary>
        private void LoadImage(object sender, Tst startOrEnd, int physPos)
        {
            int wmNr1 = this.phys2wm[physPos];
            if(wmNr1 <= 0)
            {
                return;
            }
            // Changes the shared current-meter index even when the image turns out to be unchanged
            // or missing.
            wmNr0b = wmNr1 - 1;

            string fullFileName;

            // Both image arrays are sized to the meter count, so the 0-based index is in range for
            // any mapped position.
            if(startOrEnd == Tst.Start && this.startImages[wmNr0b] != null)
            {
                fullFileName = this.startImages[wmNr0b];
            }
            else if(startOrEnd == Tst.End && this.endImages[wmNr0b] != null)
            {
                fullFileName = this.endImages[wmNr0b];
            }
            else
            {
                fullFileName = string.Empty;
            }

            // Re-selecting the same file skips reloading, which preserves the zoom and rotation
            // state shown. Missing images all share the empty name, so moving between two meters
            // without images does not update lastWmNr1.
            if(fullFileName == this.lastImageName)
            {
                return;
            }
            this.lastImageName = fullFileName;
            // Saved only when a different file is chosen, so the overlay number follows the image
            // actually shown.
            this.lastWmNr1 = wmNr1;

            // A missing path or a file that is not on disk shows the empty placeholder instead.
            if(string.IsNullOrEmpty(fullFileName) || !File.Exists(fullFileName))
            {
                this.lastImage = null;
                ShowImage();
                return;
            }

            // The bitmap is cropped to a centred square, so the 480x480 stretch does not distort
            // it. Example: 640x480 gives x=80, 480x480.
            using(Bitmap tmpImage = Image.FromFile(fullFileName)as Bitmap)
            {
                Rectangle rect;
                // Portrait and square images take the other branch. Example: 480x640 gives top
                // (640-480)/2 = 80 and a 480x480 square.
                if(tmpImage.Height < tmpImage.Width)
                {
                    int size = tmpImage.Height;
                    int left = (tmpImage.Width - size) / 2;
                    rect = new Rectangle(left, 0, size, size);
                }
                else
                {
                    int width = tmpImage.Width;
                    int height = tmpImage.Height;
                    int top = (height - width) / 2;
                    rect = new Rectangle(0, top, width, width);
                }
                // The copy releases the file lock held by Image.FromFile, which ends when tmpImage
                // is disposed.
                this.lastImage = new Bitmap(tmpImage.Clone(rect, tmpImage.PixelFormat));

                // A meter zoomed earlier gets its zoom rebuilt from the stored centre, because
                // zoomedImage was made from the image shown before.
                if(isZoomed[wmNr0b])
                {
                    this.zoomedImage = MakeZoomedImage(this.lastImage, zoomCenterLoc[wmNr0b]);
                }
            }

            ShowImage();
        }

        /// <summary>
        /// A left click zooms around the clicked point and a right click returns to the full image;
        /// the centre is stored per meter so later loads of that meter keep the zoom.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            if(this.lastImage == null)
            {
                return;
            }
            // Assumes the Click event always supplies MouseEventArgs, which holds for mouse clicks
            // on a PictureBox.
            var mouseEvent = (MouseEventArgs)e;

            // Left click zooms only when not zoomed already; right click always restores the full
            // image.
            if(mouseEvent.Button == MouseButtons.Left && !isZoomed[wmNr0b])
            {
                // The click point is mapped back from rotated display coordinates to unrotated
                // coordinates, undoing the rotation that ShowImage applies.
                switch(imageRotation)
                {
                    case Rotation.R0:
                        zoomCenterLoc[wmNr0b] = mouseEvent.Location;
                        break;
                    // Example for a 480x480 box: a click at (100, 50) under R90 gives X = 480 - 50
                    // - 1 = 429 and Y = 100.
                    case Rotation.R90:
                        zoomCenterLoc[wmNr0b].X = this.pictureBox1.Size.Height - mouseEvent.Location.Y - 1;
                        zoomCenterLoc[wmNr0b].Y = mouseEvent.Location.X;
                        break;
                    case Rotation.R180:
                        zoomCenterLoc[wmNr0b].X = this.pictureBox1.Size.Width - mouseEvent.Location.X - 1;
                        zoomCenterLoc[wmNr0b].Y = this.pictureBox1.Size.Height - mouseEvent.Location.Y - 1;
                        break;
                    case Rotation.R270:
                        zoomCenterLoc[wmNr0b].X = mouseEvent.Location.Y;
                        zoomCenterLoc[wmNr0b].Y = this.pictureBox1.Size.Width - mouseEvent.Location.X - 1;
                        break;
                }
                this.zoomedImage = MakeZoomedImage(this.lastImage, zoomCenterLoc[wmNr0b]);
                // The flag is set after the zoomed image exists, so ShowImage never reads a
                // missing zoomed image for this meter.
                isZoomed[wmNr0b] = true;
                ShowImage();
            }
            else if(mouseEvent.Button == MouseButtons.Right)
            {
                isZoomed[wmNr0b] = false;
                ShowImage();
            }
        }

        /// <summary>
        /// Turns the view a quarter turn at a time; the rotation is static, so it also applies to
        /// every other meter and to later dialogs.
        /// </summary>
        private void rotateImageButton_Click(object sender, EventArgs e)
        {
            if(this.lastImage == null)
            {
                return;
            }
            // The Rotation values are assumed to be 0 to 3, so wrapping at 4 cycles through four
            // quarter turns.
            ++imageRotation;
            if((int)imageRotation == 4)
            {
                imageRotation = Rotation.R0;
            }
            ShowImage();
        }

        /// <summary>
        /// Takes a half-width, half-height crop, giving a 2x zoom. The centre is turned into a
        /// ratio of the picture box size and then into image pixels. Example: a click at x=240 of a
        /// 480-wide box gives 0.5 - 0.25 = 0.25, so a 480-pixel image is cropped from x=120 to
        /// x=360.
        /// </summary>
        private Bitmap MakeZoomedImage(Bitmap oriImage, Point centerLoc)
        {
            float pb1Width = this.pictureBox1.Size.Width;
            float pb1Height = this.pictureBox1.Size.Height;
            // Centre ratio minus 0.25, clamped to 0..0.5, so the half-size crop always stays
            // inside the image. Example: a click at x=400 of 480 gives 0.583, clamped to 0.5.
            float zoomLeftUpRatioX = Math.Max(0f, Math.Min(centerLoc.X / pb1Width - 0.25f, 0.5f));
            float zoomLeftUpRatioY = Math.Max(0f, Math.Min(centerLoc.Y / pb1Height - 0.25f, 0.5f));
            // Crop width and height are half the source size, so the clamped left-up ratio of at
            // most 0.5 keeps the rectangle inside the image.
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle((int)(zoomLeftUpRatioX * oriImage.Width), (int)(zoomLeftUpRatioY * oriImage.Height), oriImage.Width / 2, oriImage.Height / 2);
            // Crops from lastImage, not from the oriImage parameter, so the two must be the same
            // bitmap.
            return this.lastImage.Clone(rect, oriImage.PixelFormat);
        }

        /// <summary>
        /// Puts either the full crop or the zoomed crop on screen, rotated by the static rotation
        /// and marked with the meter number in the corner.
        /// </summary>
        private void ShowImage()
        {
            if(this.lastImage == null)
            {
                // A new copy of the placeholder resource is assigned, so the picture box never
                // holds the shared resource bitmap itself.
                this.pictureBox1.Image = new Bitmap(MELSAVIA.Properties.Resources.Empty);
                return;
            }

            // A fresh copy is shown on every call, so rotating never changes the cached source
            // images.
            Bitmap imageToDisplay = isZoomed[wmNr0b] ?
                                        new Bitmap(this.zoomedImage.Clone(new Rectangle(0, 0, this.zoomedImage.Width, this.zoomedImage.Height), this.zoomedImage.PixelFormat)) :
                                        new Bitmap(this.lastImage.Clone(new Rectangle(0, 0, this.lastImage.Width, this.lastImage.Height), this.lastImage.PixelFormat));
            // R0 needs no turn and so has no case.
            switch(imageRotation)
            {
                case Rotation.R90:
                    // R90 counts anticlockwise, matching the ↺ button, so it uses a 270° clockwise
                    // rotation.
                    imageToDisplay.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;
                case Rotation.R180:
                    imageToDisplay.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;
                case Rotation.R270:
                    imageToDisplay.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;
            }
            
            using(var g = Graphics.FromImage(imageToDisplay))
            {
                // The overlay is drawn after rotation, so the number always sits upright in the
                // top-left corner.
                var font = isZoomed[wmNr0b] ? this.smallFont : this.largeFont;
                int dx = isZoomed[wmNr0b] ? 1 : 2;

                // The green channel of the top-left 8x8 sample grid decides the colour of the
                // meter-number overlay: dark green on bright areas, light green on dark areas. The
                // step is 1 when zoomed and 2 otherwise.
                int count = 0, intensitySum = 0;
                for(int row = dx; row <= 8 * dx; row += dx) {
                    for(int column = dx; column <= 8 * dx; column += dx) {
                        // GetPixel takes x then y, so row is the horizontal coordinate here;
                        // samples run from dx to 8*dx in both directions, 64 in all.
                        intensitySum += imageToDisplay.GetPixel(row, column).G;
                        count++;
                    }
                }
                // Integer average of the 64 green values, from 0 to 255; above 160 counts as
                // bright.
                intensitySum /= count;
                var brush = intensitySum > 160 ? this.darkBrush : this.lightBrush;

                g.DrawString(lastWmNr1.ToString(), font, brush, dx, dx);
            }

            // The picture box gets the newly drawn bitmap, so lastImage and zoomedImage stay free
            // of rotation and overlay.
            this.pictureBox1.Image = imageToDisplay;
        }
    }
}
