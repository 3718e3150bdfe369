/*
 * Edits an endurance test method configuration: it shows the class name and name, and opens
 * CycleDlg to edit the cycle. The cycle is kept as a string in the cycle field: it is read from
 * the configuration on Load, parsed for the dialog and serialized again after OK. The
 * configuration itself changes only when UpdateCfg copies the name and that string back, and
 * Config must be set before the control loads.
 */
using System;
using System.Windows.Forms;
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.Endurance {
    public partial class TestMethodCfgCtrl : UserControl, IComponentCfgCtrl {
        public bool ShowMore { get { return false; } }

        private string cycle;

        private TestMethodCfg config;
        public IComponentCfg Config {
            get { return config; }
            set {
                config = value as TestMethodCfg;
                Redraw();
            }
        }

        public TestMethodCfgCtrl() { InitializeComponent(); }

        private void EntryFormCfgCtrl_Load(object sender, EventArgs e) {
            enduranceCycleButton.Text = MELSAVIA.Resources.Strings.Endurance_cycle;
            cycle = config.Cycle;
            Redraw();
        }

        public void Closing() { }

        private void Redraw() {
            if (config == null) return;
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
        }

        public void Unlock() {            
            nameTextBox.Enabled = true;
            enduranceCycleButton.Enabled = true;
        }

        public CfgUpdateFlags VerifyCfg(ref string message) {
            return CfgUpdateFlags.None;
        }

        public CfgUpdateFlags UpdateCfg() {
            CfgUpdateFlags cfgUpdateFlags = CfgUpdateFlags.Modbus1;
            // Without a configuration nothing is saved; otherwise the name and cycle are written
            // and Modbus1 is reported as the change flag.
            if (config == null) return CfgUpdateFlags.NothingToSave;
            config.Name = nameTextBox.Text;
            config.Cycle = cycle;
            return cfgUpdateFlags;
        }

        private void enduranceCycleButton_Click(object sender, EventArgs e) {
            CycleDlg cycleDlg = new CycleDlg(CycleStep.StringToCycle(cycle));            
            if (cycleDlg.ShowDialog() == DialogResult.OK) {
                cycle = CycleStep.CycleToString(cycleDlg.EnduranceCycle);
            }
        }
	} // end class
} // end namespace
