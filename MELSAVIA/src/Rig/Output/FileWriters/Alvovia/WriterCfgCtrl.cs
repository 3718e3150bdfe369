/*
 * Edits a WriterCfg through a WinForms panel. The Config setter and the Load handler copy config
 * values into the controls, Unlock enables editing, VerifyCfg checks the combo selections, and
 * UpdateCfg writes changed values back and reports what changed as CfgUpdateFlags. Header, footer
 * and the two item lists are not held in controls but in fields edited through dialogs, and they
 * reach the config only through UpdateCfg. The combo boxes list enum names, and both verification
 * and update match the combo text against those names. Config must be set before Load runs,
 * because Load reads from it directly.
 */
using Common;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Output.FileWriters.Basic;

namespace MELSAVIA.Rig.Output.FileWriters.Alvovia
{
	public partial class WriterCfgCtrl : UserControl, IComponentCfgCtrl
	{
		/// <summary>
		/// Shared by all instances; only OnCmdResponse uses it, to log handler failures.
		/// </summary>
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(
																MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Null when the assigned config is not a WriterCfg. Redraw then does nothing and UpdateCfg
		/// returns ErrorFlag.
		/// </summary>
		private WriterCfg config = null;
		/// <summary>
		/// Working copies taken from config on Load and replaced by the dialog buttons. Header and
		/// footer keep their line breaks as '~'.
		/// </summary>
		private string header = null;
		private string[] commonItems = null;
		private string[] testItems = null;
		private string footer = null;
		public bool ShowMore => false;

		/// <summary>
		/// The setter casts to WriterCfg, so any other config type leaves config null and Redraw
		/// returns without touching the controls.
		/// </summary>
		public IComponentCfg Config
		{
			set	 
			{
				config = value as WriterCfg;
				Redraw();
			}
			get	{ return config; }
		}
		public WriterCfgCtrl()
		{
			InitializeComponent();
			// Runs after InitializeComponent, so these texts replace the designer's.
			Localize();
		}
		private void WriterCfgCtrl_Load(object sender, EventArgs e)
		{
			// Each list holds the enum names from 0 up to, but not including, Count. VerifyCfg and
			// UpdateCfg expect the combo text to equal one of these exact strings.
			for (YearFolders f = 0; f < YearFolders.Count; ++f)
				yearFoldersComboBox.Items.Add(f.ToString());
			for (MonthFolders f = 0; f < MonthFolders.Count; ++f)
				monthFoldersComboBox.Items.Add(f.ToString());
			for (DayFolders f = 0; f < DayFolders.Count; ++f)
				dayFoldersComboBox.Items.Add(f.ToString());
			for (Culture c = 0; c < Culture.Count; ++c)
				cultureComboBox.Items.Add(c.ToString());
			for (Separator s = 0; s < Separator.Count; ++s)
				separatorComboBox.Items.Add(s.ToString());

			// config is read without a null check, so the Config setter must have run before the
			// control loads.
			header = config.Header;
			commonItems = config.CommonItems;
			testItems = config.SelectedItems;
			footer = config.Footer;

			// Shows the config again now that the combo lists are filled.
			Redraw();
		}
		private void Localize()
		{
			nameLabel.Text = MELSAVIA.Resources.Strings.Name;
			destinationLabel.Text = "Destination";
			destination2Label.Text = "Destination 2";
			yearFoldersLabel.Text = "Year folders";
			monthFoldersLabel.Text = "Month folders";
			dayFoldersLabel.Text = "Day folders";
			fileNameFmtLabel.Text = "File name format";
			cultureLabel.Text = "Culture";
			separatorLabel.Text = "Separator";
			eliminateSpacesCheckBox.Text = "No spaces";
			goodOnlyCheckBox.Text = "Good only";
			headerButton.Text = MELSAVIA.Resources.Strings.Header;
			commonItemsButton.Text = "Common items";
			testItemsButton.Text = "Test items";
			footerButton.Text = MELSAVIA.Resources.Strings.Footer;
			upgradeWizardButton.Text = "Upgrade wizard";
		}

		public void Closing()
		{
		}
		/// <summary>
		/// Copies each config value into its control. Enum values are shown by name so they match
		/// the combo items. Header, footer and item lists have no control here.
		/// </summary>
		private void Redraw()
		{
			if (config == null)
				return;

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
			goodOnlyCheckBox.Checked = config.SaveGoodOnly;
		}
		/// <summary>
		/// Enables the editing controls, which the designer creates disabled. The upgrade wizard
		/// button is already enabled and is not touched.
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
			eliminateSpacesCheckBox.Enabled = true;
			goodOnlyCheckBox.Enabled = true;
			headerButton.Enabled = true;
			commonItemsButton.Enabled = true;
			testItemsButton.Enabled = true;
			footerButton.Enabled = true;
		}
		/// <summary>
		/// Only ever adds ErrorFlag, for each combo whose text is not one of its listed names. Each
		/// failure appends a new line to message rather than replacing it. Example: a year combo
		/// holding "abc" yields ErrorFlag plus the line "Invalid year folders selection".
		/// </summary>
		public CfgUpdateFlags VerifyCfg(ref String message)
		{
			CfgUpdateFlags flags = CfgUpdateFlags.None;

			if (!yearFoldersComboBox.Items.Contains(yearFoldersComboBox.Text))
			{
				flags |= CfgUpdateFlags.ErrorFlag;
				message += Environment.NewLine + "Invalid year folders selection";
			}
			if (!monthFoldersComboBox.Items.Contains(monthFoldersComboBox.Text))
			{
				flags |= CfgUpdateFlags.ErrorFlag;
				message += Environment.NewLine + "Invalid month folders selection";
			}
			if (!dayFoldersComboBox.Items.Contains(dayFoldersComboBox.Text))
			{
				flags |= CfgUpdateFlags.ErrorFlag;
				message += Environment.NewLine + "Invalid day folder selection";
			}
			if (!cultureComboBox.Items.Contains(cultureComboBox.Text))
			{
				flags |= CfgUpdateFlags.ErrorFlag;
				message += Environment.NewLine + "Invalid culture";
			}
			if (!separatorComboBox.Items.Contains(separatorComboBox.Text))
			{
				flags |= CfgUpdateFlags.ErrorFlag;
				message += Environment.NewLine + "Invalid separator";
			}
			return flags;
		}
		/// <summary>
		/// Compares each control with config and writes back the values that differ. A name change
		/// sets NameUpdated and DescriptionUpdated. Every other change sets DescriptionUpdated and
		/// ConfigCommitNeeded.
		/// </summary>
		public CfgUpdateFlags UpdateCfg()
		{
			CfgUpdateFlags flags = CfgUpdateFlags.None;

			if (config == null) { return CfgUpdateFlags.ErrorFlag; }

			if (config.Name != nameTextBox.Text)
			{
				config.Name = nameTextBox.Text;
				flags |= CfgUpdateFlags.NameUpdated | CfgUpdateFlags.DescriptionUpdated;
			}
			if (config.DestinationPath != destinationTextBox.Text)
			{
				config.DestinationPath = destinationTextBox.Text;
				// Example: "D:\data" is stored as "D:\data\". An empty first destination becomes
				// "\", while the second destination stays empty because of its length check.
				if (!config.DestinationPath.EndsWith("\\"))
					config.DestinationPath += "\\";
				flags |= CfgUpdateFlags.DescriptionUpdated | CfgUpdateFlags.ConfigCommitNeeded;
			}

			if (config.DestinationPath2 != destination2TextBox.Text)
			{
				config.DestinationPath2 = destination2TextBox.Text;
				if (config.DestinationPath2.Length > 0 && !config.DestinationPath2.EndsWith("\\"))
					config.DestinationPath2 += "\\";
				flags |= CfgUpdateFlags.DescriptionUpdated | CfgUpdateFlags.ConfigCommitNeeded;
			}

			// Looks for the enum whose name equals the combo text. If that value already matches
			// config, or no name matches, nothing changes, so text that matches no name keeps the
			// old value.
			for (YearFolders f = 0; f < YearFolders.Count; ++f)
			{
				if (f.ToString().Equals(yearFoldersComboBox.Text) && 
					config.YearFolders != f)
				{
					config.YearFolders = f;
					flags |= CfgUpdateFlags.DescriptionUpdated | CfgUpdateFlags.ConfigCommitNeeded;
					break;
				}
			}

			for (MonthFolders f = 0; f < MonthFolders.Count; ++f)
			{
				if (f.ToString().Equals(monthFoldersComboBox.Text) &&
					config.MonthFolders != f)
				{
					config.MonthFolders = f;
					flags |= CfgUpdateFlags.DescriptionUpdated | CfgUpdateFlags.ConfigCommitNeeded;
					break;
				}
			}

			for (DayFolders f = 0; f < DayFolders.Count; ++f)
			{
				if (f.ToString().Equals(dayFoldersComboBox.Text) &&
					config.DayFolders != f)
				{
					config.DayFolders = f;
					flags |= CfgUpdateFlags.DescriptionUpdated | CfgUpdateFlags.ConfigCommitNeeded;
					break;
				}
			}

			if (config.FileNameFormat != fileNameFmtTextBox.Text)
			{
				config.FileNameFormat = fileNameFmtTextBox.Text;
				flags |= CfgUpdateFlags.DescriptionUpdated | CfgUpdateFlags.ConfigCommitNeeded;
			}

			for (Culture c = 0; c < Culture.Count; ++c)
			{
				if (c.ToString().Equals(cultureComboBox.Text) && config.Culture != c)
				{
					config.Culture = c;
					flags |= CfgUpdateFlags.DescriptionUpdated | CfgUpdateFlags.ConfigCommitNeeded;
					break;
				}
			}

			for (Separator s = 0; s < Separator.Count; ++s)
			{
				if (s.ToString().Equals(separatorComboBox.Text) && config.Separator != s)
				{
					config.Separator = s;
					flags |= CfgUpdateFlags.DescriptionUpdated | CfgUpdateFlags.ConfigCommitNeeded;
					break;
				}
			}

			if (config.EliminateSpaces != eliminateSpacesCheckBox.Checked)
			{
				config.EliminateSpaces = eliminateSpacesCheckBox.Checked;
				flags |= CfgUpdateFlags.DescriptionUpdated | CfgUpdateFlags.ConfigCommitNeeded;
			}

			if (config.SaveGoodOnly != goodOnlyCheckBox.Checked)
			{
				config.SaveGoodOnly = goodOnlyCheckBox.Checked;
				flags |= CfgUpdateFlags.DescriptionUpdated | CfgUpdateFlags.ConfigCommitNeeded;
			}

			// Header and footer are strings and compare by value. The item arrays below compare by
			// reference, so they count as changed whenever the field holds a different array
			// object, even if the contents are equal.
			if (config.Header != header)
			{
				config.Header = header;
				flags |= CfgUpdateFlags.DescriptionUpdated | CfgUpdateFlags.ConfigCommitNeeded;
			}

			if (config.CommonItems != commonItems)
			{
				config.CommonItems = commonItems;
				flags |= CfgUpdateFlags.DescriptionUpdated | CfgUpdateFlags.ConfigCommitNeeded;
			}

			if (config.SelectedItems != testItems)
			{
				config.SelectedItems = testItems;
				flags |= CfgUpdateFlags.DescriptionUpdated | CfgUpdateFlags.ConfigCommitNeeded;
			}

			if (config.Footer != footer)
			{
				config.Footer = footer;
				flags |= CfgUpdateFlags.DescriptionUpdated | CfgUpdateFlags.ConfigCommitNeeded;
			}

			// Raised at most once per call, after all fields are written, and only for changes
			// that need a commit. A change to the name alone raises nothing.
			if ((flags & CfgUpdateFlags.ConfigCommitNeeded) != 0)
				Writer.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.CfgChange, config));

