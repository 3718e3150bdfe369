/*
 * Edits the settings of a tank selector: its parent output board and the temperature-control
 * component for each of five tank and heating or cooling slots. On Load it fills the lists from
 * the component entries of the hosting ComponentParametersDlg. Components built by the QuidoRS
 * factory are offered as parents, and those of either temperature-controller factory are offered
 * for every slot; then the current config is shown. VerifyCfg accepts only text that is an item of
 * its list, and UpdateCfg writes the choices back with "---" turned into an empty string. The
 * inputs start disabled until Unlock.
 */
using System;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Modbus.QuidoRS;
using MELSAVIA.Rig.Modbus.TempControl.Easytherm;
using MELSAVIA.Rig.Modbus.TempControl.Novus;
using MELSAVIA.UI.Bench.Components;

namespace MELSAVIA.Rig.Modbus.TankSelector
{
    public partial class TankSelectorCfgCtrl : System.Windows.Forms.UserControl, IComponentCfgCtrl
    {
        /// <summary>
        /// Set on Load; null when the control sits on any other form.
        /// </summary>
        ComponentParametersDlg parent = null;
        TankSelectorCfg config;
        public bool ShowMore { get { return false; } }
        public IComponentCfg Config
        {
            get { return config; }
            // Setting redraws at once; a value of another type leaves config null, so Redraw shows
            // nothing.
            set { config = value as TankSelectorCfg; Redraw(); }
        }

        public TankSelectorCfgCtrl()
        {
            InitializeComponent();
        }

        private void TankSelectorCfgCtrl_Load(object sender, EventArgs e)
        {
            parent = ParentForm as ComponentParametersDlg;
            // Without that dialog the lists stay empty and Redraw is not called from here.
            if (parent == null)
                return;

            //"---" means that no resourse will be used
            hotHeatingComboBox.Items.Add("---");
            hotCoolingComboBox.Items.Add("---");
            warmHeatingComboBox.Items.Add("---");
            warmCoolingComboBox.Items.Add("---");
            coldCoolingComboBox.Items.Add("---");

            if (parent.CmpntEntities != null)
                foreach (Config.Entities.Component cmpnt in parent.CmpntEntities)
                {
                    // The factory is looked up by class name for each test; a component whose
                    // factory matches none of the three types is not offered.
                    if (MelsaviaComponents.CmpntFactoryFromClassName(cmpnt.ClassName) is QuidoRS.Factory)
                        parentNameComboBox.Items.Add(cmpnt.Name);

                    // The temp control for any tank can be any device
                    if (MelsaviaComponents.CmpntFactoryFromClassName(cmpnt.ClassName) is TempControl.Easytherm.Factory)
                    {
                        hotHeatingComboBox.Items.Add(cmpnt.Name);
                        hotCoolingComboBox.Items.Add(cmpnt.Name);
                        warmHeatingComboBox.Items.Add(cmpnt.Name);
                        warmCoolingComboBox.Items.Add(cmpnt.Name);
                        coldCoolingComboBox.Items.Add(cmpnt.Name);
                    }

                    // The temp control for any tank can be any device
                    if (MelsaviaComponents.CmpntFactoryFromClassName(cmpnt.ClassName) is TempControl.Novus.Factory)
                    {
                        hotHeatingComboBox.Items.Add(cmpnt.Name);
                        hotCoolingComboBox.Items.Add(cmpnt.Name);
                        warmHeatingComboBox.Items.Add(cmpnt.Name);
                        warmCoolingComboBox.Items.Add(cmpnt.Name);
                        coldCoolingComboBox.Items.Add(cmpnt.Name);
                    }

                }
            // Redraws once the lists are filled, since Config may have been set before Load.
            Redraw();
        }

        public void Closing()
        { }

