/*
 * Editing control for the pump tandem configuration. On load it fills both combo boxes with the
 * names of components whose factory is a pump type, tandems included. Redraw shows the config with
 * "---" for an unset pump, Unlock enables the fields, VerifyCfg rejects names not in the lists,
 * and UpdateCfg writes the fields back.
 */
using System.Xml.Serialization;
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.BuiltIn.PumpTandem
{
    public partial class PumpCfgCtrl : System.Windows.Forms.UserControl, IComponentCfgCtrl
    {
        public bool ShowMore { get { return false; } }
        private UI.Bench.Components.ComponentParametersDlg parentDlg;
        private PumpCfg config;
        public IComponentCfg Config
        {
            get { return config; }
            // A value that is not a PumpCfg becomes null, and Redraw then leaves the fields as
            // they are.
            set { config = value as PumpCfg; Redraw(); }
        }

        public PumpCfgCtrl()
        {
            InitializeComponent();
        }
        void PumpCfgCtrl_Load(object sender, System.EventArgs e)
        {
            parentDlg = ParentForm as UI.Bench.Components.ComponentParametersDlg;
            // Outside a ComponentParametersDlg the lists stay empty, so VerifyCfg reports both
            // pumps invalid.
            if (parentDlg == null)
                return;
            if (parentDlg.CmpntEntities != null)
            {
                foreach (Config.Entities.Component component in parentDlg.CmpntEntities)
                {
                    // The factory class decides eligibility, covering built-in, VLT2800, Modbus
                    // Danfoss and tandem pumps. Each name is added to both lists.
                    if (MelsaviaComponents.CmpntFactoryFromClassName(component.ClassName) is MELSAVIA.Rig.BuiltIn.Pump.PumpFactory
                        ||
                        MelsaviaComponents.CmpntFactoryFromClassName(component.ClassName) is Danfoss.VLT2800.PumpFactory 
                        ||
                        MelsaviaComponents.CmpntFactoryFromClassName(component.ClassName) is Modbus.PumpFM.DanfossVLT.Factory 
                        ||
                        MelsaviaComponents.CmpntFactoryFromClassName(component.ClassName) is Rig.BuiltIn.PumpTandem.PumpFactory)
                    {
                        pump1ComboBox.Items.Add(component.Name);
                        pump2ComboBox.Items.Add(component.Name);
                    }
                }
            }
            // Redraw runs after the lists are filled, so the configured names show against
            // populated items.
            Redraw();
        }
        // if the component window is closed without using the OK or Cancel buttons - call this method
        public void Closing() { }
        void Redraw()
        {
            if (config == null)
                return;
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
            pump1ComboBox.Text = string.IsNullOrEmpty(config.Pump1) ? "---" : config.Pump1;
            pump2ComboBox.Text = string.IsNullOrEmpty(config.Pump2) ? "---" : config.Pump2;
        }
        public void Unlock()
        {
            nameTextBox.Enabled = true;
            pump1ComboBox.Enabled = true;
            pump2ComboBox.Enabled = true;
        }
        // Verify that the values (contained in the current control(s)) are valid
        // Update the message parameter with error description if validation fails 
        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            CfgUpdateFlags res = CfgUpdateFlags.NoChange;
            
            // "---" is never added as an item, so an unset pump fails here unless a component is
            // actually named "---".
            if (!pump1ComboBox.Items.Contains(pump1ComboBox.Text))      { res |= CfgUpdateFlags.Wrong; message += System.Environment.NewLine + "Invalid 'Pump 1'"; }
            if (!pump2ComboBox.Items.Contains(pump2ComboBox.Text))      { res |= CfgUpdateFlags.Wrong; message += System.Environment.NewLine + "Invalid 'Pump 2'"; }
            return res;
        }
        public CfgUpdateFlags UpdateCfg()
        {
            // When a config is present the result is always Changed; values are not compared with
            // the previous ones.
            CfgUpdateFlags res = CfgUpdateFlags.Changed;
            if (config == null)
                return CfgUpdateFlags.Wrong;

            config.Name = nameTextBox.Text;
            // The "---" placeholder maps back to an empty string, the config's marker for an unset
            // pump.
            config.Pump1 = pump1ComboBox.Text.Equals("---") ? string.Empty : pump1ComboBox.Text;
            config.Pump2 = pump2ComboBox.Text.Equals("---") ? string.Empty : pump2ComboBox.Text;

            return res;
        }
    }
}
