/*
 * Collects water-meter readings for up to 24 rows in one of two modes, start readings or end
 * readings. A mode constructor first records the meter count and the disabled flags.
 * ShuffleTextBoxes then packs the per-row control arrays to match Data.WMsCount, and Load shows
 * the first WaterMetersCount rows, enables one column and builds the Enter cycle. In end mode,
 * each end box's TextChanged handler compares the measured volume with a reference and toggles a
 * red mark. OK or '+' parses the editable column into the public result arrays and sets Completed.
 * A static force-close event from UiBridge can close the form from another thread without setting
 * Completed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using log4net;

using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.DataEntry.Standard24
{
    using UiBridge = MELSAVIA.UiBridge.Bridge;

    /// <summary>
    /// Data-entry dialog for one set of meter readings. The parameterless constructor only wires up
    /// controls; the other two choose between start-reading mode and end-reading mode.
    /// </summary>
    public class AdvancedFixedStartTestForm : System.Windows.Forms.Form, IHasCompleted
    {
        /// <summary>
        /// One logger shared by every instance of the form. Only okButton_Click writes to it, when
        /// parsing an entry throws.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(AdvancedFixedStartTestForm));

        /// <summary>
        /// Set to true only after OK (or '+') has parsed every editable box without error. A forced
        /// close leaves it false, so callers should check Completed rather than the dialog result
        /// alone.
        /// </summary>
        private bool completed;
        /// <summary>
        /// Read-only view of the flag for callers. Once okButton_Click sets it to true, nothing in
        /// the form resets it.
        /// </summary>
        public bool Completed { get { return completed; } }
        /// <summary>
        /// Set only by the two mode constructors. With the parameterless constructor alone it stays
        /// 0, so Load shows no rows and OK completes straight away with nothing parsed, because the
        /// parse loop is bounded by Math.Min(0, TextBoxesCount).
        /// </summary>
        public readonly int WaterMetersCount;
        /// <summary>
        /// Indexed by meter position. A null array, or one shorter than the number of boxes, counts
        /// the missing meters as enabled.
        /// </summary>
        private readonly bool[] disabled;

        /// <summary>
        /// Filled only in start mode, and only for visible, enabled boxes. Disabled meters keep the
        /// default 0.
        /// </summary>
        public float[] WMStartState;
        /// <summary>
        /// In start mode this holds the raw text typed by the operator. In end mode it is the
        /// caller's array, used to pre-fill the read-only start column.
        /// </summary>
        public readonly string[] WMStartStateStr;
        /// <summary>
        /// Filled only in end mode. Entries for disabled or hidden meters stay 0.
        /// </summary>
        public float[] WMEndState;
        /// <summary>
        /// Fixed by the constructor: false for start mode (also the default for the parameterless
        /// constructor) and true for end mode. Load and okButton_Click both branch on it to pick
        /// the editable column and the result array.
        /// </summary>
        private bool endStates;

        /// <summary>
        /// Reference volume that every TextChanged handler subtracts and then divides by. It stays
        /// 0 outside end mode. With a divisor of 0 the double division does not throw: a nonzero
        /// numerator gives an infinity, which lies outside the band and is flagged, while a zero
        /// numerator gives NaN, which fails both strict comparisons and is not flagged.
        /// </summary>
        private double refVolume;
        /// <summary>
        /// Warning limits are percentages, already doubled from the error limits passed in (see the
        /// end-mode constructor).
        /// </summary>
        private double warningLimLo;
        /// <summary>
        /// Upper edge of the band, compared strictly. Both limits stay 0 outside end mode.
        /// </summary>
        private double warningLimHi;

        /// <summary>
        /// Starts at 24, the number of designer rows. ShuffleTextBoxes may lower it to
        /// Data.WMsCount, and every later loop is bounded by it.
        /// </summary>
        private int TextBoxesCount;
        /// <summary>
        /// Row labels indexed by packed meter position. Localize renumbers them and Load makes them
        /// visible.
        /// </summary>
        private Label[] labels;
        /// <summary>
        /// Start boxes by packed position. They are the editable column in start mode. In end mode
        /// Load fills them from WMStartStateStr and leaves them disabled, as InitializeComponent
        /// created them.
        /// </summary>
        private TextBox[] startTextBoxes;
        /// <summary>
        /// Extra per-row boxes that Load only makes visible. Nothing in the form enables, writes or
        /// reads them, so they stay disabled and empty.
        /// </summary>
        private TextBox[] mid1TextBoxes;
        /// <summary>
        /// Second extra column of the same kind: shown by Load and otherwise untouched.
        /// </summary>
        private TextBox[] mid2TextBoxes;
        /// <summary>
        /// End boxes by packed position. They are editable in end mode, where okButton_Click parses
        /// them into WMEndState.
        /// </summary>
        private TextBox[] endTextBoxes;
        /// <summary>
        /// The fields that Enter cycles through, in ascending meter order. Filled during Load, so
        /// it is empty until the form has loaded.
        /// </summary>
        private IList<TextBox> enabledTextBoxes;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Each designer row n has labeln, startTextBoxn, mid1TextBoxn, mid2TextBoxn, endTextBoxn
        /// and exclamationn. Rows 1 to 12 sit in the left group of the layout and rows 13 to 24 in
        /// the right group.
        /// </summary>
        private System.Windows.Forms.TextBox endTextBox1;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Its Click handler is also called directly from the '+' key, so any change to
        /// okButton_Click affects both ways of confirming.
        /// </summary>
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.TextBox endTextBox3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox endTextBox4;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox endTextBox5;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox endTextBox6;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox startTextBox1;
        private System.Windows.Forms.TextBox startTextBox3;
        private System.Windows.Forms.TextBox startTextBox4;
        private System.Windows.Forms.TextBox startTextBox5;
        private System.Windows.Forms.TextBox startTextBox6;
        /// <summary>
        /// Header over the left group's start column. Localize sets its text.
        /// </summary>
        private System.Windows.Forms.Label startLabel;
        private System.Windows.Forms.Label endLabel;
        /// <summary>
        /// Red '!' marks, one per designer row, hidden by default. They are not in the packed
        /// arrays. Each one is toggled only by the TextChanged handler of the end box with the same
        /// designer number, so a mark stays beside its own physical row however the rows are
        /// packed.
        /// </summary>
        private System.Windows.Forms.Label exclamation1;
        private System.Windows.Forms.Label exclamation3;
        private System.Windows.Forms.Label exclamation4;
        private System.Windows.Forms.Label exclamation5;
        private System.Windows.Forms.Label exclamation6;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox endTextBox2;
        private System.Windows.Forms.TextBox startTextBox2;
        private System.Windows.Forms.Label exclamation2;
        private System.Windows.Forms.Label exclamation7;
        private System.Windows.Forms.TextBox startTextBox7;
        private System.Windows.Forms.TextBox endTextBox7;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label exclamation8;
        private System.Windows.Forms.TextBox startTextBox8;
        private System.Windows.Forms.TextBox endTextBox8;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label exclamation9;
        private System.Windows.Forms.TextBox startTextBox9;
        private System.Windows.Forms.TextBox endTextBox9;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label exclamation10;
        private System.Windows.Forms.TextBox startTextBox10;
        private System.Windows.Forms.TextBox endTextBox10;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label exclamation11;
        private System.Windows.Forms.TextBox startTextBox11;
        private System.Windows.Forms.TextBox endTextBox11;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label exclamation12;
        private System.Windows.Forms.TextBox startTextBox12;
        private System.Windows.Forms.TextBox endTextBox12;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label exclamation24;
        private System.Windows.Forms.TextBox startTextBox24;
        private System.Windows.Forms.TextBox endTextBox24;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label exclamation23;
        private System.Windows.Forms.TextBox startTextBox23;
        private System.Windows.Forms.TextBox endTextBox23;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label exclamation22;
        private System.Windows.Forms.TextBox startTextBox22;
        private System.Windows.Forms.TextBox endTextBox22;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label exclamation21;
        private System.Windows.Forms.TextBox startTextBox21;
        private System.Windows.Forms.TextBox endTextBox21;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label exclamation20;
        private System.Windows.Forms.TextBox startTextBox20;
        private System.Windows.Forms.TextBox endTextBox20;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label exclamation19;
        private System.Windows.Forms.TextBox startTextBox19;
        private System.Windows.Forms.TextBox endTextBox19;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label exclamation18;
        private System.Windows.Forms.Label exclamation17;
        private System.Windows.Forms.TextBox startTextBox18;
        private System.Windows.Forms.Label exclamation16;
        private System.Windows.Forms.TextBox endTextBox18;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox startTextBox17;
        private System.Windows.Forms.Label exclamation15;
        private System.Windows.Forms.TextBox endTextBox17;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox startTextBox16;
        private System.Windows.Forms.Label exclamation14;
        private System.Windows.Forms.TextBox endTextBox16;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox startTextBox15;
        private System.Windows.Forms.Label exclamation13;
        private System.Windows.Forms.TextBox endTextBox15;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox startTextBox14;
        /// <summary>
        /// Header over the right group's end column. Localize does not set it, so it keeps the text
        /// assigned in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.TextBox endTextBox14;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox startTextBox13;
        /// <summary>
        /// Header over the right group's start column. Like label35, it keeps the text from
        /// InitializeComponent.
        /// </summary>
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.TextBox endTextBox13;
        private System.Windows.Forms.Label label13;
        /// <summary>
        /// First extra column, placed between the start and end columns of each group.
        /// </summary>
        private System.Windows.Forms.TextBox mid1TextBox1;
        private System.Windows.Forms.TextBox mid1TextBox2;
        private System.Windows.Forms.TextBox mid1TextBox3;
        private System.Windows.Forms.TextBox mid1TextBox4;
        private System.Windows.Forms.TextBox mid1TextBox5;
        private System.Windows.Forms.TextBox mid1TextBox6;
        private System.Windows.Forms.TextBox mid1TextBox7;
        private System.Windows.Forms.TextBox mid1TextBox8;
        private System.Windows.Forms.TextBox mid1TextBox9;
        private System.Windows.Forms.TextBox mid1TextBox10;
        private System.Windows.Forms.TextBox mid1TextBox11;
        private System.Windows.Forms.TextBox mid1TextBox12;
        private System.Windows.Forms.TextBox mid1TextBox13;
        private System.Windows.Forms.TextBox mid1TextBox14;
        private System.Windows.Forms.TextBox mid1TextBox15;
        private System.Windows.Forms.TextBox mid1TextBox16;
        private System.Windows.Forms.TextBox mid1TextBox17;
        private System.Windows.Forms.TextBox mid1TextBox18;
        private System.Windows.Forms.TextBox mid1TextBox19;
        private System.Windows.Forms.TextBox mid1TextBox20;
        private System.Windows.Forms.TextBox mid1TextBox21;
        private System.Windows.Forms.TextBox mid1TextBox22;
        private System.Windows.Forms.TextBox mid1TextBox23;
        private System.Windows.Forms.TextBox mid1TextBox24;
        /// <summary>
        /// Second extra column, placed just before the end column of each group.
        /// </summary>
        private System.Windows.Forms.TextBox mid2TextBox1;
        private System.Windows.Forms.TextBox mid2TextBox2;
        private System.Windows.Forms.TextBox mid2TextBox3;
        private System.Windows.Forms.TextBox mid2TextBox4;
        private System.Windows.Forms.TextBox mid2TextBox5;
        private System.Windows.Forms.TextBox mid2TextBox6;
        private System.Windows.Forms.TextBox mid2TextBox7;
        private System.Windows.Forms.TextBox mid2TextBox8;
        private System.Windows.Forms.TextBox mid2TextBox9;
        private System.Windows.Forms.TextBox mid2TextBox10;
        private System.Windows.Forms.TextBox mid2TextBox11;
        private System.Windows.Forms.TextBox mid2TextBox12;
        private System.Windows.Forms.TextBox mid2TextBox13;
        private System.Windows.Forms.TextBox mid2TextBox14;
        private System.Windows.Forms.TextBox mid2TextBox15;
        private System.Windows.Forms.TextBox mid2TextBox16;
        private System.Windows.Forms.TextBox mid2TextBox17;
        private System.Windows.Forms.TextBox mid2TextBox18;
        private System.Windows.Forms.TextBox mid2TextBox19;
        private System.Windows.Forms.TextBox mid2TextBox20;
        private System.Windows.Forms.TextBox mid2TextBox21;
        private System.Windows.Forms.TextBox mid2TextBox22;
        private System.Windows.Forms.TextBox mid2TextBox23;
        private System.Windows.Forms.TextBox mid2TextBox24;

        /// <summary>
        /// Common setup that both mode constructors run first through this(). It builds the
        /// position arrays and subscribes to the force-close event, but sets no mode data.
        /// </summary>
        public AdvancedFixedStartTestForm()
        {
            // Creates every control. It must run before the arrays below are built, because until
            // then the control fields are null and the arrays would hold nulls.
            InitializeComponent();
            // Hiding the control box leaves two ways to close the dialog: OK / '+', or the
            // force-close event.
            this.ControlBox = false;
            // Full designer row count. Any reduction happens later, in ShuffleTextBoxes.
            this.TextBoxesCount = 24;

            // These arrays map a meter position to its controls. ShuffleTextBoxes may rewrite
            // them, so after construction index i is not necessarily the designer control numbered
            // i+1.
            this.labels = new Label[] { this.label1, this.label2,  this.label3,  this.label4,  this.label5,  this.label6,
                                        this.label7,  this.label8,  this.label9,  this.label10, this.label11, this.label12, this.label13, this.label14, this.label15, this.label16,
                                        this.label17, this.label18, this.label19, this.label20, this.label21, this.label22, this.label23, this.label24};
            // Built in the same row order as labels, so index i refers to the same designer row in
            // every array until ShuffleTextBoxes moves all of them together.
            this.startTextBoxes = new TextBox[] { this.startTextBox1, this.startTextBox2,  this.startTextBox3,  this.startTextBox4,  this.startTextBox5,  this.startTextBox6,
                                                  this.startTextBox7,  this.startTextBox8,  this.startTextBox9,  this.startTextBox10, this.startTextBox11, this.startTextBox12, this.startTextBox13, this.startTextBox14, this.startTextBox15, this.startTextBox16,
                                                  this.startTextBox17, this.startTextBox18, this.startTextBox19, this.startTextBox20, this.startTextBox21, this.startTextBox22, this.startTextBox23, this.startTextBox24 };
            // The extra columns are packed along with the others, so a packed row shows a matching
            // set of boxes.
            this.mid1TextBoxes = new TextBox[] { this.mid1TextBox1, this.mid1TextBox2,  this.mid1TextBox3,  this.mid1TextBox4,  this.mid1TextBox5,  this.mid1TextBox6,
                                                 this.mid1TextBox7,  this.mid1TextBox8,  this.mid1TextBox9,  this.mid1TextBox10, this.mid1TextBox11, this.mid1TextBox12, this.mid1TextBox13, this.mid1TextBox14, this.mid1TextBox15, this.mid1TextBox16,
                                                 this.mid1TextBox17, this.mid1TextBox18, this.mid1TextBox19, this.mid1TextBox20, this.mid1TextBox21, this.mid1TextBox22, this.mid1TextBox23, this.mid1TextBox24 };
            this.mid2TextBoxes = new TextBox[] { this.mid2TextBox1, this.mid2TextBox2,  this.mid2TextBox3,  this.mid2TextBox4,  this.mid2TextBox5,  this.mid2TextBox6,
                                                 this.mid2TextBox7,  this.mid2TextBox8,  this.mid2TextBox9,  this.mid2TextBox10, this.mid2TextBox11, this.mid2TextBox12, this.mid2TextBox13, this.mid2TextBox14, this.mid2TextBox15, this.mid2TextBox16,
                                                 this.mid2TextBox17, this.mid2TextBox18, this.mid2TextBox19, this.mid2TextBox20, this.mid2TextBox21, this.mid2TextBox22, this.mid2TextBox23, this.mid2TextBox24 };
            // An end box keeps its TextChanged handler from InitializeComponent whatever position
            // it is moved to, so the warning check still pairs it with the start box of its own
            // designer row.
            this.endTextBoxes = new TextBox[] { this.endTextBox1, this.endTextBox2,  this.endTextBox3,  this.endTextBox4,  this.endTextBox5,  this.endTextBox6,
                                                this.endTextBox7,  this.endTextBox8,  this.endTextBox9,  this.endTextBox10, this.endTextBox11, this.endTextBox12, this.endTextBox13, this.endTextBox14, this.endTextBox15, this.endTextBox16,
                                                this.endTextBox17, this.endTextBox18, this.endTextBox19, this.endTextBox20, this.endTextBox21, this.endTextBox22, this.endTextBox23, this.endTextBox24 };

            // Empty until Load fills it. ProcKeyPress reads it, so Enter moves nothing before the
            // form has loaded.
            this.enabledTextBoxes = new List<TextBox>();

            // Explicit start value of the flag that okButton_Click later sets and Completed
            // reports.
            this.completed = false;
            // Subscribes before the caller has a chance to show the form, so a force-close raised
            // while the dialog is open will reach it.
            this.StartForceCloseHandler();
        }

        /// <summary>
        /// Start-reading mode. The start column is editable, and WMStartState / WMStartStateStr are
        /// sized to waterMetersCount.
        /// </summary>
        public AdvancedFixedStartTestForm(int waterMetersCount, bool[] disabled) : this()
        {
            // Start mode: Load will enable the start column, and okButton_Click will fill both
            // start arrays.
            this.endStates = false;
            this.WaterMetersCount = waterMetersCount;
            // Stored as given, including null. Load and the parse loop treat a null array, or
            // positions past its end, as enabled meters.
            this.disabled = disabled;
            // Must run before Load, because Load and Localize walk the rearranged arrays up to the
            // reduced TextBoxesCount.
            this.ShuffleTextBoxes();
            // Sized by the caller's meter count rather than by TextBoxesCount. okButton_Click
            // bounds its loop by the smaller of the two, so it can overrun neither this array nor
            // the packed box arrays.
            this.WMStartState = new float[waterMetersCount];
            // Entries stay null for meters that okButton_Click skips, such as disabled or hidden
            // ones.
            this.WMStartStateStr = new string[waterMetersCount];
        }

        /// <summary>
        /// End-reading mode. Start readings come in as strings, the end column is editable, and
        /// each end box's TextChanged handler compares the measured volume with refVolume.
        /// </summary>
        public AdvancedFixedStartTestForm(int waterMetersCount, string[] wmStartStateStr, bool[] disabled, double refVolume, double errLimLo, double errLimHi) : this()
        {
            // End mode: Load pre-fills the start column and enables the end column instead.
            this.endStates = true;
            this.WaterMetersCount = waterMetersCount;
            // A null or wrongly sized start array is rejected here so that the later loops can
            // index it by meter position.
            if (wmStartStateStr == null || wmStartStateStr.Length != waterMetersCount)
            {
                // Thrown before the array is stored, so no field refers to the rejected argument.
                throw new Exception("Invalid 'wmStartStateStr' argument");
            }
            // Kept by reference. In this mode the form only reads it, to pre-fill the start column
            // during Load.
            this.WMStartStateStr = wmStartStateStr;
            this.disabled = disabled;
            // Used unchanged by every TextChanged handler, both as the amount subtracted and as
            // the divisor.
            this.refVolume = refVolume;
            // The warning band is twice the error band. For example, errLimLo = -2 and errLimHi =
            // 2 give a band from -4% to +4%. Only a reading outside that band shows the red mark.
            this.warningLimLo = 2.0 * errLimLo;
            this.warningLimHi = 2.0 * errLimHi;
            // Same packing as in start mode, and it must come before Load for the same reason.
            this.ShuffleTextBoxes();
            // Sized by the caller's count. Entries for skipped meters stay 0.
            this.WMEndState = new float[waterMetersCount];
        }

        /// <summary>
        /// When the bench has fewer meters than the 24 designer rows, this packs the arrays so that
        /// positions 0..WMsCount-1 take LineSize rows from each column and skip the gap between
        /// columns.
        /// </summary>
        private void ShuffleTextBoxes()
        {
            // With 24 or more meters nothing changes: TextBoxesCount stays 24 and every designer
            // row keeps its own position.
            if (Data.WMsCount < this.TextBoxesCount)
            {
                // Requires Data.WMsCount to be at least Data.LineSize. Otherwise textBoxLines is 0
                // and the next line divides by zero.
                int textBoxLines = Data.WMsCount / Data.LineSize;
                // Gap between columns, counted in rows. Example: WMsCount = 16 and LineSize = 8
                // give 2 lines and a gap of (24 - 16) / 2 = 4. Line 0 takes designer rows 0..7 and
                // line 1 takes rows 12..19.
                int lineDist = (this.TextBoxesCount - Data.WMsCount) / textBoxLines;
                
                // Next packed position to fill. It also caps the copy at Data.WMsCount.
                int p = 0;
                // Makes one pass more than textBoxLines so that a partial last line is copied too.
                // Example: WMsCount = 20 and LineSize = 8 give 2 lines and a gap of (24 - 20) / 2
                // = 2. Passes 0, 1 and 2 then take designer rows 0..7, 10..17 and 20..23 into
                // positions 0..19. When WMsCount is a whole number of lines, the extra pass copies
                // nothing because p already equals WMsCount.
                for (int l = 0; l <= textBoxLines; ++l)
                {
                    // Stops at the end of a line, or as soon as all WMsCount positions are filled,
                    // whichever comes first.
                    for (int j = 0; j < Data.LineSize && p < Data.WMsCount; ++j)
                    {
                        // The source index is p + l*lineDist, which is never below p. Copying in
                        // place therefore never reads an entry this loop has already overwritten.
                        this.labels[p] = this.labels[l * Data.LineSize + (l * lineDist) + j];
                        // All five arrays use the same source index, so each packed position keeps
                        // the label and boxes of one designer row.
                        this.startTextBoxes[p] = this.startTextBoxes[l * Data.LineSize + (l * lineDist) + j];
                        this.mid1TextBoxes[p] = this.mid1TextBoxes[l * Data.LineSize + (l * lineDist) + j];
                        this.mid2TextBoxes[p] = this.mid2TextBoxes[l * Data.LineSize + (l * lineDist) + j];
                        this.endTextBoxes[p] = this.endTextBoxes[l * Data.LineSize + (l * lineDist) + j];
                        ++p;
                    }
                }
                // Boxes past the new count are never made visible or enabled again.
                this.TextBoxesCount = Data.WMsCount;
            }
        }

        /// <summary>
        /// Runs once, when the form is first shown. The enabled list is built here, so Enter
        /// navigation depends on this step having run.
        /// </summary>
        private void CycleEndForm_Load(object sender, System.EventArgs e)
        {
            // Localize runs while the labels are still hidden, and numbers them by packed
            // position.
            this.Localize();
            // Only packed positions below TextBoxesCount are considered, so rows dropped by
            // ShuffleTextBoxes stay hidden.
            for (int i = 0; i < this.TextBoxesCount; ++i)
            {
                // Positions at or beyond WaterMetersCount keep the designer default: hidden and
                // disabled.
                if (i < this.WaterMetersCount)
                {
                    // The exclamation mark is not shown here. Only the matching TextChanged
                    // handler shows it.
                    this.labels[i].Visible = this.startTextBoxes[i].Visible = this.mid1TextBoxes[i].Visible = this.mid2TextBoxes[i].Visible = this.endTextBoxes[i].Visible = true;
                }
            }

            // Exactly one column becomes editable. The other keeps the disabled state set in
            // InitializeComponent.
            if (this.endStates)
            {
                // End mode: start values are shown read-only and only the end column can be
                // edited. This loop also covers hidden positions, which is harmless because their
                // boxes stay invisible.
                for (int i = 0; i < this.TextBoxesCount; ++i)
                {
                    // In end mode the constructor has already required this array to hold exactly
                    // WaterMetersCount entries, so positions at or past that count receive no
                    // text.
                    if (this.WMStartStateStr != null && i < this.WMStartStateStr.Length)
                    {
                        // Setting the text here does not change the mark. Only the end box's
                        // TextChanged handler recomputes the warning.
                        this.startTextBoxes[i].Text = this.WMStartStateStr[i];
                    }
                    // A disabled meter's box is disabled and left out of the Enter cycle, so its
                    // value is never read on OK.
                    if (this.disabled != null && i < this.disabled.Length && this.disabled[i])
                    {
                        // Enabled is set explicitly in both branches, so the outcome follows the
                        // disabled array and not the state left by InitializeComponent.
                        this.endTextBoxes[i].Enabled = false;
                    }
                    else
                    {
                        this.endTextBoxes[i].Enabled = true;
                        // Boxes are added in ascending packed position, and that order becomes the
                        // Enter order.
                        this.enabledTextBoxes.Add(this.endTextBoxes[i]);
                    }
                }
            }
            else
            {
                // Start mode mirrors the end branch but edits the start column, with the same rule
                // for disabled meters.
                for (int i = 0; i < this.TextBoxesCount; ++i)
                {
                    // Same disabled test as the end branch: a null array or a short one leaves the
                    // meter enabled.
                    if (this.disabled != null && i < this.disabled.Length && this.disabled[i])
                    {
                        this.startTextBoxes[i].Enabled = false;
                    }
                    else
                    {
                        this.startTextBoxes[i].Enabled = true;
                        // Same ordering rule as the end branch: ascending packed position.
                        this.enabledTextBoxes.Add(this.startTextBoxes[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Fills visible text from the resource strings. It is called only from Load, so any text
        /// set on these controls before the form loads is replaced.
        /// </summary>
        private void Localize()
        {
            // The window title comes from resources and replaces the one set in
            // InitializeComponent.
            this.Text = Resources.Strings.Water_Meter_States;
            // Bounded by TextBoxesCount, so array positions at or past that count are not renamed.
            for (int i = 0; i < this.TextBoxesCount; ++i)
            {
                // Labels are numbered by packed position, so after ShuffleTextBoxes the numbering
                // stays 1..N with no gaps, even though the designer rows used have gaps.
                this.labels[i].Text = Resources.Strings.Water_Meter + " " + (i + 1).ToString();
            }
            // Only the left group's headers are set here. The right group's headers keep their
            // text from InitializeComponent.
            this.startLabel.Text = Resources.Strings.Start;
            this.endLabel.Text = Resources.Strings.End;
            this.okButton.Text = Resources.Strings.OkBtnText;
        }

        /// <summary>
        /// Also called from the '+' key, with that key's event arguments. The arguments are ignored
        /// here.
        /// </summary>
        private void okButton_Click(object sender, System.EventArgs eArgs)
        {
            // Only parsing is inside the try. Setting completed and closing come after it, and run
            // only if no exception escaped the loop.
            try
            {
                // The mode decides which column is read. The other column is never parsed.
                if (this.endStates)
                {
                    // Bounded by both counts so that neither the result array nor the packed box
                    // array is indexed past its end.
                    for (int i = 0; i < Math.Min(this.WaterMetersCount, this.TextBoxesCount); ++i)
                    {
                        // Hidden or disabled boxes are skipped and keep their default of 0.
                        if (this.endTextBoxes[i].Visible && this.endTextBoxes[i].Enabled)
                        {
                            // Any parse exception aborts the whole loop. Values already stored for
                            // earlier meters remain in WMEndState.
                            this.WMEndState[i] = Utils.ParseUFloat(this.endTextBoxes[i].Text);
                        }
                    }
                }
                else
                {
                    // Same bounds rule as the end branch: the smaller of the result array's size
                    // and the packed box count.
                    for (int i = 0; i < Math.Min(this.WaterMetersCount, this.TextBoxesCount); ++i)
                    {
                        // The skip depends on the controls' current Visible and Enabled state as
                        // set by Load, not on the disabled array itself.
                        if (this.startTextBoxes[i].Visible && this.startTextBoxes[i].Enabled)
                        {
                            // The raw text is stored before parsing. If parsing then fails, this
                            // meter's string is updated while its float keeps its old value.
                            this.WMStartStateStr[i] = this.startTextBoxes[i].Text;
                            this.WMStartState[i] = Utils.ParseUFloat(this.startTextBoxes[i].Text);
                        }
                    }
                }                    
            }
            catch (Exception e)
            {
                // On failure, the exception is logged and the dialog stays open with Completed
                // false, so the operator can correct the entry and confirm again.
                log.ErrorFormat("Exception: {0}", e.Message);
                return;
            }
            // Reached only after every visible, enabled box in the chosen column has parsed.
            this.completed = true;
            // DialogResult is not assigned here, unlike in OnForceClose, so callers tell the two
            // outcomes apart through Completed.
            this.Close();
        }

        /// <summary>
        /// Each call adds another handler to a static event. Dispose removes it, so the handler
        /// stays attached until this form is disposed.
        /// </summary>
        public void StartForceCloseHandler()
        {
            // Through the delegate, the static event keeps a reference to this form until Dispose
            // removes it.
            UiBridge.CloseModelessFormHandler += this.ForceCloseEventHandler;
        }

        /// <summary>
        /// Runs for every subscribed, undisposed instance each time UiBridge raises the event. It
        /// may run on any thread.
        /// </summary>
        private void ForceCloseEventHandler(object sender, EventArgs args)
        {
            // The event may be raised from a non-UI thread, so the close is marshalled onto
            // the thread that owns the form.
            if (this.InvokeRequired)
            {
                // Invoke blocks the raising thread until OnForceClose has run on the form's
                // thread, and passes the original sender and arguments through.
                this.Invoke(new EventHandler<EventArgs>(this.OnForceClose), new object[] { sender, args });
                return;
            }
            // Already on the form's thread, so the form closes directly.
            this.OnForceClose(sender, args);
        }

        /// <summary>
        /// Does the actual close, and only ever on the form's own thread.
        /// </summary>
        private void OnForceClose(object sender, EventArgs args)
        {
            // A forced close reports Cancel and does not set completed.
            this.DialogResult = DialogResult.Cancel;
            // Close follows the DialogResult assignment, so the result is already Cancel when
            // closing handlers run.
            this.Close();
        }

        /// <summary>
        /// Flags meter 1 when its measured volume (end minus start) differs from refVolume by more
        /// than the warning band. Example: start 100, end 110.5 and refVolume 10 give 100 * (10.5 -
        /// 10) / 10 = 5%. Against a ±4% band, that shows the mark.
        /// </summary>
        private void endTextBox1_TextChanged(object sender, System.EventArgs e)
        {
            // This start value is overwritten on both paths below, so the comparison never sees
            // it.
            double errPercentage = 0;
            try
            {
                // The end box is parsed first, so if it fails the start box is not read. Example
                // with a negative error: start 100, end 109.5 and refVolume 10 give 100 * (9.5 -
                // 10) / 10 = -5%, which lies below a -4% limit and is flagged.
                float end = Utils.ParseUFloat(this.endTextBox1.Text);
                // The start box is taken from the designer row with the same number, not from the
                // packed arrays, so both values always come from one physical row.
                float start = Utils.ParseUFloat(this.startTextBox1.Text);
                // The float readings are widened to double for the percentage calculation. The
                // result is signed: a volume below the reference gives a negative value.
                errPercentage = (100.0 * (end - start - this.refVolume) / this.refVolume);
            }
            catch
            {
                // An empty or unparsable box, in either the end or start column, becomes 1000%.
                // That lies outside any band with an upper limit below 1000, so the mark appears
                // until both values are valid.
                errPercentage = 1000;
            }
            // Both comparisons are strict, so a value exactly on a limit does not raise the mark.
            this.exclamation1.Visible = (errPercentage < this.warningLimLo || this.warningLimHi < errPercentage);
        }

        /// <summary>
        /// Same check as meter 1, applied to row 2. The same applies to each of the following
        /// TextChanged handlers up to row 24.
        /// </summary>
        private void endTextBox2_TextChanged(object sender, System.EventArgs e)
        {
            double errPercentage = 0;
            try
            {
                float end = Utils.ParseUFloat(this.endTextBox2.Text);
                float start = Utils.ParseUFloat(this.startTextBox2.Text);
                // Example: with refVolume 25 and a ±4% band, start 0 and end 26 give 100 * 1 / 25
                // = 4 exactly, which is not flagged because the test is strict. End 26.5 gives 6
                // and is flagged.
                errPercentage = (100.0 * (end - start - this.refVolume) / this.refVolume);
            }
            catch
            {
                errPercentage = 1000;
            }
            this.exclamation2.Visible = (errPercentage < this.warningLimLo || this.warningLimHi < errPercentage);
        }

        private void endTextBox3_TextChanged(object sender, System.EventArgs e)
        {
            double errPercentage = 0;
            try
            {
                float end = Utils.ParseUFloat(this.endTextBox3.Text);
                float start = Utils.ParseUFloat(this.startTextBox3.Text);
                errPercentage = (100.0 * (end - start - this.refVolume) / this.refVolume);
            }
            catch
            {
                errPercentage = 1000;
            }
            this.exclamation3.Visible = (errPercentage < this.warningLimLo || this.warningLimHi < errPercentage);
        }

        private void endTextBox4_TextChanged(object sender, System.EventArgs e)
        {
            double errPercentage = 0;
            try
            {
                float end = Utils.ParseUFloat(this.endTextBox4.Text);
                float start = Utils.ParseUFloat(this.startTextBox4.Text);
                errPercentage = (100.0 * (end - start - this.refVolume) / this.refVolume);
            }
            catch
            {
                errPercentage = 1000;
            }
            this.exclamation4.Visible = (errPercentage < this.warningLimLo || this.warningLimHi < errPercentage);
        }

        private void endTextBox5_TextChanged(object sender, System.EventArgs e)
        {
            double errPercentage = 0;
            try
            {
                float end = Utils.ParseUFloat(this.endTextBox5.Text);
                float start = Utils.ParseUFloat(this.startTextBox5.Text);
                errPercentage = (100.0 * (end - start - this.refVolume) / this.refVolume);
            }
            catch
            {
                errPercentage = 1000;
            }
            this.exclamation5.Visible = (errPercentage < this.warningLimLo || this.warningLimHi < errPercentage);
        }

        private void endTextBox6_TextChanged(object sender, System.EventArgs e)
        {
            double errPercentage = 0;
            try
            {
                float end = Utils.ParseUFloat(this.endTextBox6.Text);
                float start = Utils.ParseUFloat(this.startTextBox6.Text);
                errPercentage = (100.0 * (end - start - this.refVolume) / this.refVolume);
            }
            catch
            {
                errPercentage = 1000;
            }
            this.exclamation6.Visible = (errPercentage < this.warningLimLo || this.warningLimHi < errPercentage);
        }

        private void endTextBox7_TextChanged(object sender, System.EventArgs e)
        {
            double errPercentage = 0;
            try
            {
                float end = Utils.ParseUFloat(this.endTextBox7.Text);
                float start = Utils.ParseUFloat(this.startTextBox7.Text);
                errPercentage = (100.0 * (end - start - this.refVolume) / this.refVolume);
            }
            catch
            {
                errPercentage = 1000;
            }
            this.exclamation7.Visible = (errPercentage < this.warningLimLo || this.warningLimHi < errPercentage);
        }

        private void endTextBox8_TextChanged(object sender, System.EventArgs e)
        {
            double errPercentage = 0;
            try
            {
                float end = Utils.ParseUFloat(this.endTextBox8.Text);
                float start = Utils.ParseUFloat(this.startTextBox8.Text);
                errPercentage = (100.0 * (end - start - this.refVolume) / this.refVolume);
            }
            catch
            {
                errPercentage = 1000;
            }
            this.exclamation8.Visible = (errPercentage < this.warningLimLo || this.warningLimHi < errPercentage);
        }

        private void endTextBox9_TextChanged(object sender, System.EventArgs e)
        {
            double errPercentage = 0;
            try
            {
                float end = Utils.ParseUFloat(this.endTextBox9.Text);
                float start = Utils.ParseUFloat(this.startTextBox9.Text);
                errPercentage = (100.0 * (end - start - this.refVolume) / this.refVolume);
            }
            catch
            {
                errPercentage = 1000;
            }
            this.exclamation9.Visible = (errPercentage < this.warningLimLo || this.warningLimHi < errPercentage);
        }

        private void endTextBox10_TextChanged(object sender, System.EventArgs e)
        {
            double errPercentage = 0;
            try
            {
                float end = Utils.ParseUFloat(this.endTextBox10.Text);
                float start = Utils.ParseUFloat(this.startTextBox10.Text);
                errPercentage = (100.0 * (end - start - this.refVolume) / this.refVolume);
            }
            catch
            {
                errPercentage = 1000;
            }
            this.exclamation10.Visible = (errPercentage < this.warningLimLo || this.warningLimHi < errPercentage);
        }

        private void endTextBox11_TextChanged(object sender, System.EventArgs e)
        {
            double errPercentage = 0;
            try
            {
                float end = Utils.ParseUFloat(this.endTextBox11.Text);
                float start = Utils.ParseUFloat(this.startTextBox11.Text);
                errPercentage = (100.0 * (end - start - this.refVolume) / this.refVolume);
            }
            catch
            {
                errPercentage = 1000;
            }
            this.exclamation11.Visible = (errPercentage < this.warningLimLo || this.warningLimHi < errPercentage);
        }

        private void endTextBox12_TextChanged(object sender, System.EventArgs e)
        {
            double errPercentage = 0;
            try
            {
                float end = Utils.ParseUFloat(this.endTextBox12.Text);
                float start = Utils.ParseUFloat(this.startTextBox12.Text);
                errPercentage = (100.0 * (end - start - this.refVolume) / this.refVolume);
            }
            catch
            {
                errPercentage = 1000;
            }
            this.exclamation12.Visible = (errPercentage < this.warningLimLo || this.warningLimHi < errPercentage);
        }

        /// <summary>
        /// Row 13 is the first row of the right-hand group in the layout. Its packed position, if
        /// any, depends on Data.WMsCount and Data.LineSize.
        /// </summary>
        private void endTextBox13_TextChanged(object sender, System.EventArgs e)
        {
            double errPercentage = 0;
            try
            {
                float end = Utils.ParseUFloat(this.endTextBox13.Text);
                float start = Utils.ParseUFloat(this.startTextBox13.Text);
                errPercentage = (100.0 * (end - start - this.refVolume) / this.refVolume);
            }
            catch
            {
                errPercentage = 1000;
            }
            this.exclamation13.Visible = (errPercentage < this.warningLimLo || this.warningLimHi < errPercentage);
        }

        private void endTextBox14_TextChanged(object sender, System.EventArgs e)
        {
            double errPercentage = 0;
            try
            {
                float end = Utils.ParseUFloat(this.endTextBox14.Text);
                float start = Utils.ParseUFloat(this.startTextBox14.Text);
                errPercentage = (100.0 * (end - start - this.refVolume) / this.refVolume);
            }
            catch
            {
                errPercentage = 1000;
            }
            this.exclamation14.Visible = (errPercentage < this.warningLimLo || this.warningLimHi < errPercentage);
        }

        private void endTextBox15_TextChanged(object sender, System.EventArgs e)
        {
            double errPercentage = 0;
            try
            {
                float end = Utils.ParseUFloat(this.endTextBox15.Text);
                float start = Utils.ParseUFloat(this.startTextBox15.Text);
                errPercentage = (100.0 * (end - start - this.refVolume) / this.refVolume);
            }
            catch
            {
                errPercentage = 1000;
            }
            this.exclamation15.Visible = (errPercentage < this.warningLimLo || this.warningLimHi < errPercentage);
        }

        private void endTextBox16_TextChanged(object sender, System.EventArgs e)
        {
            double errPercentage = 0;
            try
            {
                float end = Utils.ParseUFloat(this.endTextBox16.Text);
                float start = Utils.ParseUFloat(this.startTextBox16.Text);
                errPercentage = (100.0 * (end - start - this.refVolume) / this.refVolume);
            }
            catch
            {
                errPercentage = 1000;
            }
            this.exclamation16.Visible = (errPercentage < this.warningLimLo || this.warningLimHi < errPercentage);
        }

        private void endTextBox17_TextChanged(object sender, System.EventArgs e)
        {
            double errPercentage = 0;
            try
            {
                float end = Utils.ParseUFloat(this.endTextBox17.Text);
                float start = Utils.ParseUFloat(this.startTextBox17.Text);
                errPercentage = (100.0 * (end - start - this.refVolume) / this.refVolume);
            }
            catch
            {
                errPercentage = 1000;
            }
            this.exclamation17.Visible = (errPercentage < this.warningLimLo || this.warningLimHi < errPercentage);
        }

        private void endTextBox18_TextChanged(object sender, System.EventArgs e)
        {
            double errPercentage = 0;
            try
            {
                float end = Utils.ParseUFloat(this.endTextBox18.Text);
                float start = Utils.ParseUFloat(this.startTextBox18.Text);
                errPercentage = (100.0 * (end - start - this.refVolume) / this.refVolume);
            }
            catch
            {
                errPercentage = 1000;
            }
            this.exclamation18.Visible = (errPercentage < this.warningLimLo || this.warningLimHi < errPercentage);
        }

        private void endTextBox19_TextChanged(object sender, System.EventArgs e)
        {
            double errPercentage = 0;
            try
            {
                float end = Utils.ParseUFloat(this.endTextBox19.Text);
                float start = Utils.ParseUFloat(this.startTextBox19.Text);
                errPercentage = (100.0 * (end - start - this.refVolume) / this.refVolume);
            }
            catch
            {
                errPercentage = 1000;
            }
            this.exclamation19.Visible = (errPercentage < this.warningLimLo || this.warningLimHi < errPercentage);
        }

        private void endTextBox20_TextChanged(object sender, System.EventArgs e)
        {
            double errPercentage = 0;
            try
            {
                float end = Utils.ParseUFloat(this.endTextBox20.Text);
                float start = Utils.ParseUFloat(this.startTextBox20.Text);
                errPercentage = (100.0 * (end - start - this.refVolume) / this.refVolume);
            }
            catch
            {
                errPercentage = 1000;
            }
            this.exclamation20.Visible = (errPercentage < this.warningLimLo || this.warningLimHi < errPercentage);
        }

        private void endTextBox21_TextChanged(object sender, System.EventArgs e)
        {
            double errPercentage = 0;
            try
            {
                float end = Utils.ParseUFloat(this.endTextBox21.Text);
                float start = Utils.ParseUFloat(this.startTextBox21.Text);
                errPercentage = (100.0 * (end - start - this.refVolume) / this.refVolume);
            }
            catch
            {
                errPercentage = 1000;
            }
            this.exclamation21.Visible = (errPercentage < this.warningLimLo || this.warningLimHi < errPercentage);
        }

        private void endTextBox22_TextChanged(object sender, System.EventArgs e)
        {
            double errPercentage = 0;
            try
            {
                float end = Utils.ParseUFloat(this.endTextBox22.Text);
                float start = Utils.ParseUFloat(this.startTextBox22.Text);
                errPercentage = (100.0 * (end - start - this.refVolume) / this.refVolume);
            }
            catch
            {
                errPercentage = 1000;
            }
            this.exclamation22.Visible = (errPercentage < this.warningLimLo || this.warningLimHi < errPercentage);
        }

        private void endTextBox23_TextChanged(object sender, System.EventArgs e)
        {
            double errPercentage = 0;
            try
            {
                float end = Utils.ParseUFloat(this.endTextBox23.Text);
                float start = Utils.ParseUFloat(this.startTextBox23.Text);
                errPercentage = (100.0 * (end - start - this.refVolume) / this.refVolume);
            }
            catch
            {
                errPercentage = 1000;
            }
            this.exclamation23.Visible = (errPercentage < this.warningLimLo || this.warningLimHi < errPercentage);
        }

        /// <summary>
        /// Last designer row. It is shown only when index 23 survives packing, as with all 24
        /// meters or the 20-meter example in ShuffleTextBoxes.
        /// </summary>
        private void endTextBox24_TextChanged(object sender, System.EventArgs e)
        {
            double errPercentage = 0;
            try
            {
                float end = Utils.ParseUFloat(this.endTextBox24.Text);
                float start = Utils.ParseUFloat(this.startTextBox24.Text);
                errPercentage = (100.0 * (end - start - this.refVolume) / this.refVolume);
            }
            catch
            {
                errPercentage = 1000;
            }
            this.exclamation24.Visible = (errPercentage < this.warningLimLo || this.warningLimHi < errPercentage);
        }

        /// <summary>
        /// Shared key handler for every start and end box. currentFocusOwner identifies the box,
        /// because the sender may not be the box the caller intends.
        /// </summary>
        private void ProcKeyPress(Object sender, KeyPressEventArgs e, TextBox currentFocusOwner)
        {
            // '+' confirms like OK. If confirmation succeeds the form closes; if it fails the form
            // stays open. In both cases the key still goes on to the box as a typed character.
            if (e.KeyChar == '+')
            {
                // Since '+' is not '\r', at most one of the two branches acts on a given key.
                this.okButton_Click(sender, e);
            }
            // Enter moves focus only when there are at least two editable boxes. With zero or one,
            // there is nowhere else to go.
            if (e.KeyChar == '\r' && this.enabledTextBoxes.Count > 1)
            {
                // Linear search by reference. The list holds at most TextBoxesCount boxes, so the
                // cost is small.
                for (int i = 0; i < this.enabledTextBoxes.Count; ++i)
                {
                    if (this.enabledTextBoxes[i] == currentFocusOwner)
                    {
                        // The modulo wraps focus from the last editable box back to the first.
                        // Example: with 5 boxes, Enter on index 4 goes to index 0.
                        this.enabledTextBoxes[(i + 1) % this.enabledTextBoxes.Count].Focus();
                        // Returns after the first match. A box that is not in the list, such as a
                        // disabled one, leaves focus unchanged.
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Each KeyPress wrapper passes its own designer box as the focus owner, so ProcKeyPress
        /// compares that exact control object with the entries of enabledTextBoxes.
        /// </summary>
        private void startTextBox1_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            // A disabled or hidden start box is never in the list, so Enter from it moves nothing,
            // while '+' still confirms.
            this.ProcKeyPress(sndr, e, this.startTextBox1);
        }

        private void startTextBox2_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.startTextBox2);
        }

        private void startTextBox3_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.startTextBox3);
        }

        private void startTextBox4_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.startTextBox4);
        }

        private void startTextBox5_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.startTextBox5);
        }

        private void startTextBox6_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.startTextBox6);
        }

        private void startTextBox7_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.startTextBox7);
        }

        private void startTextBox8_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.startTextBox8);
        }

        private void startTextBox9_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.startTextBox9);
        }

        private void startTextBox10_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.startTextBox10);
        }

        private void startTextBox11_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.startTextBox11);
        }

        private void startTextBox12_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.startTextBox12);
        }

        private void startTextBox13_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.startTextBox13);
        }

        private void startTextBox14_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.startTextBox14);
        }

        private void startTextBox15_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.startTextBox15);
        }

        private void startTextBox16_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.startTextBox16);
        }

        private void startTextBox17_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.startTextBox17);
        }

        private void startTextBox18_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.startTextBox18);
        }

        private void startTextBox19_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.startTextBox19);
        }

        private void startTextBox20_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.startTextBox20);
        }

        private void startTextBox21_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.startTextBox21);
        }

        private void startTextBox22_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.startTextBox22);
        }

        private void startTextBox23_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.startTextBox23);
        }

        private void startTextBox24_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.startTextBox24);
        }

        /// <summary>
        /// The end-column wrappers matter in end mode, when the end boxes are editable. The
        /// start-column wrappers above serve start mode.
        /// </summary>
        private void endTextBox1_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.endTextBox1);
        }

        private void endTextBox2_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.endTextBox2);
        }

        private void endTextBox3_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.endTextBox3);
        }

        private void endTextBox4_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.endTextBox4);
        }

        private void endTextBox5_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.endTextBox5);
        }

        private void endTextBox6_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.endTextBox6);
        }

        private void endTextBox7_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.endTextBox7);
        }

        private void endTextBox8_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.endTextBox8);
        }

        private void endTextBox9_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.endTextBox9);
        }

        private void endTextBox10_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.endTextBox10);
        }

        private void endTextBox11_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.endTextBox11);
        }

        private void endTextBox12_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.endTextBox12);
        }

        private void endTextBox13_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.endTextBox13);
        }

        private void endTextBox14_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.endTextBox14);
        }

        private void endTextBox15_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.endTextBox15);
        }

        private void endTextBox16_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.endTextBox16);
        }

        private void endTextBox17_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.endTextBox17);
        }

        private void endTextBox18_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.endTextBox18);
        }

        private void endTextBox19_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.endTextBox19);
        }

        private void endTextBox20_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.endTextBox20);
        }

        private void endTextBox21_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.endTextBox21);
        }

        private void endTextBox22_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.endTextBox22);
        }

        private void endTextBox23_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.endTextBox23);
        }

        /// <summary>
        /// Last wrapper. Every start and end box in InitializeComponent routes its keys through one
        /// of these 48 handlers into ProcKeyPress.
        /// </summary>
        private void endTextBox24_KeyPress(object sndr, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ProcKeyPress(sndr, e, this.endTextBox24);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Releases designer-managed components and detaches the force-close handler added
        /// to UiBridge.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Runs only on explicit disposal. When disposing is false, neither the static event
            // nor components is touched.
            if (disposing)
            {
                // Removing the subscription drops the static event's reference to this form, so a
                // later force-close no longer reaches a disposed form.
                UiBridge.CloseModelessFormHandler -= this.ForceCloseEventHandler;
            }
            // components stays null unless code assigns it, and InitializeComponent here never
            // does.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            // Base disposal runs last, after the event is detached, and releases the form's own
            // resources and child controls.
            base.Dispose(disposing);
        }



        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.exclamation1 = new System.Windows.Forms.Label();
            this.startTextBox1 = new System.Windows.Forms.TextBox();
            this.endTextBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.exclamation3 = new System.Windows.Forms.Label();
            this.startTextBox3 = new System.Windows.Forms.TextBox();
            this.endTextBox3 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.exclamation4 = new System.Windows.Forms.Label();
            this.startTextBox4 = new System.Windows.Forms.TextBox();
            this.endTextBox4 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.exclamation5 = new System.Windows.Forms.Label();
            this.startTextBox5 = new System.Windows.Forms.TextBox();
            this.endTextBox5 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.exclamation6 = new System.Windows.Forms.Label();
            this.startTextBox6 = new System.Windows.Forms.TextBox();
            this.endTextBox6 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.startLabel = new System.Windows.Forms.Label();
            this.endLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.endTextBox2 = new System.Windows.Forms.TextBox();
            this.startTextBox2 = new System.Windows.Forms.TextBox();
            this.exclamation2 = new System.Windows.Forms.Label();
            this.exclamation7 = new System.Windows.Forms.Label();
            this.startTextBox7 = new System.Windows.Forms.TextBox();
            this.endTextBox7 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.exclamation8 = new System.Windows.Forms.Label();
            this.startTextBox8 = new System.Windows.Forms.TextBox();
            this.endTextBox8 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.exclamation9 = new System.Windows.Forms.Label();
            this.startTextBox9 = new System.Windows.Forms.TextBox();
            this.endTextBox9 = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.exclamation10 = new System.Windows.Forms.Label();
            this.startTextBox10 = new System.Windows.Forms.TextBox();
            this.endTextBox10 = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.exclamation11 = new System.Windows.Forms.Label();
            this.startTextBox11 = new System.Windows.Forms.TextBox();
            this.endTextBox11 = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.exclamation12 = new System.Windows.Forms.Label();
            this.startTextBox12 = new System.Windows.Forms.TextBox();
            this.endTextBox12 = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.exclamation24 = new System.Windows.Forms.Label();
            this.startTextBox24 = new System.Windows.Forms.TextBox();
            this.endTextBox24 = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.exclamation23 = new System.Windows.Forms.Label();
            this.startTextBox23 = new System.Windows.Forms.TextBox();
            this.endTextBox23 = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.exclamation22 = new System.Windows.Forms.Label();
            this.startTextBox22 = new System.Windows.Forms.TextBox();
            this.endTextBox22 = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.exclamation21 = new System.Windows.Forms.Label();
            this.startTextBox21 = new System.Windows.Forms.TextBox();
            this.endTextBox21 = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.exclamation20 = new System.Windows.Forms.Label();
            this.startTextBox20 = new System.Windows.Forms.TextBox();
            this.endTextBox20 = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.exclamation19 = new System.Windows.Forms.Label();
            this.startTextBox19 = new System.Windows.Forms.TextBox();
            this.endTextBox19 = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.exclamation18 = new System.Windows.Forms.Label();
            this.exclamation17 = new System.Windows.Forms.Label();
            this.startTextBox18 = new System.Windows.Forms.TextBox();
            this.exclamation16 = new System.Windows.Forms.Label();
            this.endTextBox18 = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.startTextBox17 = new System.Windows.Forms.TextBox();
            this.exclamation15 = new System.Windows.Forms.Label();
            this.endTextBox17 = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.startTextBox16 = new System.Windows.Forms.TextBox();
            this.exclamation14 = new System.Windows.Forms.Label();
            this.endTextBox16 = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.startTextBox15 = new System.Windows.Forms.TextBox();
            this.exclamation13 = new System.Windows.Forms.Label();
            this.endTextBox15 = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.startTextBox14 = new System.Windows.Forms.TextBox();
            this.label35 = new System.Windows.Forms.Label();
            this.endTextBox14 = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.startTextBox13 = new System.Windows.Forms.TextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.endTextBox13 = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.mid1TextBox1 = new System.Windows.Forms.TextBox();
            this.mid1TextBox2 = new System.Windows.Forms.TextBox();
            this.mid1TextBox3 = new System.Windows.Forms.TextBox();
            this.mid1TextBox4 = new System.Windows.Forms.TextBox();
            this.mid1TextBox5 = new System.Windows.Forms.TextBox();
            this.mid1TextBox6 = new System.Windows.Forms.TextBox();
            this.mid1TextBox7 = new System.Windows.Forms.TextBox();
            this.mid1TextBox8 = new System.Windows.Forms.TextBox();
            this.mid1TextBox9 = new System.Windows.Forms.TextBox();
            this.mid1TextBox10 = new System.Windows.Forms.TextBox();
            this.mid1TextBox11 = new System.Windows.Forms.TextBox();
            this.mid1TextBox12 = new System.Windows.Forms.TextBox();
            this.mid1TextBox13 = new System.Windows.Forms.TextBox();
            this.mid1TextBox14 = new System.Windows.Forms.TextBox();
            this.mid1TextBox15 = new System.Windows.Forms.TextBox();
            this.mid1TextBox16 = new System.Windows.Forms.TextBox();
            this.mid1TextBox17 = new System.Windows.Forms.TextBox();
            this.mid1TextBox18 = new System.Windows.Forms.TextBox();
            this.mid1TextBox19 = new System.Windows.Forms.TextBox();
            this.mid1TextBox20 = new System.Windows.Forms.TextBox();
            this.mid1TextBox21 = new System.Windows.Forms.TextBox();
            this.mid1TextBox22 = new System.Windows.Forms.TextBox();
            this.mid1TextBox23 = new System.Windows.Forms.TextBox();
            this.mid1TextBox24 = new System.Windows.Forms.TextBox();
            this.mid2TextBox1 = new System.Windows.Forms.TextBox();
            this.mid2TextBox2 = new System.Windows.Forms.TextBox();
            this.mid2TextBox3 = new System.Windows.Forms.TextBox();
            this.mid2TextBox4 = new System.Windows.Forms.TextBox();
            this.mid2TextBox5 = new System.Windows.Forms.TextBox();
            this.mid2TextBox6 = new System.Windows.Forms.TextBox();
            this.mid2TextBox7 = new System.Windows.Forms.TextBox();
            this.mid2TextBox8 = new System.Windows.Forms.TextBox();
            this.mid2TextBox9 = new System.Windows.Forms.TextBox();
            this.mid2TextBox10 = new System.Windows.Forms.TextBox();
            this.mid2TextBox11 = new System.Windows.Forms.TextBox();
            this.mid2TextBox12 = new System.Windows.Forms.TextBox();
            this.mid2TextBox13 = new System.Windows.Forms.TextBox();
            this.mid2TextBox14 = new System.Windows.Forms.TextBox();
            this.mid2TextBox15 = new System.Windows.Forms.TextBox();
            this.mid2TextBox16 = new System.Windows.Forms.TextBox();
            this.mid2TextBox17 = new System.Windows.Forms.TextBox();
            this.mid2TextBox18 = new System.Windows.Forms.TextBox();
            this.mid2TextBox19 = new System.Windows.Forms.TextBox();
            this.mid2TextBox20 = new System.Windows.Forms.TextBox();
            this.mid2TextBox21 = new System.Windows.Forms.TextBox();
            this.mid2TextBox22 = new System.Windows.Forms.TextBox();
            this.mid2TextBox23 = new System.Windows.Forms.TextBox();
            this.mid2TextBox24 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // exclamation1
            // 
            this.exclamation1.AutoSize = true;
            this.exclamation1.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation1.ForeColor = System.Drawing.Color.Red;
            this.exclamation1.Location = new System.Drawing.Point(615, 91);
            this.exclamation1.Name = "exclamation1";
            this.exclamation1.Size = new System.Drawing.Size(30, 38);
            this.exclamation1.TabIndex = 5;
            this.exclamation1.Text = "!";
            this.exclamation1.Visible = false;
            // 
            // startTextBox1
            // 
            this.startTextBox1.Enabled = false;
            this.startTextBox1.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox1.Location = new System.Drawing.Point(168, 95);
            this.startTextBox1.Name = "startTextBox1";
            this.startTextBox1.Size = new System.Drawing.Size(100, 31);
            this.startTextBox1.TabIndex = 3;
            this.startTextBox1.Visible = false;
            this.startTextBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox1_KeyPress);
            // 
            // endTextBox1
            // 
            this.endTextBox1.Enabled = false;
            this.endTextBox1.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox1.Location = new System.Drawing.Point(513, 95);
            this.endTextBox1.Name = "endTextBox1";
            this.endTextBox1.Size = new System.Drawing.Size(100, 31);
            this.endTextBox1.TabIndex = 4;
            this.endTextBox1.Visible = false;
            this.endTextBox1.TextChanged += new System.EventHandler(this.endTextBox1_TextChanged);
            this.endTextBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox1_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new System.Drawing.Point(6, 98);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(144, 23);
            this.label1.TabIndex = 2;
            this.label1.Text = "Water Meter 1";
            this.label1.Visible = false;
            // 
            // okButton
            // 
            this.okButton.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.okButton.ForeColor = System.Drawing.Color.Black;
            this.okButton.Location = new System.Drawing.Point(1265, 16);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(74, 50);
            this.okButton.TabIndex = 100;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // exclamation3
            // 
            this.exclamation3.AutoSize = true;
            this.exclamation3.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation3.ForeColor = System.Drawing.Color.Red;
            this.exclamation3.Location = new System.Drawing.Point(615, 179);
            this.exclamation3.Name = "exclamation3";
            this.exclamation3.Size = new System.Drawing.Size(30, 38);
            this.exclamation3.TabIndex = 13;
            this.exclamation3.Text = "!";
            this.exclamation3.Visible = false;
            // 
            // startTextBox3
            // 
            this.startTextBox3.Enabled = false;
            this.startTextBox3.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox3.Location = new System.Drawing.Point(168, 183);
            this.startTextBox3.Name = "startTextBox3";
            this.startTextBox3.Size = new System.Drawing.Size(100, 31);
            this.startTextBox3.TabIndex = 11;
            this.startTextBox3.Visible = false;
            this.startTextBox3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox3_KeyPress);
            // 
            // endTextBox3
            // 
            this.endTextBox3.Enabled = false;
            this.endTextBox3.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox3.Location = new System.Drawing.Point(513, 183);
            this.endTextBox3.Name = "endTextBox3";
            this.endTextBox3.Size = new System.Drawing.Size(100, 31);
            this.endTextBox3.TabIndex = 12;
            this.endTextBox3.Visible = false;
            this.endTextBox3.TextChanged += new System.EventHandler(this.endTextBox3_TextChanged);
            this.endTextBox3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox3_KeyPress);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label3.Location = new System.Drawing.Point(6, 186);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(144, 23);
            this.label3.TabIndex = 10;
            this.label3.Text = "Water Meter 3";
            this.label3.Visible = false;
            // 
            // exclamation4
            // 
            this.exclamation4.AutoSize = true;
            this.exclamation4.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation4.ForeColor = System.Drawing.Color.Red;
            this.exclamation4.Location = new System.Drawing.Point(615, 223);
            this.exclamation4.Name = "exclamation4";
            this.exclamation4.Size = new System.Drawing.Size(30, 38);
            this.exclamation4.TabIndex = 17;
            this.exclamation4.Text = "!";
            this.exclamation4.Visible = false;
            // 
            // startTextBox4
            // 
            this.startTextBox4.Enabled = false;
            this.startTextBox4.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox4.Location = new System.Drawing.Point(168, 227);
            this.startTextBox4.Name = "startTextBox4";
            this.startTextBox4.Size = new System.Drawing.Size(100, 31);
            this.startTextBox4.TabIndex = 15;
            this.startTextBox4.Visible = false;
            this.startTextBox4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox4_KeyPress);
            // 
            // endTextBox4
            // 
            this.endTextBox4.Enabled = false;
            this.endTextBox4.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox4.Location = new System.Drawing.Point(513, 227);
            this.endTextBox4.Name = "endTextBox4";
            this.endTextBox4.Size = new System.Drawing.Size(100, 31);
            this.endTextBox4.TabIndex = 16;
            this.endTextBox4.Visible = false;
            this.endTextBox4.TextChanged += new System.EventHandler(this.endTextBox4_TextChanged);
            this.endTextBox4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox4_KeyPress);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label4.Location = new System.Drawing.Point(6, 230);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(144, 23);
            this.label4.TabIndex = 14;
            this.label4.Text = "Water Meter 4";
            this.label4.Visible = false;
            // 
            // exclamation5
            // 
            this.exclamation5.AutoSize = true;
            this.exclamation5.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation5.ForeColor = System.Drawing.Color.Red;
            this.exclamation5.Location = new System.Drawing.Point(615, 267);
            this.exclamation5.Name = "exclamation5";
            this.exclamation5.Size = new System.Drawing.Size(30, 38);
            this.exclamation5.TabIndex = 21;
            this.exclamation5.Text = "!";
            this.exclamation5.Visible = false;
            // 
            // startTextBox5
            // 
            this.startTextBox5.Enabled = false;
            this.startTextBox5.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox5.Location = new System.Drawing.Point(168, 271);
            this.startTextBox5.Name = "startTextBox5";
            this.startTextBox5.Size = new System.Drawing.Size(100, 31);
            this.startTextBox5.TabIndex = 19;
            this.startTextBox5.Visible = false;
            this.startTextBox5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox5_KeyPress);
            // 
            // endTextBox5
            // 
            this.endTextBox5.Enabled = false;
            this.endTextBox5.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox5.Location = new System.Drawing.Point(513, 271);
            this.endTextBox5.Name = "endTextBox5";
            this.endTextBox5.Size = new System.Drawing.Size(100, 31);
            this.endTextBox5.TabIndex = 20;
            this.endTextBox5.Visible = false;
            this.endTextBox5.TextChanged += new System.EventHandler(this.endTextBox5_TextChanged);
            this.endTextBox5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox5_KeyPress);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label5.Location = new System.Drawing.Point(6, 274);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(144, 23);
            this.label5.TabIndex = 18;
            this.label5.Text = "Water Meter 5";
            this.label5.Visible = false;
            // 
            // exclamation6
            // 
            this.exclamation6.AutoSize = true;
            this.exclamation6.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation6.ForeColor = System.Drawing.Color.Red;
            this.exclamation6.Location = new System.Drawing.Point(615, 311);
            this.exclamation6.Name = "exclamation6";
            this.exclamation6.Size = new System.Drawing.Size(30, 38);
            this.exclamation6.TabIndex = 25;
            this.exclamation6.Text = "!";
            this.exclamation6.Visible = false;
            // 
            // startTextBox6
            // 
            this.startTextBox6.Enabled = false;
            this.startTextBox6.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox6.Location = new System.Drawing.Point(168, 315);
            this.startTextBox6.Name = "startTextBox6";
            this.startTextBox6.Size = new System.Drawing.Size(100, 31);
            this.startTextBox6.TabIndex = 23;
            this.startTextBox6.Visible = false;
            this.startTextBox6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox6_KeyPress);
            // 
            // endTextBox6
            // 
            this.endTextBox6.Enabled = false;
            this.endTextBox6.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox6.Location = new System.Drawing.Point(513, 315);
            this.endTextBox6.Name = "endTextBox6";
            this.endTextBox6.Size = new System.Drawing.Size(100, 31);
            this.endTextBox6.TabIndex = 24;
            this.endTextBox6.Visible = false;
            this.endTextBox6.TextChanged += new System.EventHandler(this.endTextBox6_TextChanged);
            this.endTextBox6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox6_KeyPress);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label6.Location = new System.Drawing.Point(6, 318);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(144, 23);
            this.label6.TabIndex = 22;
            this.label6.Text = "Water Meter 6";
            this.label6.Visible = false;
            // 
            // startLabel
            // 
            this.startLabel.AutoSize = true;
            this.startLabel.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startLabel.Location = new System.Drawing.Point(195, 56);
            this.startLabel.Name = "startLabel";
            this.startLabel.Size = new System.Drawing.Size(56, 23);
            this.startLabel.TabIndex = 0;
            this.startLabel.Text = "Start";
            // 
            // endLabel
            // 
            this.endLabel.AutoSize = true;
            this.endLabel.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endLabel.Location = new System.Drawing.Point(530, 56);
            this.endLabel.Name = "endLabel";
            this.endLabel.Size = new System.Drawing.Size(46, 23);
            this.endLabel.TabIndex = 1;
            this.endLabel.Text = "End";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label2.Location = new System.Drawing.Point(6, 142);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(144, 23);
            this.label2.TabIndex = 6;
            this.label2.Text = "Water Meter 2";
            this.label2.Visible = false;
            // 
            // endTextBox2
            // 
            this.endTextBox2.Enabled = false;
            this.endTextBox2.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox2.Location = new System.Drawing.Point(513, 139);
            this.endTextBox2.Name = "endTextBox2";
            this.endTextBox2.Size = new System.Drawing.Size(100, 31);
            this.endTextBox2.TabIndex = 8;
            this.endTextBox2.Visible = false;
            this.endTextBox2.TextChanged += new System.EventHandler(this.endTextBox2_TextChanged);
            this.endTextBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox2_KeyPress);
            // 
            // startTextBox2
            // 
            this.startTextBox2.Enabled = false;
            this.startTextBox2.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox2.Location = new System.Drawing.Point(168, 139);
            this.startTextBox2.Name = "startTextBox2";
            this.startTextBox2.Size = new System.Drawing.Size(100, 31);
            this.startTextBox2.TabIndex = 7;
            this.startTextBox2.Visible = false;
            this.startTextBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox2_KeyPress);
            // 
            // exclamation2
            // 
            this.exclamation2.AutoSize = true;
            this.exclamation2.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation2.ForeColor = System.Drawing.Color.Red;
            this.exclamation2.Location = new System.Drawing.Point(615, 135);
            this.exclamation2.Name = "exclamation2";
            this.exclamation2.Size = new System.Drawing.Size(30, 38);
            this.exclamation2.TabIndex = 9;
            this.exclamation2.Text = "!";
            this.exclamation2.Visible = false;
            // 
            // exclamation7
            // 
            this.exclamation7.AutoSize = true;
            this.exclamation7.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation7.ForeColor = System.Drawing.Color.Red;
            this.exclamation7.Location = new System.Drawing.Point(615, 355);
            this.exclamation7.Name = "exclamation7";
            this.exclamation7.Size = new System.Drawing.Size(30, 38);
            this.exclamation7.TabIndex = 29;
            this.exclamation7.Text = "!";
            this.exclamation7.Visible = false;
            // 
            // startTextBox7
            // 
            this.startTextBox7.Enabled = false;
            this.startTextBox7.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox7.Location = new System.Drawing.Point(168, 359);
            this.startTextBox7.Name = "startTextBox7";
            this.startTextBox7.Size = new System.Drawing.Size(100, 31);
            this.startTextBox7.TabIndex = 27;
            this.startTextBox7.Visible = false;
            this.startTextBox7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox7_KeyPress);
            // 
            // endTextBox7
            // 
            this.endTextBox7.Enabled = false;
            this.endTextBox7.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox7.Location = new System.Drawing.Point(513, 359);
            this.endTextBox7.Name = "endTextBox7";
            this.endTextBox7.Size = new System.Drawing.Size(100, 31);
            this.endTextBox7.TabIndex = 28;
            this.endTextBox7.Visible = false;
            this.endTextBox7.TextChanged += new System.EventHandler(this.endTextBox7_TextChanged);
            this.endTextBox7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox7_KeyPress);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label7.Location = new System.Drawing.Point(6, 362);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(144, 23);
            this.label7.TabIndex = 26;
            this.label7.Text = "Water Meter 7";
            this.label7.Visible = false;
            // 
            // exclamation8
            // 
            this.exclamation8.AutoSize = true;
            this.exclamation8.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation8.ForeColor = System.Drawing.Color.Red;
            this.exclamation8.Location = new System.Drawing.Point(615, 399);
            this.exclamation8.Name = "exclamation8";
            this.exclamation8.Size = new System.Drawing.Size(30, 38);
            this.exclamation8.TabIndex = 33;
            this.exclamation8.Text = "!";
            this.exclamation8.Visible = false;
            // 
            // startTextBox8
            // 
            this.startTextBox8.Enabled = false;
            this.startTextBox8.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox8.Location = new System.Drawing.Point(168, 403);
            this.startTextBox8.Name = "startTextBox8";
            this.startTextBox8.Size = new System.Drawing.Size(100, 31);
            this.startTextBox8.TabIndex = 31;
            this.startTextBox8.Visible = false;
            this.startTextBox8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox8_KeyPress);
            // 
            // endTextBox8
            // 
            this.endTextBox8.Enabled = false;
            this.endTextBox8.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox8.Location = new System.Drawing.Point(513, 403);
            this.endTextBox8.Name = "endTextBox8";
            this.endTextBox8.Size = new System.Drawing.Size(100, 31);
            this.endTextBox8.TabIndex = 32;
            this.endTextBox8.Visible = false;
            this.endTextBox8.TextChanged += new System.EventHandler(this.endTextBox8_TextChanged);
            this.endTextBox8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox8_KeyPress);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label8.Location = new System.Drawing.Point(6, 406);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(144, 23);
            this.label8.TabIndex = 30;
            this.label8.Text = "Water Meter 8";
            this.label8.Visible = false;
            // 
            // exclamation9
            // 
            this.exclamation9.AutoSize = true;
            this.exclamation9.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation9.ForeColor = System.Drawing.Color.Red;
            this.exclamation9.Location = new System.Drawing.Point(615, 443);
            this.exclamation9.Name = "exclamation9";
            this.exclamation9.Size = new System.Drawing.Size(30, 38);
            this.exclamation9.TabIndex = 37;
            this.exclamation9.Text = "!";
            this.exclamation9.Visible = false;
            // 
            // startTextBox9
            // 
            this.startTextBox9.Enabled = false;
            this.startTextBox9.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox9.Location = new System.Drawing.Point(168, 447);
            this.startTextBox9.Name = "startTextBox9";
            this.startTextBox9.Size = new System.Drawing.Size(100, 31);
            this.startTextBox9.TabIndex = 35;
            this.startTextBox9.Visible = false;
            this.startTextBox9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox9_KeyPress);
            // 
            // endTextBox9
            // 
            this.endTextBox9.Enabled = false;
            this.endTextBox9.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox9.Location = new System.Drawing.Point(513, 447);
            this.endTextBox9.Name = "endTextBox9";
            this.endTextBox9.Size = new System.Drawing.Size(100, 31);
            this.endTextBox9.TabIndex = 36;
            this.endTextBox9.Visible = false;
            this.endTextBox9.TextChanged += new System.EventHandler(this.endTextBox9_TextChanged);
            this.endTextBox9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox9_KeyPress);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label9.Location = new System.Drawing.Point(6, 450);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(144, 23);
            this.label9.TabIndex = 34;
            this.label9.Text = "Water Meter 9";
            this.label9.Visible = false;
            // 
            // exclamation10
            // 
            this.exclamation10.AutoSize = true;
            this.exclamation10.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation10.ForeColor = System.Drawing.Color.Red;
            this.exclamation10.Location = new System.Drawing.Point(615, 487);
            this.exclamation10.Name = "exclamation10";
            this.exclamation10.Size = new System.Drawing.Size(30, 38);
            this.exclamation10.TabIndex = 41;
            this.exclamation10.Text = "!";
            this.exclamation10.Visible = false;
            // 
            // startTextBox10
            // 
            this.startTextBox10.Enabled = false;
            this.startTextBox10.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox10.Location = new System.Drawing.Point(168, 491);
            this.startTextBox10.Name = "startTextBox10";
            this.startTextBox10.Size = new System.Drawing.Size(100, 31);
            this.startTextBox10.TabIndex = 39;
            this.startTextBox10.Visible = false;
            this.startTextBox10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox10_KeyPress);
            // 
            // endTextBox10
            // 
            this.endTextBox10.Enabled = false;
            this.endTextBox10.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox10.Location = new System.Drawing.Point(513, 491);
            this.endTextBox10.Name = "endTextBox10";
            this.endTextBox10.Size = new System.Drawing.Size(100, 31);
            this.endTextBox10.TabIndex = 40;
            this.endTextBox10.Visible = false;
            this.endTextBox10.TextChanged += new System.EventHandler(this.endTextBox10_TextChanged);
            this.endTextBox10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox10_KeyPress);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label10.Location = new System.Drawing.Point(6, 494);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(156, 23);
            this.label10.TabIndex = 38;
            this.label10.Text = "Water Meter 10";
            this.label10.Visible = false;
            // 
            // exclamation11
            // 
            this.exclamation11.AutoSize = true;
            this.exclamation11.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation11.ForeColor = System.Drawing.Color.Red;
            this.exclamation11.Location = new System.Drawing.Point(615, 531);
            this.exclamation11.Name = "exclamation11";
            this.exclamation11.Size = new System.Drawing.Size(30, 38);
            this.exclamation11.TabIndex = 45;
            this.exclamation11.Text = "!";
            this.exclamation11.Visible = false;
            // 
            // startTextBox11
            // 
            this.startTextBox11.Enabled = false;
            this.startTextBox11.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox11.Location = new System.Drawing.Point(168, 535);
            this.startTextBox11.Name = "startTextBox11";
            this.startTextBox11.Size = new System.Drawing.Size(100, 31);
            this.startTextBox11.TabIndex = 43;
            this.startTextBox11.Visible = false;
            this.startTextBox11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox11_KeyPress);
            // 
            // endTextBox11
            // 
            this.endTextBox11.Enabled = false;
            this.endTextBox11.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox11.Location = new System.Drawing.Point(513, 535);
            this.endTextBox11.Name = "endTextBox11";
            this.endTextBox11.Size = new System.Drawing.Size(100, 31);
            this.endTextBox11.TabIndex = 44;
            this.endTextBox11.Visible = false;
            this.endTextBox11.TextChanged += new System.EventHandler(this.endTextBox11_TextChanged);
            this.endTextBox11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox11_KeyPress);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label11.Location = new System.Drawing.Point(6, 538);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(156, 23);
            this.label11.TabIndex = 42;
            this.label11.Text = "Water Meter 11";
            this.label11.Visible = false;
            // 
            // exclamation12
            // 
            this.exclamation12.AutoSize = true;
            this.exclamation12.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation12.ForeColor = System.Drawing.Color.Red;
            this.exclamation12.Location = new System.Drawing.Point(615, 575);
            this.exclamation12.Name = "exclamation12";
            this.exclamation12.Size = new System.Drawing.Size(30, 38);
            this.exclamation12.TabIndex = 49;
            this.exclamation12.Text = "!";
            this.exclamation12.Visible = false;
            // 
            // startTextBox12
            // 
            this.startTextBox12.Enabled = false;
            this.startTextBox12.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox12.Location = new System.Drawing.Point(168, 579);
            this.startTextBox12.Name = "startTextBox12";
            this.startTextBox12.Size = new System.Drawing.Size(100, 31);
            this.startTextBox12.TabIndex = 47;
            this.startTextBox12.Visible = false;
            this.startTextBox12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox12_KeyPress);
            // 
            // endTextBox12
            // 
            this.endTextBox12.Enabled = false;
            this.endTextBox12.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox12.Location = new System.Drawing.Point(513, 579);
            this.endTextBox12.Name = "endTextBox12";
            this.endTextBox12.Size = new System.Drawing.Size(100, 31);
            this.endTextBox12.TabIndex = 48;
            this.endTextBox12.Visible = false;
            this.endTextBox12.TextChanged += new System.EventHandler(this.endTextBox12_TextChanged);
            this.endTextBox12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox12_KeyPress);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label12.Location = new System.Drawing.Point(6, 582);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(156, 23);
            this.label12.TabIndex = 46;
            this.label12.Text = "Water Meter 12";
            this.label12.Visible = false;
            // 
            // exclamation24
            // 
            this.exclamation24.AutoSize = true;
            this.exclamation24.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation24.ForeColor = System.Drawing.Color.Red;
            this.exclamation24.Location = new System.Drawing.Point(1292, 575);
            this.exclamation24.Name = "exclamation24";
            this.exclamation24.Size = new System.Drawing.Size(30, 38);
            this.exclamation24.TabIndex = 99;
            this.exclamation24.Text = "!";
            this.exclamation24.Visible = false;
            // 
            // startTextBox24
            // 
            this.startTextBox24.Enabled = false;
            this.startTextBox24.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox24.Location = new System.Drawing.Point(845, 579);
            this.startTextBox24.Name = "startTextBox24";
            this.startTextBox24.Size = new System.Drawing.Size(100, 31);
            this.startTextBox24.TabIndex = 97;
            this.startTextBox24.Visible = false;
            this.startTextBox24.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox24_KeyPress);
            // 
            // endTextBox24
            // 
            this.endTextBox24.Enabled = false;
            this.endTextBox24.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox24.Location = new System.Drawing.Point(1190, 579);
            this.endTextBox24.Name = "endTextBox24";
            this.endTextBox24.Size = new System.Drawing.Size(100, 31);
            this.endTextBox24.TabIndex = 98;
            this.endTextBox24.Visible = false;
            this.endTextBox24.TextChanged += new System.EventHandler(this.endTextBox24_TextChanged);
            this.endTextBox24.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox24_KeyPress);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label24.Location = new System.Drawing.Point(683, 582);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(156, 23);
            this.label24.TabIndex = 96;
            this.label24.Text = "Water Meter 24";
            this.label24.Visible = false;
            // 
            // exclamation23
            // 
            this.exclamation23.AutoSize = true;
            this.exclamation23.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation23.ForeColor = System.Drawing.Color.Red;
            this.exclamation23.Location = new System.Drawing.Point(1292, 531);
            this.exclamation23.Name = "exclamation23";
            this.exclamation23.Size = new System.Drawing.Size(30, 38);
            this.exclamation23.TabIndex = 95;
            this.exclamation23.Text = "!";
            this.exclamation23.Visible = false;
            // 
            // startTextBox23
            // 
            this.startTextBox23.Enabled = false;
            this.startTextBox23.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox23.Location = new System.Drawing.Point(845, 535);
            this.startTextBox23.Name = "startTextBox23";
            this.startTextBox23.Size = new System.Drawing.Size(100, 31);
            this.startTextBox23.TabIndex = 93;
            this.startTextBox23.Visible = false;
            this.startTextBox23.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox23_KeyPress);
            // 
            // endTextBox23
            // 
            this.endTextBox23.Enabled = false;
            this.endTextBox23.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox23.Location = new System.Drawing.Point(1190, 535);
            this.endTextBox23.Name = "endTextBox23";
            this.endTextBox23.Size = new System.Drawing.Size(100, 31);
            this.endTextBox23.TabIndex = 94;
            this.endTextBox23.Visible = false;
            this.endTextBox23.TextChanged += new System.EventHandler(this.endTextBox23_TextChanged);
            this.endTextBox23.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox23_KeyPress);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label23.Location = new System.Drawing.Point(683, 538);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(156, 23);
            this.label23.TabIndex = 92;
            this.label23.Text = "Water Meter 23";
            this.label23.Visible = false;
            // 
            // exclamation22
            // 
            this.exclamation22.AutoSize = true;
            this.exclamation22.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation22.ForeColor = System.Drawing.Color.Red;
            this.exclamation22.Location = new System.Drawing.Point(1292, 487);
            this.exclamation22.Name = "exclamation22";
            this.exclamation22.Size = new System.Drawing.Size(30, 38);
            this.exclamation22.TabIndex = 91;
            this.exclamation22.Text = "!";
            this.exclamation22.Visible = false;
            // 
            // startTextBox22
            // 
            this.startTextBox22.Enabled = false;
            this.startTextBox22.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox22.Location = new System.Drawing.Point(845, 491);
            this.startTextBox22.Name = "startTextBox22";
            this.startTextBox22.Size = new System.Drawing.Size(100, 31);
            this.startTextBox22.TabIndex = 89;
            this.startTextBox22.Visible = false;
            this.startTextBox22.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox22_KeyPress);
            // 
            // endTextBox22
            // 
            this.endTextBox22.Enabled = false;
            this.endTextBox22.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox22.Location = new System.Drawing.Point(1190, 491);
            this.endTextBox22.Name = "endTextBox22";
            this.endTextBox22.Size = new System.Drawing.Size(100, 31);
            this.endTextBox22.TabIndex = 90;
            this.endTextBox22.Visible = false;
            this.endTextBox22.TextChanged += new System.EventHandler(this.endTextBox22_TextChanged);
            this.endTextBox22.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox22_KeyPress);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label22.Location = new System.Drawing.Point(683, 494);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(156, 23);
            this.label22.TabIndex = 88;
            this.label22.Text = "Water Meter 22";
            this.label22.Visible = false;
            // 
            // exclamation21
            // 
            this.exclamation21.AutoSize = true;
            this.exclamation21.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation21.ForeColor = System.Drawing.Color.Red;
            this.exclamation21.Location = new System.Drawing.Point(1292, 443);
            this.exclamation21.Name = "exclamation21";
            this.exclamation21.Size = new System.Drawing.Size(30, 38);
            this.exclamation21.TabIndex = 87;
            this.exclamation21.Text = "!";
            this.exclamation21.Visible = false;
            // 
            // startTextBox21
            // 
            this.startTextBox21.Enabled = false;
            this.startTextBox21.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox21.Location = new System.Drawing.Point(845, 447);
            this.startTextBox21.Name = "startTextBox21";
            this.startTextBox21.Size = new System.Drawing.Size(100, 31);
            this.startTextBox21.TabIndex = 85;
            this.startTextBox21.Visible = false;
            this.startTextBox21.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox21_KeyPress);
            // 
            // endTextBox21
            // 
            this.endTextBox21.Enabled = false;
            this.endTextBox21.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox21.Location = new System.Drawing.Point(1190, 447);
            this.endTextBox21.Name = "endTextBox21";
            this.endTextBox21.Size = new System.Drawing.Size(100, 31);
            this.endTextBox21.TabIndex = 86;
            this.endTextBox21.Visible = false;
            this.endTextBox21.TextChanged += new System.EventHandler(this.endTextBox21_TextChanged);
            this.endTextBox21.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox21_KeyPress);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label21.Location = new System.Drawing.Point(683, 450);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(156, 23);
            this.label21.TabIndex = 84;
            this.label21.Text = "Water Meter 21";
            this.label21.Visible = false;
            // 
            // exclamation20
            // 
            this.exclamation20.AutoSize = true;
            this.exclamation20.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation20.ForeColor = System.Drawing.Color.Red;
            this.exclamation20.Location = new System.Drawing.Point(1292, 399);
            this.exclamation20.Name = "exclamation20";
            this.exclamation20.Size = new System.Drawing.Size(30, 38);
            this.exclamation20.TabIndex = 83;
            this.exclamation20.Text = "!";
            this.exclamation20.Visible = false;
            // 
            // startTextBox20
            // 
            this.startTextBox20.Enabled = false;
            this.startTextBox20.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox20.Location = new System.Drawing.Point(845, 403);
            this.startTextBox20.Name = "startTextBox20";
            this.startTextBox20.Size = new System.Drawing.Size(100, 31);
            this.startTextBox20.TabIndex = 81;
            this.startTextBox20.Visible = false;
            this.startTextBox20.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox20_KeyPress);
            // 
            // endTextBox20
            // 
            this.endTextBox20.Enabled = false;
            this.endTextBox20.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox20.Location = new System.Drawing.Point(1190, 403);
            this.endTextBox20.Name = "endTextBox20";
            this.endTextBox20.Size = new System.Drawing.Size(100, 31);
            this.endTextBox20.TabIndex = 82;
            this.endTextBox20.Visible = false;
            this.endTextBox20.TextChanged += new System.EventHandler(this.endTextBox20_TextChanged);
            this.endTextBox20.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox20_KeyPress);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label20.Location = new System.Drawing.Point(683, 406);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(156, 23);
            this.label20.TabIndex = 80;
            this.label20.Text = "Water Meter 20";
            this.label20.Visible = false;
            // 
            // exclamation19
            // 
            this.exclamation19.AutoSize = true;
            this.exclamation19.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation19.ForeColor = System.Drawing.Color.Red;
            this.exclamation19.Location = new System.Drawing.Point(1292, 355);
            this.exclamation19.Name = "exclamation19";
            this.exclamation19.Size = new System.Drawing.Size(30, 38);
            this.exclamation19.TabIndex = 79;
            this.exclamation19.Text = "!";
            this.exclamation19.Visible = false;
            // 
            // startTextBox19
            // 
            this.startTextBox19.Enabled = false;
            this.startTextBox19.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox19.Location = new System.Drawing.Point(845, 359);
            this.startTextBox19.Name = "startTextBox19";
            this.startTextBox19.Size = new System.Drawing.Size(100, 31);
            this.startTextBox19.TabIndex = 77;
            this.startTextBox19.Visible = false;
            this.startTextBox19.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox19_KeyPress);
            // 
            // endTextBox19
            // 
            this.endTextBox19.Enabled = false;
            this.endTextBox19.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox19.Location = new System.Drawing.Point(1190, 359);
            this.endTextBox19.Name = "endTextBox19";
            this.endTextBox19.Size = new System.Drawing.Size(100, 31);
            this.endTextBox19.TabIndex = 78;
            this.endTextBox19.Visible = false;
            this.endTextBox19.TextChanged += new System.EventHandler(this.endTextBox19_TextChanged);
            this.endTextBox19.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox19_KeyPress);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label19.Location = new System.Drawing.Point(683, 362);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(156, 23);
            this.label19.TabIndex = 76;
            this.label19.Text = "Water Meter 19";
            this.label19.Visible = false;
            // 
            // exclamation18
            // 
            this.exclamation18.AutoSize = true;
            this.exclamation18.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation18.ForeColor = System.Drawing.Color.Red;
            this.exclamation18.Location = new System.Drawing.Point(1292, 311);
            this.exclamation18.Name = "exclamation18";
            this.exclamation18.Size = new System.Drawing.Size(30, 38);
            this.exclamation18.TabIndex = 75;
            this.exclamation18.Text = "!";
            this.exclamation18.Visible = false;
            // 
            // exclamation17
            // 
            this.exclamation17.AutoSize = true;
            this.exclamation17.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation17.ForeColor = System.Drawing.Color.Red;
            this.exclamation17.Location = new System.Drawing.Point(1292, 267);
            this.exclamation17.Name = "exclamation17";
            this.exclamation17.Size = new System.Drawing.Size(30, 38);
            this.exclamation17.TabIndex = 71;
            this.exclamation17.Text = "!";
            this.exclamation17.Visible = false;
            // 
            // startTextBox18
            // 
            this.startTextBox18.Enabled = false;
            this.startTextBox18.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox18.Location = new System.Drawing.Point(845, 315);
            this.startTextBox18.Name = "startTextBox18";
            this.startTextBox18.Size = new System.Drawing.Size(100, 31);
            this.startTextBox18.TabIndex = 73;
            this.startTextBox18.Visible = false;
            this.startTextBox18.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox18_KeyPress);
            // 
            // exclamation16
            // 
            this.exclamation16.AutoSize = true;
            this.exclamation16.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation16.ForeColor = System.Drawing.Color.Red;
            this.exclamation16.Location = new System.Drawing.Point(1292, 223);
            this.exclamation16.Name = "exclamation16";
            this.exclamation16.Size = new System.Drawing.Size(30, 38);
            this.exclamation16.TabIndex = 67;
            this.exclamation16.Text = "!";
            this.exclamation16.Visible = false;
            // 
            // endTextBox18
            // 
            this.endTextBox18.Enabled = false;
            this.endTextBox18.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox18.Location = new System.Drawing.Point(1190, 315);
            this.endTextBox18.Name = "endTextBox18";
            this.endTextBox18.Size = new System.Drawing.Size(100, 31);
            this.endTextBox18.TabIndex = 74;
            this.endTextBox18.Visible = false;
            this.endTextBox18.TextChanged += new System.EventHandler(this.endTextBox18_TextChanged);
            this.endTextBox18.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox18_KeyPress);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label18.Location = new System.Drawing.Point(683, 318);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(156, 23);
            this.label18.TabIndex = 72;
            this.label18.Text = "Water Meter 18";
            this.label18.Visible = false;
            // 
            // startTextBox17
            // 
            this.startTextBox17.Enabled = false;
            this.startTextBox17.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox17.Location = new System.Drawing.Point(845, 271);
            this.startTextBox17.Name = "startTextBox17";
            this.startTextBox17.Size = new System.Drawing.Size(100, 31);
            this.startTextBox17.TabIndex = 69;
            this.startTextBox17.Visible = false;
            this.startTextBox17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox17_KeyPress);
            // 
            // exclamation15
            // 
            this.exclamation15.AutoSize = true;
            this.exclamation15.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation15.ForeColor = System.Drawing.Color.Red;
            this.exclamation15.Location = new System.Drawing.Point(1292, 179);
            this.exclamation15.Name = "exclamation15";
            this.exclamation15.Size = new System.Drawing.Size(30, 38);
            this.exclamation15.TabIndex = 63;
            this.exclamation15.Text = "!";
            this.exclamation15.Visible = false;
            // 
            // endTextBox17
            // 
            this.endTextBox17.Enabled = false;
            this.endTextBox17.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox17.Location = new System.Drawing.Point(1190, 271);
            this.endTextBox17.Name = "endTextBox17";
            this.endTextBox17.Size = new System.Drawing.Size(100, 31);
            this.endTextBox17.TabIndex = 70;
            this.endTextBox17.Visible = false;
            this.endTextBox17.TextChanged += new System.EventHandler(this.endTextBox17_TextChanged);
            this.endTextBox17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox17_KeyPress);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label17.Location = new System.Drawing.Point(683, 274);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(156, 23);
            this.label17.TabIndex = 68;
            this.label17.Text = "Water Meter 17";
            this.label17.Visible = false;
            // 
            // startTextBox16
            // 
            this.startTextBox16.Enabled = false;
            this.startTextBox16.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox16.Location = new System.Drawing.Point(845, 227);
            this.startTextBox16.Name = "startTextBox16";
            this.startTextBox16.Size = new System.Drawing.Size(100, 31);
            this.startTextBox16.TabIndex = 65;
            this.startTextBox16.Visible = false;
            this.startTextBox16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox16_KeyPress);
            // 
            // exclamation14
            // 
            this.exclamation14.AutoSize = true;
            this.exclamation14.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation14.ForeColor = System.Drawing.Color.Red;
            this.exclamation14.Location = new System.Drawing.Point(1292, 135);
            this.exclamation14.Name = "exclamation14";
            this.exclamation14.Size = new System.Drawing.Size(30, 38);
            this.exclamation14.TabIndex = 59;
            this.exclamation14.Text = "!";
            this.exclamation14.Visible = false;
            // 
            // endTextBox16
            // 
            this.endTextBox16.Enabled = false;
            this.endTextBox16.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox16.Location = new System.Drawing.Point(1190, 227);
            this.endTextBox16.Name = "endTextBox16";
            this.endTextBox16.Size = new System.Drawing.Size(100, 31);
            this.endTextBox16.TabIndex = 66;
            this.endTextBox16.Visible = false;
            this.endTextBox16.TextChanged += new System.EventHandler(this.endTextBox16_TextChanged);
            this.endTextBox16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox16_KeyPress);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label16.Location = new System.Drawing.Point(683, 230);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(156, 23);
            this.label16.TabIndex = 64;
            this.label16.Text = "Water Meter 16";
            this.label16.Visible = false;
            // 
            // startTextBox15
            // 
            this.startTextBox15.Enabled = false;
            this.startTextBox15.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox15.Location = new System.Drawing.Point(845, 183);
            this.startTextBox15.Name = "startTextBox15";
            this.startTextBox15.Size = new System.Drawing.Size(100, 31);
            this.startTextBox15.TabIndex = 61;
            this.startTextBox15.Visible = false;
            this.startTextBox15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox15_KeyPress);
            // 
            // exclamation13
            // 
            this.exclamation13.AutoSize = true;
            this.exclamation13.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation13.ForeColor = System.Drawing.Color.Red;
            this.exclamation13.Location = new System.Drawing.Point(1292, 91);
            this.exclamation13.Name = "exclamation13";
            this.exclamation13.Size = new System.Drawing.Size(30, 38);
            this.exclamation13.TabIndex = 55;
            this.exclamation13.Text = "!";
            this.exclamation13.Visible = false;
            // 
            // endTextBox15
            // 
            this.endTextBox15.Enabled = false;
            this.endTextBox15.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox15.Location = new System.Drawing.Point(1190, 183);
            this.endTextBox15.Name = "endTextBox15";
            this.endTextBox15.Size = new System.Drawing.Size(100, 31);
            this.endTextBox15.TabIndex = 62;
            this.endTextBox15.Visible = false;
            this.endTextBox15.TextChanged += new System.EventHandler(this.endTextBox15_TextChanged);
            this.endTextBox15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox15_KeyPress);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label15.Location = new System.Drawing.Point(683, 186);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(156, 23);
            this.label15.TabIndex = 60;
            this.label15.Text = "Water Meter 15";
            this.label15.Visible = false;
            // 
            // startTextBox14
            // 
            this.startTextBox14.Enabled = false;
            this.startTextBox14.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox14.Location = new System.Drawing.Point(845, 139);
            this.startTextBox14.Name = "startTextBox14";
            this.startTextBox14.Size = new System.Drawing.Size(100, 31);
            this.startTextBox14.TabIndex = 57;
            this.startTextBox14.Visible = false;
            this.startTextBox14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox14_KeyPress);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label35.Location = new System.Drawing.Point(1207, 56);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(46, 23);
            this.label35.TabIndex = 51;
            this.label35.Text = "End";
            // 
            // endTextBox14
            // 
            this.endTextBox14.Enabled = false;
            this.endTextBox14.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox14.Location = new System.Drawing.Point(1190, 139);
            this.endTextBox14.Name = "endTextBox14";
            this.endTextBox14.Size = new System.Drawing.Size(100, 31);
            this.endTextBox14.TabIndex = 58;
            this.endTextBox14.Visible = false;
            this.endTextBox14.TextChanged += new System.EventHandler(this.endTextBox14_TextChanged);
            this.endTextBox14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox14_KeyPress);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label14.Location = new System.Drawing.Point(683, 142);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(156, 23);
            this.label14.TabIndex = 56;
            this.label14.Text = "Water Meter 14";
            this.label14.Visible = false;
            // 
            // startTextBox13
            // 
            this.startTextBox13.Enabled = false;
            this.startTextBox13.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox13.Location = new System.Drawing.Point(845, 95);
            this.startTextBox13.Name = "startTextBox13";
            this.startTextBox13.Size = new System.Drawing.Size(100, 31);
            this.startTextBox13.TabIndex = 53;
            this.startTextBox13.Visible = false;
            this.startTextBox13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox13_KeyPress);
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label37.Location = new System.Drawing.Point(872, 56);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(56, 23);
            this.label37.TabIndex = 50;
            this.label37.Text = "Start";
            // 
            // endTextBox13
            // 
            this.endTextBox13.Enabled = false;
            this.endTextBox13.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox13.Location = new System.Drawing.Point(1190, 95);
            this.endTextBox13.Name = "endTextBox13";
            this.endTextBox13.Size = new System.Drawing.Size(100, 31);
            this.endTextBox13.TabIndex = 54;
            this.endTextBox13.Visible = false;
            this.endTextBox13.TextChanged += new System.EventHandler(this.endTextBox13_TextChanged);
            this.endTextBox13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox13_KeyPress);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label13.Location = new System.Drawing.Point(683, 98);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(156, 23);
            this.label13.TabIndex = 52;
            this.label13.Text = "Water Meter 13";
            this.label13.Visible = false;
            // 
            // mid1TextBox1
            // 
            this.mid1TextBox1.Enabled = false;
            this.mid1TextBox1.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid1TextBox1.Location = new System.Drawing.Point(283, 95);
            this.mid1TextBox1.Name = "mid1TextBox1";
            this.mid1TextBox1.Size = new System.Drawing.Size(100, 31);
            this.mid1TextBox1.TabIndex = 101;
            this.mid1TextBox1.Visible = false;
            // 
            // mid1TextBox2
            // 
            this.mid1TextBox2.Enabled = false;
            this.mid1TextBox2.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid1TextBox2.Location = new System.Drawing.Point(283, 139);
            this.mid1TextBox2.Name = "mid1TextBox2";
            this.mid1TextBox2.Size = new System.Drawing.Size(100, 31);
            this.mid1TextBox2.TabIndex = 102;
            this.mid1TextBox2.Visible = false;
            // 
            // mid1TextBox3
            // 
            this.mid1TextBox3.Enabled = false;
            this.mid1TextBox3.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid1TextBox3.Location = new System.Drawing.Point(283, 183);
            this.mid1TextBox3.Name = "mid1TextBox3";
            this.mid1TextBox3.Size = new System.Drawing.Size(100, 31);
            this.mid1TextBox3.TabIndex = 103;
            this.mid1TextBox3.Visible = false;
            // 
            // mid1TextBox4
            // 
            this.mid1TextBox4.Enabled = false;
            this.mid1TextBox4.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid1TextBox4.Location = new System.Drawing.Point(283, 227);
            this.mid1TextBox4.Name = "mid1TextBox4";
            this.mid1TextBox4.Size = new System.Drawing.Size(100, 31);
            this.mid1TextBox4.TabIndex = 104;
            this.mid1TextBox4.Visible = false;
            // 
            // mid1TextBox5
            // 
            this.mid1TextBox5.Enabled = false;
            this.mid1TextBox5.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid1TextBox5.Location = new System.Drawing.Point(283, 271);
            this.mid1TextBox5.Name = "mid1TextBox5";
            this.mid1TextBox5.Size = new System.Drawing.Size(100, 31);
            this.mid1TextBox5.TabIndex = 105;
            this.mid1TextBox5.Visible = false;
            // 
            // mid1TextBox6
            // 
            this.mid1TextBox6.Enabled = false;
            this.mid1TextBox6.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid1TextBox6.Location = new System.Drawing.Point(283, 315);
            this.mid1TextBox6.Name = "mid1TextBox6";
            this.mid1TextBox6.Size = new System.Drawing.Size(100, 31);
            this.mid1TextBox6.TabIndex = 106;
            this.mid1TextBox6.Visible = false;
            // 
            // mid1TextBox7
            // 
            this.mid1TextBox7.Enabled = false;
            this.mid1TextBox7.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid1TextBox7.Location = new System.Drawing.Point(283, 359);
            this.mid1TextBox7.Name = "mid1TextBox7";
            this.mid1TextBox7.Size = new System.Drawing.Size(100, 31);
            this.mid1TextBox7.TabIndex = 107;
            this.mid1TextBox7.Visible = false;
            // 
            // mid1TextBox8
            // 
            this.mid1TextBox8.Enabled = false;
            this.mid1TextBox8.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid1TextBox8.Location = new System.Drawing.Point(283, 403);
            this.mid1TextBox8.Name = "mid1TextBox8";
            this.mid1TextBox8.Size = new System.Drawing.Size(100, 31);
            this.mid1TextBox8.TabIndex = 108;
            this.mid1TextBox8.Visible = false;
            // 
            // mid1TextBox9
            // 
            this.mid1TextBox9.Enabled = false;
            this.mid1TextBox9.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid1TextBox9.Location = new System.Drawing.Point(283, 447);
            this.mid1TextBox9.Name = "mid1TextBox9";
            this.mid1TextBox9.Size = new System.Drawing.Size(100, 31);
            this.mid1TextBox9.TabIndex = 109;
            this.mid1TextBox9.Visible = false;
            // 
            // mid1TextBox10
            // 
            this.mid1TextBox10.Enabled = false;
            this.mid1TextBox10.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid1TextBox10.Location = new System.Drawing.Point(283, 491);
            this.mid1TextBox10.Name = "mid1TextBox10";
            this.mid1TextBox10.Size = new System.Drawing.Size(100, 31);
            this.mid1TextBox10.TabIndex = 110;
            this.mid1TextBox10.Visible = false;
            // 
            // mid1TextBox11
            // 
            this.mid1TextBox11.Enabled = false;
            this.mid1TextBox11.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid1TextBox11.Location = new System.Drawing.Point(283, 535);
            this.mid1TextBox11.Name = "mid1TextBox11";
            this.mid1TextBox11.Size = new System.Drawing.Size(100, 31);
            this.mid1TextBox11.TabIndex = 111;
            this.mid1TextBox11.Visible = false;
            // 
            // mid1TextBox12
            // 
            this.mid1TextBox12.Enabled = false;
            this.mid1TextBox12.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid1TextBox12.Location = new System.Drawing.Point(283, 579);
            this.mid1TextBox12.Name = "mid1TextBox12";
            this.mid1TextBox12.Size = new System.Drawing.Size(100, 31);
            this.mid1TextBox12.TabIndex = 112;
            this.mid1TextBox12.Visible = false;
            // 
            // mid1TextBox13
            // 
            this.mid1TextBox13.Enabled = false;
            this.mid1TextBox13.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid1TextBox13.Location = new System.Drawing.Point(960, 95);
            this.mid1TextBox13.Name = "mid1TextBox13";
            this.mid1TextBox13.Size = new System.Drawing.Size(100, 31);
            this.mid1TextBox13.TabIndex = 113;
            this.mid1TextBox13.Visible = false;
            // 
            // mid1TextBox14
            // 
            this.mid1TextBox14.Enabled = false;
            this.mid1TextBox14.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid1TextBox14.Location = new System.Drawing.Point(960, 139);
            this.mid1TextBox14.Name = "mid1TextBox14";
            this.mid1TextBox14.Size = new System.Drawing.Size(100, 31);
            this.mid1TextBox14.TabIndex = 114;
            this.mid1TextBox14.Visible = false;
            // 
            // mid1TextBox15
            // 
            this.mid1TextBox15.Enabled = false;
            this.mid1TextBox15.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid1TextBox15.Location = new System.Drawing.Point(960, 183);
            this.mid1TextBox15.Name = "mid1TextBox15";
            this.mid1TextBox15.Size = new System.Drawing.Size(100, 31);
            this.mid1TextBox15.TabIndex = 115;
            this.mid1TextBox15.Visible = false;
            // 
            // mid1TextBox16
            // 
            this.mid1TextBox16.Enabled = false;
            this.mid1TextBox16.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid1TextBox16.Location = new System.Drawing.Point(960, 227);
            this.mid1TextBox16.Name = "mid1TextBox16";
            this.mid1TextBox16.Size = new System.Drawing.Size(100, 31);
            this.mid1TextBox16.TabIndex = 116;
            this.mid1TextBox16.Visible = false;
            // 
            // mid1TextBox17
            // 
            this.mid1TextBox17.Enabled = false;
            this.mid1TextBox17.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid1TextBox17.Location = new System.Drawing.Point(960, 271);
            this.mid1TextBox17.Name = "mid1TextBox17";
            this.mid1TextBox17.Size = new System.Drawing.Size(100, 31);
            this.mid1TextBox17.TabIndex = 117;
            this.mid1TextBox17.Visible = false;
            // 
            // mid1TextBox18
            // 
            this.mid1TextBox18.Enabled = false;
            this.mid1TextBox18.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid1TextBox18.Location = new System.Drawing.Point(960, 315);
            this.mid1TextBox18.Name = "mid1TextBox18";
            this.mid1TextBox18.Size = new System.Drawing.Size(100, 31);
            this.mid1TextBox18.TabIndex = 118;
            this.mid1TextBox18.Visible = false;
            // 
            // mid1TextBox19
            // 
            this.mid1TextBox19.Enabled = false;
            this.mid1TextBox19.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid1TextBox19.Location = new System.Drawing.Point(960, 359);
            this.mid1TextBox19.Name = "mid1TextBox19";
            this.mid1TextBox19.Size = new System.Drawing.Size(100, 31);
            this.mid1TextBox19.TabIndex = 119;
            this.mid1TextBox19.Visible = false;
            // 
            // mid1TextBox20
            // 
            this.mid1TextBox20.Enabled = false;
            this.mid1TextBox20.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid1TextBox20.Location = new System.Drawing.Point(960, 403);
            this.mid1TextBox20.Name = "mid1TextBox20";
            this.mid1TextBox20.Size = new System.Drawing.Size(100, 31);
            this.mid1TextBox20.TabIndex = 120;
            this.mid1TextBox20.Visible = false;
            // 
            // mid1TextBox21
            // 
            this.mid1TextBox21.Enabled = false;
            this.mid1TextBox21.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid1TextBox21.Location = new System.Drawing.Point(960, 447);
            this.mid1TextBox21.Name = "mid1TextBox21";
            this.mid1TextBox21.Size = new System.Drawing.Size(100, 31);
            this.mid1TextBox21.TabIndex = 121;
            this.mid1TextBox21.Visible = false;
            // 
            // mid1TextBox22
            // 
            this.mid1TextBox22.Enabled = false;
            this.mid1TextBox22.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid1TextBox22.Location = new System.Drawing.Point(960, 491);
            this.mid1TextBox22.Name = "mid1TextBox22";
            this.mid1TextBox22.Size = new System.Drawing.Size(100, 31);
            this.mid1TextBox22.TabIndex = 122;
            this.mid1TextBox22.Visible = false;
            // 
            // mid1TextBox23
            // 
            this.mid1TextBox23.Enabled = false;
            this.mid1TextBox23.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid1TextBox23.Location = new System.Drawing.Point(960, 535);
            this.mid1TextBox23.Name = "mid1TextBox23";
            this.mid1TextBox23.Size = new System.Drawing.Size(100, 31);
            this.mid1TextBox23.TabIndex = 123;
            this.mid1TextBox23.Visible = false;
            // 
            // mid1TextBox24
            // 
            this.mid1TextBox24.Enabled = false;
            this.mid1TextBox24.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid1TextBox24.Location = new System.Drawing.Point(960, 579);
            this.mid1TextBox24.Name = "mid1TextBox24";
            this.mid1TextBox24.Size = new System.Drawing.Size(100, 31);
            this.mid1TextBox24.TabIndex = 124;
            this.mid1TextBox24.Visible = false;
            // 
            // mid2TextBox1
            // 
            this.mid2TextBox1.Enabled = false;
            this.mid2TextBox1.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid2TextBox1.Location = new System.Drawing.Point(398, 95);
            this.mid2TextBox1.Name = "mid2TextBox1";
            this.mid2TextBox1.Size = new System.Drawing.Size(100, 31);
            this.mid2TextBox1.TabIndex = 125;
            this.mid2TextBox1.Visible = false;
            // 
            // mid2TextBox2
            // 
            this.mid2TextBox2.Enabled = false;
            this.mid2TextBox2.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid2TextBox2.Location = new System.Drawing.Point(398, 139);
            this.mid2TextBox2.Name = "mid2TextBox2";
            this.mid2TextBox2.Size = new System.Drawing.Size(100, 31);
            this.mid2TextBox2.TabIndex = 126;
            this.mid2TextBox2.Visible = false;
            // 
            // mid2TextBox3
            // 
            this.mid2TextBox3.Enabled = false;
            this.mid2TextBox3.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid2TextBox3.Location = new System.Drawing.Point(398, 183);
            this.mid2TextBox3.Name = "mid2TextBox3";
            this.mid2TextBox3.Size = new System.Drawing.Size(100, 31);
            this.mid2TextBox3.TabIndex = 127;
            this.mid2TextBox3.Visible = false;
            // 
            // mid2TextBox4
            // 
            this.mid2TextBox4.Enabled = false;
            this.mid2TextBox4.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid2TextBox4.Location = new System.Drawing.Point(398, 227);
            this.mid2TextBox4.Name = "mid2TextBox4";
            this.mid2TextBox4.Size = new System.Drawing.Size(100, 31);
            this.mid2TextBox4.TabIndex = 128;
            this.mid2TextBox4.Visible = false;
            // 
            // mid2TextBox5
            // 
            this.mid2TextBox5.Enabled = false;
            this.mid2TextBox5.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid2TextBox5.Location = new System.Drawing.Point(398, 271);
            this.mid2TextBox5.Name = "mid2TextBox5";
            this.mid2TextBox5.Size = new System.Drawing.Size(100, 31);
            this.mid2TextBox5.TabIndex = 129;
            this.mid2TextBox5.Visible = false;
            // 
            // mid2TextBox6
            // 
            this.mid2TextBox6.Enabled = false;
            this.mid2TextBox6.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid2TextBox6.Location = new System.Drawing.Point(398, 315);
            this.mid2TextBox6.Name = "mid2TextBox6";
            this.mid2TextBox6.Size = new System.Drawing.Size(100, 31);
            this.mid2TextBox6.TabIndex = 130;
            this.mid2TextBox6.Visible = false;
            // 
            // mid2TextBox7
            // 
            this.mid2TextBox7.Enabled = false;
            this.mid2TextBox7.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid2TextBox7.Location = new System.Drawing.Point(398, 359);
            this.mid2TextBox7.Name = "mid2TextBox7";
            this.mid2TextBox7.Size = new System.Drawing.Size(100, 31);
            this.mid2TextBox7.TabIndex = 131;
            this.mid2TextBox7.Visible = false;
            // 
            // mid2TextBox8
            // 
            this.mid2TextBox8.Enabled = false;
            this.mid2TextBox8.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid2TextBox8.Location = new System.Drawing.Point(398, 403);
            this.mid2TextBox8.Name = "mid2TextBox8";
            this.mid2TextBox8.Size = new System.Drawing.Size(100, 31);
            this.mid2TextBox8.TabIndex = 132;
            this.mid2TextBox8.Visible = false;
            // 
            // mid2TextBox9
            // 
            this.mid2TextBox9.Enabled = false;
            this.mid2TextBox9.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid2TextBox9.Location = new System.Drawing.Point(398, 447);
            this.mid2TextBox9.Name = "mid2TextBox9";
            this.mid2TextBox9.Size = new System.Drawing.Size(100, 31);
            this.mid2TextBox9.TabIndex = 133;
            this.mid2TextBox9.Visible = false;
            // 
            // mid2TextBox10
            // 
            this.mid2TextBox10.Enabled = false;
            this.mid2TextBox10.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid2TextBox10.Location = new System.Drawing.Point(398, 491);
            this.mid2TextBox10.Name = "mid2TextBox10";
            this.mid2TextBox10.Size = new System.Drawing.Size(100, 31);
            this.mid2TextBox10.TabIndex = 134;
            this.mid2TextBox10.Visible = false;
            // 
            // mid2TextBox11
            // 
            this.mid2TextBox11.Enabled = false;
            this.mid2TextBox11.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid2TextBox11.Location = new System.Drawing.Point(398, 535);
            this.mid2TextBox11.Name = "mid2TextBox11";
            this.mid2TextBox11.Size = new System.Drawing.Size(100, 31);
            this.mid2TextBox11.TabIndex = 135;
            this.mid2TextBox11.Visible = false;
            // 
            // mid2TextBox12
            // 
            this.mid2TextBox12.Enabled = false;
            this.mid2TextBox12.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid2TextBox12.Location = new System.Drawing.Point(398, 579);
            this.mid2TextBox12.Name = "mid2TextBox12";
            this.mid2TextBox12.Size = new System.Drawing.Size(100, 31);
            this.mid2TextBox12.TabIndex = 136;
            this.mid2TextBox12.Visible = false;
            // 
            // mid2TextBox13
            // 
            this.mid2TextBox13.Enabled = false;
            this.mid2TextBox13.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid2TextBox13.Location = new System.Drawing.Point(1075, 95);
            this.mid2TextBox13.Name = "mid2TextBox13";
            this.mid2TextBox13.Size = new System.Drawing.Size(100, 31);
            this.mid2TextBox13.TabIndex = 137;
            this.mid2TextBox13.Visible = false;
            // 
            // mid2TextBox14
            // 
            this.mid2TextBox14.Enabled = false;
            this.mid2TextBox14.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid2TextBox14.Location = new System.Drawing.Point(1075, 139);
            this.mid2TextBox14.Name = "mid2TextBox14";
            this.mid2TextBox14.Size = new System.Drawing.Size(100, 31);
            this.mid2TextBox14.TabIndex = 138;
            this.mid2TextBox14.Visible = false;
            // 
            // mid2TextBox15
            // 
            this.mid2TextBox15.Enabled = false;
            this.mid2TextBox15.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid2TextBox15.Location = new System.Drawing.Point(1075, 183);
            this.mid2TextBox15.Name = "mid2TextBox15";
            this.mid2TextBox15.Size = new System.Drawing.Size(100, 31);
            this.mid2TextBox15.TabIndex = 139;
            this.mid2TextBox15.Visible = false;
            // 
            // mid2TextBox16
            // 
            this.mid2TextBox16.Enabled = false;
            this.mid2TextBox16.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid2TextBox16.Location = new System.Drawing.Point(1075, 227);
            this.mid2TextBox16.Name = "mid2TextBox16";
            this.mid2TextBox16.Size = new System.Drawing.Size(100, 31);
            this.mid2TextBox16.TabIndex = 140;
            this.mid2TextBox16.Visible = false;
            // 
            // mid2TextBox17
            // 
            this.mid2TextBox17.Enabled = false;
            this.mid2TextBox17.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid2TextBox17.Location = new System.Drawing.Point(1075, 271);
            this.mid2TextBox17.Name = "mid2TextBox17";
            this.mid2TextBox17.Size = new System.Drawing.Size(100, 31);
            this.mid2TextBox17.TabIndex = 141;
            this.mid2TextBox17.Visible = false;
            // 
            // mid2TextBox18
            // 
            this.mid2TextBox18.Enabled = false;
            this.mid2TextBox18.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid2TextBox18.Location = new System.Drawing.Point(1075, 315);
            this.mid2TextBox18.Name = "mid2TextBox18";
            this.mid2TextBox18.Size = new System.Drawing.Size(100, 31);
            this.mid2TextBox18.TabIndex = 142;
            this.mid2TextBox18.Visible = false;
            // 
            // mid2TextBox19
            // 
            this.mid2TextBox19.Enabled = false;
            this.mid2TextBox19.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid2TextBox19.Location = new System.Drawing.Point(1075, 359);
            this.mid2TextBox19.Name = "mid2TextBox19";
            this.mid2TextBox19.Size = new System.Drawing.Size(100, 31);
            this.mid2TextBox19.TabIndex = 143;
            this.mid2TextBox19.Visible = false;
            // 
            // mid2TextBox20
            // 
            this.mid2TextBox20.Enabled = false;
            this.mid2TextBox20.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid2TextBox20.Location = new System.Drawing.Point(1075, 403);
            this.mid2TextBox20.Name = "mid2TextBox20";
            this.mid2TextBox20.Size = new System.Drawing.Size(100, 31);
            this.mid2TextBox20.TabIndex = 144;
            this.mid2TextBox20.Visible = false;
            // 
            // mid2TextBox21
            // 
            this.mid2TextBox21.Enabled = false;
            this.mid2TextBox21.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid2TextBox21.Location = new System.Drawing.Point(1075, 447);
            this.mid2TextBox21.Name = "mid2TextBox21";
            this.mid2TextBox21.Size = new System.Drawing.Size(100, 31);
            this.mid2TextBox21.TabIndex = 145;
            this.mid2TextBox21.Visible = false;
            // 
            // mid2TextBox22
            // 
            this.mid2TextBox22.Enabled = false;
            this.mid2TextBox22.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid2TextBox22.Location = new System.Drawing.Point(1075, 491);
            this.mid2TextBox22.Name = "mid2TextBox22";
            this.mid2TextBox22.Size = new System.Drawing.Size(100, 31);
            this.mid2TextBox22.TabIndex = 146;
            this.mid2TextBox22.Visible = false;
            // 
            // mid2TextBox23
            // 
            this.mid2TextBox23.Enabled = false;
            this.mid2TextBox23.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid2TextBox23.Location = new System.Drawing.Point(1075, 535);
            this.mid2TextBox23.Name = "mid2TextBox23";
            this.mid2TextBox23.Size = new System.Drawing.Size(100, 31);
            this.mid2TextBox23.TabIndex = 147;
            this.mid2TextBox23.Visible = false;
            // 
            // mid2TextBox24
            // 
            this.mid2TextBox24.Enabled = false;
            this.mid2TextBox24.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mid2TextBox24.Location = new System.Drawing.Point(1075, 579);
            this.mid2TextBox24.Name = "mid2TextBox24";
            this.mid2TextBox24.Size = new System.Drawing.Size(100, 31);
            this.mid2TextBox24.TabIndex = 148;
            this.mid2TextBox24.Visible = false;
            // 
            // AdvancedFixedStartTestForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.ClientSize = new System.Drawing.Size(1354, 630);
            this.Controls.Add(this.mid2TextBox24);
            this.Controls.Add(this.mid2TextBox23);
            this.Controls.Add(this.mid2TextBox22);
            this.Controls.Add(this.mid2TextBox21);
            this.Controls.Add(this.mid2TextBox20);
            this.Controls.Add(this.mid2TextBox19);
            this.Controls.Add(this.mid2TextBox18);
            this.Controls.Add(this.mid2TextBox17);
            this.Controls.Add(this.mid2TextBox16);
            this.Controls.Add(this.mid2TextBox15);
            this.Controls.Add(this.mid2TextBox14);
            this.Controls.Add(this.mid2TextBox13);
            this.Controls.Add(this.mid2TextBox12);
            this.Controls.Add(this.mid2TextBox11);
            this.Controls.Add(this.mid2TextBox10);
            this.Controls.Add(this.mid2TextBox9);
            this.Controls.Add(this.mid2TextBox8);
            this.Controls.Add(this.mid2TextBox7);
            this.Controls.Add(this.mid2TextBox6);
            this.Controls.Add(this.mid2TextBox5);
            this.Controls.Add(this.mid2TextBox4);
            this.Controls.Add(this.mid2TextBox3);
            this.Controls.Add(this.mid2TextBox2);
            this.Controls.Add(this.mid2TextBox1);
            this.Controls.Add(this.mid1TextBox24);
            this.Controls.Add(this.mid1TextBox23);
            this.Controls.Add(this.mid1TextBox22);
            this.Controls.Add(this.mid1TextBox21);
            this.Controls.Add(this.mid1TextBox20);
            this.Controls.Add(this.mid1TextBox19);
            this.Controls.Add(this.mid1TextBox18);
            this.Controls.Add(this.mid1TextBox17);
            this.Controls.Add(this.mid1TextBox16);
            this.Controls.Add(this.mid1TextBox15);
            this.Controls.Add(this.mid1TextBox14);
            this.Controls.Add(this.mid1TextBox13);
            this.Controls.Add(this.mid1TextBox12);
            this.Controls.Add(this.mid1TextBox11);
            this.Controls.Add(this.mid1TextBox10);
            this.Controls.Add(this.mid1TextBox9);
            this.Controls.Add(this.mid1TextBox8);
            this.Controls.Add(this.mid1TextBox7);
            this.Controls.Add(this.mid1TextBox6);
            this.Controls.Add(this.mid1TextBox5);
            this.Controls.Add(this.mid1TextBox4);
            this.Controls.Add(this.mid1TextBox3);
            this.Controls.Add(this.mid1TextBox2);
            this.Controls.Add(this.mid1TextBox1);
            this.Controls.Add(this.exclamation24);
            this.Controls.Add(this.startTextBox24);
            this.Controls.Add(this.endTextBox24);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.exclamation23);
            this.Controls.Add(this.startTextBox23);
            this.Controls.Add(this.endTextBox23);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.exclamation22);
            this.Controls.Add(this.startTextBox22);
            this.Controls.Add(this.endTextBox22);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.exclamation21);
            this.Controls.Add(this.startTextBox21);
            this.Controls.Add(this.endTextBox21);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.exclamation20);
            this.Controls.Add(this.startTextBox20);
            this.Controls.Add(this.endTextBox20);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.exclamation19);
            this.Controls.Add(this.startTextBox19);
            this.Controls.Add(this.endTextBox19);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.exclamation18);
            this.Controls.Add(this.exclamation17);
            this.Controls.Add(this.startTextBox18);
            this.Controls.Add(this.exclamation16);
            this.Controls.Add(this.endTextBox18);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.startTextBox17);
            this.Controls.Add(this.exclamation15);
            this.Controls.Add(this.endTextBox17);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.startTextBox16);
            this.Controls.Add(this.exclamation14);
            this.Controls.Add(this.endTextBox16);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.startTextBox15);
            this.Controls.Add(this.exclamation13);
            this.Controls.Add(this.endTextBox15);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.startTextBox14);
            this.Controls.Add(this.label35);
            this.Controls.Add(this.endTextBox14);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.startTextBox13);
            this.Controls.Add(this.label37);
            this.Controls.Add(this.endTextBox13);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.exclamation12);
            this.Controls.Add(this.startTextBox12);
            this.Controls.Add(this.endTextBox12);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.exclamation11);
            this.Controls.Add(this.startTextBox11);
            this.Controls.Add(this.endTextBox11);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.exclamation10);
            this.Controls.Add(this.startTextBox10);
            this.Controls.Add(this.endTextBox10);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.exclamation9);
            this.Controls.Add(this.startTextBox9);
            this.Controls.Add(this.endTextBox9);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.exclamation8);
            this.Controls.Add(this.startTextBox8);
            this.Controls.Add(this.endTextBox8);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.exclamation7);
            this.Controls.Add(this.startTextBox7);
            this.Controls.Add(this.endTextBox7);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.exclamation6);
            this.Controls.Add(this.exclamation5);
            this.Controls.Add(this.startTextBox6);
            this.Controls.Add(this.exclamation4);
            this.Controls.Add(this.endTextBox6);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.startTextBox5);
            this.Controls.Add(this.exclamation3);
            this.Controls.Add(this.endTextBox5);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.startTextBox4);
            this.Controls.Add(this.exclamation2);
            this.Controls.Add(this.endTextBox4);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.startTextBox3);
            this.Controls.Add(this.exclamation1);
            this.Controls.Add(this.endTextBox3);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.startTextBox2);
            this.Controls.Add(this.endLabel);
            this.Controls.Add(this.endTextBox2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.startTextBox1);
            this.Controls.Add(this.startLabel);
            this.Controls.Add(this.endTextBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "AdvancedFixedStartTestForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "End States";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.CycleEndForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