        private void Redraw()
        {
            // Empty config fields show as "---", the same marker UpdateCfg turns back into an
            // empty string.
            if (config == null)
                return;

            componentNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
            parentNameComboBox.Text = string.IsNullOrEmpty(config.ParentName) ? "---" : config.ParentName;
            hotHeatingComboBox.Text = string.IsNullOrEmpty(config.HotWaterHeating) ? "---" : config.HotWaterHeating;
            hotCoolingComboBox.Text = string.IsNullOrEmpty(config.HotWaterCooling) ? "---" : config.HotWaterCooling;
            warmHeatingComboBox.Text = string.IsNullOrEmpty(config.WarmWaterHeating) ? "---" : config.WarmWaterHeating;
            warmCoolingComboBox.Text = string.IsNullOrEmpty(config.WarmWaterCooling) ? "---" : config.WarmWaterCooling;
            coldCoolingComboBox.Text = string.IsNullOrEmpty(config.ColdWaterCooling) ? "---" : config.ColdWaterCooling;
        }

        /// <summary>
        /// Enables the name and all six lists; nothing here disables them again.
        /// </summary>
        public void Unlock()
        {
            nameTextBox.Enabled = true;
            parentNameComboBox.Enabled = true;
            hotHeatingComboBox.Enabled = true;
            hotCoolingComboBox.Enabled = true;
            warmHeatingComboBox.Enabled = true;
            warmCoolingComboBox.Enabled = true;
            coldCoolingComboBox.Enabled = true;
        }

        public global::Common.CfgUpdateFlags VerifyCfg(ref string message)
        {
            // Zero means valid. Each failing list adds InvalidParameters and its own line to
            // message, so one call reports every bad field. Items.Contains compares the typed text
            // with the list items, so a misspelt component name fails.
            global::Common.CfgUpdateFlags retVal = 0;

            if (!parentNameComboBox.Items.Contains(parentNameComboBox.Text))
            {
                retVal |= global::Common.CfgUpdateFlags.InvalidParameters;
                message += Environment.NewLine + "Invalid 'Parent name'";
            }

            if (!hotHeatingComboBox.Items.Contains(hotHeatingComboBox.Text))
            {
                retVal |= global::Common.CfgUpdateFlags.InvalidParameters;
                message += Environment.NewLine + "Invalid 'Hot water heating'";
            }

            if (!hotCoolingComboBox.Items.Contains(hotCoolingComboBox.Text))
            {
                retVal |= global::Common.CfgUpdateFlags.InvalidParameters;
                message += Environment.NewLine + "Invalid 'Hot water cooling'";
            }

            if (!warmHeatingComboBox.Items.Contains(warmHeatingComboBox.Text))
            {
                retVal |= global::Common.CfgUpdateFlags.InvalidParameters;
                message += Environment.NewLine + "Invalid 'Warm water heating'";
            }

            if (!warmCoolingComboBox.Items.Contains(warmCoolingComboBox.Text))
            {
                retVal |= global::Common.CfgUpdateFlags.InvalidParameters;
                message += Environment.NewLine + "Invalid 'Warm water cooling'";
            }

            if (!coldCoolingComboBox.Items.Contains(coldCoolingComboBox.Text))
            {
                retVal |= global::Common.CfgUpdateFlags.InvalidParameters;
                message += Environment.NewLine + "Invalid 'Cold water cooling'";
            }

            return retVal;
        }

        public global::Common.CfgUpdateFlags UpdateCfg()
        {
            // Returned for every non-null config, whether or not any value changed.
            global::Common.CfgUpdateFlags retVal = global::Common.CfgUpdateFlags.PossibilyUpdatedForLizard;

            // Without a config nothing is written.
            if (config == null)
                return global::Common.CfgUpdateFlags.InvalidParameters;

            config.Name = nameTextBox.Text;
            // "---" in any list is stored as an empty string, the reverse of Redraw.
            config.ParentName = parentNameComboBox.Text.Equals("---") ? string.Empty : parentNameComboBox.Text;
            config.HotWaterHeating = hotHeatingComboBox.Text.Equals("---") ? string.Empty : hotHeatingComboBox.Text;
            config.HotWaterCooling = hotCoolingComboBox.Text.Equals("---") ? string.Empty : hotCoolingComboBox.Text;
            config.WarmWaterHeating = warmHeatingComboBox.Text.Equals("---") ? string.Empty : warmHeatingComboBox.Text;
            config.WarmWaterCooling = warmCoolingComboBox.Text.Equals("---") ? string.Empty : warmCoolingComboBox.Text;
            config.ColdWaterCooling = coldCoolingComboBox.Text.Equals("---") ? string.Empty : coldCoolingComboBox.Text;
            
            return retVal;
        }
    }
}
