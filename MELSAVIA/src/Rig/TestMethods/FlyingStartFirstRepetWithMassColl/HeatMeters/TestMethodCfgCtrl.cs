/*
 * Shows a TestMethodCfg in a small settings control and writes the edited name back. The class
 * label and name box are filled when the control loads and each time Config is set. The name box
 * stays disabled until Unlock is called. UpdateCfg then copies its text into the configuration.
 */
using System;
using System.Windows.Forms;
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.FlyingStartFirstRepetWithMassColl.HeatMeters
{
    public partial class TestMethodCfgCtrl : UserControl, IComponentCfgCtrl
    {
        TestMethodCfg config = null;

        public TestMethodCfgCtrl()
        {
            InitializeComponent();
        }

        #region UI Handling
        private void EntryFormCfgCtrl_Load(object sender, EventArgs e)
        {
            Redraw();
        }
        #endregion

        #region IComponentCfgCtrl Members

        public void Closing()
        {
        }

        public IComponentCfg Config
        {
            get
            {
                return config;
            }
            set
            {
                // A value of any other type leaves config null, and Redraw then changes nothing.
                config = value as TestMethodCfg;
                Redraw();
            }
        }

        private void Redraw()
        {
            // Load can fire before Config is set, so a missing config leaves the designer texts in
            // place.
            if (config == null) return;

            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
        }

        public void Unlock()
        {
            nameTextBox.Enabled = true;
        }

        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            // Accepts every input without checking and leaves message as it was.
            CfgUpdateFlags updateFlags = CfgUpdateFlags.None;
            return updateFlags;
        }

        public CfgUpdateFlags UpdateCfg()
        {
            CfgUpdateFlags updateFlags = CfgUpdateFlags.OR;
            // Without a config nothing is written and Failed is returned; otherwise the box text,
            // even if empty, becomes the name.
            if (config == null) return CfgUpdateFlags.Failed;
            config.Name = nameTextBox.Text;
            return updateFlags;
        }

        #endregion
    }
}
