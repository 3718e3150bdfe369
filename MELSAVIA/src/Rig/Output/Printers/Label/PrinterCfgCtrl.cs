/*
 * Lets the user view and edit a label printer configuration held as a PrinterCfg. Setting Config
 * stores the object and calls Redraw, which writes each config field into its control as text. The
 * Load handler fills the culture and printer lists, takes the configured items to print and
 * redraws. Unlock enables the controls. VerifyCfg only checks the control text and collects
 * messages, while UpdateCfg writes the control values back into the config and returns flags
 * telling the host what changed. UpdateCfg parses the font size with Int32.Parse, so it expects
 * text that VerifyCfg has accepted.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Results;
using Results.Output.Printers;
using MELSAVIA.Rig.Configs;
using MELSAVIA.Rig.Generic;
using Common;
using System.Drawing.Printing;

namespace MELSAVIA.Rig.Output.Printers.Label
{
    public partial class PrinterCfgCtrl : ConfigCtrlUtils, IComponentCfgCtrl
    {
        // Logger
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(PrinterCfgCtrl));


        /// =================================================================
        /// implementation of relevant IComponentCfgCtrl members ///
        /// 
        private PrinterCfg config;

        /// <summary>
        /// Always false for this control.
        /// </summary>
        public bool ShowMore
        {
            get { return false; }
        }

        /// <summary>
        /// The setter casts with 'as', so a value that is not a PrinterCfg leaves config null;
        /// Redraw then returns at once and UpdateCfg reports noConfig.
        /// </summary>
        public IComponentCfg Config
        {
            get
            {
                return config;
            }
            set
            {
                config = value as PrinterCfg;
                Redraw();
            }
        }

        /// <summary>
        /// Working list of items to print. It is taken from the config on Load and replaced by the
        /// items dialog, and it reaches the config only through UpdateCfg.
        /// </summary>
        string[] itemsToPrint;

        /// <summary>
        /// The texts added to the orientation, font and barcode lists are the enum and family names
        /// that Redraw puts in each combo's Text and that VerifyCfg and UpdateCfg compare against.
        /// </summary>
        public PrinterCfgCtrl()
        {
            InitializeComponent();
            Localize();
            orientationComboBox.Items.Add(PageOrientation.PORTRAIT.ToString());
            orientationComboBox.Items.Add(PageOrientation.LANDSCAPE.ToString());
            foreach (FontFamily font in FontFamily.Families)
            {
                fontFamilyComboBox.Items.Add(font.Name);
            }
            // The loop runs from None up to, but not including, Mail_Program. UpdateCfg uses the
            // same bounds, so any type shown here can be matched back.
            for (BarcodeType e = BarcodeType.None; e < BarcodeType.Mail_Program; e++)
            {
                barcodeTypeComboBox.Items.Add(e.ToString());
            }
        }

        /// <summary>
        /// Fills the culture and printer lists, takes the config's items to print and redraws so
        /// the controls show the current values.
        /// </summary>
        private void PrinterCfgCtrl_Load(object sender, EventArgs e)
        {
            // Culture.Count is an end marker, not a selectable culture. VerifyCfg accepts only
            // text that is in this list.
            for (Culture en = Culture.system; en < Culture.Count; en++)
            {
                cultureComboBox.Items.Add(en.ToString());
            }

            // The localized default entry comes first. Redraw shows it when PrinterName is empty,
            // and UpdateCfg turns it back into an empty string.
            printerComboBox.Items.Add(Resources.Strings.default_printer);
            foreach (var printer in PrinterSettings.InstalledPrinters)
            {
                // Each installed printer is added by name after the default entry.
                printerComboBox.Items.Add(printer);
            }
            itemsToPrint = config.ItemsToPrint;
            Redraw();
        }

        private void Localize()
        {
        }
        
        /// <summary>
        /// Does nothing for this control.
        /// </summary>
        public void Closing()
        {
        }

        /// <summary>
        /// Returns without touching the controls while no config is set. Numbers are shown with
        /// ToString, so VerifyCfg later parses the same text back.
        /// </summary>
        private void Redraw()
        {
            if (config == null) return;
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
            // A null or empty PrinterName is shown as the default printer entry.
            printerComboBox.Text = String.IsNullOrEmpty(config.PrinterName) ? Resources.Strings.default_printer : config.PrinterName;
            templateTextBox.Text = config.Template;
            orientationComboBox.Text = config.PageOrientation.ToString();
            paperWidthTextBox.Text = config.PaperWidth.ToString();
            paperHeightTextBox.Text = config.PaperHeight.ToString();
            fontFamilyComboBox.Text = config.FontFamily;
            fontSizeTextBox.Text = config.FontSize.ToString();
            // FontStyle is a bit set split over two checkboxes. For example, 3 (Bold 1 plus Italic
            // 2) checks both boxes, and 2 checks only italic.
            boldCheckBox.Checked = (config.FontStyle & (int)FontStyle.Bold) != 0;
            italicCheckBox.Checked = (config.FontStyle & (int)FontStyle.Italic) != 0;
            cultureComboBox.Text = config.Culture.ToString();
            nrOfCopiesTextBox.Text = config.NrOfCopies.ToString();
            goodOnlyCheckBox.Checked = config.GoodOnly;
            barcodeTypeComboBox.Text = config.BarcodeType.ToString();
            barcodeLeftTextBox.Text = config.BarcodeLeft.ToString();
            barcodeTopTextBox.Text = config.BarcodeTop.ToString();
            barcodeWidthTextBox.Text = config.BarcodeWidth.ToString();
            barcodeHeightTextBox.Text = config.BarcodeHeight.ToString();
        }

        /// <summary>
        /// The designer creates these controls disabled, so editing is possible only after this
        /// call. The labels are left as they are.
        /// </summary>
        public void Unlock()
        {
            nameTextBox.Enabled = true;
            printerComboBox.Enabled = true;
            selectPrinterButton.Enabled = true;
            templateTextBox.Enabled = true;
            orientationComboBox.Enabled = true;
            paperWidthTextBox.Enabled = true;
            paperHeightTextBox.Enabled = true;
            itemsToPrintButton.Enabled = true;
            fontFamilyComboBox.Enabled = true;
            fontSizeTextBox.Enabled = true;
            boldCheckBox.Enabled = true;
            italicCheckBox.Enabled = true;
            cultureComboBox.Enabled = true;
            nrOfCopiesTextBox.Enabled = true;
            goodOnlyCheckBox.Enabled = true;
            barcodeTypeComboBox.Enabled = true;
            barcodeLeftTextBox.Enabled = true;
            barcodeTopTextBox.Enabled = true;
            barcodeWidthTextBox.Enabled = true;
            barcodeHeightTextBox.Enabled = true;
        }

        /// <summary>
        /// Each failed check appends a new line to message and adds only the message flag. The
        /// checks do not stop at the first failure, so message lists every problem. For example,
        /// width "abc" and copies "12" add two lines.
        /// </summary>
        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            CfgUpdateFlags update = CfgUpdateFlags.none;
            int tmpNr;
            // The template name is taken relative to a fixed templates folder. An empty name is
            // accepted.
            if (!String.IsNullOrEmpty(templateTextBox.Text) && !System.IO.File.Exists(System.IO.Path.Combine("C:\\MELSAVIA\\Templates", templateTextBox.Text)))
            {
                message += Environment.NewLine + "Template file missing";
                update |= CfgUpdateFlags.message;
            }
            // A negative result from GetOrientation marks the text as unknown.
            if (GetOrientation(orientationComboBox.Text) < 0)
            {
                message += Environment.NewLine + "Invalid page orientation";
                update |= CfgUpdateFlags.message;
            }
            if (!Int32.TryParse(paperWidthTextBox.Text, out tmpNr) || tmpNr <= 0)
            {
                message += Environment.NewLine + "Invalid paper width";
                update |= CfgUpdateFlags.message;
            }
            if (!Int32.TryParse(paperHeightTextBox.Text, out tmpNr) || tmpNr <= 0)
            {
                message += Environment.NewLine + "Invalid paper height";
                update |= CfgUpdateFlags.message;
            }
            // The range is inclusive, so 6 and 48 pass and 5 fails.
            if (!Int32.TryParse(fontSizeTextBox.Text, out tmpNr) || tmpNr < 6 || tmpNr > 48)
            {
                message += Environment.NewLine + "Font size' should be between 6 and 48";
                update |= CfgUpdateFlags.message;
            }
        
            // The culture text must match one of the names the Load handler added.
            if (!cultureComboBox.Items.Contains(cultureComboBox.Text))
            {
                message += Environment.NewLine + "Invalid culture";
                update |= CfgUpdateFlags.message;
            }
            // Zero copies is accepted, and the upper limit is 9 inclusive.
            if (!Int32.TryParse(nrOfCopiesTextBox.Text, out tmpNr) || tmpNr < 0 || tmpNr > 9)
            {
                message += Environment.NewLine + "'Number of copies' should be between 0 and 9";
                update |= CfgUpdateFlags.message;
            }
        
            if (!barcodeTypeComboBox.Items.Contains(barcodeTypeComboBox.Text))
            {
                message += Environment.NewLine + "Invalid barcode type";
                update |= CfgUpdateFlags.message;
            }
            // Left and top allow 0 to 2000, and width and height below allow 0 to 200, all
            // inclusive.
            if (!Int32.TryParse(barcodeLeftTextBox.Text, out tmpNr) || tmpNr < 0 || tmpNr > 2000)
            {
                message += Environment.NewLine + "Barcode 'Left' should be between 0 and 2000";
                update |= CfgUpdateFlags.message;
            }
        
            if (!Int32.TryParse(barcodeTopTextBox.Text, out tmpNr) || tmpNr < 0 || tmpNr > 2000)
            {
                message += Environment.NewLine + "Barcode 'Top' should be between 0 and 2000";
                update |= CfgUpdateFlags.message;
            }
            if (!Int32.TryParse(barcodeWidthTextBox.Text, out tmpNr) || tmpNr < 0 || tmpNr > 200)
            {
                message += Environment.NewLine + "Barcode 'Width' should be between 0 and 200";
                update |= CfgUpdateFlags.message;
            }
            if (!Int32.TryParse(barcodeHeightTextBox.Text, out tmpNr) || tmpNr < 0 || tmpNr > 200)
            {
                message += Environment.NewLine + "Barcode 'Height' should be between 0 and 200";
                update |= CfgUpdateFlags.message;
            }
            return update;
        }

        /// <summary>
        /// Compares each control value with the config field and writes back changes, ORing flags
        /// into the result. Name and printer changes report listItemTxt, other fields report
        /// updateInfo, and all of them report cfgLog. UpdateDifferent gets each field by ref
        /// together with the new value and the flags to report.
        /// </summary>
        public CfgUpdateFlags UpdateCfg()
        {
            CfgUpdateFlags change = CfgUpdateFlags.none;
            if (config == null) return CfgUpdateFlags.noConfig;

            if (config.Name != nameTextBox.Text)
            {
                config.Name = nameTextBox.Text;
                change |= CfgUpdateFlags.listItemTxt | CfgUpdateFlags.cfgLog;
            }
            // The default entry maps back to an empty PrinterName, the same value Redraw shows as
            // default.
            string tmpTxt = printerComboBox.Text == Resources.Strings.default_printer ? string.Empty : printerComboBox.Text;
            if (config.PrinterName != tmpTxt)
            {
                config.PrinterName = tmpTxt;
                change |= CfgUpdateFlags.listItemTxt | CfgUpdateFlags.cfgLog;
            }
            change |= UpdateDifferent(ref config.Template, templateTextBox.Text, CfgUpdateFlags.updateInfo | CfgUpdateFlags.cfgLog);
            if (config.PageOrientation != GetOrientation(orientationComboBox.Text))
            {
                config.PageOrientation = GetOrientation(orientationComboBox.Text);
                change |= CfgUpdateFlags.updateInfo | CfgUpdateFlags.cfgLog;
            }
            change |= UpdateDifferent(ref config.PaperWidth, paperWidthTextBox.Text, CfgUpdateFlags.updateInfo | CfgUpdateFlags.cfgLog);
            change |= UpdateDifferent(ref config.PaperHeight, paperHeightTextBox.Text, CfgUpdateFlags.updateInfo | CfgUpdateFlags.cfgLog);
            change |= UpdateDifferent(ref config.ItemsToPrint, itemsToPrint, CfgUpdateFlags.updateInfo | CfgUpdateFlags.cfgLog); ;
            change |= UpdateDifferent(ref config.FontFamily, fontFamilyComboBox.Text, CfgUpdateFlags.updateInfo | CfgUpdateFlags.cfgLog);
            // Int32.Parse throws on text that is not a number, which is why VerifyCfg has to
            // accept the font size first.
            change |= UpdateDifferent(ref config.FontSize, Int32.Parse(fontSizeTextBox.Text), CfgUpdateFlags.updateInfo | CfgUpdateFlags.cfgLog);

            // Bold and Italic are separate bits, so adding them gives the same result as OR. Both
            // checked gives 3.
            int fontStyle = ((boldCheckBox.Checked == true) ? (int)FontStyle.Bold : 0) + ((italicCheckBox.Checked == true) ? (int)FontStyle.Italic : 0);
            change |= UpdateDifferent(ref config.FontStyle, fontStyle, CfgUpdateFlags.updateInfo | CfgUpdateFlags.cfgLog);

            // Assigns only when a culture name matches the text and differs from the current
            // value. Text that matches no name leaves Culture unchanged.
            for (Culture en = Culture.system; en < Culture.Count; en++)
            {
                if (en.ToString().Equals(cultureComboBox.Text) && config.Culture != en)
                {
                    config.Culture = en;
                    change |= CfgUpdateFlags.updateInfo | CfgUpdateFlags.cfgLog;
                    break;
                }
            }
            change |= UpdateDifferent(ref config.NrOfCopies, nrOfCopiesTextBox.Text, CfgUpdateFlags.updateInfo | CfgUpdateFlags.cfgLog);
            change |= UpdateDifferent(ref config.GoodOnly, goodOnlyCheckBox.Checked, CfgUpdateFlags.updateInfo | CfgUpdateFlags.cfgLog);
            // Text that matches no listed barcode type leaves BarcodeType unchanged.
            for (BarcodeType en = BarcodeType.None; en < BarcodeType.Mail_Program; en++)
            {
                if (en.ToString().Equals(barcodeTypeComboBox.Text))
                {
                    config.BarcodeType = en;
                    change |= CfgUpdateFlags.updateInfo | CfgUpdateFlags.cfgLog;
                    break;
                }
            }
            change |= UpdateDifferent(ref config.BarcodeLeft, barcodeLeftTextBox.Text, CfgUpdateFlags.updateInfo | CfgUpdateFlags.cfgLog);
            change |= UpdateDifferent(ref config.BarcodeTop, barcodeTopTextBox.Text, CfgUpdateFlags.updateInfo | CfgUpdateFlags.cfgLog);
            change |= UpdateDifferent(ref config.BarcodeWidth, barcodeWidthTextBox.Text, CfgUpdateFlags.updateInfo | CfgUpdateFlags.cfgLog);
            change |= UpdateDifferent(ref config.BarcodeHeight, barcodeHeightTextBox.Text, CfgUpdateFlags.updateInfo | CfgUpdateFlags.cfgLog);

            // Listeners are notified only for updateInfo changes, so a change to the name or
            // printer alone raises no CfgChange.
            if ((change & CfgUpdateFlags.updateInfo) != 0)
            {
                Printer.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.CfgChange, config));
            }
            return change;
        }

        /// <summary>
        /// Opens the results selection dialog preset with the current items. OK replaces the
        /// working list, while cancel keeps it. In both cases the config is not changed here.
        /// </summary>
        private void itemsToPrintButton_Click(object sender, EventArgs e)
        {
            Results.Forms.ResultsConfigDlg selectDlg = new Results.Forms.ResultsConfigDlg();
            selectDlg.SelectedItems = WMeterRsltItemSpec.FromStrArray(itemsToPrint);
            if (selectDlg.ShowDialog() == DialogResult.OK)
            {
                itemsToPrint = WMeterRsltItemSpec.ToStrArray(selectDlg.SelectedItems);
            }
        }

        /// <summary>
        /// Static, so one set of handlers is shared by all instances.
        /// </summary>
        public static event System.EventHandler<CmdResponseArgs> CmdResponseHandler;
        /// <summary>
        /// Does nothing without subscribers. An exception from a handler is logged and not
        /// rethrown, so the caller continues.
        /// </summary>
        public static void OnCmdResponse(object sender, CmdResponseArgs args)
        {
            if (CmdResponseHandler == null)
                return;
            try
            {
                CmdResponseHandler(sender, args);
            }
            catch (Exception ex)
            {
                log.Error("CmdResponseHandler(...) failed", ex);
            }
        }
        /// <summary>
        /// Does nothing for this control.
        /// </summary>
        public void StartResponseHandler()
        {
        }

        /// <summary>
        /// Does nothing for this control.
        /// </summary>
        public void StopResponseHandler()
        {
        }

        /// <summary>
        /// On OK the chosen printer name goes only into the combo text; UpdateCfg stores it later.
        /// </summary>
        private void selectPrinterButton_Click(object sender, EventArgs e)
        {
            PrintDialog printDialog = new PrintDialog();
            if (printDialog.ShowDialog() == DialogResult.OK)
            {
                printerComboBox.Text = printDialog.PrinterSettings.PrinterName;
            }
        }
    }
}
