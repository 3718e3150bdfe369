/*
 * Edits the settings of a tandem regulation valve component inside the component parameters
 * dialog. Setting Config keeps a typed reference and redraws the fields. Load then fills the valve
 * and category lists from the dialog's components and redraws again, so values shown before the
 * lists existed are refreshed. Every control stays disabled until Unlock. The dialog should call
 * VerifyCfg before UpdateCfg, because UpdateCfg parses the numeric boxes without checking them and
 * writes back to the config object only the fields that changed.
 */
using System;
using System.Windows.Forms;
using Common;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Uni.RegValve;
using MELSAVIA.UI.Bench.Components;

namespace MELSAVIA.Rig.Uni.RegValveTandem
{
    public partial class RegValveTandemCfgCtrl : UserControl, IComponentCfgCtrl
    {
        private ComponentParametersDlg parent;
        /// <summary>
        /// Null whenever Config was given something other than a RegValveTandemCfg. Redraw then
        /// leaves the fields untouched and UpdateCfg returns UpdateFailed.
        /// </summary>
        private RegValveTandemCfg config = null;

        public RegValveTandemCfgCtrl()
        {
            this.InitializeComponent();
        }

        public bool ShowMore
        {
            get { return true; }
        }

        public IComponentCfg Config
        {
            get { return config; }
            set
            {
                config = value as RegValveTandemCfg;
                this.Redraw();
            }
        }

        private void RegulationValveCfgCtrl_Load(object sender, EventArgs e)
        {
            // Outside a ComponentParametersDlg both valve lists stay empty, so VerifyCfg rejects
            // any valve name.
            this.parent = this.ParentForm as ComponentParametersDlg;
            if (this.parent == null)
            {
                return;
            }

            // Fill in regulation valve comboboxes
            if (this.parent.CmpntEntities != null)
            {
                foreach (Config.Entities.Component cmpEntity in this.parent.CmpntEntities)
                {
                    // Both valve lists get the same candidates: components whose stored class name
                    // resolves to the plain regulation valve factory. A tandem component has a
                    // different factory class and is not offered.
                    if (MelsaviaComponents.CmpntFactoryFromClassName(cmpEntity.ClassName) is RegValve.Factory)
                    {
                        this.regulValveNameComboBox.Items.Add(cmpEntity.Name);
                        this.fixedRVNameComboBox.Items.Add(cmpEntity.Name);
                    }
                }
            }

            this.categoryComboBox.Items.Add(ValveCategory.Feeding.ToString());
            this.categoryComboBox.Items.Add(ValveCategory.Output.ToString());

            // Called again here so that a Config set before Load is shown against the now filled
            // lists.
            this.Redraw();
        }

        public void Closing()
        {
        }
                
        private void Redraw()
        {
            if (this.config == null)
            {
                return;
            }
            this.classNameLabel.Text = this.config.Factory.ClassName;
            this.nameTextBox.Text = this.config.Name;
            this.categoryComboBox.Text = this.config.Category.ToString();
            // An empty valve name is shown as the placeholder "---". UpdateCfg turns the
            // placeholder back into an empty string.
            this.regulValveNameComboBox.Text = String.IsNullOrEmpty(this.config.RegulValveName) ? "---" : this.config.RegulValveName;
            this.fixedRVNameComboBox.Text = String.IsNullOrEmpty(this.config.FixedRVName) ? "---" : this.config.FixedRVName;
            this.fixedRVPositionTextBox.Text = this.config.FixedRVPosition.ToString("F0");
            this.storedPosReuseCheckBox.Checked = config.StoredPositionReuse;
            this.flowStableSecTextBox.Text = config.FlowStableSec.ToString();
        }

        public void Unlock()
        {
            this.nameTextBox.Enabled = true;
            this.categoryComboBox.Enabled = true;
            this.regulValveNameComboBox.Enabled = true;
            this.fixedRVNameComboBox.Enabled = true;
            this.fixedRVPositionTextBox.Enabled = true;
            this.storedPosReuseCheckBox.Enabled = true;
            this.flowStableSecTextBox.Enabled = true;
        }

        /// <summary>
        /// Runs every check and appends one line per problem to message, so several problems are
        /// reported together. The returned flags carry InvalidCfg if any check failed.
        /// </summary>
        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            CfgUpdateFlags flags = CfgUpdateFlags.NoRestart;

            // Category
            if (!(this.categoryComboBox.Text.Equals(ValveCategory.Feeding.ToString()) ||
                    this.categoryComboBox.Text.Equals(ValveCategory.Output.ToString())))
            {
                flags |= CfgUpdateFlags.InvalidCfg;
                message += Environment.NewLine + "Invalid 'Category'";
            }

