/*
 * Edits a FromHistoryCfg in a settings panel. Setting Config fills every control from the config,
 * and Unlock makes the controls editable. UpdateCfg writes the edited values back into the same
 * config object and returns flags telling the caller whether to reload or save. When any value
 * other than the name changes, UpdateCfg raises Component.OnCfgChange so that running components
 * copy the new settings. The controls start disabled, so nothing can be edited until Unlock is
 * called.
 */
using log4net;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Common;
using Config;
using Config.Entities;



using MELSAVIA.Rig.Configs;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.Q2CorrectionFromHistory
{
	public partial class FromHistoryCfgCtrl : ConfigCtrlUtils, IComponentCfgCtrl
	{
		static readonly ILog log = LogManager.GetLogger(typeof(FromHistoryCfgCtrl));
		FromHistoryCfg config;
		public bool ShowMore { get { return false; } }

		public IComponentCfg Config
		{
			set
			{
				// A config of another type becomes null, and Redraw then leaves the controls as
				// they are.
				config = value as FromHistoryCfg;
				Redraw();
			}

			get { return config; }
		}

		public FromHistoryCfgCtrl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Redraws on load as well, so the controls show the config even if it was assigned before
		/// the panel was loaded.
		/// </summary>
		private void GrabImageCfgCtrl_Load(object sender, EventArgs e)
		{
			Redraw();
		}

		public void Closing() { }

		private void Redraw()
		{
			if (config == null) return;
			classNameLabel.Text = config.Factory.ClassName;
			nameTextBox.Text = config.Name;
			useWebServiceCheckBox.Checked = config.UseWebService;
			baseUrlTextBox.Text = config.BaseUrl;
			relativeUrlTextBox.Text = config.RelativeUrl;
			loginUserTextBox.Text = config.LoginUser;
			loginPasswordTextBox.Text = config.LoginPassword;
			useLocalDBCheckBox.Checked = config.UseLocalDB;
			procedureNameTextBox.Text = config.ProcedureName;
			procedureNameAlt1TextBox.Text = config.ProcedureNameAlt1;
			procedureNameAlt2TextBox.Text = config.ProcedureNameAlt2;
			useDefaultValuesCheckBox.Checked = config.UseDefaultValues;
		}

		public void Unlock()
		{
			nameTextBox.Enabled = true;
			useWebServiceCheckBox.Enabled = true;
			baseUrlTextBox.Enabled = true;
			relativeUrlTextBox.Enabled = true;
			loginUserTextBox.Enabled = true;
			loginPasswordTextBox.Enabled = true;
			useLocalDBCheckBox.Enabled = true;
			procedureNameTextBox.Enabled = true;
			procedureNameAlt1TextBox.Enabled = true;
			procedureNameAlt2TextBox.Enabled = true;
			useDefaultValuesCheckBox.Enabled = true;
		}

		public CfgUpdateFlags VerifyCfg(ref string message) { return CfgUpdateFlags.NONE; }

		public CfgUpdateFlags UpdateCfg()
		{
			CfgUpdateFlags flags = CfgUpdateFlags.NONE;

			if (config == null) return CfgUpdateFlags.APPLY_ERROR;

			// A rename yields RELOAD and SAVE but not UPDATED, so an edit that only changes the
			// name does not raise the change event below.
			if (config.Name != nameTextBox.Text)
			{
				config.Name = nameTextBox.Text;
				flags |= CfgUpdateFlags.RELOAD | CfgUpdateFlags.SAVE;
			}

			// Each field is compared with its control through UpdateDifferent, with UPDATED and
			// SAVE as the flags that field may add. The results are OR-ed together, so a single
			// changed field is enough to set them.
			flags |= UpdateDifferent(ref config.UseWebService, useWebServiceCheckBox.Checked, CfgUpdateFlags.UPDATED | CfgUpdateFlags.SAVE);
			flags |= UpdateDifferent(ref config.BaseUrl, baseUrlTextBox.Text, CfgUpdateFlags.UPDATED | CfgUpdateFlags.SAVE);
			flags |= UpdateDifferent(ref config.RelativeUrl, relativeUrlTextBox.Text, CfgUpdateFlags.UPDATED | CfgUpdateFlags.SAVE);
			flags |= UpdateDifferent(ref config.LoginUser, loginUserTextBox.Text, CfgUpdateFlags.UPDATED | CfgUpdateFlags.SAVE);
			flags |= UpdateDifferent(ref config.LoginPassword, loginPasswordTextBox.Text, CfgUpdateFlags.UPDATED | CfgUpdateFlags.SAVE);
			flags |= UpdateDifferent(ref config.UseLocalDB, useLocalDBCheckBox.Checked, CfgUpdateFlags.UPDATED | CfgUpdateFlags.SAVE);
			flags |= UpdateDifferent(ref config.ProcedureName, procedureNameTextBox.Text, CfgUpdateFlags.UPDATED | CfgUpdateFlags.SAVE);
			flags |= UpdateDifferent(ref config.ProcedureNameAlt1, procedureNameAlt1TextBox.Text, CfgUpdateFlags.UPDATED | CfgUpdateFlags.SAVE);
			flags |= UpdateDifferent(ref config.ProcedureNameAlt2, procedureNameAlt2TextBox.Text, CfgUpdateFlags.UPDATED | CfgUpdateFlags.SAVE);
			flags |= UpdateDifferent(ref config.UseDefaultValues, useDefaultValuesCheckBox.Checked, CfgUpdateFlags.UPDATED | CfgUpdateFlags.SAVE);

			// Subscribers match the config by Name, and at this point config already holds any new
			// name from this edit.
			if ((flags & CfgUpdateFlags.UPDATED) != 0)
			{
				Component.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.CfgChange, config));
			}

			return flags;
		}
	}
}
