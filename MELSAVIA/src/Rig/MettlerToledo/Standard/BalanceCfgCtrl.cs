/*
 * Edits one balance configuration in a Windows Forms panel by copying a BalanceCfg into text boxes
 * and combo boxes, then validating the typed values and writing them back. The Config setter binds
 * the object and calls Redraw. The Load handler fills the component lists from the parent
 * ComponentParametersDlg and calls Redraw again so the lists can show the bound names. Unlock
 * makes the inputs editable. VerifyCfg collects every problem into one message, and UpdateCfg then
 * parses the same texts without fallbacks, so callers must run VerifyCfg first. All methods share
 * the config and parent fields.
 */
using System;
using System.Windows.Forms;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.UI.Bench.Components;
using MELSAVIA.Rig.BuiltIn.Valve;
using MELSAVIA.Rig.DataContainer.Evaporation;
using Component = Config.Entities.Component;

// symbols: MELSAVIA.Rig.MettlerToledo.Standard.BalanceCfgCtrl
// symbols: MELSAVIA.Rig.MettlerToledo.Standard.BalanceCfgCtrl.ShowMore
// symbols: MELSAVIA.Rig.MettlerToledo.Standard.BalanceCfgCtrl.Config
// symbols: MELSAVIA.Rig.MettlerToledo.Standard.BalanceCfgCtrl.GetParityIx
// symbols: MELSAVIA.Rig.MettlerToledo.Standard.BalanceCfgCtrl.GetParity
// symbols: MELSAVIA.Rig.MettlerToledo.Standard.BalanceCfgCtrl.GetStopBitsIx
// symbols: MELSAVIA.Rig.MettlerToledo.Standard.BalanceCfgCtrl.GetStopBits
// symbols: MELSAVIA.Rig.MettlerToledo.Standard.BalanceCfgCtrl.GetHandshakeIx
// symbols: MELSAVIA.Rig.MettlerToledo.Standard.BalanceCfgCtrl.GetHandshake
// symbols: MELSAVIA.Rig.MettlerToledo.Standard.BalanceCfgCtrl.BalanceCfgCtrl
// symbols: MELSAVIA.Rig.MettlerToledo.Standard.BalanceCfgCtrl.BalanceCfgCtrl_Load
// symbols: MELSAVIA.Rig.MettlerToledo.Standard.BalanceCfgCtrl.Closing
// symbols: MELSAVIA.Rig.MettlerToledo.Standard.BalanceCfgCtrl.Redraw
// symbols: MELSAVIA.Rig.MettlerToledo.Standard.BalanceCfgCtrl.Unlock
// symbols: MELSAVIA.Rig.MettlerToledo.Standard.BalanceCfgCtrl.VerifyCfg
// symbols: MELSAVIA.Rig.MettlerToledo.Standard.BalanceCfgCtrl.UpdateCfg
// symbols: MELSAVIA.Rig.MettlerToledo.Standard.BalanceCfgCtrl.Dispose
// symbols: MELSAVIA.Rig.MettlerToledo.Standard.BalanceCfgCtrl.InitializeComponent

namespace MELSAVIA.Rig.MettlerToledo.Standard
{
    /// <summary>
    /// Settings panel for one balance component. The fields start disabled in the designer and
    /// become editable only after Unlock.
    /// </summary>
    public class BalanceCfgCtrl: UserControl, IComponentCfgCtrl
    {
        /// <summary>
        /// Returns a constant false, so callers of IComponentCfgCtrl get the same answer for every
        /// balance panel.
        /// </summary>
        public bool ShowMore
        {
            get { return false; }
        }

        /// <summary>
        /// Assigning a value that is not a BalanceCfg leaves config null. Redraw then does nothing,
        /// and UpdateCfg reports the balance as invalid.
        /// </summary>
        public IComponentCfg Config
        {
            // Returns the stored BalanceCfg. After a failed cast this is null, not the value that
            // was assigned.
            get { return config; }

            set
            {
                // The as cast yields null instead of throwing when the value is another
                // IComponentCfg type.
                config = value as BalanceCfg;
                // Redraw runs at once, but before Load the combo boxes have no items yet; the Load
                // handler redraws for that reason.
                Redraw();
            }
        }

        int GetParityIx(System.IO.Ports.Parity par)
        {
            if (par == System.IO.Ports.Parity.None)
                return 0;

            if (par == System.IO.Ports.Parity.Even)
                return 0;

            if (par == System.IO.Ports.Parity.Odd)
                return 0;

            return -1;
        }

        /// <summary>
        /// Maps the text shown in the combo box back to the enum by comparing it with the enum's
        /// ToString output. The comparison is exact and case-sensitive.
        /// </summary>
        System.IO.Ports.Parity GetParity(string str)
        {
            if (str.Equals(System.IO.Ports.Parity.None.ToString()))
                return System.IO.Ports.Parity.None;

            if (str.Equals(System.IO.Ports.Parity.Even.ToString()))
                return System.IO.Ports.Parity.Even;

            if (str.Equals(System.IO.Ports.Parity.Odd.ToString()))
                return System.IO.Ports.Parity.Odd;

            // The cast produces a value outside the named Parity members. UpdateCfg does not reach
            // this line for text that VerifyCfg has already matched against the listed items.
            return (System.IO.Ports.Parity)(-1);
        }

