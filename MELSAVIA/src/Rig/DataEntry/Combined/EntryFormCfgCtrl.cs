/*
 * Editor for EntryFormCfg. Assigning Config or loading the control copies the settings into the
 * controls. The controls stay disabled until Unlock. UpdateCfg writes the edited values back into
 * the same config object.
 */
using System;
using System.Windows.Forms;

using Common;
using Config.Entities;
using MELSAVIA.Resources;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.DataEntry.Combined
{
    public partial class EntryFormCfgCtrl : UserControl, IComponentCfgCtrl
    {
        private EntryFormCfg config;

        public bool ShowMore
        {
            get { return false; }
        }

        public IComponentCfg Config
        {
            get { return config; }
            // A config of another type becomes null, and Redraw then leaves the controls as they
            // are.
            set { config = value as EntryFormCfg; Redraw(); }
        }

        public EntryFormCfgCtrl()
        {
            InitializeComponent();
        }

        private void EntryFormCfgCtrl_Load(object sender, EventArgs e)
        {
            Localize();
            // Redraws after localizing, since Config may have been set before the control was
            // loaded.
            Redraw();
        }

        private void Localize()
        {
            showCycleEndFormCheckBox.Text = Strings.Show_cycle_end_form;
            remarkEnabledCheckBox.Text = Strings.Enable_Remark;
        }

        public void Closing() { }

        private void Redraw()
        {
            if (config == null) return;
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
            showCycleEndFormCheckBox.Checked = config.ShowCycleEndForm;
            remarkEnabledCheckBox.Checked = config.RemarkEnabled;
        }

        public void Unlock()
        {
            // Only the name box and the two check boxes become editable; the class name label
            // stays read-only.
            nameTextBox.Enabled = true;
            showCycleEndFormCheckBox.Enabled = true;
            remarkEnabledCheckBox.Enabled = true;
        }

        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            return CfgUpdateFlags.CheckOk;
        }

        public CfgUpdateFlags UpdateCfg()
        {
            CfgUpdateFlags flags = CfgUpdateFlags.DataValid;
            // Without a config there is nothing to write to, so Error is returned before any
            // control is read.
            if (config == null) return CfgUpdateFlags.Error;
            config.Name = nameTextBox.Text;
            config.ShowCycleEndForm = showCycleEndFormCheckBox.Checked;
            config.RemarkEnabled = remarkEnabledCheckBox.Checked;
            return flags;
        }
    }
}
