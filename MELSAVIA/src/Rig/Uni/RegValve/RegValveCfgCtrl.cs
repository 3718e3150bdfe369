/*
 * Shows one regulation valve's configuration, lets the user unlock and edit it, validates the
 * fields and writes changes back, and helps calibrate the closed and open ADC values against the
 * live valve. On load it fills the parent, category and unit lists, seeds two calibration points
 * from the config, draws the fields and subscribes to replies. The buttons send commands through
 * RegValve.OnCfgChange, and replies come back through the static OnCmdResponse event and
 * Handlers.AdcChangedHandler. UpdateCfg reads the numeric fields with int.Parse, which throws on
 * text that VerifyCfg rejects, so VerifyCfg has to pass first; Closing drops the subscriptions.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Common;
using log4net;
using MELSAVIA.Rig.Generic;
using Config;
using MELSAVIA.UI.Bench.Components;

namespace MELSAVIA.Rig.Uni.RegValve
{
    public partial class RegValveCfgCtrl : UserControl, IComponentCfgCtrl
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(RegValveCfgCtrl));
        private ComponentParametersDlg parent = null;
        private RegValveCfg config;
        /// <summary>
        /// adc1/pct1 and adc2/pct2 are two calibration points (ADC reading, percent open) that
        /// UpdateValveOpenClose draws a line through; Get replies replace the ADC halves and Set
        /// replaces the percentages.
        /// </summary>
        private int adc1;
        private int pct1;
        private int adc2;
        private int pct2;
        public bool ShowMore { get { return true; } }
        /// <summary>
        /// Static, so every instance shares it; OnCmdResponse raises it and StopResponseHandler
        /// clears it completely.
        /// </summary>
        public static event EventHandler<CmdResponseArgs> CmdResponseHandler = null;

        #region Constructor
        public RegValveCfgCtrl()
        {
            InitializeComponent();
        }

        private void RegulationValveCfgCtrl_Load(object sender, EventArgs e)
            {
            parent = ParentForm as ComponentParametersDlg;
            // Outside a ComponentParametersDlg the lists stay empty and no reply handlers are
            // subscribed.
            if (parent == null)
                {
                return;
                }
            if (parent.CmpntEntities != null)
                {
                // Only components whose class is "ControlBoard.Uni" can be chosen as parent.
                foreach (var cmpnt in parent.CmpntEntities.Where(x => x.ClassName == "ControlBoard.Uni"))
                    {
                    parentNameComboBox.Items.Add(cmpnt.Name);
                    }
                }
            categoryComboBox.Items.Add(ValveCategory.Feeding.ToString());
            categoryComboBox.Items.Add(ValveCategory.Output.ToString());
            // The points are seeded as 0 % at the closed ADC and 100 % at the open ADC, but only
            // if Config was set before Load; otherwise all four stay 0 and Set does nothing until
            // a Get supplies different ADC values.
            if (config != null)
                {
                adc1 = config.AdcValueClosed;
                pct1 = 0;
                adc2 = config.AdcValueOpen;
                pct2 = 100;
                }
            // Walks the Unit enum up to its NumOf end marker and offers only units of flow.
            for (Unit i = 0; i < Unit.NumOf; i++)
                {
                if (Units.IsQuantity(i, Quantity.Flow))
                    {
                    unitsComboBox.Items.Add(i.ToString());
                    }
                }
            Redraw();
            StartResponseHandler();          
        }

        /// <summary>
        /// Called when user closes the configuration dialog
        /// Should do home cleaning, like removing event subscriptions
        /// </summary>
        public void Closing()
        {
            StopResponseHandler();
        }

        private void Redraw()
        {
            // With no config nothing is drawn. An empty ParentName is shown as "---", and
            // UpdateCfg maps that back to empty.
            if(config == null) { return; }
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
            parentNameComboBox.Text = string.IsNullOrEmpty(config.ParentName) ? "---" : config.ParentName;
            categoryComboBox.Text = config.Category.ToString();
            positionTextBox.Text = config.Idx1.ToString();
            adcClosedTextBox.Text = config.AdcValueClosed.ToString();
            adcOpenTextBox.Text = config.AdcValueOpen.ToString();
            stableTimeTextBox.Text = config.StableTimeMs.ToString();
            flowStableSecTextBox.Text = config.FlowStableSec.ToString();
            storedPosReuseCheckBox.Checked = config.StoredPositionReuse;
            formatTextBox.Text = config.SetpFormat;
            unitsComboBox.Text = config.SetpUnit.ToString();
            adcTextBox1.Text = adc1.ToString();
            adcTextBox2.Text = adc2.ToString();
            pctTextBox1.Text = pct1.ToString();
            pctTextBox2.Text = pct2.ToString();
        }

        /// <summary>
        /// Enables only the stored config fields; the calibration boxes and buttons are enabled
        /// from the start.
        /// </summary>
        public void Unlock()
        {
            nameTextBox.Enabled = true;
            parentNameComboBox.Enabled = true;
            categoryComboBox.Enabled = true;
            positionTextBox.Enabled = true;
            adcClosedTextBox.Enabled = true;
            adcOpenTextBox.Enabled = true;
            stableTimeTextBox.Enabled = true;
            flowStableSecTextBox.Enabled = true;
            storedPosReuseCheckBox.Enabled = true;
            formatTextBox.Enabled = true;
            unitsComboBox.Enabled = true;
        }
        #endregion

        #region IComponentCfgCtrl Interface
        public IComponentCfg Config
        {
            get { return config; }
            set
            {
                // A value that is not a RegValveCfg leaves config null, so Redraw draws nothing
                // and UpdateCfg returns Error.
                config = value as RegValveCfg;
                Redraw();
            }
        }

        /// <summary>
        /// Changes no field. Each failed check ORs in Error and appends its own line to message, so
        /// every problem is reported in one pass.
        /// </summary>
        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            CfgUpdateFlags res = CfgUpdateFlags.None;

            if (!parentNameComboBox.Items.Contains(parentNameComboBox.Text))
            {
                res |= CfgUpdateFlags.Error;
                message += Environment.NewLine + "Invalid 'Parent Name'";
            }
            if (!categoryComboBox.Text.Equals(ValveCategory.Feeding.ToString()) &&
                !categoryComboBox.Text.Equals(ValveCategory.Output.ToString()))
            {
                res |= CfgUpdateFlags.Error;
                message += Environment.NewLine + "Invalid 'Category'";
            }
            // val is reused by each later TryParse; every range check includes both of its ends.
            if (!int.TryParse(positionTextBox.Text, out int val) || val < 1 || val > 8)
            {
                res |= CfgUpdateFlags.Error;
                message += Environment.NewLine + "'Position' should be between 1 and 8";
            }
            if (!int.TryParse(adcClosedTextBox.Text, out val) || val < 0 || val > 1023)
            {
                res |= CfgUpdateFlags.Error;
                message += Environment.NewLine + "'ADC when Closed' should be between 0 and 1023";
            }
            if (!int.TryParse(adcOpenTextBox.Text, out val) || val < 0 || val > 1023)
            {
                res |= CfgUpdateFlags.Error;
                message += Environment.NewLine + "'ADC when Open' should be between 0 and 1023";
            }
            // Stable time must also be a multiple of 50: 250 passes, 225 fails.
            if (!int.TryParse(stableTimeTextBox.Text, out val) || val < 200 || val > 1500 || (val % 50) != 0)
            {
                res |= CfgUpdateFlags.Error;
                message += Environment.NewLine + "'Stable time' should be between 200 and 1500 ms in 50 ms steps";
            }
            if (!int.TryParse(flowStableSecTextBox.Text, out val) || val < 0 || val > 60)
            {
                res |= CfgUpdateFlags.Error;
                message += Environment.NewLine + "'Flow stable' should be between 0 and 60 sec";
            }
            if (!unitsComboBox.Items.Contains(unitsComboBox.Text))
            {
                res |= CfgUpdateFlags.Error;
                message += Environment.NewLine + "Invalid 'Units'";
            }
            return res;
        }

        /// <summary>
        /// Writes only the fields that differ from config. Name, parent, category, position, the
        /// ADC limits and position re-use set Restart; the stable time, flow stable time, format
        /// and unit set Update.
        /// </summary>
        public CfgUpdateFlags UpdateCfg()
        {
            CfgUpdateFlags res = CfgUpdateFlags.None;
            if (config == null) { return CfgUpdateFlags.Error; }

            if (!config.Name.Equals(nameTextBox.Text))
            {
                config.Name = nameTextBox.Text;
                res |= CfgUpdateFlags.Restart;
            }
            // Reverses the "---" placeholder from Redraw.
            string parentName = parentNameComboBox.Text.Equals("---") ? string.Empty : parentNameComboBox.Text;
            if (!config.ParentName.Equals(parentName))
            {
                config.ParentName = parentName;
                res |= CfgUpdateFlags.Restart;
            }
            ValveCategory category;
            if (categoryComboBox.Text.Equals(ValveCategory.Feeding.ToString()))
            {
                category = ValveCategory.Feeding;
            }
            else if (categoryComboBox.Text.Equals(ValveCategory.Output.ToString()))
            {
                category = ValveCategory.Output;
            }
            else
            {
                // Reached only with a category text that VerifyCfg would have rejected.
                category = ValveCategory.None;
            }
            if (category != config.Category)
            {
                config.Category = category;
                res |= CfgUpdateFlags.Restart;
            }
            int pos = int.Parse(positionTextBox.Text);
            if (config.Idx1 != pos)
            {
                config.Idx1 = pos;
                res |= CfgUpdateFlags.Restart;
            }
            pos = int.Parse(adcClosedTextBox.Text);
            if (config.AdcValueClosed != pos) 
            {
                config.AdcValueClosed = pos;
                res |= CfgUpdateFlags.Restart;
            }
            pos = int.Parse(adcOpenTextBox.Text);
            if (config.AdcValueOpen != pos) 
            {
                config.AdcValueOpen = pos;
                res |= CfgUpdateFlags.Restart;
            }
            pos = int.Parse(stableTimeTextBox.Text);
            if (config.StableTimeMs != pos)
            {
                config.StableTimeMs = pos;
                res |= CfgUpdateFlags.Update;
            }
            pos = int.Parse(flowStableSecTextBox.Text);
            if (config.FlowStableSec != pos)
            {
                config.FlowStableSec = pos;
                res |= CfgUpdateFlags.Update;
            }
            bool posReuse = storedPosReuseCheckBox.Checked;
            if (config.StoredPositionReuse != posReuse)
            {
                config.StoredPositionReuse = posReuse;
                res |= CfgUpdateFlags.Restart;
            }
            // The format and unit are written before the Update notice goes out, and a change to
            // either of them sets Update.
            if (!formatTextBox.Text.Equals(config.SetpFormat))
            {
                config.SetpFormat = formatTextBox.Text;
                res |= CfgUpdateFlags.Update;
            }
            // If the text matches no unit name, the unit falls back to enum value 0.
            Unit unit = 0;
            for (Unit i = 0; i < Unit.NumOf; i++)
            {
                if (unitsComboBox.Text == i.ToString())
                {
                    unit = i;
                    break;
                }
            }
            if (config.SetpUnit != unit)
            {
                config.SetpUnit = unit;
                res |= CfgUpdateFlags.Update;
            }
            // Only Update changes are broadcast here; a Restart-only result is just returned in
            // the flags.
            if ((res & CfgUpdateFlags.Update) != CfgUpdateFlags.None)
            {
                RegValve.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.CfgChange, config));
            }
            return res;
        }
        #endregion

        #region Buttons

        /// <summary>
        /// Each command carries the current config; any reply arrives later through the handlers.
        /// </summary>
        private void openButton_Click(object sender, EventArgs e)
        {
            RegValve.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.RVOpenStep, config));
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            RegValve.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.RVCloseStep, config));
        }

        private void getButton1_Click(object sender, EventArgs e)
        {
            RegValve.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.GetAdc1, config));
        }

        private void getButton2_Click(object sender, EventArgs e)
        {
            RegValve.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.GetAdc2, config));
        }

        private void setButton_Click(object sender, EventArgs e)
        {
            // Both percentages must parse and lie in 0..100, otherwise the click does nothing.
            if (int.TryParse(pctTextBox1.Text, out int val1) && val1 >= 0 && val1 <= 100 &&
                int.TryParse(pctTextBox2.Text, out int val2) && val2 >= 0 && val2 <= 100)
            {
                pct1 = val1;
                pct2 = val2;
                UpdateValveOpenClose();
            }
        }

        private void UpdateValveOpenClose()
        {
            // Equal points give no line: equal percentages would divide by zero, and equal ADCs
            // would give the same value for closed and open.
            if (adc1 == adc2 || pct1 == pct2)
            {
                return;
            }
            // Slope in ADC counts per percent. Example: (20 %, 200) and (60 %, 600) give k = 10,
            // so closed = -20*10+200+0.5 → 0 and open = 80*10+200+0.5 → 1000.
            double k = (float)(adc2 - adc1) / (pct2 - pct1);
            // Adding 0.5 before the int cast rounds non-negative results to the nearest integer.
            int adcClosed = (int)((0 - pct1) * k + adc1 + 0.5);
            int adcOpen = (int)((100 - pct1) * k + adc1 + 0.5);
            // A negative result leaves both fields as they were; the 1023 upper limit is checked
            // only by VerifyCfg.
            if (adcClosed >= 0 && adcOpen >= 0)
            {
                adcClosedTextBox.Text = adcClosed.ToString();
                adcOpenTextBox.Text = adcOpen.ToString();
            }
        }
        #endregion

        #region IConfigCtrl Interface
        /// <summary>
        /// Static entry for command replies; an exception from any subscriber is logged and not
        /// rethrown.
        /// </summary>
        public static void OnCmdResponse(object sender, CmdResponseArgs args) 
        {
            if (CmdResponseHandler == null) { return; }
            try
            {
                CmdResponseHandler(sender, args);
            }
            catch (Exception ex)
            { log.Error("CmdResponseHandler(...) failed", ex); }
        }

        public void StartResponseHandler()
        {
            // StopResponseHandler removes this subscriber again. Replies may arrive off the UI
            // thread, hence the Invoke in AdcChangedDispatch.
            Handlers.AdcChangedHandler += AdcChangedDispatch;

            // Stores GetAdc1 and GetAdc2 replies as the ADC halves of the two calibration points
            // and shows them.
            CmdResponseHandler += (sender, args) =>
            {
                if (args.Command == CfgChangeCmd.GetAdc1)
                {
                    adc1 = args.Response;
                    adcTextBox1.Text = adc1.ToString();
                }
                else if (args.Command == CfgChangeCmd.GetAdc2)
                {
                    adc2 = args.Response;
                    adcTextBox2.Text = adc2.ToString();
                }
            };
        }

        /// <summary>
        /// Setting the static event to null removes every subscriber, including those added by
        /// other instances.
        /// </summary>
        public void StopResponseHandler() { CmdResponseHandler = null; Handlers.AdcChangedHandler -= AdcChangedDispatch; }

        private void AdcChangedDispatch(object sndr, CmdResponseArgs args)
        {
            // Invoke blocks the calling thread until OnAdcChanged has finished on the UI thread.
            if (InvokeRequired)
            {
                Invoke(new EventHandler<CmdResponseArgs>(OnAdcChanged), sndr, args);
            }
            else
            {
                OnAdcChanged(sndr, args);
            }
        }

        private void OnAdcChanged(object sender, CmdResponseArgs data)
        {
            // Only GetAdc readings for this valve's position update the live ADC box.
            if (data.Command == CfgChangeCmd.GetAdc && data.Id == config.Idx1)
            {
                adcTextBox.Text = data.Response.ToString();
            }
        }
        #endregion
    }
}
