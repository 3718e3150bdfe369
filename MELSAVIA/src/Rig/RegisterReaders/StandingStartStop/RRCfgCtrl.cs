/*
 * WinForms control that edits the name and parent of an RRCfg. When it loads inside a
 * ComponentParametersDlg, it fills the parent list with the names of components built by the
 * ControlBoard.Uni factory. Both fields stay disabled until Unlock. VerifyCfg checks that the
 * chosen parent is one of the listed names, and UpdateCfg writes the name and parent back, with
 * "---" standing for an empty parent.
 */
using System;
using System.Windows.Forms;
using Common;
using MELSAVIA.Rig.Generic;
using MELSAVIA.UI.Bench.Components;


namespace MELSAVIA.Rig.RegisterReaders.StandingStartStop {
	public partial class RRCfgCtrl : UserControl, IComponentCfgCtrl {
		private ComponentParametersDlg parent;


		public bool ShowMore {
			get { return false; }
		}

		private RRCfg config;
		public IComponentCfg Config {
			get {
				return config;
			}
			set {
				// A config of any other type becomes null, and Redraw then leaves the fields
				// unchanged.
				config = value as RRCfg;
				Redraw();
			}
		}


		public RRCfgCtrl() {
			InitializeComponent();
		}


		/// <summary>
		/// Outside a ComponentParametersDlg this returns without filling the list or redrawing.
		/// </summary>
		private void RegisterReaderCfgCtrl_Load(object sender, EventArgs e) {
			parent = ParentForm as ComponentParametersDlg;
			if (parent == null)
				return;

			if (parent.CmpntEntities != null) {
				foreach (var cmpntE in parent.CmpntEntities) {
					if (MelsaviaComponents.CmpntFactoryFromClassName(cmpntE.ClassName) is ControlBoard.Uni.Factory)
						parentNameComboBox.Items.Add(cmpntE.Name);
				}
			}


			Redraw();
		}
		public void Closing() {
		}


		private void Redraw() {
			if (config == null)
				return;

			componentNameLabel.Text = config.Factory.ClassName;
			nameTextBox.Text = config.Name;
			parentNameComboBox.Text = string.IsNullOrEmpty(config.ParentName) ? "---" : config.ParentName;
		}

		public void Unlock() {
			nameTextBox.Enabled = true;
			parentNameComboBox.Enabled = true;
		}

		/// <summary>
		/// The "---" placeholder is never added to the list, so it passes only if a listed
		/// component has that name.
		/// </summary>
		public CfgUpdateFlags VerifyCfg(ref string message) {
			CfgUpdateFlags r = 0;

			if (!parentNameComboBox.Items.Contains(parentNameComboBox.Text)) {
				r |= CfgUpdateFlags.TryAgainPossible;
				message += Environment.NewLine + "Invalid 'Parent Name'";
			}

			return r;
		}
		/// <summary>
		/// Does not call VerifyCfg itself. It returns TryAgainPossible only when there is no
		/// config.
		/// </summary>
		public CfgUpdateFlags UpdateCfg() {
			CfgUpdateFlags r = CfgUpdateFlags.SaveCfg;

			if (config == null)
				return CfgUpdateFlags.TryAgainPossible;

			config.Name = nameTextBox.Text;
			config.ParentName = parentNameComboBox.Text.Equals("---") ? string.Empty : parentNameComboBox.Text;
			return r;
		}
	}
}
