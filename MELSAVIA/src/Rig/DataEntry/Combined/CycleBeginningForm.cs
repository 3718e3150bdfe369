/*
 * Collects a purchase order plus main and aux serial numbers, an enable flag and an optional
 * remark for each compound meter at the start of a cycle, using at most three designer rows. The
 * constructor caps the row count, sizes the result arrays, sets the height and subscribes to the
 * shared force-close event. Load then localizes, shows the rows, fills the combos from saved
 * history and builds the Enter-key order. Editing a serial ticks its row, and picking a
 * previous-cycle item refills every row from settings. OK, by button or '+', copies the controls
 * into the public arrays and histories, sets Completed and closes. A forced close skips all of
 * that, and Dispose unsubscribes.
 */
namespace MELSAVIA.Rig.DataEntry.Combined
{
    using log4net;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using MELSAVIA.Rig.GenericDevices;
    using MELSAVIA.UiBridge;

    /// <summary>
    /// Start-of-cycle dialog for up to three compound meters. Results are read from the public
    /// arrays after Completed turns true. A forced close leaves Completed false and sets
    /// DialogResult to Cancel.
    /// </summary>
    public class CycleBeginningForm : Form, IHasCompleted
    {
        /// <summary>
        /// This stays false until okButton_Click sets it just before closing. It is exposed through
        /// Completed.
        /// </summary>
        private bool completed;
        /// <summary>
        /// This is the number of meter rows actually used. It starts at 3, the number of designer
        /// rows, and is lowered to the meter count. Every per-row loop uses it, so indexes stay
        /// within both the control arrays and the result arrays.
        /// </summary>
        private int TextBoxesCount;
        /// <summary>
        /// This sizes the result arrays and the form height and picks which group boxes Load shows.
        /// It can exceed TextBoxesCount, which stops at 3.
        /// </summary>
        public readonly int WaterMetersCount;
        /// <summary>
        /// When false, the remark boxes stay hidden and no remark history is written.
        /// </summary>
        public readonly bool RemarksEnabled;
        private Label[] mainLabels;
        private Label[] auxLabels;
        private ComboBox[] mainComboBoxes;
        private ComboBox[] auxComboBoxes;
        private CheckBox[] checkBoxes;
        private ComboBox[] remarkBoxes;
        /// <summary>
        /// These are the public results, filled only by okButton_Click. Result slots at or above
        /// TextBoxesCount keep their defaults: null strings and false flags.
        /// </summary>
        public string PurchaseOrder;
        public string[] MainSNText;
        public string[] AuxSNText;
        public bool[] Disabled;
        public string[] Remark;
        /// <summary>
        /// This holds the serial boxes in the Enter-key focus order. It stays empty until Load
        /// runs, so Enter does nothing before then.
        /// </summary>
        private IList<ComboBox> enabledComboBoxes;
        /// <summary>
        /// The delegate is kept so Dispose can remove the same instance from the static event.
        /// </summary>
        private EventHandler<EventArgs> forceCloseHandler;
        private IContainer components = null;
        private Button okButton;
        private GroupBox groupBox1;
        private Label mainSN1Label;
        private Label auxSN1Label;
        private GroupBox groupBox2;
        private Label auxSN2Label;
        private Label mainSN2Label;
        private GroupBox groupBox3;
        private Label auxSN3Label;
        private Label mainSN3Label;
        private Button clearButton;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private CheckBox checkBox3;
        private GroupBox orderGroupBox;
        private ComboBox orderComboBox;
        private ComboBox aux1ComboBox;
        private ComboBox main1ComboBox;
        private ComboBox aux2ComboBox;
        private ComboBox main2ComboBox;
        private ComboBox aux3ComboBox;
        private ComboBox main3ComboBox;
        private ComboBox remarkComboBox1;
        private System.Windows.Forms.ComboBox remarkComboBox2;
        private System.Windows.Forms.ComboBox remarkComboBox3;
        private static readonly ILog log = LogManager.GetLogger(typeof(CycleBeginningForm));

        /// <summary>
        /// Hosts read this to tell an OK close from a forced one. DialogResult is not set on the OK
        /// path.
        /// </summary>
        public bool Completed => 
            this.completed;

        /// <summary>
        /// The chained constructor already assigns WaterMetersCount. The second assignment is
        /// allowed because readonly fields may be set in any constructor.
        /// </summary>
        public CycleBeginningForm() : this(Data.CompoundWMsCount, false)
        {
            this.WaterMetersCount = Data.CompoundWMsCount;
        }

