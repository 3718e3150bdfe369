/*
 * Edits a config's name in a small settings control. Setting Config casts the value to
 * TestMethodCfg and redraws, and the Load event redraws again, so the labels fill in whichever
 * happens first. A value of any other type leaves the control blank and makes UpdateCfg return
 * cfgError. The name box stays disabled until Unlock, and UpdateCfg writes its text straight into
 * the config.
 */
using System.Windows.Forms;
using System;

using MELSAVIA.Rig.Generic;
using Common;

namespace MELSAVIA.Rig.TestMethods.StandingStartMassCollection.HeatMeters
{
    public partial class TestMethodCfgCtrl : UserControl, IComponentCfgCtrl
    {
        private TestMethodCfg config;

        public TestMethodCfgCtrl()
        {
            InitializeComponent();
        }

        private void EntryFormCfgCtrl_Load(object sender, EventArgs e)
        {
            Redraw();
        }

        public void Closing()
        {
        }

        private void Redraw()
        {
            if (config == null) return;
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
        }

        #region IComponentCfgCtrl Members

        public MELSAVIA.Rig.Generic.IComponentCfg Config 
        {
            get
            {
                return config;
            }
            set 
            {
                config = value as TestMethodCfg;
                Redraw();
            }
        }

        public bool ShowMore { get { return false; } }

        public void Unlock()
        {
            nameTextBox.Enabled = true;
        }

        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            // Accepts every entry; no check is made and message is left as passed in.
            return 0;
        }

        public CfgUpdateFlags UpdateCfg()
        {
            var res = CfgUpdateFlags.cfgUpdated;
            if (config == null) return CfgUpdateFlags.cfgError;
            config.Name = nameTextBox.Text;
            return res;
        }

        #endregion
    }
}
