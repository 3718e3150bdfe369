/*
 * Provides a Windows Forms panel for editing a PrinterCfg: page layout, fonts, column widths,
 * graph and image placement, header, footer and result-item lists. Assigning Config stores the
 * object and Redraw copies its values into the controls. The Load handler fills the culture and
 * printer lists, takes working copies of the header, footer and item-list fields, and redraws. The
 * item and header/footer buttons edit only those copies through dialogs. VerifyCfg collects range
 * and list errors; UpdateCfg then writes every changed value back into the same config object,
 * returns CfgUpdateFlags describing the change, and notifies Printer.OnCfgChange when
 * output-affecting settings differ.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using log4net;
using Common;
using Config;
using MELSAVIA.Resources;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Configs;

namespace MELSAVIA.Rig.Output.Printers.OnePerBatch
{
	using Label = System.Windows.Forms.Label;

	/// <summary>
	/// Holds one PrinterCfg reference plus ten working copies of its text and item-list fields. For
	/// every other setting, the controls themselves are the unsaved editing state until UpdateCfg
	/// runs.
	/// </summary>
	public class PrinterCfgCtrl : ConfigCtrlUtils, IComponentCfgCtrl
	{
		/// <summary>
		/// Used only by OnCmdResponse to record exceptions thrown by subscribers.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(typeof(PrinterCfgCtrl));

		/// <summary>
		/// The object being edited, held by reference. UpdateCfg writes into its fields directly,
		/// so any other holder of the same reference sees the new values at once.
		/// </summary>
		private PrinterCfg config;
		/// <summary>
		/// Header text in its stored form, with '~' between lines. It is taken from config on Load,
		/// replaced by headerButton_Click, and written back in UpdateCfg.
		/// </summary>
		private string header;
		/// <summary>
		/// Item specs, as strings, behind the "Col. 1" button of the upper block. They are
		/// converted to and from WMeterRsltItemSpec only while the dialog is open.
		/// </summary>
		private string[] commonItems1;
		/// <summary>
		/// Same as commonItems1, for the "Col. 2" button.
		/// </summary>
		private string[] commonItems2;
		/// <summary>
		/// Same as commonItems1, for the "Col. 3" button.
		/// </summary>
		private string[] commonItems3;
		/// <summary>
		/// Items picked with the "1st table" button. UpdateCfg writes them to config.SelectedItems,
		/// not to a field named after this one.
		/// </summary>
		private string[] testItems;
		/// <summary>
		/// Items picked with the "2nd table" button, written back to config.SelectedItems2.
		/// </summary>
		private string[] testItems2;
		/// <summary>
		/// Item specs behind the lower "Col. 1" button, written back to config.BelowItems1.
		/// </summary>
		private string[] belowItems1;
		private string[] belowItems2;
		private string[] belowItems3;
		/// <summary>
		/// Footer text with the same '~' line encoding as header.
		/// </summary>
		private string footer;

		/// <summary>
		/// Disposed in Dispose only when it is not null.
		/// </summary>
		private IContainer components;
		private TextBox nameTextBox;
		private Label nameLabel;
		/// <summary>
		/// Mirrors config.SupressPrinting; the field and the control share that spelling.
		/// </summary>
		private CheckBox supressPrintingCheckBox;
		private Label orientationLabel;
		private ComboBox orientationComboBox;
		private TextBox topMarginTextBox;
		private Label topMarginLabel;
		private TextBox leftMarginTextBox;
		private TextBox bottomMarginTextBox;
		/// <summary>
		/// Its items are added in the Load handler rather than in the constructor.
		/// </summary>
		private ComboBox cultureComboBox;
		private Label cultureLabel;
		private Button footerButton;
		private Button headerButton;
		private Button testItemsButton;
		private Label headerFontLabel;
		private Label titleFontLabel;
		private ComboBox titleFontFamilyComboBox;
		private ComboBox headerFontFamilyComboBox;
		private ComboBox bodyFontFamilyComboBox;
		private Label bodyFontLabel;
		private TextBox titleFontSizeTextBox;
		private TextBox headerFontSizeTextBox;
		private TextBox bodyFontSizeTextBox;
		private CheckBox titleBoldCheckBox;
		private CheckBox titleItalicCheckBox;
		private CheckBox headerItalicCheckBox;
		private CheckBox headerBoldCheckBox;
		private CheckBox bodyItalicCheckBox;
		private CheckBox bodyBoldCheckBox;
		/// <summary>
		/// label1 and label2 are the "Bold" and "Ital." captions above the two columns of style
		/// check boxes.
		/// </summary>
		private Label label1;
		private Label label2;
		private Button testItems2Button;
		private CheckBox goodOnlyCheckBox;
		private TextBox templateTextBox;
		private Label templateLabel;
		private Label docNameLabel;
		private TextBox docNameTextBox;
		private CheckBox footerItalicCheckBox;
		private CheckBox footerBoldCheckBox;
		private TextBox footerFontSizeTextBox;
		private ComboBox footerFontFamilyComboBox;
		private Label footerFontLabel;
		private TextBox imageNameTextBox;
		private TextBox imageLeftTextBox;
		private TextBox imageTopTextBox;
		private TextBox imageWidthTextBox;
		private TextBox imageHeightTextBox;
		private Label label4;
		private Label label8;
		private Label label6;
		/// <summary>
		/// colW0 to colW2 hold the upper table's column widths in percent. VerifyCfg limits each to
		/// 0..100 and their sum to 100.
		/// </summary>
		private TextBox colW0TextBox;
		private Label label5;
		private Label label7;
		private Label label9;
		private TextBox colW2TextBox;
		private TextBox colW1TextBox;
		private Button commonItems3Button;
		private Button commonItems2Button;
		private Button commonItems1Button;
		private Label label10;
		/// <summary>
		/// belowW0 to belowW2 are the lower table's column widths, checked the same way as colW0 to
		/// colW2.
		/// </summary>
		private TextBox belowW0TextBox;
		private Label label11;
		private Label label12;
		private Label label13;
		private TextBox belowW2TextBox;
		private TextBox belowW1TextBox;
		private Button belowItems3Button;
		private Button belowItems2Button;
		private Button belowItems1Button;
		/// <summary>
		/// Lists the TableForm names added in the constructor. VerifyCfg requires an exact match
		/// with one of them.
		/// </summary>
		private ComboBox table1FormComboBox;
		private Label label3;
		private TextBox graphHeightTextBox;
		private TextBox graphWidthTextBox;
		private TextBox graphTopTextBox;
		private TextBox graphLeftTextBox;
		private Label label14;
		/// <summary>
		/// A change to this text is reported with component_name, like the name and printer, not
		/// with component_update.
		/// </summary>
		private TextBox autoTestParamTextBox;
		/// <summary>
		/// Entry 0 is the localized default-printer text, followed by the installed printers. The
		/// user can also type a name, which UpdateCfg stores unchecked.
		/// </summary>
		private ComboBox printerComboBox;
		/// <summary>
		/// Opens the system print dialog and only sets printerComboBox.Text.
		/// </summary>
		private Button selectPrinterButton;
		private Label printerLabel;

		/// <summary>
		/// Constant; this panel never asks the host for an extended view.
		/// </summary>
		public bool ShowMore => false;

		/// <summary>
		/// The getter returns the stored PrinterCfg typed as IComponentCfg, or null after a
		/// non-PrinterCfg assignment.
		/// </summary>
		public IComponentCfg Config
		{
			get
			{
				return config;
			}
			set
			{
				// A config of any other type becomes null here, and Redraw then leaves the fields
				// as they are.
				config = value as PrinterCfg;
				// Only the controls are refreshed here. The header, footer and item-list copies
				// are taken in the Load handler, so reassigning Config after Load leaves those
				// copies from the earlier object.
				Redraw();
			}
		}

		/// <summary>
		/// Fills the lists that do not depend on config: orientation, the four font families and
		/// table form. Culture and printer lists are filled later, on Load.
		/// </summary>
		public PrinterCfgCtrl()
		{
			// Creates every control. The lines after it use those controls, so it has to run
			// first.
			InitializeComponent();
			// Runs after InitializeComponent so its captions replace the designer texts, for
			// example the header button's "Title".
			Localize();
			// The names come from PageOrientation.ToString, the same text Redraw shows.
			// GetOrientation maps them back in VerifyCfg and UpdateCfg.
			orientationComboBox.Items.Add(PageOrientation.portrait.ToString());
			orientationComboBox.Items.Add(PageOrientation.landscape.ToString());
			// Each family combo gets every installed family. The text can still hold a family that
			// is not installed, because Redraw sets Text directly.
			foreach (FontFamily family in FontFamily.Families)
			{
				// One pass over FontFamily.Families fills all four combos, so they always list the
				// same families in the same order.
				titleFontFamilyComboBox.Items.Add(family.Name);
				headerFontFamilyComboBox.Items.Add(family.Name);
				bodyFontFamilyComboBox.Items.Add(family.Name);
				footerFontFamilyComboBox.Items.Add(family.Name);
			}
			// The bound 4 must match the number of TableForm values. UpdateCfg walks the same
			// range to map the chosen text back to the enum.
			for (TableForm t = TableForm.one_row; (int)t < 4; t++)
				table1FormComboBox.Items.Add(t.ToString());
		}

		/// <summary>
		/// Wired to Load in InitializeComponent. The culture loop uses Culture.Count as an end
		/// marker, so every value from system up to but not including Count is listed.
		/// </summary>
		private void PrinterCfgCtrl_Load(object sender, EventArgs e)
		{
			// UpdateCfg and VerifyCfg both depend on the same list of names.
			for (Culture c = Culture.system; c < Culture.Count; c++)
				cultureComboBox.Items.Add(c.ToString());
			// The first entry stands for "use the system default printer". UpdateCfg stores it as
			// an empty PrinterName, and Redraw shows an empty or null PrinterName as this entry.
			printerComboBox.Items.Add(Strings.default_printer);
			// The installed printers are added after the default entry, so that entry always stays
			// at index 0.
			foreach (object p in PrinterSettings.InstalledPrinters)
				printerComboBox.Items.Add(p);
			// Config must already be set when the control loads, because these reads have no null
			// check (unlike Redraw). The copies are edited by the dialogs and written back only in
			// UpdateCfg, so cancelling the panel leaves config untouched.
			header = config.Header;
			// These are reference copies, not clones; a dialog that returns OK replaces the whole
			// field rather than editing the array in place.
			commonItems1 = config.CommonItems1;
			commonItems2 = config.CommonItems2;
			commonItems3 = config.CommonItems3;
			testItems = config.SelectedItems;
			testItems2 = config.SelectedItems2;
			belowItems1 = config.BelowItems1;
			belowItems2 = config.BelowItems2;
			belowItems3 = config.BelowItems3;
			footer = config.Footer;
			// Redraw runs again now that the culture and printer lists exist, because the setter
			// may have already run before Load.
			Redraw();
		}
		
		/// <summary>
		/// Sets five captions. Template and culture use literal English text, while name, header
		/// and footer come from the Strings resources.
		/// </summary>
		private void Localize()
		{
			nameLabel.Text = Strings.Name;
			templateLabel.Text = "Template";
			cultureLabel.Text = "Culture";
			headerButton.Text = Strings.Header;
			footerButton.Text = Strings.Footer;
		}

		/// <summary>
		/// Nothing to release when the panel closes; the working copies are simply dropped.
		/// </summary>
		public void Closing() { }

		/// <summary>
		/// One-way copy from config into the controls. Numeric fields are shown with ToString and
		/// read back as text by UpdateCfg. The body and footer font sizes are the exception:
		/// UpdateCfg parses those with int.Parse.
		/// </summary>
		private void Redraw()
		{
			// Nothing is shown until a PrinterCfg is assigned.
			if (config == null) return;
			nameTextBox.Text = config.Name;
			// For example, a null PrinterName shows the localized default-printer entry, and
			// "Office" shows "Office".
			printerComboBox.Text = string.IsNullOrEmpty(config.PrinterName) ? Strings.default_printer : config.PrinterName;
			autoTestParamTextBox.Text = config.AutoTestParam;
			templateTextBox.Text = config.Template;
			// Shows the enum name, which matches one of the two entries added in the constructor.
			orientationComboBox.Text = config.PageOrientation.ToString();
			topMarginTextBox.Text = (config.TopMargin).ToString();
			bottomMarginTextBox.Text = (config.BottomMargin).ToString();
			leftMarginTextBox.Text = (config.LeftMargin).ToString();
			// Setting Text on a combo accepts any string, so a stored family that is missing from
			// Families still appears.
			titleFontFamilyComboBox.Text = config.TitFntFml;
			titleFontSizeTextBox.Text = (config.TitFntSz).ToString();
			// Styles are stored as an int bitmask of FontStyle, where Bold = 1 and Italic = 2. A
			// stored 3 ticks both boxes.
			titleBoldCheckBox.Checked = (config.TitFntSty & (int)FontStyle.Bold) != 0;
			titleItalicCheckBox.Checked = (config.TitFntSty & (int)FontStyle.Italic) != 0;
			headerFontFamilyComboBox.Text = config.HdrFntFml;
			headerFontSizeTextBox.Text = (config.HdrFntSz).ToString();
			headerBoldCheckBox.Checked = (config.HdrFntSty & (int)FontStyle.Bold) != 0;
			headerItalicCheckBox.Checked = (config.HdrFntSty & (int)FontStyle.Italic) != 0;
			bodyFontFamilyComboBox.Text = config.BodyFntFml;
			bodyFontSizeTextBox.Text = (config.BodyFntSz).ToString();
			bodyBoldCheckBox.Checked = (config.BodyFntSty & (int)FontStyle.Bold) != 0;
			bodyItalicCheckBox.Checked = (config.BodyFntSty & (int)FontStyle.Italic) != 0;
			footerFontFamilyComboBox.Text = config.FooterFntFml;
			footerFontSizeTextBox.Text = (config.FooterFntSz).ToString();
			footerBoldCheckBox.Checked = (config.FooterFntSty & (int)FontStyle.Bold) != 0;
			footerItalicCheckBox.Checked = (config.FooterFntSty & (int)FontStyle.Italic) != 0;
			colW0TextBox.Text = (config.ColW0Pct).ToString();
			colW1TextBox.Text = (config.ColW1Pct).ToString();
			colW2TextBox.Text = (config.ColW2Pct).ToString();
			belowW0TextBox.Text = (config.BelowW0Pct).ToString();
			belowW1TextBox.Text = (config.BelowW1Pct).ToString();
			belowW2TextBox.Text = (config.BelowW2Pct).ToString();
			supressPrintingCheckBox.Checked = config.SupressPrinting;
			goodOnlyCheckBox.Checked = config.GoodOnly;
			// Shows the enum name, in the same form the Load handler uses for list entries, so
			// VerifyCfg accepts an unchanged value.
			cultureComboBox.Text = (config.Culture).ToString();
			graphLeftTextBox.Text = config.GraphLeft.ToString();
			graphTopTextBox.Text = config.GraphTop.ToString();
			graphWidthTextBox.Text = config.GraphWid.ToString();
			graphHeightTextBox.Text = config.GraphHgh.ToString();
			imageLeftTextBox.Text = config.ImgLeft.ToString();
			imageTopTextBox.Text = config.ImgTop.ToString();
			imageWidthTextBox.Text = config.ImgWid.ToString();
			imageHeightTextBox.Text = config.ImgHgh.ToString();
			imageNameTextBox.Text = config.ImgName;
			docNameTextBox.Text = config.DocName;
			// Matches one of the names added in the constructor whenever Form is one of the four
			// values listed there.
			table1FormComboBox.Text = config.Form.ToString();
		}

		/// <summary>
		/// Every input starts disabled in InitializeComponent. This is the only place that makes
		/// them editable.
		/// </summary>
		public void Unlock()
		{
			// Labels are left alone; only inputs and buttons change. No method in this class
			// disables them again.
			nameTextBox.Enabled = true;
			printerComboBox.Enabled = true;
			selectPrinterButton.Enabled = true;
			autoTestParamTextBox.Enabled = true;
			templateTextBox.Enabled = true;
			orientationComboBox.Enabled = true;
			topMarginTextBox.Enabled = true;
			bottomMarginTextBox.Enabled = true;
			leftMarginTextBox.Enabled = true;
			titleFontFamilyComboBox.Enabled = true;
			titleFontSizeTextBox.Enabled = true;
			titleBoldCheckBox.Enabled = true;
			titleItalicCheckBox.Enabled = true;
			headerFontFamilyComboBox.Enabled = true;
			headerFontSizeTextBox.Enabled = true;
			headerBoldCheckBox.Enabled = true;
			headerItalicCheckBox.Enabled = true;
			bodyFontFamilyComboBox.Enabled = true;
			bodyFontSizeTextBox.Enabled = true;
			bodyBoldCheckBox.Enabled = true;
			bodyItalicCheckBox.Enabled = true;
			footerFontFamilyComboBox.Enabled = true;
			footerFontSizeTextBox.Enabled = true;
			footerBoldCheckBox.Enabled = true;
			footerItalicCheckBox.Enabled = true;
			supressPrintingCheckBox.Enabled = true;
			goodOnlyCheckBox.Enabled = true;
			cultureComboBox.Enabled = true;
			headerButton.Enabled = true;
			colW0TextBox.Enabled = true;
			colW1TextBox.Enabled = true;
			colW2TextBox.Enabled = true;
			commonItems1Button.Enabled = true;
			commonItems2Button.Enabled = true;
			commonItems3Button.Enabled = true;
			table1FormComboBox.Enabled = true;
			testItemsButton.Enabled = true;
			testItems2Button.Enabled = true;
			belowW0TextBox.Enabled = true;
			belowW1TextBox.Enabled = true;
			belowW2TextBox.Enabled = true;
			belowItems1Button.Enabled = true;
			belowItems2Button.Enabled = true;
			belowItems3Button.Enabled = true;
			footerButton.Enabled = true;
			graphLeftTextBox.Enabled = true;
			graphTopTextBox.Enabled = true;
			graphWidthTextBox.Enabled = true;
			graphHeightTextBox.Enabled = true;
			imageLeftTextBox.Enabled = true;
			imageTopTextBox.Enabled = true;
			imageWidthTextBox.Enabled = true;
			imageHeightTextBox.Enabled = true;
			imageNameTextBox.Enabled = true;
			docNameTextBox.Enabled = true;
		}

		/// <summary>
		/// Appends one line per problem to message and returns cfg_error if any check fails. It
		/// stops at nothing, so the user sees all errors at once. UpdateCfg parses some of these
		/// fields with int.Parse, so this should pass before UpdateCfg is called.
		/// </summary>
		public CfgUpdateFlags VerifyCfg(ref string message)
		{
			// A fully valid panel returns none and leaves message unchanged.
			CfgUpdateFlags result = CfgUpdateFlags.none;
			// GetOrientation yields a negative value for text that is not a known orientation.
			if (GetOrientation(orientationComboBox.Text) < 0)
			{
				// Each entry begins with a newline, so the lines stack after whatever text the
				// caller already passed in.
				message += Environment.NewLine + "Invalid 'Page orientation'";
				result |= CfgUpdateFlags.cfg_error;
			}
			// Margins: top is 0..500, while bottom and left are 0..200.
			if (!int.TryParse(topMarginTextBox.Text, out int number) || number < 0 || number > 500)
			{
				message += Environment.NewLine + "'Top margin' should be between 0 and 500";
				result |= CfgUpdateFlags.cfg_error;
			}
			if (!int.TryParse(bottomMarginTextBox.Text, out number) || number < 0 || number > 200)
			{
				message += Environment.NewLine + "'Bottom margin' should be between 0 and 200";
				result |= CfgUpdateFlags.cfg_error;
			}
			if (!int.TryParse(leftMarginTextBox.Text, out number) || number < 0 || number > 200)
			{
				message += Environment.NewLine + "Left margin' should be between 0 and 200";
				result |= CfgUpdateFlags.cfg_error;
			}
			// For example, "12" passes, "5" fails the lower bound, and "12.5" fails because only
			// whole numbers parse.
			if (!int.TryParse(titleFontSizeTextBox.Text, out number) || number < 6 || number > 48)
			{
				message += Environment.NewLine + "Title font size' should be between 6 and 48";
				result |= CfgUpdateFlags.cfg_error;
			}
			if (!int.TryParse(headerFontSizeTextBox.Text, out number) || number < 6 || number > 48)
			{
				message += Environment.NewLine + "Header font size' should be between 6 and 48";
				result |= CfgUpdateFlags.cfg_error;
			}
			if (!int.TryParse(bodyFontSizeTextBox.Text, out number) || number < 6 || number > 48)
			{
				message += Environment.NewLine + "Body font size' should be between 6 and 48";
				result |= CfgUpdateFlags.cfg_error;
			}
			// The footer may go down to 4, while the other fonts start at 6.
			if (!int.TryParse(footerFontSizeTextBox.Text, out number) || number < 4 || number > 48)
			{
				message += Environment.NewLine + "Footer font size' should be between 4 and 48";
				result |= CfgUpdateFlags.cfg_error;
			}
			// Only an exact match with one of the listed enum names is accepted. Free text typed
			// into the combo fails.
			if (!cultureComboBox.Items.Contains(cultureComboBox.Text))
			{
				// The flag is set before the text here, unlike the other checks, but the result is
				// the same.
				result |= CfgUpdateFlags.cfg_error;
				message += Environment.NewLine + "Invalid culture";
			}
			// No initial values are needed: TryParse assigns each out variable on success and on
			// failure.
			int w0, w1, w2;
			// When TryParse fails, the width is 0, so the sum check below still runs on the valid
			// parts. For example, 40, 35 and 30 each pass but total 105, which is rejected.
			if (!int.TryParse(colW0TextBox.Text, out w0) || w0 < 0 || w0 > 100)
			{
				message += Environment.NewLine + "Column width 0 should be between 0 and 100";
				result |= CfgUpdateFlags.cfg_error;
			}
			if (!int.TryParse(colW1TextBox.Text, out w1) || w1 < 0 || w1 > 100)
			{
				message += Environment.NewLine + "Column width 1 should be between 0 and 100";
				result |= CfgUpdateFlags.cfg_error;
			}
			if (!int.TryParse(colW2TextBox.Text, out w2) || w2 < 0 || w2 > 100)
			{
				message += Environment.NewLine + "Column width 2 should be between 0 and 100";
				result |= CfgUpdateFlags.cfg_error;
			}
			// For example, 50, 50 and 0 total 100 and pass, while 50, 50 and 1 fail here even
			// though each is in range.
			if (w0 + w1 + w2 > 100)
			{
				message += Environment.NewLine + "Sum of above column widths should be <= 100";
				result |= CfgUpdateFlags.cfg_error;
			}
			// The same three variables are reused for the lower table. The upper table's sum was
			// already checked above.
			if (!int.TryParse(belowW0TextBox.Text, out w0) || w0 < 0 || w0 > 100)
			{
				message += Environment.NewLine + "Column width 0 should be between 0 and 100";
				result |= CfgUpdateFlags.cfg_error;
			}
			if (!int.TryParse(belowW1TextBox.Text, out w1) || w1 < 0 || w1 > 100)
			{
				message += Environment.NewLine + "Column width 1 should be between 0 and 100";
				result |= CfgUpdateFlags.cfg_error;
			}
			if (!int.TryParse(belowW2TextBox.Text, out w2) || w2 < 0 || w2 > 100)
			{
				message += Environment.NewLine + "Column width 2 should be between 0 and 100";
				result |= CfgUpdateFlags.cfg_error;
			}
			// For example, if belowW1 holds "abc", w1 is 0, the column-1 line is added, and this
			// sum checks only the other two widths.
			if (w0 + w1 + w2 > 100)
			{
				message += Environment.NewLine + "Sum of below column widths should be <= 100";
				result |= CfgUpdateFlags.cfg_error;
			}
			// Graph and image coordinates are in units of 0.254 mm, so 1100 is about 279 mm.
			if (!int.TryParse(graphLeftTextBox.Text, out number) || number < 0 || number > 1100)
			{
				message += Environment.NewLine + "Graph left' should be between 0 and 1100";
				result |= CfgUpdateFlags.cfg_error;
			}
			if (!int.TryParse(graphTopTextBox.Text, out number) || number < 0 || number > 1100)
			{
				message += Environment.NewLine + "Graph top' should be between 0 and 1100";
				result |= CfgUpdateFlags.cfg_error;
			}
			if (!int.TryParse(graphWidthTextBox.Text, out number) || number < 0 || number > 1100)
			{
				message += Environment.NewLine + "Graph width' should be between 0 and 1100";
				result |= CfgUpdateFlags.cfg_error;
			}
			if (!int.TryParse(graphHeightTextBox.Text, out number) || number < 0 || number > 1100)
			{
				message += Environment.NewLine + "Graph height' should be between 0 and 1100";
				result |= CfgUpdateFlags.cfg_error;
			}
			if (!int.TryParse(imageLeftTextBox.Text, out number) || number < 0 || number > 1100)
			{
				message += Environment.NewLine + "Image left' should be between 0 and 1100";
				result |= CfgUpdateFlags.cfg_error;
			}
			if (!int.TryParse(imageTopTextBox.Text, out number) || number < 0 || number > 1100)
			{
				message += Environment.NewLine + "Image top' should be between 0 and 1100";
				result |= CfgUpdateFlags.cfg_error;
			}
			if (!int.TryParse(imageWidthTextBox.Text, out number) || number < 0 || number > 1100)
			{
				message += Environment.NewLine + "Image width' should be between 0 and 1100";
				result |= CfgUpdateFlags.cfg_error;
			}
			if (!int.TryParse(imageHeightTextBox.Text, out number) || number < 0 || number > 1100)
			{
				message += Environment.NewLine + "Image height' should be between 0 and 1100";
				result |= CfgUpdateFlags.cfg_error;
			}
			// Like culture, the form must be one of the enum names added in the constructor.
			if (!table1FormComboBox.Items.Contains(table1FormComboBox.Text))
			{
				message += Environment.NewLine + "Invalid 'Table form'";
				result |= CfgUpdateFlags.cfg_error;
			}
			// The caller can test for cfg_error; no other flag is ever set by this method.
			return result;
		}

		/// <summary>
		/// Copies each edited value into config. A flag is set only where the value differs from
		/// the stored one. The name, printer and auto parameter add component_name, and the other
		/// fields add component_update.
		/// </summary>
		public CfgUpdateFlags UpdateCfg()
		{
			// Each branch below ORs its flags into this value, so the result is the union of every
			// change detected.
			CfgUpdateFlags cfgUpdateFlags = CfgUpdateFlags.none;
			// With no config, nothing can be written, so this returns an error instead of none.
			if (config == null) return CfgUpdateFlags.cfg_error;
			// Plain string comparison, so a change in case alone still counts as a rename.
			if (config.Name != nameTextBox.Text)
			{
				config.Name = nameTextBox.Text;
				// cfg_save is raised together with component_name, so a rename is saved without
				// raising the CfgChange event.
				cfgUpdateFlags |= CfgUpdateFlags.component_name | CfgUpdateFlags.cfg_save;
			}
			// Selecting the default-printer entry is stored as an empty string. Redraw reverses
			// this mapping.
			string prntrName = printerComboBox.Text == Strings.default_printer ? string.Empty : printerComboBox.Text;
			// A null PrinterName differs from the empty string computed above, so choosing the
			// default entry for a null value still counts as a change.
			if (config.PrinterName != prntrName)
			{
				config.PrinterName = prntrName;
				cfgUpdateFlags |= CfgUpdateFlags.component_name | CfgUpdateFlags.cfg_save;
			}
			if (config.AutoTestParam != autoTestParamTextBox.Text) {
				config.AutoTestParam = autoTestParamTextBox.Text;
				cfgUpdateFlags |= CfgUpdateFlags.component_name | CfgUpdateFlags.cfg_save;
			}
			// UpdateDifferent gets the config field by ref, the new value, and the flags to
			// report. Its result is ORed in the same way for every field below.
			cfgUpdateFlags |= UpdateDifferent(ref config.Template, templateTextBox.Text, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			// GetOrientation is called twice on the same text: once to compare and once to store.
			if (config.PageOrientation != GetOrientation(orientationComboBox.Text))
			{
				config.PageOrientation = GetOrientation(orientationComboBox.Text);
				cfgUpdateFlags |= CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update;
			}
			// The margins are passed as raw text rather than parsed numbers.
			cfgUpdateFlags |= UpdateDifferent(ref config.TopMargin, topMarginTextBox.Text, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.BottomMargin, bottomMarginTextBox.Text, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.LeftMargin, leftMarginTextBox.Text, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.TitFntFml, titleFontFamilyComboBox.Text, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.TitFntSz, titleFontSizeTextBox.Text, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			// The style bits are added together, for example Bold (1) + Italic (2) = 3. Neither
			// checked gives 0 (Regular).
			int style = (titleBoldCheckBox.Checked ? (int)FontStyle.Bold : 0) + (titleItalicCheckBox.Checked ? (int)FontStyle.Italic : 0);
			// The combined style is compared against the stored int, so ticking Bold on a title
			// stored as 2 gives 3 and reports a change.
			cfgUpdateFlags |= UpdateDifferent(ref config.TitFntSty, style, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.HdrFntFml, headerFontFamilyComboBox.Text, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.HdrFntSz, headerFontSizeTextBox.Text, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			style = (headerBoldCheckBox.Checked ? (int)FontStyle.Bold : 0) + (headerItalicCheckBox.Checked ? (int)FontStyle.Italic : 0);
			cfgUpdateFlags |= UpdateDifferent(ref config.HdrFntSty, style, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.BodyFntFml, bodyFontFamilyComboBox.Text, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			// int.Parse throws on non-numeric text. VerifyCfg rejects such text first.
			cfgUpdateFlags |= UpdateDifferent(ref config.BodyFntSz, int.Parse(bodyFontSizeTextBox.Text), CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			style = (bodyBoldCheckBox.Checked ? (int)FontStyle.Bold : 0) + (bodyItalicCheckBox.Checked ? (int)FontStyle.Italic : 0);
			cfgUpdateFlags |= UpdateDifferent(ref config.BodyFntSty, style, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.FooterFntFml, footerFontFamilyComboBox.Text, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.FooterFntSz, int.Parse(footerFontSizeTextBox.Text), CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			style = (footerBoldCheckBox.Checked ? (int)FontStyle.Bold : 0) + (footerItalicCheckBox.Checked ? (int)FontStyle.Italic : 0);
			cfgUpdateFlags |= UpdateDifferent(ref config.FooterFntSty, style, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			// Check-box states are passed straight through as bool.
			cfgUpdateFlags |= UpdateDifferent(ref config.SupressPrinting, supressPrintingCheckBox.Checked, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.GoodOnly, goodOnlyCheckBox.Checked, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			// The column widths are passed as text, like the margins.
			cfgUpdateFlags |= UpdateDifferent(ref config.ColW0Pct, colW0TextBox.Text, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.ColW1Pct, colW1TextBox.Text, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.ColW2Pct, colW2TextBox.Text, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.BelowW0Pct, belowW0TextBox.Text, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.BelowW1Pct, belowW1TextBox.Text, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.BelowW2Pct, belowW2TextBox.Text, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			// Header, footer and the item lists come from the copies made on load and changed by
			// the dialogs, not from controls.
			cfgUpdateFlags |= UpdateDifferent(ref config.Header, header, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			// An item list whose dialog was never opened or was cancelled still holds the array
			// taken on Load.
			cfgUpdateFlags |= UpdateDifferent(ref config.CommonItems1, commonItems1, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.CommonItems2, commonItems2, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.CommonItems3, commonItems3, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.SelectedItems, testItems, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.SelectedItems2, testItems2, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.BelowItems1, belowItems1, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.BelowItems2, belowItems2, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.BelowItems3, belowItems3, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.Footer, footer, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			// Maps the chosen text back to the enum. If the text matches the current value, or
			// matches no value, the culture stays unchanged.
			for (Culture c = Culture.system; c < Culture.Count; c++)
			{
				// Equals is an ordinal, case-sensitive comparison, so the text must match the enum
				// name exactly.
				if (c.ToString().Equals(cultureComboBox.Text) && config.Culture != c)
				{
					config.Culture = c;
					cfgUpdateFlags |= CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update;
					// After the first change, the loop stops.
					break;
				}
			}
			// Same mapping as culture. There is no break here, but at most one name can match.
			for (TableForm t = TableForm.one_row; (int)t < 4; t++)
			{
				// The same bound of 4 as in the constructor limits which forms can be stored.
				if (t.ToString().Equals(table1FormComboBox.Text) && config.Form != t)
				{
					config.Form = t;
					cfgUpdateFlags |= CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update;
				}
			}
			// Graph and image geometry are passed as raw text, like the margins.
			cfgUpdateFlags |= UpdateDifferent(ref config.GraphLeft, graphLeftTextBox.Text, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.GraphTop, graphTopTextBox.Text, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.GraphWid, graphWidthTextBox.Text, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.GraphHgh, graphHeightTextBox.Text, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.ImgLeft, imageLeftTextBox.Text, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.ImgTop, imageTopTextBox.Text, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.ImgWid, imageWidthTextBox.Text, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			cfgUpdateFlags |= UpdateDifferent(ref config.ImgHgh, imageHeightTextBox.Text, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			// The image file name is stored as typed; it is not checked here or in VerifyCfg.
			cfgUpdateFlags |= UpdateDifferent(ref config.ImgName, imageNameTextBox.Text, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			// The document name is stored as typed; the docNameLabel caption lists codes for its
			// parts.
			cfgUpdateFlags |= UpdateDifferent(ref config.DocName, docNameTextBox.Text, CfgUpdateFlags.cfg_save | CfgUpdateFlags.component_update);
			// Listeners are told about the new config only when something that affects output
			// changed. A name-only change does not raise the event.
			if ((cfgUpdateFlags & CfgUpdateFlags.component_update) != 0)
			{
				// The event is raised through the Printer class with this panel as sender and the
				// updated config as payload, after every field above has been written.
				Printer.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.CfgChange, config));
			}
			// The returned flags are not cleared here; the caller decides what to do with
			// cfg_save, component_name and component_update.
			return cfgUpdateFlags;
		}

		/// <summary>
		/// The header dialog is opened with true, the footer dialog with false; otherwise the two
		/// handlers are the same.
		/// </summary>
		private void headerButton_Click(object sender, EventArgs e)
		{
			// Stored header text uses '~' as the line separator. It is expanded to real line
			// breaks for editing and folded back on OK. A null header opens as empty.
			var dlg = new HeaderFooterDlg(true, string.IsNullOrEmpty(header) ? string.Empty : header.Replace("~", Environment.NewLine));
			// On OK, typed line breaks fold back to '~', so "A", newline, "B" is stored as "A~B".
			// Cancel keeps the previous copy.
			if (dlg.ShowDialog() == DialogResult.OK)
				header = dlg.EditedText.Replace(Environment.NewLine, "~");
		}

		private void commonItems1Button_Click(object sender, EventArgs e)
		{
			// Column 1 of the upper table. The dialog filters items by the config's MetersKind,
			// and the chosen specs are kept as strings until UpdateCfg.
			var dlg = new Results.Forms.ResultsConfigDlg()
			{
				MetersKind = config.MetersKind,
				SelectedItems = Results.WMeterRsltItemSpec.FromStrArray(commonItems1)
			};
			// Cancel leaves commonItems1 as it was. Only OK replaces it.
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// The dialog's selection is converted back to strings, the form in which UpdateCfg
				// compares and stores it.
				commonItems1 = Results.WMeterRsltItemSpec.ToStrArray(dlg.SelectedItems);
			}
		}

		/// <summary>
		/// Column 2 of the upper block. It works like column 1 but on its own copy.
		/// </summary>
		private void commonItems2Button_Click(object sender, EventArgs e)
		{
			var dlg = new Results.Forms.ResultsConfigDlg()
			{
				MetersKind = config.MetersKind,
				SelectedItems = Results.WMeterRsltItemSpec.FromStrArray(commonItems2)
			};
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				commonItems2 = Results.WMeterRsltItemSpec.ToStrArray(dlg.SelectedItems);
			}
		}

		/// <summary>
		/// Column 3 of the upper block, on its own copy.
		/// </summary>
		private void commonItems3Button_Click(object sender, EventArgs e)
		{
			var dlg = new Results.Forms.ResultsConfigDlg()
			{
				MetersKind = config.MetersKind,
				SelectedItems = Results.WMeterRsltItemSpec.FromStrArray(commonItems3)
			};
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				commonItems3 = Results.WMeterRsltItemSpec.ToStrArray(dlg.SelectedItems);
			}
		}

		private void testItemsButton_Click(object sender, EventArgs e)
		{
			// Unlike the column dialogs, the table dialogs are opened with true.
			var dlg = new Results.Forms.ResultsConfigDlg(true)
			{
				MetersKind = config.MetersKind,
				SelectedItems = Results.WMeterRsltItemSpec.FromStrArray(testItems)
			};
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				testItems = Results.WMeterRsltItemSpec.ToStrArray(dlg.SelectedItems);
			}
		}

		/// <summary>
		/// Second table. Same as testItemsButton_Click, but its result goes to
		/// config.SelectedItems2 on save.
		/// </summary>
		private void testItems2Button_Click(object sender, EventArgs e)
		{
			var dlg = new Results.Forms.ResultsConfigDlg(true)
			{
				MetersKind = config.MetersKind,
				SelectedItems = Results.WMeterRsltItemSpec.FromStrArray(testItems2)
			};
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				testItems2 = Results.WMeterRsltItemSpec.ToStrArray(dlg.SelectedItems);
			}
		}

		/// <summary>
		/// Column 1 of the lower block; config.MetersKind is read, so config must be set before the
		/// button is clicked.
		/// </summary>
		private void belowItems1Button_Click(object sender, EventArgs e)
		{
			var dlg = new Results.Forms.ResultsConfigDlg()
			{
				MetersKind = config.MetersKind,
				SelectedItems = Results.WMeterRsltItemSpec.FromStrArray(belowItems1)
			};
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				belowItems1 = Results.WMeterRsltItemSpec.ToStrArray(dlg.SelectedItems);
			}
		}

		/// <summary>
		/// Column 2 of the lower block, on its own copy.
		/// </summary>
		private void belowItems2Button_Click(object sender, EventArgs e)
		{
			var dlg = new Results.Forms.ResultsConfigDlg()
			{
				MetersKind = config.MetersKind,
				SelectedItems = Results.WMeterRsltItemSpec.FromStrArray(belowItems2)
			};
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				belowItems2 = Results.WMeterRsltItemSpec.ToStrArray(dlg.SelectedItems);
			}
		}

		/// <summary>
		/// Column 3 of the lower block, on its own copy.
		/// </summary>
		private void belowItems3Button_Click(object sender, EventArgs e)
		{
			var dlg = new Results.Forms.ResultsConfigDlg()
			{
				MetersKind = config.MetersKind,
				SelectedItems = Results.WMeterRsltItemSpec.FromStrArray(belowItems3)
			};
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				belowItems3 = Results.WMeterRsltItemSpec.ToStrArray(dlg.SelectedItems);
			}
		}

		private void footerButton_Click(object sender, EventArgs e)
		{
			// The footer uses the same '~' line encoding as the header.
			var dlg = new HeaderFooterDlg(false, string.IsNullOrEmpty(footer) ? string.Empty : footer.Replace("~", Environment.NewLine));
			// A '~' typed by the user is not escaped, so it reads back as a line break the next
			// time the dialog opens.
			if (dlg.ShowDialog() == DialogResult.OK)
				footer = dlg.EditedText.Replace(Environment.NewLine, "~");
		}

		/// <summary>
		/// Static, so it is shared by every instance of this control and reached through
		/// OnCmdResponse.
		/// </summary>
		public static event EventHandler<CmdResponseArgs> CmdResponseHandler;

		/// <summary>
		/// Handler exceptions are logged and swallowed, so a failing subscriber does not break the
		/// caller. Nothing happens when there are no subscribers.
		/// </summary>
		public static void OnCmdResponse(object sender, CmdResponseArgs args)
		{
			// With no subscribers, it returns quietly.
			if (CmdResponseHandler == null) return;
			try
			{
				// Subscribers run in order. If one throws, later subscribers do not receive this
				// response.
				CmdResponseHandler(sender, args);
			}
			catch (Exception ex)
			{
				// The exception is logged with its stack and not rethrown.
				log.Error("CmdResponseHandler(...) failed", ex);
			}
		}

		/// <summary>
		/// Start and stop have no work to do in this control.
		/// </summary>
		public void StartResponseHandler() { }

		public void StopResponseHandler() { }

		/// <summary>
		/// The PrintDialog result is used only for the name. Nothing else from the dialog is kept.
		/// </summary>
		private void selectPrinterButton_Click(object sender, EventArgs e)
		{
			// Only the chosen printer name is taken. Other settings from the dialog are discarded.
			PrintDialog dlg = new PrintDialog();
			// Cancelling leaves the combo text as it was.
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// A name picked here is stored as-is, even if it is also the default printer.
				printerComboBox.Text = dlg.PrinterSettings.PrinterName;
			}
		}

		/// <summary>
		/// Frees the designer components container, if present, before the base disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed disposal (disposing true) touches components. The base call runs in
			// both cases.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout and creates each input disabled. It wires the Click handlers for the
		/// header, footer, item, table and select-printer buttons, and the Load handler. The
		/// constructor relies on the controls it creates, and Localize later overrides some of the
		/// captions set here.
		/// </summary>
		private void InitializeComponent()
		{
			this.nameTextBox = new TextBox();
			this.nameLabel = new Label();
			this.supressPrintingCheckBox = new CheckBox();
			this.orientationLabel = new Label();
			this.orientationComboBox = new ComboBox();
			this.topMarginTextBox = new TextBox();
			this.topMarginLabel = new Label();
			this.leftMarginTextBox = new TextBox();
			this.bottomMarginTextBox = new TextBox();
			this.cultureComboBox = new ComboBox();
			this.cultureLabel = new Label();
			this.footerButton = new Button();
			this.headerButton = new Button();
			this.testItemsButton = new Button();
			this.headerFontLabel = new Label();
			this.titleFontLabel = new Label();
			this.titleFontFamilyComboBox = new ComboBox();
			this.headerFontFamilyComboBox = new ComboBox();
			this.bodyFontFamilyComboBox = new ComboBox();
			this.bodyFontLabel = new Label();
			this.titleFontSizeTextBox = new TextBox();
			this.headerFontSizeTextBox = new TextBox();
			this.bodyFontSizeTextBox = new TextBox();
			this.titleBoldCheckBox = new CheckBox();
			this.titleItalicCheckBox = new CheckBox();
			this.headerItalicCheckBox = new CheckBox();
			this.headerBoldCheckBox = new CheckBox();
			this.bodyItalicCheckBox = new CheckBox();
			this.bodyBoldCheckBox = new CheckBox();
			this.label1 = new Label();
			this.label2 = new Label();
			this.testItems2Button = new Button();
			this.goodOnlyCheckBox = new CheckBox();
			this.templateTextBox = new TextBox();
			this.templateLabel = new Label();
			this.docNameLabel = new Label();
			this.docNameTextBox = new TextBox();
			this.footerItalicCheckBox = new CheckBox();
			this.footerBoldCheckBox = new CheckBox();
			this.footerFontSizeTextBox = new TextBox();
			this.footerFontFamilyComboBox = new ComboBox();
			this.footerFontLabel = new Label();
			this.imageNameTextBox = new TextBox();
			this.imageLeftTextBox = new TextBox();
			this.imageTopTextBox = new TextBox();
			this.imageWidthTextBox = new TextBox();
			this.imageHeightTextBox = new TextBox();
			this.label4 = new Label();
			this.label8 = new Label();
			this.label6 = new Label();
			this.colW0TextBox = new TextBox();
			this.label5 = new Label();
			this.label7 = new Label();
			this.label9 = new Label();
			this.colW2TextBox = new TextBox();
			this.colW1TextBox = new TextBox();
			this.commonItems3Button = new Button();
			this.commonItems2Button = new Button();
			this.commonItems1Button = new Button();
			this.label10 = new Label();
			this.belowW0TextBox = new TextBox();
			this.label11 = new Label();
			this.label12 = new Label();
			this.label13 = new Label();
			this.belowW2TextBox = new TextBox();
			this.belowW1TextBox = new TextBox();
			this.belowItems3Button = new Button();
			this.belowItems2Button = new Button();
			this.belowItems1Button = new Button();
			this.table1FormComboBox = new ComboBox();
			this.label3 = new Label();
			this.graphHeightTextBox = new TextBox();
			this.graphWidthTextBox = new TextBox();
			this.graphTopTextBox = new TextBox();
			this.graphLeftTextBox = new TextBox();
			this.label14 = new Label();
			this.autoTestParamTextBox = new TextBox();
			this.printerComboBox = new ComboBox();
			this.selectPrinterButton = new Button();
			this.printerLabel = new Label();
			this.SuspendLayout();
			// 
			// nameTextBox
			// 
			this.nameTextBox.Enabled = false;
			this.nameTextBox.Location = new Point(142, 1);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new Size(146, 20);
			this.nameTextBox.TabIndex = 2;
			// 
			// nameLabel
			// 
			this.nameLabel.AutoSize = true;
			this.nameLabel.Location = new Point(16, 4);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new Size(35, 13);
			this.nameLabel.TabIndex = 1;
			this.nameLabel.Text = "Name";
			// 
			// supressPrintingCheckBox
			// 
			this.supressPrintingCheckBox.AutoSize = true;
			this.supressPrintingCheckBox.Enabled = false;
			this.supressPrintingCheckBox.Location = new Point(334, 52);
			this.supressPrintingCheckBox.Name = "supressPrintingCheckBox";
			this.supressPrintingCheckBox.Size = new Size(101, 17);
			this.supressPrintingCheckBox.TabIndex = 33;
			this.supressPrintingCheckBox.Text = "Supress printing";
			this.supressPrintingCheckBox.UseVisualStyleBackColor = true;
			// 
			// orientationLabel
			// 
			this.orientationLabel.AutoSize = true;
			this.orientationLabel.Location = new Point(16, 68);
			this.orientationLabel.Name = "orientationLabel";
			this.orientationLabel.Size = new Size(84, 13);
			this.orientationLabel.TabIndex = 5;
			this.orientationLabel.Text = "Page orientation";
			// 
			// orientationComboBox
			// 
			this.orientationComboBox.Enabled = false;
			this.orientationComboBox.FormattingEnabled = true;
			this.orientationComboBox.Location = new Point(142, 65);
			this.orientationComboBox.Name = "orientationComboBox";
			this.orientationComboBox.Size = new Size(146, 21);
			this.orientationComboBox.TabIndex = 6;
			// 
			// topMarginTextBox
			// 
			this.topMarginTextBox.Enabled = false;
			this.topMarginTextBox.Location = new Point(142, 87);
			this.topMarginTextBox.Name = "topMarginTextBox";
			this.topMarginTextBox.Size = new Size(44, 20);
			this.topMarginTextBox.TabIndex = 8;
			// 
			// topMarginLabel
			// 
			this.topMarginLabel.AutoSize = true;
			this.topMarginLabel.Location = new Point(16, 89);
			this.topMarginLabel.Name = "topMarginLabel";
			this.topMarginLabel.Size = new Size(116, 13);
			this.topMarginLabel.TabIndex = 7;
			this.topMarginLabel.Text = "Top/bottom/left margin";
			// 
			// leftMarginTextBox
			// 
			this.leftMarginTextBox.Enabled = false;
			this.leftMarginTextBox.Location = new Point(244, 87);
			this.leftMarginTextBox.Name = "leftMarginTextBox";
			this.leftMarginTextBox.Size = new Size(44, 20);
			this.leftMarginTextBox.TabIndex = 10;
			// 
			// bottomMarginTextBox
			// 
			this.bottomMarginTextBox.Enabled = false;
			this.bottomMarginTextBox.Location = new Point(193, 87);
			this.bottomMarginTextBox.Name = "bottomMarginTextBox";
			this.bottomMarginTextBox.Size = new Size(44, 20);
			this.bottomMarginTextBox.TabIndex = 9;
			// 
			// cultureComboBox
			// 
			this.cultureComboBox.Enabled = false;
			this.cultureComboBox.FormattingEnabled = true;
			this.cultureComboBox.Location = new Point(142, 193);
			this.cultureComboBox.Name = "cultureComboBox";
			this.cultureComboBox.Size = new Size(110, 21);
			this.cultureComboBox.TabIndex = 32;
			// 
			// cultureLabel
			// 
			this.cultureLabel.AutoSize = true;
			this.cultureLabel.Location = new Point(16, 198);
			this.cultureLabel.Name = "cultureLabel";
			this.cultureLabel.Size = new Size(42, 13);
			this.cultureLabel.TabIndex = 31;
			this.cultureLabel.Text = "Cullture";
			// 
			// footerButton
			// 
			this.footerButton.Enabled = false;
			this.footerButton.Location = new Point(291, 286);
			this.footerButton.Name = "footerButton";
			this.footerButton.Size = new Size(100, 20);
			this.footerButton.TabIndex = 41;
			this.footerButton.Text = "Footer";
			this.footerButton.UseVisualStyleBackColor = true;
			this.footerButton.Click += new EventHandler(this.footerButton_Click);
			// 
			// headerButton
			// 
			this.headerButton.Enabled = false;
			this.headerButton.Location = new Point(291, 191);
			this.headerButton.Name = "headerButton";
			this.headerButton.Size = new Size(100, 20);
			this.headerButton.TabIndex = 37;
			this.headerButton.Text = "Title";
			this.headerButton.UseVisualStyleBackColor = true;
			this.headerButton.Click += new EventHandler(this.headerButton_Click);
			// 
			// testItemsButton
			// 
			this.testItemsButton.Enabled = false;
			this.testItemsButton.Location = new Point(291, 229);
			this.testItemsButton.Name = "testItemsButton";
			this.testItemsButton.Size = new Size(100, 20);
			this.testItemsButton.TabIndex = 39;
			this.testItemsButton.Text = "1st table";
			this.testItemsButton.UseVisualStyleBackColor = true;
			this.testItemsButton.Click += new EventHandler(this.testItemsButton_Click);
			// 
			// headerFontLabel
			// 
			this.headerFontLabel.AutoSize = true;
			this.headerFontLabel.Location = new Point(16, 132);
			this.headerFontLabel.Name = "headerFontLabel";
			this.headerFontLabel.Size = new Size(112, 13);
			this.headerFontLabel.TabIndex = 16;
			this.headerFontLabel.Text = "Header font/size/style";
			// 
			// titleFontLabel
			// 
			this.titleFontLabel.AutoSize = true;
			this.titleFontLabel.Location = new Point(16, 111);
			this.titleFontLabel.Name = "titleFontLabel";
			this.titleFontLabel.Size = new Size(97, 13);
			this.titleFontLabel.TabIndex = 11;
			this.titleFontLabel.Text = "Title font/size/style";
			// 
			// titleFontFamilyComboBox
			// 
			this.titleFontFamilyComboBox.Enabled = false;
			this.titleFontFamilyComboBox.FormattingEnabled = true;
			this.titleFontFamilyComboBox.Location = new Point(142, 108);
			this.titleFontFamilyComboBox.Name = "titleFontFamilyComboBox";
			this.titleFontFamilyComboBox.Size = new Size(110, 21);
			this.titleFontFamilyComboBox.TabIndex = 12;
			// 
			// headerFontFamilyComboBox
			// 
			this.headerFontFamilyComboBox.Enabled = false;
			this.headerFontFamilyComboBox.FormattingEnabled = true;
			this.headerFontFamilyComboBox.Location = new Point(142, 129);
			this.headerFontFamilyComboBox.Name = "headerFontFamilyComboBox";
			this.headerFontFamilyComboBox.Size = new Size(110, 21);
			this.headerFontFamilyComboBox.TabIndex = 17;
			// 
			// bodyFontFamilyComboBox
			// 
			this.bodyFontFamilyComboBox.Enabled = false;
			this.bodyFontFamilyComboBox.FormattingEnabled = true;
			this.bodyFontFamilyComboBox.Location = new Point(142, 150);
			this.bodyFontFamilyComboBox.Name = "bodyFontFamilyComboBox";
			this.bodyFontFamilyComboBox.Size = new Size(110, 21);
			this.bodyFontFamilyComboBox.TabIndex = 22;
			// 
			// bodyFontLabel
			// 
			this.bodyFontLabel.AutoSize = true;
			this.bodyFontLabel.Location = new Point(16, 153);
			this.bodyFontLabel.Name = "bodyFontLabel";
			this.bodyFontLabel.Size = new Size(101, 13);
			this.bodyFontLabel.TabIndex = 21;
			this.bodyFontLabel.Text = "Body font/size/style";
			// 
			// titleFontSizeTextBox
			// 
			this.titleFontSizeTextBox.Enabled = false;
			this.titleFontSizeTextBox.Location = new Point(258, 108);
			this.titleFontSizeTextBox.Name = "titleFontSizeTextBox";
			this.titleFontSizeTextBox.Size = new Size(30, 20);
			this.titleFontSizeTextBox.TabIndex = 13;
			// 
			// headerFontSizeTextBox
			// 
			this.headerFontSizeTextBox.Enabled = false;
			this.headerFontSizeTextBox.Location = new Point(258, 129);
			this.headerFontSizeTextBox.Name = "headerFontSizeTextBox";
			this.headerFontSizeTextBox.Size = new Size(30, 20);
			this.headerFontSizeTextBox.TabIndex = 18;
			// 
			// bodyFontSizeTextBox
			// 
			this.bodyFontSizeTextBox.Enabled = false;
			this.bodyFontSizeTextBox.Location = new Point(258, 150);
			this.bodyFontSizeTextBox.Name = "bodyFontSizeTextBox";
			this.bodyFontSizeTextBox.Size = new Size(30, 20);
			this.bodyFontSizeTextBox.TabIndex = 23;
			// 
			// titleBoldCheckBox
			// 
			this.titleBoldCheckBox.AutoSize = true;
			this.titleBoldCheckBox.Enabled = false;
			this.titleBoldCheckBox.Location = new Point(306, 111);
			this.titleBoldCheckBox.Name = "titleBoldCheckBox";
			this.titleBoldCheckBox.Size = new Size(15, 14);
			this.titleBoldCheckBox.TabIndex = 14;
			this.titleBoldCheckBox.UseVisualStyleBackColor = true;
			// 
			// titleItalicCheckBox
			// 
			this.titleItalicCheckBox.AutoSize = true;
			this.titleItalicCheckBox.Enabled = false;
			this.titleItalicCheckBox.Location = new Point(334, 111);
			this.titleItalicCheckBox.Name = "titleItalicCheckBox";
			this.titleItalicCheckBox.Size = new Size(15, 14);
			this.titleItalicCheckBox.TabIndex = 15;
			this.titleItalicCheckBox.UseVisualStyleBackColor = true;
			// 
			// headerItalicCheckBox
			// 
			this.headerItalicCheckBox.AutoSize = true;
			this.headerItalicCheckBox.Enabled = false;
			this.headerItalicCheckBox.Location = new Point(334, 132);
			this.headerItalicCheckBox.Name = "headerItalicCheckBox";
			this.headerItalicCheckBox.Size = new Size(15, 14);
			this.headerItalicCheckBox.TabIndex = 20;
			this.headerItalicCheckBox.UseVisualStyleBackColor = true;
			// 
			// headerBoldCheckBox
			// 
			this.headerBoldCheckBox.AutoSize = true;
			this.headerBoldCheckBox.Enabled = false;
			this.headerBoldCheckBox.Location = new Point(306, 132);
			this.headerBoldCheckBox.Name = "headerBoldCheckBox";
			this.headerBoldCheckBox.Size = new Size(15, 14);
			this.headerBoldCheckBox.TabIndex = 19;
			this.headerBoldCheckBox.UseVisualStyleBackColor = true;
			// 
			// bodyItalicCheckBox
			// 
			this.bodyItalicCheckBox.AutoSize = true;
			this.bodyItalicCheckBox.Enabled = false;
			this.bodyItalicCheckBox.Location = new Point(334, 153);
			this.bodyItalicCheckBox.Name = "bodyItalicCheckBox";
			this.bodyItalicCheckBox.Size = new Size(15, 14);
			this.bodyItalicCheckBox.TabIndex = 25;
			this.bodyItalicCheckBox.UseVisualStyleBackColor = true;
			// 
			// bodyBoldCheckBox
			// 
			this.bodyBoldCheckBox.AutoSize = true;
			this.bodyBoldCheckBox.Enabled = false;
			this.bodyBoldCheckBox.Location = new Point(306, 153);
			this.bodyBoldCheckBox.Name = "bodyBoldCheckBox";
			this.bodyBoldCheckBox.Size = new Size(15, 14);
			this.bodyBoldCheckBox.TabIndex = 24;
			this.bodyBoldCheckBox.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.label1.Location = new Point(296, 95);
			this.label1.Name = "label1";
			this.label1.Size = new Size(32, 13);
			this.label1.TabIndex = 37;
			this.label1.Text = "Bold";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(238)));
			this.label2.Location = new Point(330, 95);
			this.label2.Name = "label2";
			this.label2.Size = new Size(24, 13);
			this.label2.TabIndex = 38;
			this.label2.Text = "Ital.";
			// 
			// testItems2Button
			// 
			this.testItems2Button.Enabled = false;
			this.testItems2Button.Location = new Point(291, 248);
			this.testItems2Button.Name = "testItems2Button";
			this.testItems2Button.Size = new Size(100, 20);
			this.testItems2Button.TabIndex = 40;
			this.testItems2Button.Text = "2nd table";
			this.testItems2Button.UseVisualStyleBackColor = true;
			this.testItems2Button.Click += new EventHandler(this.testItems2Button_Click);
			// 
			// goodOnlyCheckBox
			// 
			this.goodOnlyCheckBox.AutoSize = true;
			this.goodOnlyCheckBox.Enabled = false;
			this.goodOnlyCheckBox.Location = new Point(334, 70);
			this.goodOnlyCheckBox.Name = "goodOnlyCheckBox";
			this.goodOnlyCheckBox.Size = new Size(74, 17);
			this.goodOnlyCheckBox.TabIndex = 34;
			this.goodOnlyCheckBox.Text = "Good only";
			this.goodOnlyCheckBox.UseVisualStyleBackColor = true;
			// 
			// templateTextBox
			// 
			this.templateTextBox.Enabled = false;
			this.templateTextBox.Location = new Point(142, 44);
			this.templateTextBox.Name = "templateTextBox";
			this.templateTextBox.Size = new Size(146, 20);
			this.templateTextBox.TabIndex = 4;
			// 
			// templateLabel
			// 
			this.templateLabel.AutoSize = true;
			this.templateLabel.Location = new Point(16, 47);
			this.templateLabel.Name = "templateLabel";
			this.templateLabel.Size = new Size(51, 13);
			this.templateLabel.TabIndex = 3;
			this.templateLabel.Text = "Template";
			// 
			// docNameLabel
			// 
			this.docNameLabel.AutoSize = true;
			this.docNameLabel.Location = new Point(16, 332);
			this.docNameLabel.Name = "docNameLabel";
			this.docNameLabel.Size = new Size(246, 13);
			this.docNameLabel.TabIndex = 42;
			this.docNameLabel.Text = "Doc.name (0=start 1-end, 2=batch, 3=wm, 4=s/n) :";
			// 
			// docNameTextBox
			// 
			this.docNameTextBox.Enabled = false;
			this.docNameTextBox.Location = new Point(261, 329);
			this.docNameTextBox.Name = "docNameTextBox";
			this.docNameTextBox.Size = new Size(135, 20);
			this.docNameTextBox.TabIndex = 43;
			// 
			// footerItalicCheckBox
			// 
			this.footerItalicCheckBox.AutoSize = true;
			this.footerItalicCheckBox.Enabled = false;
			this.footerItalicCheckBox.Location = new Point(334, 174);
			this.footerItalicCheckBox.Name = "footerItalicCheckBox";
			this.footerItalicCheckBox.Size = new Size(15, 14);
			this.footerItalicCheckBox.TabIndex = 30;
			this.footerItalicCheckBox.UseVisualStyleBackColor = true;
			// 
			// footerBoldCheckBox
			// 
			this.footerBoldCheckBox.AutoSize = true;
			this.footerBoldCheckBox.Enabled = false;
			this.footerBoldCheckBox.Location = new Point(306, 174);
			this.footerBoldCheckBox.Name = "footerBoldCheckBox";
			this.footerBoldCheckBox.Size = new Size(15, 14);
			this.footerBoldCheckBox.TabIndex = 29;
			this.footerBoldCheckBox.UseVisualStyleBackColor = true;
			// 
			// footerFontSizeTextBox
			// 
			this.footerFontSizeTextBox.Enabled = false;
			this.footerFontSizeTextBox.Location = new Point(258, 171);
			this.footerFontSizeTextBox.Name = "footerFontSizeTextBox";
			this.footerFontSizeTextBox.Size = new Size(30, 20);
			this.footerFontSizeTextBox.TabIndex = 28;
			// 
			// footerFontFamilyComboBox
			// 
			this.footerFontFamilyComboBox.Enabled = false;
			this.footerFontFamilyComboBox.FormattingEnabled = true;
			this.footerFontFamilyComboBox.Location = new Point(142, 171);
			this.footerFontFamilyComboBox.Name = "footerFontFamilyComboBox";
			this.footerFontFamilyComboBox.Size = new Size(110, 21);
			this.footerFontFamilyComboBox.TabIndex = 27;
			// 
			// footerFontLabel
			// 
			this.footerFontLabel.AutoSize = true;
			this.footerFontLabel.Location = new Point(16, 174);
			this.footerFontLabel.Name = "footerFontLabel";
			this.footerFontLabel.Size = new Size(107, 13);
			this.footerFontLabel.TabIndex = 26;
			this.footerFontLabel.Text = "Footer font/size/style";
			// 
			// imageNameTextBox
			// 
			this.imageNameTextBox.Enabled = false;
			this.imageNameTextBox.Location = new Point(287, 307);
			this.imageNameTextBox.Name = "imageNameTextBox";
			this.imageNameTextBox.Size = new Size(135, 20);
			this.imageNameTextBox.TabIndex = 44;
			// 
			// imageLeftTextBox
			// 
			this.imageLeftTextBox.Enabled = false;
			this.imageLeftTextBox.Location = new Point(141, 307);
			this.imageLeftTextBox.Name = "imageLeftTextBox";
			this.imageLeftTextBox.Size = new Size(33, 20);
			this.imageLeftTextBox.TabIndex = 46;
			// 
			// imageTopTextBox
			// 
			this.imageTopTextBox.Enabled = false;
			this.imageTopTextBox.Location = new Point(177, 307);
			this.imageTopTextBox.Name = "imageTopTextBox";
			this.imageTopTextBox.Size = new Size(31, 20);
			this.imageTopTextBox.TabIndex = 47;
			// 
			// imageWidthTextBox
			// 
			this.imageWidthTextBox.Enabled = false;
			this.imageWidthTextBox.Location = new Point(211, 307);
			this.imageWidthTextBox.Name = "imageWidthTextBox";
			this.imageWidthTextBox.Size = new Size(31, 20);
			this.imageWidthTextBox.TabIndex = 48;
			// 
			// imageHeightTextBox
			// 
			this.imageHeightTextBox.Enabled = false;
			this.imageHeightTextBox.Location = new Point(245, 307);
			this.imageHeightTextBox.Name = "imageHeightTextBox";
			this.imageHeightTextBox.Size = new Size(31, 20);
			this.imageHeightTextBox.TabIndex = 49;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new Point(17, 310);
			this.label4.Name = "label4";
			this.label4.Size = new Size(115, 13);
			this.label4.TabIndex = 50;
			this.label4.Text = "Image left/top/w/h/file";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new Point(55, 270);
			this.label8.Name = "label8";
			this.label8.Size = new Size(224, 13);
			this.label8.TabIndex = 57;
			this.label8.Text = "Graph and image coordinates are in 0.254 mm";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new Point(172, 220);
			this.label6.Name = "label6";
			this.label6.Size = new Size(15, 13);
			this.label6.TabIndex = 67;
			this.label6.Text = "%";
			// 
			// colW0TextBox
			// 
			this.colW0TextBox.Enabled = false;
			this.colW0TextBox.Location = new Point(142, 217);
			this.colW0TextBox.Name = "colW0TextBox";
			this.colW0TextBox.Size = new Size(30, 20);
			this.colW0TextBox.TabIndex = 66;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new Point(16, 220);
			this.label5.Name = "label5";
			this.label5.Size = new Size(97, 13);
			this.label5.TabIndex = 58;
			this.label5.Text = "Column widths in %";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new Point(264, 220);
			this.label7.Name = "label7";
			this.label7.Size = new Size(15, 13);
			this.label7.TabIndex = 62;
			this.label7.Text = "%";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new Point(218, 220);
			this.label9.Name = "label9";
			this.label9.Size = new Size(15, 13);
			this.label9.TabIndex = 60;
			this.label9.Text = "%";
			// 
			// colW2TextBox
			// 
			this.colW2TextBox.Enabled = false;
			this.colW2TextBox.Location = new Point(234, 217);
			this.colW2TextBox.Name = "colW2TextBox";
			this.colW2TextBox.Size = new Size(30, 20);
			this.colW2TextBox.TabIndex = 61;
			// 
			// colW1TextBox
			// 
			this.colW1TextBox.Enabled = false;
			this.colW1TextBox.Location = new Point(188, 217);
			this.colW1TextBox.Name = "colW1TextBox";
			this.colW1TextBox.Size = new Size(30, 20);
			this.colW1TextBox.TabIndex = 59;
			// 
			// commonItems3Button
			// 
			this.commonItems3Button.Enabled = false;
			this.commonItems3Button.Location = new Point(397, 210);
			this.commonItems3Button.Name = "commonItems3Button";
			this.commonItems3Button.Size = new Size(47, 20);
			this.commonItems3Button.TabIndex = 65;
			this.commonItems3Button.Text = "Col. 3";
			this.commonItems3Button.UseVisualStyleBackColor = true;
			this.commonItems3Button.Click += new EventHandler(this.commonItems3Button_Click);
			// 
			// commonItems2Button
			// 
			this.commonItems2Button.Enabled = false;
			this.commonItems2Button.Location = new Point(344, 210);
			this.commonItems2Button.Name = "commonItems2Button";
			this.commonItems2Button.Size = new Size(47, 20);
			this.commonItems2Button.TabIndex = 64;
			this.commonItems2Button.Text = "Col. 2";
			this.commonItems2Button.UseVisualStyleBackColor = true;
			this.commonItems2Button.Click += new EventHandler(this.commonItems2Button_Click);
			// 
			// commonItems1Button
			// 
			this.commonItems1Button.Enabled = false;
			this.commonItems1Button.Location = new Point(291, 210);
			this.commonItems1Button.Name = "commonItems1Button";
			this.commonItems1Button.Size = new Size(47, 20);
			this.commonItems1Button.TabIndex = 63;
			this.commonItems1Button.Text = "Col. 1";
			this.commonItems1Button.UseVisualStyleBackColor = true;
			this.commonItems1Button.Click += new EventHandler(this.commonItems1Button_Click);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new Point(172, 245);
			this.label10.Name = "label10";
			this.label10.Size = new Size(15, 13);
			this.label10.TabIndex = 74;
			this.label10.Text = "%";
			// 
			// belowW0TextBox
			// 
			this.belowW0TextBox.Enabled = false;
			this.belowW0TextBox.Location = new Point(142, 242);
			this.belowW0TextBox.Name = "belowW0TextBox";
			this.belowW0TextBox.Size = new Size(30, 20);
			this.belowW0TextBox.TabIndex = 73;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new Point(16, 245);
			this.label11.Name = "label11";
			this.label11.Size = new Size(97, 13);
			this.label11.TabIndex = 68;
			this.label11.Text = "Column widths in %";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new Point(264, 245);
			this.label12.Name = "label12";
			this.label12.Size = new Size(15, 13);
			this.label12.TabIndex = 72;
			this.label12.Text = "%";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new Point(218, 245);
			this.label13.Name = "label13";
			this.label13.Size = new Size(15, 13);
			this.label13.TabIndex = 70;
			this.label13.Text = "%";
			// 
			// belowW2TextBox
			// 
			this.belowW2TextBox.Enabled = false;
			this.belowW2TextBox.Location = new Point(234, 242);
			this.belowW2TextBox.Name = "belowW2TextBox";
			this.belowW2TextBox.Size = new Size(30, 20);
			this.belowW2TextBox.TabIndex = 71;
			// 
			// belowW1TextBox
			// 
			this.belowW1TextBox.Enabled = false;
			this.belowW1TextBox.Location = new Point(188, 242);
			this.belowW1TextBox.Name = "belowW1TextBox";
			this.belowW1TextBox.Size = new Size(30, 20);
			this.belowW1TextBox.TabIndex = 69;
			// 
			// belowItems3Button
			// 
			this.belowItems3Button.Enabled = false;
			this.belowItems3Button.Location = new Point(397, 267);
			this.belowItems3Button.Name = "belowItems3Button";
			this.belowItems3Button.Size = new Size(47, 20);
			this.belowItems3Button.TabIndex = 77;
			this.belowItems3Button.Text = "Col. 3";
			this.belowItems3Button.UseVisualStyleBackColor = true;
			this.belowItems3Button.Click += new EventHandler(this.belowItems3Button_Click);
			// 
			// belowItems2Button
			// 
			this.belowItems2Button.Enabled = false;
			this.belowItems2Button.Location = new Point(344, 267);
			this.belowItems2Button.Name = "belowItems2Button";
			this.belowItems2Button.Size = new Size(47, 20);
			this.belowItems2Button.TabIndex = 76;
			this.belowItems2Button.Text = "Col. 2";
			this.belowItems2Button.UseVisualStyleBackColor = true;
			this.belowItems2Button.Click += new EventHandler(this.belowItems2Button_Click);
			// 
			// belowItems1Button
			// 
			this.belowItems1Button.Enabled = false;
			this.belowItems1Button.Location = new Point(291, 267);
			this.belowItems1Button.Name = "belowItems1Button";
			this.belowItems1Button.Size = new Size(47, 20);
			this.belowItems1Button.TabIndex = 75;
			this.belowItems1Button.Text = "Col. 1";
			this.belowItems1Button.UseVisualStyleBackColor = true;
			this.belowItems1Button.Click += new EventHandler(this.belowItems1Button_Click);
			// 
			// table1FormComboBox
			// 
			this.table1FormComboBox.Enabled = false;
			this.table1FormComboBox.FormattingEnabled = true;
			this.table1FormComboBox.Location = new Point(392, 238);
			this.table1FormComboBox.Name = "table1FormComboBox";
			this.table1FormComboBox.Size = new Size(64, 21);
			this.table1FormComboBox.TabIndex = 78;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(17, 289);
			this.label3.Name = "label3";
			this.label3.Size = new Size(97, 13);
			this.label3.TabIndex = 83;
			this.label3.Text = "Graph left/top/w/h";
			// 
			// graphHeightTextBox
			// 
			this.graphHeightTextBox.Enabled = false;
			this.graphHeightTextBox.Location = new Point(245, 286);
			this.graphHeightTextBox.Name = "graphHeightTextBox";
			this.graphHeightTextBox.Size = new Size(31, 20);
			this.graphHeightTextBox.TabIndex = 82;
			// 
			// graphWidthTextBox
			// 
			this.graphWidthTextBox.Enabled = false;
			this.graphWidthTextBox.Location = new Point(211, 286);
			this.graphWidthTextBox.Name = "graphWidthTextBox";
			this.graphWidthTextBox.Size = new Size(31, 20);
			this.graphWidthTextBox.TabIndex = 81;
			// 
			// graphTopTextBox
			// 
			this.graphTopTextBox.Enabled = false;
			this.graphTopTextBox.Location = new Point(177, 286);
			this.graphTopTextBox.Name = "graphTopTextBox";
			this.graphTopTextBox.Size = new Size(31, 20);
			this.graphTopTextBox.TabIndex = 80;
			// 
			// graphLeftTextBox
			// 
			this.graphLeftTextBox.Enabled = false;
			this.graphLeftTextBox.Location = new Point(141, 286);
			this.graphLeftTextBox.Name = "graphLeftTextBox";
			this.graphLeftTextBox.Size = new Size(33, 20);
			this.graphLeftTextBox.TabIndex = 79;
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new Point(298, 4);
			this.label14.Name = "label14";
			this.label14.Size = new Size(32, 13);
			this.label14.TabIndex = 87;
			this.label14.Text = "Auto:";
			// 
			// autoTestParamTextBox
			// 
			this.autoTestParamTextBox.Enabled = false;
			this.autoTestParamTextBox.Location = new Point(333, 1);
			this.autoTestParamTextBox.Name = "autoTestParamTextBox";
			this.autoTestParamTextBox.Size = new Size(107, 20);
			this.autoTestParamTextBox.TabIndex = 86;
			// 
			// printerComboBox
			// 
			this.printerComboBox.Enabled = false;
			this.printerComboBox.FormattingEnabled = true;
			this.printerComboBox.Location = new Point(142, 22);
			this.printerComboBox.Name = "printerComboBox";
			this.printerComboBox.Size = new Size(249, 21);
			this.printerComboBox.TabIndex = 90;
			// 
			// selectPrinterButton
			// 
			this.selectPrinterButton.Enabled = false;
			this.selectPrinterButton.Location = new Point(391, 22);
			this.selectPrinterButton.Name = "selectPrinterButton";
			this.selectPrinterButton.Size = new Size(50, 22);
			this.selectPrinterButton.TabIndex = 89;
			this.selectPrinterButton.Text = "Select";
			this.selectPrinterButton.UseVisualStyleBackColor = true;
			this.selectPrinterButton.Click += new EventHandler(this.selectPrinterButton_Click);
			// 
			// printerLabel
			// 
			this.printerLabel.AutoSize = true;
			this.printerLabel.Location = new Point(16, 25);
			this.printerLabel.Name = "printerLabel";
			this.printerLabel.Size = new Size(37, 13);
			this.printerLabel.TabIndex = 88;
			this.printerLabel.Text = "Printer";
			// 
			// PrinterCfgCtrl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.printerComboBox);
			this.Controls.Add(this.selectPrinterButton);
			this.Controls.Add(this.printerLabel);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.autoTestParamTextBox);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.graphHeightTextBox);
			this.Controls.Add(this.graphWidthTextBox);
			this.Controls.Add(this.graphTopTextBox);
			this.Controls.Add(this.graphLeftTextBox);
			this.Controls.Add(this.table1FormComboBox);
			this.Controls.Add(this.belowItems3Button);
			this.Controls.Add(this.belowItems2Button);
			this.Controls.Add(this.belowItems1Button);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.belowW0TextBox);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.belowW2TextBox);
			this.Controls.Add(this.belowW1TextBox);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.colW0TextBox);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.colW2TextBox);
			this.Controls.Add(this.colW1TextBox);
			this.Controls.Add(this.commonItems3Button);
			this.Controls.Add(this.commonItems2Button);
			this.Controls.Add(this.commonItems1Button);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.imageHeightTextBox);
			this.Controls.Add(this.imageWidthTextBox);
			this.Controls.Add(this.imageTopTextBox);
			this.Controls.Add(this.imageLeftTextBox);
			this.Controls.Add(this.imageNameTextBox);
			this.Controls.Add(this.footerItalicCheckBox);
			this.Controls.Add(this.footerBoldCheckBox);
			this.Controls.Add(this.footerFontSizeTextBox);
			this.Controls.Add(this.footerFontFamilyComboBox);
			this.Controls.Add(this.footerFontLabel);
			this.Controls.Add(this.docNameTextBox);
			this.Controls.Add(this.docNameLabel);
			this.Controls.Add(this.templateTextBox);
			this.Controls.Add(this.templateLabel);
			this.Controls.Add(this.goodOnlyCheckBox);
			this.Controls.Add(this.testItems2Button);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.bodyItalicCheckBox);
			this.Controls.Add(this.bodyBoldCheckBox);
			this.Controls.Add(this.headerItalicCheckBox);
			this.Controls.Add(this.headerBoldCheckBox);
			this.Controls.Add(this.titleItalicCheckBox);
			this.Controls.Add(this.titleBoldCheckBox);
			this.Controls.Add(this.bodyFontSizeTextBox);
			this.Controls.Add(this.headerFontSizeTextBox);
			this.Controls.Add(this.titleFontSizeTextBox);
			this.Controls.Add(this.bodyFontFamilyComboBox);
			this.Controls.Add(this.bodyFontLabel);
			this.Controls.Add(this.headerFontFamilyComboBox);
			this.Controls.Add(this.titleFontFamilyComboBox);
			this.Controls.Add(this.cultureComboBox);
			this.Controls.Add(this.cultureLabel);
			this.Controls.Add(this.footerButton);
			this.Controls.Add(this.headerButton);
			this.Controls.Add(this.testItemsButton);
			this.Controls.Add(this.bottomMarginTextBox);
			this.Controls.Add(this.titleFontLabel);
			this.Controls.Add(this.leftMarginTextBox);
			this.Controls.Add(this.headerFontLabel);
			this.Controls.Add(this.topMarginTextBox);
			this.Controls.Add(this.topMarginLabel);
			this.Controls.Add(this.orientationComboBox);
			this.Controls.Add(this.orientationLabel);
			this.Controls.Add(this.supressPrintingCheckBox);
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.nameLabel);
			this.Name = "PrinterCfgCtrl";
			this.Size = new Size(455, 350);
			this.Load += new EventHandler(this.PrinterCfgCtrl_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
