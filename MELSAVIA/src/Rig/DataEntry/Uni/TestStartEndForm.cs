/*
 * Shows a data-entry form for a batch of water meters, one row of text boxes per meter in
 * configurable columns, used to record start readings or, when start strings are passed in, end
 * readings. The constructor builds the grid, and InitializeBoxes fills it and decides which boxes
 * can be edited. The TextChanged and KeyPress handlers echo the current box in the large text box
 * and flag meters whose measured volume deviates from the reference volume. With camera pictures,
 * a background thread runs recognition on each meter's image and hands results back through
 * Invoke, while the picture box shows the focused reading's image with rotate and zoom. OK copies
 * parsed values into WMStartState/WMEndState and the meter objects, then sets Completed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using Common;

using log4net;

using Results;
using Results.Entities;

using MELSAVIA.Resources;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.DataEntry.Uni
{
	public partial class TestStartEndForm : Form, IHasCompleted
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(TestStartEndForm));

		/// <summary>
		/// Side length of the square picture box; cropped meter images are stretched to fill it.
		/// </summary>
		private const int PicSize = 480;

		/// <summary>
		/// Signature used to pass one recognition result to the UI thread: ix is a register index
		/// (meter index, or meter index times 2 plus 1 for the auxiliary register when compound),
		/// and isEnd selects the end column.
		/// </summary>
		public delegate void OcrTextObtainedDelegate(int ix, bool isEnd, string text);

		private static int wmNr0b = 0;
		/// <summary>
		/// Static, so the chosen image rotation carries over to later instances of the form.
		/// </summary>
		private static Rotation imageRotation = Rotation.R0;

		/// <summary>
		/// Static zoom flags and zoom centers, shared by every instance and indexed by wmNr0b; the
		/// center is kept in unrotated picture-box coordinates.
		/// </summary>
		private static bool[] isZoomed = new bool[40];
		private static Point[] zoomCenterLoc = new Point[40];

		public readonly IList<WaterMeter> waterMeters;
		/// <summary>
		/// One entry per register: meter i uses index i, or 2*i and 2*i+1 (main and auxiliary) when
		/// compound; a null entry disables that meter's state boxes.
		/// </summary>
		private readonly IRegReader[] regReaders;
		/// <summary>
		/// Number of meters stacked in one column of the grid, capped at the meter count.
		/// </summary>
		private readonly int lineSize;
		private readonly FontSz sz;
		private readonly bool isStartBoxAlwaysEn;
		private readonly bool isLrOrder;
		private readonly IList<DEItem> colItems;
		private readonly bool isCompound;
		private readonly string formCloseKeys;
		/// <summary>
		/// Start readings as typed text, indexed like regReaders; passed in for end mode and
		/// written back on OK.
		/// </summary>
		public readonly string[] WMStartStateStr;
		private readonly bool isCameraPicture;
		private readonly string[] startImages;
		private readonly string[] endImages;
		private readonly OcrVidi ocrVidi;
		private readonly string ocrMessage;
		private readonly string streamName;
		private readonly double refVolume;
		/// <summary>
		/// Twice the error limits passed in; used only when fixedErrorLimits is set.
		/// </summary>
		private readonly double warningLimLo;
		private readonly double warningLimHi;

		/// <summary>
		/// True when start strings were passed in; the form then captures end readings, with the
		/// start values prefilled.
		/// </summary>
		private readonly bool isEnd;
		private readonly Tst mode;
		private readonly WaterMeter firstValidWM;

		private readonly int wmsCount;
		private readonly int linesCount;
		/// <summary>
		/// True when the passed upper limit exceeds the lower one; otherwise the warning marks use
		/// a fixed band of -6 to +6 percent.
		/// </summary>
		private readonly bool fixedErrorLimits;

		public	double[] WMStartState;
		public	double[] WMEndState;
		public	Unit VolumeUnit;

		/// <summary>
		/// Grid column indices holding each kind of reading, or -1 when colItems has no such
		/// column; set by InitializeBoxes.
		/// </summary>
		private int startStateColumn;
		private int startStateColumnAux;
		private int endStateColumn;
		private int endStateColumnAux;

		private readonly int meterHeight, meterWidth, margin, spacing, hdrHeight;

		private readonly int labelWid;
		private readonly int checkBoxWid;

		private readonly Label[] labels;
		/// <summary>
		/// Indexed [column, meter]; each box's Name holds the same pair as "column~meter" so the
		/// handlers can recover its position.
		/// </summary>
		private readonly TextBox[,] textBoxes;
		/// <summary>
		/// One red mark per meter, shown when its computed volume error is outside the warning
		/// band.
		/// </summary>
		private readonly Label[] exclamations;

		private PictureBox pictureBox1;
		private Label imageProcessingProgressLabel;
		private ProgressBar imageProcessingProgressBar;

		/// <summary>
		/// Path of the image currently loaded; LoadImage skips reloading when asked for the same
		/// path again.
		/// </summary>
		private string lastImageName;
		/// <summary>
		/// Register index plus one, drawn in the corner of the shown image.
		/// </summary>
		private int lastWmNr1;
		/// <summary>
		/// Square crop of the loaded image; zoomedImage is a half-size window cut from it.
		/// </summary>
		private Bitmap lastImage;
		private Bitmap zoomedImage;

		private Thread imageProcessingThread;
		private OcrTextObtainedDelegate ocrTextObtained;

		private Font largeFont = new Font("arial", 24, System.Drawing.FontStyle.Bold);
		private Font smallFont = new Font("arial", 12, System.Drawing.FontStyle.Bold);

		private readonly LocalSettings ls;

		/// <summary>
		/// False while boxes are filled by code, so TextChanged and the other box handlers ignore
		/// those changes.
		/// </summary>
		private bool isHandlersEnabled;
		/// <summary>
		/// Set only on the OK path; a forced close leaves it false.
		/// </summary>
		private bool completed;

		public bool Completed { get { return completed; } }

		/// <summary>
		/// Colors for the number drawn on the image: dark on bright backgrounds, light on dark ones
		/// (see ShowImage).
		/// </summary>
		System.Drawing.Brush lightBrush = new SolidBrush(Color.LightGreen);
		System.Drawing.Brush darkBrush = new SolidBrush(Color.Green);

		public TestStartEndForm()
		{
			InitializeComponent();

			//
			// bez close button-a, jer nema zatvaranja vodomera 
			// (i tu se radi o popisu)
			//
			this.ControlBox = false;

			imageProcessingThread = null;

			completed = false;

			// Subscribed here so that a form built with either constructor can be closed from
			// outside.
			StartForceCloseHandler();
		}

		/// <summary>
		/// Builds the whole grid at run time. Example: 10 meters with _lineSize 4 give lineSize 4
		/// and linesCount (10+3)/4 = 3 columns of meters, the last holding meters 9 and 10.
		/// </summary>
		public TestStartEndForm(IList<WaterMeter>		waterMeters,
				IRegReader[]		regReaders,
				int					_lineSize,
				string				title,
				FontSz				sz,
				bool				isStartBoxAlwaysEn,
				bool				isLrOrder,
				string				formCloseKeys,
				IList<DEItem>		colItems,
				bool				isCompound,
				Unit				initialVolumeUnit,
				bool				isCameraPicture,
				string[]			startImages,
				string[]			endImages,
				OcrVidi				ocrVidi,
				string				ocrMessage,
				string				streamName,
				string[]			wmStartStateStr = null,
				double				refVolume       = 0,
				double				errLimLo        = 0,
				double				errLimHi        = 0
			) : this()
		{
			this.waterMeters = waterMeters;
			this.regReaders = regReaders;
			lineSize = Math.Min(waterMeters.Count, _lineSize);
			Text = ! String.IsNullOrEmpty(title) ? title : String.Empty;
			this.sz = sz;
			this.isStartBoxAlwaysEn = isStartBoxAlwaysEn;
			this.isLrOrder = isLrOrder;
			this.formCloseKeys = ! String.IsNullOrEmpty(formCloseKeys) ? formCloseKeys : String.Empty;
			this.colItems = colItems;
			this.isCompound = isCompound;
			VolumeUnit = initialVolumeUnit;
			this.isCameraPicture = isCameraPicture;
			this.startImages = startImages;
			this.endImages = endImages;
			this.ocrVidi = ocrVidi;
			this.ocrMessage = ocrMessage;
			this.streamName = streamName;
			WMStartStateStr = wmStartStateStr;
			this.refVolume = refVolume;
			// Example: errLimLo -2 and errLimHi 2 give a warning band of -4 to +4 percent and set
			// fixedErrorLimits.
			warningLimLo = 2 * errLimLo;
			warningLimHi = 2 * errLimHi;

			if (waterMeters == null || regReaders == null) {
				throw new Exception("Invalid argument");
			}

			// Compound meters need two start strings each (main and auxiliary), so 5 compound
			// meters require exactly 10 entries.
			if (wmStartStateStr != null && wmStartStateStr.Length != (isCompound ? 2 : 1) * waterMeters.Count) {
				throw new Exception("Invalid argument");
			}

			ls = Program.LocalSettings;

			// The mode depends only on whether start strings were supplied; Tst.Both is never
			// chosen here.
			isEnd = wmStartStateStr != null;
			mode = isEnd ? Tst.End : Tst.Start;

			wmsCount = waterMeters.Count;

			// In start mode, an empty array of the right size is created so UpdateWMsFromBoxes can
			// store the typed start readings.
			if (WMStartStateStr == null) {
				WMStartStateStr = new string[(isCompound ? 2 : 1) * wmsCount];
			}

			fixedErrorLimits = errLimHi > errLimLo;

			// Ceiling division; Math.Max prevents a division by zero when lineSize is 0.
			linesCount = (wmsCount + Math.Max(1, lineSize) - 1) / Math.Max(1, lineSize);

			firstValidWM = waterMeters.FirstOrDefault(x => x != null && !x.Disabled);

			WMStartState = new double[(isCompound ? 2 : 1) * wmsCount];
			WMEndState = new double[(isCompound ? 2 : 1) * wmsCount];

			// Setting Text raises TextChanged, which sets VolumeUnit but stops there because the
			// handlers are still disabled.
			unitComboBox.Text = GetDescription.ToDescription(VolumeUnit);

			// Offers every unit from UnitNone up to DescriptorMax that Units.IsVolume accepts.
			for (Unit u = Unit.UnitNone; u < Unit.DescriptorMax; u++) {
				if (Units.IsVolume(u)) {
					unitComboBox.Items.Add(GetDescription.ToDescription(u));
				}
			}

			labels    = new Label   [wmsCount];
			textBoxes = new TextBox [colItems.Count, wmsCount];
			exclamations = new Label[wmsCount];

			Font regularFont;
			Font largeFont;
			// Fonts and layout metrics for each size; an unrecognized size falls through to the
			// medium settings.
			switch (sz) {
				case FontSz.S:
					regularFont     = new Font("Verdana", 12, FontStyle.Regular);
					largeFont       = new Font("Verdana", 18, FontStyle.Bold);

					meterHeight     = 26;
					margin          = 20;
					spacing         =  8;
					hdrHeight       = 160;

					labelWid        = 31;
					checkBoxWid     = 23;

					break;
				case FontSz.M:
				default:
					regularFont     = new Font("Verdana", 14, FontStyle.Regular);
					largeFont       = new Font("Verdana", 20, FontStyle.Bold);

					meterHeight     = 31;
					margin          = 25;
					spacing         = 10;
					hdrHeight       = 160;

					labelWid        = 34;
					checkBoxWid     = 23;

					break;
				case FontSz.L:
					regularFont     = new Font("Verdana", 18, FontStyle.Regular);
					largeFont       = new Font("Verdana", 24, FontStyle.Bold);

					meterHeight     = 37;
					margin          = 30;
					spacing         = 12;
					hdrHeight       = 160;

					labelWid        = 40;
					checkBoxWid     = 23;

					break;
			}

			// Width of one meter column: number label, check area, and each item's width plus
			// spacing. Example in size M with item widths 100 and 120: 34+23+10+110+130 = 307.
			meterWidth = labelWid + checkBoxWid + spacing;

			foreach (DEItem item in colItems) {
				meterWidth += item.Width + spacing;
			}

			// Running tab index shared by all created controls.
			int i = 1;
			int xOffset = 0;

			// Camera mode shifts the whole grid and the large text box 490 pixels right, making
			// room for the 480-pixel picture box and its controls on the left.
			if (isCameraPicture) {
				xOffset = 490;

				largeTextBox.Left       += xOffset;
				largeExclamationLabel.Left += xOffset;

				pictureBox1 = new PictureBox() {
						Location = new Point(4, 5),
						Name = "pictureBox1",
						Size = new Size(PicSize, PicSize),
						SizeMode = PictureBoxSizeMode.StretchImage,
						TabIndex = i++,
						TabStop = false
					};

				pictureBox1.Click += pictureBox1_Click;

				Controls.Add(pictureBox1);

				Button btn = new Button() {
						Location = new Point(24, 511),
						Name = "rotateImageButton",
						Size = new Size(50, 50),
						TabIndex = i++,
						Text = "↺", // 21BA
						UseVisualStyleBackColor = true,
						Font = new Font("Arial", 27.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)))
					};

				btn.Click += rotateImageButton_Click;

				Controls.Add(btn);

				imageProcessingProgressBar = new ProgressBar() {
						Location = new Point(100, 536),
						Name = "imageProcessingProgressBar",
						Size = new Size(246, 23),
						TabIndex = i++,
						Visible = false
					};

				Controls.Add(imageProcessingProgressBar);

				imageProcessingProgressLabel = new Label() {
						AutoSize = true,
						Font = new Font("Verdana", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238))),
						Location = new Point(100, 511),
						Name = "imageProcessingProgressLabel",
						Size = new Size(249, 18),
						TabIndex = i++,
						Text = "Progress of image processing",
						Visible = false
					};

				Controls.Add(imageProcessingProgressLabel);
			}

			int yOffset = hdrHeight;

			for (int lineNr = 0; lineNr < linesCount; lineNr++) {
				// Header captions sit one row above the first meter row and start after the number
				// label.
				int x = xOffset + margin + lineNr * (meterWidth + margin / 2) + labelWid + spacing;
				int y = yOffset - meterHeight;

				Graphics g;

				int textBoxWid;

				for (int j = 0; j < colItems.Count; j++)
				{
					// A throwaway graphics context is used only to measure the caption width for
					// the header label.
					g = Graphics.FromImage(new Bitmap(1, 1));
					textBoxWid = Convert.ToInt32(g.MeasureString(colItems[j].Caption, regularFont).Width);

					Label label1 = new Label() {
							Text = colItems[j].Caption,
							Location = new Point(x, y),
							Size = new Size(textBoxWid + spacing, meterHeight),
							Font = regularFont,
							TabIndex = i++,
							Parent = this
						};

					x += colItems[j].Width + spacing;

					Controls.Add(label1);
				}

				// boxNr0B is the row inside this column of meters and boxNr1B the overall meter
				// index. With lineSize 4, column 1 row 2 is meter 6, labelled 7. Rows past the
				// last meter are skipped.
				for (int boxNr0B = 0; boxNr0B < lineSize; boxNr0B++)
				{
					int boxNr1B = boxNr0B + lineSize * lineNr;

					if (boxNr1B < wmsCount)
					{
						x = xOffset + margin + lineNr * (meterWidth + margin / 2);
						y = yOffset + boxNr0B * (meterHeight + spacing);

						Label lblIxMeter = new Label() {
								Text = (boxNr1B + 1).ToString(),
								Location = new Point(x, y),
								Size = new Size(labelWid, meterHeight),
								Font = regularFont,
								TextAlign = ContentAlignment.MiddleLeft,
								TabIndex = i++,
								Parent = this
							};

						x += labelWid + spacing / 2;

						labels[boxNr1B] = lblIxMeter;

						Controls.Add(lblIxMeter);

						for (int j = 0; j < colItems.Count; j++) {
							DEItem d = colItems[j];

							// Items whose Action is LoadReadOnly get disabled boxes, and so do
							// disabled meters; InitializeBoxes later overrides Enabled for the
							// reading columns.
							TextBox aTextBox =
								new TextBox() {
									Name = string.Format("{0}~{1}", j, boxNr1B),
									Location = new Point(x, y),
									Size = new Size(d.Width, meterHeight),
									Enabled = (d.Action != Ac.LoadReadOnly) && ! waterMeters[boxNr1B].Disabled,
									Font = regularFont,
									TabIndex = i++,
									Parent = this
								};

							aTextBox.AcceptsTabChanged += new EventHandler(this.textBox_AcceptsTabChanged);
							aTextBox.TextChanged += new EventHandler(this.textBox_TextChanged);
							aTextBox.KeyPress += new KeyPressEventHandler(this.textBox_KeyPress);
							aTextBox.MouseClick += new MouseEventHandler(this.textBox_MouseClick);
							aTextBox.MouseDown += new MouseEventHandler(this.textBox_MouseDown);

							x += d.Width + spacing;

							textBoxes[j,boxNr1B] = aTextBox;

							Controls.Add(aTextBox);
						}

						// Placed right after the meter's last box and hidden until
						// UpdateExclamation shows it.
						Label exclamationMark = new Label()	{
								AutoSize = true,
								Font = largeFont,
								ForeColor = Color.Red,
								Location = new System.Drawing.Point(x, y),
								Parent = this,
								TabIndex = i++,
								Text = "!",
								Visible = false
							};

						exclamations[boxNr1B] = exclamationMark;
						Controls.Add(exclamationMark);
					}
				}
			}

			// The gap between the client area's screen top and the form's top is the title bar and
			// border height; it is added so the client area fits the grid.
			Rectangle rect = RectangleToScreen(ClientRectangle);
			int titleHeight = rect.Top - Top;

			// Width is at least 1040 plus the camera offset. Height fits lineSize rows below the
			// header, and is at least 590 when the picture is shown.
			Size = new Size(xOffset + Math.Max(meterWidth * linesCount + margin * (linesCount + 1), 1040), titleHeight + Math.Max(yOffset + lineSize * (meterHeight + spacing) + margin, isCameraPicture ? 590 : 0));
			Localize();
			// Must run after the grid exists, since it fills the boxes and records which column
			// holds each reading.
			InitializeBoxes();
		}

		private void TestStartEndForm_Load(object sender, EventArgs e)
		{
			// Any recognition warning from the caller is shown before processing starts.
			if (!String.IsNullOrEmpty(ocrMessage))
			{
				MessageBox.Show(ocrMessage, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			int imagesCount = ImagesToProcessCount();
			log.WarnFormat("Images to process count = {0}", imagesCount);

			// Recognition runs only when images exist for enabled reading boxes and a recognizer
			// was supplied. The progress bar maximum is the same count the thread delivers when
			// every recognition succeeds.
			if (imagesCount > 0 && ocrVidi != null)
			{
				log.WarnFormat("Starting image processing thread with OcrVidi={0} and OcrStream={1}", ocrVidi, streamName);

				ocrTextObtained = new OcrTextObtainedDelegate(this.OnOcrTextObtained);

				imageProcessingProgressLabel.Visible = true;
				imageProcessingProgressBar.Visible = true;

				imageProcessingProgressBar.Minimum = 0;
				imageProcessingProgressBar.Value = 0;
				imageProcessingProgressBar.Maximum = imagesCount;

				imageProcessingThread = new Thread(new ThreadStart(this.ImageProcessingThread));
				imageProcessingThread.Start();
			}
		}

		private void TestStartEndForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Gives the recognition thread up to two seconds to finish before the form goes away;
			// the thread is not aborted.
			if (imageProcessingThread != null && imageProcessingThread.IsAlive)
				imageProcessingThread.Join(2000);
		}

		private void Localize()
		{
			okButton.Text = Strings.OkBtnText;
		}

		/// <summary>
		/// Fills every column according to its content kind and decides which reading boxes may be
		/// edited. Handlers stay disabled throughout, so no warning logic runs on half-filled rows.
		/// </summary>
		private void InitializeBoxes()
		{
			isHandlersEnabled = false;

			startStateColumn = -1;
			startStateColumnAux = -1;
			endStateColumn = -1;
			endStateColumnAux = -1;

			for (int k = 0; k < colItems.Count; k++) {
				if (colItems[k].Content == Ct.StartState) {
					startStateColumn = k;

					for (int i = 0; i < wmsCount; i++) {
						int j = (isCompound ? 2 : 1) * i;
						// Start text is prefilled only in end mode, and only when the meter is
						// present, enabled, has a register reader and has a non-empty saved
						// string.
						textBoxes[k, i].Text = ! isEnd || waterMeters[i] == null || waterMeters[i].Disabled || j >= regReaders.Length || regReaders[j] == null || String.IsNullOrEmpty(WMStartStateStr[j])	? String.Empty : WMStartStateStr[j];
						// Start boxes are editable in start mode, or in end mode when
						// isStartBoxAlwaysEn is set, and only for meters that have a register
						// reader.
						textBoxes[k, i].Enabled = (isStartBoxAlwaysEn || ! isEnd) && waterMeters[i] != null && ! waterMeters[i].Disabled && j < regReaders.Length && regReaders[j] != null;
					}
				}
				else if (colItems[k].Content == Ct.StartStateAux) {
					startStateColumnAux = k;

					for (int i = 0; i < wmsCount; i++) {
						// Auxiliary register index; it only matters when compound, which the
						// enable condition also requires.
						int j = 2 * i + 1;
						textBoxes[k, i].Text = ! isEnd || ! isCompound || waterMeters[i] == null || waterMeters[i].Disabled || j >= regReaders.Length || regReaders[j] == null || String.IsNullOrEmpty(WMStartStateStr[j]) ? String.Empty : WMStartStateStr[j];
						textBoxes[k, i].Enabled = isCompound && (isStartBoxAlwaysEn || ! isEnd) && waterMeters[i] != null && ! waterMeters[i].Disabled && j < regReaders.Length && regReaders[j] != null;
					}
				}
				else if (colItems[k].Content == Ct.EndState) {
					endStateColumn = k;

					for (int i = 0; i < wmsCount; i++) {
						int j = (isCompound ? 2 : 1) * i;
						textBoxes[k, i].Text = String.Empty;
						// End boxes are never prefilled and can be edited only in end mode.
						textBoxes[k, i].Enabled = isEnd && waterMeters[i] != null && ! waterMeters[i].Disabled && j < regReaders.Length && regReaders[j] != null;
					}
				}
				else if (colItems[k].Content == Ct.EndStateAux) {
					endStateColumnAux = k;

					for (int i = 0; i < wmsCount; i++)
					{
						int j = 2 * i + 1;
						textBoxes[k, i].Text = String.Empty;
						textBoxes[k, i].Enabled = isEnd && isCompound && waterMeters[i] != null && ! waterMeters[i].Disabled && j < regReaders.Length && regReaders[j] != null;
					}
				}
				else {
					// Other columns are loaded from the meter through DEUtils.GetContent for the
					// Load and LoadReadOnly actions, and cleared for any other action.
					switch (colItems[k].Action) {
						case Ac.Load:
						case Ac.LoadReadOnly: {
							for (int i = 0; i < wmsCount; i++) {
								textBoxes[k, i].Text = DEUtils.GetContent(colItems[k].Content, waterMeters[i]);
							}
							break;
						}
						default: {
							for (int i = 0; i < wmsCount; i++) {
								textBoxes[k, i].Text = string.Empty;
							}
							break;
						}
					}
				}
			}

			// When start boxes stay editable in end mode, focus moves to the first enabled box
			// outside the start column. The search starts at (0,0) and advances before testing, so
			// box (0,0) itself is never picked; if it wraps around without a hit, focus is left
			// alone.
			if (isEnd && isStartBoxAlwaysEn) {
				int i = 0,
					j = 0;

				if (! FindNextEnabledTextBox(textBoxes, ref i, ref j, isLrOrder, true)) {
					ActiveControl = textBoxes[i, j];
				}
			}

			isHandlersEnabled = true;
		}

		/// <summary>
		/// Copies edited values back. Reading columns store only enabled boxes whose text parses,
		/// converted with Units.ConvertFrom from the selected unit, so an empty or invalid box
		/// keeps the array's earlier value. Every other column is passed to DEUtils.PutContent for
		/// each meter.
		/// </summary>
		private void UpdateWMsFromBoxes()
		{
			for (int k = 0; k < colItems.Count; k++) {
				for (int i = 0; i < wmsCount; i++) {
					int j = (isCompound ? 2 : 1) * i;

					double d;

					if (colItems[k].Content == Ct.StartState) {
						if (textBoxes[k, i].Enabled && Utils.TryParseUDouble(textBoxes[k, i].Text, out d)) {
							// The raw text is kept alongside the converted value so that an
							// end-mode form built from WMStartStateStr can prefill it.
							WMStartStateStr[j]   = textBoxes[k, i].Text;
							WMStartState   [j]   =
								Units.ConvertFrom(VolumeUnit, d);
						}
					}
					else if (colItems[k].Content == Ct.StartStateAux) {
						if (isCompound)	{
							if (textBoxes[k, i].Enabled && Utils.TryParseUDouble(textBoxes[k, i].Text, out d)) {
								WMStartStateStr[j + 1]   = textBoxes[k, i].Text;
								WMStartState   [j + 1]   =
									Units.ConvertFrom(VolumeUnit, d);
							}
						}
					}
					else if (colItems[k].Content == Ct.EndState) {
						if (textBoxes[k, i].Enabled && Utils.TryParseUDouble(textBoxes[k, i].Text, out d)) {
							WMEndState[j] =
								Units.ConvertFrom(VolumeUnit, d);
						}
					}
					else if (colItems[k].Content == Ct.EndStateAux)	{
						if (isCompound) {
							if (textBoxes[k, i].Enabled && Utils.TryParseUDouble(textBoxes[k, i].Text, out d)) {
								WMEndState[j + 1] =
									Units.ConvertFrom(VolumeUnit, d);
							}
						}
					}
					else {
						DEUtils.PutContent(colItems[k].Content, waterMeters[i], textBoxes[k, i].Text);
					}
				}
			}
		}

		/// <summary>
		/// Counts the recognitions the thread would perform, using the same conditions it checks,
		/// to size the progress bar. Example, compound with 3 meters: meter 1 uses image indices 2
		/// and 3, so its auxiliary image needs an array Length of at least 4.
		/// </summary>
		private int ImagesToProcessCount()
		{
			int i = 0;

			for (int wmNr0b = 0; wmNr0b < wmsCount; wmNr0b++)
			{
				int rrIx = (isCompound ? 2 : 1) * wmNr0b;

				if (mode == Tst.Start || mode == Tst.Both) {
					if (	   startStateColumn				   >= 0
							&& textBoxes[startStateColumn, wmNr0b].Enabled
							&& startImages					   != null
							&& startImages.Length				>= rrIx + 1 && !String.IsNullOrEmpty(startImages[rrIx]	)) {
						i++;
					}

					if (	   startStateColumnAux				>= 0
							&& textBoxes[startStateColumnAux, wmNr0b].Enabled
							&& startImages					   != null
							&& startImages.Length				>= rrIx + 2 && !String.IsNullOrEmpty(startImages[rrIx + 1])) {
						i++;
					}
				}

				if (mode == Tst.End || mode == Tst.Both)
				{
					if (endStateColumn					>= 0
							&& textBoxes[endStateColumn, wmNr0b].Enabled
							&& endImages					!= null
							&& endImages.Length				>= rrIx + 1 && !String.IsNullOrEmpty(endImages[rrIx]))
						i++;

					if (   endStateColumnAux				>= 0
							&& textBoxes[endStateColumnAux, wmNr0b].Enabled
							&& endImages					!= null
							&& endImages.Length				>= rrIx + 2 && !String.IsNullOrEmpty(endImages[rrIx + 1]))
						i++;
				}
			}

			return i;
		}

		private void ImageProcessingThread()
		{
			// Initial delay before the first recognition.
			Thread.Sleep(2000);

			double denominator;
			string fmt;

			// Per-image done flags let the three passes retry only images whose recognition threw.
			// Failures are swallowed and retried on the next pass, so a box can stay empty after
			// three failures.
			bool[] startDone = new bool[(isCompound ? 2 : 1) * wmsCount];
			bool[] endDone   = new bool[(isCompound ? 2 : 1) * wmsCount];

			for (int nrOfTries = 1; nrOfTries <= 3; nrOfTries++) {
				for (int wmNr0b = 0; wmNr0b < wmsCount; wmNr0b++) {
					int rrIx = (isCompound ? 2 : 1) * wmNr0b;

					// A missing reader falls back to 1 pulse per litre, which GetOcrParameters
					// maps to its default scaling.
					double PulsesPerLtr	 =	regReaders != null && regReaders.Length > rrIx	   && regReaders[rrIx]	   != null ?
											regReaders   [rrIx    ].PulsesPerLtr		 :
											1;
					double PulsesPerLtrAux =	regReaders != null && regReaders.Length > rrIx + 1 && regReaders[rrIx + 1] != null ?
											regReaders   [rrIx + 1].PulsesPerLtr     :
											1;

					if (mode == Tst.Start || mode == Tst.Both) {
						if (   startStateColumn				>= 0
								&& textBoxes[startStateColumn, wmNr0b].Enabled
								&& startImages				!= null
								&& startImages.Length		>= rrIx + 1 && !String.IsNullOrEmpty(startImages[rrIx])
								&& ! startDone[rrIx]) {
							try {
								GetOcrParameters(PulsesPerLtr, out denominator, out fmt);

								String text = ocrVidi.Recognize(streamName, startImages[rrIx], denominator, fmt);

								// Invoke blocks until OnOcrTextObtained has run on the UI thread,
								// where the controls are updated.
								Invoke(ocrTextObtained, rrIx, false, text);

								startDone[rrIx] = true;
							}
							catch (Exception) {
							}
						}

						if (   startStateColumnAux				>= 0
								&& textBoxes[startStateColumnAux, wmNr0b].Enabled
								&& startImages					   != null
								&& startImages.Length				>= rrIx + 2 && !String.IsNullOrEmpty(startImages[rrIx + 1])
								&& ! startDone[rrIx + 1])
						{
							try {
								GetOcrParameters(PulsesPerLtrAux, out denominator, out fmt);
								String text = ocrVidi.Recognize(streamName, startImages[rrIx + 1], denominator, fmt);
								Invoke(ocrTextObtained, rrIx + 1, false, text);
								startDone[rrIx + 1] = true;
							}
							catch (Exception) {
							}
						}
					}

					if (mode == Tst.End || mode == Tst.Both)
					{
						if (   endStateColumn			>= 0
								&& textBoxes[endStateColumn, wmNr0b].Enabled
								&& endImages			   != null
								&& endImages.Length		>= rrIx + 1 && !String.IsNullOrEmpty(endImages[rrIx])
								&& ! endDone[rrIx]) {
							try {
								GetOcrParameters(PulsesPerLtr, out denominator, out fmt);

								String text = ocrVidi.Recognize(streamName, endImages[rrIx], denominator, fmt);

								Invoke(ocrTextObtained, rrIx, true, text);

								endDone[rrIx] = true;
							}
							catch (Exception) {
							}
						}

						if (   endStateColumnAux            >= 0
								&& textBoxes[endStateColumnAux, wmNr0b].Enabled
								&& endImages			   != null
								&& endImages.Length		>= rrIx + 2 && !String.IsNullOrEmpty(endImages[rrIx + 1])
								&& ! endDone[rrIx + 1]) {
							try {
								GetOcrParameters(PulsesPerLtrAux, out denominator, out fmt);

								String text = ocrVidi.Recognize(streamName, endImages[rrIx + 1], denominator, fmt);

								Invoke(ocrTextObtained, rrIx + 1, true, text);

								endDone[rrIx + 1] = true;
							}
							catch (Exception) {
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Maps the reader's pulses per litre to the divisor and number format passed to
		/// recognition. 0.1 gives 100 and F2, 0.01 gives 10 and F1, 10 gives 10000 and F4, and any
		/// other value, 1 included, gives 1000 and F3. The comparisons are exact, so only these
		/// literal values match.
		/// </summary>
		private void GetOcrParameters(double pulsesPerLtr, out double denominator, out string format)
		{
			if (pulsesPerLtr == 0.1) {
				denominator = 100;
				format = "F2";
			}
			else if (pulsesPerLtr == 0.01) {
				denominator = 10;
				format = "F1";
			}
			else if (pulsesPerLtr == 10) {
				denominator = 10000;
				format = "F4";
			}
			else {
				denominator = 1000;
				format = "F3";
			}
		}

		public void OnOcrTextObtained(int rrIx, bool _isEnd, string text)
		{
			if (! isCameraPicture)
				return;

			// Example, compound: rrIx 5 is meter 2, auxiliary register. When not compound, rrIx is
			// the meter index itself.
			int wmIx = isCompound ? rrIx / 2 : rrIx;
			bool isAux = isCompound && rrIx % 2 == 1;
			int endCol = isAux ? endStateColumnAux : endStateColumn;
			int startCol = isAux ? startStateColumnAux : startStateColumn;

			if (_isEnd)
			{
				if (   endCol						>= 0
						&& textBoxes[endCol, wmIx]	   .Enabled) {
					// Setting Text raises textBox_TextChanged, which updates the large text box
					// and the meter's warning mark.
					textBoxes[endCol, wmIx].Text = text;
					LoadImage(null, Tst.End, rrIx);
				}
			}
			else
			{
				if (   startCol						>= 0
						&& textBoxes[startCol, wmIx]   .Enabled) {
					textBoxes[startCol, wmIx].Text = text;
					LoadImage(null, Tst.Start, rrIx);
				}
			}

			// Advanced once per delivered result, reaching the ImagesToProcessCount total when
			// every recognition succeeds.
			imageProcessingProgressBar.Value++;
		}

		private void okButton_Click(object sender, EventArgs eArgs)
		{
			// Values must be copied before completed is set and the form closes.
			UpdateWMsFromBoxes();

			completed = true;

			this.Close();
		}

		private void unitComboBox_TextChanged(object sender, EventArgs e)
		{
			// Lets a typed unit description take effect the same way as a selection from the list.
			unitComboBox_SelectedIndexChanged(sender, e);
		}

		private void unitComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Text that doesn't name a volume unit is ignored, and VolumeUnit stays unchanged.
			Unit u = Units.FromDescription(unitComboBox.Text);

			if (Units.IsVolume(u))
			{
				VolumeUnit = u;

				if (! isHandlersEnabled)
					return;

				// A unit change affects every computed volume, so in end mode all meter warning
				// marks are recomputed. The large view is cleared because it no longer matches.
				if (isEnd) {
					if (   startStateColumn						>= 0
							&& endStateColumn					>= 0)
					{
						for (int i = 0; i < wmsCount; i++) {
							double s1, s2;

							if (   isCompound
									&& startStateColumnAux		>= 0
									&& endStateColumnAux		>= 0)
							{
								if (   Utils.TryParseUDouble(textBoxes[startStateColumn   , i].Text, out s1)
										&& Utils.TryParseUDouble(textBoxes[startStateColumnAux, i].Text, out double s1a)
										&& Utils.TryParseUDouble(textBoxes[endStateColumn    , i].Text, out s2)
										&& Utils.TryParseUDouble(textBoxes[endStateColumnAux   , i].Text, out double s2a)) {

									// Compound readings add the main and auxiliary registers
									// before conversion.
									double vstart = Units.ConvertFrom(VolumeUnit, s1 + s1a);
									double vEnd   = Units.ConvertFrom(VolumeUnit, s2 + s2a);

									// Error as a percentage of the reference volume. Example:
									// vstart 100, vEnd 110.3 and refVolume 10 give 3, inside the
									// default ±6 band. A zero reference volume gives 1000, which
									// is flagged unless the fixed upper limit reaches that value.
									double errPc =
										  refVolume		!= 0
										  ?   100.0 * (vEnd - vstart - refVolume) / refVolume
										  : 1000.0;

									exclamations[i].Visible =	fixedErrorLimits
																?   errPc < warningLimLo
																	|| warningLimHi < errPc
																: errPc < -6
																	|| 6 < errPc;
									}
								else {
									// If any of the readings fails to parse, the mark shows
									// whenever the end box holds text.
									exclamations[i].Visible = ! String.IsNullOrEmpty(textBoxes[endStateColumn, i].Text);
								}
							}
							else {
								if (   Utils.TryParseUDouble(textBoxes[startStateColumn, i].Text, out s1)
										&& Utils.TryParseUDouble(textBoxes[endStateColumn, i].Text, out s2))
								{
									double vstart = Units.ConvertFrom(VolumeUnit, s1);
									double vEnd   = Units.ConvertFrom(VolumeUnit, s2);

									double errPc =
										  refVolume		!= 0
										  ?   100.0 * (vEnd - vstart - refVolume) / refVolume
										  : 1000.0;

									exclamations[i].Visible =	fixedErrorLimits
																?   errPc < warningLimLo
																	|| warningLimHi < errPc
																:   errPc < -6
																	|| 6 < errPc;
								}
								else {
									exclamations[i].Visible = ! String.IsNullOrEmpty(textBoxes[endStateColumn, i].Text);
								}
							}
						}

						largeTextBox.Text = String.Empty;
						largeExclamationLabel.Visible = false;
					}
				}
			}
		}

		/// <summary>
		/// Any character listed in formCloseKeys acts like OK. Enter moves focus to the next
		/// enabled box in the chosen order; when the search wraps past the last box, focus goes to
		/// OK instead.
		/// </summary>
		private void textBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (! isHandlersEnabled)
				return;

			string[] parts = (sender as TextBox).Name.Split(new char[] { '~' });
			// The Name holds "column~meter". FindNextEnabledTextBox then moves j and i to the next
			// box, so the code below refers to that box, not to the sender.
			int j = int.Parse(parts[0]), i = int.Parse(parts[1]);

			if (! String.IsNullOrEmpty(formCloseKeys)) {
				for (int k = 0; k < formCloseKeys.Length; k++) {
					if (e.KeyChar == formCloseKeys[k]) {
						okButton_Click(sender, e);
						return;
					}
				}
			}

			if (e.KeyChar != '\r')
				return;

			if (FindNextEnabledTextBox(textBoxes, ref j, ref i, isLrOrder))
			{
				okButton.Focus();
			}
			else
			{
				// Example: moving to meter index 3 whose box holds 123.4 shows "4:   123.4".
				largeTextBox.Text = string.Format("{0}:   {1}", i + 1, textBoxes[j, i].Text);
				largeExclamationLabel.Visible = false;

				if (isCameraPicture) {
					if (   j == startStateColumn
							|| j == startStateColumnAux
							|| j == endStateColumn
							|| j == endStateColumnAux) {
						int rrIx;
						// Register index of the new box: auxiliary columns add one to the meter's
						// main index.
						rrIx =
							(isCompound ? 2 : 1) * i
							+ (j == startStateColumnAux || j == endStateColumnAux ? 1 : 0);

						LoadImage(sender, j == startStateColumn || j == startStateColumnAux ? Tst.Start : Tst.End, rrIx);
					}
				}

				textBoxes[j, i].Focus();
			}
		}

		private void textBox_MouseClick(object sender, MouseEventArgs e)
		{
			// Clicking a box shows its value in the large view as if its text had just changed.
			textBox_TextChanged(sender, e);
		}

		/// <summary>
		/// Echoes the edited box into the large text box. In end mode, an edit in any reading
		/// column re-evaluates that meter's warning mark, which also drives the large mark; edits
		/// elsewhere hide the large mark.
		/// </summary>
		private void textBox_TextChanged(object sender, EventArgs e)
		{
			if (! isHandlersEnabled)
				return;

			string[] parts = (sender as TextBox).Name.Split(new char[] { '~' });
			int j = int.Parse(parts[0]), i = int.Parse(parts[1]);

			largeTextBox.Text = string.Format("{0}:   {1}", i + 1, textBoxes[j, i].Text);

			if (isEnd) {
				if (   startStateColumn == j
						|| startStateColumnAux == j
						|| endStateColumn == j
						|| endStateColumnAux == j) {
					this.UpdateExclamation(i);
					return;
				}
			}

			largeExclamationLabel.Visible = false;
		}

		/// <summary>
		/// Computes the volume error for meter index j and shows or hides both its own mark and the
		/// large mark. Compound meters use the summed main and auxiliary readings when all four
		/// parse. Otherwise the main start and end readings are tried, and if those don't parse
		/// either, both marks are hidden.
		/// </summary>
		private void UpdateExclamation(int j)
		{
			double start, end, vStart, vEnd;

			if (   isCompound
					&& startStateColumn >= 0
					&& Utils.TryParseUDouble(textBoxes[startStateColumn, j].Text, out start)
					&& startStateColumnAux >= 0
					&& Utils.TryParseUDouble(textBoxes[startStateColumnAux, j].Text, out double startAux)

					&& endStateColumn >= 0
					&& Utils.TryParseUDouble(textBoxes[endStateColumn, j].Text, out end)
					&& endStateColumnAux >= 0
					&& Utils.TryParseUDouble(textBoxes[endStateColumnAux, j].Text, out double endAux)) {

				vStart = Units.ConvertFrom(VolumeUnit, start + startAux);
				vEnd   = Units.ConvertFrom(VolumeUnit, end   + endAux);

				double errPc =
					  refVolume		!= 0
					  ?   100.0 * (vEnd - vStart - refVolume) / refVolume
					  : 1000.0;

				largeExclamationLabel.Visible =
				exclamations[j].Visible =
							fixedErrorLimits
								? errPc < warningLimLo
									|| warningLimHi < errPc
								: errPc < -6
									|| 6 < errPc;
			}
			else if (	startStateColumn >= 0
						&& Utils.TryParseUDouble(textBoxes[startStateColumn, j].Text, out start)
						&& endStateColumn >= 0
						&& Utils.TryParseUDouble(textBoxes[endStateColumn, j].Text, out end))
			{
				vStart = Units.ConvertFrom(VolumeUnit, start);
				vEnd   = Units.ConvertFrom(VolumeUnit, end);

				double errPc =
					  refVolume		!= 0
					  ?   100.0 * (vEnd - vStart - refVolume) / refVolume
					  : 1000.0;

				largeExclamationLabel.Visible =
				exclamations[j].Visible =
							fixedErrorLimits
								?   errPc < warningLimLo
								    || warningLimHi < errPc
								:   errPc < -6
								    || 6 < errPc;
			}
			else
			{
				largeExclamationLabel.Visible =
				exclamations[j].Visible = false;
			}
		}

		private void textBox_MouseDown(object sender, MouseEventArgs e)
		{
			// Forwarded so that pressing the mouse on a box loads its image right away.
			textBox_AcceptsTabChanged(sender, e);
		}

		/// <summary>
		/// Loads the image for a clicked start or end box. Only the main columns are handled here,
		/// so the register index is the meter's main one.
		/// </summary>
		private void textBox_AcceptsTabChanged(object sender, EventArgs e)
		{
			if (! isHandlersEnabled)
				return;

			if (! isCameraPicture)
				return;

			string[] parts = (sender as TextBox).Name.Split(new char[] { '~' });
			int j = int.Parse(parts[0]), i = int.Parse(parts[1]);

			if (j == startStateColumn || j == endStateColumn) {
				int rrIx;

				rrIx = isCompound
							? 2 * i
							: i;

				LoadImage(sender, j == startStateColumn ? Tst.Start : Tst.End, rrIx);
			}
		}

		/// <summary>
		/// Advances (k column, i meter) to the next enabled box, skipping the start column when
		/// asked. With isLrOrder it walks across one meter's columns first, otherwise down all
		/// meters of a column first. It returns true, with both indices reset to 0, once it wraps
		/// past the last box; the current box itself is never returned. Example: with 3 columns in
		/// left-to-right order, the candidate after (2,1) is (0,2).
		/// </summary>
		private bool FindNextEnabledTextBox(TextBox[,] textBoxes, ref int k, ref int i, bool isLrOrder, bool skipStartColumn = false)
		{
			bool endReached = false;

			do {
				if (isLrOrder) {
					if (++k == textBoxes.GetLength(0)) {
						k = 0;

						if (++i == textBoxes.GetLength(1)) {
							i = 0;

							endReached = true;
							break;
						}
					}
				}
				else {
					if (++i == textBoxes.GetLength(1)) {
						i = 0;

						if (++k == textBoxes.GetLength(0)) {
							k = 0;

							endReached = true;
							break;
						}
					}
				}
			} while (! textBoxes[k, i].Enabled || (skipStartColumn && k == startStateColumn));

			return endReached;
		}

		/// <summary>
		/// Picks the start or end image path for the register; a null entry means no image, and the
		/// empty placeholder is shown.
		/// </summary>
		private void LoadImage(object sender, Tst startOrEnd, int rrIx)
		{
			string imgName;

			if (startOrEnd == Tst.Start && startImages[rrIx] !=  null) {
				imgName = startImages[rrIx];
			}
			else if (startOrEnd == Tst.End && endImages[rrIx] !=  null) {
				imgName = endImages[rrIx];
			} else {
				imgName = string.Empty;
			}

			// For the path already shown, nothing reloads, so the zoom and the drawn number stay
			// as they are.
			if (imgName == lastImageName)
				return;

			lastImageName = imgName;
			lastWmNr1 = rrIx + 1;

			if (String.IsNullOrEmpty(imgName) || ! File.Exists(imgName))	{
				lastImage = null;
			} else {
				// The bitmap read from the file is disposed once the crop is copied, so the file
				// isn't held open.
				using (Bitmap b = Image.FromFile(imgName) as Bitmap) {
					Rectangle rect;

					// Crops the centered square. Example: a 640x480 image gives x = 80 and a
					// 480x480 square; a 480x640 image gives y = 80.
					if (b.Height < b.Width) {
						int dimension = b.Height;
						int x = (b.Width - dimension) / 2;

						rect = new Rectangle(x, 0, dimension, dimension);
					}
					else {
						int height      = b.Height;
						int width       = b.Width;
						int dimension   = width;
						int y           = (height - dimension) / 2;

						rect = new Rectangle(0, y, width, dimension);
					}

					lastImage = new Bitmap(b.Clone(rect, b.PixelFormat));

					// An existing zoom is reapplied to the new image at the stored center.
					if (isZoomed[wmNr0b])
						zoomedImage = MakeZoomedImage(lastImage, zoomCenterLoc[wmNr0b]);
				}
			}

			ShowImage();
		}

		private void pictureBox1_Click(object sender, EventArgs e)
		{
			if (lastImage == null)
				return;

			MouseEventArgs evt = (MouseEventArgs) e;

			// A left click on an unzoomed image zooms around the click, and a right click unzooms.
			// A left click while zoomed does nothing.
			if (evt.Button == MouseButtons.Left && ! isZoomed[wmNr0b])
			{
				// The shown image is rotated, so the click point is mapped back to unrotated
				// coordinates. Example, R180 on the 480 box: a click at (10,20) becomes (469,459).
				switch (imageRotation) {
					default:
					case Rotation.R0:
						zoomCenterLoc[wmNr0b] = evt.Location;
						break;
					case Rotation.R90:
						zoomCenterLoc[wmNr0b].X = pictureBox1.Size.Height - evt.Location.Y - 1;
						zoomCenterLoc[wmNr0b].Y = evt.Location.X;
						break;
					case Rotation.R180:
						zoomCenterLoc[wmNr0b].X = pictureBox1.Size.Width  - evt.Location.X - 1;
						zoomCenterLoc[wmNr0b].Y = pictureBox1.Size.Height - evt.Location.Y - 1;
						break;
					case Rotation.R270:
						zoomCenterLoc[wmNr0b].X = evt.Location.Y;
						zoomCenterLoc[wmNr0b].Y = pictureBox1.Size.Width - evt.Location.X - 1;
						break;
				}

				zoomedImage = MakeZoomedImage(lastImage, zoomCenterLoc[wmNr0b]);
				isZoomed[wmNr0b] = true;

				ShowImage();
			}
			else
			{
				if (evt.Button == MouseButtons.Right)
				{
					isZoomed[wmNr0b] = false;
					ShowImage();
				}
			}
		}

		private void rotateImageButton_Click(object sender, EventArgs e)
		{
			if (lastImage == null)
				return;

			// Cycles R0, R90, R180, R270, and wraps back to R0 once the incremented value reaches
			// 4.
			int r1 = (int) imageRotation + 1;

			imageRotation = (Rotation) r1;

			if (r1 == 4)
				imageRotation = Rotation.R0;

			ShowImage();
		}

		/// <summary>
		/// Cuts a window half the image's width and height, centered on the click and clamped
		/// inside the image. The click is in picture-box coordinates, which match the square image
		/// stretched over the box. Example: x 240 of 480 gives 0.5 - 0.25 = 0.25, so the window
		/// spans a quarter to three quarters of the width; x 30 gives a negative ratio, clamped to
		/// 0.
		/// </summary>
		private Bitmap MakeZoomedImage(Bitmap oriImage, Point centerLoc)
		{
			float picWid = pictureBox1.Size.Width;
			float picHei = pictureBox1.Size.Height;

			float ratWid = Math.Max(0, Math.Min((float) centerLoc.X / picWid - .25f, .5f));
			float ratHei = Math.Max(0, Math.Min((float) centerLoc.Y / picHei - .25f, .5f));

			Rectangle rect = new Rectangle(
					(int) (ratWid * (float) oriImage.Width),
					(int) (ratHei * (float) oriImage.Height),
					oriImage.Width / 2,
					oriImage.Height / 2
				);

			return lastImage.Clone(rect, oriImage.PixelFormat);
		}

		private void ShowImage()
		{
			if (pictureBox1 == null)
				return;

			if (lastImage == null) {
				pictureBox1.Image = new Bitmap(Properties.Resources.Empty);

				return;
			}

			// Works on a copy so that rotation and the drawn number never alter the stored images.
			Bitmap origImage = isZoomed[wmNr0b]
						? new Bitmap(zoomedImage.Clone(new Rectangle(0, 0, zoomedImage.Width, zoomedImage.Height), zoomedImage.PixelFormat))
						: new Bitmap(lastImage  .Clone(new Rectangle(0, 0, lastImage  .Width, lastImage  .Height), lastImage  .PixelFormat));

			// Each rotation turns the image counter-clockwise by the named angle, matching the ↺
			// button and the click mapping in pictureBox1_Click.
			switch (imageRotation) {
				case Rotation.R90:
					origImage.RotateFlip(RotateFlipType.Rotate270FlipNone);
					break;
				case Rotation.R180:
					origImage.RotateFlip(RotateFlipType.Rotate180FlipNone);
					break;
				case Rotation.R270:
					origImage.RotateFlip(RotateFlipType.Rotate90FlipNone);
					break;
			}

			using (Graphics g = Graphics.FromImage(origImage)) {
				Font f  = isZoomed[wmNr0b] ? this.smallFont : largeFont;
				// Zoomed images are half size and stretched twice as much, so the sample step,
				// text offset and font size are halved.
				int  n2 = isZoomed[wmNr0b]
						? 1
						: 2;
				int n3 = 0, n4 = 0;

				// Averages the green channel over an 8 by 8 grid of pixels near the top-left
				// corner, where the number is drawn, to pick a contrasting brush; an average above
				// 160 counts as bright.
				for (int boxNr2B = n2; boxNr2B <= 8 * n2; boxNr2B += n2) {
					for (int x = n2; x <= 8 * n2; x += n2) {
						n4 += origImage.GetPixel(boxNr2B, x).G;
						n3++;
					}
				}

				n4 = n4 / n3;
				Brush brush = n4 > 160 ? darkBrush : lightBrush;

				g.DrawString(lastWmNr1.ToString(), f, brush, n2, n2);
			}

			pictureBox1.Image = origImage;
		}

		/// <summary>
		/// Subscribes to the application's close request for modeless forms. The handler switches
		/// to the UI thread when raised on another thread, and it is removed when the form is
		/// disposed so that no request reaches a disposed form.
		/// </summary>
		public void StartForceCloseHandler()
		{
			EventHandler<EventArgs> forceCloseHandler = (sender, args) => {
				if (this.InvokeRequired) {
					this.Invoke((EventHandler<EventArgs>) OnForceClose, new object[] { sender, args });
				}
				else {
					this.OnForceClose(sender, args);
				}
			};
			Bridge.CloseModelessFormHandler += forceCloseHandler;
			this.Disposed += (s, e) => Bridge.CloseModelessFormHandler -= forceCloseHandler;
		}

		/// <summary>
		/// Cancel result with completed left false, so a forced close differs from OK.
		/// </summary>
		private void OnForceClose(object sender, EventArgs args)
		{
			this.DialogResult = DialogResult.Cancel;

			Close();
		}
	}
}