        /// <summary>
        /// The order matters. The designer controls must exist before the row arrays reference
        /// them, and TextBoxesCount must be capped before any handler or Load uses it.
        /// </summary>
        public CycleBeginningForm(int compoundWaterMetersCount, bool remarksEnabled)
        {
            this.InitializeComponent();
            // This hides the title-bar close box, so the dialog normally ends through OK or a
            // forced close.
            base.ControlBox = false;
            this.TextBoxesCount = 3;
            // Index i of every row array refers to the same meter row, 0 to 2. Per-row loops rely
            // on that alignment.
            this.mainLabels = new Label[] { this.mainSN1Label, this.mainSN2Label, this.mainSN3Label };
            this.auxLabels = new Label[] { this.auxSN1Label, this.auxSN2Label, this.auxSN3Label };
            this.mainComboBoxes = new ComboBox[] { this.main1ComboBox, this.main2ComboBox, this.main3ComboBox };
            this.auxComboBoxes = new ComboBox[] { this.aux1ComboBox, this.aux2ComboBox, this.aux3ComboBox };
            this.checkBoxes = new CheckBox[] { this.checkBox1, this.checkBox2, this.checkBox3 };
            this.remarkBoxes = new ComboBox[] { this.remarkComboBox1, this.remarkComboBox2, this.remarkComboBox3 };
            this.WaterMetersCount = compoundWaterMetersCount;
            this.RemarksEnabled = remarksEnabled;
            // The result arrays are sized by the meter count. The loops that fill them stop at
            // TextBoxesCount, which is never larger.
            this.MainSNText = new string[compoundWaterMetersCount];
            // A negative meter count makes these array creations throw, before ShuffleTextBoxes is
            // reached.
            this.AuxSNText = new string[compoundWaterMetersCount];
            this.Disabled = new bool[compoundWaterMetersCount];
            this.Remark = new string[compoundWaterMetersCount];
            this.enabledComboBoxes = new List<ComboBox>();
            // This must run before any event handler or Load, because all of them loop up to
            // TextBoxesCount.
            this.ShuffleTextBoxes(compoundWaterMetersCount);
            // The height is a base of 115 plus 157 per meter. For example, 2 meters give 115 + 2 *
            // 157 = 429.
            base.Height = 0x73 + (this.WaterMetersCount * 0x9d);
            this.completed = false;
            // The dialog subscribes to the shared close request at construction, so the host can
            // close it even before it is shown.
            this.StartForceCloseHandler();
        }

        private void aux1ComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The box itself is passed so ProcKeyPress can find its position in the Enter order.
            this.ProcKeyPress(sender, e, this.aux1ComboBox);
        }

