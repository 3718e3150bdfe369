/*
 * Edits an EntryFormCfg in the component parameters dialog. Setting Config casts the value and
 * redraws the fields. On load, the parent list gets "---" plus the names of every
 * production-tracing component, and the close-key list gets its three choices. Fields stay
 * disabled until Unlock. VerifyCfg must pass before UpdateCfg runs, because UpdateCfg parses the
 * count with int.Parse, which throws on text that VerifyCfg would reject.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using MELSAVIA.UI.Bench.Components;
using Common;
using MELSAVIA.Rig.Generic;
using Config.Entities;
using MELSAVIA.Rig.Output.DB.ProductionTracing;
using MELSAVIA.Rig.DataEntry.S620;

namespace MELSAVIA.Rig.DataEntry.S620
{
    public partial class EntryFormCfgCtrl : UserControl, IComponentCfgCtrl
    {
        private ComponentParametersDlg parent = null;
        private EntryFormCfg config = null;

        public bool ShowMore { get { return false; } }

        public IComponentCfg Config
        {
            get { return config; }
            set
            {
                config = value as EntryFormCfg;
                Redraw();
            }
        }

        public EntryFormCfgCtrl() // used for ComponentCfgCtrl UI
        {
            InitializeComponent();
        }

        /// <summary>
        /// The lists are filled only when the control sits in a ComponentParametersDlg. Redraw runs
        /// again afterwards, because the combo box text is set against items that only exist from
        /// this point.
        /// </summary>
        private void EntryFormCfgCtrl_Load(object sender, System.EventArgs e)
        {
            Localize();
            parent = this.ParentForm as ComponentParametersDlg;
            if (parent != null)
            {
                parentNameComboBox.Items.Add("---");
                if (parent.CmpntEntities != null)
                {
                    foreach (Config.Entities.Component component in parent.CmpntEntities)
                    {
                        var factory = MelsaviaComponents.CmpntFactoryFromClassName(component.ClassName);
                        if (factory is MELSAVIA.Rig.Output.DB.ProductionTracing.Factory)
                        {
                            parentNameComboBox.Items.Add(component.Name);
                        }
                    }
                }
                closeButtonComboBox.Items.Add("<none>");
                closeButtonComboBox.Items.Add("Tab");
                closeButtonComboBox.Items.Add("+");
                this.Redraw();
            }
        }

        private void Localize()
        {
            productionTracingCheckBox.Text = "Sledovanie výroby";
        }

        public void Closing()
        {
        }

        /// <summary>
        /// Does nothing when Config was given something other than an EntryFormCfg, because the
        /// cast leaves config null.
        /// </summary>
        private void Redraw()
        {
            if (config != null)
            {
                classNameLabel.Text = config.Factory.ClassName;
                nameTextBox.Text = config.Name;
                parentNameComboBox.Text = string.IsNullOrEmpty(config.ParentName) ? "---" : config.ParentName;
                maxWMsCountTextBox.Text = config.MaxWMsCount.ToString();
                closeButtonComboBox.Text = (config.CloseButton == '+') ? "+" : (config.CloseButton == '\t') ? "Tab" : "<none>";
                productionTracingCheckBox.Checked = config.ProductionTracing;
                ordersFromProdTracingCheckBox.Checked = config.OrdersFromProdTracing;
            }
        }

        public void Unlock()
        {
            nameTextBox.Enabled = true;
            parentNameComboBox.Enabled = true;
            maxWMsCountTextBox.Enabled = true;
            closeButtonComboBox.Enabled = true;
            productionTracingCheckBox.Enabled = true;
            ordersFromProdTracingCheckBox.Enabled = true;
        }

        /// <summary>
        /// Checks every field and appends one message line for each invalid one, so a missing
        /// parent together with a count of "abc" gives two lines. The count must parse and lie
        /// between 1 and 40.
        /// </summary>
        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            int maxWMsCount;

            CfgUpdateFlags flags = 0;
            if (!parentNameComboBox.Items.Contains(parentNameComboBox.Text))
            {
                flags |= CfgUpdateFlags.Invalid;
                message += Environment.NewLine + "Invalid 'Parent Name'";
            }
            if (!int.TryParse(maxWMsCountTextBox.Text, out maxWMsCount) || maxWMsCount <= 0 || maxWMsCount > 40)
            {
                flags |= CfgUpdateFlags.Invalid;
                message += Environment.NewLine + "Invalid 'Max. water meters count'";
            }
            if (!closeButtonComboBox.Items.Contains(closeButtonComboBox.Text))
            {
                flags |= CfgUpdateFlags.Invalid;
                message += Environment.NewLine + "Invalid 'Close button'";
            }
            return flags;
        }

        public CfgUpdateFlags UpdateCfg()
        {
            CfgUpdateFlags flags = CfgUpdateFlags.Updated;

            if (this.config == null)
            {
                return CfgUpdateFlags.Invalid;
            }
            config.Name = nameTextBox.Text;
            // "---" becomes an empty ParentName, which EntryForm's constructor treats as having no
            // tracing parent.
            config.ParentName = parentNameComboBox.Text.Equals("---") ? string.Empty : parentNameComboBox.Text;
            config.MaxWMsCount = int.Parse(maxWMsCountTextBox.Text);
            config.CloseButton = (closeButtonComboBox.Text == "+") ? '+' : (closeButtonComboBox.Text == "Tab") ? '\t' : '\0';
            config.ProductionTracing = productionTracingCheckBox.Checked;
            config.OrdersFromProdTracing = ordersFromProdTracingCheckBox.Checked;
            
            return flags;
        }
    }
}
