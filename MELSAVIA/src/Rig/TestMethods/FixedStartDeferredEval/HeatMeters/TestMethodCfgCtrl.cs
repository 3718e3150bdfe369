using Common;
using System;
using System.Windows.Forms;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.FixedStartDeferredEval.HeatMeters
{
    /// <summary>
    /// A usercontrol used to edit TestMethodCfg instances.
    /// </summary>
    public partial class TestMethodCfgCtrl : UserControl, IComponentCfgCtrl
    {
        /// <summary>
        /// Null until Config is set with a TestMethodCfg; every method guards against that null.
        /// </summary>
        TestMethodCfg config;


        public TestMethodCfgCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Prepares the UI components of the control for displaying
        /// the given configuration.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EntryFormCfgCtrl_Load(object sender, EventArgs e)
        {
            // Redraw also runs from the Config setter, so the display is right whichever comes
            // first.
            Redraw();
        }


        #region IComponentCfgCtrl members

        /// <summary>
        /// Called to hint the control it is about to close.
        /// The control should return all ressources (views)
        /// to the component it edits. No effect if views
        /// have been retrieved with GetViewFor or no views
        /// was acquired through GetView methods.
        /// </summary>
        public void Closing()
        {

        }



        /// <summary>
        /// Whether to display the control for more advanced settings of the
        /// configuration.
        /// </summary>
        public bool ShowMore => false;

        /// <summary>
        /// The configuration edited by the control.
        /// </summary>
        public IComponentCfg Config
        {
            set
            {
                // With a wrong config type the field becomes null and the control shows nothing.
                config = value as TestMethodCfg;
                Redraw();
            }

            get { return config; }
        }

        /// <summary>
        /// Redraws the config from our data, eg. when the settings dialog
        /// is cancelled.
        /// </summary>
        void Redraw()
        {
            if (config == null) return;

            // The factory must be set on the config or this throws.
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
        }

        /// <summary>
        /// Allows the components of the session config to be unlocked for editing.
        /// </summary>
        public void Unlock()
        {
            // The name box is disabled in the designer and can only be edited after Unlock.
            nameTextBox.Enabled = true;
        }

        /// <summary>
        /// Called when someone has clicked OK in a dialog which contains our UI.
        /// This should make sure the config is up to date.
        /// </summary>
        public CfgUpdateFlags UpdateCfg()
        {
            // It reports a change even when the name did not change.
            CfgUpdateFlags retVal = CfgUpdateFlags.CfgChanged;
            if (config == null)
            {
                // With no config there is nothing to write back, so the dialog is told to cancel.
                return CfgUpdateFlags.Cancel; // We have nothing to apply?
            }
            config.Name = nameTextBox.Text;
            return retVal;
        }

        /// <summary>
        /// Called when someone has clicked the OK button to make sure the
        /// UI only contains valid values.
        /// </summary>
        /// <returns>True if the UI is ok, false otherwise.</returns>
        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            // There are no fields to check, so every input is accepted.
            return CfgUpdateFlags.Ok;
        }



        #endregion        
    }
}
