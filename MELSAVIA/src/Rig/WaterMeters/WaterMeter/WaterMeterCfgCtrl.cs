/*
 * Configuration editor that shows the component class and lets the user change only the component
 * name. Assigning Config and loading the control both call Redraw to fill the fields. Unlock
 * enables the name box. UpdateCfg copies the text back into the configuration. VerifyCfg accepts
 * anything.
 */
namespace MELSAVIA.Rig.WaterMeters.WaterMeter
{
    using System;
    using System.Windows.Forms;

    using SchematicDrawing;
    using Common;

    using MELSAVIA.Resources;
    using MELSAVIA.Rig.Generic;

    public partial class WaterMeterCfgCtrl : UserControl, IComponentCfgCtrl
    {
        /// <summary>
        /// Null until Config is set, and null again if it is set to something other than a
        /// WaterMeterCfg.
        /// </summary>
        private WaterMeterCfg config;

        public WaterMeterCfgCtrl()
        {
            this.InitializeComponent();
        }

        public bool ShowMore
        {
            get
            {
                return false;
            }
        }

        public IComponentCfg Config
        {
            get
            {
                return this.config;
            }

            set
            {
                this.config = value as WaterMeterCfg;
                // Redraw can run before the control is loaded; the Load handler calls it again
                // after localizing the label.
                this.Redraw();
            }
        }

        private void WaterMeterCfgCtrl_Load(object sender, EventArgs e)
        {
            this.nameLabel.Text = Strings.Name;
            this.Redraw();
        }

        public void Closing()
        {
        }

        /// <summary>
        /// Redraws by displaying configuration parameters.
        /// </summary>
        private void Redraw()
        {
            if (this.config == null)
            {
                return;
            }

            // Requires Factory to be set on the configuration; for WaterMeterFactory the label
            // shows "WaterMeter".
            this.classNameLabel.Text = this.config.Factory.ClassName;
            this.nameTextBox.Text = this.config.Name;
        }

        /// <summary>
        /// Enables editing of UI components.
        /// </summary>
        public void Unlock()
        {
            // The designer creates the text box disabled, so this call is the only way shown to
            // make the name editable.
            this.nameTextBox.Enabled = true;
        }

        /// <summary>
        /// Every name is accepted, including an empty one, and message is left untouched.
        /// </summary>
        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            return CfgUpdateFlags.NoAction;
        }

        /// <summary>
        /// Returns Error only when no WaterMeterCfg is attached. Otherwise it writes the text box
        /// contents to Name and returns SetConfig.
        /// </summary>
        public CfgUpdateFlags UpdateCfg()
        {
            CfgUpdateFlags updateFlag = CfgUpdateFlags.SetConfig;

            if (this.config == null)
            {
                return CfgUpdateFlags.Error;
            }

            this.config.Name = this.nameTextBox.Text;

            return updateFlag;
        }
    }
}
