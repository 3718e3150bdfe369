/*
 * A WinForms panel that edits one WriterCfg in place. Setting Config stores the object and copies
 * its fields into the controls through Redraw. The Load handler fills the combos from the enums
 * and takes working copies of the header, footer and item lists, which only the dialogs change.
 * Most editing controls stay disabled until Unlock is called. VerifyCfg checks the combo
 * selections, and UpdateCfg writes each differing value back into the config, returns flags naming
 * what changed, and raises Writer.OnCfgChange when those flags touch InvalidateBin.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Output.FileWriters.Enhanced
{
	/// <summary>
	/// WriterCfg.GetControl returns a new instance on each call, so every instance field below
	/// starts empty for each editing session; only the static event and logger are shared.
	/// </summary>
	public class WriterCfgCtrl
    : System.Windows.Forms.UserControl
    , IComponentCfgCtrl
	{
        /// <summary>
        /// Used only by OnCmdResponse to record exceptions thrown by subscribers.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(WriterCfgCtrl));

        /// <summary>
        /// The same object the caller passed to Config, edited directly by UpdateCfg; null until
        /// Config is set, or when it was set to something other than a WriterCfg.
        /// </summary>
        private WriterCfg config;
        /// <summary>
        /// Working copy of config.Header in its stored one-line form, with "~" standing for line
        /// breaks.
        /// </summary>
        private string header;
        /// <summary>
        /// Starts as the same array reference as config.CommonItems; the common items dialog or the
        /// upgrade wizard replaces it with a new array.
        /// </summary>
        private string[] commonItems;
        /// <summary>
        /// Working copy of config.SelectedItems, not of a field with this name; UpdateCfg writes it
        /// back to SelectedItems.
        /// </summary>
        private string[] testItems;
        /// <summary>
        /// Working copy of config.Footer, using the same "~" encoding as the header.
        /// </summary>
        private string footer;

        /// <summary>
        /// Container for designer-added components; Dispose releases it when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.Label classNameLabel;
        private System.Windows.Forms.TextBox destinationTextBox;
        private System.Windows.Forms.Label destinationLabel;
        private System.Windows.Forms.Button destinationButton;
        private System.Windows.Forms.Label separatorLabel;
        private System.Windows.Forms.ComboBox separatorComboBox;
        private System.Windows.Forms.Button testItemsButton;
        private System.Windows.Forms.Label yearFoldersLabel;
        private System.Windows.Forms.Label monthFoldersLabel;
        private System.Windows.Forms.Label dayFoldersLabel;
        private System.Windows.Forms.ComboBox yearFoldersComboBox;
        private System.Windows.Forms.ComboBox monthFoldersComboBox;
        private System.Windows.Forms.ComboBox dayFoldersComboBox;
        private System.Windows.Forms.Button destination2Button;
        private System.Windows.Forms.TextBox destination2TextBox;
        private System.Windows.Forms.Label destination2Label;
        private System.Windows.Forms.TextBox fileNameFmtTextBox;
        private System.Windows.Forms.Label fileNameFmtLabel;
        private System.Windows.Forms.CheckBox eliminateSpacesCheckBox;
        private System.Windows.Forms.Button headerButton;
        private System.Windows.Forms.Button footerButton;
        private System.Windows.Forms.Button commonItemsButton;
        private System.Windows.Forms.Button upgradeWizardButton;
        private System.Windows.Forms.ComboBox cultureComboBox;
        private System.Windows.Forms.Label cultureLabel;
        private System.Windows.Forms.CheckBox goodOnlyCheckBox;
        private System.Windows.Forms.TextBox subtitleFmtTextBox;
        private System.Windows.Forms.Label subtitleFmtLabel;
        /// <summary>
        /// label1 and label2 sit beside the subtitle format box and list the indexes that format
        /// accepts.
        /// </summary>
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// label3 and label4 sit beside the file name format box and list the indexes that format
        /// accepts, for example {0} for the end time.
        /// </summary>
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;

		#region Construction
		public WriterCfgCtrl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Must follow InitializeComponent, because it writes to the controls created there.
			Localize();
		}

        /// <summary>
        /// Called with disposing true from Dispose() and with false from the finalizer; the
        /// container is released only in the first case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is only non-null if the designer added container-owned components.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

		#region Component designer generated code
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
            this.upgradeWizardButton = new System.Windows.Forms.Button();
            this.cultureComboBox = new System.Windows.Forms.ComboBox();
            this.cultureLabel = new System.Windows.Forms.Label();
            this.goodOnlyCheckBox = new System.Windows.Forms.CheckBox();
            this.subtitleFmtTextBox = new System.Windows.Forms.TextBox();
            this.subtitleFmtLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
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
            this.separatorLabel.Location = new System.Drawing.Point(17, 224);
            this.separatorLabel.Name = "separatorLabel";
            this.separatorLabel.Size = new System.Drawing.Size(53, 13);
            this.separatorLabel.TabIndex = 19;
            this.separatorLabel.Text = "Separator";
            // 
            // separatorComboBox
            // 
            this.separatorComboBox.Enabled = false;
            this.separatorComboBox.FormattingEnabled = true;
            this.separatorComboBox.Location = new System.Drawing.Point(108, 221);
            this.separatorComboBox.Name = "separatorComboBox";
            this.separatorComboBox.Size = new System.Drawing.Size(146, 21);
            this.separatorComboBox.TabIndex = 20;
            // 
            // testItemsButton
            // 
            this.testItemsButton.Enabled = false;
            this.testItemsButton.Location = new System.Drawing.Point(108, 296);
            this.testItemsButton.Name = "testItemsButton";
            this.testItemsButton.Size = new System.Drawing.Size(146, 23);
            this.testItemsButton.TabIndex = 25;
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
            this.eliminateSpacesCheckBox.Location = new System.Drawing.Point(20, 262);
            this.eliminateSpacesCheckBox.Name = "eliminateSpacesCheckBox";
            this.eliminateSpacesCheckBox.Size = new System.Drawing.Size(77, 17);
            this.eliminateSpacesCheckBox.TabIndex = 21;
            this.eliminateSpacesCheckBox.Text = "No spaces";
            this.eliminateSpacesCheckBox.UseVisualStyleBackColor = true;
            // 
            // headerButton
            // 
            this.headerButton.Enabled = false;
            this.headerButton.Location = new System.Drawing.Point(108, 246);
            this.headerButton.Name = "headerButton";
            this.headerButton.Size = new System.Drawing.Size(146, 23);
            this.headerButton.TabIndex = 23;
            this.headerButton.Text = "Header";
            this.headerButton.UseVisualStyleBackColor = true;
            this.headerButton.Click += new System.EventHandler(this.headerButton_Click);
            // 
            // footerButton
            // 
            this.footerButton.Enabled = false;
            this.footerButton.Location = new System.Drawing.Point(108, 321);
            this.footerButton.Name = "footerButton";
            this.footerButton.Size = new System.Drawing.Size(146, 23);
            this.footerButton.TabIndex = 26;
            this.footerButton.Text = "Footer";
            this.footerButton.UseVisualStyleBackColor = true;
            this.footerButton.Click += new System.EventHandler(this.footerButton_Click);
            // 
            // commonItemsButton
            // 
            this.commonItemsButton.Enabled = false;
            this.commonItemsButton.Location = new System.Drawing.Point(108, 271);
            this.commonItemsButton.Name = "commonItemsButton";
            this.commonItemsButton.Size = new System.Drawing.Size(146, 23);
            this.commonItemsButton.TabIndex = 24;
            this.commonItemsButton.Text = "Common items";
            this.commonItemsButton.UseVisualStyleBackColor = true;
            this.commonItemsButton.Click += new System.EventHandler(this.commonItemsButton_Click);
            // 
            // upgradeWizardButton
            // 
            this.upgradeWizardButton.Location = new System.Drawing.Point(269, 271);
            this.upgradeWizardButton.Name = "upgradeWizardButton";
            this.upgradeWizardButton.Size = new System.Drawing.Size(80, 48);
            this.upgradeWizardButton.TabIndex = 27;
            this.upgradeWizardButton.Text = "Upgrade wizard";
            this.upgradeWizardButton.UseVisualStyleBackColor = true;
            this.upgradeWizardButton.Click += new System.EventHandler(this.upgradeWizardButton_Click);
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
            // goodOnlyCheckBox
            // 
            this.goodOnlyCheckBox.AutoSize = true;
            this.goodOnlyCheckBox.Location = new System.Drawing.Point(20, 285);
            this.goodOnlyCheckBox.Name = "goodOnlyCheckBox";
            this.goodOnlyCheckBox.Size = new System.Drawing.Size(74, 17);
            this.goodOnlyCheckBox.TabIndex = 22;
            this.goodOnlyCheckBox.Text = "Good only";
            this.goodOnlyCheckBox.UseVisualStyleBackColor = true;
            // 
            // subtitleFmtTextBox
            // 
            this.subtitleFmtTextBox.Enabled = false;
            this.subtitleFmtTextBox.Location = new System.Drawing.Point(108, 200);
            this.subtitleFmtTextBox.Name = "subtitleFmtTextBox";
            this.subtitleFmtTextBox.Size = new System.Drawing.Size(146, 20);
            this.subtitleFmtTextBox.TabIndex = 29;
            // 
            // subtitleFmtLabel
            // 
            this.subtitleFmtLabel.AutoSize = true;
            this.subtitleFmtLabel.Location = new System.Drawing.Point(17, 203);
            this.subtitleFmtLabel.Name = "subtitleFmtLabel";
            this.subtitleFmtLabel.Size = new System.Drawing.Size(74, 13);
            this.subtitleFmtLabel.TabIndex = 28;
            this.subtitleFmtLabel.Text = "Subtitle format";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(257, 211);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(174, 13);
            this.label1.TabIndex = 30;
            this.label1.Text = "4:wmStr 5:s/n 6:main s/n 7:aux.s/n";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(257, 198);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(168, 13);
            this.label2.TabIndex = 31;
            this.label2.Text = "0:pos 1:s/n 2:aux.s/n 3:compl.s/n";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(257, 155);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(138, 13);
            this.label3.TabIndex = 32;
            this.label3.Text = "0:end t. 1:start t. 2:batch nr.";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(257, 168);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(128, 13);
            this.label4.TabIndex = 33;
            this.label4.Text = "3:bench name 4:bench id";
            // 
            // WriterCfgCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.subtitleFmtTextBox);
            this.Controls.Add(this.subtitleFmtLabel);
            this.Controls.Add(this.goodOnlyCheckBox);
            this.Controls.Add(this.cultureComboBox);
            this.Controls.Add(this.cultureLabel);
            this.Controls.Add(this.upgradeWizardButton);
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
            this.Size = new System.Drawing.Size(440, 350);
            this.Load += new System.EventHandler(this.WriterCfgCtrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
		#endregion

		#region Properties
        /// <summary>
        /// Always false for this panel.
        /// </summary>
        public bool ShowMore => false;

		/// <summary>
		/// The getter returns the stored WriterCfg, so it returns null after a value of another
		/// type was assigned.
		/// </summary>
		public IComponentCfg Config
		{
			get
			{
				return config;
			}
			set
			{
				// The "as" cast stores null for any config that is not a WriterCfg, and Redraw
				// then leaves the controls as they are.
				config = value as WriterCfg;
				Redraw();
			}
		}
		#endregion

		#region Local event handlers
		#region Other
		/// <summary>
		/// Fills each combo with the enum names from the first value up to, but not including, the
		/// Num/num end marker. VerifyCfg and UpdateCfg match the combo text against these exact
		/// strings, so renaming an enum member changes what counts as valid. This handler
		/// dereferences config, so Config must be set before the control loads.
		/// </summary>
		private void WriterCfgCtrl_Load( object sender, System.EventArgs e )
		{
            // Each loop steps through the enum by incrementing the value, so the list holds every
            // value from the first member up to, but not including, Count.
            for( YearFolders yf = YearFolders.None; yf < YearFolders.Count; yf++ )
                yearFoldersComboBox.Items.Add(yf.ToString());
            for (MonthFolders mf = MonthFolders.None; mf < MonthFolders.Count; mf++)
                monthFoldersComboBox.Items.Add(mf.ToString());
            for (DayFolders df = DayFolders.None; df < DayFolders.Count; df++)
                dayFoldersComboBox.Items.Add(df.ToString());
            // Culture starts at its member named system rather than at None.
            for (Culture c= Culture.system; c < Culture.Count; c++)
                cultureComboBox.Items.Add(c.ToString());
            for (Separator s = Separator.None; s < Separator.Count; s++)
                separatorComboBox.Items.Add(s.ToString());
            // Working copies of the header, footer and item lists are edited by the dialogs and
            // written back only in UpdateCfg. Cancelling the panel therefore leaves config
            // untouched.
            this.header = config.Header;
            // Copying the reference means the array is shared with config until a dialog returns a
            // new one, which is what lets UpdateCfg's reference check see no change when no dialog
            // was confirmed.
            this.commonItems = config.CommonItems;
            this.testItems = config.SelectedItems;
            this.footer = config.Footer;
            // The combos are filled only now. The Redraw that ran from the Config setter already
            // put the enum names into their Text, and this pass repeats it with the items present.
            Redraw();
        }
        /// <summary>
        /// Overrides the designer texts; only the name label and the header and footer buttons take
        /// their text from Resources.Strings, and the rest are fixed English strings.
        /// </summary>
        private void Localize()
		{
            nameLabel.Text = Resources.Strings.Name;
            destinationLabel.Text = "Destination";
            destination2Label.Text = "Destination 2";
            yearFoldersLabel.Text = "Year folders";
            monthFoldersLabel.Text = "Month folders";
            dayFoldersLabel.Text = "Day folders";
            cultureLabel.Text = "Culture";
            fileNameFmtLabel.Text = "File name format";
            subtitleFmtLabel.Text = "Subtitle format";
            separatorLabel.Text = "Separator";
            eliminateSpacesCheckBox.Text = "No spaces";
            goodOnlyCheckBox.Text = "Good only";
            headerButton.Text = Resources.Strings.Header;
            commonItemsButton.Text = "Common items";
            testItemsButton.Text = "Test items";
            footerButton.Text = Resources.Strings.Footer;
            upgradeWizardButton.Text = "Upgrade wizard";
        }
		public void Closing()
		{
		}
		#endregion
		/// <summary>
		/// Does nothing until a config is set. Setting a combo's Text to the enum name selects the
		/// matching item once the items exist.
		/// </summary>
		private void Redraw()
		{
			// The Config setter calls this with whatever the "as" cast produced, so a null here is
			// expected rather than an error.
			if (config == null)
				return;

			// Factory is dereferenced without a check, so a config whose Factory is null throws
			// here.
			classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
            destinationTextBox.Text = config.DestinationPath;
            destination2TextBox.Text = config.DestinationPath2;
            yearFoldersComboBox.Text = config.YearFolders.ToString();
            monthFoldersComboBox.Text = config.MonthFolders.ToString();
            dayFoldersComboBox.Text = config.DayFolders.ToString();
            fileNameFmtTextBox.Text = config.FileNameFormat;
            subtitleFmtTextBox.Text = config.SubtitleFormat;
			cultureComboBox.Text = config.Culture.ToString();
			separatorComboBox.Text = config.Separator.ToString();
            // Check boxes take the booleans directly, because these two settings have no list of
            // names to match.
            eliminateSpacesCheckBox.Checked = config.EliminateSpaces;
            goodOnlyCheckBox.Checked = config.SaveGoodOnly;
		}

        /// <summary>
        /// Designer code starts every editing control disabled. This enables them all, except the
        /// upgrade wizard button, which is never disabled.
        /// </summary>
        public void Unlock()
        {
            // The name box is included, which allows renaming; UpdateCfg reports a rename with the
            // Name and Tree flags.
            nameTextBox.Enabled = true;
            destinationTextBox.Enabled = true;
            destinationButton.Enabled = true;
            destination2TextBox.Enabled = true;
            destination2Button.Enabled = true;
            yearFoldersComboBox.Enabled = true;
            monthFoldersComboBox.Enabled = true;
            dayFoldersComboBox.Enabled = true;
            fileNameFmtTextBox.Enabled = true;
            subtitleFmtTextBox.Enabled = true;
            cultureComboBox.Enabled = true;
			separatorComboBox.Enabled = true;
            eliminateSpacesCheckBox.Enabled = true;
            goodOnlyCheckBox.Enabled = true;
            headerButton.Enabled = true;
            commonItemsButton.Enabled = true;
            testItemsButton.Enabled = true;
            footerButton.Enabled = true;
        }

		/// <summary>
		/// Appends one line per invalid combo to the caller's message, each prefixed by a newline.
		/// A result of 0 means every selection names an enum value. Text boxes and check boxes are
		/// not checked here.
		/// </summary>
		public CfgUpdateFlags VerifyCfg(ref string message)
		{
            // Starts at no flags, and each failing combo adds Invalid, so several failures still
            // yield the single Invalid bit with one message line each.
            CfgUpdateFlags flags = 0;

            // Items holds strings, so Contains needs an exact, case-sensitive match; for example,
            // "fourdigit" is rejected because the item is "FourDigit".
            if (!yearFoldersComboBox.Items.Contains(yearFoldersComboBox.Text))
            {
                flags |= CfgUpdateFlags.Invalid;
                message += System.Environment.NewLine + "Invalid year folders selection";
            }
            if (!monthFoldersComboBox.Items.Contains(monthFoldersComboBox.Text))
            {
                flags |= CfgUpdateFlags.Invalid;
                message += System.Environment.NewLine + "Invalid month folders selection";
            }
            if (!dayFoldersComboBox.Items.Contains(dayFoldersComboBox.Text))
            {
                flags |= CfgUpdateFlags.Invalid;
                message += System.Environment.NewLine + "Invalid day folder selection";
            }
            if ( ! cultureComboBox.Items.Contains(cultureComboBox.Text))
            {
                flags |= CfgUpdateFlags.Invalid;
                message += System.Environment.NewLine + "Invalid culture";
            }
            if (!separatorComboBox.Items.Contains(separatorComboBox.Text))
            {
                flags |= CfgUpdateFlags.Invalid;
                message += System.Environment.NewLine + "Invalid separator";
            }

			// The message is extended but never cleared here, so the caller decides what it starts
			// with.
			return flags;
		}

		/// <summary>
		/// Compares each control and working copy with config, copies only values that differ, and
		/// ORs a flag for each change; the result is 0 when nothing differs. Call VerifyCfg first,
		/// since invalid combo text is skipped silently here.
		/// </summary>
		public CfgUpdateFlags UpdateCfg()
		{
            CfgUpdateFlags flags = 0;

            // Without a WriterCfg there is nothing to update. This also covers a Config set to
            // some other IComponentCfg, since the setter's "as" cast yields null.
            if (config == null )
                return CfgUpdateFlags.Fatal;

            // A name change also flags Tree, alongside Name.
            if (config.Name != nameTextBox.Text)
            {
                config.Name = nameTextBox.Text;
                flags |= CfgUpdateFlags.Name | CfgUpdateFlags.Tree;
            }
            if (config.DestinationPath != destinationTextBox.Text)
            {
                // An emptied first path is stored as a single backslash, since the slash is added
                // regardless of length.
                config.DestinationPath = destinationTextBox.Text;
                // A trailing backslash is always ensured on the stored path. Redraw shows it back
                // with the slash, so an unchanged path compares equal on the next update.
                if (!config.DestinationPath.EndsWith("\\"))
                    config.DestinationPath += "\\";
                flags |= CfgUpdateFlags.Content;
            }
            if (config.DestinationPath2 != destination2TextBox.Text)
            {
                config.DestinationPath2 = destination2TextBox.Text;
                // Unlike the first path, an empty second path stays empty; for example "" is kept
                // as "", while "E:\Copy" becomes "E:\Copy\".
                if (config.DestinationPath2.Length > 0 && !config.DestinationPath2.EndsWith("\\"))
                    config.DestinationPath2 += "\\";
                flags |= CfgUpdateFlags.Content;
            }
            // Text that matches no enum name leaves the stored value unchanged. VerifyCfg is the
            // step that rejects such text. A match equal to the current value sets no flag.
            for( YearFolders value = YearFolders.None; value < YearFolders.Count; value++ )
                if (value.ToString().Equals(yearFoldersComboBox.Text) && config.YearFolders != value)
                {
                    config.YearFolders = value;
                    flags |= CfgUpdateFlags.Content;
                    break;
                }
            for (MonthFolders value = MonthFolders.None; value < MonthFolders.Count; value++)
                if (value.ToString().Equals(monthFoldersComboBox.Text) && config.MonthFolders != value)
                {
                    config.MonthFolders = value;
                    flags |= CfgUpdateFlags.Content;
                    break;
                }
            for (DayFolders value = DayFolders.None; value < DayFolders.Count; value++)
                if (value.ToString().Equals(dayFoldersComboBox.Text) && config.DayFolders != value)
                {
                    config.DayFolders = value;
                    flags |= CfgUpdateFlags.Content;
                    break;
                }
            if (config.FileNameFormat != fileNameFmtTextBox.Text)
            {
                // The format text is stored as entered; nothing here checks that it is a valid
                // format string.
                config.FileNameFormat = fileNameFmtTextBox.Text;
                flags |= CfgUpdateFlags.Content;
            }
            if (config.SubtitleFormat != subtitleFmtTextBox.Text)
            {
                config.SubtitleFormat = subtitleFmtTextBox.Text;
                flags |= CfgUpdateFlags.Content;
            }
            // Matched the same way as the folder enums, but starting from Culture.system.
            for (Culture value = Culture.system; value < Culture.Count; value++)
                if (value.ToString().Equals(cultureComboBox.Text) && config.Culture != value)
                {
                    config.Culture = value;
                    flags |= CfgUpdateFlags.Content;
                    break;
                }
            for (Separator value = Separator.None; value < Separator.Count; value++)
                if (value.ToString().Equals(separatorComboBox.Text) && config.Separator != value)
                {
                    config.Separator = value;
                    flags |= CfgUpdateFlags.Content;
                    break;
                }
            if (config.EliminateSpaces != eliminateSpacesCheckBox.Checked)
            {
                // Check boxes always hold a valid value, so they are written back without a prior
                // check in VerifyCfg.
                config.EliminateSpaces = eliminateSpacesCheckBox.Checked;
                flags |= CfgUpdateFlags.Content;
            }
            if (config.SaveGoodOnly != goodOnlyCheckBox.Checked)
            {
                config.SaveGoodOnly = goodOnlyCheckBox.Checked;
                flags |= CfgUpdateFlags.Content;
            }
            // Header and footer are compared as strings. Item arrays below are compared by
            // reference, so any OK in an items dialog yields a new array and reports Content even
            // when the selection is unchanged.
            if( config.Header != header )
            {
                // Empty and null header compare as different here; a header that was null before
                // editing and comes back empty from an OK dialog counts as a change.
                config.Header = header;
                flags |= CfgUpdateFlags.Content;
            }
            if( config.CommonItems != commonItems )
            {
                config.CommonItems = commonItems;
                flags |= CfgUpdateFlags.Content;
            }
            if( config.SelectedItems != testItems )
            {
                config.SelectedItems = testItems;
                flags |= CfgUpdateFlags.Content;
            }
            if (config.Footer != footer)
            {
                config.Footer = footer;
                flags |= CfgUpdateFlags.Content;
            }

            // The change event is raised only when a flag set above shares a bit with
            // InvalidateBin. A pure rename (Name | Tree) raises it only if those bits are part of
            // InvalidateBin.
            if ((flags & CfgUpdateFlags.InvalidateBin) != 0)
                Writer.OnCfgChange(this, new CfgChangeArgs( CfgChangeCmd.CfgChange, config));

			// Holds Fatal only when no WriterCfg is set; otherwise it is a combination of Name,
			// Tree and Content, or 0.
			return flags;
		}
		#endregion Local event handlers

        private void destinationButton_Click(object sender, EventArgs e)
        {
        }

        private void headerButton_Click(object sender, EventArgs e)
        {
            // The header is stored on one line with "~" in place of each line break. It is
            // expanded for editing and folded back on OK, so a literal "~" typed by the user comes
            // back as a line break next time. A null or empty header opens as empty text.
            HeaderFooterDlg dlg = new HeaderFooterDlg(true, 
                string.IsNullOrEmpty( header )? string.Empty : header.Replace("~", System.Environment.NewLine));
            // Only OK replaces the working copy; for example, the two lines "Report" and "Bench A"
            // are stored as "Report~Bench A".
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                header = dlg.EditedText.Replace(System.Environment.NewLine, "~");
        }

        /// <summary>
        /// The stored item strings are turned into item specs for the dialog and back into strings
        /// on OK; the dialog is given config.MetersKind, which config receives only from its
        /// constructor.
        /// </summary>
        private void commonItemsButton_Click(object sender, EventArgs e)
        {
            Results.Forms.ResultsConfigDlg dlg = new Results.Forms.ResultsConfigDlg()
            {
                MetersKind = config.MetersKind,
                SelectedItems = Results.WMeterRsltItemSpec.FromStrArray( commonItems )
            };
            // Cancel keeps the previous array, so UpdateCfg sees the same reference and reports no
            // change for these items.
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                commonItems = Results.WMeterRsltItemSpec.ToStrArray(dlg.SelectedItems);
        }

        private void testItemsButton_Click(object sender, EventArgs e)
        {
            // Works like the common items handler, but the dialog is built with true and the
            // result goes to testItems.
            Results.Forms.ResultsConfigDlg dlg = new Results.Forms.ResultsConfigDlg( true)
            {
                MetersKind = config.MetersKind,
                SelectedItems = Results.WMeterRsltItemSpec.FromStrArray(testItems)
            };
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                testItems = Results.WMeterRsltItemSpec.ToStrArray(dlg.SelectedItems);
        }

        private void footerButton_Click(object sender, EventArgs e)
        {
            // Same "~" line-break encoding as the header.
            HeaderFooterDlg dlg = new HeaderFooterDlg(false,
                string.IsNullOrEmpty(footer) ? string.Empty : footer.Replace("~", System.Environment.NewLine));
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                footer = dlg.EditedText.Replace(System.Environment.NewLine, "~");
        }

        private void upgradeWizardButton_Click(object sender, EventArgs e)
        {
            // Only a Yes answer continues; No leaves every working copy as it was.
            if (MessageBox.Show("This wizzard will overwrite curent settings." + Environment.NewLine +
                "Do you want to continue?", "Confirmation", System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                // Replaces the common items with a preset list, then opens both item dialogs so
                // the user can review them. If the common dialog is cancelled, the preset stays.
                // Nothing reaches config until UpdateCfg.
                commonItems = new string[] {
                    "3~Batch number:~~None~~~0~",
                    "72~Date and time:~~None~{0:yyyy.MM.dd  HH:mm}~~0~",
                    "2~Procedure:~~None~~~0~",
                    "66~User:~~None~~~0~",
                    "26~Ambient temperature:~~C~{0} °C~F1~0~",
                    "27~Ambient pressure:~~mbar~{0} mbar~F0~0~",
                    "28~Ambient humidity:~~Pct~{0} %~F0~0~"};
                // The handlers ignore their arguments, so passing null EventArgs is enough; the
                // common items dialog opens showing the preset list.
                commonItemsButton_Click(this, null);
                // The test items dialog opens with the current testItems, which the wizard does
                // not change.
                testItemsButton_Click(this, null);
            }
        }

        /// <summary>
        /// Static, so a subscriber added through any instance receives responses for all of them,
        /// and stays referenced until it unsubscribes.
        /// </summary>
        public static event EventHandler<CmdResponseArgs> CmdResponseHandler;

        /// <summary>
        /// Handler exceptions are logged and swallowed, so a failing subscriber never reaches the
        /// sender. Being static, the event is shared by all instances of this control.
        /// </summary>
        public static void OnCmdResponse(object sender, CmdResponseArgs args)
        {
            // With no subscribers the call returns at once without logging.
            if (CmdResponseHandler == null)
                return;
            try
            {
                // Subscribers run on the caller's thread, one after another, before this method
                // returns.
                CmdResponseHandler(sender, args);
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so the caller continues as if the call
                // had succeeded.
                log.Error("CmdResponseHandler(...) failed", e);
            }

        }


        public void StartResponseHandler()
        {
        }

        public void StopResponseHandler()
        {
        }


    }
}
