/*
 * Shows a test method's factory class name and name in a panel, and writes an edited name back to
 * its config. Setting Config or loading the control refreshes both fields, and the name box stays
 * disabled until Unlock is called.
 */
using System;

using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.SensitivityTest {
    public partial class TestMethodCfgCtrl : System.Windows.Forms.UserControl, IComponentCfgCtrl {
        private TestMethodCfg config;

        //! ComponentCfg
        public MELSAVIA.Rig.Generic.IComponentCfg Config {
            get { return config; }
            set {
                // A value that is not a TestMethodCfg becomes null here, so Redraw leaves the
                // fields unchanged and UpdateCfg returns Exception.
                config = value as TestMethodCfg;
                Redraw();
            }
        }

        //! Whether to show more info
        public bool ShowMore { get { return false; } }

        
        //! Constructor
        public TestMethodCfgCtrl() {
            InitializeComponent();
        }

        
        //! Form load
        private void EntryFormCfgCtrl_Load(object sender, EventArgs e) {
            Redraw();
        }

        
        //! Closing form
        public void Closing() {}

        
        //! Redraw control
        private void Redraw() {
            if (config == null)
                return;

            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
        }

        
        //! Unlock form for edit updates
        public void Unlock() {
            nameTextBox.Enabled = true;
        }

        
        //! Verify changes before updating component
        public CfgUpdateFlags VerifyCfg(ref string message) {
            // Accepts every edit and leaves message as it was passed.
            return CfgUpdateFlags.None;
        }


        //! Update changes to component
        public CfgUpdateFlags UpdateCfg() {
            var ret = CfgUpdateFlags.DbChanged;
            if (config == null)
                return CfgUpdateFlags.Exception;

            // Copies the text box as it stands, even if it is empty.
            config.Name = nameTextBox.Text;

            return ret;
        }
    }
}
