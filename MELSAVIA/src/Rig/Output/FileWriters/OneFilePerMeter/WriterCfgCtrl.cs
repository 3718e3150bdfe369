/*
 * Edits a WriterCfg through a WinForms panel. On Load the combo boxes are filled with enum names,
 * and Redraw copies the config's values into the controls whenever a config is assigned or the
 * panel loads. The header, footer and two item lists have no controls of their own: they are held
 * in private working copies that the dialog buttons replace. Unlock enables editing, VerifyCfg
 * checks the combo selections, and UpdateCfg copies changed values back and reports through
 * CfgUpdateFlags what changed, raising Writer.OnCfgChange at most once per call. A static event
 * passes command responses to subscribers and logs any failure.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using log4net;

using Common;

using Results;
using Results.Forms;

using MELSAVIA.Rig.Generic;
using MELSAVIA.Resources;

#endregion

namespace MELSAVIA.Rig.Output.FileWriters.OneFilePerMeter
{
    /// <summary>
    /// Settings panel for the one-file-per-meter writer. Fields are filled from the config at load,
    /// edited here, and written back to the config only by UpdateCfg.
    /// </summary>
    public class WriterCfgCtrl : UserControl, IComponentCfgCtrl
    {
        #region Private members
        /// <summary>
        /// Shared by all instances and used only by OnCmdResponse, to record a subscriber that
        /// threw.
        /// </summary>
        static readonly ILog log = LogManager.GetLogger(typeof(WriterCfgCtrl));

        /// <summary>
        /// The config being edited. Redraw and UpdateCfg read it, and both item dialogs take
        /// MetersKind from it.
        /// </summary>
        private WriterCfg config;

        /// <summary>
        /// Working copy of the header in its stored one-line form, with "~" for each line break. It
        /// reaches the config only through UpdateCfg.
        /// </summary>
        private string header;
        /// <summary>
        /// The common result items as strings. The items dialog replaces the whole array instead of
        /// editing it in place.
        /// </summary>
        private string[] commonItems;
        /// <summary>
        /// The test result items, read from and written to config.SelectedItems.
        /// </summary>
        private string[] testItems;
        /// <summary>
        /// Working copy of the footer, "~"-encoded like the header.
        /// </summary>
        private string footer;
        #endregion

        #region Construction

        /// <summary>
        /// The controls come out of construction with designer texts and no combo items. They are
        /// filled later by Load and by the Config setter.
        /// </summary>
        public WriterCfgCtrl()
        {
            InitializeComponent();

            // Runs after InitializeComponent so that its texts replace the ones the designer set.
            Localize();
        }
        #endregion

        #region IComponentCfgCtrl Members

        public bool ShowMore
        {
            get
            {
                // This panel has no extra "more" view to offer.
                return false;
            }
        }
        public IComponentCfg Config
        {
            get
            {
                return config;
            }
            set
            {
                // Any config that is not a WriterCfg becomes null here. Redraw then leaves the
                // controls as they are, and UpdateCfg returns Error.
                config = value as WriterCfg;
                if (config != null)
                {
                    // Assigning a config replaces these four copies, so any header, footer or item
                    // edits not yet applied by UpdateCfg are lost.
                    header = config.Header;
                    commonItems = config.CommonItems;
                    testItems = config.SelectedItems;
                    footer = config.Footer;
                }

                // Redraw also overwrites every control's value, so any unapplied edits typed into
                // the panel are dropped as well.
                Redraw();
            }
        }

        /// <summary>
        /// Wired to the Load event in InitializeComponent.
        /// </summary>
        private void WriterCfgCtrl_Load(object sender, EventArgs e)
        {
            // The combo boxes must be filled before Redraw sets their Text. VerifyCfg checks each
            // Text against these items, so a list left empty would fail every selection.
            for (YearFolders yearFolders = YearFolders.None; yearFolders < YearFolders.Count; yearFolders++)
            {
                // Each item is the enum name from ToString. Redraw writes the same string, and
                // UpdateCfg matches against it. Values run from None up to, but not including,
                // Count, so Count itself is never offered.
                yearFoldersComboBox.Items.Add(yearFolders.ToString());
            }
            for (MonthFolders monthFolders = MonthFolders.None; monthFolders < MonthFolders.Count; monthFolders++)
            {
                monthFoldersComboBox.Items.Add(monthFolders.ToString());
            }
            for (DayFolders dayFolders = DayFolders.None; dayFolders < DayFolders.Count; dayFolders++)
            {
                dayFoldersComboBox.Items.Add(dayFolders.ToString());
            }
            // Unlike the other loops, the culture list starts at Culture.system and not at None.
            for (Culture culture = Culture.system; culture < Culture.Count; culture++)
            {
                cultureComboBox.Items.Add(culture.ToString());
            }
            for (Separator separator = Separator.None; separator < Separator.Count; separator++)
            {
                separatorComboBox.Items.Add(separator.ToString());
            }
            // The header, footer and item lists are copied when the panel loads and when a config
            // is assigned. Dialog edits change only these copies until UpdateCfg writes them back.
            if (config != null)
            {
                header = config.Header;
                commonItems = config.CommonItems;
                testItems = config.SelectedItems;
                footer = config.Footer;
            }

            Redraw();
        }

        /// <summary>
        /// Name, Header and Footer come from the resource Strings class. All other captions are
        /// fixed English literals.
        /// </summary>
        void Localize()
        {
            nameLabel.Text = Strings.Name;
            destinationLabel.Text = "Destination";
            destination2Label.Text = "Destination 2";
            yearFoldersLabel.Text = "Year folders";
            monthFoldersLabel.Text = "Month folders";
            dayFoldersLabel.Text = "Day folders";
            fileNameFmtLabel.Text = "File name format";
            cultureLabel.Text = "Culture";
            separatorLabel.Text = "Separator";
            eliminateSpacesCheckBox.Text = "No spaces";
            headerButton.Text = Strings.Header;
            commonItemsButton.Text = "Common items";
            testItemsButton.Text = "Test items";
            footerButton.Text = Strings.Footer;
        }

        public void Closing()
        {
        }

        /// <summary>
        /// Enums are shown through ToString, so the displayed text equals one of the combo items
        /// once Load has filled them. The header, footer and item lists are not shown here.
        /// </summary>
        void Redraw()
        {
            // Config may be set before or after Load. This guard lets Redraw run safely in either
            // order.
            if (config == null)
                return;
            
            // The class name is display-only, and UpdateCfg never writes it back.
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
            destinationTextBox.Text = config.DestinationPath;
            destination2TextBox.Text = config.DestinationPath2;
            yearFoldersComboBox.Text = config.YearFolders.ToString();
            monthFoldersComboBox.Text = config.MonthFolders.ToString();
            dayFoldersComboBox.Text = config.DayFolders.ToString();
            fileNameFmtTextBox.Text = config.FileNameFormat;
            cultureComboBox.Text = config.Culture.ToString();
            separatorComboBox.Text = config.Separator.ToString();
            eliminateSpacesCheckBox.Checked = config.EliminateSpaces;
        }

        /// <summary>
        /// Every editing control starts disabled in the designer. Nothing can be changed until
        /// Unlock is called.
        /// </summary>
        public void Unlock()
        {
            // Each input and its dialog or browse button is enabled. The labels are never
            // disabled, so they are not touched.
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
            eliminateSpacesCheckBox.Enabled = true;
            headerButton.Enabled = true;
            commonItemsButton.Enabled = true;
            testItemsButton.Enabled = true;
            footerButton.Enabled = true;
        }

        /// <summary>
        /// Problems are added to the caller's message, one line each. They are ORed into the Error
        /// flag, so every bad selection is reported in one pass.
        /// </summary>
        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            // Starts at 0, so if every selection is valid the method returns no flags and leaves
            // the message unchanged. The name, destination and file name format text boxes are not
            // checked here.
            CfgUpdateFlags cuf = 0;

            // Contains compares the typed Text with the stored strings using string equality,
            // which is exact and case-sensitive. For example, "none" would not match a stored
            // "None" and would be reported.
            if (!yearFoldersComboBox.Items.Contains(yearFoldersComboBox.Text))
            {
                cuf |= CfgUpdateFlags.Error;
                message += Environment.NewLine + "Invalid year folders selection";
            }
            if (!monthFoldersComboBox.Items.Contains(monthFoldersComboBox.Text))
            {
                cuf |= CfgUpdateFlags.Error;
                message += Environment.NewLine + "Invalid month folders selection";
            }
            if (!dayFoldersComboBox.Items.Contains(dayFoldersComboBox.Text))
            {
                cuf |= CfgUpdateFlags.Error;
                message += Environment.NewLine + "Invalid day folder selection";
            }
            if (!cultureComboBox.Items.Contains(cultureComboBox.Text))
            {
                cuf |= CfgUpdateFlags.Error;
                message += Environment.NewLine + "Invalid culture";
            }
            if (!separatorComboBox.Items.Contains(separatorComboBox.Text))
            {
                cuf |= CfgUpdateFlags.Error;
                message += Environment.NewLine + "Invalid separator";
            }
            return cuf;
        }

        public CfgUpdateFlags UpdateCfg()
        {
            // If nothing differs from the config, this stays 0 and is returned as is. This method
            // does not call VerifyCfg.
            CfgUpdateFlags cuf = 0;

            // With no config, nothing is written and no event is raised.
            if (config == null)
                return CfgUpdateFlags.Error;
            
            // An exact string comparison, so a change that only adds a space still counts as a
            // rename.
            if (config.Name != nameTextBox.Text)
            {
                config.Name = nameTextBox.Text;
                // A rename sets ObjectName rather than ObjectConfig. A name change alone therefore
                // does not raise OnCfgChange.
                cuf |= CfgUpdateFlags.ObjectName | CfgUpdateFlags.BranchUpdate;
            }

            if (config.DestinationPath != destinationTextBox.Text)
            {
                config.DestinationPath = destinationTextBox.Text;
                // A trailing backslash is added, so "C:\Out" is stored as "C:\Out\". This keeps
                // later file names from being joined straight onto the folder name.
                if (!config.DestinationPath.EndsWith("\\"))
                    config.DestinationPath += "\\";
                cuf |= CfgUpdateFlags.ObjectConfig | CfgUpdateFlags.BranchUpdate;
            }

            if (config.DestinationPath2 != destination2TextBox.Text)
            {
                // An empty second destination stays empty, because the length check skips adding
                // the backslash.
                config.DestinationPath2 = destination2TextBox.Text;
                // The second destination gets the same trailing-backslash rule as the first.
                if (config.DestinationPath2.Length > 0 && !config.DestinationPath2.EndsWith("\\"))
                    config.DestinationPath2 += "\\";
                cuf |= CfgUpdateFlags.ObjectConfig | CfgUpdateFlags.BranchUpdate;
            }

            // The selection is matched by enum name, walking from the first value up to _Count.
            // This assumes the values run without gaps. If no name matches, the config keeps its
            // old value and no flag is set. VerifyCfg reports that case first.
            for (YearFolders yearFolders = YearFolders.None; yearFolders < YearFolders.Count; yearFolders++)
            {
                if (yearFolders.ToString().Equals(yearFoldersComboBox.Text))
                {
                    if (config.YearFolders != yearFolders)
                    {
                        config.YearFolders = yearFolders;
                        cuf |= CfgUpdateFlags.ObjectConfig | CfgUpdateFlags.BranchUpdate;
                    }
                    break;
                }
            }

            for (MonthFolders monthFolders = MonthFolders.None; monthFolders < MonthFolders.Count; monthFolders++)
            {
                if (monthFolders.ToString().Equals(monthFoldersComboBox.Text))
                {
                    if (config.MonthFolders != monthFolders)
                    {
                        config.MonthFolders = monthFolders;
                        cuf |= CfgUpdateFlags.ObjectConfig | CfgUpdateFlags.BranchUpdate;
                    }
                    break;
                }
            }

            for (DayFolders dayFolders = DayFolders.None; dayFolders < DayFolders.Count; dayFolders++)
            {
                if (dayFolders.ToString().Equals(dayFoldersComboBox.Text))
                {
                    if (config.DayFolders != dayFolders)
                    {
                        config.DayFolders = dayFolders;
                        cuf |= CfgUpdateFlags.ObjectConfig | CfgUpdateFlags.BranchUpdate;
                    }
                    break;
                }
            }

            // The format is stored exactly as typed, with no check of its contents.
            if (config.FileNameFormat != fileNameFmtTextBox.Text)
            {
                config.FileNameFormat = fileNameFmtTextBox.Text;
                cuf |= CfgUpdateFlags.ObjectConfig | CfgUpdateFlags.BranchUpdate;
            }

            // The culture match starts at Culture.system, the same range Load uses to fill the
            // list.
            for (Culture culture = Culture.system; culture < Culture.Count; culture++)
            {
                if (culture.ToString().Equals(cultureComboBox.Text))
                {
                    if (config.Culture != culture)
                    {
                        config.Culture = culture;
                        cuf |= CfgUpdateFlags.ObjectConfig | CfgUpdateFlags.BranchUpdate;
                    }
                    break;
                }
            }

            for (Separator separator = Separator.None; separator < Separator.Count; separator++)
            {
                if (separator.ToString().Equals(separatorComboBox.Text))
                {
                    if (config.Separator != separator)
                    {
                        config.Separator = separator;
                        cuf |= CfgUpdateFlags.ObjectConfig | CfgUpdateFlags.BranchUpdate;
                    }
                    break;
                }
            }

            // Changing the check box counts as a config change, like any other field.
            if (config.EliminateSpaces != eliminateSpacesCheckBox.Checked)
            {
                config.EliminateSpaces = eliminateSpacesCheckBox.Checked;
                cuf |= CfgUpdateFlags.ObjectConfig | CfgUpdateFlags.BranchUpdate;
            }

            // Arrays are compared by reference. Any OK from the items dialog makes a new array, so
            // this counts as a change even if the same items were picked again.
            if (config.CommonItems != commonItems)
            {
                config.CommonItems = commonItems;
                cuf |= CfgUpdateFlags.ObjectConfig | CfgUpdateFlags.BranchUpdate;
            }

            if (config.SelectedItems != testItems)
            {
                config.SelectedItems = testItems;
                cuf |= CfgUpdateFlags.ObjectConfig | CfgUpdateFlags.BranchUpdate;
            }
            // Unlike the item arrays, the header and footer are compared as string values.
            // Reopening a dialog and pressing OK without edits gives an equal string and sets no
            // flag.
            if (config.Header != header)
            {
                config.Header = header;
                cuf |= CfgUpdateFlags.ObjectConfig | CfgUpdateFlags.BranchUpdate;
            }
            if (config.Footer != footer)
            {
                config.Footer = footer;
                cuf |= CfgUpdateFlags.ObjectConfig | CfgUpdateFlags.BranchUpdate;
            }
            // Listeners are told once per update, after every field has been written. They never
            // see a half-applied config.
            if ((cuf & CfgUpdateFlags.ObjectConfig) != 0)
            {
                // The event carries this panel as sender and a CfgChange command that wraps the
                // edited config.
                Writer.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.CfgChange, config));
            }
            return cuf;
        }

        #endregion

        #region UI event handlers
        private void destinationButton_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// A null or empty header opens as an empty editor. On Cancel the working copy is left
        /// unchanged.
        /// </summary>
        private void headerButton_Click(object sender, EventArgs e)
        {
            // The header is stored as one line, with "~" in place of each line break. It is
            // expanded here for editing, so "Line1~Line2" opens as two lines.
            HeaderFooterDlg dlg = new HeaderFooterDlg(true, string.IsNullOrEmpty(header) ? string.Empty : header.Replace("~", Environment.NewLine));

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Line breaks are folded back into "~" only when the dialog closes with OK, so
                // "Line1\r\nLine2" is stored as "Line1~Line2". A "~" typed by the user will come
                // back as a line break the next time the dialog opens.
                header = dlg.EditedText.Replace(Environment.NewLine, "~");
            }
        }

        /// <summary>
        /// The string array is turned into item specs for the dialog, then back into strings on OK.
        /// Cancel keeps the previous array, so UpdateCfg sees no change.
        /// </summary>
        private void commonItemsButton_Click(object sender, EventArgs e)
        {
            // The common-items dialog uses the parameterless constructor, while the test-items
            // dialog passes true. The two handlers are otherwise the same.
            ResultsConfigDlg dlg = new ResultsConfigDlg();

            // The item dialogs read MetersKind from the config, so they need the config to be set
            // first.
            dlg.MetersKind = config.MetersKind;
            dlg.SelectedItems = WMeterRsltItemSpec.FromStrArray(commonItems);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                commonItems = (WMeterRsltItemSpec.ToStrArray(dlg.SelectedItems));
            }
        }

        /// <summary>
        /// Works like the common-items handler but edits testItems, which UpdateCfg writes to
        /// config.SelectedItems.
        /// </summary>
        private void testItemsButton_Click(object sender, EventArgs e)
        {
            ResultsConfigDlg dlg = new ResultsConfigDlg(true);

            dlg.MetersKind = config.MetersKind;
            dlg.SelectedItems = WMeterRsltItemSpec.FromStrArray(testItems);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                testItems = (WMeterRsltItemSpec.ToStrArray(dlg.SelectedItems));
            }
        }

        /// <summary>
        /// A null or empty footer opens empty, and Cancel keeps the previous footer.
        /// </summary>
        private void footerButton_Click(object sender, EventArgs e)
        {
            // The footer uses the same "~" line-break encoding as the header.
            HeaderFooterDlg dlg = new HeaderFooterDlg(false, string.IsNullOrEmpty(footer) ? string.Empty : footer.Replace("~", Environment.NewLine));

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                footer = dlg.EditedText.Replace(Environment.NewLine, "~");
            }
        }
		#endregion
		
        #region Command response hendling

        /// <summary>
        /// Static, so a subscriber added through any instance gets responses raised through any
        /// other.
        /// </summary>
        public static event EventHandler<CmdResponseArgs> CmdResponseHandler;
        /// <summary>
        /// The event is static, so it is shared by every instance of this panel.
        /// </summary>
        public static void OnCmdResponse(object sender, CmdResponseArgs args)
        {
            // With no subscribers, the response is dropped without logging.
            if (CmdResponseHandler == null)
                return;

            // A handler that throws is logged and not passed on. Any subscribers after it in the
            // chain are not called for this response.
            try
            {
                CmdResponseHandler(sender, args);
            }
            catch (Exception e)
            {
                log.Error("CmdResponseHandler(...) failed", e);
            }
        }

        public void StartResponseHandler()
        {
        }

        public void StopResponseHandler()
        {
        }
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only a disposing call releases the components container. The base call then finishes
            // the control's own disposal.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// These controls are created, placed and wired to their handlers in InitializeComponent.
        /// </summary>
        private TextBox nameTextBox;
        private Label nameLabel;
        private Label classNameLabel;
        private TextBox destinationTextBox;
        private Label destinationLabel;
        private Button destinationButton;
        private Label separatorLabel;
        private ComboBox separatorComboBox;
        private Button testItemsButton;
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
        private CheckBox eliminateSpacesCheckBox;
        private Button headerButton;
        private Button footerButton;
        private Button commonItemsButton;
        private ComboBox cultureComboBox;
        private Label cultureLabel;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.classNameLabel = new System.Windows.Forms.Label();
            this.destinationTextBox = new System.Windows.Forms.TextBox();
            this.destinationLabel = new System.Windows.Forms.Label();
            this.destinationButton = new System.Windows.Forms.Button();
            this.separatorLabel = new System.Windows.Forms.Label();
            this.separatorComboBox = new System.Windows.Forms.ComboBox();
            this.testItemsButton = new System.Windows.Forms.Button();
            this.yearFoldersLabel = new System.Windows.Forms.Label();
            this.monthFoldersLabel = new System.Windows.Forms.Label();
            this.dayFoldersLabel = new System.Windows.Forms.Label();
            this.yearFoldersComboBox = new System.Windows.Forms.ComboBox();
            this.monthFoldersComboBox = new System.Windows.Forms.ComboBox();
            this.dayFoldersComboBox = new System.Windows.Forms.ComboBox();
            this.destination2Button = new System.Windows.Forms.Button();
            this.destination2TextBox = new System.Windows.Forms.TextBox();
            this.destination2Label = new System.Windows.Forms.Label();
            this.fileNameFmtTextBox = new System.Windows.Forms.TextBox();
            this.fileNameFmtLabel = new System.Windows.Forms.Label();
            this.eliminateSpacesCheckBox = new System.Windows.Forms.CheckBox();
            this.headerButton = new System.Windows.Forms.Button();
            this.footerButton = new System.Windows.Forms.Button();
            this.commonItemsButton = new System.Windows.Forms.Button();
            this.cultureComboBox = new System.Windows.Forms.ComboBox();
            this.cultureLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // nameTextBox
            // 
            this.nameTextBox.Enabled = false;
            this.nameTextBox.Location = new System.Drawing.Point(108, 28);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(146, 20);
            this.nameTextBox.TabIndex = 2;
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(17, 31);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(35, 13);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Name";
            // 
            // classNameLabel
            // 
            this.classNameLabel.AutoSize = true;
            this.classNameLabel.Location = new System.Drawing.Point(105, 6);
            this.classNameLabel.Name = "classNameLabel";
            this.classNameLabel.Size = new System.Drawing.Size(83, 13);
            this.classNameLabel.TabIndex = 0;
            this.classNameLabel.Text = "ComonentName";
            // 
            // destinationTextBox
            // 
            this.destinationTextBox.Enabled = false;
            this.destinationTextBox.Location = new System.Drawing.Point(108, 49);
            this.destinationTextBox.Name = "destinationTextBox";
            this.destinationTextBox.Size = new System.Drawing.Size(146, 20);
            this.destinationTextBox.TabIndex = 4;
            // 
            // destinationLabel
            // 
            this.destinationLabel.AutoSize = true;
            this.destinationLabel.Location = new System.Drawing.Point(17, 52);
            this.destinationLabel.Name = "destinationLabel";
            this.destinationLabel.Size = new System.Drawing.Size(60, 13);
            this.destinationLabel.TabIndex = 3;
            this.destinationLabel.Text = "Destination";
            // 
            // destinationButton
            // 
            this.destinationButton.Enabled = false;
            this.destinationButton.Location = new System.Drawing.Point(269, 49);
            this.destinationButton.Name = "destinationButton";
            this.destinationButton.Size = new System.Drawing.Size(30, 20);
            this.destinationButton.TabIndex = 5;
            this.destinationButton.Text = "...";
            this.destinationButton.UseVisualStyleBackColor = true;
            this.destinationButton.Click += new System.EventHandler(this.destinationButton_Click);
            // 
            // separatorLabel
            // 
            this.separatorLabel.AutoSize = true;
            this.separatorLabel.Location = new System.Drawing.Point(17, 203);
            this.separatorLabel.Name = "separatorLabel";
            this.separatorLabel.Size = new System.Drawing.Size(53, 13);
            this.separatorLabel.TabIndex = 19;
            this.separatorLabel.Text = "Separator";
            // 
            // separatorComboBox
            // 
            this.separatorComboBox.Enabled = false;
            this.separatorComboBox.FormattingEnabled = true;
            this.separatorComboBox.Location = new System.Drawing.Point(108, 200);
            this.separatorComboBox.Name = "separatorComboBox";
            this.separatorComboBox.Size = new System.Drawing.Size(146, 21);
            this.separatorComboBox.TabIndex = 20;
            // 
            // testItemsButton
            // 
            this.testItemsButton.Enabled = false;
            this.testItemsButton.Location = new System.Drawing.Point(108, 297);
            this.testItemsButton.Name = "testItemsButton";
            this.testItemsButton.Size = new System.Drawing.Size(146, 23);
            this.testItemsButton.TabIndex = 24;
            this.testItemsButton.Text = "Test items";
            this.testItemsButton.UseVisualStyleBackColor = true;
            this.testItemsButton.Click += new System.EventHandler(this.testItemsButton_Click);
            // 
            // yearFoldersLabel
            // 
            this.yearFoldersLabel.AutoSize = true;
            this.yearFoldersLabel.Location = new System.Drawing.Point(17, 94);
            this.yearFoldersLabel.Name = "yearFoldersLabel";
            this.yearFoldersLabel.Size = new System.Drawing.Size(63, 13);
            this.yearFoldersLabel.TabIndex = 9;
            this.yearFoldersLabel.Text = "Year folders";
            // 
            // monthFoldersLabel
            // 
            this.monthFoldersLabel.AutoSize = true;
            this.monthFoldersLabel.Location = new System.Drawing.Point(17, 116);
            this.monthFoldersLabel.Name = "monthFoldersLabel";
            this.monthFoldersLabel.Size = new System.Drawing.Size(71, 13);
            this.monthFoldersLabel.TabIndex = 11;
            this.monthFoldersLabel.Text = "Month folders";
            // 
            // dayFoldersLabel
            // 
            this.dayFoldersLabel.AutoSize = true;
            this.dayFoldersLabel.Location = new System.Drawing.Point(17, 138);
            this.dayFoldersLabel.Name = "dayFoldersLabel";
            this.dayFoldersLabel.Size = new System.Drawing.Size(60, 13);
            this.dayFoldersLabel.TabIndex = 13;
            this.dayFoldersLabel.Text = "Day folders";
            // 
            // yearFoldersComboBox
            // 
            this.yearFoldersComboBox.Enabled = false;
            this.yearFoldersComboBox.FormattingEnabled = true;
            this.yearFoldersComboBox.Location = new System.Drawing.Point(108, 91);
            this.yearFoldersComboBox.Name = "yearFoldersComboBox";
            this.yearFoldersComboBox.Size = new System.Drawing.Size(146, 21);
            this.yearFoldersComboBox.TabIndex = 10;
            // 
            // monthFoldersComboBox
            // 
            this.monthFoldersComboBox.Enabled = false;
            this.monthFoldersComboBox.FormattingEnabled = true;
            this.monthFoldersComboBox.Location = new System.Drawing.Point(108, 113);
            this.monthFoldersComboBox.Name = "monthFoldersComboBox";
            this.monthFoldersComboBox.Size = new System.Drawing.Size(146, 21);
            this.monthFoldersComboBox.TabIndex = 12;
            // 
            // dayFoldersComboBox
            // 
            this.dayFoldersComboBox.Enabled = false;
            this.dayFoldersComboBox.FormattingEnabled = true;
            this.dayFoldersComboBox.Location = new System.Drawing.Point(108, 135);
            this.dayFoldersComboBox.Name = "dayFoldersComboBox";
            this.dayFoldersComboBox.Size = new System.Drawing.Size(146, 21);
            this.dayFoldersComboBox.TabIndex = 14;
            // 
            // destination2Button
            // 
            this.destination2Button.Enabled = false;
            this.destination2Button.Location = new System.Drawing.Point(269, 70);
            this.destination2Button.Name = "destination2Button";
            this.destination2Button.Size = new System.Drawing.Size(30, 20);
            this.destination2Button.TabIndex = 8;
            this.destination2Button.Text = "...";
            this.destination2Button.UseVisualStyleBackColor = true;
            // 
            // destination2TextBox
            // 
            this.destination2TextBox.Enabled = false;
            this.destination2TextBox.Location = new System.Drawing.Point(108, 70);
            this.destination2TextBox.Name = "destination2TextBox";
            this.destination2TextBox.Size = new System.Drawing.Size(146, 20);
            this.destination2TextBox.TabIndex = 7;
            // 
            // destination2Label
            // 
            this.destination2Label.AutoSize = true;
            this.destination2Label.Location = new System.Drawing.Point(17, 73);
            this.destination2Label.Name = "destination2Label";
            this.destination2Label.Size = new System.Drawing.Size(69, 13);
            this.destination2Label.TabIndex = 6;
            this.destination2Label.Text = "Destination 2";
            // 
            // fileNameFmtTextBox
            // 
            this.fileNameFmtTextBox.Enabled = false;
            this.fileNameFmtTextBox.Location = new System.Drawing.Point(108, 157);
            this.fileNameFmtTextBox.Name = "fileNameFmtTextBox";
            this.fileNameFmtTextBox.Size = new System.Drawing.Size(146, 20);
            this.fileNameFmtTextBox.TabIndex = 16;
            // 
            // fileNameFmtLabel
            // 
            this.fileNameFmtLabel.AutoSize = true;
            this.fileNameFmtLabel.Location = new System.Drawing.Point(17, 160);
            this.fileNameFmtLabel.Name = "fileNameFmtLabel";
            this.fileNameFmtLabel.Size = new System.Drawing.Size(84, 13);
            this.fileNameFmtLabel.TabIndex = 15;
            this.fileNameFmtLabel.Text = "File name format";
            // 
            // eliminateSpacesCheckBox
            // 
            this.eliminateSpacesCheckBox.AutoSize = true;
            this.eliminateSpacesCheckBox.Location = new System.Drawing.Point(108, 227);
            this.eliminateSpacesCheckBox.Name = "eliminateSpacesCheckBox";
            this.eliminateSpacesCheckBox.Size = new System.Drawing.Size(77, 17);
            this.eliminateSpacesCheckBox.TabIndex = 21;
            this.eliminateSpacesCheckBox.Text = "No spaces";
            this.eliminateSpacesCheckBox.UseVisualStyleBackColor = true;
            // 
            // headerButton
            // 
            this.headerButton.Enabled = false;
            this.headerButton.Location = new System.Drawing.Point(108, 247);
            this.headerButton.Name = "headerButton";
            this.headerButton.Size = new System.Drawing.Size(146, 23);
            this.headerButton.TabIndex = 22;
            this.headerButton.Text = "Header";
            this.headerButton.UseVisualStyleBackColor = true;
            this.headerButton.Click += new System.EventHandler(this.headerButton_Click);
            // 
            // footerButton
            // 
            this.footerButton.Enabled = false;
            this.footerButton.Location = new System.Drawing.Point(108, 322);
            this.footerButton.Name = "footerButton";
            this.footerButton.Size = new System.Drawing.Size(146, 23);
            this.footerButton.TabIndex = 25;
            this.footerButton.Text = "Footer";
            this.footerButton.UseVisualStyleBackColor = true;
            this.footerButton.Click += new System.EventHandler(this.footerButton_Click);
            // 
            // commonItemsButton
            // 
            this.commonItemsButton.Enabled = false;
            this.commonItemsButton.Location = new System.Drawing.Point(108, 272);
            this.commonItemsButton.Name = "commonItemsButton";
            this.commonItemsButton.Size = new System.Drawing.Size(146, 23);
            this.commonItemsButton.TabIndex = 23;
            this.commonItemsButton.Text = "Common items";
            this.commonItemsButton.UseVisualStyleBackColor = true;
            this.commonItemsButton.Click += new System.EventHandler(this.commonItemsButton_Click);
            // 
            // cultureComboBox
            // 
            this.cultureComboBox.Enabled = false;
            this.cultureComboBox.FormattingEnabled = true;
            this.cultureComboBox.Location = new System.Drawing.Point(108, 178);
            this.cultureComboBox.Name = "cultureComboBox";
            this.cultureComboBox.Size = new System.Drawing.Size(146, 21);
            this.cultureComboBox.TabIndex = 18;
            // 
            // cultureLabel
            // 
            this.cultureLabel.AutoSize = true;
            this.cultureLabel.Location = new System.Drawing.Point(17, 181);
            this.cultureLabel.Name = "cultureLabel";
            this.cultureLabel.Size = new System.Drawing.Size(42, 13);
            this.cultureLabel.TabIndex = 17;
            this.cultureLabel.Text = "Cullture";
            // 
            // WriterCfgCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cultureComboBox);
            this.Controls.Add(this.cultureLabel);
            this.Controls.Add(this.commonItemsButton);
            this.Controls.Add(this.footerButton);
            this.Controls.Add(this.headerButton);
            this.Controls.Add(this.eliminateSpacesCheckBox);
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
            this.Controls.Add(this.testItemsButton);
            this.Controls.Add(this.separatorComboBox);
            this.Controls.Add(this.separatorLabel);
            this.Controls.Add(this.destinationButton);
            this.Controls.Add(this.destinationTextBox);
            this.Controls.Add(this.destinationLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.classNameLabel);
            this.Name = "WriterCfgCtrl";
            this.Size = new System.Drawing.Size(400, 350);
            this.Load += new System.EventHandler(this.WriterCfgCtrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