        /// <summary>
        /// Maps the four StopBits values in declaration order to 0 through 3, for example One gives
        /// 1 and Two gives 3. Any other value gives -1.
        /// </summary>
        int GetStopBitsIx(System.IO.Ports.StopBits sb)
        {
            if (sb == System.IO.Ports.StopBits.None)
                return 0;

            if (sb == System.IO.Ports.StopBits.One)
                return 1;

            if (sb == System.IO.Ports.StopBits.OnePointFive)
                return 2;

            if (sb == System.IO.Ports.StopBits.Two)
                return 3;

            return -1;
        }

        /// <summary>
        /// Works like GetParity: exact, case-sensitive comparison with each enum name, and a cast
        /// of -1 when nothing matches. It also recognises "None", which the stop-bits list does not
        /// offer, so VerifyCfg rejects that text first.
        /// </summary>
        System.IO.Ports.StopBits GetStopBits(string str)
        {
            if (str.Equals(System.IO.Ports.StopBits.None.ToString()))
                return System.IO.Ports.StopBits.None;

            if (str.Equals(System.IO.Ports.StopBits.One.ToString()))
                return System.IO.Ports.StopBits.One;

            if (str.Equals(System.IO.Ports.StopBits.OnePointFive.ToString()))
                return System.IO.Ports.StopBits.OnePointFive;
            
            if (str.Equals(System.IO.Ports.StopBits.Two.ToString()))
                return System.IO.Ports.StopBits.Two;

            return (System.IO.Ports.StopBits)(-1);
        }

        int GetHandshakeIx(System.IO.Ports.Handshake par)
        {
            if (par == System.IO.Ports.Handshake.None)
                return 0;

            if (par == System.IO.Ports.Handshake.RequestToSend)
                return 0;

            if (par == System.IO.Ports.Handshake.XOnXOff)
                return 0;

            return -1;
        }

        /// <summary>
        /// Same pattern as GetParity for Handshake. The three names it checks are the three entries
        /// the constructor adds to the handshake list.
        /// </summary>
        System.IO.Ports.Handshake GetHandshake(string str)
        {
            if (str.Equals(System.IO.Ports.Handshake.None.ToString()))
                return System.IO.Ports.Handshake.None;

            if (str.Equals(System.IO.Ports.Handshake.RequestToSend.ToString()))
                return System.IO.Ports.Handshake.RequestToSend;

            if (str.Equals(System.IO.Ports.Handshake.XOnXOff.ToString()))
                return System.IO.Ports.Handshake.XOnXOff;

            return (System.IO.Ports.Handshake)(-1);
        }

        /// <summary>
        /// The combo box items are the enum names, in the same order as the checks in the matching
        /// Get methods. UpdateCfg and Redraw both rely on these names matching ToString.
        /// </summary>
        public BalanceCfgCtrl()
        {
            // Must run first because it creates the combo boxes that the following lines fill;
            // before this call those fields are still null.
            InitializeComponent();

            // Relies on ActionA1D running contiguously from Zero up to the Count sentinel.
            for (ActionA1D aa = ActionA1D.Zero; aa < ActionA1D.Count; ++aa)
                afterFirstDrainingComboBox.Items.Add(aa.ToString());

            // Only None, Even and Odd are listed, so VerifyCfg rejects Mark or Space even if typed
            // by hand.
            parityComboBox.Items.Add(System.IO.Ports.Parity.None.ToString());
            parityComboBox.Items.Add(System.IO.Ports.Parity.Even.ToString());
            parityComboBox.Items.Add(System.IO.Ports.Parity.Odd.ToString());

            // StopBits.None is left out of the list, so a configuration holding None is shown by
            // Redraw but fails VerifyCfg until the user picks a listed value.
            stopBitsComboBox.Items.Add(System.IO.Ports.StopBits.One.ToString());
            stopBitsComboBox.Items.Add(System.IO.Ports.StopBits.OnePointFive.ToString());
            stopBitsComboBox.Items.Add(System.IO.Ports.StopBits.Two.ToString());

            handshakeComboBox.Items.Add(System.IO.Ports.Handshake.None.ToString());
            handshakeComboBox.Items.Add(System.IO.Ports.Handshake.RequestToSend.ToString());
            handshakeComboBox.Items.Add(System.IO.Ports.Handshake.XOnXOff.ToString());
        }

