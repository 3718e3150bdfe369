/*
 * Lets the component parameters dialog edit a SaveFlowmeterCorrCfg: seven flowmeter slots, each
 * pairing a flowmeter component name with range choices 0 to 5, plus a name, a certificate format
 * and a validity in days. On load, each slot's combo box is filled with "---" and the names of the
 * dialog's components whose factory is the flowmeter factory. Redraw then copies the config into
 * the controls, which start disabled until Unlock is called. VerifyCfg checks the control values
 * and reports every problem found, without touching the config. UpdateCfg writes each changed
 * value back into the config and returns flags saying what changed.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Config.Entities;
using MELSAVIA.Rig.Configs;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Uni.FlowMeter;
using MELSAVIA.UI.Bench.Components;

namespace MELSAVIA.Rig.Output.DB.SaveFlowmeterCorrections
{
    public partial class SaveFlowmeterCorrCfgCtrl : ConfigCtrlUtils, IComponentCfgCtrl
    {
        /// <summary>
        /// Host dialog, taken from ParentForm on load; it is used only to read the component list
        /// for the combo boxes.
        /// </summary>
        ComponentParametersDlg parent;
        /// <summary>
        /// Holds the config being edited. It is null when the assigned value is not a
        /// SaveFlowmeterCorrCfg; Redraw then leaves the controls alone and UpdateCfg returns
        /// FatalError.
        /// </summary>
        SaveFlowmeterCorrCfg config;

        #region IConfigCtrl

        /// <summary>
        /// This control has no extended view to offer the host.
        /// </summary>
        public bool ShowMore { get { return false; } }

        /// <summary>
        /// The getter returns the typed field, so a value of another type that was assigned comes
        /// back as null.
        /// </summary>
        public IComponentCfg Config
        {
            get { return config; }
            set
            {
                // The as cast gives null rather than throwing when the type does not match.
                config = value as SaveFlowmeterCorrCfg;
                // Drawing happens at once, so this setter can run before or after Load. When it
                // runs first, combo texts are set before any items exist; Load redraws once the
                // items are in place.
                Redraw();
            }
        }

        #endregion


        /// <summary>
        /// The designer creates every input control with Enabled = false, so the control is
        /// read-only until Unlock runs.
        /// </summary>
        public SaveFlowmeterCorrCfgCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the flowmeter choice lists from the host dialog and then redraws, so the config's
        /// flowmeter names are shown against lists that now hold them.
        /// </summary>
        private void SaveFlowmeterCorrCfgCtrl_Load(object sender, EventArgs e)
        {
            parent = ParentForm as ComponentParametersDlg;
            // Outside a ComponentParametersDlg nothing is loaded or redrawn here; whatever the
            // Config setter drew stays as it is.
            if (parent == null)
                return;
            if (parent.CmpntEntities != null)
            {
                // "---" is added first in each list. It is the entry Redraw shows for an empty
                // flowmeter name and the value VerifyCfg treats as an unassigned slot.
                flowmeter1ComboBox.Items.Add("---");
                flowmeter2ComboBox.Items.Add("---");
                flowmeter3ComboBox.Items.Add("---");
                flowmeter4ComboBox.Items.Add("---");
                flowmeter5ComboBox.Items.Add("---");
                flowmeter6ComboBox.Items.Add("---");
                flowmeter7ComboBox.Items.Add("---");
                // The same names are appended to all seven lists in the dialog's component order.
                // Items.Add does not remove duplicates, so two components with one name give two
                // identical entries.
                foreach (Component cmpnt in parent.CmpntEntities)
                {
                    // Only components whose class name resolves to the flowmeter factory are
                    // offered; a lookup that returns null fails the is test and the component is
                    // skipped.
                    if (MelsaviaComponents.CmpntFactoryFromClassName(cmpnt.ClassName) is Rig.Uni.FlowMeter.Factory)
                    {
                        flowmeter1ComboBox.Items.Add(cmpnt.Name);
                        flowmeter2ComboBox.Items.Add(cmpnt.Name);
                        flowmeter3ComboBox.Items.Add(cmpnt.Name);
                        flowmeter4ComboBox.Items.Add(cmpnt.Name);
                        flowmeter5ComboBox.Items.Add(cmpnt.Name);
                        flowmeter6ComboBox.Items.Add(cmpnt.Name);
                        flowmeter7ComboBox.Items.Add(cmpnt.Name);
                    }
                }
            }
            // Redraws even when CmpntEntities is null, so the config values still appear in the
            // controls.
            Redraw();
        }

        #region IComponentCfgCtrl Members

        /// <summary>
        /// Nothing is held that needs releasing when the dialog closes.
        /// </summary>
        public void Closing()
        {
        }

        /// <summary>
        /// Copies every config value into its control. Range 0 has no config field; its checkbox is
        /// derived and is checked only when ranges 1 to 5 are all false. For example, Flowm1Rng2
        /// true and the rest false leaves flowm1Rng0CheckBox unchecked and flowm1Rng2CheckBox
        /// checked.
        /// </summary>
        private void Redraw()
        {
            // Called from both the Config setter and Load, so either one may come first.
            if (config == null)
                return;
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
            // A null or empty flowmeter name is shown as "---", matching the first entry added to
            // each list on load.
            flowmeter1ComboBox.Text = string.IsNullOrEmpty(config.Flowmeter1) ? "---" : config.Flowmeter1;
            flowm1Rng1CheckBox.Checked = config.Flowm1Rng1;
            flowm1Rng2CheckBox.Checked = config.Flowm1Rng2;
            flowm1Rng3CheckBox.Checked = config.Flowm1Rng3;
            flowm1Rng4CheckBox.Checked = config.Flowm1Rng4;
            flowm1Rng5CheckBox.Checked = config.Flowm1Rng5;
            // The derived range 0 box keeps the display consistent with the either-0-or-1-to-5
            // rule that VerifyCfg enforces.
            flowm1Rng0CheckBox.Checked = !config.Flowm1Rng1 && !config.Flowm1Rng2 && !config.Flowm1Rng3 &&
                                       !config.Flowm1Rng4 && !config.Flowm1Rng5;
            flowmeter2ComboBox.Text = string.IsNullOrEmpty(config.Flowmeter2) ? "---" : config.Flowmeter2;
            flowm2Rng1CheckBox.Checked = config.Flowm2Rng1;
            flowm2Rng2CheckBox.Checked = config.Flowm2Rng2;
            flowm2Rng3CheckBox.Checked = config.Flowm2Rng3;
            flowm2Rng4CheckBox.Checked = config.Flowm2Rng4;
            flowm2Rng5CheckBox.Checked = config.Flowm2Rng5;
            flowm2Rng0CheckBox.Checked = !config.Flowm2Rng1 && !config.Flowm2Rng2 && !config.Flowm2Rng3 &&
                                       !config.Flowm2Rng4 && !config.Flowm2Rng5;
            flowmeter3ComboBox.Text = string.IsNullOrEmpty(config.Flowmeter3) ? "---" : config.Flowmeter3;
            flowm3Rng1CheckBox.Checked = config.Flowm3Rng1;
            flowm3Rng2CheckBox.Checked = config.Flowm3Rng2;
            flowm3Rng3CheckBox.Checked = config.Flowm3Rng3;
            flowm3Rng4CheckBox.Checked = config.Flowm3Rng4;
            flowm3Rng5CheckBox.Checked = config.Flowm3Rng5;
            flowm3Rng0CheckBox.Checked = !config.Flowm3Rng1 && !config.Flowm3Rng2 && !config.Flowm3Rng3 &&
                                       !config.Flowm3Rng4 && !config.Flowm3Rng5;
            flowmeter4ComboBox.Text = string.IsNullOrEmpty(config.Flowmeter4) ? "---" : config.Flowmeter4;
            flowm4Rng1CheckBox.Checked = config.Flowm4Rng1;
            flowm4Rng2CheckBox.Checked = config.Flowm4Rng2;
            flowm4Rng3CheckBox.Checked = config.Flowm4Rng3;
            flowm4Rng4CheckBox.Checked = config.Flowm4Rng4;
            flowm4Rng5CheckBox.Checked = config.Flowm4Rng5;
            flowm4Rng0CheckBox.Checked = !config.Flowm4Rng1 && !config.Flowm4Rng2 && !config.Flowm4Rng3 &&
                                       !config.Flowm4Rng4 && !config.Flowm4Rng5;
            flowmeter5ComboBox.Text = string.IsNullOrEmpty(config.Flowmeter5) ? "---" : config.Flowmeter5;
            flowm5Rng1CheckBox.Checked = config.Flowm5Rng1;
            flowm5Rng2CheckBox.Checked = config.Flowm5Rng2;
            flowm5Rng3CheckBox.Checked = config.Flowm5Rng3;
            flowm5Rng4CheckBox.Checked = config.Flowm5Rng4;
            flowm5Rng5CheckBox.Checked = config.Flowm5Rng5;
            flowm5Rng0CheckBox.Checked = !config.Flowm5Rng1 && !config.Flowm5Rng2 && !config.Flowm5Rng3 &&
                                       !config.Flowm5Rng4 && !config.Flowm5Rng5;
            flowmeter6ComboBox.Text = string.IsNullOrEmpty(config.Flowmeter6) ? "---" : config.Flowmeter6;
            flowm6Rng1CheckBox.Checked = config.Flowm6Rng1;
            flowm6Rng2CheckBox.Checked = config.Flowm6Rng2;
            flowm6Rng3CheckBox.Checked = config.Flowm6Rng3;
            flowm6Rng4CheckBox.Checked = config.Flowm6Rng4;
            flowm6Rng5CheckBox.Checked = config.Flowm6Rng5;
            flowm6Rng0CheckBox.Checked = !config.Flowm6Rng1 && !config.Flowm6Rng2 && !config.Flowm6Rng3 &&
                                       !config.Flowm6Rng4 && !config.Flowm6Rng5;
            flowmeter7ComboBox.Text = string.IsNullOrEmpty(config.Flowmeter7) ? "---" : config.Flowmeter7;
            flowm7Rng1CheckBox.Checked = config.Flowm7Rng1;
            flowm7Rng2CheckBox.Checked = config.Flowm7Rng2;
            flowm7Rng3CheckBox.Checked = config.Flowm7Rng3;
            flowm7Rng4CheckBox.Checked = config.Flowm7Rng4;
            flowm7Rng5CheckBox.Checked = config.Flowm7Rng5;
            flowm7Rng0CheckBox.Checked = !config.Flowm7Rng1 && !config.Flowm7Rng2 && !config.Flowm7Rng3 &&
                                       !config.Flowm7Rng4 && !config.Flowm7Rng5;
            // The certificate format is shown as stored; the hint text in label2 sits beside it.
            certificateTextBox.Text = config.CertificateFmt;
            // The stored validity is shown as text; VerifyCfg parses it back and UpdateCfg hands
            // the text to UpdateDifferent.
            validityTextBox.Text = config.ValidityDays.ToString();
        }

        /// <summary>
        /// Enables the name, every combo box, every range checkbox including range 0, and the
        /// certificate and validity boxes. Labels stay as they are, and nothing in this class
        /// disables the controls again.
        /// </summary>
        public void Unlock()
        {
            nameTextBox.Enabled = true;
            flowmeter1ComboBox.Enabled = true;
            flowm1Rng0CheckBox.Enabled = true;
            flowm1Rng1CheckBox.Enabled = true;
            flowm1Rng2CheckBox.Enabled = true;
            flowm1Rng3CheckBox.Enabled = true;
            flowm1Rng4CheckBox.Enabled = true;
            flowm1Rng5CheckBox.Enabled = true;
            flowmeter2ComboBox.Enabled = true;
            flowm2Rng0CheckBox.Enabled = true;
            flowm2Rng1CheckBox.Enabled = true;
            flowm2Rng2CheckBox.Enabled = true;
            flowm2Rng3CheckBox.Enabled = true;
            flowm2Rng4CheckBox.Enabled = true;
            flowm2Rng5CheckBox.Enabled = true;
            flowmeter3ComboBox.Enabled = true;
            flowm3Rng0CheckBox.Enabled = true;
            flowm3Rng1CheckBox.Enabled = true;
            flowm3Rng2CheckBox.Enabled = true;
            flowm3Rng3CheckBox.Enabled = true;
            flowm3Rng4CheckBox.Enabled = true;
            flowm3Rng5CheckBox.Enabled = true;
            flowmeter4ComboBox.Enabled = true;
            flowm4Rng0CheckBox.Enabled = true;
            flowm4Rng1CheckBox.Enabled = true;
            flowm4Rng2CheckBox.Enabled = true;
            flowm4Rng3CheckBox.Enabled = true;
            flowm4Rng4CheckBox.Enabled = true;
            flowm4Rng5CheckBox.Enabled = true;
            flowmeter5ComboBox.Enabled = true;
            flowm5Rng0CheckBox.Enabled = true;
            flowm5Rng1CheckBox.Enabled = true;
            flowm5Rng2CheckBox.Enabled = true;
            flowm5Rng3CheckBox.Enabled = true;
            flowm5Rng4CheckBox.Enabled = true;
            flowm5Rng5CheckBox.Enabled = true;
            flowmeter6ComboBox.Enabled = true;
            flowm6Rng0CheckBox.Enabled = true;
            flowm6Rng1CheckBox.Enabled = true;
            flowm6Rng2CheckBox.Enabled = true;
            flowm6Rng3CheckBox.Enabled = true;
            flowm6Rng4CheckBox.Enabled = true;
            flowm6Rng5CheckBox.Enabled = true;
            flowmeter7ComboBox.Enabled = true;
            flowm7Rng0CheckBox.Enabled = true;
            flowm7Rng1CheckBox.Enabled = true;
            flowm7Rng2CheckBox.Enabled = true;
            flowm7Rng3CheckBox.Enabled = true;
            flowm7Rng4CheckBox.Enabled = true;
            flowm7Rng5CheckBox.Enabled = true;
            certificateTextBox.Enabled = true;
            validityTextBox.Enabled = true;
        }

        /// <summary>
        /// Checks all seven slots and the validity field, collecting the problems instead of
        /// stopping at the first one. Each problem sets FatalError and appends a newline plus a
        /// text built from the matching label, so the caller receives one line per fault. No other
        /// flag is ever set here, and the config is not read or changed.
        /// </summary>
        public Common.CfgUpdateFlags VerifyCfg(ref string message)
        {
            // Starts at None, so a fully valid form returns None.
            Common.CfgUpdateFlags rslt = Common.CfgUpdateFlags.None;
            // The combo boxes are editable, so typed text can name no listed component.
            // Items.Contains is an exact, case-sensitive match against "---" and the flowmeter
            // names loaded in SaveFlowmeterCorrCfgCtrl_Load.
            if (!flowmeter1ComboBox.Items.Contains(flowmeter1ComboBox.Text))
            {
                rslt |= Common.CfgUpdateFlags.FatalError;
                message += Environment.NewLine + string.Format("Invalid {0}", flowmeter1Label.Text);
            }
            // A slot left at "---" skips the range check, so its checkboxes may be in any state.
            if (flowmeter1ComboBox.Text != "---")
            {
                // Range 0 must be checked exactly when none of ranges 1 to 5 is. Range 0 together
                // with range 3 gives true == true and fails. No box checked gives false == false
                // and also fails. Range 0 alone, or any mix of 1 to 5 without 0, passes.
                if (flowm1Rng0CheckBox.Checked ==
                    (flowm1Rng1CheckBox.Checked || flowm1Rng2CheckBox.Checked ||
                    flowm1Rng3CheckBox.Checked || flowm1Rng4CheckBox.Checked || flowm1Rng5CheckBox.Checked))
                {
                    rslt |= Common.CfgUpdateFlags.FatalError;
                    // This can follow the invalid-name message for the same slot, because the
                    // range check does not depend on the name check.
                    message += Environment.NewLine + string.Format("Invalid ranges for {0}", flowmeter1Label.Text);
                }
            }

            // Slots 2 to 7 repeat the slot 1 checks with their own controls. Each message uses
            // that slot's label text, such as "Flowmeter 2".
            if (!flowmeter2ComboBox.Items.Contains(flowmeter2ComboBox.Text))
            {
                rslt |= Common.CfgUpdateFlags.FatalError;
                message += Environment.NewLine + string.Format("Invalid {0}", flowmeter2Label.Text);
            }
            if (flowmeter2ComboBox.Text != "---")
            {
                if (flowm2Rng0CheckBox.Checked ==
                    (flowm2Rng1CheckBox.Checked || flowm2Rng2CheckBox.Checked ||
                    flowm2Rng3CheckBox.Checked || flowm2Rng4CheckBox.Checked || flowm2Rng5CheckBox.Checked))
                {
                    rslt |= Common.CfgUpdateFlags.FatalError;
                    message += Environment.NewLine + string.Format("Invalid ranges for {0}", flowmeter2Label.Text);
                }
            }

            if (!flowmeter3ComboBox.Items.Contains(flowmeter3ComboBox.Text))
            {
                rslt |= Common.CfgUpdateFlags.FatalError;
                message += Environment.NewLine + string.Format("Invalid {0}", flowmeter3Label.Text);
            }
            if (flowmeter3ComboBox.Text != "---")
            {
                if (flowm3Rng0CheckBox.Checked ==
                    (flowm3Rng1CheckBox.Checked || flowm3Rng2CheckBox.Checked ||
                    flowm3Rng3CheckBox.Checked || flowm3Rng4CheckBox.Checked || flowm3Rng5CheckBox.Checked))
                {
                    rslt |= Common.CfgUpdateFlags.FatalError;
                    message += Environment.NewLine + string.Format("Invalid ranges for {0}", flowmeter3Label.Text);
                }
            }

            if (!flowmeter4ComboBox.Items.Contains(flowmeter4ComboBox.Text))
            {
                rslt |= Common.CfgUpdateFlags.FatalError;
                message += Environment.NewLine + string.Format("Invalid {0}", flowmeter4Label.Text);
            }
            if (flowmeter4ComboBox.Text != "---")
            {
                if (flowm4Rng0CheckBox.Checked ==
                    (flowm4Rng1CheckBox.Checked || flowm4Rng2CheckBox.Checked ||
                    flowm4Rng3CheckBox.Checked || flowm4Rng4CheckBox.Checked || flowm4Rng5CheckBox.Checked))
                {
                    rslt |= Common.CfgUpdateFlags.FatalError;
                    message += Environment.NewLine + string.Format("Invalid ranges for {0}", flowmeter4Label.Text);
                }
            }

            if (!flowmeter5ComboBox.Items.Contains(flowmeter5ComboBox.Text))
            {
                rslt |= Common.CfgUpdateFlags.FatalError;
                message += Environment.NewLine + string.Format("Invalid {0}", flowmeter5Label.Text);
            }
            if (flowmeter5ComboBox.Text != "---")
            {
                if (flowm5Rng0CheckBox.Checked ==
                    (flowm5Rng1CheckBox.Checked || flowm5Rng2CheckBox.Checked ||
                    flowm5Rng3CheckBox.Checked || flowm5Rng4CheckBox.Checked || flowm5Rng5CheckBox.Checked))
                {
                    rslt |= Common.CfgUpdateFlags.FatalError;
                    message += Environment.NewLine + string.Format("Invalid ranges for {0}", flowmeter5Label.Text);
                }
            }

            if (!flowmeter6ComboBox.Items.Contains(flowmeter6ComboBox.Text))
            {
                rslt |= Common.CfgUpdateFlags.FatalError;
                message += Environment.NewLine + string.Format("Invalid {0}", flowmeter6Label.Text);
            }
            if (flowmeter6ComboBox.Text != "---")
            {
                if (flowm6Rng0CheckBox.Checked ==
                    (flowm6Rng1CheckBox.Checked || flowm6Rng2CheckBox.Checked ||
                    flowm6Rng3CheckBox.Checked || flowm6Rng4CheckBox.Checked || flowm6Rng5CheckBox.Checked))
                {
                    rslt |= Common.CfgUpdateFlags.FatalError;
                    message += Environment.NewLine + string.Format("Invalid ranges for {0}", flowmeter6Label.Text);
                }
            }

            if (!flowmeter7ComboBox.Items.Contains(flowmeter7ComboBox.Text))
            {
                rslt |= Common.CfgUpdateFlags.FatalError;
                message += Environment.NewLine + string.Format("Invalid {0}", flowmeter7Label.Text);
            }
            if (flowmeter7ComboBox.Text != "---")
            {
                if (flowm7Rng0CheckBox.Checked ==
                    (flowm7Rng1CheckBox.Checked || flowm7Rng2CheckBox.Checked ||
                    flowm7Rng3CheckBox.Checked || flowm7Rng4CheckBox.Checked || flowm7Rng5CheckBox.Checked))
                {
                    rslt |= Common.CfgUpdateFlags.FatalError;
                    message += Environment.NewLine + string.Format("Invalid ranges for {0}", flowmeter7Label.Text);
                }
            }

            // The validity must parse as an int and be zero or more, so 0 is accepted. Text such
            // as "abc", "1.5" or "-1" fails.
            int validity;
            if (!int.TryParse(validityTextBox.Text, out validity) || validity < 0)
            {
                rslt |= Common.CfgUpdateFlags.FatalError;
                message += Environment.NewLine + string.Format("Invalid {0}", validityLabel.Text);
            }
            return rslt;
        }

        /// <summary>
        /// Writes the control values into the config and ORs together the flags for each field that
        /// changed, so None means nothing differed. Nothing here checks the ranges or the combo
        /// texts; those checks are in VerifyCfg.
        /// </summary>
        public Common.CfgUpdateFlags UpdateCfg()
        {
            Common.CfgUpdateFlags rslt = Common.CfgUpdateFlags.None;
            // Without a config there is nothing to write; FatalError is returned and no control is
            // read.
            if (config == null)
                return Common.CfgUpdateFlags.FatalError;
            // The name is compared and assigned directly rather than through UpdateDifferent, and
            // it carries the same Essential and Recalculate flags.
            if (config.Name != nameTextBox.Text)
            {
                config.Name = nameTextBox.Text;
                rslt |= Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate;
            }
            // The combo text goes to UpdateDifferent unchanged, "---" included, while Redraw shows
            // an empty stored name as "---".
            rslt |= UpdateDifferent(ref config.Flowmeter1, flowmeter1ComboBox.Text, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            // Only ranges 1 to 5 are written. Range 0 has no config field, so its checkbox matters
            // only to VerifyCfg and is rebuilt by Redraw from the other five.
            rslt |= UpdateDifferent(ref config.Flowm1Rng1, flowm1Rng1CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm1Rng2, flowm1Rng2CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm1Rng3, flowm1Rng3CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm1Rng4, flowm1Rng4CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm1Rng5, flowm1Rng5CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowmeter2, flowmeter2ComboBox.Text, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm2Rng1, flowm2Rng1CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm2Rng2, flowm2Rng2CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm2Rng3, flowm2Rng3CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm2Rng4, flowm2Rng4CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm2Rng5, flowm2Rng5CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowmeter3, flowmeter3ComboBox.Text, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm3Rng1, flowm3Rng1CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm3Rng2, flowm3Rng2CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm3Rng3, flowm3Rng3CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm3Rng4, flowm3Rng4CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm3Rng5, flowm3Rng5CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowmeter4, flowmeter4ComboBox.Text, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm4Rng1, flowm4Rng1CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm4Rng2, flowm4Rng2CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm4Rng3, flowm4Rng3CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm4Rng4, flowm4Rng4CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm4Rng5, flowm4Rng5CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowmeter5, flowmeter5ComboBox.Text, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm5Rng1, flowm5Rng1CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm5Rng2, flowm5Rng2CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm5Rng3, flowm5Rng3CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm5Rng4, flowm5Rng4CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm5Rng5, flowm5Rng5CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowmeter6, flowmeter6ComboBox.Text, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm6Rng1, flowm6Rng1CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm6Rng2, flowm6Rng2CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm6Rng3, flowm6Rng3CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm6Rng4, flowm6Rng4CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm6Rng5, flowm6Rng5CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowmeter7, flowmeter7ComboBox.Text, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm7Rng1, flowm7Rng1CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm7Rng2, flowm7Rng2CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm7Rng3, flowm7Rng3CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm7Rng4, flowm7Rng4CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            rslt |= UpdateDifferent(ref config.Flowm7Rng5, flowm7Rng5CheckBox.Checked, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            // The certificate text is passed as typed, with no check made in this class.
            rslt |= UpdateDifferent(ref config.CertificateFmt, certificateTextBox.Text, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            // The validity goes to UpdateDifferent as raw text, so converting it happens in the
            // overload picked for the ValidityDays field. A value VerifyCfg would reject is not
            // filtered out here.
            rslt |= UpdateDifferent(ref config.ValidityDays, validityTextBox.Text, Common.CfgUpdateFlags.Essential | Common.CfgUpdateFlags.Recalculate);
            // Each changed field adds Essential and Recalculate, so any single change yields both
            // flags and the result never holds one without the other.
            return rslt;
        }
        #endregion
   }
}
