/*
 * A WinForms control for viewing and editing a multi-label printer configuration (PrinterCfg). The
 * Config setter and the Load handler copy the configuration into the controls through Redraw. The
 * designer creates every input disabled, so nothing can be edited until the host calls Unlock. The
 * host then calls VerifyCfg to check the raw text and UpdateCfg to write the values back.
 * UpdateCfg returns flags that sort the changes into Important and NonImportant, and it notifies
 * printers when an important change occurs. The items-to-print list is edited separately in a
 * dialog and reaches the configuration only through UpdateCfg.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.IO;

using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Output.Printers;
using MELSAVIA.Rig.Configs;

using log4net;
using Common;
using MELSAVIA.Rig;

namespace MELSAVIA.Rig.Output.Printers.MultiLabel
{
    public partial class PrinterCfgCtrl : ConfigCtrlUtils, IComponentCfgCtrl
    {
        #region Private members

        /// <summary>
        /// Shared by all instances; it only records exceptions thrown by CmdResponseHandler
        /// subscribers.
        /// </summary>
        private static ILog log = LogManager.GetLogger(typeof(PrinterCfgCtrl));

        /// <summary>
        /// Null until Config receives a PrinterCfg; while null, Redraw does nothing and UpdateCfg
        /// returns Fail.
        /// </summary>
        private PrinterCfg config;
        /// <summary>
        /// Pending selection for the items dialog; it starts as the config's array and is replaced
        /// when the dialog is confirmed.
        /// </summary>
        private String[] itemsToPrint;
        #endregion

        /// <summary>
        /// Always false, so the host gets no extended view from this control.
        /// </summary>
        public bool ShowMore
        {
            get { return false; }
        }

        public IComponentCfg Config
        {
            get { return config; }
            set
            {
                // A value that is not a PrinterCfg leaves config null and keeps the previous
                // itemsToPrint, so Redraw leaves the controls unchanged.
                config = value as PrinterCfg;
                if (config != null) itemsToPrint = config.ItemsToPrint;
                Redraw();
            }
        }
        
        public PrinterCfgCtrl()
        {
            InitializeComponent();
            Localize();
            orientationComboBox.Items.Add(PageOrientation.Portrait.ToString());
            orientationComboBox.Items.Add(PageOrientation.Landscape.ToString());
            foreach (FontFamily ff in FontFamily.Families)
            {
                fontFamilyComboBox.Items.Add(ff.Name);
            }
            // Incrementing the enum walks its numeric values from None to QR_Code; any gap in that
            // range would add an item whose ToString is just a number.
            for (Results.Output.Printers.BarcodeType barcodeType = Results.Output.Printers.BarcodeType.None;
                 barcodeType <= Results.Output.Printers.BarcodeType.QR_Code; barcodeType++)
            {
                barcodeTypeComboBox.Items.Add(barcodeType.ToString());
            }
        }

        /// <summary>
        /// Config must already be set when the control loads, because config is dereferenced here
        /// without a null check.
        /// </summary>
        private void PrinterCfgCtrl_Load(object sender, EventArgs e)
        {
            for (Culture culture = Culture.system; culture <= Culture.SK; culture++)
            {
                cultureComboBox.Items.Add(culture.ToString());
            }
            // This localized first entry stands for an empty PrinterName; Redraw and UpdateCfg
            // translate between the two.
            printerComboBox.Items.Add(Resources.Strings.default_printer);
            foreach (String spname in PrinterSettings.InstalledPrinters)
            {
                printerComboBox.Items.Add(spname);
            }
            // Redraw runs again so the controls show the configuration after the culture and
            // printer lists have been filled.
            itemsToPrint = config.ItemsToPrint;
            Redraw();
        }

        private void Localize()
        {
        }

        public void Closing()
        {
        }

        /// <summary>
        /// Only copies config values into the controls; it never changes their enabled state and
        /// never writes back.
        /// </summary>
        private void Redraw()
        {
            if (config == null) return;

            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
            printerComboBox.Text = (String.IsNullOrEmpty(config.PrinterName)) ? Resources.Strings.default_printer : 
                config.PrinterName;
            orientationComboBox.Text = config.PageOrientation.ToString();
            labelColumnsCountTextBox.Text = config.LabelColumnsCount.ToString();
            leftTopLabelLeftTextBox.Text = config.LeftTopLabelLeft.ToString();
            leftTopLabelTopTextBox.Text = config.LeftTopLabelTop.ToString();
            nrOfCopiesTextBox.Text = config.NrOfCopies.ToString();
            goodOnlyCheckBox.Checked = config.GoodOnly; 
            labelWidthTextBox.Text = config.LabelWidth.ToString();
            labelHeightTextBox.Text = config.LabelHeight.ToString();
            templateTextBox.Text = config.Template;
            fontFamilyComboBox.Text = config.FontFamily;
            fontSizeTextBox.Text = config.FontSize.ToString();
            // FontStyle is kept as an int bit mask with Bold = 1 and Italic = 2; for example, 3
            // checks both boxes.
            boldCheckBox.Checked = (config.FontStyle & (int)FontStyle.Bold) > 0;
            italicCheckBox.Checked = (config.FontStyle & (int)FontStyle.Italic) > 0;
            cultureComboBox.Text = config.Culture.ToString();
            barcodeTypeComboBox.Text = config.BarcodeType.ToString();
            barcodeLeftTextBox.Text = config.BarcodeLeft.ToString();
            barcodeTopTextBox.Text = config.BarcodeTop.ToString();
            barcodeWidthTextBox.Text = config.BarcodeWidth.ToString();
            barcodeHeightTextBox.Text = config.BarcodeHeight.ToString();
        }

        /// <summary>
        /// Nothing in this control disables the inputs again once they are enabled here.
        /// </summary>
        public void Unlock()
        {
            nameTextBox.Enabled = true;
            printerComboBox.Enabled = true;
            selectPrinterButton.Enabled = true;
            orientationComboBox.Enabled = true;
            labelColumnsCountTextBox.Enabled = true;
            leftTopLabelLeftTextBox.Enabled = true;
            leftTopLabelTopTextBox.Enabled = true;
            nrOfCopiesTextBox.Enabled = true;
            goodOnlyCheckBox.Enabled = true;
            itemsToPrintButton.Enabled = true;
            labelWidthTextBox.Enabled = true;
            labelHeightTextBox.Enabled = true;
            templateTextBox.Enabled = true;
            fontFamilyComboBox.Enabled = true;
            fontSizeTextBox.Enabled = true;
            boldCheckBox.Enabled = true;
            italicCheckBox.Enabled = true;
            cultureComboBox.Enabled = true;
            barcodeTypeComboBox.Enabled = true;
            barcodeLeftTextBox.Enabled = true;
            barcodeTopTextBox.Enabled = true;
            barcodeWidthTextBox.Enabled = true;
            barcodeHeightTextBox.Enabled = true;
        }

        /// <summary>
        /// Reads only the controls, never config; every failing check appends a line to message and
        /// sets Fail, so all problems are reported together and 0 means every check passed.
        /// </summary>
        public CfgUpdateFlags VerifyCfg(ref String message)
        {
            int int_result = 0;

            CfgUpdateFlags flags = 0;

            // An empty template name is accepted; otherwise the name is looked up under the fixed
            // templates folder, though Path.Combine returns the typed text unchanged if it is
            // already a rooted path.
            if (!String.IsNullOrEmpty(templateTextBox.Text) &&
                !File.Exists(Path.Combine("C:\\MELSAVIA\\Templates", templateTextBox.Text)))
            {
                message += Environment.NewLine + "Template file missing";
                flags |= CfgUpdateFlags.Fail;
            }
            // A negative result from GetOrientation is treated as an unknown orientation text.
            if (GetOrientation(orientationComboBox.Text) < 0)
            {
                message += Environment.NewLine + "Invalid page orientation";
                flags |= CfgUpdateFlags.Fail;
            }
            // Columns must be at least 1, offsets may be 0, and label width and height must be
            // strictly positive.
            if (!Int32.TryParse(labelColumnsCountTextBox.Text, out int_result) || (int_result < 1))
            {
                message += Environment.NewLine + "Invalid label columns count";
                flags |= CfgUpdateFlags.Fail;
            }
            if (!Int32.TryParse(leftTopLabelLeftTextBox.Text, out int_result) || (int_result < 0))
            {
                message += Environment.NewLine + "Invalid left-top label left";
                flags |= CfgUpdateFlags.Fail;
            }
            if (!Int32.TryParse(leftTopLabelTopTextBox.Text, out int_result) || (int_result < 0))
            {
                message += Environment.NewLine + "Invalid left-top label top";
                flags |= CfgUpdateFlags.Fail;
            }
            if (!Int32.TryParse(labelWidthTextBox.Text, out int_result) || (int_result <= 0))
            {
                message += Environment.NewLine + "Invalid label width";
                flags |= CfgUpdateFlags.Fail;
            }
            if (!Int32.TryParse(labelHeightTextBox.Text, out int_result) || (int_result <= 0))
            {
                message += Environment.NewLine + "Invalid label height";
                flags |= CfgUpdateFlags.Fail;
            }
            // Inclusive range; for example, "5" fails, "48" passes, and non-numeric text fails at
            // TryParse.
            if (!Int32.TryParse(fontSizeTextBox.Text, out int_result) || (int_result < 6) || (int_result > 48))
            {
                message += Environment.NewLine + "Font size\' should be between 6 and 48";
                flags |= CfgUpdateFlags.Fail;
            }
            // The text must exactly equal one of the listed names, so a free-typed value that is
            // not in the list is rejected.
            if (!cultureComboBox.Items.Contains(cultureComboBox.Text))
            {
                message += Environment.NewLine + "Invalid culture";
                flags |= CfgUpdateFlags.Fail;
            }
            if (!Int32.TryParse(nrOfCopiesTextBox.Text, out int_result) || (int_result < 0) || (int_result > 9))
            {
                message += Environment.NewLine + "\'Number of copies\' should be between 0 and 9";
                flags |= CfgUpdateFlags.Fail;
            }
            if (!barcodeTypeComboBox.Items.Contains(barcodeTypeComboBox.Text))
            {
                message += Environment.NewLine + "Invalid barcode type";
                flags |= CfgUpdateFlags.Fail;
            }
            // Barcode position may range from 0 to 2000, while barcode width and height may range
            // from 0 to 200.
            if (!Int32.TryParse(barcodeLeftTextBox.Text, out int_result) || (int_result < 0) || (int_result > 2000))
            {
                message += Environment.NewLine + "Barcode \'Left\' should be between 0 and 2000";
                flags |= CfgUpdateFlags.Fail;
            }
            if (!Int32.TryParse(barcodeTopTextBox.Text, out int_result) || (int_result < 0) || (int_result > 2000))
            {
                message += Environment.NewLine + "Barcode \'Top\' should be between 0 and 2000";
                flags |= CfgUpdateFlags.Fail;
            }
            if (!Int32.TryParse(barcodeWidthTextBox.Text, out int_result) || (int_result < 0) || (int_result > 200))
            {
                message += Environment.NewLine + "Barcode \'Width\' should be between 0 and 200";
                flags |= CfgUpdateFlags.Fail;
            }
            if (!Int32.TryParse(barcodeHeightTextBox.Text, out int_result) || (int_result < 0) || (int_result > 200))
            {
                message += Environment.NewLine + "Barcode \'Height\' should be between 0 and 200";
                flags |= CfgUpdateFlags.Fail;
            }
            return flags;
        }

        /// <summary>
        /// Writes the control values into config; name and printer changes count as NonImportant,
        /// and every other change counts as Important.
        /// </summary>
        public CfgUpdateFlags UpdateCfg()
        {
            CfgUpdateFlags flags = 0;
            if (config == null) return CfgUpdateFlags.Fail;

            if (config.Name != nameTextBox.Text)
            {
                config.Name = nameTextBox.Text;
                flags |= CfgUpdateFlags.NonImportant;
            }
            // Maps the default-printer entry back to an empty name, the form Redraw expects.
            String s = (printerComboBox.Text == Resources.Strings.default_printer) ? String.Empty : 
                printerComboBox.Text;
            if (config.PrinterName != s)
            {
                config.PrinterName = s;
                flags |= CfgUpdateFlags.NonImportant;
            }
            if (config.PageOrientation != GetOrientation(orientationComboBox.Text))
            {
                config.PageOrientation = GetOrientation(orientationComboBox.Text);
                flags |= CfgUpdateFlags.Important;
            }
            // Each call receives a config field by ref together with the control value, and its
            // returned flags are OR-ed into the total.
            flags |= UpdateDifferent(ref config.LabelColumnsCount, labelColumnsCountTextBox.Text, CfgUpdateFlags.Important);
            flags |= UpdateDifferent(ref config.LeftTopLabelLeft, leftTopLabelLeftTextBox.Text, CfgUpdateFlags.Important);
            flags |= UpdateDifferent(ref config.LeftTopLabelTop, leftTopLabelTopTextBox.Text, CfgUpdateFlags.Important);
            flags |= UpdateDifferent(ref config.NrOfCopies, nrOfCopiesTextBox.Text, CfgUpdateFlags.Important);
            flags |= UpdateDifferent(ref config.GoodOnly, goodOnlyCheckBox.Checked, CfgUpdateFlags.Important);
            flags |= UpdateDifferent(ref config.ItemsToPrint, itemsToPrint, CfgUpdateFlags.Important);
            flags |= UpdateDifferent(ref config.LabelWidth, labelWidthTextBox.Text, CfgUpdateFlags.Important);
            flags |= UpdateDifferent(ref config.LabelHeight, labelHeightTextBox.Text, CfgUpdateFlags.Important);
            flags |= UpdateDifferent(ref config.Template, templateTextBox.Text, CfgUpdateFlags.Important);
            flags |= UpdateDifferent(ref config.FontFamily, fontFamilyComboBox.Text, CfgUpdateFlags.Important);
            // Int32.Parse throws on non-numeric text, so VerifyCfg must pass before this method is
            // called.
            flags |= UpdateDifferent(ref config.FontSize, Int32.Parse(fontSizeTextBox.Text), CfgUpdateFlags.Important);
            // Rebuilds the bit mask from the checkboxes; for example, bold alone gives 1 and bold
            // plus italic gives 3.
            int fontStyle = ((boldCheckBox.Checked == true) ? (int)FontStyle.Bold : 0) +
                ((italicCheckBox.Checked == true) ? (int)FontStyle.Italic : 0);
            flags |= UpdateDifferent(ref config.FontStyle, fontStyle, CfgUpdateFlags.Important);
            // Finds the enum value whose name equals the combo text; an unmatched text or an
            // unchanged value leaves config.Culture and the flags as they were.
            for (Culture culture = Culture.system; culture <= Culture.SK; culture++)
            {
                if (culture.ToString().Equals(cultureComboBox.Text) && (config.Culture != culture))
                {
                    config.Culture = culture;
                    flags |= CfgUpdateFlags.Important;
                    break;
                }
            }
            for (Results.Output.Printers.BarcodeType barcodeType = Results.Output.Printers.BarcodeType.None;
                 barcodeType <= Results.Output.Printers.BarcodeType.QR_Code; barcodeType++)
            {
                if (barcodeType.ToString().Equals(barcodeTypeComboBox.Text) && (config.BarcodeType != barcodeType))
                {
                    config.BarcodeType = barcodeType;
                    flags |= CfgUpdateFlags.Important;
                    break;
                }
            }
            flags |= UpdateDifferent(ref config.BarcodeLeft, barcodeLeftTextBox.Text, CfgUpdateFlags.Important);
            flags |= UpdateDifferent(ref config.BarcodeTop, barcodeTopTextBox.Text, CfgUpdateFlags.Important);
            flags |= UpdateDifferent(ref config.BarcodeWidth, barcodeWidthTextBox.Text, CfgUpdateFlags.Important);
            flags |= UpdateDifferent(ref config.BarcodeHeight, barcodeHeightTextBox.Text, CfgUpdateFlags.Important);
            // The notification goes out only when flags contain Important bits outside
            // NonImportant, so a rename or printer change alone does not trigger it.
            if ((flags & ~CfgUpdateFlags.NonImportant & CfgUpdateFlags.Important) != 0)
                Printer.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.CfgChange, config));
            return flags;
        }

        /// <summary>
        /// Converts the pending string array for the dialog and back; a cancelled dialog leaves
        /// itemsToPrint untouched.
        /// </summary>
        private void itemsToPrintButton_Click(object sender, EventArgs e)
        {
            Results.Forms.ResultsConfigDlg dlg = new Results.Forms.ResultsConfigDlg();
            dlg.SelectedItems = Results.WMeterRsltItemSpec.FromStrArray(itemsToPrint);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                itemsToPrint = Results.WMeterRsltItemSpec.ToStrArray(dlg.SelectedItems);
            }
        }

        #region CmdResponse handling

        /// <summary>
        /// Static, so it is shared by every instance; subscribers receive responses raised through
        /// OnCmdResponse.
        /// </summary>
        public static event EventHandler<CmdResponseArgs> CmdResponseHandler;

        /// <summary>
        /// Both start and stop are empty, so this control does no response handling of its own.
        /// </summary>
        public void StartResponseHandler() { }

        public void StopResponseHandler() { }

        /// <summary>
        /// Subscriber exceptions are logged rather than propagated; one that throws stops the
        /// remaining handlers of that multicast invocation.
        /// </summary>
        public static void OnCmdResponse(Object sender, CmdResponseArgs args)
        {
            if (CmdResponseHandler == null)
                return;
            try
            {
                CmdResponseHandler.Invoke(sender, args);
            }
            catch (Exception exc)
            {
                log.Error("CmdResponseHandler(...) failed", exc);
            }
        }

        #endregion

        /// <summary>
        /// The chosen name is written into the combo text even if it is not in the list, and
        /// UpdateCfg reads the text, so that name is saved as it stands.
        /// </summary>
        private void selectPrinterButton_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.PrintDialog printDialog = new System.Windows.Forms.PrintDialog();
            if (printDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                printerComboBox.Text = printDialog.PrinterSettings.PrinterName;
            }
        }
    }
}
