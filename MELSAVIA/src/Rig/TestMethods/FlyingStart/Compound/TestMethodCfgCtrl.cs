/*
 * A WinForms editor for a compound TestMethodCfg. It shows the factory's class name and lets the
 * configuration name be edited once Unlock has been called. Assigning Config or loading the
 * control redraws both fields, and UpdateCfg writes the edited name back into the configuration.
 */
using Common;
using System;
using System.Windows.Forms;

namespace MELSAVIA.Rig.TestMethods.FlyingStart.Compound
{
    public partial class TestMethodCfgCtrl : UserControl, Generic.IComponentCfgCtrl
    {
        #region IComponentCfgCtrl members

        public bool ShowMore { get { return false; } }

        public Generic.IComponentCfg Config
        {
            get { return config; }

            set
            {
                // A config of any other type becomes null, and Redraw then leaves the fields as
                // they were.
                config = value as TestMethodCfg;
                Redraw();
            }
        }

        #endregion

        #region Constructor

        public TestMethodCfgCtrl()
        {
            InitializeComponent();
        }

        #endregion

        #region Drawing

        private TestMethodCfg config;

        /// <summary>
        /// Redraws on load as well as on assignment, so the fields are filled whether Config is set
        /// before or after the control loads.
        /// </summary>
        private void EntryFormCfgCtrl_Load(object sender, EventArgs e)
        {
            Redraw();
        }

        public void Closing()
        { }

        private void Redraw()
        {
            if (config == null)
                return;
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
        }

        public void Unlock()
        {
            // The designer creates the name box disabled; only this call makes it editable.
            nameTextBox.Enabled = true;
        }

        public CfgUpdateFlags VerifyCfg(ref string message)
        { return CfgUpdateFlags.none; }

        public CfgUpdateFlags UpdateCfg()
        {
            // A changed name alters which tests GetUITestParamsProvider matches. Without a config
            // nothing is written and computationDependent is returned instead.
            CfgUpdateFlags retVal = CfgUpdateFlags.nonComputationDependent; // modified Name.
            if (config == null)
                return CfgUpdateFlags.computationDependent;
            config.Name = nameTextBox.Text;
            return retVal;
        }

        #endregion

    }
}