        /// <summary>
        /// The component lists depend on the parent dialog, which is known only once the control
        /// sits in a form. That is why they are filled here rather than in the constructor.
        /// </summary>
        void BalanceCfgCtrl_Load(object sender, EventArgs e)
        {
            // The parent is read from ParentForm, which is set only after the control is placed in
            // a form. That is why this lookup happens in Load.
            parent = this.ParentForm as ComponentParametersDlg;
            // Without a ComponentParametersDlg parent the method stops here. The lists stay empty
            // and Redraw is not repeated.
            if (parent == null)
                return;

            // When CmpntEntities is null the "---" entries are not added either, so the
            // evaporation and drain valve checks in VerifyCfg fail.
            if (parent.CmpntEntities != null)
            {
                // "---" is the first entry and stands for "none selected". UpdateCfg stores it as
                // an empty string.
                evaporationComboBox.Items.Add("---");
                drainValveComboBox.Items.Add("---");
                foreach (Component s in parent.CmpntEntities)
                {
                    // Components are sorted by factory type. Valve factories feed the drain valve
                    // list, and the evaporation Factory feeds the evaporation list. Components of
                    // any other type are not listed.
                    IComponentFactory cmpF = MelsaviaComponents.CmpntFactoryFromClassName(s.ClassName);
                    // If CmpntFactoryFromClassName returns null, both is tests are false and the
                    // component is skipped.
                    if (cmpF is ValveFactory)
                        drainValveComboBox.Items.Add(s.Name);
                    else if (cmpF is Factory)
                        evaporationComboBox.Items.Add(s.Name);
                }
            }

            // Only units whose quantity is mass are offered. The loop assumes Unit runs
            // contiguously from Celsius to the Count sentinel.
            for (Unit u = Unit.Celsius; u < Unit.Count; ++u)
                if (Units.IsQuantity(u, Quantity.Mass))
                    unitsComboBox.Items.Add(u.ToString());

            // Redraw is called again here because the combo boxes now have their items. An earlier
            // call, made when Config was set, ran against empty lists.
            Redraw();
        }

        /// <summary>
        /// Part of IComponentCfgCtrl. This panel holds no resources or subscriptions to release
        /// when the dialog closes.
        /// </summary>
        public void Closing()
        {
        }

        /// <summary>
        /// Copies the configuration into the controls. It does nothing until a BalanceCfg is bound.
        /// Empty names for the evaporation source and drain valve are shown as "---".
        /// </summary>
        private void Redraw()
        {
            // Guards against the null left by a non-BalanceCfg assignment, and against a Load that
            // fires before Config has been set.
            if (config == null)
                return;

            // Shows the factory class name of the bound configuration in the header label. This
            // label is display only and UpdateCfg never reads it back.
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;

            // The numbers are written with ToString and later read back through
            // Utils.TryParseUFloat and int.TryParse in VerifyCfg. Any saved value must therefore
            // survive that round trip to pass.
            capacityTextBox.Text = config.Capacity.ToString();
            emptyTextBox.Text = config.Empty.ToString();
            emptyUpTextBox.Text = config.EmptyUp.ToString();

            // The combo boxes keep the default editable drop-down style. Setting Text shows any
            // string, even one missing from Items, which is why VerifyCfg checks membership.
            evaporationComboBox.Text = string.IsNullOrEmpty(config.Evaporation) ? "---" : config.Evaporation;
            drainValveComboBox.Text = string.IsNullOrEmpty(config.DrainValve) ? "---" : config.DrainValve;
            drainTimeTextBox.Text = config.DrainTimeSec.ToString();
            // The enum name matches one of the items the constructor added, so a stored value that
            // is a named member passes VerifyCfg unchanged.
            afterFirstDrainingComboBox.Text = config.ActionAfter1stDraining.ToString();

            comPortNrTextBox.Text = config.ComPortNr.ToString();
            baudRateTextBox.Text = config.BaudRate.ToString();
            // Parity.ToString yields the same names the constructor put in the list, for example
            // "Even".
            parityComboBox.Text = config.Parity.ToString();
            dataBitsTextBox.Text = config.DataBits.ToString();
            stopBitsComboBox.Text = config.StopBits.ToString();
            handshakeComboBox.Text = config.Handshake.ToString();

            formatTextBox.Text = config.MsrdFormat;
            // Only mass units were listed in Load, so a stored unit of another quantity appears
            // here as text but fails the Units check.
            unitsComboBox.Text = config.MsrdUnit.ToString();
        }

        /// <summary>
        /// Enables every input. Nothing in this control disables them again.
        /// </summary>
        public void Unlock()
        {
            // The designer creates every input with Enabled set to false, so the panel stays
            // read-only until a caller invokes this method.
            nameTextBox.Enabled = true;
            capacityTextBox.Enabled = true;
            emptyTextBox.Enabled = true;
            emptyUpTextBox.Enabled = true;
            formatTextBox.Enabled = true;
            evaporationComboBox.Enabled = true;
            drainValveComboBox.Enabled = true;
            drainTimeTextBox.Enabled = true;
            afterFirstDrainingComboBox.Enabled = true;
            comPortNrTextBox.Enabled = true;
            baudRateTextBox.Enabled = true;
            parityComboBox.Enabled = true;
            dataBitsTextBox.Enabled = true;
            stopBitsComboBox.Enabled = true;
            handshakeComboBox.Enabled = true;
            formatTextBox.Enabled = true;
            unitsComboBox.Enabled = true;
        }

        /// <summary>
        /// Runs every check instead of stopping at the first failure. Each failed check sets
        /// BalanceInvalid and appends one line to the message, so the caller gets all the problems
        /// at once. A fully valid panel returns Valid and leaves the message unchanged.
        /// </summary>
        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            // Flags are ORed in, so several failures still produce the single BalanceInvalid bit;
            // the detail lives in the message lines.
            CfgUpdateFlags retVal = CfgUpdateFlags.Valid;

