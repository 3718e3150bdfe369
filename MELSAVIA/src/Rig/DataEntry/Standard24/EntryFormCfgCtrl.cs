/*
 * Edits an EntryFormCfg. Setting Config stores it and copies its values into the fields, Load
 * localizes the texts and copies them again, Unlock enables the fields (the designer starts them
 * disabled), and UpdateCfg writes the field values back into the same config object.
 */
using System.Windows.Forms;

using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.DataEntry.Standard24
{
	public partial class EntryFormCfgCtrl : UserControl, IComponentCfgCtrl
	{
		private EntryFormCfg   config;

        public bool ShowMore          { get { return false; } }
        /// <summary>
        /// A value of any other type becomes null, after which Redraw and UpdateCfg leave the
        /// config untouched.
        /// </summary>
        public IComponentCfg Config     { get { return config; }    set { config = value as EntryFormCfg;   Redraw(); } }


        public EntryFormCfgCtrl()
		{
			InitializeComponent();
		}


		private void EntryFormCfgCtrl_Load(object sender, System.EventArgs e)
        {
			Localize();
			// Repeats the copy so a Config set before loading is shown with the localized texts in
			// place.
			Redraw();
		}


        
		private void Localize()	//	localize code of the text in this control
		{
            enterSNsAtTheEndCheckBox.Text	        = MELSAVIA.Resources.Strings.Enter_SNs_at_the_end;
            showEndStateFormCheckBox.Text	        = MELSAVIA.Resources.Strings.Show_cycle_end_form;
            closeKeysLabel.Text                     = MELSAVIA.Resources.Strings.Close_form_keys;
        }


		public void Closing()
		{
		}


		private void Redraw()
		{
			// Until a config is set, the designer defaults stay.
			if(config == null) {return;}

			// Reads ClassName through config.Factory, which must be set or this line throws.
			classNameLabel.Text                    = config.Factory.ClassName;
			nameTextBox.Text                       = config.Name;
			enterSNsAtTheEndCheckBox.Checked       = config.EnterSerialNrsAtTheEnd;
			showEndStateFormCheckBox.Checked       = config.ShowCycleEndForm;
			closeKeysTextBox.Text                  = config.CloseFormKeys;
        }


		public void Unlock()
		{
			nameTextBox.Enabled	                  = true;
			enterSNsAtTheEndCheckBox.Enabled      = true;
			showEndStateFormCheckBox.Enabled      = true;
			closeKeysTextBox.Enabled              = true;
        }


        /// <summary>
        /// No check is made and message is left unchanged.
        /// </summary>
        public CfgUpdateFlags VerifyCfg(ref string message)
		{
			return CfgUpdateFlags.Nothing;
		}


		public CfgUpdateFlags UpdateCfg()
		{
			CfgUpdateFlags	result = CfgUpdateFlags.NeedsDbUpdate;

			// Without a config it asks for a reload; otherwise it copies every field back and asks
			// for a database update.
			if(config == null) {return CfgUpdateFlags.NeedsReload;}

			config.Name                    = nameTextBox.Text;
			config.EnterSerialNrsAtTheEnd  = enterSNsAtTheEndCheckBox.Checked;
			config.ShowCycleEndForm        = showEndStateFormCheckBox.Checked;
			config.CloseFormKeys           = closeKeysTextBox.Text;

			return result;
		}
    }
}