            // Regulation ValveName
            if (!this.regulValveNameComboBox.Items.Contains(this.regulValveNameComboBox.Text))
            {
                flags |= CfgUpdateFlags.InvalidCfg;
                message += Environment.NewLine + "Invalid 'Regulation valve'";
            }

            // Fixed Regulation ValveName
            if (!this.fixedRVNameComboBox.Items.Contains(this.fixedRVNameComboBox.Text))
            {
                flags |= CfgUpdateFlags.InvalidCfg;
                message += Environment.NewLine + "Invalid 'Fixed reg. valve'";
            }

            // Fixed Regulation ValvePosition [%]
            int iTmp;
            // Only whole numbers are accepted. "50" passes, while "50.5" or "120" add the position
            // message.
            if (!int.TryParse(this.fixedRVPositionTextBox.Text, out iTmp) || iTmp < 0 || iTmp > 100)
            {
                flags |= CfgUpdateFlags.InvalidCfg;
                message += Environment.NewLine + "'Fixed RV position' should be between 0 and 100 %";
            }

            // Stable time [s]
            if (!int.TryParse(this.flowStableSecTextBox.Text, out iTmp) || iTmp < 0 || iTmp > 60)
            {
                flags |= CfgUpdateFlags.InvalidCfg;
                message += Environment.NewLine + "'Flow stable' should be between 0 and 60 sec";
            }

            return flags;
        }

        /// <summary>
        /// Assumes VerifyCfg has passed, because int.Parse below throws on text VerifyCfg would
        /// reject, such as an empty position box. Each field is compared with the config and
        /// written only when it differs, which adds CfgUpdated. Unchanged input therefore returns
        /// just NoRestart.
        /// </summary>
        public CfgUpdateFlags UpdateCfg()
        {
            CfgUpdateFlags flags = CfgUpdateFlags.NoRestart;

            if (this.config == null)
            {
                return CfgUpdateFlags.UpdateFailed;
            }

            // name
            if (!this.config.Name.Equals(this.nameTextBox.Text))
            {
                this.config.Name = this.nameTextBox.Text;
                flags |= CfgUpdateFlags.CfgUpdated;
            }

            // category
            ValveCategory eTmp;
            if (this.categoryComboBox.Text.Equals(ValveCategory.Feeding.ToString()))
            {
                eTmp = ValveCategory.Feeding;
            }
            else if (this.categoryComboBox.Text.Equals(ValveCategory.Output.ToString()))
            {
                eTmp = ValveCategory.Output;
            }
            else
            {
                // Reached only with category text that VerifyCfg rejects. None is then stored if
                // it differs from the current category.
                eTmp = ValveCategory.None;
            }
            if (eTmp != this.config.Category)
            {
                this.config.Category = eTmp;
                flags |= CfgUpdateFlags.CfgUpdated;
            }

            // regulation valve name
            string sTmp = this.regulValveNameComboBox.Text.Equals("---") ? String.Empty : this.regulValveNameComboBox.Text;
            if (!this.config.RegulValveName.Equals(sTmp))
            {
                this.config.RegulValveName = sTmp;
                flags |= CfgUpdateFlags.CfgUpdated;
            }

            // fixed regulation valve name and position
            sTmp = this.fixedRVNameComboBox.Text.Equals("---") ? String.Empty : this.fixedRVNameComboBox.Text;
            if (!this.config.FixedRVName.Equals(sTmp))
            {
                this.config.FixedRVName = sTmp;
                flags |= CfgUpdateFlags.CfgUpdated;
            }
            int iTmp = int.Parse(this.fixedRVPositionTextBox.Text);
            if (this.config.FixedRVPosition != iTmp)
            {
                this.config.FixedRVPosition = iTmp;
                flags |= CfgUpdateFlags.CfgUpdated;
            }

            // stored position re-use
            bool bTmp = this.storedPosReuseCheckBox.Checked;
            if (this.config.StoredPositionReuse != bTmp)
            {
                this.config.StoredPositionReuse = bTmp;
                flags |= CfgUpdateFlags.CfgUpdated;
            }

            // flow stable time
            iTmp = int.Parse(this.flowStableSecTextBox.Text);
            if (config.FlowStableSec != iTmp)
            {
                config.FlowStableSec = iTmp;
                flags |= CfgUpdateFlags.CfgUpdated;
            }

            return flags;
        }
    }
}
