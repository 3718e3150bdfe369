/*
 * Shows one entry form configuration in a panel and writes edits back into the same object.
 * Assigning Config or loading the control fills the controls via Redraw. The inputs stay disabled
 * until Unlock is called. UpdateCfg then copies the name and the four check states back.
 */
using System;
using System.Windows.Forms;
using Common;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.DataEntry.Standard6
{
    public partial class EntryFormCfgCtrl : UserControl, IComponentCfgCtrl
    {
        #region Unterstuetzung das MELSAVIA.Rig.Generic.IComponentCfgCtrl-Interface

        public bool ShowMore 
        { 
            get { return false; } 
        }

        public IComponentCfg Config
        {
            get { return config; }
            set
            {
                // A value that is not an EntryFormCfg becomes null here, so Redraw skips and the
                // controls keep their old contents.
                config = value as EntryFormCfg;
                Redraw();
            }
        }

        #endregion

        private EntryFormCfg config;

        public EntryFormCfgCtrl()
        {
            InitializeComponent();
        }

        private void EntryFormCfgCtrl_Load(object sender, EventArgs e)
        {
            // Localize sets only the check box captions, and Redraw sets only values, so the order
            // between them does not matter.
            Localize();
            Redraw();
        }

        private void Localize()
        {
            enterSNsAtTheEndCheckBox.Text = Strings.Enter_SNs_at_the_end;
            showEndStateFormCheckBox.Text = Strings.Show_cycle_end_form;
            remarkEnabledCheckBox.Text = Strings.Enable_Remark;
            alrenoExtensionsCheckBox.Text = Strings.Alreno_extensions;
        }

        #region Unterstuetzung das MELSAVIA.Rig.Generic.IComponentCfgCtrl-Interface

        public void Closing()
        {
        }

        private void Redraw()
        {
            // This also covers Load running before Config is assigned.
            if (config == null) return;

            // The class name label is for display only; UpdateCfg never writes it back.
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
            enterSNsAtTheEndCheckBox.Checked = config.EnterSerialNrsAtTheEnd;
            showEndStateFormCheckBox.Checked = config.ShowCycleEndForm;
            remarkEnabledCheckBox.Checked = config.RemarkEnabled;
            alrenoExtensionsCheckBox.Checked = config.AlrenoExtensions;
        }

        public void Unlock()
        {
            nameTextBox.Enabled = true;
            enterSNsAtTheEndCheckBox.Enabled = true;
            showEndStateFormCheckBox.Enabled = true;
            remarkEnabledCheckBox.Enabled = true;
            alrenoExtensionsCheckBox.Enabled = true;
        }

        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            // Always reports no update and leaves message unchanged.
            return CfgUpdateFlags.NoUpdate;
        }

        public CfgUpdateFlags UpdateCfg()
        {
            CfgUpdateFlags ret = CfgUpdateFlags.CfgUpdated;

            // A missing config yields CannotUpdate and nothing is written.
            if (config == null) return CfgUpdateFlags.CannotUpdate;

            config.Name = nameTextBox.Text;
            config.EnterSerialNrsAtTheEnd = enterSNsAtTheEndCheckBox.Checked;
            config.ShowCycleEndForm = showEndStateFormCheckBox.Checked;
            config.RemarkEnabled = remarkEnabledCheckBox.Checked;
            config.AlrenoExtensions = alrenoExtensionsCheckBox.Checked;

            return ret;
        }

        #endregion
    }
}
