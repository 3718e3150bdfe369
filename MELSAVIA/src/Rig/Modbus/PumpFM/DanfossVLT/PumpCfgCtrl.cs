namespace MELSAVIA.Rig.Modbus.PumpFM.DanfossVLT
{
    using global::Common;
    using MELSAVIA.Rig.Generic;
    using System;
    using System.Windows.Forms;
    using MELSAVIA.UI.Bench.Components;

    /// <summary>User control able to edit the configuration of the <see cref="Pump"/>.
    /// </summary>
    public partial class PumpCfgCtrl : UserControl, IComponentCfgCtrl
    {
        /// <summary>
        /// Set on load to the owning form only when that form is a ComponentParametersDlg; stays
        /// null otherwise and the lists below are then left empty.
        /// </summary>
        ComponentParametersDlg parent;
        private PumpCfg config = null;
        /// <summary>Whether this control should show the 'more options' button.
        /// </summary>
        /// <remarks>This control does not have 'more options'.
        /// </remarks>
        public bool ShowMore { get { return false; } }

        /// <summary>Runtime configuration currently used by the control.
        /// </summary>
        /// <remarks>This configuration is essentially the configuration of the component. The
        /// property <see cref="IComponentCfgCtrl.Config" /> should be set before the realization of
        /// any of the actions (<c>Closing</c>, <c>UpdateCfg</c>, etc.) otherwise these actions make
        /// no sense and are not performed.
        /// </remarks>
        public IComponentCfg Config
        {
            get
            {
                return this.config;
            }

            set
            {
                // A configuration of any other type becomes null here, and Redraw and UpdateCfg
                // then do nothing.
                this.config = value as PumpCfg;
                Redraw();
            }
        }

        /// <summary>Initializes a class new instance.
        /// </summary>
        /// <remarks>Initializes a class new instance by making the necessary calls to the auto-generated
        /// method <see cref="InitializeComponent"/>. Nothing else.
        /// </remarks>
        public PumpCfgCtrl()
        {
            InitializeComponent();
        }

        private void PumpCfgCtrl_Load(object sender, EventArgs e)
        {
            // The parent list is filled only from the dialog's entities, so a control hosted
            // elsewhere offers no parents and VerifyCfg rejects any parent name.
            parent = this.ParentForm as ComponentParametersDlg;
            if (parent == null) return;
            if (parent.CmpntEntities != null)
                foreach (Config.Entities.Component cmpnt in parent.CmpntEntities)
                    if (MelsaviaComponents.CmpntFactoryFromClassName(cmpnt.ClassName) is Common.Factory)
                        parentNameComboBox.Items.Add(cmpnt.Name);
            // Walks every unit value below Unit.N and keeps only those that measure time, so the
            // units box lists time units only.
            for (Unit ss = Unit.Second; ss < Unit.N; ++ss)
                if (Units.IsQuantity(ss, Quantity.Time))
                    unitsComboBox.Items.Add(ss.ToString());
            // Redraw runs again after the lists are filled, since the Config setter may have run
            // before load while the combo boxes were still empty.
            Redraw();
        }

        /// <summary>Performs the closing actions when a configuration is closing.
        /// </summary>
        /// <remarks>Nothing should be expected from the caller of this procedure. Any action is carried
        /// out, subjectively, by the control itself. No action is expected to be performed on returning
        /// of this procedure. This procedure actually does nothing.
        /// </remarks>
        public void Closing()
        {
        }

        private void Redraw()
        {
            // Without a configuration the fields keep whatever they last showed.
            if (config == null) return;
            componentNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
            // An empty parent is shown as "---"; UpdateCfg maps "---" back to an empty string, so
            // both places must use the same marker.
            parentNameComboBox.Text = string.IsNullOrEmpty(config.ParentName) ? "---" : config.ParentName;
            bitPositionTextBox.Text = config.BitNr.ToString();
            delayTextBox.Text = config.Delay.ToString();
            modbusAddressTextBox.Text = config.ModbusAddress.ToString();
            formatTextBox.Text = config.SetpFormat;
            unitsComboBox.Text = config.SetpUnit.ToString();
        }

        /// <summary>Unlocks controls for text input.
        /// </summary>
        /// <remarks>This method should be used only when dealing with new component configurations
        /// which do have a factory. When the configuration being dealt with comes from the database and
        /// has a factory yet (<see cref="ComponentCfgBase.CreateFromDbEntity"/>), this method should not
        /// be called.
        /// </remarks>
        public void Unlock()
        {
            nameTextBox.Enabled = true;
            parentNameComboBox.Enabled = true;
            bitPositionTextBox.Enabled = true;
            delayTextBox.Enabled = true;
            modbusAddressTextBox.Enabled = true;
            formatTextBox.Enabled = true;
            unitsComboBox.Enabled = true;
        }

        /// <summary>Returns result of verification of valid configuration provided.
        /// </summary>
        /// <param name="message">If the component is to be accepted by the calling form, is empty.
        /// Otherwise this argument contains direction(s) of what is supposed to be changed for the
        /// component to be accepted.
        /// </param>
        /// <returns>Result of the verification.
        /// </returns>
        /// <remarks>The calling form invokes this function for each component being edited by controls
        /// of this particular type. If <see cref="CfgUpdateFlags.CfgIsValid"/> is returned, the
        /// component is supposed to be accepted as it is. In all other cases this function appends
        /// the appropriate warning message.
        /// </remarks>
        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            CfgUpdateFlags result = 0;
            // "---" is never added to the items, so a configuration shown with no parent fails
            // this check until a parent is picked.
            if (!parentNameComboBox.Items.Contains(parentNameComboBox.Text))
            {
                result |= CfgUpdateFlags.ChangesPending;
                message += Environment.NewLine + "Invalid 'Parent Name'";
            }
            int num;
            // Accepts 0 to 127 inclusive, for example 127 passes and 128 fails.
            if (!int.TryParse(bitPositionTextBox.Text, out num) || num < 0 || num >= 128)
            {
                result |= CfgUpdateFlags.ChangesPending;
                message += Environment.NewLine + "'Bit Position' should be between 0 and 127";
            }
            // Delay is accepted from 0 to 300 inclusive; the label gives its unit as seconds.
            if (!int.TryParse(delayTextBox.Text, out num) || num < 0 || num > 300)
            {
                result |= CfgUpdateFlags.ChangesPending;
                message += Environment.NewLine + "'Delay' is not valid";
            }
            // The range 0 to 254 keeps the later byte cast in UpdateCfg lossless.
            if (!int.TryParse(modbusAddressTextBox.Text, out num) || num < 0 || num > 254)
            {
                result |= CfgUpdateFlags.ChangesPending;
                message += Environment.NewLine + "'Modbus Address' should be between 0 and 254";
            }
            if (!unitsComboBox.Items.Contains(unitsComboBox.Text))
            {
                result |= CfgUpdateFlags.ChangesPending;
                message += Environment.NewLine + "Invalid 'Units'";
            }
            // Returns zero when every field passes; each failing field adds ChangesPending and one
            // line to the message.
            return result;
        }

        /// <summary>Updates the configuration as indicated by the control.
        /// </summary>
        /// <returns><see cref="CfgUpdateFlags.CfgChanged"/> when the configuration has been updated.
        /// </returns>
        /// <remarks>This function can be called only after <see cref="VerifyCfg"/> has returned
        /// <see cref="CfgUpdateFlags.CfgIsValid"/>. The calling form invokes this function
        /// for each component being edited by controls of this particular type.
        /// </remarks>
        public CfgUpdateFlags UpdateCfg()
        {
            CfgUpdateFlags result = CfgUpdateFlags.CfgChanged;
            // Returns before touching any field when no configuration is set, so nothing is
            // written.
            if (config == null) return CfgUpdateFlags.ChangesPending;
            config.Name = nameTextBox.Text;
            config.ParentName = parentNameComboBox.Text.Equals("---") ? string.Empty : parentNameComboBox.Text;
            // int.Parse throws on text that VerifyCfg would reject, so this must run only after a
            // passing verification.
            config.BitNr = int.Parse(bitPositionTextBox.Text);
            config.Delay = int.Parse(delayTextBox.Text);
            // The byte cast is lossless only because VerifyCfg limited the address to 0 to 254.
            config.ModbusAddress = (byte)int.Parse(modbusAddressTextBox.Text);
            config.SetpFormat = formatTextBox.Text;
            // Falls back to seconds when the text matches no unit name, for example if the units
            // box was left empty.
            config.SetpUnit = Unit.Second;
            for (Unit ss = Unit.Second; ss < Unit.N; ++ss)
                if (unitsComboBox.Text == ss.ToString())
                {
                    config.SetpUnit = ss;
                    break;
                }
            return result;
        }
    }
}