            // One variable is reused for every integer check; only the pass or fail outcome
            // matters, not the parsed value.
            int val;
            // The port number must be an integer from 1 to 999. For example, "3" passes, while "0"
            // and "COM3" fail.
            if (!int.TryParse(comPortNrTextBox.Text, out val) || val < 1 || val > 999)
            {
                retVal |= CfgUpdateFlags.BalanceInvalid;
                message += Environment.NewLine + "'Serial Port Number' is not valid";
            }
            // The baud rate is only range-checked, 150 to 115200. Any integer in that range is
            // accepted, for example 9600 or 9601.
            if (!int.TryParse(baudRateTextBox.Text, out val) || val < 150 || val > 115200)
            {
                retVal |= CfgUpdateFlags.BalanceInvalid;
                message += Environment.NewLine + "'Baud Rate' is not valid";
			}
            // Only 7 or 8 data bits are accepted.
            if (!int.TryParse(dataBitsTextBox.Text, out val) || val < 7 || val > 8)
            {
                retVal |= CfgUpdateFlags.BalanceInvalid;
                message += Environment.NewLine + "'Data Bits' is not valid";
            }

            // Items holds strings, so Contains compares text exactly and with case. For example
            // "even" fails while "Even" passes.
            if (!parityComboBox.Items.Contains(parityComboBox.Text))
            {
                retVal |= CfgUpdateFlags.BalanceInvalid;
                message += Environment.NewLine + "Invalid 'Parity'";
            }

            if (!stopBitsComboBox.Items.Contains(stopBitsComboBox.Text))
            {
                retVal |= CfgUpdateFlags.BalanceInvalid;
                message += Environment.NewLine + "Invalid 'Stop Bits'";
            }

            if (!handshakeComboBox.Items.Contains(handshakeComboBox.Text))
            {
                retVal |= CfgUpdateFlags.BalanceInvalid;
                message += Environment.NewLine + "Invalid 'Handshake'";
            }

            // Reused for the three float checks in the same way val is reused for the integer
            // ones.
            float f;

            // Capacity and both empty thresholds must parse and be strictly above zero, so "0" is
            // rejected. The checks do not compare the three values with each other.
            if (!Utils.TryParseUFloat(capacityTextBox.Text, out f) || f <= 0.0f)
            {
                retVal |= CfgUpdateFlags.BalanceInvalid;
                message += Environment.NewLine + "'Tank Capacity' is not valid";
            }

            if (!Utils.TryParseUFloat(emptyTextBox.Text, out f) || f <= 0.0f)
            {
                retVal |= CfgUpdateFlags.BalanceInvalid;
                message += Environment.NewLine + "'Tank Empty' is not valid";
            }

            if (!Utils.TryParseUFloat(emptyUpTextBox.Text, out f) || f <= 0.0f)
            {
                retVal |= CfgUpdateFlags.BalanceInvalid;
                message += Environment.NewLine + "'Tank Empty Up' is not valid";
            }

            // The text must match an entry in the list exactly. Because the lists are filled in
            // the Load handler, a panel shown without a ComponentParametersDlg parent has no
            // entries, and both the evaporation and the drain valve checks fail.
            if (!evaporationComboBox.Items.Contains(evaporationComboBox.Text))
            {
                retVal |= CfgUpdateFlags.BalanceInvalid;
                message += Environment.NewLine + "Invalid 'Evaporation'";
            }

            if (!drainValveComboBox.Items.Contains(drainValveComboBox.Text))
            {
                retVal |= CfgUpdateFlags.BalanceInvalid;
                message += Environment.NewLine + "Invalid 'Drain valve'";
            }

            // The drain time is whole seconds from 1 to 999. A value such as "2.5" fails to parse.
            if (!int.TryParse(drainTimeTextBox.Text, out val) || val < 1 || val > 999)
            {
                retVal |= CfgUpdateFlags.BalanceInvalid;
                message += Environment.NewLine + "'Tank drain time' should be between 1 and 999 sec";
            }

            // The entries are the ActionA1D names added in the constructor, so only an exact enum
            // name passes.
            if (!afterFirstDrainingComboBox.Items.Contains(afterFirstDrainingComboBox.Text))
            {
                retVal |= CfgUpdateFlags.BalanceInvalid;
                message += Environment.NewLine + "Invalid 'Avter 1st draining'";
            }

            // Checks only membership in the mass-unit list built in Load. Before Load that list is
            // empty, so this check fails.
            if (!unitsComboBox.Items.Contains(unitsComboBox.Text))
            {
                retVal |= CfgUpdateFlags.BalanceInvalid;
                message += Environment.NewLine + "Invalid 'Units'";
            }

            // The name and output format are not checked here, so any text, including an empty
            // one, counts as valid for them.
            return retVal;
        }

