using System;
using System.Linq;
using System.Windows.Forms;
using MELSAVIA.Rig.Generic;
using Common;

namespace MELSAVIA.Rig.DataContainer.Evaporation
{
    public partial class EvaporationCfgCtrl : UserControl, IComponentCfgCtrl
    {
        private EvaporationCfg config;
        /// <summary>
        /// Always false, because this control has no extended view.
        /// </summary>
        public bool ShowMore
        {
            get { return false; }
        }

        public IComponentCfg Config
        {
            get { return config; }
            set 
            {
                // A configuration of another type is stored as null, and Redraw then does nothing.
                config = value as EvaporationCfg;
                Redraw();
            }
        }

        public EvaporationCfgCtrl()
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
            // Factory has to be set; the private constructor used for deserialization leaves it
            // null.
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
        }

        /// <summary>
        /// Will allow to change non-changable name of the component.
        /// </summary>
        public void Unlock()
        {
            // The name box starts disabled in the designer and can only be edited after this call.
            nameTextBox.Enabled = true;
        }

        /// <summary>
        /// Validates the configuration object.
        /// </summary>
        /// <param name="message">String message in the case of an error</param>
        /// <returns></returns>
        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            // Has nothing to check, because only the name can be edited.
            return (CfgUpdateFlags.NoChanges);
        }

        /// <summary>
        /// Updates the configuration object with the values from the control.
        /// </summary>
        /// <returns></returns>
        public CfgUpdateFlags UpdateCfg()
        {
            // Reports CfgChanged even when the name has not changed.
            CfgUpdateFlags ret = CfgUpdateFlags.CfgChanged;
            if (config == null) return CfgUpdateFlags.UpdateFailed;
            config.Name = nameTextBox.Text;
            return ret;
        }
    }
}
