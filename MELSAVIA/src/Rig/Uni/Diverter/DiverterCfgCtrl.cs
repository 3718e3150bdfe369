/*
 * Lets the user view and edit a DiverterCfg and calibrate its two ADC end points against live
 * readings. On Load it fills the parent and resolution combo boxes, seeds the calibration points,
 * copies the config into the controls and subscribes to command responses and ADC updates. The
 * host enables editing with Unlock, calls VerifyCfg and, only if that passes, UpdateCfg, which
 * parses the same text boxes back into the config. Get buttons request ADC readings through
 * Diverter.OnCfgChange, replies arrive through the static CmdResponseHandler, and Set turns two
 * (ADC, percent) points into new sink and tank values. Closing must be called to detach the
 * handlers.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using log4net;

using Common;
using Config.Entities;

using MELSAVIA.UI.Bench.Components;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Uni.Diverter
{
    public partial class DiverterCfgCtrl : UserControl, IComponentCfgCtrl
    {
        /// <summary>
        /// Used only to log exceptions thrown by CmdResponseHandler subscribers.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(DiverterCfgCtrl));

        /// <summary>
        /// Assigned on Load; if the hosting form is not a ComponentParametersDlg, Load returns
        /// early and neither fills the combo boxes nor subscribes to responses.
        /// </summary>
        private ComponentParametersDlg parent;

        /// <summary>
        /// The "as" cast in the Config setter leaves this null for any other config type; Redraw
        /// then does nothing and UpdateCfg returns INVALID.
        /// </summary>
        private DiverterCfg config;

        /// <summary>
        /// Two calibration points, each an ADC reading and the percent it stands for: adc values
        /// come from Get replies, pct values from the Set fields.
        /// </summary>
        private int adc1;
        private int pct1;
        private int adc2;
        private int pct2;

        public bool ShowMore { get { return true; } }

        public IComponentCfg Config
        {
            get { return config; }
            // Redraw runs on every assignment so the controls show the new config at once.
            set { config = value as DiverterCfg; Redraw(); }
        }

        public DiverterCfgCtrl()
        {
            InitializeComponent();
        }

        #region Events management
        private void DiverterCfgCtrl_Load(object sender, EventArgs e)
        {
            parent = ParentForm as ComponentParametersDlg;
            if (parent == null) { return; }

            if (parent.CmpntEntities != null)
            {
                // Only components of class "ControlBoard.Uni" become items, and VerifyCfg accepts
                // a parent name only if it is one of these items.
                foreach (Config.Entities.Component c in parent.CmpntEntities.Where(x => x.ClassName == "ControlBoard.Uni"))
                {
                    parentNameComboBox.Items.Add(c.Name);
                }
            }

            // Adds the first four DivResolution values by description; VerifyCfg and UpdateCfg
            // loop over the same range and match on the same text, so all three loops must change
            // together.
            for (Common.DivResolution i = 0; (int)i < 4; i++)
            {
                resolutionComboBox.Items.Add(i.ToDescription());
            }

            // Seeds point 1 as the stored sink ADC at 0% and point 2 as the stored tank ADC at
            // 100%, so pressing Set with 0 and 100 reproduces the stored values.
            if (config != null)
            {
                adc1 = config.AdcValueToSink;
                pct1 = 0;
                adc2 = config.AdcValueToTank;
                pct2 = 100;
            }

            Redraw();
            StartResponseHandler();
        }

        public void Closing()
        {
            StopResponseHandler();
        }

        /// <summary>
        /// Copies every config field into its control; an empty parent is shown as "---", which
        /// UpdateCfg maps back to an empty string.
        /// </summary>
        private void Redraw()
        {
            if (config == null) { return; }

            classNameLabel.Text = config.Factory.ClassName;

            parentNameComboBox.Text = String.IsNullOrEmpty(config.ParentName) ? "---" : config.ParentName;

            nameTextBox.Text = config.Name;

            divNr1TextBox.Text = config.DivNr1.ToString();
            bitPositionTextBox.Text = config.BitNr.ToString();

            adcNrTextBox.Text = config.AdcNr.ToString();
            adcToSinkTextBox.Text = config.AdcValueToSink.ToString();
            adcToTankTextBox.Text = config.AdcValueToTank.ToString();

            startingEdgeTextBox.Text = config.StartThresholdPct.ToString();
            thresholdLoTextBox.Text = config.ThresholdLoPct.ToString();
            thresholdHiTextBox.Text = config.ThresholdHiPct.ToString();

            dfltSwitchTimeStartTextBox.Text = config.DfltSwithTimeStartMs.ToString();
            dfltSwitchTimeEndTextBox.Text = config.DfltSwithTimeEndMs.ToString();

            resolutionComboBox.Text = config.Resolution.ToDescription();

            adcTextBox1.Text = adc1.ToString();
            adcTextBox2.Text = adc2.ToString();

            pctTextBox1.Text = pct1.ToString();
            pctTextBox2.Text = pct2.ToString();
        }

        /// <summary>
        /// The designer creates these controls disabled, so the fields stay read-only until the
        /// host calls this.
        /// </summary>
        public void Unlock()
        {
            nameTextBox.Enabled = true;
            parentNameComboBox.Enabled = true;

            divNr1TextBox.Enabled = true;
            bitPositionTextBox.Enabled = true;

            adcNrTextBox.Enabled = true;
            adcToSinkTextBox.Enabled = true;
            adcToTankTextBox.Enabled = true;

            startingEdgeTextBox.Enabled = true;
            thresholdLoTextBox.Enabled = true;
            thresholdHiTextBox.Enabled = true;

            dfltSwitchTimeStartTextBox.Enabled = true;
            dfltSwitchTimeEndTextBox.Enabled = true;

            resolutionComboBox.Enabled = true;
        }

        /// <summary>
        /// Checks each field on its own, OR-ing INVALID into the result and appending one line per
        /// failure to message, so all problems are reported together; the config is never touched
        /// here.
        /// </summary>
        public Common.CfgUpdateFlags VerifyCfg(ref string message)
        {
            Common.CfgUpdateFlags verify = Common.CfgUpdateFlags.NONE;

            if (!parentNameComboBox.Items.Contains(parentNameComboBox.Text))
            {
                verify |= Common.CfgUpdateFlags.INVALID;
                message += Environment.NewLine + "Invalid 'Parent Name'";
            }
            int temp;
            if (!int.TryParse(divNr1TextBox.Text, out temp) || temp < 1 || temp > 5)
            {
                verify |= Common.CfgUpdateFlags.INVALID;
                message += Environment.NewLine + "'Diverter nr.' should be between 1 and 5";
            }

            if (!int.TryParse(bitPositionTextBox.Text, out temp) || temp < 0 || temp > 127)
            {
                verify |= Common.CfgUpdateFlags.INVALID;
                message += Environment.NewLine + "'Bit Position' should be between 0 and 127";
            }

            if (!int.TryParse(adcNrTextBox.Text, out temp) || temp < 0 || temp > 15)
            {
                verify |= Common.CfgUpdateFlags.INVALID;
                message += Environment.NewLine + "'Analog input #' should be between 0 and 15";
            }

            if (!int.TryParse(adcToSinkTextBox.Text, out temp) || temp < 0 || temp > 1023)
            {
                verify |= Common.CfgUpdateFlags.INVALID;
                message += Environment.NewLine + "'ADC when to sink' should be between 0 and 1023";
            }

            if (!int.TryParse(adcToTankTextBox.Text, out temp) || temp < 0 || temp > 1023)
            {
                verify |= Common.CfgUpdateFlags.INVALID;
                message += Environment.NewLine + "'ADC when to tank' should be between 0 and 1023";
            }

            if (!int.TryParse(startingEdgeTextBox.Text, out temp) || temp < 0 || temp > 100)
            {
                verify |= Common.CfgUpdateFlags.INVALID;
                message += Environment.NewLine + "'Starting Edge' should be between 0 and 100%";
            }

            // When parsing fails, TryParse sets loLevel to 0, and that value is still used by the
            // Threshold HI check below.
            int loLevel;
            if (!int.TryParse(thresholdLoTextBox.Text, out loLevel) || loLevel < 0 || loLevel > 100)
            {
                verify |= Common.CfgUpdateFlags.INVALID;
                message += Environment.NewLine + "'Threshold LO' should be between 0 and 100%";
            }

            int hiLevel;
            // The HI value has no lower bound of its own; it must be above LO. Example: LO 30 and
            // HI "abc" give hiLevel 0, which is not above 30, so the "greater" message is shown;
            // LO 20 and HI 150 give the range message.
            if (!int.TryParse(thresholdHiTextBox.Text, out hiLevel) || hiLevel > 100 || hiLevel <= loLevel)
            {
                verify |= Common.CfgUpdateFlags.INVALID;
                if (hiLevel <= loLevel)
                {
                    message += Environment.NewLine + "'Threshold HI' should greater then 'Threshold LO'";
                }
                else
                {
                    message += Environment.NewLine + "'Threshold HI' should be between 0 and 100%";
                }
            }

            // Switch times must be positive milliseconds, with no upper limit.
            if (!int.TryParse(dfltSwitchTimeStartTextBox.Text, out temp) || temp <= 0)
            {
                verify |= Common.CfgUpdateFlags.INVALID;
                message += Environment.NewLine + "'Default switch time start' should be positive integer";
            }

            if (!int.TryParse(dfltSwitchTimeEndTextBox.Text, out temp) || temp <= 0)
            {
                verify |= Common.CfgUpdateFlags.INVALID;
                message += Environment.NewLine + "'Default switch time end' should be positive integer";
            }

            // The resolution text must exactly match one of the four descriptions offered on Load.
            bool found = false;
            for (Common.DivResolution i = 0; (int)i < 4; i++)
            {
                if (resolutionComboBox.Text == i.ToDescription())
                {
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                verify |= Common.CfgUpdateFlags.INVALID;
                message += Environment.NewLine + "'Resolution' is invalid";
            }

            return verify;
        }

        /// <summary>
        /// Expects VerifyCfg to have passed, because int.Parse throws on text it cannot read.
        /// Writes only fields that differ from the config and returns UPDATED if any changed,
        /// otherwise NONE.
        /// </summary>
        public Common.CfgUpdateFlags UpdateCfg()
        {
            Common.CfgUpdateFlags update = Common.CfgUpdateFlags.NONE;

            if (config == null) { return Common.CfgUpdateFlags.INVALID; }

            if (!config.Name.Equals(nameTextBox.Text))
            {
                config.Name = nameTextBox.Text;
                update |= Common.CfgUpdateFlags.UPDATED;
            }

            // "---" is the display form of no parent and is stored as an empty string.
            string parentName = parentNameComboBox.Text.Equals("---") ? string.Empty : parentNameComboBox.Text;
            if (!string.Equals(config.ParentName, parentName))
            {
                config.ParentName = parentName;
                update |= Common.CfgUpdateFlags.UPDATED;
            }

            int temp = int.Parse(divNr1TextBox.Text);
            if (config.DivNr1 != temp)
            {
                config.DivNr1 = temp;
                update |= Common.CfgUpdateFlags.UPDATED;
            }

            temp = int.Parse(bitPositionTextBox.Text);
            if (config.BitNr != temp)
            {
                config.BitNr = temp;
                update |= Common.CfgUpdateFlags.UPDATED;
            }

            temp = int.Parse(adcNrTextBox.Text);
            if (config.AdcNr != temp)
            {
                config.AdcNr = temp;
                update |= Common.CfgUpdateFlags.UPDATED;
            }

            temp = int.Parse(adcToSinkTextBox.Text);
            if (config.AdcValueToSink != temp)
            {
                config.AdcValueToSink = temp;
                update |= Common.CfgUpdateFlags.UPDATED;
            }

            temp = int.Parse(adcToTankTextBox.Text);
            if (config.AdcValueToTank != temp)
            {
                config.AdcValueToTank = temp;
                update |= Common.CfgUpdateFlags.UPDATED;
            }

            temp = int.Parse(startingEdgeTextBox.Text);
            if (config.StartThresholdPct != temp)
            {
                config.StartThresholdPct = temp;
                update |= Common.CfgUpdateFlags.UPDATED;
            }

            temp = int.Parse(thresholdLoTextBox.Text);
            if (config.ThresholdLoPct != temp)
            {
                config.ThresholdLoPct = temp;
                update |= Common.CfgUpdateFlags.UPDATED;
            }

            temp = int.Parse(thresholdHiTextBox.Text);
            if (config.ThresholdHiPct != temp)
            {
                config.ThresholdHiPct = temp;
                update |= Common.CfgUpdateFlags.UPDATED;
            }

            temp = int.Parse(dfltSwitchTimeStartTextBox.Text);
            if (config.DfltSwithTimeStartMs != temp)
            {
                config.DfltSwithTimeStartMs = temp;
                update |= Common.CfgUpdateFlags.UPDATED;
            }

            temp = int.Parse(dfltSwitchTimeEndTextBox.Text);
            if (config.DfltSwithTimeEndMs != temp)
            {
                config.DfltSwithTimeEndMs = temp;
                update |= Common.CfgUpdateFlags.UPDATED;
            }

            // If no description matches, Resolution keeps its previous value.
            for (Common.DivResolution divRes = 0; (int)divRes < 4; divRes++)
            {
                if (resolutionComboBox.Text == divRes.ToDescription())
                {
                    if (config.Resolution != divRes)
                    {
                        config.Resolution = divRes;
                        update |= Common.CfgUpdateFlags.UPDATED;
                    }
                    break;
                }
            }

            return update;
        }
        #endregion

        #region Diverter ADC
        /// <summary>
        /// The reply is handled by the CmdResponseHandler subscription from StartResponseHandler,
        /// which stores it in adc1 and updates its text box.
        /// </summary>
        private void getButton1_Click(object sender, EventArgs e)
        {
            Diverter.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.GetAdc1, config));
        }

        private void getButton2_Click(object sender, EventArgs e)
        {
            Diverter.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.GetAdc2, config));
        }

        /// <summary>
        /// Shared by both Set buttons. Nothing happens unless both percent fields parse to 0..100.
        /// The ADC values come from adc1 and adc2, so text typed into adcTextBox1 or adcTextBox2 is
        /// not used.
        /// </summary>
        private void setButton_Click(object sender, EventArgs e)
        {
            int temp1, temp2;
            if (int.TryParse(pctTextBox1.Text, out temp1) && temp1 >= 0 && temp1 <= 100 &&
                int.TryParse(pctTextBox2.Text, out temp2) && temp2 >= 0 && temp2 <= 100)
            {
                pct1 = temp1;
                pct2 = temp2;

                UpdateDivAdc();
            }
        }

        /// <summary>
        /// Fits a line through the two points and reads it at 0% and 100%. Example: adc1 200 at 10%
        /// and adc2 800 at 90% give mul = 600/80 = 7.5; to_sink = -10*7.5+200+0.5 = 125.5 → 125,
        /// and to_tank = 90*7.5+200+0.5 = 875.5 → 875.
        /// </summary>
        private void UpdateDivAdc()
        {
            // Equal ADCs would give a zero slope, and equal percents a division by zero, so either
            // case leaves the fields unchanged.
            if (adc1 == adc2 || pct1 == pct2)
            {
                return;
            }

            double mul = (float)(adc2 - adc1) / (float)(pct2 - pct1);

            int to_sink = (int)((float)(0 - pct1) * mul + (float)adc1 + 0.5);
            int to_tank = (int)((float)(100 - pct1) * mul + (float)adc1 + 0.5);

            // Results are written only if both are non-negative; values above 1023 are still
            // written and are rejected later by VerifyCfg.
            if (to_sink >= 0 && to_tank >= 0)
            {
                adcToSinkTextBox.Text = to_sink.ToString();
                adcToTankTextBox.Text = to_tank.ToString();
            }
        }
        #endregion

        #region Diverter User interface
        private void startButton_Click(object sender, EventArgs e)
        {
            // Start sends the diverter to the tank and Stop sends it to the sink, both through the
            // same Diverter.OnCfgChange path as the Get buttons.
            Diverter.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.DivToTank, config));
        }

        private void stopButton_Click(object sender, EventArgs e)
        {
            Diverter.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.DivToSink, config));
        }

        private void updateButton_Click(object sender, EventArgs e)
        {
            Diverter.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.ReadDivTransition, config));
        }
        #endregion

        #region Process event connection and response
        /// <summary>
        /// Static entry point that forwards a command response to every subscriber. An exception is
        /// logged instead of reaching the caller, but subscribers after the failing one in the
        /// chain are not invoked.
        /// </summary>
        public static void OnCmdResponse(object sender, CmdResponseArgs args)
        {
            if (CmdResponseHandler == null) { return; }

            try { CmdResponseHandler(sender, args); }
            catch (Exception e) { log.Error("CmdResponseHandler(...) failed", e); }
        }

        public static event EventHandler<CmdResponseArgs> CmdResponseHandler;

        public void StartResponseHandler()
        {
            Handlers.AdcChangedHandler += HandleAdcChanged;

            // The lambda captures this instance and reacts only to GetAdc1 and GetAdc2 replies;
            // all other commands are ignored.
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

        public void StopResponseHandler()
        {
            // Setting the static event to null removes every subscriber, including any added by
            // other instances of this control.
            CmdResponseHandler = null;
            Handlers.AdcChangedHandler -= HandleAdcChanged;
        }

        private void HandleAdcChanged(object sndr, CmdResponseArgs args)
        {
            // Control members must be touched on the thread that created them, so a reading raised
            // on another thread is marshalled with Invoke.
            if (InvokeRequired)
            {
                Invoke(new EventHandler<CmdResponseArgs>(OnAdcChanged), new object[] { sndr, args });
                return;
            }
            OnAdcChanged(sndr, args);
        }

        private void OnAdcChanged(object sender, CmdResponseArgs data)
        {
            // Shows only live readings whose Id equals this diverter's BitNr; readings for other
            // diverters are ignored.
            if (data.Command == CfgChangeCmd.GetAdc && data.Id == config.BitNr)
            {
                adcTextBox.Text = data.Response.ToString();
            }
        }
        #endregion
    }
}
