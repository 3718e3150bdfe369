/*
 * Editor for the FTP adapter config, showing the component's name and FTP directory. Setting
 * Config fills the fields. Every input starts disabled and is enabled only by Unlock. VerifyCfg
 * rejects a directory that does not exist on this machine. UpdateCfg then writes the name, path
 * and a description derived from the path back to the config.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Network.AdapterFTP
{
	public partial class NetadapterCfgCtrl : UserControl, IComponentCfgCtrl
	{
		private NetFtpadapterCfg config;
		public bool ShowMore { get => false; }
		public IComponentCfg Config
		{
			get
			{
				return config;
			}

			set
			{
				config = value as NetFtpadapterCfg;
				Redraw();       /* set the control according the new config */
			}
		}

		public NetadapterCfgCtrl()
		{
			InitializeComponent();
			// Beyond the designer, which disables only the name box, this also locks the directory
			// box and both buttons until Unlock.
			nameTextBox.Enabled = false;
			textBoxFtpDir.Enabled = false;
			btnDirSelect.Enabled = false;
			setDefaultButton.Enabled = false;
		}

		private void NetadapterCfgCtrl_Load(object sender, EventArgs e)
		{
			if (ParentForm == null) return;

			/* set the control according the new config */
			if (config == null) return;
			Localize();
			Redraw();
		}

		private void Redraw()
		{
			classNameLabel.Text = config.Factory.ClassName;
			nameTextBox.Text = config.Name;
			textBoxFtpDir.Text = config.Path;
		}
		private void Localize()
		{
		}
		
		public void Closing()
		{
		}

		public void Unlock()
		{
			nameTextBox.Enabled = true;
			textBoxFtpDir.Enabled = true;
			btnDirSelect.Enabled = true;
			setDefaultButton.Enabled = true;
		}

		public CfgUpdateFlags VerifyCfg(ref string message)
		{
			CfgUpdateFlags retFlags = CfgUpdateFlags.None;

			// Directory.Exists is false for empty text and for paths that cannot be reached, so
			// both make the config Invalid.
			if (!Directory.Exists(textBoxFtpDir.Text))
			{
				retFlags = CfgUpdateFlags.Invalid;
				message += System.Environment.NewLine + "Invalid 'Dir path'";
			}

			return retFlags;
		}

		public CfgUpdateFlags UpdateCfg()
		{
			CfgUpdateFlags retFlags = CfgUpdateFlags.ConfigChanged;

			if (config == null) return CfgUpdateFlags.Invalid;      /* this should never happen */

			config.Name = nameTextBox.Text;
			string desc = textBoxFtpDir.Text;
			int index = desc.IndexOf(" - ");
			// Takes the text after the first " - " in the path. A path such as C:\MELSAVIA\camera
			// has none, so Description becomes "".
			config.Description = (index < 0) ? "" : desc.Substring(index + 3);
			config.Path = textBoxFtpDir.Text;
			return retFlags;  /* OK. no matter if the values are changed or not */
		}

		private void btnDirSelect_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog folderDialog = new FolderBrowserDialog();
			folderDialog.SelectedPath = textBoxFtpDir.Text;
			// If the dialog is cancelled or returns a blank path, the current text is kept.
			if (folderDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrWhiteSpace(folderDialog.SelectedPath))
			{
				textBoxFtpDir.Text = folderDialog.SelectedPath;
			}
		}

		private void setDefaultButton_Click(object sender, EventArgs e)
		{
			// Only the text box changes here. The config gets the path when UpdateCfg runs.
			textBoxFtpDir.Text = "C:\\MELSAVIA\\camera";
		}
	}
}
