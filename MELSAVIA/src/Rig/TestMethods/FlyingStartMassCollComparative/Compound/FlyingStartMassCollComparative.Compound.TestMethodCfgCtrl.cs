/*
 * Edits the name of a compound-meter method config. The shown values are refreshed when the config
 * is set and again on load, and UpdateCfg writes the edited name back.
 */
using System;
using System.Windows.Forms;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.FlyingStartMassCollComparative.Compound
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
				// A config of any other type becomes null, so Redraw then leaves the controls as
				// they are.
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
			// Reports a name change even when the text was not edited.
			var retVal = CfgUpdateFlags.NameChanged;
			if (config == null)
				return CfgUpdateFlags.ConfigInvalid;
			config.Name = nameTextBox.Text;
			return retVal;
		}
	}
}
