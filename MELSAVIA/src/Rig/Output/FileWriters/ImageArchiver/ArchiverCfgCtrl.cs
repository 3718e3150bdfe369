/*
 * Edits an ArchiverCfg through WinForms controls that start disabled until Unlock enables them.
 * Assigning Config keeps the value only if it is an ArchiverCfg and copies its settings into the
 * controls through Redraw. The Load handler fills the three folder combo boxes with enum names and
 * then redraws. VerifyCfg checks those combo texts against the listed names. UpdateCfg writes each
 * differing control value back into config, collects CfgUpdateFlags, and raises
 * Archiver.OnCfgChange when any setting other than the name changed.
 */
using System;
using System.Windows.Forms;

using MELSAVIA.Rig.Generic;
using Common;

namespace MELSAVIA.Rig.Output.FileWriters.ImageArchiver
{
	public partial class ArchiverCfgCtrl : UserControl, IComponentCfgCtrl
	{
		#region Fields / External Perspective
        
		public Boolean	Compound;
		
		#endregion Fields
		#region Fields / Internal Perspective

		/// <summary>
		/// The configuration being edited. It is null until Config is set to an ArchiverCfg, and
		/// Redraw and UpdateCfg test for that before touching it.
		/// </summary>
		private ArchiverCfg	config;

		#endregion Fields

        #region Properties

        public Boolean ShowMore { get { return false; } }

        public IComponentCfg Config
        {
            get { return config; }
            set
            {
                // A value of another type becomes null here, so Redraw returns without changing
                // the controls and UpdateCfg reports CfgCrash.
                config = value as ArchiverCfg;
                Redraw();
            }
        }

        #endregion
        #region Construction

        public ArchiverCfgCtrl()
		{
			InitializeComponent();
		}
        
        #endregion Construction
		#region Methods / Controls

		/// <summary>
		/// Each loop steps the enum by one from None up to its last listed member, so the items
		/// match the enum names only while those values are contiguous. Redraw runs again once the
		/// lists are filled.
		/// </summary>
		private void ArchiverCfgCtrl_Load(object sender, EventArgs e)
		{
			// Populate ComboBoxes
			for (YearFolders yearFolders = YearFolders.None; yearFolders<=YearFolders.FourDigit; yearFolders++)
			{
				yearFoldersComboBox.Items.Add(yearFolders.ToString());
			}
			for (MonthFolders monthFolders = MonthFolders.None; monthFolders<=MonthFolders.Name; monthFolders++)
			{
				monthFoldersComboBox.Items.Add(monthFolders.ToString());
			}
			for (DayFolders dayFolders = DayFolders.None; dayFolders<=DayFolders.TwoDigit; dayFolders++)
			{
				dayFoldersComboBox.Items.Add(dayFolders.ToString());
			}
    		Redraw();
		}

		#endregion Methods / Controls
		#region Methods / External Perspective

		public void Closing()
		{ }

		private void Redraw()
		{
			if (config == null) return;

			classNameLabel.Text = config.Factory.ClassName;

			nameTextBox.Text = config.Name;
			destinationTextBox.Text = config.DestinationPath;
            destination2TextBox.Text = config.DestinationPath2;
			
			// Combo texts hold enum names, the same strings Load adds as items, and VerifyCfg and
			// UpdateCfg compare against these.
			yearFoldersComboBox.Text = config.YearFolders.ToString();
			monthFoldersComboBox.Text = config.MonthFolders.ToString();
			dayFoldersComboBox.Text = config.DayFolders.ToString();
			archiveFmtTextBox.Text = config.ArchiveFormat;

			goodOnlyCheckBox.Checked = config.SaveGoodOnly;
		}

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
			archiveFmtTextBox.Enabled = true;
			goodOnlyCheckBox.Enabled = true;
		}

		/// <summary>
		/// Validates only the three folder selections. Each text not among its combo items adds
		/// CfgInvalid and appends a newline-prefixed line to message, so a result of 0 means all
		/// three are valid.
		/// </summary>
		public CfgUpdateFlags VerifyCfg(ref String message)
		{
            CfgUpdateFlags updateFlags = 0;

			if (!yearFoldersComboBox.Items.Contains(yearFoldersComboBox.Text)) 
			{
				updateFlags |= CfgUpdateFlags.CfgInvalid;
				message += Environment.NewLine + "Invalid year folders selection";
			}
			if (!monthFoldersComboBox.Items.Contains(monthFoldersComboBox.Text)) 
			{
				updateFlags |= CfgUpdateFlags.CfgInvalid;
				message += Environment.NewLine + "Invalid month folders selection";
			}
			if (!dayFoldersComboBox.Items.Contains(dayFoldersComboBox.Text)) 
			{
				updateFlags |= CfgUpdateFlags.CfgInvalid;
				message += Environment.NewLine + "Invalid day folder selection";
			}

			return updateFlags;
		}

