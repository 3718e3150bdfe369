/*
 * Provides a WinForms panel that edits one file writer's settings. The Config setter, and Load
 * again, copy the header, item lists and footer into private fields, and Redraw copies the other
 * values into the controls. Unlock enables editing, VerifyCfg checks the combo box texts, and
 * UpdateCfg writes each control or field that differs back into the config and returns flags that
 * describe the change. The combo boxes hold enum names, so both display and parsing go through the
 * enum's ToString. The four dialog buttons change only the private fields, and those reach the
 * config on the next UpdateCfg call.
 */
using System;
using Common;
using Results;
using Results.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MELSAVIA.Rig.Generic;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.Output.FileWriters.Basic
{
    /// <summary>
    /// Settings panel for a WriterCfg. Edits are held in the controls and in the header, item and
    /// footer fields until UpdateCfg copies them into the config.
    /// </summary>
    public class WriterCfgCtrl : UserControl, IComponentCfgCtrl
    {
        /// <summary>
        /// Used only by OnCmdResponse, to log a handler that throws.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(WriterCfgCtrl));

        /// <summary>
        /// Static, so one subscriber list is shared by every instance of this panel.
        /// </summary>
        public static event EventHandler<CmdResponseArgs> CmdResponseHandler;

        public bool Compound;

        /// <summary>
        /// The object being edited. UpdateCfg writes straight into it, so any other holder of the
        /// same reference sees the changes at once.
        /// </summary>
        private WriterCfg config;
        /// <summary>
        /// Pending copies of the config's header, item lists and footer. The dialogs replace them,
        /// and UpdateCfg copies each one back only when it differs from the config's value.
        /// </summary>
        private string header;
        private string[] commonItems;
        private string[] selectedItems;
        private string footer;

        #region Properties
        public bool ShowMore { get { return false; } }

        /// <summary>
        /// Anything that is not a WriterCfg is stored as null. Redraw and UpdateCfg then do
        /// nothing, apart from UpdateCfg returning NdlgCntrl.
        /// </summary>
        public IComponentCfg Config
        {
            set
            {
                // The as cast gives null for any other type instead of throwing.
                config = value as WriterCfg;
                if (config != null)
                {
                    header = config.Header;
                    commonItems = config.CommonItems;
                    selectedItems = config.SelectedItems;
                    footer = config.Footer;
                }
                // Runs even when config is null. Redraw then returns at once, and the controls
                // keep whatever they showed before.
                Redraw();
            }
            get
            {
                return config;
            }
        }
        #endregion

        #region Constructors
        public WriterCfgCtrl()
        {
            // Localize runs after InitializeComponent, so its texts replace the texts the designer
            // put on the labels, check boxes and buttons.
            InitializeComponent();
            Localize();
        }
        private void WriterCfgCtrl_Load(object sender, EventArgs e)
        {
            // Each loop lists every value from the first member up to, but not including, Count.
            // Count must stay after the last real member, and the values must be consecutive, or
            // some options are left out. UpdateCfg walks the same ranges.
            for (YearFolders yf = YearFolders.None; yf < YearFolders.Count; ++yf)
            {
                this.yearFoldersComboBox.Items.Add(yf.ToString());
            }
            for (MonthFolders mf = MonthFolders.None; mf < MonthFolders.Count; ++mf)
            {
                this.monthFoldersComboBox.Items.Add(mf.ToString());
            }
            for (DayFolders df = DayFolders.None; df < DayFolders.Count; ++df)
            {
                this.dayFoldersComboBox.Items.Add(df.ToString());
            }
            // Culture starts at system, not None. These bounds must match the ones in UpdateCfg.
            for (Culture c = Culture.system; c < Culture.Count; ++c)
            {
                this.cultureComboBox.Items.Add(c.ToString());
            }
            for (Separator s = Separator.None; s < Separator.Count; ++s)
            {
                this.separatorComboBox.Items.Add(s.ToString());
            }
            // Header, items and footer are copied here and in the Config setter. Config must therefore be
            // set before Load fires, or this dereferences null.
            header = config.Header;
            commonItems = config.CommonItems;
            selectedItems = config.SelectedItems;
            footer = config.Footer;

            // Runs after the lists are filled. When Config was set earlier, this repeats that
            // Redraw now that the combo boxes have items.
            Redraw();
        }


        /// <summary>
        /// Only the name, header and footer texts come from the Strings resources. The other texts
        /// are fixed English.
        /// </summary>
        private void Localize()
        {
            this.nameLabel.Text = Strings.Name;
            this.destinationLabel.Text = "Destination";
            this.destination2Label.Text = "Destination 2";
            this.yearFoldersLabel.Text = "Year folders";
            this.monthFoldersLabel.Text = "Month folders";
            this.dayFoldersLabel.Text = "Day folders";
            this.fileNameFmtLabel.Text = "File name format";
            this.cultureLabel.Text = "Culture";
            this.separatorLabel.Text = "Separator";
            this.goodOnlyCheckBox.Text = "Good only";
            this.eliminateSpacesCheckBox.Text = "No spaces";
            this.printCaptionCheckBox.Text = "Print caption";
            this.headerButton.Text = Strings.Header;
            this.commonItemsButton.Text = "Common items";
            this.selectItemsButton.Text = "Selected items";
            this.footerButton.Text = Strings.Footer;
        }
        #endregion

        #region Methods
        /// <summary>
        /// These three interface members have empty bodies, so calling them has no effect on this
        /// panel.
        /// </summary>
        public void StartResponseHandler() { }
        public void StopResponseHandler() { }
        public void Closing() { }

        /// <summary>
        /// Sets the combo box text to the enum name. This matches an item only because Load filled
        /// the lists with the same ToString values.
        /// </summary>
        private void Redraw()
        {
            if (config == null) return;
            // config.Factory is read without a null check, so a config without a factory throws
            // here.
            this.classNameLabel.Text = config.Factory.ClassName;
            this.nameTextBox.Text = config.Name;
            this.destinationTextBox.Text = config.DestinationPath;
            this.destination2TextBox.Text = config.DestinationPath2;
            this.yearFoldersComboBox.Text = config.YearFolders.ToString();
            this.monthFoldersComboBox.Text = config.MonthFolders.ToString();
            this.dayFoldersComboBox.Text = config.DayFolders.ToString();
            this.fileNameFmtTextBox.Text = config.FileNameFormat;
            this.cultureComboBox.Text = config.Culture.ToString();
            this.separatorComboBox.Text = config.Separator.ToString();
            // Check boxes take the config flags directly, with no lookup.
            this.goodOnlyCheckBox.Checked = config.SaveGoodOnly;
            this.eliminateSpacesCheckBox.Checked = config.EliminateSpaces;
            this.printCaptionCheckBox.Checked = config.PrintCaption;
        }
        /// <summary>
        /// Every editor starts disabled in the designer. This is the only place that enables them.
        /// </summary>
        public void Unlock()
        {
            nameTextBox.Enabled = true;
            destinationTextBox.Enabled = true;
            destinationButton.Enabled = true;
            destination2TextBox.Enabled = true;
            destination2Button.Enabled = true;
            yearFoldersComboBox.Enabled = true;
            monthFoldersComboBox.Enabled = true;
            dayFoldersComboBox.Enabled = true;
            fileNameFmtTextBox.Enabled = true;
            cultureComboBox.Enabled = true;
            separatorComboBox.Enabled = true;
            goodOnlyCheckBox.Enabled = true;
            eliminateSpacesCheckBox.Enabled = true;
            printCaptionCheckBox.Enabled = true;
            headerButton.Enabled = true;
            commonItemsButton.Enabled = true;
            selectItemsButton.Enabled = true;
            footerButton.Enabled = true;
        }

        /// <summary>
        /// Only checks that each combo box text is one of its listed names. Free typing can produce
        /// text outside the list. Each failure adds a line to message and sets NdlgCntrl, and
        /// nothing is written to config.
        /// </summary>
        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            // Zero means every combo box text is a listed name. Contains compares strings exactly,
            // so "none" typed in place of "None" counts as invalid.
            CfgUpdateFlags update = 0;
            if (!this.yearFoldersComboBox.Items.Contains(this.yearFoldersComboBox.Text))
            {
                update |= CfgUpdateFlags.NdlgCntrl;
                // message is only appended to, never cleared, so lines already in it are kept.
                message += Environment.NewLine + "Invalid year folders selection";
            }
            if (!this.monthFoldersComboBox.Items.Contains(this.monthFoldersComboBox.Text))
            {
                update |= CfgUpdateFlags.NdlgCntrl;
                message += Environment.NewLine + "Invalid month folders selection";
            }
            if (!this.dayFoldersComboBox.Items.Contains(this.dayFoldersComboBox.Text))
            {
                update |= CfgUpdateFlags.NdlgCntrl;
                message += Environment.NewLine + "Invalid day folder selection";
            }
            if (!this.cultureComboBox.Items.Contains(this.cultureComboBox.Text))
            {
                update |= CfgUpdateFlags.NdlgCntrl;
                message += Environment.NewLine + "Invalid culture";
            }
            if (!this.separatorComboBox.Items.Contains(this.separatorComboBox.Text))
            {
                update |= CfgUpdateFlags.NdlgCntrl;
                message += Environment.NewLine + "Invalid separator";
            }
            return update;
        }
        public CfgUpdateFlags UpdateCfg()
        {
            // Every changed field adds its flags, and the combined value tells the caller what
            // must be redone.
            CfgUpdateFlags update = 0;
            if (config == null) return CfgUpdateFlags.NdlgCntrl;
            if (config.Name != nameTextBox.Text)
            {
                config.Name = nameTextBox.Text;
                // A rename counts as a file change but not a rerun, so on its own it does not
                // notify the writer.
                update |= CfgUpdateFlags.Rename | CfgUpdateFlags.Files;
            }
            if (config.DestinationPath != destinationTextBox.Text)
            {
                config.DestinationPath = destinationTextBox.Text;
                // A trailing backslash is added after the compare. As a result, a typed path
                // without one always differs from the stored value on the next call and sets the
                // flags again. For example, "C:\out" is stored as "C:\out\", and "C:\out" typed
                // again still compares unequal.
                if (!config.DestinationPath.EndsWith(@"\")) config.DestinationPath += @"\";
                // Both destination paths set ReRun as well as Files, so a path change alone
                // notifies the writer.
                update |= CfgUpdateFlags.ReRun | CfgUpdateFlags.Files;
            }
            if (config.DestinationPath2 != destination2TextBox.Text)
            {
                config.DestinationPath2 = destination2TextBox.Text;
                // Unlike the first path, an empty second path stays empty instead of becoming a
                // lone backslash. "D:\copy" becomes "D:\copy\".
                if (config.DestinationPath2.Length > 0 && !config.DestinationPath2.EndsWith(@"\")) config.DestinationPath2 += @"\";
                update |= CfgUpdateFlags.ReRun | CfgUpdateFlags.Files;
            }
            // Matches the box text to an enum name. Text that matches no name leaves the config
            // value unchanged, with no flag set.
            for (YearFolders yf = YearFolders.None; yf < YearFolders.Count; ++yf)
            {
                // The config value is compared too, so choosing the value that is already stored
                // sets no flag. Break stops at the first name that matches.
                if ((yf.ToString()).Equals(yearFoldersComboBox.Text) && config.YearFolders != yf)
                {
                    config.YearFolders = yf;
                    update |= CfgUpdateFlags.ReRun | CfgUpdateFlags.Files;
                    break;
                }
            }
            for (MonthFolders mf = MonthFolders.None; mf < MonthFolders.Count; ++mf)
            {
                if ((mf.ToString()).Equals(monthFoldersComboBox.Text) && config.MonthFolders != mf)
                {
                    config.MonthFolders = mf;
                    update |= CfgUpdateFlags.ReRun | CfgUpdateFlags.Files;
                    break;
                }
            }
            for (DayFolders df = DayFolders.None; df < DayFolders.Count; ++df)
            {
                if ((df.ToString()).Equals(dayFoldersComboBox.Text) && config.DayFolders != df)
                {
                    config.DayFolders = df;
                    update |= CfgUpdateFlags.ReRun | CfgUpdateFlags.Files;
                    break;
                }
            }
            if (config.FileNameFormat != fileNameFmtTextBox.Text)
            {
                // The format is copied as typed. Nothing here checks its content.
                config.FileNameFormat = fileNameFmtTextBox.Text;
                update |= CfgUpdateFlags.ReRun | CfgUpdateFlags.Files;
            }
            for (Culture c = Culture.system; c < Culture.Count; ++c)
            {
                if ((c.ToString()).Equals(cultureComboBox.Text) && config.Culture != c)
                {
                    config.Culture = c;
                    update |= CfgUpdateFlags.ReRun | CfgUpdateFlags.Files;
                    break;
                }
            }
            for (Separator s = Separator.None; s < Separator.Count; ++s)
            {
                if ((s.ToString()).Equals(separatorComboBox.Text) && config.Separator != s)
                {
                    config.Separator = s;
                    update |= CfgUpdateFlags.ReRun | CfgUpdateFlags.Files;
                    break;
                }
            }
            // A change to any of the three check boxes counts as a rerun as well as a file change.
            if (config.SaveGoodOnly != goodOnlyCheckBox.Checked)
            {
                config.SaveGoodOnly = goodOnlyCheckBox.Checked;
                update |= CfgUpdateFlags.ReRun | CfgUpdateFlags.Files;
            }
            if (config.EliminateSpaces != eliminateSpacesCheckBox.Checked)
            {
                config.EliminateSpaces = eliminateSpacesCheckBox.Checked;
                update |= CfgUpdateFlags.ReRun | CfgUpdateFlags.Files;
            }
            if (config.PrintCaption != printCaptionCheckBox.Checked)
            {
                config.PrintCaption = printCaptionCheckBox.Checked;
                update |= CfgUpdateFlags.ReRun | CfgUpdateFlags.Files;
            }
            // Compares references, and these arrays are replaced only by the item dialogs. Opening
            // a dialog and pressing OK therefore counts as a change even if the selection is the
            // same.
            if (config.Header != header)
            {
                config.Header = header;
                update |= CfgUpdateFlags.ReRun | CfgUpdateFlags.Files;
            }
            if (config.CommonItems != commonItems)
            {
                config.CommonItems = commonItems;
                update |= CfgUpdateFlags.ReRun | CfgUpdateFlags.Files;
            }
            if (config.SelectedItems != selectedItems)
            {
                config.SelectedItems = selectedItems;
                update |= CfgUpdateFlags.ReRun | CfgUpdateFlags.Files;
            }
            if (config.Footer != footer)
            {
                config.Footer = footer;
                update |= CfgUpdateFlags.ReRun | CfgUpdateFlags.Files;
            }

            // Only changes that set ReRun reach the writer. The whole config object is passed, not
            // just the fields that changed.
            if ((update & CfgUpdateFlags.ReRun) != 0)
            {
                // Notify the writer.
                Writer.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.CfgChange, config));
            }
            // Returns 0 when nothing differs. With only a rename it returns Rename | Files, and no
            // notice was sent.
            return update;
        }
        private void destinationButton_Click(object sender, EventArgs e)
        {
        }

        private void headerButton_Click(object sender, EventArgs e)
        {
            // The header is stored with "~" in place of line breaks and expanded only for editing.
            // Any "~" the user types comes back as a line break the next time the dialog opens.
            HeaderFooterDlg dlg = new HeaderFooterDlg(true, string.IsNullOrEmpty(header) ? string.Empty : header.Replace("~", Environment.NewLine));
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Cancel leaves header as it was. On OK, line breaks are folded back to "~", so
                // "A" and "B" on two lines are stored as "A~B".
                header = dlg.EditedText.Replace(Environment.NewLine, "~");
            }
        }

        private void commonItemsButton_Click(object sender, EventArgs e)
        {
            ResultsConfigDlg dlg = new ResultsConfigDlg();
            // Both item dialogs take the meter kind from config, so config must not be null when
            // they are opened.
            dlg.MetersKind = config.MetersKind;
            // The stored strings become item specs for the dialog, and on OK the dialog's
            // selection becomes strings again. Cancel leaves commonItems unchanged.
            dlg.SelectedItems = WMeterRsltItemSpec.FromStrArray(commonItems);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                commonItems = WMeterRsltItemSpec.ToStrArray(dlg.SelectedItems);
            }
        }

        private void selectItemsButton_Click(object sender, EventArgs e)
        {
            ResultsConfigDlg dlg = new ResultsConfigDlg();
            // Same round trip as the common items dialog, but it reads and writes selectedItems.
            dlg.MetersKind = config.MetersKind;
            dlg.SelectedItems = WMeterRsltItemSpec.FromStrArray(selectedItems);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                selectedItems = WMeterRsltItemSpec.ToStrArray(dlg.SelectedItems);
            }
        }

        private void footerButton_Click(object sender, EventArgs e)
        {
            // Same round trip as the header, with false passed where the header passes true.
            HeaderFooterDlg dlg = new HeaderFooterDlg(false, string.IsNullOrEmpty(footer) ? string.Empty : footer.Replace("~", Environment.NewLine));
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                footer = dlg.EditedText.Replace(Environment.NewLine, "~");
            }
        }

        /// <summary>
        /// Raised on the shared static event. An exception from a handler is logged and swallowed,
        /// so it never reaches the caller.
        /// </summary>
        public static void OnCmdResponse(object sender, CmdResponseArgs args)
        {
            // With no subscribers the call returns without doing anything.
            if (CmdResponseHandler == null) return;
            try
            {
                // All subscribers run in turn through this one delegate call. A handler that
                // throws stops the handlers after it, and the catch then logs the exception.
                CmdResponseHandler(sender, args);
            }
            catch (Exception ex)
            {
                log.Error("CmdResponseHandler(...) failed", ex);
            }
        }
        #endregion

        #region Component Designer generated code
        private IContainer components = null;

        private TextBox nameTextBox;
        private Label nameLabel;
        private Label classNameLabel;
        private TextBox destinationTextBox;
        private Label destinationLabel;
        private Button destinationButton;
        private Label separatorLabel;
        private ComboBox separatorComboBox;
        private Button selectItemsButton;
        private Label yearFoldersLabel;
        private Label monthFoldersLabel;
        private Label dayFoldersLabel;
        private ComboBox yearFoldersComboBox;
        private ComboBox monthFoldersComboBox;
        private ComboBox dayFoldersComboBox;
        private Button destination2Button;
        private TextBox destination2TextBox;
        private Label destination2Label;
        private TextBox fileNameFmtTextBox;
        private Label fileNameFmtLabel;
        private CheckBox goodOnlyCheckBox;
        private ComboBox cultureComboBox;
        private Label cultureLabel;
        private CheckBox eliminateSpacesCheckBox;
        private Button commonItemsButton;
        private Button headerButton;
        private Button footerButton;
        private CheckBox printCaptionCheckBox;

        /// <summary>
        /// components is never assigned in this class and stays null, so only base.Dispose does any
        /// work.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places the controls, disables most editors, and wires Click for four buttons
        /// and the Load handler. SuspendLayout, ResumeLayout(false) and PerformLayout hold back
        /// layout until every control is added.
        /// </summary>
        private void InitializeComponent()
        {
            this.nameTextBox = new TextBox();
            this.nameLabel = new Label();
            this.classNameLabel = new Label();
            this.destinationTextBox = new TextBox();
            this.destinationLabel = new Label();
            this.destinationButton = new Button();
            this.separatorLabel = new Label();
            this.separatorComboBox = new ComboBox();
            this.selectItemsButton = new Button();
            this.yearFoldersLabel = new Label();
            this.monthFoldersLabel = new Label();
            this.dayFoldersLabel = new Label();
            this.yearFoldersComboBox = new ComboBox();
            this.monthFoldersComboBox = new ComboBox();
            this.dayFoldersComboBox = new ComboBox();
            this.destination2Button = new Button();
            this.destination2TextBox = new TextBox();
            this.destination2Label = new Label();
            this.fileNameFmtTextBox = new TextBox();
            this.fileNameFmtLabel = new Label();
            this.goodOnlyCheckBox = new CheckBox();
            this.cultureComboBox = new ComboBox();
            this.cultureLabel = new Label();
            this.eliminateSpacesCheckBox = new CheckBox();
            this.commonItemsButton = new Button();
            this.headerButton = new Button();
            this.footerButton = new Button();
            this.printCaptionCheckBox = new CheckBox();
            this.SuspendLayout();
            // 
            // nameTextBox
            // 
            this.nameTextBox.Enabled = false;
            this.nameTextBox.Location = new Point(108, 31);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new Size(146, 20);
            this.nameTextBox.TabIndex = 2;
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new Point(17, 34);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new Size(35, 13);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Name";
            // 
            // classNameLabel
            // 
            this.classNameLabel.AutoSize = true;
            this.classNameLabel.Location = new Point(105, 9);
            this.classNameLabel.Name = "classNameLabel";
            this.classNameLabel.Size = new Size(83, 13);
            this.classNameLabel.TabIndex = 0;
            this.classNameLabel.Text = "ComonentName";
            // 
            // destinationTextBox
            // 
            this.destinationTextBox.Enabled = false;
            this.destinationTextBox.Location = new Point(108, 52);
            this.destinationTextBox.Name = "destinationTextBox";
            this.destinationTextBox.Size = new Size(146, 20);
            this.destinationTextBox.TabIndex = 4;
            // 
            // destinationLabel
            // 
            this.destinationLabel.AutoSize = true;
            this.destinationLabel.Location = new Point(17, 55);
            this.destinationLabel.Name = "destinationLabel";
            this.destinationLabel.Size = new Size(60, 13);
            this.destinationLabel.TabIndex = 3;
            this.destinationLabel.Text = "Destination";
            // 
            // destinationButton
            // 
            this.destinationButton.Enabled = false;
            this.destinationButton.Location = new Point(259, 56);
            this.destinationButton.Name = "destinationButton";
            this.destinationButton.Size = new Size(30, 20);
            this.destinationButton.TabIndex = 26;
            this.destinationButton.Text = "...";
            this.destinationButton.UseVisualStyleBackColor = true;
            this.destinationButton.Click += new EventHandler(this.destinationButton_Click);
            // 
            // separatorLabel
            // 
            this.separatorLabel.AutoSize = true;
            this.separatorLabel.Location = new Point(17, 206);
            this.separatorLabel.Name = "separatorLabel";
            this.separatorLabel.Size = new Size(53, 13);
            this.separatorLabel.TabIndex = 17;
            this.separatorLabel.Text = "Separator";
            // 
            // separatorComboBox
            // 
            this.separatorComboBox.Enabled = false;
            this.separatorComboBox.FormattingEnabled = true;
            this.separatorComboBox.Location = new Point(108, 203);
            this.separatorComboBox.Name = "separatorComboBox";
            this.separatorComboBox.Size = new Size(146, 21);
            this.separatorComboBox.TabIndex = 18;
            // 
            // selectItemsButton
            // 
            this.selectItemsButton.Enabled = false;
            this.selectItemsButton.Location = new Point(108, 277);
            this.selectItemsButton.Name = "selectItemsButton";
            this.selectItemsButton.Size = new Size(146, 23);
            this.selectItemsButton.TabIndex = 24;
            this.selectItemsButton.Text = "Selected items";
            this.selectItemsButton.UseVisualStyleBackColor = true;
            this.selectItemsButton.Click += new EventHandler(this.selectItemsButton_Click);
            // 
            // yearFoldersLabel
            // 
            this.yearFoldersLabel.AutoSize = true;
            this.yearFoldersLabel.Location = new Point(17, 97);
            this.yearFoldersLabel.Name = "yearFoldersLabel";
            this.yearFoldersLabel.Size = new Size(63, 13);
            this.yearFoldersLabel.TabIndex = 7;
            this.yearFoldersLabel.Text = "Year folders";
            // 
            // monthFoldersLabel
            // 
            this.monthFoldersLabel.AutoSize = true;
            this.monthFoldersLabel.Location = new Point(17, 119);
            this.monthFoldersLabel.Name = "monthFoldersLabel";
            this.monthFoldersLabel.Size = new Size(71, 13);
            this.monthFoldersLabel.TabIndex = 9;
            this.monthFoldersLabel.Text = "Month folders";
            // 
            // dayFoldersLabel
            // 
            this.dayFoldersLabel.AutoSize = true;
            this.dayFoldersLabel.Location = new Point(17, 141);
            this.dayFoldersLabel.Name = "dayFoldersLabel";
            this.dayFoldersLabel.Size = new Size(60, 13);
            this.dayFoldersLabel.TabIndex = 11;
            this.dayFoldersLabel.Text = "Day folders";
            // 
            // yearFoldersComboBox
            // 
            this.yearFoldersComboBox.Enabled = false;
            this.yearFoldersComboBox.FormattingEnabled = true;
            this.yearFoldersComboBox.Location = new Point(108, 94);
            this.yearFoldersComboBox.Name = "yearFoldersComboBox";
            this.yearFoldersComboBox.Size = new Size(146, 21);
            this.yearFoldersComboBox.TabIndex = 8;
            // 
            // monthFoldersComboBox
            // 
            this.monthFoldersComboBox.Enabled = false;
            this.monthFoldersComboBox.FormattingEnabled = true;
            this.monthFoldersComboBox.Location = new Point(108, 116);
            this.monthFoldersComboBox.Name = "monthFoldersComboBox";
            this.monthFoldersComboBox.Size = new Size(146, 21);
            this.monthFoldersComboBox.TabIndex = 10;
            // 
            // dayFoldersComboBox
            // 
            this.dayFoldersComboBox.Enabled = false;
            this.dayFoldersComboBox.FormattingEnabled = true;
            this.dayFoldersComboBox.Location = new Point(108, 138);
            this.dayFoldersComboBox.Name = "dayFoldersComboBox";
            this.dayFoldersComboBox.Size = new Size(146, 21);
            this.dayFoldersComboBox.TabIndex = 12;
            // 
            // destination2Button
            // 
            this.destination2Button.Enabled = false;
            this.destination2Button.Location = new Point(259, 79);
            this.destination2Button.Name = "destination2Button";
            this.destination2Button.Size = new Size(30, 20);
            this.destination2Button.TabIndex = 27;
            this.destination2Button.Text = "...";
            this.destination2Button.UseVisualStyleBackColor = true;
            // 
            // destination2TextBox
            // 
            this.destination2TextBox.Enabled = false;
            this.destination2TextBox.Location = new Point(108, 73);
            this.destination2TextBox.Name = "destination2TextBox";
            this.destination2TextBox.Size = new Size(146, 20);
            this.destination2TextBox.TabIndex = 6;
            // 
            // destination2Label
            // 
            this.destination2Label.AutoSize = true;
            this.destination2Label.Location = new Point(17, 76);
            this.destination2Label.Name = "destination2Label";
            this.destination2Label.Size = new Size(69, 13);
            this.destination2Label.TabIndex = 5;
            this.destination2Label.Text = "Destination 2";
            // 
            // fileNameFmtTextBox
            // 
            this.fileNameFmtTextBox.Enabled = false;
            this.fileNameFmtTextBox.Location = new Point(108, 160);
            this.fileNameFmtTextBox.Name = "fileNameFmtTextBox";
            this.fileNameFmtTextBox.Size = new Size(146, 20);
            this.fileNameFmtTextBox.TabIndex = 14;
            // 
            // fileNameFmtLabel
            // 
            this.fileNameFmtLabel.AutoSize = true;
            this.fileNameFmtLabel.Location = new Point(17, 163);
            this.fileNameFmtLabel.Name = "fileNameFmtLabel";
            this.fileNameFmtLabel.Size = new Size(84, 13);
            this.fileNameFmtLabel.TabIndex = 13;
            this.fileNameFmtLabel.Text = "File name format";
            // 
            // goodOnlyCheckBox
            // 
            this.goodOnlyCheckBox.AutoSize = true;
            this.goodOnlyCheckBox.Location = new Point(20, 235);
            this.goodOnlyCheckBox.Name = "goodOnlyCheckBox";
            this.goodOnlyCheckBox.Size = new Size(74, 17);
            this.goodOnlyCheckBox.TabIndex = 19;
            this.goodOnlyCheckBox.Text = "Good only";
            this.goodOnlyCheckBox.UseVisualStyleBackColor = true;
            // 
            // cultureComboBox
            // 
            this.cultureComboBox.Enabled = false;
            this.cultureComboBox.FormattingEnabled = true;
            this.cultureComboBox.Location = new Point(108, 181);
            this.cultureComboBox.Name = "cultureComboBox";
            this.cultureComboBox.Size = new Size(146, 21);
            this.cultureComboBox.TabIndex = 16;
            // 
            // cultureLabel
            // 
            this.cultureLabel.AutoSize = true;
            this.cultureLabel.Location = new Point(17, 184);
            this.cultureLabel.Name = "cultureLabel";
            this.cultureLabel.Size = new Size(42, 13);
            this.cultureLabel.TabIndex = 15;
            this.cultureLabel.Text = "Cullture";
            // 
            // eliminateSpacesCheckBox
            // 
            this.eliminateSpacesCheckBox.AutoSize = true;
            this.eliminateSpacesCheckBox.Location = new Point(20, 256);
            this.eliminateSpacesCheckBox.Name = "eliminateSpacesCheckBox";
            this.eliminateSpacesCheckBox.Size = new Size(77, 17);
            this.eliminateSpacesCheckBox.TabIndex = 20;
            this.eliminateSpacesCheckBox.Text = "No spaces";
            this.eliminateSpacesCheckBox.UseVisualStyleBackColor = true;
            // 
            // commonItemsButton
            // 
            this.commonItemsButton.Enabled = false;
            this.commonItemsButton.Location = new Point(108, 252);
            this.commonItemsButton.Name = "commonItemsButton";
            this.commonItemsButton.Size = new Size(146, 23);
            this.commonItemsButton.TabIndex = 23;
            this.commonItemsButton.Text = "Common items";
            this.commonItemsButton.UseVisualStyleBackColor = true;
            this.commonItemsButton.Click += new EventHandler(this.commonItemsButton_Click);
            // 
            // headerButton
            // 
            this.headerButton.Enabled = false;
            this.headerButton.Location = new Point(108, 227);
            this.headerButton.Name = "headerButton";
            this.headerButton.Size = new Size(146, 23);
            this.headerButton.TabIndex = 22;
            this.headerButton.Text = "Header";
            this.headerButton.UseVisualStyleBackColor = true;
            this.headerButton.Click += new EventHandler(this.headerButton_Click);
            // 
            // footerButton
            // 
            this.footerButton.Enabled = false;
            this.footerButton.Location = new Point(108, 302);
            this.footerButton.Name = "footerButton";
            this.footerButton.Size = new Size(146, 23);
            this.footerButton.TabIndex = 25;
            this.footerButton.Text = "Footer";
            this.footerButton.UseVisualStyleBackColor = true;
            this.footerButton.Click += new EventHandler(this.footerButton_Click);
            // 
            // printCaptionCheckBox
            // 
            this.printCaptionCheckBox.AutoSize = true;
            this.printCaptionCheckBox.Location = new Point(20, 277);
            this.printCaptionCheckBox.Name = "printCaptionCheckBox";
            this.printCaptionCheckBox.Size = new Size(85, 17);
            this.printCaptionCheckBox.TabIndex = 21;
            this.printCaptionCheckBox.Text = "Print caption";
            this.printCaptionCheckBox.UseVisualStyleBackColor = true;
            // 
            // WriterCfgCtrl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.printCaptionCheckBox);
            this.Controls.Add(this.footerButton);
            this.Controls.Add(this.commonItemsButton);
            this.Controls.Add(this.headerButton);
            this.Controls.Add(this.eliminateSpacesCheckBox);
            this.Controls.Add(this.cultureComboBox);
            this.Controls.Add(this.cultureLabel);
            this.Controls.Add(this.goodOnlyCheckBox);
            this.Controls.Add(this.fileNameFmtTextBox);
            this.Controls.Add(this.fileNameFmtLabel);
            this.Controls.Add(this.destination2Button);
            this.Controls.Add(this.destination2TextBox);
            this.Controls.Add(this.destination2Label);
            this.Controls.Add(this.dayFoldersComboBox);
            this.Controls.Add(this.monthFoldersComboBox);
            this.Controls.Add(this.yearFoldersComboBox);
            this.Controls.Add(this.dayFoldersLabel);
            this.Controls.Add(this.monthFoldersLabel);
            this.Controls.Add(this.yearFoldersLabel);
            this.Controls.Add(this.selectItemsButton);
            this.Controls.Add(this.separatorComboBox);
            this.Controls.Add(this.separatorLabel);
            this.Controls.Add(this.destinationButton);
            this.Controls.Add(this.destinationTextBox);
            this.Controls.Add(this.destinationLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.classNameLabel);
            this.Name = "WriterCfgCtrl";
            this.Size = new Size(400, 350);
            this.Load += new EventHandler(this.WriterCfgCtrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
