/*
 * Builds a data-entry form for a list of WaterMeter objects and writes the edited values back to
 * them when OK is pressed. A group of common fields goes to firstValidWM; a grid of per-meter
 * combo boxes is laid out in vertical lines of lineSize meters, with one checkbox per meter. The
 * constructor computes the layout from FontSz and the column widths, creates every control, then
 * fills them through InitializeBoxes from history kept in ls or from the meters themselves.
 * okButton_Click runs UpdateWMsFromBoxes, which stores values and history and sets each meter's
 * Disabled from its checkbox, then sets Completed and closes. Each combo's Name holds
 * "column~index", which the event handlers parse back, and isHandlersEnabled silences those
 * handlers while the code fills boxes itself.
 */
using log4net;
using Results.Entities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MELSAVIA.Rig.DataEntry.Uni
{
    public partial class CycleBgEnForm : Form, MELSAVIA.Rig.GenericDevices.IHasCompleted
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(CycleBgEnForm));

        /// <summary>
        /// The meters being edited, indexed the same way as labels, checkBoxes and the second
        /// dimension of comboBoxes.
        /// </summary>
        public readonly IList<WaterMeter> WaterMeters;

        private readonly int lineSize;
        private readonly FontSz sz;
        private readonly bool isLrOrder;
        private readonly IList<DEItem> commonItems;
        private readonly IList<DEItem> colItems;
        private readonly bool isEnd;
        private readonly string formCloseKeys;

        /// <summary>
        /// First non-null meter that is not Disabled; common fields are read from and written to it
        /// alone, and it is null when no such meter exists.
        /// </summary>
        private readonly WaterMeter firstValidWM;
        private readonly int wmsCount;
        private readonly int linesCount;
        private readonly int commonItemsCount;

        private readonly Font font;
        private readonly int meterHeight;
        private readonly int meterWidth;
        private readonly int margin;
        private readonly int spacing;
        private readonly int buttonsWidth;
        private readonly int hdrHeight;
        private readonly int labelWid;
        private readonly int checkBoxWid;

        private readonly Label[] commonLabels;
        private readonly ComboBox[] commonComboBoxes;
        private readonly Label[] labels;
        /// <summary>
        /// Indexed [column, meter], so comboBoxes[j, ix] is column j of meter ix.
        /// </summary>
        private readonly ComboBox[,] comboBoxes;
        private readonly CheckBox[] checkBoxes;

        private readonly MultiPurposeBtnFunction multiPurposeButtonFn;
        /// <summary>
        /// Chooses which value the next PrintLabelsOnOff click writes: true writes yes, false
        /// writes no.
        /// </summary>
        private bool multiPurposeButtonFlag;

        /// <summary>
        /// Holds Program.LocalSettings, from which the history arrays are read and into which they
        /// are written.
        /// </summary>
        private readonly LocalSettings ls;

        /// <summary>
        /// While false, the combo handlers return at once, so text set by code does not tick
        /// checkboxes or start a column fill.
        /// </summary>
        private bool isHandlersEnabled;
        /// <summary>
        /// Becomes true only in okButton_Click; a force close leaves it false.
        /// </summary>
        private bool completed;

        public bool Completed
        {
            get
            {
                return completed;
            }
        }

        /// <summary>
        /// Also runs first for the main constructor through this(), so every instance subscribes to
        /// the force-close event.
        /// </summary>
        public CycleBgEnForm()
        {
            InitializeComponent();
            // Hides the title bar's close box, so the form is ended through OK, a form-close key
            // or a force close.
            this.ControlBox = false;
            this.completed = false;

            this.StartForceCloseHandler();
        }

        public CycleBgEnForm(IList<WaterMeter> waterMeters, int _lineSize, string title, FontSz sz, bool isLrOrder,
                             bool isCameraPicture, string formCloseKeys, IList<DEItem> commonItems, IList<DEItem> colItems, bool isEnd = false)
            : this()
        {
            this.WaterMeters = waterMeters;
            // Clamped to the meter count, so a requested line size of 10 for 7 meters gives 7
            // rows.
            this.lineSize = Math.Min(waterMeters.Count, _lineSize);
            // A null title becomes an empty caption.
            this.Text = !string.IsNullOrEmpty(title) ? title : string.Empty;
            this.sz = sz;
            this.isLrOrder = isLrOrder;
            // A null key set becomes empty, so the loop over formCloseKeys in comboBox_KeyPress
            // can run without a check.
            this.formCloseKeys = !string.IsNullOrEmpty(formCloseKeys) ? formCloseKeys : string.Empty;
            this.commonItems = commonItems;
            this.colItems = colItems;
            this.isEnd = isEnd;
            // The two branches differ only in the ClearSummaryColumns call: the begin form clears
            // before adding, while the end form adds its non-serial columns on top of what is
            // already registered.
            if(!isEnd)
            {
                DEItem.ClearSummaryColumns();
                foreach(var item in colItems)
                {
                    if (item.Content != Ct.SerialNr)
                        DEItem.AddSummaryColumn(item);
                }
            } else
            {
                foreach(var item in colItems)
                {
                    if (item.Content != Ct.SerialNr)
                        DEItem.AddSummaryColumn(item);
                }
            }
            this.ls = Program.LocalSettings;

            this.commonItemsCount = commonItems == null ? 0 : commonItems.Count;
            this.wmsCount = waterMeters == null ? 0 : waterMeters.Count;
            // Ceiling division that gives the number of vertical lines; 7 meters with lineSize 4
            // gives (7+3)/4 = 2. Math.Max(1, …) avoids division by zero when lineSize is 0, which
            // yields 0 lines.
            this.linesCount = (wmsCount + Math.Max(1, this.lineSize) - 1) / Math.Max(1, this.lineSize);
            // Skips null and Disabled entries; common values are later written to this meter and
            // copied from it.
            this.firstValidWM = waterMeters != null ? waterMeters.Where(x => x != null && !x.Disabled).FirstOrDefault() : null;

            commonLabels = new Label[commonItemsCount];
            commonComboBoxes = new ComboBox[commonItemsCount];
            labels = new Label[wmsCount];
            comboBoxes = new ComboBox[colItems.Count, wmsCount];
            checkBoxes = new CheckBox[wmsCount];

            multiPurposeButton.Visible = false;
            multiPurposeButtonFn = MultiPurposeBtnFunction.None;
            // 350 is the base width reserved for the buttons; showing multiPurposeButton adds 147.
            int buttonsCandidateWidth = 350;
            for(var k = 0; k < colItems.Count; k++)
            {
                // The loop stops at the first editable serial column or the first print-label
                // column. A read-only serial column does not stop it, so a later print-label
                // column can still pick the button's role.
                if (colItems[k].Content == Ct.SerialNr || colItems[k].Content == Ct.SerialNrAux)
                {
                    if(colItems[k].Action != Ac.LoadReadOnly)
                    {
                        multiPurposeButton.Visible = true;
                        multiPurposeButton.Text = "Auto s/n";
                        multiPurposeButtonFn = MultiPurposeBtnFunction.AutoSN;
                        buttonsCandidateWidth += 147;
                        break;
                    }
                } else if (colItems[k].Content == Ct.PrintLabel)
                {
                    multiPurposeButton.Visible = true;
                    // The caption is built from the localized Print, yes and no strings.
                    multiPurposeButton.Text = $"{MELSAVIA.Resources.Strings.Print} ({MELSAVIA.Resources.Strings.yes}/{MELSAVIA.Resources.Strings.no})";
                    multiPurposeButtonFn = MultiPurposeBtnFunction.PrintLabelsOnOff;
                    // Starts false, so the first click writes no into the print-label cells.
                    multiPurposeButtonFlag = false;
                    buttonsCandidateWidth += 147;
                    break;
                }
            }

            // Picks font size and spacing metrics; any value other than S or L uses the M metrics.
            switch(sz)
            {
                case FontSz.S:
                    this.font = new Font("Verdana", 12, FontStyle.Regular);
                    this.meterHeight = 26;
                    this.margin = 20;
                    this.spacing = 8;
                    this.buttonsWidth = buttonsCandidateWidth;
                    this.hdrHeight = 120;
                    this.labelWid = 31;
                    this.checkBoxWid = 23;
                    break;
                case FontSz.M:
                default:
                    this.font = new Font("Verdana", 14, FontStyle.Regular);
                    this.meterHeight = 31;
                    this.margin = 25;
                    this.spacing = 10;
                    this.buttonsWidth = buttonsCandidateWidth;
                    this.hdrHeight = 140;
                    this.labelWid = 34;
                    this.checkBoxWid = 23;
                    break;
                case FontSz.L:
                    this.font = new Font("Verdana", 18, FontStyle.Regular);
		            this.meterHeight = 37;
		            this.margin = 30;
		            this.spacing = 12;
                    this.buttonsWidth = buttonsCandidateWidth;
                    this.hdrHeight = 160;
		            this.labelWid = 40;
		            this.checkBoxWid = 23;
	                break;
                }

			// Width of one meter's row: number label, checkbox and a spacing gap for each column.
			// For example, FontSz.M with columns 100 and 80 wide gives 34+23+10+110+90 = 267.
			this.meterWidth = this.labelWid + this.checkBoxWid + this.spacing;
			foreach(var column in colItems)
			{
                this.meterWidth += column.Width + this.spacing;
			}

			var tabIndex = 1;
			var commonGroupWid = 0;
			var commonGroupHgt = 0;
			if(this.commonItemsCount > 0)
			{
				var commonGroup = new GroupBox();
				var labelMaxWid = 0;
				for(var k = 0; k < this.commonItemsCount; k++)
				{
					// Measures the caption on a throwaway 1x1 bitmap's Graphics to size the label
					// to its text.
					var currWid = Convert.ToInt32(Graphics.FromImage(new Bitmap(1, 1)).MeasureString(commonItems[k].Caption, font).Width);
					// Rows stack at (k+2)*spacing + k*meterHeight; with FontSz.M, row 0 sits at 20
					// and row 1 at 30+31 = 61.
					var commonLabel = new Label
							{
								Text = this.commonItems[k].Caption,
                                Font = font,
								Location = new Point(this.margin, (k + 2) * this.spacing + k * this.meterHeight),
								Size = new Size(currWid + this.spacing, this.meterHeight),
								TextAlign = ContentAlignment.MiddleLeft,
								TabIndex = tabIndex++,
								Parent = commonGroup
							};
					commonGroup.Controls.Add(commonLabel);
					labelMaxWid = Math.Max(labelMaxWid, currWid);
				}

				var commonComboMaxWid = 0;
				for(var k = 0; k < this.commonItemsCount; k++)
				{
                    // Every common combo starts right after the widest label, so the combos line
                    // up. The name "-1~{k+1}" marks a common box, and its second part is the index
                    // of the next common box, which is where Enter starts its search.
                    var commonComboBox = new ComboBox
								{
		                            Name = $"-1~{k+1}",
		                            Location = new Point(this.margin + this.spacing + labelMaxWid, (k + 2) * this.spacing + k * this.meterHeight),
		                            Size = new Size(this.commonItems[k].Width, this.meterHeight),
		                            Enabled = this.commonItems[k].Action != Ac.LoadReadOnly,
		                            Font = font,
		                            TabIndex = tabIndex++,
		                            Parent = commonGroup
		                        };
                    commonComboBox.SelectedIndexChanged += comboBox_SelectedIndexChanged;
                    commonComboBox.TextChanged += comboBox_TextChanged;
                    commonComboBox.KeyPress += comboBox_KeyPress;
                    // Only the first three common items have history slots; later ones start with
                    // no items.
                    switch (k)
		            {
                        case 0:
                            AddHistoryToCombo(commonComboBox, isEnd ? ls.LastEnComm1 : ls.LastBgComm1); break;
                        case 1:
                            AddHistoryToCombo(commonComboBox, isEnd ? ls.LastEnComm2 : ls.LastBgComm2); break;
                        case 2:
                            AddHistoryToCombo(commonComboBox, isEnd ? ls.LastEnComm3 : ls.LastBgComm3); break;
                    }
                    commonComboBoxes[k] = commonComboBox;
					commonGroup.Controls.Add(commonComboBox);
					commonComboMaxWid = Math.Max(commonComboMaxWid, this.commonItems[k].Width);
				}

				commonGroup.Location = new Point(this.margin, this.margin - this.spacing);
                // For example, labelMaxWid 120 and widest combo 200 with FontSz.M give
                // 120+200+50+10 = 380; three items give a height of 3*31 + 5*10 = 143.
                commonGroupWid = labelMaxWid + commonComboMaxWid + 2*this.margin + this.spacing;
                commonGroupHgt = this.commonItemsCount*this.meterHeight + (this.commonItemsCount+2)*this.spacing;
				commonGroup.Size = new Size(commonGroupWid, commonGroupHgt);
				commonGroup.Font = this.font;
				commonGroup.TabIndex = tabIndex++;
				commonGroup.Parent = this;
				this.Controls.Add(commonGroup);
			}

			var xOkCancelButtons = 0;
			var yOkCancelButtons = 0;
			// The header grows to fit the common group; with a group height of 143 and FontSz.M it
			// becomes max(140, 143+50+10) = 203.
			int hdrHeight = Math.Max(this.hdrHeight, commonGroupHgt + 2*this.margin + this.spacing);
			var formWidth = -1;
			var formHeight = -1;
			// Each pass builds one vertical line holding up to lineSize meters, with column
			// captions above it.
			for(var i = 0; i < this.linesCount; i++)
			{
				var x = this.margin + i * (this.meterWidth + this.margin/2);

				var hx = x + this.labelWid + this.spacing;
				var hy = hdrHeight - this.meterHeight;
				// Caption labels are placed only through Parent = this, which adds them to the
				// form's controls; they sit one row above the first meter row.
				for(var k = 0; k < this.colItems.Count; k++)
				{
					var width = Convert.ToInt32(Graphics.FromImage(new Bitmap(1, 1)).MeasureString(this.colItems[k].Caption, this.font).Width);
					var label = new Label
							{
		                                Text = this.colItems[k].Caption,
										Location = new Point(hx, hy),
										Size = new Size(width + this.spacing, this.meterHeight),
										Font = this.font,
                                        TabIndex = tabIndex++,
										Parent = this
		                    };
					hx += this.colItems[k].Width + this.spacing;
				}

				for(var k = 0; k < this.lineSize; k++)
				{
					var ix = k + this.lineSize * i;
                    if (ix < this.wmsCount)
					{
						var x0 = this.margin + i * (this.meterWidth + this.margin/2);
						var y0 = hdrHeight + k * (this.meterHeight + this.spacing);

						var label = new Label
						{
							Text = (ix+1).ToString(),
							Location = new Point(x0, y0),
							Size = new Size(this.labelWid, this.meterHeight),
							Font = this.font,
							TextAlign = ContentAlignment.MiddleLeft,
							TabIndex = tabIndex++,
							Parent = this
						};
						x0 += this.labelWid + this.spacing/2;
						labels[ix] = label;
						this.Controls.Add(label);

						for(var j = 0; j < colItems.Count; j++)
						{
							var column = colItems[j];
							// Enabled only when the column is not read-only and the meter exists
							// and is not Disabled.
							var textBox = new ComboBox
							{
		                                Name = $"{j}~{ix}",
		                                Location = new Point(x0, y0),
		                                Size = new Size(column.Width, this.meterHeight),
		                                Enabled = column.Action != Ac.LoadReadOnly && waterMeters[ix] != null && !waterMeters[ix].Disabled,
		                                Font = font,
				                        TabIndex = tabIndex++,
		                                Parent = this
		                            };
				            textBox.SelectedIndexChanged += comboBox_SelectedIndexChanged;
				            textBox.TextChanged += comboBox_TextChanged;
				            textBox.KeyPress += comboBox_KeyPress;
				            // EXP-23 (RIG-25)
                            if (column.Content == Ct.PrintLabel)
                            {
                                // Print-label cells get yes/no choices; every other cell gets
                                // exactly one item, the history value stored for this meter index,
                                // or empty when the history array is shorter.
                                textBox.Items.Add(MELSAVIA.Resources.Strings.yes);
                                textBox.Items.Add(MELSAVIA.Resources.Strings.no);
                            } else
                            {
                                string[] history = GetHistoryFromLS(isEnd, j);
                                textBox.Items.Add(history.Length > ix ? history[ix] : string.Empty);
                            }

							x0 += column.Width + this.spacing;
							comboBoxes[j, ix] = textBox;
							this.Controls.Add(textBox);
						}

						// The +6 offset lowers the 23-pixel checkbox toward the middle of the
						// taller combo row.
						var checkBox = new CheckBox
						{
							Location = new Point(x0, y0+6),
							Size = new Size(this.checkBoxWid, 23),
							TabIndex = tabIndex++,
							Parent = this
                        };
						checkBoxes[ix] = checkBox;
						this.Controls.Add(checkBox);

						// Records the checkbox column of the first meter placed, so the header
						// checkbox is drawn directly above the per-meter checkboxes.
						if(xOkCancelButtons == 0)
						{
							xOkCancelButtons = x0;
							yOkCancelButtons = hdrHeight - this.meterHeight;
						}
					}
				}

				// Runs on every line pass, so the final tab order of the buttons comes after the
				// last line's controls.
				this.okButton.TabIndex = tabIndex++;
				this.clearButton.TabIndex = tabIndex++;

				var commonCheckBox = new CheckBox
				{
					Location = new Point(xOkCancelButtons, yOkCancelButtons+6),
					Size = new Size(this.checkBoxWid, 23),
					TabIndex = tabIndex++,
					Parent = this
                };
                // Ticking or clearing this header box applies the same state to every meter's
                // checkbox.
                commonCheckBox.CheckedChanged += this.commonCheckBox_CheckedChanged;
				this.Controls.Add(commonCheckBox);
			}

			var wFormPos = this.RectangleToScreen(this.ClientRectangle);
			// The distance from the window top to the client top is the title bar and border
			// height, added so the outer Size leaves the full client area for the content.
			var titleHgt = wFormPos.Top - this.Top;
			// Width is the larger of the meter lines plus margins and the common group plus the
			// buttons area; height is the title, the header and lineSize rows.
			this.Size = new Size(Math.Max(this.meterWidth*this.linesCount + this.margin*(this.linesCount+1), this.margin + commonGroupWid + this.buttonsWidth), titleHgt + hdrHeight + this.lineSize*(this.meterHeight + this.spacing) + this.margin);
			Localize();

			// Fills values before focus is chosen. Focus goes to the first enabled common box,
			// otherwise to the first enabled grid box in isLrOrder order, otherwise to OK.
			this.InitializeBoxes();
			var commonEn = false;
			for(var k = 0; k < this.commonItemsCount; k++)
			{
                if(this.commonComboBoxes[k].Enabled)
                {
                    this.ActiveControl = this.commonComboBoxes[k];
                    commonEn = true;
                    break;
                }
            }
            if(!commonEn)
            {
                int i, j;
                // The -1 start lets FindNextEnabledCombo's first increment land on index 0. i is
                // passed as its column argument, so left-to-right order starts by advancing the
                // column and the other order starts by advancing the meter.
                if(isLrOrder)
                {
                    i = -1;
                    j = 0;
                } else
                {
                    i = 0;
                    j = -1;
                }
                // search for first enabled comboBox reading according to isLrOrder
                if(!this.FindNextEnabledCombo(this.comboBoxes, ref i, ref j, isLrOrder))
                {
                    this.ActiveControl = this.okButton;
                    return;
                }
                this.ActiveControl = this.comboBoxes[i, j];
            }
		}

        /// <summary>
        /// Appends history entries in array order; a null array leaves the combo without items.
        /// </summary>
        private void AddHistoryToCombo(ComboBox comboBox, string[] history)
        {
            if (history != null)
            {
                for (int i = 0; i < history.Length; i++)
                {
                    comboBox.Items.Add(history[i]);
                }
            }
        }

        /// <summary>
        /// Maps grid columns 0 to 4 onto five stored arrays, one set for begin and one for end. A
        /// null array is replaced in ls by an empty one; columns from 5 on get a new empty array
        /// that is not stored.
        /// </summary>
        private string[] GetHistoryFromLS(bool isEnd, int k)
        {
            if (isEnd)
            {
                switch (k)
                {
                    case 0:
                        if (ls.LastEnColA == null)
                        {
                            ls.LastEnColA = new string[0];
                        }
                        return ls.LastEnColA;
                    case 1:
                        if (ls.LastEnColB == null)
                        {
                            ls.LastEnColB = new string[0];
                        }
                        return ls.LastEnColB;
                    case 2:
                        if (ls.LastEnColC == null)
                        {
                            ls.LastEnColC = new string[0];
                        }
                        return ls.LastEnColC;
                    case 3:
                        if (ls.LastEnColD == null)
                        {
                            ls.LastEnColD = new string[0];
                        }
                        return ls.LastEnColD;
                    case 4:
                        if (ls.LastEnColE == null)
                        {
                            ls.LastEnColE = new string[0];
                        }
                        return ls.LastEnColE;
                    default:
                        return new string[0];
                }
            }

            switch (k)
            {
                case 0:
                    if (ls.LastBgColA == null)
                    {
                        ls.LastBgColA = new string[0];
                    }
                    return ls.LastBgColA;
                case 1:
                    if (ls.LastBgColB == null)
                    {
                        ls.LastBgColB = new string[0];
                    }
                    return ls.LastBgColB;
                case 2:
                    if (ls.LastBgColC == null)
                    {
                        ls.LastBgColC = new string[0];
                    }
                    return ls.LastBgColC;
                case 3:
                    if (ls.LastBgColD == null)
                    {
                        ls.LastBgColD = new string[0];
                    }
                    return ls.LastBgColD;
                case 4:
                    if (ls.LastBgColE == null)
                    {
                        ls.LastBgColE = new string[0];
                    }
                    return ls.LastBgColE;
                default:
                    return new string[0];
            }
        }

        /// <summary>
        /// Sets the OK and Clear captions from resource strings; the multi-purpose caption is set
        /// in the constructor.
        /// </summary>
        private void Localize()
        {
            this.okButton.Text = MELSAVIA.Resources.Strings.OkBtnText;
            this.clearButton.Text = MELSAVIA.Resources.Strings.ClearBtnText;
		}

		/// <summary>
		/// Sets every box from its item's Action and resets the checkboxes; the Clear button also
		/// calls it, so Clear restores this starting state.
		/// </summary>
		private void InitializeBoxes()
		{
            // Turned off while filling, otherwise each Text assignment would fire
            // comboBox_TextChanged and tick the meter's checkbox.
            this.isHandlersEnabled = false;
			for(var k = 0; k < this.commonItemsCount; k++)
			{
				switch(commonItems[k].Action)
				{
                    case Ac.HistoryLast:
                        // Takes the first history item, which for common boxes is the first entry
                        // of the stored history array.
                        this.commonComboBoxes[k].Text = (this.commonComboBoxes[k].Items.Count > 0) ? this.commonComboBoxes[k].Items[0].ToString() : string.Empty;
                        break;
					case Ac.Load:
                    case Ac.LoadReadOnly:
                        // Read-only and loaded common fields come from firstValidWM through
                        // DEUtils.GetContent.
                        this.commonComboBoxes[k].Text = DEUtils.GetContent(commonItems[k].Content, this.firstValidWM);
						break;
					case Ac.Set:
                        this.commonComboBoxes[k].Text = MELSAVIA.Resources.Strings.yes;
						break;
					default:
                        this.commonComboBoxes[k].Text = string.Empty;
						break;
				}
			}
			for(int k = 0; k < this.colItems.Count; k ++)
			{
				switch(colItems[k].Action)
				{
                    case Ac.HistoryLast:
                        for(int i = 0; i < this.wmsCount; i++)
                            this.comboBoxes[k, i].Text = (this.comboBoxes[k, i].Items.Count > 0) ? this.comboBoxes[k, i].Items[0].ToString() : string.Empty;
                        break;
					case Ac.Load:
                    case Ac.LoadReadOnly:
                        for(int i = 0; i < this.wmsCount; i++)
                            this.comboBoxes[k, i].Text = DEUtils.GetContent(colItems[k].Content, this.WaterMeters[i]);
						break;
					case Ac.Set:
                        for(int i = 0; i < this.wmsCount; i++)
                            this.comboBoxes[k, i].Text = (this.WaterMeters[i] != null && !this.WaterMeters[i].Disabled) ? MELSAVIA.Resources.Strings.yes : MELSAVIA.Resources.Strings.no;
						break;
					default:
                        for(int i = 0; i < this.wmsCount; i++)
                            this.comboBoxes[k, i].Text = string.Empty;
						break;
                    }
            }
            // The end form pre-ticks every present, enabled meter; the begin form starts with all
            // boxes unticked.
            for(int i = 0; i < this.wmsCount; i++)
            {
                // EXP-23 (RIG-25)
                this.checkBoxes[i].Checked = this.isEnd ? (this.WaterMeters[i] != null && !this.WaterMeters[i].Disabled) : false;
            }
            this.isHandlersEnabled = true;
        }

		/// <summary>
		/// Called from OK before Completed is set. It writes common and column values into the
		/// meters, saves history into ls, and then sets Disabled on every meter from its checkbox.
		/// </summary>
		private void UpdateWMsFromBoxes()
		{
            for(int k = 0; k < commonItemsCount; k++)
            {
                // Common values are written only to firstValidWM; the loop below copies some of
                // them to the other enabled meters.
                DEUtils.PutContent(commonItems[k].Content, firstValidWM, commonComboBoxes[k].Text);
                // Read-only common items are written back but not added to history;
                // UpdateWMsFromBoxes keeps at most 10 entries for each of the first three slots.
                if(commonItems[k].Action != Ac.LoadReadOnly)
                {
                    if(isEnd)
                    {
                        switch(k)
                        {
                            case 0:
                                ls.UpdateHistory(commonComboBoxes[k].Text, ref ls.LastEnComm1, 10);
                                break;
                            case 1: 
                                ls.UpdateHistory(commonComboBoxes[k].Text, ref ls.LastEnComm2, 10);
                                break;
                            case 2: 
                                ls.UpdateHistory(commonComboBoxes[k].Text, ref ls.LastEnComm3, 10);
                                break;
                        }
                    } else
                    {
                        switch(k)
                        {
                            case 0:
                                ls.UpdateHistory(commonComboBoxes[k].Text, ref ls.LastBgComm1, 10);
                                break;
                            case 1: 
                                ls.UpdateHistory(commonComboBoxes[k].Text, ref ls.LastBgComm2, 10);
                                break;
                            case 2: 
                                ls.UpdateHistory(commonComboBoxes[k].Text, ref ls.LastBgComm3, 10);
                                break;
                        }
                    }
                }
                    
                foreach(var item in WaterMeters)
                {
                    if(item != null && !item.Disabled)
                    {
			            // For these content kinds, every enabled meter takes the value just stored
			            // on firstValidWM or its Batch; YearOfCalibration is copied through
			            // YearOfProduction.
			            switch(commonItems[k].Content)
						{
                            case Ct.BatchAndWmOrder: 
                                item.PurchaseOrder = firstValidWM.Batch.PurchaseOrder;
                                break;
                            case Ct.BatchAndWmRemark: 
                                item.Remark = firstValidWM.Batch.Remark;
                                break;
                            case Ct.YearOfCalibration: 
                                item.YearOfProduction = firstValidWM.YearOfProduction;
                                break;
                            case Ct.ArchivePath: 
                                item.ArchivePath = firstValidWM.ArchivePath;
                                break;
                        }
                    }
                }
            }

            for (int c = 0; c < this.colItems.Count; c++)
            {
                // One entry per meter index; for editable columns this array replaces the stored
                // history and is read back by GetHistoryFromLS at the same index.
                string[] con = new string[this.wmsCount];
                for (int i = 0; i < this.wmsCount; i++)
                {
                    // Every meter receives the column text, ticked or not, before Disabled is
                    // updated below.
                    DEUtils.PutContent(this.colItems[c].Content, this.WaterMeters[i], this.comboBoxes[c, i].Text);
                    con[i] = this.comboBoxes[c, i].Text;
                }
                
                if(this.colItems[c].Action != Ac.LoadReadOnly)
                {
                    if(isEnd)
                    {
                        switch(c)
                        {
                            case 0:
                                ls.LastEnColA = con;
                                break;
                            case 1: 
                                ls.LastEnColB = con;
                                break;
                            case 2: 
                                ls.LastEnColC = con;
                                break;
                            case 3: 
                                ls.LastEnColD = con;
                                break;
                            case 4: 
                                ls.LastEnColE = con;
                                break;
                        }
                    } else
                    {
                        switch(c)
                        {
                            case 0:
                                ls.LastBgColA = con;
                                break;
                            case 1: 
                                ls.LastBgColB = con;
                                break;
                            case 2: 
                                ls.LastBgColC = con;
                                break;
                            case 3: 
                                ls.LastBgColD = con;
                                break;
                            case 4: 
                                ls.LastBgColE = con;
                                break;
                        }
                    }
                }
            }
            
            // Runs last, so an unticked meter becomes Disabled and a ticked one is re-enabled
            // after all its values are written.
            for (int k = 0; k < this.wmsCount; k++)
            {
                if(WaterMeters[k] != null)
                {
                     // EXP-23 (RIG-25) checkbox checked -> endColumn enabled
                    this.WaterMeters[k].Disabled = !this.checkBoxes[k].Checked;
                }
            }
		}

		#region Event handlers

        private void commonCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Used only by the header checkbox, so sender is that CheckBox.
            var chk = sender as CheckBox;
            var chkd = chk.Checked;
            for (int k = 0; k < this.wmsCount; k++)
            {
                this.checkBoxes[k].Checked = chkd;
            }
        }

        /// <summary>
        /// Values are written back before completed is set, so a caller that sees Completed true
        /// finds the meters already updated.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            this.UpdateWMsFromBoxes();
            completed = true;
			Close();
		}

		private void clearButton_Click(object sender, EventArgs e)
		{
            this.InitializeBoxes();
		}

        /// <summary>
        /// Its role is chosen once in the constructor: serial-number fill, print-label toggle, or
        /// nothing when the button stays hidden.
        /// </summary>
        private void multiPurposeButton_Click(object sender, EventArgs e)
        {
            if(multiPurposeButtonFn == MultiPurposeBtnFunction.None)
                return;

            if(multiPurposeButtonFn == MultiPurposeBtnFunction.AutoSN)
            {
                int start = 0;
                // The first ticked meter is the seed; with no ticked meter nothing happens.
                while (start < this.wmsCount && !this.checkBoxes[start].Checked)
                    start++;
                if(start == this.wmsCount)
                    return;

                char[] chs = new char[]{'0','1','2','3','4','5','6','7','8','9'};
                for(int j = 0; j < this.colItems.Count; j++)
                {
                    if(this.colItems[j].Content == Ct.SerialNr || this.colItems[j].Content == Ct.SerialNrAux)
                    {
                        if(this.colItems[j].Action != Ac.LoadReadOnly)
                        {
                            var num = this.comboBoxes[j, start].Text;
                            var indCh = -1;
                            // Finds the first digit in the seed text; a text without digits is
                            // left alone.
                            if((indCh = num.IndexOfAny(chs)) >= 0)
                            {
                                var indLast = indCh + 1;
                                var lch = new List<char>(chs);
                                // Extends to the end of that run of digits; only the first digit
                                // run is changed.
                                while(indLast < num.Length && lch.Contains(num[indLast]))
                                    indLast++;
                                int sizeOfNum = indLast - indCh;
                                int snum;
                                // A digit run too large for int fails to parse and that column is
                                // skipped.
                                if(int.TryParse(num.Substring(indCh, sizeOfNum), out snum))
                                {
                                    if(snum >= 0)
                                    {
                                        // Only ticked meters after the seed are filled, each
                                        // taking the next number.
                                        for(var k = start + 1; k < wmsCount; k++)
                                        {
                                            if(checkBoxes[k].Checked)
                                            {
                                                snum++;
                                                var ssnum = snum.ToString();
                                                var lenSsnum = ssnum.Length;
                                                // Leading characters of the original run are kept as
                                                // padding: "AB0099X" gives "AB0100X" and then
                                                // "AB0101X". When the number grows longer than the
                                                // run, it replaces the whole run, so "A9" gives
                                                // "A10".
                                                if(lenSsnum <= sizeOfNum)
                                                {
                                                    this.comboBoxes[j, k].Text = num.Substring(0, indCh + sizeOfNum - lenSsnum) + ssnum + num.Substring(indCh + sizeOfNum);
                                                } else
                                                {
                                                    this.comboBoxes[j, k].Text = num.Substring(0, indCh) + ssnum + num.Substring(indCh + sizeOfNum);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if(multiPurposeButtonFn == MultiPurposeBtnFunction.PrintLabelsOnOff)
            {
                for(int k = 0; k < this.colItems.Count; k++)
                {
                    if(this.colItems[k].Content == Ct.PrintLabel)
                    {
                        for(int j = 0; j < this.wmsCount; j++)
                        {
                            // Goes by the meter's Disabled state, not by its checkbox.
                            if(this.WaterMeters[j] != null && !this.WaterMeters[j].Disabled)
                            {
                                this.comboBoxes[k, j].Text = multiPurposeButtonFlag ? MELSAVIA.Resources.Strings.yes : MELSAVIA.Resources.Strings.no;
                            }
                        }
                    }
                }
                // Flipped after writing, so clicks alternate no, yes, no.
                multiPurposeButtonFlag = !multiPurposeButtonFlag;
            }

        }

        /// <summary>
        /// Choosing a grid box's own history item fills the whole column with each meter's history
        /// value and ticks every meter whose value is not empty. Common boxes and print-label
        /// columns are left alone.
        /// </summary>
        private void comboBox_SelectedIndexChanged(object sndr, EventArgs e)
        {
            if(!this.isHandlersEnabled)
                return;

            // The name holds column and meter as "j~i", or -1 and the next index for a common box.
            var ss = (sndr as ComboBox).Name.Split(new char[]{'~'});
            int j = int.Parse(ss[0]);
            int i = int.Parse(ss[1]);
            // Off during the column fill, so comboBox_TextChanged does not tick meters whose
            // history is empty.
            this.isHandlersEnabled = false;
            if(j >= 0 && colItems[j].Content != Ct.PrintLabel && this.comboBoxes[j, i].Text == this.comboBoxes[j, i].Items[0].ToString())
            {
                for(int k = 0; k < this.wmsCount; k++)
                {
                    this.comboBoxes[j, k].Text = this.comboBoxes[j, k].Items[0].ToString();
                    if(!string.IsNullOrEmpty(this.comboBoxes[j, k].Text))
                    {
                        this.checkBoxes[k].Checked = true;
                    }
                }
            }
            this.isHandlersEnabled = true;
		}

		// Handle the ENTER key being pressed by putting the focus on the next TextBox,
		// and if it's the last one, then putting the focus on the OK button
		private void comboBox_KeyPress(object sndr, KeyPressEventArgs e)
        {
            // Key handling is skipped while InitializeBoxes or a column fill is running.
            if(!this.isHandlersEnabled)
                return;

            var ss = (sndr as ComboBox).Name.Split(new char[]{'~'});
            int j = int.Parse(ss[0]);
            int i = int.Parse(ss[1]);
            // Any character in formCloseKeys acts as OK, in common and grid boxes alike, and this
            // check comes before Enter handling.
            for(int k = 0; k < this.formCloseKeys.Length; k++)
            {
                if(e.KeyChar == this.formCloseKeys[k])
                {
                    this.okButton_Click(sndr, e);
                    return;
                }
            }
            if(e.KeyChar == '\r')
            {
                // For a common box, i already points at the next common index, so Enter first
                // looks for a later enabled common box and only then drops into the grid.
                if(j < 0)
                {
                    // search for the first enabled TextBox
                    for(int k = i; k < this.commonItemsCount; k++)
                    {
                        if(this.commonComboBoxes[k].Enabled)
                        {
                            this.commonComboBoxes[k].Focus();
                            return;
                        }
                    }
                    // The same -1 start as in the constructor, so the grid search begins at column
                    // 0, meter 0.
                    if(this.isLrOrder)
                    {
                        j = -1;
                        i = 0;
                    } else
                    {
                        j = 0;
                        i = -1;
                    }
                } 
                // At the last enabled grid box the search wraps to the end and focus moves to OK.
                if(!this.FindNextEnabledCombo(this.comboBoxes, ref j, ref i, this.isLrOrder))
                {
                    this.okButton.Focus();
                    return;
                }
                this.comboBoxes[j, i].Focus();
            }
		}

        /// <summary>
        /// Any edit in a grid box ticks that meter's checkbox; common boxes, with j = -1, tick
        /// nothing.
        /// </summary>
        private void comboBox_TextChanged(object sndr, EventArgs e)
        {
            if(!this.isHandlersEnabled)
                return;

            var ss = (sndr as ComboBox).Name.Split(new char[]{'~'});
            int j = int.Parse(ss[0]);
            int i = int.Parse(ss[1]);
            if(j >= 0)
                this.checkBoxes[i].Checked = true;
        }


		#endregion

        /// <summary>
        /// Moves (k, i) = (column, meter) to the next enabled box. In left-to-right order it goes
        /// across the columns of one meter, otherwise down the meters of one column. It returns
        /// false with both reset to 0 once it passes the end, so it never wraps to the start.
        /// </summary>
        private bool FindNextEnabledCombo(ComboBox[, ] comboBoxes, ref int k, ref int i, bool isLrOrder)
        {
            var done = false;
            do
            {
                if(isLrOrder)
                {
                    if(++k == comboBoxes.GetLength(0))
                    {
                        k = 0;
                        if(++i == comboBoxes.GetLength(1))
                        {
                            i = 0;
                            done = true;
                            break;
                        }
                    }
                } else
                {
                    if(++i == comboBoxes.GetLength(1))
                    {
                        i = 0;
                        if(++k == comboBoxes.GetLength(0))
                        {
                            k = 0;
                            done = true;
                            break;
                        }
                    }
                }
            } while(!comboBoxes[k, i].Enabled);
            // For example, with 2 columns and 3 meters in left-to-right order, starting at (1, 0),
            // k reaches 2 and becomes 0, and i becomes 1, so box [0, 1] is checked next.
            return !done;
        }

        /// <summary>
        /// The handler is attached to a static bridge event; removing it on Disposed stops the
        /// bridge from calling into a disposed form.
        /// </summary>
        public void StartForceCloseHandler()
        {
            EventHandler<EventArgs> forceCloseHandler = new EventHandler<EventArgs>((sender, args) =>
            {
                // The bridge event may be raised off the UI thread, so the close is marshalled
                // through Invoke before it touches the form.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler<EventArgs>(OnForceClose), new object[] { sender, args });
                    return;
                }
                OnForceClose(sender, args);
            });
            UiBridge.Bridge.CloseModelessFormHandler += forceCloseHandler;
            this.Disposed += (s, e) => UiBridge.Bridge.CloseModelessFormHandler -= forceCloseHandler;
        }

        /// <summary>
        /// Closes with DialogResult.Cancel and without UpdateWMsFromBoxes, so the meters stay
        /// unchanged and Completed stays false.
        /// </summary>
        private void OnForceClose(object sender, EventArgs args)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