		public CfgUpdateFlags UpdateCfg()
		{
			// Update configuration and report changes which has occurred.
			// The parameters changed can be combined in one or more CfgUpdateFlags.
            CfgUpdateFlags updateFlags = 0;

			if (config == null) return CfgUpdateFlags.CfgCrash;

			if (config.Name != nameTextBox.Text)
			{
				config.Name = nameTextBox.Text;
				// A rename alone sets NameChange and InfoUpdate but not CfgChange, so it does not
				// raise OnCfgChange below.
				updateFlags |= CfgUpdateFlags.NameChange | CfgUpdateFlags.InfoUpdate;
			}
			if (config.DestinationPath != destinationTextBox.Text)
			{
				config.DestinationPath = destinationTextBox.Text;
				// Adds a trailing backslash, so D:\Images is stored as D:\Images\ and an empty
				// entry becomes a lone backslash.
				if (!config.DestinationPath.EndsWith(@"\")) config.DestinationPath += @"\";
				updateFlags |= CfgUpdateFlags.CfgChange | CfgUpdateFlags.ReInit;
			}
			if (config.DestinationPath2 != destination2TextBox.Text)
			{
				config.DestinationPath2 = destination2TextBox.Text;
                // Unlike the first path, an empty second path stays empty and gets no backslash.
                if (config.DestinationPath2.Length > 0 && !config.DestinationPath2.EndsWith(@"\")) config.DestinationPath2 += @"\";
				updateFlags |= CfgUpdateFlags.CfgChange | CfgUpdateFlags.ReInit;
			}
			// Assigns only when a member's name equals the combo text and differs from the current
			// value. Text that matches no name leaves the setting and the flags unchanged, which
			// VerifyCfg is there to catch.
			for (YearFolders yearFolders = YearFolders.None; yearFolders<=YearFolders.FourDigit; yearFolders++)
			{
				if (yearFolders.ToString().Equals(yearFoldersComboBox.Text) && 
					config.YearFolders != yearFolders)
				{
					config.YearFolders = yearFolders;
					updateFlags |= CfgUpdateFlags.CfgChange | CfgUpdateFlags.ReInit;
					break;
				}
			}
			for (MonthFolders monthFolders = MonthFolders.None; monthFolders<=MonthFolders.Name; monthFolders++)
			{
				if (monthFolders.ToString().Equals(monthFoldersComboBox.Text) &&
					config.MonthFolders != monthFolders) 
				{
					config.MonthFolders = monthFolders;
					updateFlags |= CfgUpdateFlags.CfgChange | CfgUpdateFlags.ReInit;
					break;
				}
			}
			for (DayFolders dayFolders = DayFolders.None; dayFolders<=DayFolders.TwoDigit; dayFolders++)
			{
				if (dayFolders.ToString().Equals(dayFoldersComboBox.Text) &&
					config.DayFolders != dayFolders) 
				{
					config.DayFolders = dayFolders;
					updateFlags |= CfgUpdateFlags.CfgChange | CfgUpdateFlags.ReInit;
					break;
				}
			}
			if (config.ArchiveFormat != archiveFmtTextBox.Text)
			{
				config.ArchiveFormat = archiveFmtTextBox.Text;
				updateFlags |= CfgUpdateFlags.CfgChange | CfgUpdateFlags.ReInit;
			}
			if (config.SaveGoodOnly != goodOnlyCheckBox.Checked)
			{
				config.SaveGoodOnly = goodOnlyCheckBox.Checked;
				updateFlags |= CfgUpdateFlags.CfgChange | CfgUpdateFlags.ReInit;
			}

			// Every field above except the name sets CfgChange, so any such edit notifies Archiver
			// with the updated config.
			if ((updateFlags & CfgUpdateFlags.CfgChange) > 0) Archiver.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.CfgChange, config));

			return updateFlags;
		}

		#endregion Methods / External Perspective
		#region Methods / Internal Perspective

		private void destinationButton_Click(object sender, EventArgs e)
		{
		}

		#endregion Methods / Internal Perspective
    }
}