        /// <summary>
        /// Writes the entries back into the configuration. It assumes VerifyCfg has passed first,
        /// because int.Parse and Utils.ParseUFloat are called without a fallback. Parity, stop bits
        /// and handshake are read from the combo box text, which VerifyCfg checks against the
        /// listed items.
        /// </summary>
        public CfgUpdateFlags UpdateCfg()
        {
            // On success the method returns this starting value unchanged, since no later line
            // adds flags to it.
            CfgUpdateFlags retVal = CfgUpdateFlags.TempControlID;

            // With no configuration bound there is nothing to write, so the call reports the
            // balance as invalid.
            if (config == null)
                return CfgUpdateFlags.BalanceInvalid;

            // The name is copied as typed, since nothing checks it in VerifyCfg.
            config.Name = nameTextBox.Text;

            // ParseUFloat is called with no fallback. Text that TryParseUFloat rejected in
            // VerifyCfg should not reach here.
            config.Capacity = Utils.ParseUFloat(capacityTextBox.Text);
            config.Empty = Utils.ParseUFloat(emptyTextBox.Text);
            config.EmptyUp = Utils.ParseUFloat(emptyUpTextBox.Text);

            // The "---" placeholder becomes an empty string, which Redraw turns back into "---"
            // when it shows the value again.
            config.Evaporation = evaporationComboBox.Text.Equals("---") ? string.Empty : evaporationComboBox.Text;
            // int.Parse throws FormatException for text such as "2.5" and OverflowException for
            // very large numbers. The range checks in VerifyCfg keep such text away from this
            // line.
            config.DrainTimeSec = int.Parse(drainTimeTextBox.Text);
            config.DrainValve = drainValveComboBox.Text.Equals("---") ? string.Empty : drainValveComboBox.Text;
            // The text is matched against each ActionA1D name. If nothing matches, the earlier
            // value stays unchanged.
            for (ActionA1D aa = ActionA1D.Zero; aa < ActionA1D.Count; ++aa)
                if (afterFirstDrainingComboBox.Text == aa.ToString())
                {
                    config.ActionAfter1stDraining = aa;
                    break;
                }
            // The port number and baud rate are stored as plain integers within the ranges
            // VerifyCfg enforced, for example 3 and 9600.
            config.ComPortNr = int.Parse(comPortNrTextBox.Text);
            config.BaudRate = int.Parse(baudRateTextBox.Text);
            // The combo box text goes through GetParity, so a verified "Odd" becomes Parity.Odd.
            config.Parity = GetParity(parityComboBox.Text);
            config.DataBits = int.Parse(dataBitsTextBox.Text);
            config.StopBits = GetStopBits(stopBitsComboBox.Text);
            config.Handshake = GetHandshake(handshakeComboBox.Text);
            // The format string is stored exactly as typed, with no parsing or check.
            config.MsrdFormat = formatTextBox.Text;
            // Celsius is the fallback when the text matches no unit name. The loop below
            // overwrites it whenever the text names any unit.
            config.MsrdUnit = Unit.Celsius;
            // Walks the whole Unit range, not only mass units, but VerifyCfg already limited the
            // text to the mass entries listed in Load.
            for (Unit u = Unit.Celsius; u < Unit.Count; ++u)
                if (unitsComboBox.Text == u.ToString())
                {
                    config.MsrdUnit = u;
                    break;
                }

            // Any exception from the Parse calls above leaves config partly updated, because
            // fields are assigned one by one.
            return retVal;
        }

        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the container when called from Dispose(); base.Dispose then releases the child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Creates and positions every control, sets each input's Enabled to false, and attaches
        /// BalanceCfgCtrl_Load to the Load event. The constructor depends on these fields existing
        /// after this call.
        /// </summary>
        private void InitializeComponent()
        {
            this.handshakeComboBox = new System.Windows.Forms.ComboBox();
            this.stopBitsComboBox = new System.Windows.Forms.ComboBox();
            this.parityComboBox = new System.Windows.Forms.ComboBox();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.classNameLabel = new System.Windows.Forms.Label();
            this.handshakeLabel = new System.Windows.Forms.Label();
            this.stopBitsLabel = new System.Windows.Forms.Label();
            this.dataBitsTextBox = new System.Windows.Forms.TextBox();
            this.dataBitsLabel = new System.Windows.Forms.Label();
            this.parityLabel = new System.Windows.Forms.Label();
            this.baudRateTextBox = new System.Windows.Forms.TextBox();
            this.baudRateLabel = new System.Windows.Forms.Label();
            this.comPortNrTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.capacityLabel = new System.Windows.Forms.Label();
            this.capacityTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.emptyTextBox = new System.Windows.Forms.TextBox();
            this.emptyLabel = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.drainTimeTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.drainValveComboBox = new System.Windows.Forms.ComboBox();
            this.drainingValveLabel = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.emptyUpTextBox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.evaporationComboBox = new System.Windows.Forms.ComboBox();
            this.evaporationLabel = new System.Windows.Forms.Label();
            this.unitsComboBox = new System.Windows.Forms.ComboBox();
            this.unitsLabel = new System.Windows.Forms.Label();
            this.formatTextBox = new System.Windows.Forms.TextBox();
            this.formatLabel = new System.Windows.Forms.Label();
            this.afterFirstDrainingComboBox = new System.Windows.Forms.ComboBox();
            this.afterFirstDrainingLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // handshakeComboBox
            // 
            this.handshakeComboBox.Enabled = false;
            this.handshakeComboBox.FormattingEnabled = true;
            this.handshakeComboBox.Location = new System.Drawing.Point(236, 254);
            this.handshakeComboBox.Name = "handshakeComboBox";
            this.handshakeComboBox.Size = new System.Drawing.Size(43, 21);
            this.handshakeComboBox.TabIndex = 31;
            // 
            // stopBitsComboBox
            // 
            this.stopBitsComboBox.Enabled = false;
            this.stopBitsComboBox.FormattingEnabled = true;
            this.stopBitsComboBox.Location = new System.Drawing.Point(236, 231);
            this.stopBitsComboBox.Name = "stopBitsComboBox";
            this.stopBitsComboBox.Size = new System.Drawing.Size(43, 21);
            this.stopBitsComboBox.TabIndex = 29;
            // 
            // parityComboBox
            // 
            this.parityComboBox.Enabled = false;
            this.parityComboBox.FormattingEnabled = true;
            this.parityComboBox.Location = new System.Drawing.Point(100, 254);
            this.parityComboBox.Name = "parityComboBox";
            this.parityComboBox.Size = new System.Drawing.Size(43, 21);
            this.parityComboBox.TabIndex = 25;
            // 
            // nameTextBox
            // 
            this.nameTextBox.Enabled = false;
            this.nameTextBox.Location = new System.Drawing.Point(137, 27);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(142, 20);
            this.nameTextBox.TabIndex = 2;
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(26, 30);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(35, 13);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Name";
            // 
            // classNameLabel
            // 
            this.classNameLabel.AutoSize = true;
            this.classNameLabel.Location = new System.Drawing.Point(134, 9);
            this.classNameLabel.Name = "classNameLabel";
            this.classNameLabel.Size = new System.Drawing.Size(89, 13);
            this.classNameLabel.TabIndex = 0;
            this.classNameLabel.Text = "ComponentName";
            // 
            // handshakeLabel
            // 
            this.handshakeLabel.AutoSize = true;
            this.handshakeLabel.Location = new System.Drawing.Point(162, 257);
            this.handshakeLabel.Name = "handshakeLabel";
            this.handshakeLabel.Size = new System.Drawing.Size(62, 13);
            this.handshakeLabel.TabIndex = 30;
            this.handshakeLabel.Text = "Handshake";
            // 
            // stopBitsLabel
            // 
            this.stopBitsLabel.AutoSize = true;
            this.stopBitsLabel.Location = new System.Drawing.Point(162, 234);
            this.stopBitsLabel.Name = "stopBitsLabel";
            this.stopBitsLabel.Size = new System.Drawing.Size(49, 13);
            this.stopBitsLabel.TabIndex = 28;
            this.stopBitsLabel.Text = "Stop Bits";
            // 
            // dataBitsTextBox
            // 
            this.dataBitsTextBox.Enabled = false;
            this.dataBitsTextBox.Location = new System.Drawing.Point(236, 208);
            this.dataBitsTextBox.Name = "dataBitsTextBox";
            this.dataBitsTextBox.Size = new System.Drawing.Size(43, 20);
            this.dataBitsTextBox.TabIndex = 27;
            // 
            // dataBitsLabel
            // 
            this.dataBitsLabel.AutoSize = true;
            this.dataBitsLabel.Location = new System.Drawing.Point(162, 211);
            this.dataBitsLabel.Name = "dataBitsLabel";
            this.dataBitsLabel.Size = new System.Drawing.Size(50, 13);
            this.dataBitsLabel.TabIndex = 26;
            this.dataBitsLabel.Text = "Data Bits";
            // 
            // parityLabel
            // 
            this.parityLabel.AutoSize = true;
            this.parityLabel.Location = new System.Drawing.Point(26, 257);
            this.parityLabel.Name = "parityLabel";
            this.parityLabel.Size = new System.Drawing.Size(33, 13);
            this.parityLabel.TabIndex = 24;
            this.parityLabel.Text = "Parity";
            // 
            // baudRateTextBox
            // 
            this.baudRateTextBox.Enabled = false;
            this.baudRateTextBox.Location = new System.Drawing.Point(100, 231);
            this.baudRateTextBox.Name = "baudRateTextBox";
            this.baudRateTextBox.Size = new System.Drawing.Size(43, 20);
            this.baudRateTextBox.TabIndex = 23;
            // 
            // baudRateLabel
            // 
            this.baudRateLabel.AutoSize = true;
            this.baudRateLabel.Location = new System.Drawing.Point(26, 234);
            this.baudRateLabel.Name = "baudRateLabel";
            this.baudRateLabel.Size = new System.Drawing.Size(53, 13);
            this.baudRateLabel.TabIndex = 22;
            this.baudRateLabel.Text = "Baud rate";
            // 
            // comPortNrTextBox
            // 
            this.comPortNrTextBox.Enabled = false;
            this.comPortNrTextBox.Location = new System.Drawing.Point(100, 208);
            this.comPortNrTextBox.Name = "comPortNrTextBox";
            this.comPortNrTextBox.Size = new System.Drawing.Size(43, 20);
            this.comPortNrTextBox.TabIndex = 21;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(26, 211);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 20;
            this.label1.Text = "Serial port #:";
            // 
            // capacityLabel
            // 
            this.capacityLabel.AutoSize = true;
            this.capacityLabel.Location = new System.Drawing.Point(26, 63);
            this.capacityLabel.Name = "capacityLabel";
            this.capacityLabel.Size = new System.Drawing.Size(75, 13);
            this.capacityLabel.TabIndex = 5;
            this.capacityLabel.Text = "Tank capacity";
            // 
            // capacityTextBox
            // 
            this.capacityTextBox.Enabled = false;
            this.capacityTextBox.Location = new System.Drawing.Point(137, 60);
            this.capacityTextBox.Name = "capacityTextBox";
            this.capacityTextBox.Size = new System.Drawing.Size(43, 20);
            this.capacityTextBox.TabIndex = 6;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(186, 63);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(19, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "kg";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(186, 86);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(19, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "kg";
            // 
            // emptyTextBox
            // 
            this.emptyTextBox.Enabled = false;
            this.emptyTextBox.Location = new System.Drawing.Point(137, 83);
            this.emptyTextBox.Name = "emptyTextBox";
            this.emptyTextBox.Size = new System.Drawing.Size(43, 20);
            this.emptyTextBox.TabIndex = 9;
            // 
            // emptyLabel
            // 
            this.emptyLabel.AutoSize = true;
            this.emptyLabel.Location = new System.Drawing.Point(26, 86);
            this.emptyLabel.Name = "emptyLabel";
            this.emptyLabel.Size = new System.Drawing.Size(109, 13);
            this.emptyLabel.TabIndex = 8;
            this.emptyLabel.Text = "Tank empty threshold";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(186, 157);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(24, 13);
            this.label4.TabIndex = 19;
            this.label4.Text = "sec";
            // 
            // drainTimeTextBox
            // 
            this.drainTimeTextBox.Enabled = false;
            this.drainTimeTextBox.Location = new System.Drawing.Point(137, 154);
            this.drainTimeTextBox.Name = "drainTimeTextBox";
            this.drainTimeTextBox.Size = new System.Drawing.Size(43, 20);
            this.drainTimeTextBox.TabIndex = 18;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(26, 157);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(54, 13);
            this.label5.TabIndex = 17;
            this.label5.Text = "Drain time";
            // 
            // drainValveComboBox
            // 
            this.drainValveComboBox.Enabled = false;
            this.drainValveComboBox.FormattingEnabled = true;
            this.drainValveComboBox.Location = new System.Drawing.Point(137, 130);
            this.drainValveComboBox.Name = "drainValveComboBox";
            this.drainValveComboBox.Size = new System.Drawing.Size(143, 21);
            this.drainValveComboBox.TabIndex = 16;
            // 
            // drainingValveLabel
            // 
            this.drainingValveLabel.AutoSize = true;
            this.drainingValveLabel.Location = new System.Drawing.Point(26, 133);
            this.drainingValveLabel.Name = "drainingValveLabel";
            this.drainingValveLabel.Size = new System.Drawing.Size(61, 13);
            this.drainingValveLabel.TabIndex = 15;
            this.drainingValveLabel.Text = "Drain valve";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(285, 86);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(19, 13);
            this.label6.TabIndex = 12;
            this.label6.Text = "kg";
            // 
            // emptyUpTextBox
            // 
            this.emptyUpTextBox.Enabled = false;
            this.emptyUpTextBox.Location = new System.Drawing.Point(236, 83);
            this.emptyUpTextBox.Name = "emptyUpTextBox";
            this.emptyUpTextBox.Size = new System.Drawing.Size(43, 20);
            this.emptyUpTextBox.TabIndex = 11;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(225, 68);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(83, 13);
            this.label7.TabIndex = 30;
            this.label7.Text = "not draining (up)";
            // 
            // evaporationComboBox
            // 
            this.evaporationComboBox.Enabled = false;
            this.evaporationComboBox.FormattingEnabled = true;
            this.evaporationComboBox.Location = new System.Drawing.Point(137, 106);
            this.evaporationComboBox.Name = "evaporationComboBox";
            this.evaporationComboBox.Size = new System.Drawing.Size(143, 21);
            this.evaporationComboBox.TabIndex = 14;
            // 
            // evaporationLabel
            // 
            this.evaporationLabel.AutoSize = true;
            this.evaporationLabel.Location = new System.Drawing.Point(26, 109);
            this.evaporationLabel.Name = "evaporationLabel";
            this.evaporationLabel.Size = new System.Drawing.Size(64, 13);
            this.evaporationLabel.TabIndex = 13;
            this.evaporationLabel.Text = "Evaporation";
            // 
            // unitsComboBox
            // 
            this.unitsComboBox.Enabled = false;
            this.unitsComboBox.FormattingEnabled = true;
            this.unitsComboBox.Location = new System.Drawing.Point(137, 308);
            this.unitsComboBox.Name = "unitsComboBox";
            this.unitsComboBox.Size = new System.Drawing.Size(80, 21);
            this.unitsComboBox.TabIndex = 35;
            // 
            // unitsLabel
            // 
            this.unitsLabel.AutoSize = true;
            this.unitsLabel.Location = new System.Drawing.Point(27, 311);
            this.unitsLabel.Name = "unitsLabel";
            this.unitsLabel.Size = new System.Drawing.Size(31, 13);
            this.unitsLabel.TabIndex = 34;
            this.unitsLabel.Text = "Units";
            // 
            // formatTextBox
            // 
            this.formatTextBox.Enabled = false;
            this.formatTextBox.Location = new System.Drawing.Point(137, 285);
            this.formatTextBox.Name = "formatTextBox";
            this.formatTextBox.Size = new System.Drawing.Size(130, 20);
            this.formatTextBox.TabIndex = 33;
            // 
            // formatLabel
            // 
            this.formatLabel.AutoSize = true;
            this.formatLabel.Location = new System.Drawing.Point(27, 288);
            this.formatLabel.Name = "formatLabel";
            this.formatLabel.Size = new System.Drawing.Size(71, 13);
            this.formatLabel.TabIndex = 32;
            this.formatLabel.Text = "Output format";
            // 
            // afterFirstDrainingComboBox
            // 
            this.afterFirstDrainingComboBox.Enabled = false;
            this.afterFirstDrainingComboBox.FormattingEnabled = true;
            this.afterFirstDrainingComboBox.Location = new System.Drawing.Point(137, 177);
            this.afterFirstDrainingComboBox.Name = "afterFirstDrainingComboBox";
            this.afterFirstDrainingComboBox.Size = new System.Drawing.Size(143, 21);
            this.afterFirstDrainingComboBox.TabIndex = 37;
            // 
            // afterFirstDrainingLabel
            // 
            this.afterFirstDrainingLabel.AutoSize = true;
            this.afterFirstDrainingLabel.Location = new System.Drawing.Point(26, 180);
            this.afterFirstDrainingLabel.Name = "afterFirstDrainingLabel";
            this.afterFirstDrainingLabel.Size = new System.Drawing.Size(86, 13);
            this.afterFirstDrainingLabel.TabIndex = 36;
            this.afterFirstDrainingLabel.Text = "After 1st draining";
            // 
            // BalanceCfgCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.afterFirstDrainingComboBox);
            this.Controls.Add(this.afterFirstDrainingLabel);
            this.Controls.Add(this.unitsComboBox);
            this.Controls.Add(this.unitsLabel);
            this.Controls.Add(this.formatTextBox);
            this.Controls.Add(this.formatLabel);
            this.Controls.Add(this.evaporationComboBox);
            this.Controls.Add(this.evaporationLabel);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.emptyUpTextBox);
            this.Controls.Add(this.drainValveComboBox);
            this.Controls.Add(this.drainingValveLabel);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.drainTimeTextBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.emptyTextBox);
            this.Controls.Add(this.emptyLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.capacityTextBox);
            this.Controls.Add(this.capacityLabel);
            this.Controls.Add(this.handshakeComboBox);
            this.Controls.Add(this.stopBitsComboBox);
            this.Controls.Add(this.parityComboBox);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.classNameLabel);
            this.Controls.Add(this.handshakeLabel);
            this.Controls.Add(this.stopBitsLabel);
            this.Controls.Add(this.dataBitsTextBox);
            this.Controls.Add(this.dataBitsLabel);
            this.Controls.Add(this.parityLabel);
            this.Controls.Add(this.baudRateTextBox);
            this.Controls.Add(this.baudRateLabel);
            this.Controls.Add(this.comPortNrTextBox);
            this.Controls.Add(this.label1);
            this.Name = "BalanceCfgCtrl";
            this.Size = new System.Drawing.Size(400, 350);
            this.Load += new System.EventHandler(this.BalanceCfgCtrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ComboBox handshakeComboBox;
        private System.Windows.Forms.ComboBox stopBitsComboBox;
        private System.Windows.Forms.ComboBox parityComboBox;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.Label classNameLabel;
        private System.Windows.Forms.Label handshakeLabel;
        private System.Windows.Forms.Label stopBitsLabel;
        private System.Windows.Forms.TextBox dataBitsTextBox;
        private System.Windows.Forms.Label dataBitsLabel;
        private System.Windows.Forms.Label parityLabel;
        private System.Windows.Forms.TextBox baudRateTextBox;
        private System.Windows.Forms.Label baudRateLabel;
        private System.Windows.Forms.TextBox comPortNrTextBox;
        /// <summary>
        /// Caption for comPortNrTextBox; label2 through label7 are fixed captions and unit labels
        /// placed beside other inputs.
        /// </summary>
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label capacityLabel;
        private System.Windows.Forms.TextBox capacityTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox emptyTextBox;
        private System.Windows.Forms.Label emptyLabel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox drainTimeTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox drainValveComboBox;
        private System.Windows.Forms.Label drainingValveLabel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox emptyUpTextBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox evaporationComboBox;
        private System.Windows.Forms.Label evaporationLabel;
        private System.Windows.Forms.ComboBox unitsComboBox;
        private System.Windows.Forms.Label unitsLabel;
        private System.Windows.Forms.TextBox formatTextBox;
        private System.Windows.Forms.Label formatLabel;
        private System.Windows.Forms.ComboBox afterFirstDrainingComboBox;
        private System.Windows.Forms.Label afterFirstDrainingLabel;

        #endregion

        /// <summary>
        /// Set in the Load handler and read nowhere else in this class.
        /// </summary>
        MELSAVIA.UI.Bench.Components.ComponentParametersDlg parent = null;
        /// <summary>
        /// The bound configuration that Redraw reads and UpdateCfg writes. It is null until Config
        /// receives a BalanceCfg.
        /// </summary>
        BalanceCfg config = null;
    }
}
