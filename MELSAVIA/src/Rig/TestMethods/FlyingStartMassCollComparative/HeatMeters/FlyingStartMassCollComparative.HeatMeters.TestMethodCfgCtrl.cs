/*
 * Edits the HeatMeters config in the UI. Setting Config, or loading the control, copies the
 * factory's class name and the config name into the form. Unlock makes the name box editable, and
 * UpdateCfg writes its text back as the config name.
 */
using System;
using System.Windows.Forms;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.FlyingStartMassCollComparative.HeatMeters
{
	public partial class TestMethodCfgCtrl : UserControl, IComponentCfgCtrl
	{
		private TestMethodCfg config;

		public bool ShowMore => false;

		public IComponentCfg Config
		{
			get => config;
			set
			{
				// Any other config type becomes null. Redraw then returns at once and leaves the
				// form as it was.
				config = value as TestMethodCfg;
				Redraw();
			}
		}

		public TestMethodCfgCtrl()
		{
			InitializeComponent();
		}

		void EntryFormCfgCtrl_Load(object sender, EventArgs e)
		{
			Redraw();
		}

		public void Closing() { }

		void Redraw()
		{
			if (config == null)
				return;
			classNameLabel.Text = config.Factory.ClassName;
			nameTextBox.Text = config.Name;
		}

		public void Unlock()
		{
			nameTextBox.Enabled = true;
		}

		public CfgUpdateFlags VerifyCfg(ref string message)
		{
			return CfgUpdateFlags.NoChange;
		}

		public CfgUpdateFlags UpdateCfg()
		{
			// Reports NameChanged whenever a config is present, even if the text did not change.
			var retVal = CfgUpdateFlags.NameChanged;
			if (config == null)
				return CfgUpdateFlags.ConfigInvalid;
			config.Name = nameTextBox.Text;
			return retVal;
		}
	}
}
