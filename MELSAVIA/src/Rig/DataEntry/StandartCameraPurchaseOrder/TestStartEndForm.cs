/*
 * A WinForms dialog for entering water-meter readings at the start and/or end of a test, using up
 * to 48 slots; each slot has a number label, a start box, an end box and a warning label. One of
 * four constructors sets the mode (Start, End, Both or Collect) and the per-meter data, then
 * ConstructorCommon builds the maps between 1-based meter numbers and physical slot indices. On
 * Load those maps decide which slots are shown and editable. When an OcrVidi recognizer and
 * pending images exist, a background thread recognizes each image and passes the text back through
 * Invoke to OnOcrTextObtained on the UI thread. Closing the form waits briefly for that thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using log4net;

using Common;

using MELSAVIA.Resources;
using MELSAVIA.Rig.GenericDevices;


namespace MELSAVIA.Rig.DataEntry.StandartCameraPurchaseOrder
{
    public partial class TestStartEndForm : Form, IHasCompleted
    {
        /// <summary>
        /// log4net logger; Load uses it to record the image count and the start of the OCR thread.
        /// </summary>
        private readonly static ILog log = LogManager.GetLogger(typeof(TestStartEndForm));
        /// <summary>
        /// Localize shows this unit, through ToDescription, in the start and end column headers.
        /// </summary>
        private const Unit unit = Common.Unit.RotWM;

        private static int wmNr0b = 0;

        /// <summary>
        /// Static, so the value is shared by every instance of the form and is kept from one
        /// opening to the next.
        /// </summary>
        static Rotation imageRotation;

        /// <summary>
        /// Set once by a constructor. It decides which boxes Load enables and which image lists the
        /// OCR thread reads.
        /// </summary>
        private readonly Tst mode;

        /// <summary>
        /// Each constructor clamps this to regReaders.Length: asking for 10 meters with 8 readers
        /// gives 8.
        /// </summary>
        public readonly int WaterMetersCount;

        private readonly IRegReader[] regReaders;
        /// <summary>
        /// Indexed by meter number minus one. A true entry locks both boxes of that meter on Load.
        /// </summary>
        private readonly bool[] disabled;
        /// <summary>
        /// Image paths indexed by meter number minus one. A null or empty entry means that meter
        /// has nothing to recognize.
        /// </summary>
        private readonly string[] startImages;
        private readonly string[] endImages;
        private readonly double refVolume;
        /// <summary>
        /// Twice the error limits given to the constructor, so errLimLo = -2 gives -4. Only the End
        /// and Both constructors set these.
        /// </summary>
        private readonly double warningLimLo;
        private readonly double warningLimHi;
        private readonly OcrVidi ocrVidi;
        private readonly string ocrMessage;
        private readonly string streamName;

        /// <summary>
        /// Written by the OCR thread through GetOcrParameters for each meter, just before it calls
        /// Recognize.
        /// </summary>
        private double denominator;
        private string format;

        /// <summary>
        /// Start readings per meter. End mode holds the caller's array itself; Start and Both modes
        /// allocate a new zeroed array.
        /// </summary>
        public double[] WMStartState;
        public readonly string[] WMStartStateStr;
        /// <summary>
        /// Allocated only by the End and Both constructors and left null in Start mode.
        /// </summary>
        public double[] WMEndState;

        private Brush lightBrush = new SolidBrush(Color.LightGreen);
        private Brush darkBrush = new SolidBrush(Color.Green);
        private Font largeFont = new Font("arial", 24, FontStyle.Bold);
        private Font smallFont = new Font("arial", 12, FontStyle.Bold);

        /// <summary>
        /// Number of slots the designer provides. Every control array and phys2wm has this length.
        /// </summary>
        private const int TextBoxesCount = 48;
        //
        // Related to image loading
        private string lastImageName;
        private int lastWmNr1;
        private Bitmap lastImage;
        /// <summary>
        /// Static per-slot zoom state shared by every instance of the form, so it persists between
        /// openings.
        /// </summary>
        private static bool[] isZoomed = new bool[TextBoxesCount];
        private static Point[] zoomCenterLoc = new Point[TextBoxesCount];
        private Bitmap zoomedImage;
        /// <summary>
        /// Stays null unless Load found images to process and an OcrVidi was given. FormClosed
        /// checks it before waiting.
        /// </summary>
        private Thread imageProcessingThread = null;
        //
        delegate void OcrTextObtainedDelegate(int ix, bool isEnd, string text);
        /// <summary>
        /// Assigned on Load just before the thread starts. The thread passes it to Invoke so that
        /// OnOcrTextObtained runs on the UI thread.
        /// </summary>
        private OcrTextObtainedDelegate ocrTextObtained = null;

        //
        private readonly Label[] labels;
        private readonly TextBox[] startTextBoxes;
        private readonly TextBox[] endTextBoxes;
        private readonly Label[] exclamations;
        /// <summary>
        /// phys2wm maps a slot index to a 1-based meter number, with 0 for an unused slot. wm2phys
        /// maps a meter number to its slot; entry 0 and any unmapped meter hold -1.
        /// </summary>
        private int[] phys2wm;
        private int[] wm2phys;
        //
        private IList<TextBox> enabledTextBoxes = new List<TextBox>();

        /// <summary>
        /// Every other constructor chains to this one, so the designer controls exist and are
        /// grouped into slot arrays before any mode data is set.
        /// </summary>
        public TestStartEndForm()
        {
            InitializeComponent();

            ControlBox = false;

            // Array order defines the slot index: element k of each array is control number k+1,
            // so labels[i], startTextBoxes[i], endTextBoxes[i] and exclamations[i] together form
            // one slot.
            labels = new Label[]{ label1, label2, label3, label4, label5, label6, label7, label8, label9, label10, label11, label12, label13, label14, label15, label16, label17, label18, label19, label20, label21, label22, label23, label24, label25, label26, label27, label28, label29, label30, label31, label32, label33, label34, label35, label36, label37, label38, label39, label40, label41, label42, label43, label44, label45, label46, label47, label48 };
            startTextBoxes = new TextBox[]{ startTextBox1, startTextBox2, startTextBox3, startTextBox4, startTextBox5, startTextBox6, startTextBox7, startTextBox8, startTextBox9, startTextBox10, startTextBox11, startTextBox12, startTextBox13, startTextBox14, startTextBox15, startTextBox16, startTextBox17, startTextBox18, startTextBox19, startTextBox20, startTextBox21, startTextBox22, startTextBox23, startTextBox24, startTextBox25, startTextBox26, startTextBox27, startTextBox28, startTextBox29, startTextBox30, startTextBox31, startTextBox32, startTextBox33, startTextBox34, startTextBox35, startTextBox36, startTextBox37, startTextBox38, startTextBox39, startTextBox40, startTextBox41, startTextBox42, startTextBox43, startTextBox44, startTextBox45, startTextBox46, startTextBox47, startTextBox48 };
            endTextBoxes = new TextBox[]{ endTextBox1, endTextBox2, endTextBox3, endTextBox4, endTextBox5, endTextBox6, endTextBox7, endTextBox8, endTextBox9, endTextBox10, endTextBox11, endTextBox12, endTextBox13, endTextBox14, endTextBox15, endTextBox16, endTextBox17, endTextBox18, endTextBox19, endTextBox20, endTextBox21, endTextBox22, endTextBox23, endTextBox24, endTextBox25, endTextBox26, endTextBox27, endTextBox28, endTextBox29, endTextBox30, endTextBox31, endTextBox32, endTextBox33, endTextBox34, endTextBox35, endTextBox36, endTextBox37, endTextBox38, endTextBox39, endTextBox40, endTextBox41, endTextBox42, endTextBox43, endTextBox44, endTextBox45, endTextBox46, endTextBox47, endTextBox48 };
            exclamations = new Label[]{ exclamation1, exclamation2, exclamation3, exclamation4, exclamation5, exclamation6, exclamation7, exclamation8, exclamation9, exclamation10, exclamation11, exclamation12, exclamation13, exclamation14, exclamation15, exclamation16, exclamation17, exclamation18, exclamation19, exclamation20, exclamation21, exclamation22, exclamation23, exclamation24, exclamation25, exclamation26, exclamation27, exclamation28, exclamation29, exclamation30, exclamation31, exclamation32, exclamation33, exclamation34, exclamation35, exclamation36, exclamation37, exclamation38, exclamation39, exclamation40, exclamation41, exclamation42, exclamation43, exclamation44, exclamation45, exclamation46, exclamation47, exclamation48 };
            //
            StartForceCloseHandler();
        }

        // Test without water (start)
        public TestStartEndForm( int waterMetersCount, IRegReader[] regReaders
                               , OcrVidi ocrVidi, string ocrMessage, string streamName
                               , string[] startImages, bool[] disabled ) : this()
        {
            // Start mode takes only start readings. endImages is still allocated, with all entries
            // null, so later index checks on it work.
            mode = Tst.Start;
            this.regReaders = regReaders;
            WaterMetersCount = Math.Min( waterMetersCount, regReaders.Length );
            this.ocrVidi = ocrVidi;
            this.ocrMessage = ocrMessage;
            this.streamName = streamName;
            this.startImages = startImages;
            this.disabled = disabled;
            // Checked against the clamped count. With 12 meters requested and 10 readers,
            // startImages must have exactly 10 entries.
            if( startImages == null || startImages.Length != WaterMetersCount ) {
                throw new Exception( "Invalid 'startImages' argument" ); }
            //
            endImages = new string[WaterMetersCount];
            WMStartState = new double[WaterMetersCount];
            WMStartStateStr = new string[WaterMetersCount];
            //
            ConstructorCommon(regReaders);
        }

        // Test with water (stop)
        public TestStartEndForm( int waterMetersCount, IRegReader[] regReaders
                               , OcrVidi ocrVidi, string ocrMessage, string streamName
                               , string[] startImages
                               , double[] wmStartState, string[] wmStartStateStr
                               , string[] endImages, bool[] disabled, double refVolume, double errLimLo, double errLimHi ) : this()
        {
            // End mode shows the start values from an earlier run read-only, and the user enters
            // end readings.
            mode = Tst.End;
            this.regReaders = regReaders;
            WaterMetersCount = Math.Min( waterMetersCount, regReaders.Length );
            this.ocrVidi = ocrVidi;
            this.ocrMessage = ocrMessage;
            this.streamName = streamName;
            this.startImages = startImages;
            this.WMStartState = wmStartState;
            this.WMStartStateStr = wmStartStateStr;
            this.endImages = endImages;
            this.disabled = disabled;
            this.refVolume = refVolume;
            this.warningLimLo = 2.0 * errLimLo;
            this.warningLimHi = 2.0 * errLimHi;
            // All four per-meter arrays must match the clamped count. disabled is not checked
            // here; Load bounds-checks it and accepts a null or shorter array.
            if( startImages == null || startImages.Length != WaterMetersCount || wmStartState == null || wmStartState.Length != WaterMetersCount 
                || wmStartStateStr == null || wmStartStateStr.Length != WaterMetersCount || endImages == null || endImages.Length != WaterMetersCount ) {
                throw new Exception( "Invalid argument(s)" ); }
            // Only the end values get a fresh array; the start arrays are the caller's.
            WMEndState = new double[WaterMetersCount];
            //
            ConstructorCommon(regReaders);
        }

        // Test without water (collection of start and end, together)
        public TestStartEndForm( int waterMetersCount, IRegReader[] regReaders
                               , OcrVidi ocrVidi, string ocrMessage, string streamName
                               , string[] startImages
                               , double[] wmStartState, string[] wmStartStateStr
                               , string[] endImages, bool[] disabled, double refVolume, double errLimLo, double errLimHi, bool both ) : this( waterMetersCount, regReaders, ocrVidi, ocrMessage, streamName
                                                                                                                                             , startImages
                                                                                                                                             , endImages, disabled, refVolume, errLimLo, errLimHi )
        {
            // The chained start-and-end constructor has already set everything up for Both. This
            // line only replaces the mode: true gives Collect, false keeps Both.
            mode = both ? Tst.Collect : Tst.Both;
        }

        // Test without water (start) and with water (stop)
        public TestStartEndForm( int waterMetersCount, IRegReader[] regReaders
                               , OcrVidi ocrVidi, string ocrMessage, string streamName
                               , string[] startImages, string[] endImages, bool[] disabled, double refVolume, double errLimLo, double errLimHi ) : this()
        {
            // Both mode makes the start and end boxes editable and allocates fresh start,
            // start-string and end arrays.
            mode = Tst.Both;
            this.regReaders = regReaders;
            WaterMetersCount = Math.Min( waterMetersCount, regReaders.Length );
            this.ocrVidi = ocrVidi;
            this.ocrMessage = ocrMessage;
            this.streamName = streamName;
            this.startImages = startImages;
            this.endImages = endImages;
            this.disabled = disabled;
            this.refVolume = refVolume;
            this.warningLimLo = 2.0 * errLimLo;
            this.warningLimHi = 2.0 * errLimHi;
            if( startImages == null || startImages.Length != waterMetersCount || endImages == null || endImages.Length != waterMetersCount ) {
                throw new Exception( "Invalid argument(s)" ); }
            WMStartState = new double[waterMetersCount];
            WMStartStateStr = new string[waterMetersCount];
            WMEndState = new double[waterMetersCount];
            //
            ConstructorCommon( regReaders );
        }

        /// <summary>
        /// Picks the line size: up to 6 meters go on one line of that length, more use
        /// Data.LineSize. It then builds the slot maps and sets the form width.
        /// </summary>
        private void ConstructorCommon(IRegReader[] regReaders)
        {
            //
            int lineSize = (WaterMetersCount <= 6) ? WaterMetersCount : Data.LineSize;
            //
            DeterminePhysPosWMPos( TextBoxesCount, WaterMetersCount, lineSize, out phys2wm, out wm2phys );
            // Line count for Data.WMsCount meters. With LineSize 4, 4 meters give 3/4+1 = 1 line
            // and 5 meters give 4/4+1 = 2 lines.
            if( (Data.WMsCount - 1)/Data.LineSize + 1 == 1 )
            {
                // A single line fits the narrower width; two or more lines widen the form to 1420.
                Width = 1040;
            }
            else
            {
                Width = 1420;
            }
        }

        /// <summary>
        /// Fills both maps. When there are fewer meters than slots, the meters are grouped into
        /// lines of lineSize, and the spare slots are spread as equal gaps between the lines.
        /// Otherwise slots are filled in order.
        /// </summary>
        private void DeterminePhysPosWMPos(int textBoxesCount, int waterMetersCount, int lineSize, out int[] physPos2wmPos, out int[] wmPos2PhysPos)
        {
            // Physical positions of water-meters in Start/End forms. Much like logical ones... Let me try to explain it.
            // A lot of positions are free and never filled. We need to use those when WM numbers are less than pos numbers.
            // Data.LineSize (logical) originates from there...
            // Earlier created forms has locations like this for 26 WM:
            // 1-6, 7-12, 13-18, 19-24, 25-26 => Data.LineSize = 6
            // Now, it should be better looking:
            // 1-4, gap, 5-8, gap, 9-12, gap, 13-16, gap, 17-20, gap, 21-24, 25-26
            // My equations follow...
            //
            physPos2wmPos = new int[textBoxesCount];
            // One extra entry lets meter numbers index the array directly from 1; entry 0 stays
            // -1.
            wmPos2PhysPos = new int[waterMetersCount+1];
            //
            for( int i = 0; i < waterMetersCount+1; i++ )
                wmPos2PhysPos[i] = -1;
            //
            if( waterMetersCount < textBoxesCount )
            {
                // There are enough free locations in the Start/End 
                // Number of WM lines / UI segments
                int segmentsCount = (waterMetersCount + lineSize - 1) / lineSize;
                // Gap size with which text boxes move-on to consecutive segments
                int gapSize = (textBoxesCount - waterMetersCount) / segmentsCount;
                //
                int wmNr = 1;
                // Segment s starts at slot s*(lineSize+gapSize). For 26 meters with lineSize 4:
                // segments = (26+3)/4 = 7 and gap = (48-26)/7 = 3. Segments start at 0, 7, …, 42,
                // so meters 1-4 go to slots 0-3, 5-8 to slots 7-10, and 25-26 to slots 42-43; the
                // slots in between stay 0. With 5 meters, lineSize is 5 and meters 1-5 take slots
                // 0-4.
                for( int s = 0; s < segmentsCount; s++ )
                {
                    // On each segment
                    for( int i = 0; i < lineSize && wmNr <= waterMetersCount; i++, wmNr++ )
                    {
                        physPos2wmPos[s * lineSize + s * gapSize + i] = wmNr;
                        wmPos2PhysPos[wmNr] = s * lineSize + s * gapSize + i;
                        System.Diagnostics.Debug.WriteLine( "posmpos " + (s * lineSize + s * gapSize + i) + " = " + wmNr );
                    }
                }
            }
            else
            {
                // No free locations (something like this is with old forms, has no 'lineSize' changed to '4')
                int wmNr = 1;
                // With 48 or more meters, slot i takes meter i+1 with no gaps. Meters beyond 48
                // keep -1 in wmPos2PhysPos.
                for( int i = 0; i < textBoxesCount; i++, wmNr++ )
                {
                    physPos2wmPos[i] = wmNr;
                    wmPos2PhysPos[wmNr] = i;
                    System.Diagnostics.Debug.WriteLine( "posmpos " + (i) + " = " + wmNr );
                }
            }
        }

        /// <summary>
        /// Runs after the constructor. It shows the mapped slots, enables boxes by mode, then
        /// counts images and, if there is work, starts the OCR thread.
        /// </summary>
        private void TestStartEndForm_Load(object sender, EventArgs e)
        {
            Localize();
            //
            for( int i = 0; i < TextBoxesCount; i++ )
            {
                //
                int wmNr = phys2wm[i];
                //
                bool visible;
                // A slot mapped to meter 0 hides its label and both boxes. The warning labels are
                // not touched here.
                startTextBoxes[i].Visible = endTextBoxes[i].Visible = visible = (wmNr > 0);
                labels[i].Visible = visible;
                //
                if( wmNr > 0 )
                {
                    // Mark used ones with WM numbers
		            labels[i].Text = wmNr.ToString();
                    //
                    switch( mode )
		            {
                    // Start mode enables and wires only the start box. The end box keeps its
                    // designer state.
                    case Tst.Start:
                        checkBoxEnableStartBox.Visible = false;
                        //
                        if( disabled != null && wmNr <= disabled.Length && disabled[wmNr-1] || regReaders != null && wmNr <= regReaders.Length && regReaders[wmNr-1] == null ) {
                            // A slot is locked when its meter is flagged in disabled or has no reg
                            // reader. The bounds checks let both arrays be null or shorter than
                            // the meter count.
                            startTextBoxes[i].Enabled = false;
                        } else {
                            startTextBoxes[i].Enabled = true;
		                    StartTextBox_EnableHanders( i );
		                    enabledTextBoxes.Add( startTextBoxes[i] );
                        }
		                break;

                    // End mode shows the checkbox that UpdateStartTextBoxesByChecker reads.
                    case Tst.End:
                        checkBoxEnableStartBox.Visible = true;
                        //
                        if( disabled != null && wmNr <= disabled.Length && disabled[wmNr-1] || regReaders != null && wmNr <= regReaders.Length && regReaders[wmNr-1] == null ) {
                            startTextBoxes[i].Enabled = false;
                            endTextBoxes[i].Enabled = false;
                        } else {
                            // The start box shows the stored start string and starts disabled. It
                            // still gets its handlers and is listed in enabledTextBoxes. The
                            // checkbox state is then applied once for each active slot.
                            startTextBoxes[i].Enabled = false;
                            startTextBoxes[i].Text = WMStartStateStr[wmNr-1];
		                    StartTextBox_EnableHanders(i);
                            endTextBoxes[i].Enabled = true;
		                    enabledTextBoxes.Add( startTextBoxes[i] );
		                    enabledTextBoxes.Add( endTextBoxes[i] );
                            EndTextBox_EnableHanders(i);
                            //
                            UpdateStartTextBoxesByChecker( checkBoxEnableStartBox.Checked );
                        }
		                break;

		            // Collect hides the checkbox and then runs the Both branch. It differs from
		            // Both only in how ImagesToProcessCount and the OCR thread treat it.
		            case Tst.Collect:
                        checkBoxEnableStartBox.Visible = false;
		                goto case Tst.Both;

                    case Tst.Both:
                        checkBoxEnableStartBox.Visible = false;
                        //
                        if( disabled != null && wmNr <= disabled.Length && disabled[wmNr-1] || regReaders != null && wmNr <= regReaders.Length && regReaders[wmNr-1] == null ) {
                            startTextBoxes[i].Enabled = false;
                            endTextBoxes[i].Enabled = false;
                        } else {
                            startTextBoxes[i].Enabled = true;
                            endTextBoxes[i].Enabled = true;
		                    enabledTextBoxes.Add( startTextBoxes[i] );
		                    enabledTextBoxes.Add( endTextBoxes[i] );
		                    StartTextBox_EnableHanders( i );
		                    EndTextBox_EnableHanders( i );
                        }
                        break;
                    }
                }
	        }
            //
            if( !string.IsNullOrEmpty(ocrMessage) )
            {
                // The message box is modal, so the count and the thread start wait until the user
                // dismisses it.
                MessageBox.Show( ocrMessage, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            //
            int totalWork = ImagesToProcessCount();
            //
            log.WarnFormat( "Images to process count = {0}", totalWork );
            //
            if( totalWork > 0 && ocrVidi != null )
            {
                // The thread starts only when at least one image is pending and a recognizer
                // exists. Otherwise the progress controls stay hidden and no thread runs.
                log.WarnFormat( "Starting image processing thread with OcrVidi={0} and OcrStream={1}", ocrVidi, streamName );
                //
                ocrTextObtained = OnOcrTextObtained;
                //
                imageProcessingProgressLabel.Visible = true;
                imageProcessingProgressBar.Visible = true;
                imageProcessingProgressBar.Minimum = 0;
                imageProcessingProgressBar.Value = 0;
                // Maximum equals the image count, and OnOcrTextObtained adds one for each
                // recognized image, so the bar is full only when every image succeeded.
                imageProcessingProgressBar.Maximum = totalWork;
                //
                imageProcessingThread = new Thread( ImageProcessingThread );
                // Thread is not set as a background thread. FormClosed waits for it for at most
                // 2000 ms.
                imageProcessingThread.Start();
            }
        }

        /// <summary>
        /// Attaches input handlers to one start box. It is called only for slots that are active on
        /// Load, so locked slots get no handlers.
        /// </summary>
        private void StartTextBox_EnableHanders(int i)
        {
            //
            startTextBoxes[i].AcceptsTabChanged += startTextBoxX_AcceptsTabChanged;
            startTextBoxes[i].TextChanged += startTextBoxX_TextChanged;
            startTextBoxes[i].KeyPress += startTextBoxX_KeyPress;
            startTextBoxes[i].MouseDown += new MouseEventHandler( startTextBoxX_MouseDown );
        }

        /// <summary>
        /// Same wiring for an end box, called only for active slots in the End, Both and Collect
        /// modes.
        /// </summary>
        private void EndTextBox_EnableHanders(int i)
        {
            //
            endTextBoxes[i].AcceptsTabChanged += endTextBoxX_AcceptsTabChanged;
            endTextBoxes[i].TextChanged += endTextBoxX_TextChanged;
            endTextBoxes[i].KeyPress += endTextBoxX_KeyPress;
            endTextBoxes[i].MouseDown += new MouseEventHandler( endTextBoxX_AcceptsTabChanged );
        }

        /// <summary>
        /// Join returns after 2000 ms even if the thread is still working; the close continues
        /// either way.
        /// </summary>
        private void TestStartEndForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            //
            if( imageProcessingThread != null && imageProcessingThread.IsAlive ) {
                imageProcessingThread.Join( 2000 );
            }
        }

        void Localize()
        {
            // The window title includes the recognizer and stream name only when OCR is
            // configured.
            Text = ocrVidi != null ? string.Format( "{0} ({1} / {2})", Strings.Water_Meter_States, ocrVidi, streamName ) : Strings.Water_Meter_States;
            startLabel.Text = startLabel2.Text = string.Format( "{0} [{1}]", Strings.Start, unit.ToDescription() );
            endLabel.Text = endLabel2.Text = string.Format( "{0} [{1}]", Strings.End, unit.ToDescription() );
            okButton.Text = Strings.OkBtnText;
        }

        /// <summary>
        /// Uses the same tests as the OCR thread, including the Enabled state, so it must run after
        /// Load has enabled the boxes. Example: Both mode with 3 active meters, each having a start
        /// and an end image, gives 6. Collect matches no case, so it counts 0 and no thread starts.
        /// </summary>
        int ImagesToProcessCount()
        {
            //
            int total = 0;
            //
            for( int i = 0; i < WaterMetersCount; i++ )
            {
                //
                switch( mode )
                {
                case Tst.Start:
                case Tst.Both:
                    //
                    if( startTextBoxes[wm2phys[i + 1]].Enabled 
                        && startImages != null && startImages.Length > i && !string.IsNullOrEmpty(startImages[i]) ) {
                        total++;
                    }
                    break;
                }
                //
                switch( mode )
                {
                // In End mode the start boxes are disabled on Load, so only end images count.
                case Tst.End:
                case Tst.Both:
                    //
                    if( endTextBoxes[wm2phys[i + 1]].Enabled 
                        && endImages != null && endImages.Length > i && !string.IsNullOrEmpty(endImages[i]) ) {
                        total++;
                    }
                    break;
                }
            }
            return total;
        }

        /// <summary>
        /// Waits 2 s, then makes up to three passes over the meters. Each pass tries only images
        /// not yet marked processed, so an image whose recognition throws is tried at most three
        /// times.
        /// </summary>
        private void ImageProcessingThread()
        {
            //
            Thread.Sleep( 2000 );
            //
            // Remember processed ones...
            //
            bool[] startProcessed = new bool[WaterMetersCount];
            // Local flags indexed by meter number minus one. An image is marked only after its
            // text has been delivered.
            bool[] endProcessed = new bool[WaterMetersCount];
            //
            // Try three times...
            //
            for( int busyLoop = 1; busyLoop <= 3; busyLoop++ )
            {
                // Let's iterate through all water meters
                for( int i = 0; i < WaterMetersCount; i++ )
                {
                    //
                    double pulsesPerLtr = (regReaders != null && regReaders.Length > i && regReaders[i] != null) ? regReaders[i].PulsesPerLtr : 1.0;
                    // Parameters come from this meter's reader. A missing reader counts as 1.0,
                    // giving 1000 and "F3".
                    GetOcrParameters( pulsesPerLtr, out denominator, out format );
                    //
                    if( mode == Tst.Start || mode == Tst.Both )
                    {
                        //
                        if( startTextBoxes[wm2phys[i+1]].Enabled && startImages != null && startImages.Length > i && !string.IsNullOrEmpty(startImages[i]) && !startProcessed[i] )
                        {
                            try
                            {
                                // The stream, image path, denominator and format go to Recognize.
                                // The returned text is passed on unparsed, with the slot index
                                // from wm2phys, through a blocking Invoke.
                                string text = ocrVidi.Recognize( streamName, startImages[i], denominator, format );
                                //
                                Invoke( ocrTextObtained, wm2phys[i + 1], false, text );
                                //
                                startProcessed[i] = true;
                            }
                            catch( Exception )
                            {
                                // Any exception from Recognize or Invoke is swallowed, leaving the
                                // flag false so the next pass retries the image. Nothing is
                                // logged.
                                ;
                            }
                        }
                    }
                    //
                    if( mode == Tst.End || mode == Tst.Both )
                    {
                        //
                        if( endTextBoxes[wm2phys[i+1]].Enabled && endImages != null && endImages.Length > i && !string.IsNullOrEmpty(endImages[i]) && !endProcessed[i] )
                        {
                            try
                            {
                                string text = ocrVidi.Recognize( streamName, endImages[i], denominator, format );
                                //
                                Invoke( ocrTextObtained, wm2phys[i + 1], true, text );
                                //
                                endProcessed[i] = true;
                            }
                            catch( Exception )
                            {
                                // Same retry rule for end images: a failure leaves endProcessed[i]
                                // false for the next pass.
                                ;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compares with exact double equality: 0.1 gives 100 and "F2", 0.01 gives 10 and "F1", 10
        /// gives 10000 and "F4". Any other value falls to the default.
        /// </summary>
        void GetOcrParameters( double pulsesPerLtr, out double denominator, out string format )
        {
            //
            if( pulsesPerLtr == 0.1 ) {
                denominator = 100;
                format = "F2";
            } else if( pulsesPerLtr == 0.01 ) {
                denominator = 10;
                format = "F1";
            } else if( pulsesPerLtr == 10 ) {
                denominator = 10000;
                format = "F4";
            } else { // 1.0
                // Default covers 1.0 and every value not listed above.
                denominator = 1000;
                format = "F3";
            }
        }

        // Called from another thread
        public void OnOcrTextObtained(int ix, bool isEnd, string text)
        {
            // ix is a slot index, not a meter number. isEnd chooses between the end and start box
            // of that slot.
            if( isEnd )
            {
                // Text is written only into an enabled box, but the progress bar advances for
                // every call.
                if( ix < endTextBoxes.Length && endTextBoxes[ix].Enabled )
                {
                    endTextBoxes[ix].Text = text;
                    // After the text is set, LoadImage is called for this slot with a null name
                    // and the End mode.
                    LoadImage( null, Tst.End, ix );
                }
            }
            else
            {
                if( ix < startTextBoxes.Length && startTextBoxes[ix].Enabled )
                {
                    startTextBoxes[ix].Text = text;
                    LoadImage( null, Tst.Start, ix );
                }
            }
            //
            imageProcessingProgressBar.Value++;
        }

        private bool completed;
        /// <summary>
        /// IHasCompleted member; a read-only view of completed.
        /// </summary>
        public bool Completed
        {
            get
            {
                return completed;
            }
        }

        /// <summary>
        /// Designer control fields, created by InitializeComponent. The parameterless constructor
        /// gathers them into the slot arrays by number, so the declaration order here does not
        /// matter.
        /// </summary>
        private IContainer components;
        private CheckBox checkBoxEnableStartBox;
        private TextBox startTextBox35;
        private Label exclamation48;
        private TextBox startTextBox48;
        private TextBox endTextBox48;
        private Label label48;
        private Label exclamation47;
        private TextBox startTextBox47;
        private TextBox endTextBox47;
        private Label label47;
        private Label exclamation46;
        private TextBox startTextBox46;
        private TextBox endTextBox46;
        private Label label46;
        private Label exclamation44;
        private Label exclamation45;
        private TextBox startTextBox45;
        private TextBox endTextBox45;
        private Label label45;
        private TextBox startTextBox44;
        private TextBox endTextBox44;
        private Label label44;
        private Label exclamation43;
        private TextBox startTextBox43;
        private TextBox endTextBox43;
        private Label label43;
        private Label exclamation42;
        private Label exclamation41;
        private TextBox startTextBox42;
        private Label exclamation40;
        private TextBox endTextBox42;
        private Label label42;
        private TextBox startTextBox41;
        private Label exclamation39;
        private TextBox endTextBox41;
        private Label label41;
        private TextBox startTextBox40;
        private Label exclamation38;
        private TextBox endTextBox40;
        private Label label40;
        private TextBox startTextBox39;
        private Label exclamation37;
        private TextBox endTextBox39;
        private Label label39;
        private TextBox startTextBox38;
        private TextBox endTextBox38;
        private Label label38;
        private TextBox startTextBox37;
        private TextBox endTextBox37;
        private Label label37;
        private Label exclamation36;
        private TextBox startTextBox36;
        private TextBox endTextBox36;
        private Label label36;
        private Label exclamation35;
        private TextBox endTextBox35;
        private Label label35;
        private Label exclamation34;
        private TextBox endTextBox34;
        private TextBox startTextBox34;
        private Label label34;
        private Label exclamation33;
        private TextBox endTextBox33;
        private TextBox startTextBox33;
        private Label label33;
        private Label exclamation32;
        private TextBox endTextBox32;
        private TextBox startTextBox32;
        private Label label32;
        private Label exclamation31;
        private TextBox endTextBox31;
        private TextBox startTextBox31;
        private Label label31;
        private Label exclamation30;
        private Label exclamation29;
        private TextBox endTextBox30;
        private Label exclamation28;
        private TextBox startTextBox30;
        private Label label30;
        private TextBox endTextBox29;
        private Label exclamation27;
        private TextBox startTextBox29;
        private Label label29;
        private TextBox endTextBox28;
        private Label exclamation26;
        private TextBox startTextBox28;
        private Label label28;
        private TextBox endTextBox27;
        private Label exclamation25;
        private TextBox startTextBox27;
        private Label label27;
        private TextBox endTextBox26;
        private TextBox startTextBox26;
        private Label label26;
        private TextBox endTextBox25;
        private TextBox startTextBox25;
        private Label label25;
        private TextBox endTextBox1;
        private Label label1;
        private Button okButton;
        private TextBox endTextBox3;
        private Label label3;
        private TextBox endTextBox4;
        private Label label4;
        private TextBox endTextBox5;
        private Label label5;
        private TextBox endTextBox6;
        private Label label6;
        private TextBox startTextBox1;
        private TextBox startTextBox3;
        private TextBox startTextBox4;
        private TextBox startTextBox5;
        private TextBox startTextBox6;
        private Label startLabel;
        private Label endLabel;
        private Label exclamation1;
        private Label exclamation3;
        private Label exclamation4;
        private Label exclamation5;
        private Label exclamation6;
        private Label label2;
        private TextBox endTextBox2;
        private TextBox startTextBox2;
        private Label exclamation2;
        private Label exclamation7;
        private TextBox startTextBox7;
        private TextBox endTextBox7;
        private Label label7;
        private Label exclamation8;
        private TextBox startTextBox8;
        private TextBox endTextBox8;
        private Label label8;
        private Label exclamation9;
        private TextBox startTextBox9;
        private TextBox endTextBox9;
        private Label label9;
        private Label exclamation10;
        private TextBox startTextBox10;
        private TextBox endTextBox10;
        private Label label10;
        private Label exclamation11;
        private TextBox startTextBox11;
        private TextBox endTextBox11;
        private Label label11;
        private Label exclamation12;
        private TextBox startTextBox12;
        private TextBox endTextBox12;
        private Label label12;
        private Label exclamation24;
        private TextBox startTextBox24;
        private TextBox endTextBox24;
        private Label label24;
        private Label exclamation23;
        private TextBox startTextBox23;
        private TextBox endTextBox23;
        private Label label23;
        private Label exclamation22;
        private TextBox startTextBox22;
        private TextBox endTextBox22;
        private Label label22;
        private Label exclamation21;
        private TextBox startTextBox21;
        private TextBox endTextBox21;
        private Label label21;
        private Label exclamation20;
        private TextBox startTextBox20;
        private TextBox endTextBox20;
        private Label label20;
        private Label exclamation19;
        private TextBox startTextBox19;
        private TextBox endTextBox19;
        private Label label19;
        private Label exclamation18;
        private Label exclamation17;
        private TextBox startTextBox18;
        private Label exclamation16;
        private TextBox endTextBox18;
        private Label label18;
        private TextBox startTextBox17;
        private Label exclamation15;
        private TextBox endTextBox17;
        private Label label17;
        private TextBox startTextBox16;
        private Label exclamation14;
        private TextBox endTextBox16;
        private Label label16;
        private TextBox startTextBox15;
        private Label exclamation13;
        private TextBox endTextBox15;
        private Label label15;
        private TextBox startTextBox14;
        private Label endLabel2;
        private TextBox endTextBox14;
        private Label label14;
        private TextBox startTextBox13;
        private Label startLabel2;
        private TextBox endTextBox13;
        private Label label13;
        private PictureBox pictureBox1;
        private Button rotateImageButton;
        private ProgressBar imageProcessingProgressBar;
        private Label imageProcessingProgressLabel;
    }
}
