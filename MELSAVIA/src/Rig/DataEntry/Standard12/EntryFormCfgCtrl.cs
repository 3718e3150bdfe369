/*
 * Edits an EntryFormCfg through a user control. Assigning Config stores the object and copies its
 * name and four flags into the controls, which stay disabled until Unlock is called. UpdateCfg
 * then writes the control values back into that same config object. Load sets the localized
 * checkbox captions and redraws, so a config assigned before the control loads is still shown.
 */
using System;
using System.Windows.Forms;
using MELSAVIA.Rig.Generic;
using Common;
namespace MELSAVIA.Rig.DataEntry.Standard12
{
    public partial class EntryFormCfgCtrl : UserControl,IComponentCfgCtrl 
    {
        private EntryFormCfg config;


        public bool ShowMore { get { return false; } }
        /// <summary>
        /// A value that is not an EntryFormCfg becomes null here, so Redraw returns early and the
        /// controls keep whatever they last showed.
        /// </summary>
        public IComponentCfg Config { get { return config; } set { config = value as EntryFormCfg; Redraw(); } }

        public EntryFormCfgCtrl()
        {
            InitializeComponent();
        }

        private void EntryFormCfgCtrl_Load(object sender, EventArgs e)
        {
            Localize();
            Redraw();
        }

        private void Localize()
        {
            enterSNsAtTheEndCheckBox.Text = Resources.Strings.Enter_SNs_at_the_end;
            showEndStateFormCheckBox.Text = Resources.Strings.Show_cycle_end_form;
            alrenoExtensionsCheckBox.Text = Resources.Strings.Alreno_extensions;
        }

        #region IComponentCfgCtrl Members

        public void Closing()
        {
          
        }
        private void Redraw()
        {
            // With no config nothing is copied, and the class name label keeps its designer text.
            if (config == null) return;
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
            enterSNsAtTheEndCheckBox.Checked = config.EnterSerialNrsAtTheEnd;
            showEndStateFormCheckBox.Checked = config.ShowCycleEndForm;
            alrenoExtensionsCheckBox.Checked = config.AlrenoExtensions;
            plusKeyIsOkCheckBox.Checked      = config.PlusKeyIsOK;
        }

        public void Unlock()
        {
            nameTextBox.Enabled = true;
            enterSNsAtTheEndCheckBox.Enabled = true;
            showEndStateFormCheckBox.Enabled = true;
            alrenoExtensionsCheckBox.Enabled = true;
            plusKeyIsOkCheckBox.Enabled = true;
        }

        /// <summary>
        /// Always reports NoChanges and leaves message untouched, so this editor performs no
        /// checks.
        /// </summary>
        public CfgUpdateFlags VerifyCfg(ref string message)
        {
           return CfgUpdateFlags.NoChanges ;
        }

        public CfgUpdateFlags UpdateCfg()
        {
            var flags = CfgUpdateFlags.IsOK;
            // Without a config there is nowhere to store the values, so IsEmpty is returned
            // instead of IsOK.
            if (config == null) return CfgUpdateFlags.IsEmpty;
            config.Name = nameTextBox.Text;
            config.EnterSerialNrsAtTheEnd = enterSNsAtTheEndCheckBox.Checked;
            config.ShowCycleEndForm = showEndStateFormCheckBox.Checked;
            config.AlrenoExtensions = alrenoExtensionsCheckBox.Checked;
            config.PlusKeyIsOK = plusKeyIsOkCheckBox.Checked;
            return flags;
        }

        #endregion
    }
}
