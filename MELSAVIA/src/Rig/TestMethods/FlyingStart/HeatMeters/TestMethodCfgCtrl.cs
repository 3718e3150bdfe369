/*
 * A WinForms editor for a heat-meter TestMethodCfg. It displays the factory's class name and the
 * configuration name, and the name becomes editable after Unlock. Both setting Config and the
 * control's Load event redraw the fields, and UpdateCfg copies the edited name into the
 * configuration.
 */
using Common;
using System;
using System.Windows.Forms;

namespace MELSAVIA.Rig.TestMethods.FlyingStart.HeatMeters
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
                // Any other config type is stored as null, so Redraw does nothing and UpdateCfg
                // reports computationDependent.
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
        /// Redrawing here as well fills the fields even when Config was assigned before the child
        /// controls were laid out.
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
            // The name box is disabled by the designer until this is called.
            nameTextBox.Enabled = true;
        }

        public CfgUpdateFlags VerifyCfg(ref string message)
        { return CfgUpdateFlags.none; }

        public CfgUpdateFlags UpdateCfg()
        {
            // The new name decides which tests GetUITestParamsProvider matches. With no config
            // nothing is written and computationDependent is returned.
            CfgUpdateFlags retVal = CfgUpdateFlags.nonComputationDependent; // modified Name.
            if (config == null)
                return CfgUpdateFlags.computationDependent;
            config.Name = nameTextBox.Text;
            return retVal;
        }

        #endregion

    }
}
