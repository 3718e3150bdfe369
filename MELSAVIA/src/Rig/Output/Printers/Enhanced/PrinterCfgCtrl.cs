/*
 * Lets a user view and edit a PrinterCfg: printer, template, page orientation, margins, four font
 * groups, culture, copies, barcode and the header, footer and result-item lists. Setting Config
 * stores the object and fills the controls through Redraw, and the Load handler then fills the
 * culture and printer lists and copies the header, footer and item lists into working fields.
 * Every editor starts disabled until Unlock is called. The caller checks the input with VerifyCfg,
 * then calls UpdateCfg, which writes changed values back, returns flags saying what changed and,
 * when Redraw is set, notifies Printer.OnCfgChange.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Common;
using Results;
using Results.Forms;
using Results.Output.Printers;
using MELSAVIA.Resources;
using MELSAVIA.Rig.Configs;
using MELSAVIA.Rig.Generic;
using log4net;

namespace MELSAVIA.Rig.Output.Printers.Enhanced
{
    public partial class PrinterCfgCtrl : ConfigCtrlUtils, IComponentCfgCtrl
    {
        /// <summary>
        /// Shared logger, used only to record exceptions thrown by CmdResponseHandler subscribers.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(PrinterCfgCtrl));

        /// <summary>
        /// Holds null when Config is given an object that is not a PrinterCfg, because the setter
        /// uses an "as" cast.
        /// </summary>
        PrinterCfg config;
        /// <summary>
        /// Working copies of the header, item lists and footer. The edit dialogs change only these
        /// fields, and the values reach config only when UpdateCfg runs.
        /// </summary>
        String header;
        String[] commonItems;
        String[] testItems;
        String footer;

        /// <summary>
        /// Always false for this control.
        /// </summary>
        public bool ShowMore { get { return false; } }

        /// <summary>
        /// cfg property.
        /// </summary>
        public IComponentCfg Config
        {
            get { return config; }
            set
            {
                // A non-PrinterCfg value leaves config null, and Redraw then returns without
                // touching the controls.
                config = value as PrinterCfg;
                Redraw();
            }
        }

        public PrinterCfgCtrl()
        {
            InitializeComponent();
            Localize();
            // Orientation items are the enum names, so Redraw can select one by assigning
            // PageOrientation.ToString() to Text.
            orientationComboBox.Items.Add(PageOrientation.portrait.ToString());
            orientationComboBox.Items.Add(PageOrientation.landscape.ToString());
            // All four font-family lists get the same installed families, so any stored family
            // name that is installed can be shown in each of them.
            foreach (FontFamily family in FontFamily.Families)
            {
                titleFontFamilyComboBox.Items.Add(family.Name);
                headerFontFamilyComboBox.Items.Add(family.Name);
                bodyFontFamilyComboBox.Items.Add(family.Name);
                footerFontFamilyComboBox.Items.Add(family.Name);
            }
            // Lists every BarcodeType from None to QR_Code in enum order; UpdateCfg maps the
            // selected text back using the same range.
            for (BarcodeType bt = BarcodeType.None; bt <= BarcodeType.QR_Code; bt++)
            {
                barcodeTypeComboBox.Items.Add(bt.ToString());
            }
        }

        private void PrinterCfgCtrl_Load(object sender, EventArgs e)
        {
            // Lists every Culture from system to SK by name; VerifyCfg accepts only text found in
            // this list.
            for (Culture c = Culture.system; c <= Culture.SK; c++)
            {
                cultureComboBox.Items.Add(c.ToString());
            }
            // The localized default-printer entry comes first; UpdateCfg stores it as an empty
            // PrinterName, and Redraw shows it again for an empty or null name.
            printerComboBox.Items.Add(Strings.default_printer);
            foreach (String s in PrinterSettings.InstalledPrinters)
            {
                printerComboBox.Items.Add(s);
            }
            // Reads config with no null check, so Config must be set to a PrinterCfg before the
            // control loads.
            header = config.Header;
            commonItems = config.CommonItems;
            testItems = config.SelectedItems;
            footer = config.Footer;
            Redraw();
        }

        /// <summary>
        /// Replaces designer captions; some come from the Strings resources and others are fixed
        /// English text.
        /// </summary>
        private void Localize()
        {
            nameLabel.Text = Strings.Name;
            printerLabel.Text = Strings.Printer;
            selectPrinterButton.Text = "Select";
            cultureLabel.Text = "Culture";
            headerButton.Text = Strings.Header;
            commonItemsButton.Text = "Common items";
            testItemsButton.Text = "Test items";
            footerButton.Text = Strings.Footer;
        }

        public void Closing()
        {
        }

        void Redraw()
        {
            // Nothing is shown until a PrinterCfg has been assigned.
            if (config == null) { return; }
            classNameLabel.Text = config.ClassName;
            nameTextBox.Text = config.Name;
            printerComboBox.Text = String.IsNullOrEmpty(config.PrinterName) ? Strings.default_printer : config.PrinterName;
            templateTextBox.Text = config.Template;
            orientationComboBox.Text = config.PageOrientation.ToString();

            topMarginTextBox.Text = config.TopMargin.ToString();
            bottomMarginTextBox.Text = config.BottomMargin.ToString();
            leftMarginTextBox.Text = config.LeftMargin.ToString();

            titleFontFamilyComboBox.Text = config.TitFntFml;
            titleFontSizeTextBox.Text = config.TitFntSz.ToString();
            // Font style is a bit set: bit value 1 means bold and 2 means italic. For example, a
            // style of 3 ticks both boxes, and 2 ticks only italic.
            titleBoldCheckBox.Checked = (config.TitFntSty & 1) != 0;
            titleItalicCheckBox.Checked = (config.TitFntSty & 2) != 0;

            headerFontFamilyComboBox.Text = config.HdrFntFml;
            headerFontSizeTextBox.Text = config.HdrFntSz.ToString();
            headerBoldCheckBox.Checked = (config.HdrFntSty & 1) != 0;
            headerItalicCheckBox.Checked = (config.HdrFntSty & 2) != 0;

            bodyFontFamilyComboBox.Text = config.BodyFntFml;
            bodyFontSizeTextBox.Text = config.BodyFntSz.ToString();
            bodyBoldCheckBox.Checked = (config.BodyFntSty & 1) != 0;
            bodyItalicCheckBox.Checked = (config.BodyFntSty & 2) != 0;

            footerFontFamilyComboBox.Text = config.FooterFntFml;
            footerFontSizeTextBox.Text = config.FooterFntSz.ToString();
            footerBoldCheckBox.Checked = (config.FooterFntSty & 1) != 0;
            footerItalicCheckBox.Checked = (config.FooterFntSty & 2) != 0;
            supressPrintingCheckBox.Checked = config.SupressPrinting;
            goodOnlyCheckBox.Checked = config.GoodOnly;

            cultureComboBox.Text = config.Culture.ToString();
            docNameTextBox.Text = config.DocName;
            nrOfCopiesTextBox.Text = config.NrOfCopies.ToString();

            barcodeTypeComboBox.Text = config.BarcodeType.ToString();
            barcodeWidthTextBox.Text = config.BarcodeWidth.ToString();
            barcodeHeightTextBox.Text = config.BarcodeHeight.ToString();
        }

        /// <summary>
        /// Enables every editing control; the designer creates them all disabled, so the view is
        /// read-only until this call.
        /// </summary>
        public void Unlock()
        {
            nameTextBox.Enabled = true;
            printerComboBox.Enabled = true;
            selectPrinterButton.Enabled = true;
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
            commonItemsButton.Enabled = true;
            testItemsButton.Enabled = true;
            footerButton.Enabled = true;
            docNameTextBox.Enabled = true;
            nrOfCopiesTextBox.Enabled = true;
            barcodeTypeComboBox.Enabled = true;
            barcodeWidthTextBox.Enabled = true;
            barcodeHeightTextBox.Enabled = true;
        }

        /// <summary>
        /// Checks the control texts without changing config. Each failed rule appends a newline and
        /// a message to the caller's text and adds Invalid to the result, so every problem is
        /// reported together rather than only the first.
        /// </summary>
        public CfgUpdateFlags VerifyCfg(ref String message)
        {
            CfgUpdateFlags res = CfgUpdateFlags.Unchanged;
            // A negative result from GetOrientation marks the orientation text as unrecognized.
            if (GetOrientation(orientationComboBox.Text) < 0)
            {
                message = message + Environment.NewLine + "Invalid 'Page orientation'";
                res |= CfgUpdateFlags.Invalid;
            }
            int margin;
            // Text that is not an integer fails TryParse and is reported with the same message as
            // an out-of-range value. For example, "abc" or "600" both fail the 0 to 500 top-margin
            // rule.
            if (!Int32.TryParse(topMarginTextBox.Text, out margin) || margin < 0 || margin > 500)
            {
                message = message + Environment.NewLine + "'Top margin' should be between 0 and 500";
                res |= CfgUpdateFlags.Invalid;
            }
            if (!Int32.TryParse(bottomMarginTextBox.Text, out margin) || margin < 0 || margin > 200)
            {
                message = message + Environment.NewLine + "'Bottom margin' should be between 0 and 200";
                res |= CfgUpdateFlags.Invalid;
            }
            if (!Int32.TryParse(leftMarginTextBox.Text, out margin) || margin < 0 || margin > 200)
            {
                message = message + Environment.NewLine + "Left margin' should be between 0 and 200";
                res |= CfgUpdateFlags.Invalid;
            }
            int fontSize;
            // Title, header and body sizes must lie between 6 and 48 inclusive, while the footer
            // allows sizes down to 4.
            if (!Int32.TryParse(titleFontSizeTextBox.Text, out fontSize) || fontSize < 6 || fontSize > 48)
            {
                message = message + Environment.NewLine + "Title font size' should be between 6 and 48";
                res |= CfgUpdateFlags.Invalid;
            }
            if (!Int32.TryParse(headerFontSizeTextBox.Text, out fontSize) || fontSize < 6 || fontSize > 48)
            {
                message = message + Environment.NewLine + "Header font size' should be between 6 and 48";
                res |= CfgUpdateFlags.Invalid;
            }
            if (!Int32.TryParse(bodyFontSizeTextBox.Text, out fontSize) || fontSize < 6 || fontSize > 48)
            {
                message = message + Environment.NewLine + "Body font size' should be between 6 and 48";
                res |= CfgUpdateFlags.Invalid;
            }
            if (!Int32.TryParse(footerFontSizeTextBox.Text, out fontSize) || fontSize < 4 || fontSize > 48)
            {
                message = message + Environment.NewLine + "Footer font size' should be between 4 and 48";
                res |= CfgUpdateFlags.Invalid;
            }
            // Culture and barcode type must match a list item exactly, so typed text that is not
            // one of the enum names is rejected.
            if (!cultureComboBox.Items.Contains(cultureComboBox.Text))
            {
                message = message + Environment.NewLine + "Invalid culture";
                res |= CfgUpdateFlags.Invalid;
            }
            int i;
            // Copies must be from 1 to 9 inclusive, so 0 and 10 are both rejected.
            if (!Int32.TryParse(nrOfCopiesTextBox.Text, out i) || i < 1 || i > 9)
            {
                message = message + Environment.NewLine + "'Copies' should be between 1 and 9";
                res |= CfgUpdateFlags.Invalid;
            }
            if (!barcodeTypeComboBox.Items.Contains(barcodeTypeComboBox.Text))
            {
                message = message + Environment.NewLine + "Invalid barcode type";
                res |= CfgUpdateFlags.Invalid;
            }
            // Barcode width and height accept 0 to 200 inclusive.
            if (!Int32.TryParse(barcodeWidthTextBox.Text, out i) || i < 0 || i > 200)
            {
                message = message + Environment.NewLine + "Barcode 'Width' should be between 0 and 200";
                res |= CfgUpdateFlags.Invalid;
            }
            if (!Int32.TryParse(barcodeHeightTextBox.Text, out i) || i < 0 || i > 200)
            {
                message = message + Environment.NewLine + "Barcode 'Height' should be between 0 and 200";
                res |= CfgUpdateFlags.Invalid;
            }
            return res;
        }

        /// <summary>
        /// Copies control values into config and ORs together flags describing the changes.
        /// Unchanged values add no flag, so a call with nothing edited returns Unchanged.
        /// </summary>
        public CfgUpdateFlags UpdateCfg()
        {
            CfgUpdateFlags res = CfgUpdateFlags.Unchanged;
            // With no PrinterCfg assigned there is nothing to update, and the result is Invalid.
            if (config == null) { return CfgUpdateFlags.Invalid; }

            // A changed name or printer also asks the parent to redraw and update, not just this
            // control.
            if (config.Name != nameTextBox.Text)
            {
                config.Name = nameTextBox.Text;
                res |= CfgUpdateFlags.RedrawParent | CfgUpdateFlags.UpdateParent; ;
            }
            // Maps the default-printer entry back to an empty string, the reverse of what Redraw
            // does.
            String printerName = (printerComboBox.Text == Strings.default_printer) ? String.Empty : printerComboBox.Text;
            if (config.PrinterName != printerName)
            {
                config.PrinterName = printerName;
                res |= CfgUpdateFlags.RedrawParent | CfgUpdateFlags.UpdateParent; ;
            }

            // GetOrientation is called twice with the same text; the second call supplies the
            // value that is stored.
            if (config.PageOrientation != GetOrientation(orientationComboBox.Text))
            { config.PageOrientation = GetOrientation(orientationComboBox.Text); res |= CfgUpdateFlags.Redraw; }

            // Finds the Culture whose name equals the combo text. If none matches, the loop ends
            // without a match and config.Culture is kept.
            for (Culture c = Culture.system; c <= Culture.SK; c++)
            {
                if (c.ToString().Equals(cultureComboBox.Text))
                {
                    if (config.Culture != c) { config.Culture = c; res |= CfgUpdateFlags.Redraw; }
                    break;
                }
            }

            // Numeric fields such as the margins are passed as raw text to UpdateDifferent, which
            // is expected to flag Redraw only when the stored value differs.
            res |= UpdateDifferent(ref config.Template, templateTextBox.Text, CfgUpdateFlags.Redraw);
            res |= UpdateDifferent(ref config.TopMargin, topMarginTextBox.Text, CfgUpdateFlags.Redraw);
            res |= UpdateDifferent(ref config.BottomMargin, bottomMarginTextBox.Text, CfgUpdateFlags.Redraw);
            res |= UpdateDifferent(ref config.LeftMargin, leftMarginTextBox.Text, CfgUpdateFlags.Redraw);

            res |= UpdateDifferent(ref config.TitFntFml, titleFontFamilyComboBox.Text, CfgUpdateFlags.Redraw);
            res |= UpdateDifferent(ref config.TitFntSz, titleFontSizeTextBox.Text, CfgUpdateFlags.Redraw);
            // Rebuilds the style bits from the check boxes. For example, bold only gives 1 + 0 =
            // 1, and bold with italic gives 1 + 2 = 3.
            int style = (titleBoldCheckBox.Checked ? 1 : 0) + (titleItalicCheckBox.Checked ? 2 : 0);
            res |= UpdateDifferent(ref config.TitFntSty, style, CfgUpdateFlags.Redraw);

            res |= UpdateDifferent(ref config.HdrFntFml, headerFontFamilyComboBox.Text, CfgUpdateFlags.Redraw);
            res |= UpdateDifferent(ref config.HdrFntSz, headerFontSizeTextBox.Text, CfgUpdateFlags.Redraw);
            style = (headerBoldCheckBox.Checked ? 1 : 0) + (headerItalicCheckBox.Checked ? 2 : 0);
            res |= UpdateDifferent(ref config.HdrFntSty, style, CfgUpdateFlags.Redraw);

            res |= UpdateDifferent(ref config.BodyFntFml, bodyFontFamilyComboBox.Text, CfgUpdateFlags.Redraw);
            // Body and footer sizes use Int32.Parse, which throws on non-integer text, so
            // VerifyCfg must pass before this method is called.
            res |= UpdateDifferent(ref config.BodyFntSz, Int32.Parse(bodyFontSizeTextBox.Text), CfgUpdateFlags.Redraw);
            style = (bodyBoldCheckBox.Checked ? 1 : 0) + (bodyItalicCheckBox.Checked ? 2 : 0);
            res |= UpdateDifferent(ref config.BodyFntSty, style, CfgUpdateFlags.Redraw);

            res |= UpdateDifferent(ref config.FooterFntFml, footerFontFamilyComboBox.Text, CfgUpdateFlags.Redraw);
            res |= UpdateDifferent(ref config.FooterFntSz, Int32.Parse(footerFontSizeTextBox.Text), CfgUpdateFlags.Redraw);
            style = (footerBoldCheckBox.Checked ? 1 : 0) + (footerItalicCheckBox.Checked ? 2 : 0);
            res |= UpdateDifferent(ref config.FooterFntSty, style, CfgUpdateFlags.Redraw);
            res |= UpdateDifferent(ref config.SupressPrinting, supressPrintingCheckBox.Checked, CfgUpdateFlags.Redraw);
            res |= UpdateDifferent(ref config.GoodOnly, goodOnlyCheckBox.Checked, CfgUpdateFlags.Redraw);
            // Header, footer and the item lists come from the working fields that the button
            // dialogs set, not from any control.
            res |= UpdateDifferent(ref config.Header, header, CfgUpdateFlags.Redraw);
            res |= UpdateDifferent(ref config.CommonItems, commonItems, CfgUpdateFlags.Redraw);
            res |= UpdateDifferent(ref config.SelectedItems, testItems, CfgUpdateFlags.Redraw);
            res |= UpdateDifferent(ref config.Footer, footer, CfgUpdateFlags.Redraw);
            res |= UpdateDifferent(ref config.DocName, docNameTextBox.Text, CfgUpdateFlags.Redraw);
            res |= UpdateDifferent(ref config.NrOfCopies, nrOfCopiesTextBox.Text, CfgUpdateFlags.Redraw);
            // Maps the barcode text back to its enum value the same way as culture; text with no
            // match leaves BarcodeType unchanged.
            for (BarcodeType bt = BarcodeType.None; bt <= BarcodeType.QR_Code; bt++)
            {
                if (bt.ToString().Equals(barcodeTypeComboBox.Text))
                {
                    if (config.BarcodeType != bt) { config.BarcodeType = bt; res |= CfgUpdateFlags.Redraw; }
                    break;
                }
            }
            res |= UpdateDifferent(ref config.BarcodeWidth, barcodeWidthTextBox.Text, CfgUpdateFlags.Redraw);
            res |= UpdateDifferent(ref config.BarcodeHeight, barcodeHeightTextBox.Text, CfgUpdateFlags.Redraw);
            // Other components are told about the new config only when something flagged Redraw.
            // Name or printer changes alone set only the parent flags.
            if ((res & CfgUpdateFlags.Redraw) == CfgUpdateFlags.Redraw)
            {
                Printer.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.CfgChange, config));
            }
            return res;
        }

        private void headerButton_Click(object sender, EventArgs e)
        {
            // The stored header uses "~" as its line separator, so it is turned into real line
            // breaks for editing. A null or empty header opens the dialog with empty text.
            HeaderFooterDlg dlg = new HeaderFooterDlg(
                true, String.IsNullOrEmpty(header) ? String.Empty : header.Replace("~", Environment.NewLine));
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Line breaks are turned back into "~" for storage; a cancelled dialog leaves the
                // header as it was.
                header = dlg.EditedText.Replace(Environment.NewLine, "~");
            }
        }

        private void commonItemsButton_Click(object sender, EventArgs e)
        {
            // Reads MetersKind from config, so config must be set before the button is used. The
            // chosen items are stored as a string array produced by WMeterRsltItemSpec.
            ResultsConfigDlg dlg = new ResultsConfigDlg();
            dlg.MetersKind = config.MetersKind;
            dlg.SelectedItems = WMeterRsltItemSpec.FromStrArray(commonItems);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                commonItems = WMeterRsltItemSpec.ToStrArray(dlg.SelectedItems);
            }
        }

        private void testItemsButton_Click(object sender, EventArgs e)
        {
            // Same flow as the common-items button, but builds the dialog with the constructor
            // that takes true, and stores the result in testItems.
            ResultsConfigDlg dlg = new ResultsConfigDlg(true);
            dlg.MetersKind = config.MetersKind;
            dlg.SelectedItems = WMeterRsltItemSpec.FromStrArray(testItems);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                testItems = WMeterRsltItemSpec.ToStrArray(dlg.SelectedItems);
            }
        }

        private void footerButton_Click(object sender, EventArgs e)
        {
            // Same "~" to line-break round trip as the header, opened with false instead of true.
            HeaderFooterDlg dlg = new HeaderFooterDlg(
                false, String.IsNullOrEmpty(footer) ? String.Empty : footer.Replace("~", Environment.NewLine));
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                footer = dlg.EditedText.Replace(Environment.NewLine, "~");
            }
        }

        public static event EventHandler<CmdResponseArgs> CmdResponseHandler;
        /// <summary>
        /// Raises the static CmdResponseHandler event for its subscribers; any exception they throw
        /// is logged and not passed on to the caller.
        /// </summary>
        public static void OnCmdResponse(Object sender, CmdResponseArgs args)
        {
            try
            {
                if (CmdResponseHandler != null)
                {
                    CmdResponseHandler(sender, args);
                }
            }
            catch (Exception e)
            {
                log.Error("CmdResponseHandler(...) failed", e);
            }
        }

        public void StartResponseHandler() { }
        public void StopResponseHandler() { }

        private void selectPrinterButton_Click(object sender, EventArgs e)
        {
            // Only fills the printer combo with the chosen name; config.PrinterName changes when
            // UpdateCfg runs.
            PrintDialog dlg = new PrintDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                printerComboBox.Text = dlg.PrinterSettings.PrinterName;
            }
        }
    }
}