			return flags;
		}

		private void destinationButton_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The stored header uses '~' for line breaks. It is expanded for editing and collapsed
		/// again on OK: "A~B" shows as two lines and is saved back as "A~B". Cancel keeps the old
		/// value.
		/// </summary>
		private void headerButton_Click(object sender, EventArgs e)
		{
			HeaderFooterDlg dlg = new HeaderFooterDlg(true,	
					header == null ? String.Empty : header.Replace("~", Environment.NewLine));
			if (dlg.ShowDialog() == DialogResult.OK)
				header = dlg.EditedText.Replace(Environment.NewLine, "~");
		}

		/// <summary>
		/// Needs config for MetersKind. The items are converted from their stored strings to item
		/// specs for the dialog, and back to strings on OK.
		/// </summary>
		private void commonItemsButton_Click(object sender, EventArgs e)
		{
			var dlg = new Results.Forms.ResultsConfigDlg
			{
				MetersKind = config.MetersKind,
				SelectedItems = Results.WMeterRsltItemSpec.FromStrArray(commonItems)
			};
			if (dlg.ShowDialog() == DialogResult.OK)
				commonItems = Results.WMeterRsltItemSpec.ToStrArray(dlg.SelectedItems);
		}

		private void testItemsButton_Click(object sender, EventArgs e)
		{
			// Same as the common items dialog, except that the dialog constructor receives true.
			var dlg = new Results.Forms.ResultsConfigDlg (true)
			{
				MetersKind = config.MetersKind,
				SelectedItems = Results.WMeterRsltItemSpec.FromStrArray(testItems)
			};
			if (dlg.ShowDialog() == DialogResult.OK)
				testItems = Results.WMeterRsltItemSpec.ToStrArray(dlg.SelectedItems);
		}

		private void footerButton_Click(object sender, EventArgs e)
		{
			HeaderFooterDlg dlg = new HeaderFooterDlg(false, 
					footer == null ? String.Empty :	footer.Replace("~", Environment.NewLine));
			if (dlg.ShowDialog() == DialogResult.OK)
				footer = dlg.EditedText.Replace(Environment.NewLine, "~");
		}

		/// <summary>
		/// On Yes, replaces the common items with a fixed preset and then opens the common items
		/// and test items dialogs in turn. Nothing reaches config until UpdateCfg runs.
		/// </summary>
		private void upgradeWizardButton_Click(object sender, EventArgs e)
		{
			string message = "This wizzard will overwrite curent settings." + 
				Environment.NewLine + "Do you want to continue?";

			if (MessageBox.Show(message, "Confirmation",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				commonItems = new string[] {
					"3~Batch number:~~None~~~0~",
					"72~Date and time:~~None~{0:yyyy.MM.dd  HH:mm}~~0~",
					"2~Procedure:~~None~~~0~",
					"66~User:~~None~~~0~",
					"26~Ambient temperature:~~C~{0} °C~F1~0~",
					"27~Ambient pressure:~~mbar~{0} mbar~F0~0~",
					"28~Ambient humidity:~~Pct~{0} %~F0~0~" };
				commonItemsButton_Click(this, null);
				testItemsButton_Click(this, null);
			}
		}

		public static event EventHandler<CmdResponseArgs> CmdResponseHandler;
		/// <summary>
		/// The event is static, so it is shared by every instance. Handler exceptions are logged
		/// and not passed on to the caller.
		/// </summary>
		public static void OnCmdResponse(object sender, CmdResponseArgs args)
		{
			if (CmdResponseHandler == null) return;

			try { CmdResponseHandler(sender, args); }
			catch (Exception e) { log.Error("CmdResponseHandler(...) failed", e); }
		}
		public void StartResponseHandler()
		{
		}
		public void StopResponseHandler()
		{
		}
	}
}
