/*
 * Shows and edits a RegValveCfg's name and category in a form whose fields start disabled until
 * Unlock is called. Setting Config and the Load event both call Redraw, which copies the class
 * name, name and category into the fields. VerifyCfg checks the category text, and UpdateCfg
 * writes changed fields back to the configuration and reports ParamChanged.
 */
using System;
using System.Windows.Forms;
using Common;
using log4net;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Dummy.RegValve
{
    public partial class RegulValveCfgCtrl : UserControl, IComponentCfgCtrl
    {
        private RegValveCfg config;

        public bool ShowMore { get { return true; } }

        public IComponentCfg Config
        {
            get { return config; }
            set
            {
                // A configuration of another type becomes null, and Redraw then leaves the fields
                // as they are.
                this.config = value as RegValveCfg;
                Redraw();
            }
        }

        public RegulValveCfgCtrl()
        {
            InitializeComponent();
        }

        private void RegulationValveCfgCtrl_Load(object sender, EventArgs e)
        {
            // Load adds the two allowed names and then redraws, so the fields show the
            // configuration even when Config was set before the control loaded.
            categoryComboBox.Items.Add(ValveCategory.Feeding.ToString());
            categoryComboBox.Items.Add(ValveCategory.Output.ToString());

            Redraw();
        }

        public void Closing()
        {
        }

        private void Redraw()
        {
            if (config == null)
                return;

            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
            categoryComboBox.Text = config.Category.ToString();
        }

        public void Unlock()
        {
            nameTextBox.Enabled = true;
            categoryComboBox.Enabled = true;
        }

        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            CfgUpdateFlags flags = CfgUpdateFlags.NoAction;

            // categoryComboBox
            if (!categoryComboBox.Text.Equals(ValveCategory.Feeding.ToString()) &&
                !categoryComboBox.Text.Equals(ValveCategory.Output.ToString()))
            {
                // Any text other than the exact Feeding or Output names, including empty text,
                // adds ParamInvalid and appends a line to the caller's message; valid text leaves
                // both unchanged.
                flags |= CfgUpdateFlags.ParamInvalid;
                message += Environment.NewLine + "Invalid 'Category'";
            }

            return flags;
        }

        public CfgUpdateFlags UpdateCfg()
        {
            CfgUpdateFlags flags = CfgUpdateFlags.NoAction;

            // Without a configuration nothing is written and ParamInvalid is returned.
            if (config == null)
                return CfgUpdateFlags.ParamInvalid;

            // nameTextBox
            if (!config.Name.Equals(nameTextBox.Text))
            {
                // The comparison is exact and case-sensitive, so changing "VR" to "vr" sets
                // ParamChanged.
                config.Name = nameTextBox.Text;
                flags |= CfgUpdateFlags.ParamChanged;
            }

            // categoryComboBox
            ValveCategory Category;
            // Text that names neither category maps to ValveCategory.None, the value VerifyCfg
            // reports as invalid.
            if (categoryComboBox.Text.Equals(ValveCategory.Feeding.ToString()))
            {
                Category = ValveCategory.Feeding;
            }
            else
            {
                if (categoryComboBox.Text.Equals(ValveCategory.Output.ToString()))
                {
                    Category = ValveCategory.Output;
                }
                else
                {
                    Category = ValveCategory.None;
                }
            }
            // The flags are ORed, so changing both name and category still yields a single
            // ParamChanged.
            if (Category != config.Category)
            {
                config.Category = Category;
                flags |= CfgUpdateFlags.ParamChanged;
            }

            return flags;
        }
    }
}
