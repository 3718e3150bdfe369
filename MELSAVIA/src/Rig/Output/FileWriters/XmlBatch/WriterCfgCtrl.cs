/*
 * Edits the settings of an XML batch file writer in a WinForms user control. Setting Config caches
 * the header text and the common, meter and test item arrays, then Redraw copies the configuration
 * into the controls. The Load handler fills the combo boxes with enum names, reloads the cache and
 * redraws, so Config is expected to be set before the control loads. The header and item dialogs
 * change only the cached fields; UpdateCfg writes cached values and control contents back to the
 * configuration, returns change flags and notifies Writer.OnCfgChange when a configuration change
 * was found.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;
using log4net;
using Common;
using MELSAVIA.Resources;
using MELSAVIA.Rig.Generic;
using Config.Entities;

namespace MELSAVIA.Rig.Output.FileWriters.XmlBatch
{
	public partial class WriterCfgCtrl : UserControl, IComponentCfgCtrl
	{
		/// <summary>
		/// Static, so a single subscriber list is shared by every instance; it is raised through
		/// OnCmdResponse.
		/// </summary>
		public static event EventHandler<CmdResponseArgs> CmdResponseHandler = null;
		public bool Compound = false;

		#region Private Fields

		private static readonly ILog log =
			LogManager.GetLogger(typeof(WriterCfgCtrl));
		private WriterCfg config;
		/// <summary>
		/// Kept in stored form, with "~" where the header has line breaks; see headerButton_Click.
		/// </summary>
		private string header;
		/// <summary>
		/// Item lists in the string form produced by WMeterRsltItemSpec.ToStrArray; the dialogs
		/// replace them and only UpdateCfg copies them into config.
		/// </summary>
		private string[] commonItems;
		private string[] meterItems;
		private string[] testItems;

		#endregion Private Fields

		#region Public Properties

		/// <summary>
		/// Always false for this control.
		/// </summary>
		public bool ShowMore { get { return false; } }

		public IComponentCfg Config
		{
			set
			{
				// The "as" cast turns a value of any other type into null; the cached fields then
				// keep their earlier values and Redraw returns without changing the controls.
				config = value as WriterCfg;
				if(config != null)
				{
					header = config.Header;
					commonItems = config.CommonItems;
					meterItems = config.MeterItems;
					testItems = config.TestItems;
				}
				Redraw();
			}
			get { return config; }
		}

		#endregion Public Properties

		#region Constructors

		public WriterCfgCtrl()
		{
			InitializeComponent();
			Localize();
		}

		#endregion Constructors

		#region Event Handlers
		#region WriterCfgCtrl

		private void WriterCfgCtrl_Load(object sender, EventArgs e)
		{
			// Each loop steps the enum from its first to its last named member by increment, so it
			// lists every value only if the values are contiguous; the item strings are the enum
			// names that VerifyCfg and UpdateCfg compare against.
			for(YearFolders f = YearFolders.None; f <= YearFolders.FourDigit; ++f)
				yearFoldersComboBox.Items.Add(f.ToString());
			for(MonthFolders f = MonthFolders.None; f <= MonthFolders.Name; ++f)
				monthFoldersComboBox.Items.Add(f.ToString());
			for(DayFolders f = DayFolders.None; f <= DayFolders.TwoDigit; ++f)
				dayFoldersComboBox.Items.Add(f.ToString());
			for(Culture f = Culture.system; f <= Culture.SK; ++f)
				cultureComboBox.Items.Add(f.ToString());
			// Reloaded here and redrawn because the combo boxes had no items when the Config
			// setter last ran.
			header = config.Header;
			commonItems = config.CommonItems;
			meterItems = config.MeterItems;
			testItems = config.TestItems;
			Redraw();
		}

		#endregion WriterCfgCtrl

		#endregion Event Handlers

		#region Public Methods

		/// <summary>
		/// Only the name label and the header button take text from the Strings resources; the
		/// other captions are fixed English.
		/// </summary>
		private void Localize()
		{
			nameLabel.Text = Strings.Name;
			destinationLabel.Text = "Destination";
			destination2Label.Text = "Destination 2";
			yearFoldersLabel.Text = "Year folders";
			monthFoldersLabel.Text = "Month folders";
			dayFoldersLabel.Text = "Day folders";
			fileNameFmtLabel.Text = "File name format";
			cultureLabel.Text = "Culture";
			headerButton.Text = Strings.Header;

			rootTagLabel.Text = "Root tag";
			commonItemsButton.Text = "Common items";
			meterTagLabel.Text = "Meter tag";
			meterItemsButton.Text = "Meter items";
			testTagLabel.Text = "Test tag";
			testItemsButton.Text = "Test items";
		}

		public void Closing() {}

		/// <summary>
		/// Shows the current configuration in the controls
		/// </summary>
		private void Redraw()
		{
			if(config == null)
				return;
			// Combo box Text is set to the enum name, which matches an item once the Load handler
			// has filled the lists.
			classNameLabel.Text = config.Factory.ClassName;
			nameTextBox.Text = config.Name;
			destinationTextBox.Text = config.DestinationPath;
			destination2TextBox.Text = config.DestinationPath2;
			yearFoldersComboBox.Text = config.YearFolders.ToString();
			monthFoldersComboBox.Text = config.MonthFolders.ToString();
			dayFoldersComboBox.Text = config.DayFolders.ToString();
			fileNameFmtTextBox.Text = config.FileNameFormat;
			cultureComboBox.Text = config.Culture.ToString();
			rootTagTextBox.Text = config.RootTag;
			meterTagTextBox.Text = config.MeterTag;
			testTagTextBox.Text = config.TestTag;
		}

		#endregion Public Methods

		#region Public Methods
		#region IComponentCfgCtrl

		/// <summary>
		/// Allows editing of all settings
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
			headerButton.Enabled = true;
			rootTagTextBox.Enabled = true;
			commonItemsButton.Enabled = true;
			meterTagTextBox.Enabled = true;
			meterItemsButton.Enabled = true;
			testTagTextBox.Enabled = true;
			testItemsButton.Enabled = true;
		}

		/// <summary>
		/// Does not change config; each failed check ORs InvldCfg into the result and appends its
		/// own line to message. For example, empty root and meter tags append two lines and return
		/// InvldCfg; if every check passes, message is untouched and 0 is returned.
		/// </summary>
		public CfgUpdateFlags VerifyCfg(ref string message)
		{
			CfgUpdateFlags result = 0;
			// Contains compares the text with the item strings, so typed text that is not exactly
			// an enum name fails.
			if(!yearFoldersComboBox.Items.Contains(yearFoldersComboBox.Text))
			{
				result |= CfgUpdateFlags.InvldCfg;
				message += Environment.NewLine +
					"Invalid year folders selection";
			}
			if(!monthFoldersComboBox.Items.Contains(monthFoldersComboBox.Text))
			{
				result |= CfgUpdateFlags.InvldCfg;
				message += Environment.NewLine +
					"Invalid month folders selection";
			}
			if(!dayFoldersComboBox.Items.Contains(dayFoldersComboBox.Text))
			{
				result |= CfgUpdateFlags.InvldCfg;
				message += Environment.NewLine +
					"Invalid day folder selection";
			}
			if(!cultureComboBox.Items.Contains(cultureComboBox.Text))
			{
				result |= CfgUpdateFlags.InvldCfg;
				message += Environment.NewLine +
					"Invalid culture";
			}
			if(string.IsNullOrEmpty(rootTagTextBox.Text))
			{
				result |= CfgUpdateFlags.InvldCfg;
				message += Environment.NewLine +
					"Root tag field is empty";
			}
			if(string.IsNullOrEmpty(meterTagTextBox.Text))
			{
				result |= CfgUpdateFlags.InvldCfg;
				message += Environment.NewLine +
					"Meter tag field is empty";
			}
			if(string.IsNullOrEmpty(testTagTextBox.Text))
			{
				result |= CfgUpdateFlags.InvldCfg;
				message += Environment.NewLine +
					"Test tag field is empty";
			}
			return result;
		}

		public CfgUpdateFlags UpdateCfg()
		{
			CfgUpdateFlags result = 0;
			// Nothing can be written back, so this flag is returned alone.
			if(config == null)
				return CfgUpdateFlags.CfgNotSet;
			// A name change sets HeaderChange and NameChange but not ConfigChange, so a rename
			// alone does not raise the change notification at the end.
			if(config.Name != nameTextBox.Text)
			{
				config.Name = nameTextBox.Text;
				result |= CfgUpdateFlags.HeaderChange |
					CfgUpdateFlags.NameChange;
			}
			// The path is stored with a trailing backslash, e.g. "D:\out" becomes "D:\out\",
			// and the text box is compared in that form.
			string path = destinationTextBox.Text;
			if(!path.EndsWith(@"\"))
				path += @"\";
			if(config.DestinationPath != path)
			{
				config.DestinationPath = path;
				result |= CfgUpdateFlags.ConfigChange |
					CfgUpdateFlags.AccumClear;
			}
			// An empty second path stays empty rather than becoming a lone backslash, so an unused
			// second destination compares equal to an empty stored value.
			string path2 = destination2TextBox.Text;
			if(path2.Length > 0 && !path2.EndsWith(@"\"))
				path2 += @"\";
			if(config.DestinationPath2 != path2)
			{
				config.DestinationPath2 = path2;
				result |= CfgUpdateFlags.ConfigChange |
					CfgUpdateFlags.AccumClear;
			}
			// Finds the enum member whose name equals the box text and assigns it only if it
			// differs; text matching no member leaves the setting unchanged, and break stops the
			// search after a match.
			for(YearFolders f = YearFolders.None; f <= YearFolders.FourDigit; ++f)
				if(f.ToString().Equals(yearFoldersComboBox.Text) &&
					config.YearFolders != f)
				{
					config.YearFolders = f;
					result |= CfgUpdateFlags.ConfigChange |
						CfgUpdateFlags.AccumClear;
					break;
				}
			for(MonthFolders f = MonthFolders.None; f <= MonthFolders.Name; ++f)
				if(f.ToString().Equals(monthFoldersComboBox.Text) &&
					config.MonthFolders != f)
				{
					config.MonthFolders = f;
					result |= CfgUpdateFlags.ConfigChange |
						CfgUpdateFlags.AccumClear;
					break;
				}
			for(DayFolders f = DayFolders.None; f <= DayFolders.TwoDigit; ++f)
				if(f.ToString().Equals(dayFoldersComboBox.Text) &&
					config.DayFolders != f)
				{
					config.DayFolders = f;
					result |= CfgUpdateFlags.ConfigChange |
						CfgUpdateFlags.AccumClear;
					break;
				}
			if(config.FileNameFormat != fileNameFmtTextBox.Text)
			{
				config.FileNameFormat = fileNameFmtTextBox.Text;
				result |= CfgUpdateFlags.ConfigChange |
					CfgUpdateFlags.AccumClear;
			}
			for(Culture f = Culture.system; f <= Culture.SK; ++f)
				if(f.ToString().Equals(cultureComboBox.Text) &&
					config.Culture != f)
				{
					config.Culture = f;
					result |= CfgUpdateFlags.ConfigChange |
						CfgUpdateFlags.AccumClear;
					break;
				}
			// Compares the cached "~"-encoded text, so only an accepted header dialog can make
			// this differ.
			if(config.Header != header)
			{
				config.Header = header;
				result |= CfgUpdateFlags.ConfigChange |
					CfgUpdateFlags.AccumClear;
			}
			if(config.RootTag != rootTagTextBox.Text)
			{
				config.RootTag = rootTagTextBox.Text;
				result |= CfgUpdateFlags.ConfigChange |
					CfgUpdateFlags.AccumClear;
			}
			// The != operator on string[] compares references, so any different array instance
			// counts as a change, even one with identical contents.
			if(config.CommonItems != commonItems)
			{
				config.CommonItems = commonItems;
				result |= CfgUpdateFlags.ConfigChange |
					CfgUpdateFlags.AccumClear;
			}
			if(config.MeterTag != meterTagTextBox.Text)
			{
				config.MeterTag = meterTagTextBox.Text;
				result |= CfgUpdateFlags.ConfigChange |
					CfgUpdateFlags.AccumClear;
			}
			if(config.MeterItems != meterItems)
			{
				config.MeterItems = meterItems;
				result |= CfgUpdateFlags.ConfigChange |
					CfgUpdateFlags.AccumClear;
			}
			if(config.TestTag != testTagTextBox.Text)
			{
				config.TestTag = testTagTextBox.Text;
				result |= CfgUpdateFlags.ConfigChange |
					CfgUpdateFlags.AccumClear;
			}
			if(config.TestItems != testItems)
			{
				config.TestItems = testItems;
				result |= CfgUpdateFlags.ConfigChange |
					CfgUpdateFlags.AccumClear;
			}
			// Fires only when some setting other than the name changed; the flags are returned
			// either way.
			if((result & CfgUpdateFlags.ConfigChange) != 0)
				Writer.OnCfgChange(this, new CfgChangeArgs(
					CfgChangeCmd.CfgChange, config));
			return result;
		}

		#endregion IComponentCfgCtrl
		#endregion Public Methods

		#region Event Handlers
		#region Panel1 Controls

		private void destinationButton_Click(object sender, EventArgs e) { }

		#endregion Panel1 Controls

		#region Panel2 Controls

		private void headerButton_Click(object sender, EventArgs e)
		{
			// The stored header uses "~" for line breaks; the dialog gets real line breaks, e.g.
			// "A~B" shows as two lines, and the edited text is turned back into "~" form on OK.
			HeaderFooterDlg dlg = new HeaderFooterDlg(true,
				string.IsNullOrEmpty(header) ? string.Empty :
				header.Replace("~", Environment.NewLine));
			if(dlg.ShowDialog() == DialogResult.OK)
				header = dlg.EditedText.Replace(Environment.NewLine, "~");
		}

		private void commonItemsButton_Click(object sender, EventArgs e)
		{
			// The dialog starts from the current cached items; on cancel commonItems stays as it
			// was.
			Results.Forms.ResultsConfigDlg dlg =
				new Results.Forms.ResultsConfigDlg() {
					MetersKind = config.MetersKind,
					SelectedItems = Results.WMeterRsltItemSpec
						.FromStrArray(commonItems)};
			if(dlg.ShowDialog() == DialogResult.OK)
				commonItems = Results.WMeterRsltItemSpec
					.ToStrArray(dlg.SelectedItems);
		}

		private void meterItemsButton_Click(object sender, EventArgs e)
		{
			Results.Forms.ResultsConfigDlg dlg =
				new Results.Forms.ResultsConfigDlg() {
					MetersKind = config.MetersKind,
					SelectedItems = Results.WMeterRsltItemSpec
						.FromStrArray(meterItems)};
			if(dlg.ShowDialog() == DialogResult.OK)
				meterItems = Results.WMeterRsltItemSpec
					.ToStrArray(dlg.SelectedItems);
		}

		private void testItemsButton_Click(object sender, EventArgs e)
		{
			// Unlike the common and meter item dialogs, this one is built with the constructor
			// argument true.
			Results.Forms.ResultsConfigDlg dlg =
				new Results.Forms.ResultsConfigDlg(true) {
					MetersKind = config.MetersKind,
					SelectedItems = Results.WMeterRsltItemSpec
						.FromStrArray(testItems)};
			if(dlg.ShowDialog() == DialogResult.OK)
				testItems = Results.WMeterRsltItemSpec
					.ToStrArray(dlg.SelectedItems);
		}

		#endregion Panel2 Controls
		#endregion Event Handlers

		#region Public Methods
		#region CmdResponseHandler

		/// <summary>
		/// Does nothing without subscribers; an exception from a subscriber is logged and
		/// swallowed, so it never reaches the caller.
		/// </summary>
		public static void OnCmdResponse(object sender, CmdResponseArgs args)
		{
			if(CmdResponseHandler == null)
				return;
			try { CmdResponseHandler(sender, args); }
			catch(Exception e)
			{ log.Error("CmdResponseHandler(...) failed", e); }
		}

		public void StartResponseHandler() {}

		public void StopResponseHandler() {}
		#endregion CmdResponseHandler
		#endregion Public Methods
	}
}