        private void aux1ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Item 0 holds the previous cycle's value. Choosing it refills every row from the
            // saved values, but only when the saved set has one entry per meter.
            if ((Program.LocalSettings.LastAuxSNTextsCount == this.WaterMetersCount) && this.aux1ComboBox.Text.Equals(this.aux1ComboBox.Items[0]))
            {
                this.UpdateAllCombos();
            }
        }

        private void aux1ComboBox_TextChanged(object sender, EventArgs e)
        {
            // Any edit of a serial number ticks the row's check box, so that meter counts as
            // enabled.
            this.checkBox1.Checked = true;
        }

        private void aux2ComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            this.ProcKeyPress(sender, e, this.aux2ComboBox);
        }

        private void aux2ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This repeats aux1's handler for row 2. Any row's selection refills all rows, not
            // just its own.
            if ((Program.LocalSettings.LastAuxSNTextsCount == this.WaterMetersCount) && this.aux2ComboBox.Text.Equals(this.aux2ComboBox.Items[0]))
            {
                this.UpdateAllCombos();
            }
        }

        private void aux2ComboBox_TextChanged(object sender, EventArgs e)
        {
            this.checkBox2.Checked = true;
        }

        private void aux3ComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            this.ProcKeyPress(sender, e, this.aux3ComboBox);
        }

        private void aux3ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((Program.LocalSettings.LastAuxSNTextsCount == this.WaterMetersCount) && this.aux3ComboBox.Text.Equals(this.aux3ComboBox.Items[0]))
            {
                this.UpdateAllCombos();
            }
        }

        private void aux3ComboBox_TextChanged(object sender, EventArgs e)
        {
            this.checkBox3.Checked = true;
        }

        private void clearButton_Click(object sender, EventArgs e)
        {
            // Clearing the text fires TextChanged, which ticks the box again. The uncheck must
            // therefore come after both text assignments.
            for (int i = 0; i < this.TextBoxesCount; i++)
            {
                this.mainComboBoxes[i].Text = string.Empty;
                this.auxComboBoxes[i].Text = string.Empty;
                this.checkBoxes[i].Checked = false;
            }
        }

        /// <summary>
        /// Runs once when the form is first shown, after the constructor has capped TextBoxesCount.
        /// </summary>
        private void CycleBeginningForm_Load(object sender, EventArgs e)
        {
            this.Localize();
            // The purchase order combo is filled from history before the rows are set up.
            DEUtils.PrepareCombo(this.orderComboBox, Program.LocalSettings.PurchaseOrderHistory, false);
            // Group visibility follows WaterMetersCount, not TextBoxesCount. With 0 meters, no
            // group and no row is shown.
            if (this.WaterMetersCount >= 1)
            {
                this.groupBox1.Visible = true;
            }
            if (this.WaterMetersCount >= 2)
            {
                this.groupBox2.Visible = true;
            }
            if (this.WaterMetersCount >= 3)
            {
                this.groupBox3.Visible = true;
            }
            for (int i = 0; i < this.TextBoxesCount; i++)
            {
                // Only rows below TextBoxesCount are shown. Rows beyond it keep the designer's
                // hidden state.
                this.mainLabels[i].Visible = this.mainComboBoxes[i].Visible = true;
                this.auxLabels[i].Visible = this.auxComboBoxes[i].Visible = true;
                this.checkBoxes[i].Visible = true;
                if (this.RemarksEnabled)
                {
                    // Each shown remark box is filled from the shared remark history, so all rows
                    // offer the same suggestions.
                    DEUtils.PrepareCombo(this.remarkBoxes[i], Program.LocalSettings.RemarkHistory, true);
                    this.remarkBoxes[i].Visible = true;
                }
                // The order of the Enter key cycle is main then aux, row by row. It is built here,
                // so it exists only after Load.
                this.enabledComboBoxes.Add(this.mainComboBoxes[i]);
                this.enabledComboBoxes.Add(this.auxComboBoxes[i]);
                // Previous serial numbers are offered only when both saved lists match the current
                // row count. A null saved entry is shown as an empty item, so item 0 always exists
                // for the selection handlers.
                if ((Program.LocalSettings.LastMainSNTextsCount == this.TextBoxesCount) && (Program.LocalSettings.LastAuxSNTextsCount == this.TextBoxesCount))
                {
                    // One item per row is added here, so the previous value is always item 0 for
                    // the SelectedIndexChanged handlers.
                    this.mainComboBoxes[i].Items.Add((Program.LocalSettings.LastMainSNTexts[i] != null) ? Program.LocalSettings.LastMainSNTexts[i] : string.Empty);
                    this.auxComboBoxes[i].Items.Add((Program.LocalSettings.LastAuxSNTexts[i] != null) ? Program.LocalSettings.LastAuxSNTexts[i] : string.Empty);
                }
            }
        }

        /// <summary>
        /// Besides the designer components, this detaches the handler from the static Bridge event.
        /// Without that, the static event keeps a reference to the form and would still call its
        /// close handler after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            if (disposing && (this.forceCloseHandler != null))
            {
                Bridge.CloseModelessFormHandler -= this.forceCloseHandler;
                this.forceCloseHandler = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds three identical row group boxes in which every label, combo, check box and remark
        /// box starts hidden, plus the order box and the OK and Clear buttons. It also wires the
        /// per-box KeyPress, TextChanged and SelectedIndexChanged handlers and the Load handler.
        /// Load later reveals only the rows in use.
        /// </summary>
        private void InitializeComponent()
        {
            this.okButton = new Button();
            this.groupBox1 = new GroupBox();
            this.remarkComboBox1 = new ComboBox();
            this.aux1ComboBox = new ComboBox();
            this.main1ComboBox = new ComboBox();
            this.checkBox1 = new CheckBox();
            this.auxSN1Label = new Label();
            this.mainSN1Label = new Label();
            this.groupBox2 = new GroupBox();
            this.remarkComboBox2 = new ComboBox();
            this.aux2ComboBox = new ComboBox();
            this.main2ComboBox = new ComboBox();
            this.checkBox2 = new CheckBox();
            this.auxSN2Label = new Label();
            this.mainSN2Label = new Label();
            this.groupBox3 = new GroupBox();
            this.remarkComboBox3 = new ComboBox();
            this.aux3ComboBox = new ComboBox();
            this.main3ComboBox = new ComboBox();
            this.checkBox3 = new CheckBox();
            this.auxSN3Label = new Label();
            this.mainSN3Label = new Label();
            this.clearButton = new Button();
            this.orderGroupBox = new GroupBox();
            this.orderComboBox = new ComboBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.orderGroupBox.SuspendLayout();
            base.SuspendLayout();
            this.okButton.Font = new Font("Verdana", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0xee);
            this.okButton.ForeColor = Color.Black;
            this.okButton.Location = new Point(0x24d, 0x21);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(0x75, 0x3f);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            this.groupBox1.Controls.Add(this.remarkComboBox1);
            this.groupBox1.Controls.Add(this.aux1ComboBox);
            this.groupBox1.Controls.Add(this.main1ComboBox);
            this.groupBox1.Controls.Add(this.checkBox1);
            this.groupBox1.Controls.Add(this.auxSN1Label);
            this.groupBox1.Controls.Add(this.mainSN1Label);
            this.groupBox1.Font = new Font("Verdana", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0xee);
            this.groupBox1.ForeColor = Color.Black;
            this.groupBox1.Location = new Point(0x1c, 0x76);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(0x215, 0x8f);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Water Meter 1";
            this.groupBox1.Visible = false;
            this.remarkComboBox1.Font = new Font("Verdana", 14.25f);
            this.remarkComboBox1.FormattingEnabled = true;
            this.remarkComboBox1.Location = new Point(0x38, 0x65);
            this.remarkComboBox1.Name = "remarkComboBox1";
            this.remarkComboBox1.Size = new Size(0x1b5, 0x1f);
            this.remarkComboBox1.TabIndex = 0x23;
            this.remarkComboBox1.Visible = false;
            this.aux1ComboBox.FormattingEnabled = true;
            this.aux1ComboBox.Location = new Point(0x13e, 0x40);
            this.aux1ComboBox.Name = "aux1ComboBox";
            this.aux1ComboBox.Size = new Size(0xaf, 0x1f);
            this.aux1ComboBox.TabIndex = 6;
            this.aux1ComboBox.Visible = false;
            this.aux1ComboBox.SelectedIndexChanged += new EventHandler(this.aux1ComboBox_SelectedIndexChanged);
            this.aux1ComboBox.TextChanged += new EventHandler(this.aux1ComboBox_TextChanged);
            this.aux1ComboBox.KeyPress += new KeyPressEventHandler(this.aux1ComboBox_KeyPress);
            this.main1ComboBox.FormattingEnabled = true;
            this.main1ComboBox.Location = new Point(0x13e, 0x1b);
            this.main1ComboBox.Name = "main1ComboBox";
            this.main1ComboBox.Size = new Size(0xaf, 0x1f);
            this.main1ComboBox.TabIndex = 5;
            this.main1ComboBox.Visible = false;
            this.main1ComboBox.SelectedIndexChanged += new EventHandler(this.main1ComboBox_SelectedIndexChanged);
            this.main1ComboBox.TextChanged += new EventHandler(this.main1ComboBox_TextChanged);
            this.main1ComboBox.KeyPress += new KeyPressEventHandler(this.main1ComboBox_KeyPress);
            this.checkBox1.AutoSize = true;
            this.checkBox1.Font = new Font("Verdana", 27.75f);
            this.checkBox1.ImeMode = ImeMode.NoControl;
            this.checkBox1.Location = new Point(0x1fa, 0x1c);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(15, 14);
            this.checkBox1.TabIndex = 4;
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.Visible = false;
            this.auxSN1Label.AutoSize = true;
            this.auxSN1Label.Location = new Point(0x15, 0x43);
            this.auxSN1Label.Name = "auxSN1Label";
            this.auxSN1Label.Size = new Size(0xc1, 0x17);
            this.auxSN1Label.TabIndex = 2;
            this.auxSN1Label.Text = "Aux. WM Serial Nr.";
            this.auxSN1Label.Visible = false;
            this.mainSN1Label.AutoSize = true;
            this.mainSN1Label.Location = new Point(0x15, 0x21);
            this.mainSN1Label.Name = "mainSN1Label";
            this.mainSN1Label.Size = new Size(0xc3, 0x17);
            this.mainSN1Label.TabIndex = 0;
            this.mainSN1Label.Text = "Main WM Serial Nr.";
            this.mainSN1Label.Visible = false;
            this.groupBox2.Controls.Add(this.remarkComboBox2);
            this.groupBox2.Controls.Add(this.aux2ComboBox);
            this.groupBox2.Controls.Add(this.main2ComboBox);
            this.groupBox2.Controls.Add(this.checkBox2);
            this.groupBox2.Controls.Add(this.auxSN2Label);
            this.groupBox2.Controls.Add(this.mainSN2Label);
            this.groupBox2.Font = new Font("Verdana", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0xee);
            this.groupBox2.ForeColor = Color.Black;
            this.groupBox2.Location = new Point(0x1c, 0x113);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(0x215, 0x8f);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Water Meter 2";
            this.groupBox2.Visible = false;
            this.remarkComboBox2.Font = new Font("Verdana", 14.25f);
            this.remarkComboBox2.FormattingEnabled = true;
            this.remarkComboBox2.Location = new Point(0x38, 0x65);
            this.remarkComboBox2.Name = "remarkComboBox2";
            this.remarkComboBox2.Size = new Size(0x1b5, 0x1f);
            this.remarkComboBox2.TabIndex = 0x24;
            this.remarkComboBox2.Visible = false;
            this.aux2ComboBox.FormattingEnabled = true;
            this.aux2ComboBox.Location = new Point(0x13e, 0x40);
            this.aux2ComboBox.Name = "aux2ComboBox";
            this.aux2ComboBox.Size = new Size(0xaf, 0x1f);
            this.aux2ComboBox.TabIndex = 10;
            this.aux2ComboBox.Visible = false;
            this.aux2ComboBox.SelectedIndexChanged += new EventHandler(this.aux2ComboBox_SelectedIndexChanged);
            this.aux2ComboBox.TextChanged += new EventHandler(this.aux2ComboBox_TextChanged);
            this.aux2ComboBox.KeyPress += new KeyPressEventHandler(this.aux2ComboBox_KeyPress);
            this.main2ComboBox.FormattingEnabled = true;
            this.main2ComboBox.Location = new Point(0x13e, 0x1b);
            this.main2ComboBox.Name = "main2ComboBox";
            this.main2ComboBox.Size = new Size(0xaf, 0x1f);
            this.main2ComboBox.TabIndex = 9;
            this.main2ComboBox.Visible = false;
            this.main2ComboBox.SelectedIndexChanged += new EventHandler(this.main2ComboBox_SelectedIndexChanged);
            this.main2ComboBox.TextChanged += new EventHandler(this.main2ComboBox_TextChanged);
            this.main2ComboBox.KeyPress += new KeyPressEventHandler(this.main2ComboBox_KeyPress);
            this.checkBox2.AutoSize = true;
            this.checkBox2.Font = new Font("Verdana", 27.75f);
            this.checkBox2.ImeMode = ImeMode.NoControl;
            this.checkBox2.Location = new Point(0x1fa, 0x1c);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new Size(15, 14);
            this.checkBox2.TabIndex = 8;
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.Visible = false;
            this.auxSN2Label.AutoSize = true;
            this.auxSN2Label.Location = new Point(0x15, 0x43);
            this.auxSN2Label.Name = "auxSN2Label";
            this.auxSN2Label.Size = new Size(0xc1, 0x17);
            this.auxSN2Label.TabIndex = 2;
            this.auxSN2Label.Text = "Aux. WM Serial Nr.";
            this.auxSN2Label.Visible = false;
            this.mainSN2Label.AutoSize = true;
            this.mainSN2Label.Location = new Point(0x15, 0x21);
            this.mainSN2Label.Name = "mainSN2Label";
            this.mainSN2Label.Size = new Size(0xc3, 0x17);
            this.mainSN2Label.TabIndex = 0;
            this.mainSN2Label.Text = "Main WM Serial Nr.";
            this.mainSN2Label.Visible = false;
            this.groupBox3.Controls.Add(this.remarkComboBox3);
            this.groupBox3.Controls.Add(this.aux3ComboBox);
            this.groupBox3.Controls.Add(this.main3ComboBox);
            this.groupBox3.Controls.Add(this.checkBox3);
            this.groupBox3.Controls.Add(this.auxSN3Label);
            this.groupBox3.Controls.Add(this.mainSN3Label);
            this.groupBox3.Font = new Font("Verdana", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0xee);
            this.groupBox3.ForeColor = Color.Black;
            this.groupBox3.Location = new Point(0x1c, 430);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(0x215, 0x8f);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Water Meter 3";
            this.groupBox3.Visible = false;
            this.remarkComboBox3.Font = new Font("Verdana", 14.25f);
            this.remarkComboBox3.FormattingEnabled = true;
            this.remarkComboBox3.Location = new Point(0x38, 0x65);
            this.remarkComboBox3.Name = "remarkComboBox3";
            this.remarkComboBox3.Size = new Size(0x1b5, 0x1f);
            this.remarkComboBox3.TabIndex = 0x25;
            this.remarkComboBox3.Visible = false;
            this.aux3ComboBox.FormattingEnabled = true;
            this.aux3ComboBox.Location = new Point(0x13e, 0x40);
            this.aux3ComboBox.Name = "aux3ComboBox";
            this.aux3ComboBox.Size = new Size(0xaf, 0x1f);
            this.aux3ComboBox.TabIndex = 10;
            this.aux3ComboBox.Visible = false;
            this.aux3ComboBox.SelectedIndexChanged += new EventHandler(this.aux3ComboBox_SelectedIndexChanged);
            this.aux3ComboBox.TextChanged += new EventHandler(this.aux3ComboBox_TextChanged);
            this.aux3ComboBox.KeyPress += new KeyPressEventHandler(this.aux3ComboBox_KeyPress);
            this.main3ComboBox.FormattingEnabled = true;
            this.main3ComboBox.Location = new Point(0x13e, 0x1b);
            this.main3ComboBox.Name = "main3ComboBox";
            this.main3ComboBox.Size = new Size(0xaf, 0x1f);
            this.main3ComboBox.TabIndex = 9;
            this.main3ComboBox.Visible = false;
            this.main3ComboBox.SelectedIndexChanged += new EventHandler(this.main3ComboBox_SelectedIndexChanged);
            this.main3ComboBox.TextChanged += new EventHandler(this.main3ComboBox_TextChanged);
            this.main3ComboBox.KeyPress += new KeyPressEventHandler(this.main3ComboBox_KeyPress);
            this.checkBox3.AutoSize = true;
            this.checkBox3.Font = new Font("Verdana", 27.75f);
            this.checkBox3.ImeMode = ImeMode.NoControl;
            this.checkBox3.Location = new Point(0x1fa, 0x1b);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new Size(15, 14);
            this.checkBox3.TabIndex = 8;
            this.checkBox3.UseVisualStyleBackColor = true;
            this.checkBox3.Visible = false;
            this.auxSN3Label.AutoSize = true;
            this.auxSN3Label.Location = new Point(0x15, 0x43);
            this.auxSN3Label.Name = "auxSN3Label";
            this.auxSN3Label.Size = new Size(0xc1, 0x17);
            this.auxSN3Label.TabIndex = 2;
            this.auxSN3Label.Text = "Aux. WM Serial Nr.";
            this.auxSN3Label.Visible = false;
            this.mainSN3Label.AutoSize = true;
            this.mainSN3Label.Location = new Point(0x15, 0x21);
            this.mainSN3Label.Name = "mainSN3Label";
            this.mainSN3Label.Size = new Size(0xc3, 0x17);
            this.mainSN3Label.TabIndex = 0;
            this.mainSN3Label.Text = "Main WM Serial Nr.";
            this.mainSN3Label.Visible = false;
            this.clearButton.Font = new Font("Verdana", 14.25f);
            this.clearButton.ForeColor = Color.Black;
            this.clearButton.ImeMode = ImeMode.NoControl;
            this.clearButton.Location = new Point(0x24d, 0x74);
            this.clearButton.Name = "clearButton";
            this.clearButton.Size = new Size(0x75, 0x3f);
            this.clearButton.TabIndex = 9;
            this.clearButton.Text = "Clear";
            this.clearButton.UseVisualStyleBackColor = true;
            this.clearButton.Click += new EventHandler(this.clearButton_Click);
            this.orderGroupBox.Controls.Add(this.orderComboBox);
            this.orderGroupBox.Font = new Font("Verdana", 14.25f);
            this.orderGroupBox.ForeColor = Color.Black;
            this.orderGroupBox.Location = new Point(0x1c, 0x10);
            this.orderGroupBox.Name = "orderGroupBox";
            this.orderGroupBox.Size = new Size(0x215, 0x52);
            this.orderGroupBox.TabIndex = 10;
            this.orderGroupBox.TabStop = false;
            this.orderGroupBox.Text = "Order";
            this.orderComboBox.FormattingEnabled = true;
            this.orderComboBox.Location = new Point(196, 0x1f);
            this.orderComboBox.Name = "orderComboBox";
            this.orderComboBox.Size = new Size(0x129, 0x1f);
            this.orderComboBox.TabIndex = 0;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = Color.DarkGray;
            base.ClientSize = new Size(0x2dc, 0x251);
            base.Controls.Add(this.orderGroupBox);
            base.Controls.Add(this.clearButton);
            base.Controls.Add(this.groupBox3);
            base.Controls.Add(this.groupBox2);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.okButton);
            this.ForeColor = Color.Black;
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Name = "CycleBeginningForm";
            this.Text = "Daten";
            base.TopMost = true;
            base.Load += new EventHandler(this.CycleBeginningForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.orderGroupBox.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// This replaces the designer's fixed texts with resource strings. It runs at Load, after
        /// InitializeComponent.
        /// </summary>
        private void Localize()
        {
            this.Text = MELSAVIA.Resources.Strings.Data;
            this.orderGroupBox.Text = MELSAVIA.Resources.Strings.Purchase_order;
            // Each group title is the resource string followed by its row number, for example the
            // Water_Meter text plus " 1".
            this.groupBox1.Text = MELSAVIA.Resources.Strings.Water_Meter + " 1";
            this.groupBox2.Text = MELSAVIA.Resources.Strings.Water_Meter + " 2";
            this.groupBox3.Text = MELSAVIA.Resources.Strings.Water_Meter + " 3";
            this.mainSN1Label.Text = MELSAVIA.Resources.Strings.Main_WM_SerialNr;
            this.mainSN2Label.Text = MELSAVIA.Resources.Strings.Main_WM_SerialNr;
            this.mainSN3Label.Text = MELSAVIA.Resources.Strings.Main_WM_SerialNr;
            this.auxSN1Label.Text = MELSAVIA.Resources.Strings.Aux_WM_SerialNr;
            this.auxSN2Label.Text = MELSAVIA.Resources.Strings.Aux_WM_SerialNr;
            this.auxSN3Label.Text = MELSAVIA.Resources.Strings.Aux_WM_SerialNr;
            this.okButton.Text = MELSAVIA.Resources.Strings.OkBtnText;
            this.clearButton.Text = MELSAVIA.Resources.Strings.ClearBtnText;
        }

        private void main1ComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            this.ProcKeyPress(sender, e, this.main1ComboBox);
        }

        private void main1ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Main handlers check the saved main count and aux handlers check the saved aux count.
            // Either one, when matched, refills both columns through UpdateAllCombos.
            if ((Program.LocalSettings.LastMainSNTextsCount == this.WaterMetersCount) && this.main1ComboBox.Text.Equals(this.main1ComboBox.Items[0]))
            {
                this.UpdateAllCombos();
            }
        }

        private void main1ComboBox_TextChanged(object sender, EventArgs e)
        {
            this.checkBox1.Checked = true;
        }

        private void main2ComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            this.ProcKeyPress(sender, e, this.main2ComboBox);
        }

        private void main2ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((Program.LocalSettings.LastMainSNTextsCount == this.WaterMetersCount) && this.main2ComboBox.Text.Equals(this.main2ComboBox.Items[0]))
            {
                this.UpdateAllCombos();
            }
        }

        private void main2ComboBox_TextChanged(object sender, EventArgs e)
        {
            this.checkBox2.Checked = true;
        }

        private void main3ComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            this.ProcKeyPress(sender, e, this.main3ComboBox);
        }

        private void main3ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This is the row-3 copy of the main handler. It is triggered by selecting item 0, the
            // previous cycle's main serial.
            if ((Program.LocalSettings.LastMainSNTextsCount == this.WaterMetersCount) && this.main3ComboBox.Text.Equals(this.main3ComboBox.Items[0]))
            {
                this.UpdateAllCombos();
            }
        }

        private void main3ComboBox_TextChanged(object sender, EventArgs e)
        {
            this.checkBox3.Checked = true;
        }

        /// <summary>
        /// Stores the entered values, updates the histories with limits of 10 orders and 20
        /// remarks, then marks the dialog completed and closes it.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            this.PurchaseOrder = this.orderComboBox.Text;
            // The order text goes into history even when it is empty. UpdateHistory receives the
            // list by reference and a limit of 10.
            Program.LocalSettings.UpdateHistory(this.orderComboBox.Text, ref Program.LocalSettings.PurchaseOrderHistory, 10);
            // The settings keep a reference to the same arrays that are filled below. After the
            // loop they therefore hold this cycle's values, not the old ones.
            Program.LocalSettings.LastMainSNTexts = this.MainSNText;
            Program.LocalSettings.LastAuxSNTexts = this.AuxSNText;
            for (int i = 0; i < this.TextBoxesCount; i++)
            {
                if (this.RemarksEnabled)
                {
                    // The remark history is updated once per row, so up to three remarks can be
                    // added in one OK.
                    Program.LocalSettings.UpdateHistory(this.remarkBoxes[i].Text, ref Program.LocalSettings.RemarkHistory, 20);
                }
                // Control text is copied as typed, so an empty box gives an empty string, not
                // null.
                this.MainSNText[i] = this.mainComboBoxes[i].Text;
                this.AuxSNText[i] = this.auxComboBoxes[i].Text;
                // Disabled is the inverse of the check box. An untouched row with an unticked box
                // is reported as disabled.
                this.Disabled[i] = !this.checkBoxes[i].Checked;
                // Remark text is read even when remarks are off. In that case it is whatever the
                // hidden box holds.
                this.Remark[i] = this.remarkBoxes[i].Text;
            }
            // Completed is set before Close, so anything reacting to the close already sees true.
            this.completed = true;
            base.Close();
        }

        /// <summary>
        /// Closes the dialog without setting Completed, so the host can tell a forced close from
        /// OK.
        /// </summary>
        private void OnForceClose(object sender, EventArgs args)
        {
            // DialogResult is set before Close, so a modal caller gets Cancel.
            base.DialogResult = DialogResult.Cancel;
            base.Close();
        }

        private void ProcKeyPress(object sender, KeyPressEventArgs e, ComboBox currentFocusOwner)
        {
            // The '+' key submits the dialog the same way as the OK button.
            if (e.KeyChar == '+')
            {
                // okButton_Click closes the form. The '\r' check below cannot also match, because
                // the key is '+'.
                this.okButton_Click(sender, e);
            }
            if (e.KeyChar == '\r')
            {
                // Enter moves focus to the next serial number box and wraps from the last one back
                // to the first. With fewer than two boxes it does nothing.
                if (this.enabledComboBoxes.Count >= 2)
                {
                    // With 2 meters the list is main1, aux1, main2, aux2. Enter on aux2, at index
                    // 3, focuses (3 + 1) % 4 = 0, which is main1. A box not in the list finds no
                    // match and nothing moves.
                    for (int i = 0; i < this.enabledComboBoxes.Count; i++)
                    {
                        if (this.enabledComboBoxes[i] == currentFocusOwner)
                        {
                            this.enabledComboBoxes[(i + 1) % this.enabledComboBoxes.Count].Focus();
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The count only ever drops. For example, 2 meters give 2 rows, 0 meters give 0 rows and 5
        /// meters keep 3. Per-row loops depend on this cap to stay within the three designer rows.
        /// </summary>
        private void ShuffleTextBoxes(int compoundWMsCount)
        {
            // The count is capped at the three designer rows. A larger meter count still uses only
            // 3 rows.
            if (compoundWMsCount < this.TextBoxesCount)
            {
                this.TextBoxesCount = compoundWMsCount;
            }
        }

        /// <summary>
        /// The constructor calls this once. The delegate is stored in forceCloseHandler so Dispose
        /// can remove exactly this subscription.
        /// </summary>
        public void StartForceCloseHandler()
        {
            // The handler is attached to a static event and may be raised from another thread.
            // Invoke therefore moves the close onto the form's UI thread.
            this.forceCloseHandler = new EventHandler<EventArgs>((object sender, EventArgs args) => {
                if (base.InvokeRequired)
                {
                    // Invoke is synchronous, so the raising thread waits until the form has run
                    // OnForceClose on its own thread.
                    base.Invoke(new EventHandler<EventArgs>(this.OnForceClose), sender, args);
                    return;
                }
                this.OnForceClose(sender, args);
            });
            Bridge.CloseModelessFormHandler += this.forceCloseHandler;
        }

        private void UpdateAllCombos()
        {
            // Loads the saved serial numbers into every row. A row is ticked only if its main or
            // aux text is non-empty.
            for (int i = 0; i < this.TextBoxesCount; i++)
            {
                // Setting Text fires the row's TextChanged handlers, which tick the check box
                // whatever the value.
                this.mainComboBoxes[i].Text = Program.LocalSettings.LastMainSNTexts[i];
                this.auxComboBoxes[i].Text = Program.LocalSettings.LastAuxSNTexts[i];
                // This assignment comes after both Text assignments, so it overrides the tick from
                // TextChanged. A row whose saved main and aux values are both empty or null ends
                // up unticked, and OK then reports it as disabled.
                this.checkBoxes[i].Checked = !string.IsNullOrEmpty(this.mainComboBoxes[i].Text) || !string.IsNullOrEmpty(this.auxComboBoxes[i].Text);
            }
        }
    }
}
