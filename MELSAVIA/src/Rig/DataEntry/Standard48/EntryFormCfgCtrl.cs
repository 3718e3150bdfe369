/*
 * A WinForms editor for EntryFormCfg. Setting Config or loading the control copies the name and
 * three flags into inputs that start disabled. Unlock enables the inputs, and UpdateCfg writes
 * their values back. Redraw runs from both the Config setter and Load, so whichever happens last
 * fills the controls.
 */
using Common;
using MELSAVIA.Resources;
using System;
using System.Windows.Forms;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.DataEntry.Standard48
{
    public partial class EntryFormCfgCtrl : UserControl, IComponentCfgCtrl
    {
        /// <summary>
        /// Stays null until Config is set, and becomes null when the value given is not an
        /// EntryFormCfg.
        /// </summary>
        private EntryFormCfg config; 

        public bool ShowMore { get { return false; } }

        public IComponentCfg Config
        {
            get
            {
                return config;
            }
            set
            {
                // A config of another type becomes null rather than throwing, and Redraw then
                // leaves the previous values on screen.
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
            // Runs on Load, after InitializeComponent set the designer texts, so these localized
            // strings replace them.
            Localize();
            Redraw();
        }

        void Localize()
        {
            enterSNsAtTheEndCheckBox.Text = Strings.Enter_SNs_at_the_end;
            showEndStateFormCheckBox.Text = Strings.Show_cycle_end_form;
            alrenoExtensionsCheckBox.Text = Strings.Alreno_extensions;
        }

        public void Closing()
        {
        }

        private void Redraw()
        {
            if (config == null)
            {
                return;
            }
            classNameLabel.Text = config.Factory.ClassName;

            nameTextBox.Text = config.Name;
            enterSNsAtTheEndCheckBox.Checked = config.EnterSerialNrsAtTheEnd;
            showEndStateFormCheckBox.Checked = config.ShowCycleEndForm;
            alrenoExtensionsCheckBox.Checked = config.AlrenoExtensions;
        }

        /// <summary>
        /// Only this call enables the four inputs; classNameLabel stays read-only.
        /// </summary>
        public void Unlock()
        {
            nameTextBox.Enabled = true;
            enterSNsAtTheEndCheckBox.Enabled = true;
            showEndStateFormCheckBox.Enabled = true;
            alrenoExtensionsCheckBox.Enabled = true;
        }

        /// <summary>
        /// Accepts any input, including an empty name.
        /// </summary>
        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            return CfgUpdateFlags.None;
        }

        public CfgUpdateFlags UpdateCfg()
        {
            // Once config is set, the fields are written back and the entity needs saving.
            CfgUpdateFlags flags = CfgUpdateFlags.NeedsDbUpdate;

            // With no config there is nothing to write to, so this returns NotInitialized instead
            // of NeedsDbUpdate.
            if (config == null)
            {
                return CfgUpdateFlags.NotInitialized;
            }

            // Every field is copied back unconditionally, so NeedsDbUpdate is reported even when
            // nothing changed.
            config.Name = nameTextBox.Text;
            config.EnterSerialNrsAtTheEnd = enterSNsAtTheEndCheckBox.Checked;
            config.ShowCycleEndForm = showEndStateFormCheckBox.Checked;
            config.AlrenoExtensions = alrenoExtensionsCheckBox.Checked;
            return flags;
        }
    }
}
