using System;
using System.Windows.Forms;
using MELSAVIA.Rig.Generic;
using MELSAVIA.UI.Bench.Components;
using CfgUpdateFlags = global::Common.CfgUpdateFlags;

namespace MELSAVIA.Rig.Modbus.QuidoRS
{
    /// <summary>
    /// Edits a <see cref="QuidoRSCfg"/>: name, parent Modbus line, bus address, variant, input
    /// polling and watchdog bit.
    /// </summary>
    public partial class QuidoRSCfgCtrl : UserControl, IComponentCfgCtrl
    {
        /// <summary>
        /// Set on load when the control sits in a ComponentParametersDlg; the parent list comes
        /// from that dialog's entities.
        /// </summary>
        private ComponentParametersDlg parent;
        private QuidoRSCfg config;

        public bool ShowMore { get { return false; } }

        public IComponentCfg Config
        {
            get { return config; }
            set
            {
                config = value as QuidoRSCfg;
                Redraw();
            }
        }

        public QuidoRSCfgCtrl()
        {
            InitializeComponent();
            for (QuidoVariant v = 0; v < QuidoVariant.Count; v++)
                variantComboBox.Items.Add(v.ToString());
        }

        private void QuidoRSCfgCtrl_Load(object sender, EventArgs e)
        {
            // Only Modbus lines can be parents of the board.
            parent = ParentForm as ComponentParametersDlg;
            if (parent == null) return;
            if (parent.CmpntEntities != null)
                foreach (Config.Entities.Component cmpnt in parent.CmpntEntities)
                    if (MelsaviaComponents.CmpntFactoryFromClassName(cmpnt.ClassName) is Common.Factory)
                        parentNameComboBox.Items.Add(cmpnt.Name);
            Redraw();
        }

        public void Closing()
        {
        }

        private void Redraw()
        {
            if (config == null) return;
            componentNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
            parentNameComboBox.Text = string.IsNullOrEmpty(config.ParentName) ? "---" : config.ParentName;
            modbusAddressTextBox.Text = config.ModbusAddress.ToString();
            variantComboBox.Text = config.Variant.ToString();
            readInputsCheckBox.Checked = config.ReadInputs;
            watchdogCheckBox.Checked = config.WatchdogEnabled;
            watchdogBitTextBox.Text = config.WatchdogBitNr.ToString();
        }

        /// <summary>
        /// The designer creates the fields disabled; a new configuration unlocks them.
        /// </summary>
        public void Unlock()
        {
            nameTextBox.Enabled = true;
            parentNameComboBox.Enabled = true;
            modbusAddressTextBox.Enabled = true;
            variantComboBox.Enabled = true;
            readInputsCheckBox.Enabled = true;
            watchdogCheckBox.Enabled = true;
            watchdogBitTextBox.Enabled = true;
        }

        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            CfgUpdateFlags result = CfgUpdateFlags.None;
            if (string.IsNullOrEmpty(nameTextBox.Text))
            {
                result |= CfgUpdateFlags.Error;
                message += Environment.NewLine + "'Name' is empty";
            }
            if (!parentNameComboBox.Items.Contains(parentNameComboBox.Text))
            {
                result |= CfgUpdateFlags.Error;
                message += Environment.NewLine + "Invalid 'Parent Name'";
            }
            int num;
            // 0 is the broadcast address, so a board has 1 to 247.
            if (!int.TryParse(modbusAddressTextBox.Text, out num) || num < 1 || num > 247)
            {
                result |= CfgUpdateFlags.Error;
                message += Environment.NewLine + "'Modbus Address' should be between 1 and 247";
            }
            if (!variantComboBox.Items.Contains(variantComboBox.Text))
            {
                result |= CfgUpdateFlags.Error;
                message += Environment.NewLine + "Invalid 'Variant'";
            }
            // The outputs are written as 16 bits, so the watchdog bit is one of them.
            if (!int.TryParse(watchdogBitTextBox.Text, out num) || num < 0 || num > 15)
            {
                result |= CfgUpdateFlags.Error;
                message += Environment.NewLine + "'Watchdog Bit' should be between 0 and 15";
            }
            return result;
        }

        /// <summary>
        /// To be called after VerifyCfg has found the fields valid.
        /// </summary>
        public CfgUpdateFlags UpdateCfg()
        {
            if (config == null) return CfgUpdateFlags.None;
            config.Name = nameTextBox.Text;
            config.ParentName = parentNameComboBox.Text.Equals("---") ? string.Empty : parentNameComboBox.Text;
            config.ModbusAddress = (byte)int.Parse(modbusAddressTextBox.Text);
            config.Variant = (QuidoVariant)Enum.Parse(typeof(QuidoVariant), variantComboBox.Text);
            config.ReadInputs = readInputsCheckBox.Checked;
            config.WatchdogEnabled = watchdogCheckBox.Checked;
            config.WatchdogBitNr = int.Parse(watchdogBitTextBox.Text);
            return CfgUpdateFlags.CfgChanged;
        }
    }
}
