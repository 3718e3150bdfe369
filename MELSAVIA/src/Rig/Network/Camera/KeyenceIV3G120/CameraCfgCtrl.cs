/*
 * Settings panel for one camera component. Assigning Config or loading the control fills the
 * fields from a CameraCfg, and the parent list offers only components whose factory is the FTP
 * adapter factory. Unlock makes the fields editable, VerifyCfg checks them and UpdateCfg writes
 * them back and raises a change event. VerifyCfg should run first, because UpdateCfg parses the
 * address with int.Parse, which throws on non-numeric text.
 */
using System;
using System.Windows.Forms;
using Common;
using MELSAVIA.UI.Bench.Components;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Network.AdapterFTP;
using Config.Entities;

namespace MELSAVIA.Rig.Network.Camera.KeyenceIV3G120
{
    public partial class CameraCfgCtrl : UserControl, IComponentCfgCtrl
    {
        #region Fields

        private ComponentParametersDlg parent;
        private CameraCfg config;

        #endregion

        #region Accessors

        public bool ShowMore
        {
            get
            {
                return false;
            }
        }

        public IComponentCfg Config
        {
            get { return config; }
            set
            {
                // A value that is not a CameraCfg is stored as null, and Redraw then leaves the
                // fields as they are.
                config = value as CameraCfg;
                Redraw();
            }
        }

        #endregion

        #region Constructors

        public CameraCfgCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The parent list is filled only when the hosting form is a ComponentParametersDlg;
        /// otherwise Load returns before Redraw and the list stays empty, so VerifyCfg rejects
        /// every parent name.
        /// </summary>
        private void CameraCfgCtrl_Load(object sender, EventArgs e)
        {
            Localize();
            parent = ParentForm as ComponentParametersDlg;
            if (parent == null)
            {
                return;
            }
            if (parent.CmpntEntities != null)
            {
                foreach (global::Config.Entities.Component common in parent.CmpntEntities)
                {
                    IComponentFactory newCfgFactory = MelsaviaComponents.CmpntFactoryFromClassName(common.ClassName);
                    if (newCfgFactory is AdapterFTP.Factory)
                    {
                        parentNameComboBox.Items.Add(common.Name);
                    }
                }
            }
            Redraw();
        }

        private void Localize()
        {

            nameLabel.Text = Resources.Strings.Name;
            parentNameLabel.Text = Resources.Strings.Parent_name;
            hwAddressLabel.Text = Resources.Strings.Serial_number;
        }
        #endregion

        #region Methods

        public void Closing()
        {
        }

        void Redraw()
        {
            if (config == null)
            {
                return;
            }
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
            // "---" stands for no parent; UpdateCfg turns it back into an empty name.
            parentNameComboBox.Text = string.IsNullOrEmpty(config.ParentName) ? @"---" : config.ParentName;
            hwAddressTextBox.Text = config.HardwareAddress.ToString();
        }

        public void Unlock()
        {
            nameTextBox.Enabled = true;
            parentNameComboBox.Enabled = true;
            hwAddressTextBox.Enabled = true;
        }

        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            CfgUpdateFlags returnAction = CfgUpdateFlags.NONE;
            if (!parentNameComboBox.Items.Contains(parentNameComboBox.Text))
            {
                returnAction |= CfgUpdateFlags.ERR_NOT_VALID;
                message += Environment.NewLine + string.Format(Resources.Strings.Invalid_0, parentNameLabel.Text);
            }
            int address;
            // The address must parse as an integer whose last two decimal digits are at most 63:
            // 1263 passes and 1264 fails.
            if (!int.TryParse(hwAddressTextBox.Text, out address) || (address % 100) > 63)
            {
                returnAction |= CfgUpdateFlags.ERR_NOT_VALID;
                message += Environment.NewLine + string.Format(Resources.Strings.Invalid_0, hwAddressLabel.Text);
            }
            return returnAction;
        }

        public CfgUpdateFlags UpdateCfg()
        {
            CfgUpdateFlags returnAction = CfgUpdateFlags.NONE;

            if (config == null)
            {
                return CfgUpdateFlags.ERR_NOT_VALID;
            }

            string parentName = (parentNameComboBox.Text.Equals(@"---")) ? string.Empty : parentNameComboBox.Text;
            int address = int.Parse(hwAddressTextBox.Text);

            // If any of the three values differs, all three are written and the result becomes
            // CFG_CHANGED with CORE_SYNC_CHANGED; otherwise NONE is returned and no event is
            // raised.
            if (config.Name != nameTextBox.Text
                || config.ParentName != parentName
                || config.HardwareAddress != address)
            {
                config.Name = nameTextBox.Text;
                config.ParentName = parentName;
                config.HardwareAddress = address;
                returnAction = CfgUpdateFlags.CFG_CHANGED | CfgUpdateFlags.CORE_SYNC_CHANGED;
            }
            if ((returnAction & CfgUpdateFlags.CFG_CHANGED) != CfgUpdateFlags.NONE)
            {
                // The change is announced through the static Camera.OnCfgChange with this control
                // as sender and the updated config.
                Camera.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.CfgChange, config));
            }
            return returnAction;
        }

        #endregion
    }
}
