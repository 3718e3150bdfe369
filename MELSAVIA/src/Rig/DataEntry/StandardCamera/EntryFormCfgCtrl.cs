/*
 * Edits the camera data-entry component's settings. Setting Config binds an EntryFormCfg, and
 * Redraw copies its name and four flags into the controls, which stay read-only until Unlock
 * enables them. UpdateCfg writes the control values back into the same config object.
 */
using System;
using System.Windows.Forms;
using MELSAVIA.Resources;
using Common;
using MELSAVIA.Rig.Generic;


namespace MELSAVIA.Rig.DataEntry.StandardCamera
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
            set
            {
                // A config of another type becomes null, so Redraw leaves the controls as they are
                // and UpdateCfg reports Error.
                config = value as EntryFormCfg;
                Redraw();
            }
        }

        public EntryFormCfgCtrl()
        {
            InitializeComponent();
        }

        private void EntryFormCfgCtrl_Load(object sender, EventArgs e)
        {
            // The texts are localized on load, then the controls are refilled in case Config was
            // set before loading.
            Localize();
            Redraw();
        }

        private void Localize()
        {
            enterSNsAtTheEndCheckBox.Text = Strings.Enter_SNs_at_the_end;
            showEndStateFormCheckBox.Text = Strings.Show_cycle_end_form;
            saveImagesCheckBox.Text = "Save images";
        }

        public void Closing()
        {
            
        }

        void Redraw()
        {
            if (config == null)
                return;

            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
            hideOrderCheckBox.Checked = config.HideOrder;
            enterSNsAtTheEndCheckBox.Checked = config.EnterSerialNrsAtTheEnd;
            showEndStateFormCheckBox.Checked = config.ShowCycleEndForm;
            saveImagesCheckBox.Checked = config.SaveImages;
        }

        public void Unlock()
        {
            nameTextBox.Enabled = 
            hideOrderCheckBox.Enabled =
            enterSNsAtTheEndCheckBox.Enabled =
            showEndStateFormCheckBox.Enabled = 
            saveImagesCheckBox.Enabled = true;
        }

        /// <summary>
        /// No checks are made; every value the controls allow is accepted.
        /// </summary>
        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            return CfgUpdateFlags.Nothing;
        }

        public CfgUpdateFlags UpdateCfg()
        {
            // Copies the name and four flags into the bound config and reports InMemoryOnly;
            // without a config it reports Error and changes nothing.
            CfgUpdateFlags flags = CfgUpdateFlags.InMemoryOnly;

            if (config == null)
                return CfgUpdateFlags.Error;

            config.Name = nameTextBox.Text;
            config.HideOrder = hideOrderCheckBox.Checked;
            config.EnterSerialNrsAtTheEnd = enterSNsAtTheEndCheckBox.Checked;
            config.ShowCycleEndForm = showEndStateFormCheckBox.Checked;
            config.SaveImages = saveImagesCheckBox.Checked;

            return flags;
        }
    }
}
