/*
 * Edits the name of an ROI detection configuration. Setting Config keeps it only when it is a
 * RoiDetectionCfg, then fills the class label and name box from it. The name box stays disabled
 * until Unlock is called, and UpdateCfg writes the box text back into the configuration.
 */
using System;
using System.Windows.Forms;
using log4net;

using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.RoiDetection 
{
    public partial class RoiDetectionCfgCtrl : UserControl, IComponentCfgCtrl
    {
        private RoiDetectionCfg config = null;

        public bool ShowMore { get { return false; } }
        public IComponentCfg Config
        {
            get { return config; }
            set
            {
                // A value of any other type becomes null, so Redraw leaves the fields as they are
                // and UpdateCfg returns Error.
                config = value as RoiDetectionCfg;
                Redraw();
            }
        }
        public RoiDetectionCfgCtrl()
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

        public void Unlock()
        {
            nameTextBox.Enabled = true;
        }
        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            // Nothing is checked, and message is left unchanged.
            CfgUpdateFlags needsRedraw = CfgUpdateFlags.Idle;
            return needsRedraw;
        }

        public CfgUpdateFlags UpdateCfg()
        {
            CfgUpdateFlags returnValue = CfgUpdateFlags.Updated;
            if (config == null) return CfgUpdateFlags.Error;
            // The text is copied as is, so an empty box gives an empty Name.
            config.Name = nameTextBox.Text;
            return returnValue;
        }
    } // RoiDetectionCfgCtrl
} // MELSAVIA.RoiDetection
