/*
 * Edits a component configuration that implements IParamsProvider through a list view with one row
 * per parameter: the parameter name in column 0 and its text value in column 1. The constructor
 * builds one hidden editor per parameter, and clicking a value cell hands that editor to the list
 * view for in-place editing. Each accepted edit is written to the provider at once, and its update
 * flags are gathered in flags. UpdateCfg later applies name and parent changes and returns those
 * gathered flags together with Renamed when needed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Configs.ParamsProvider
{
    public partial class ComponentCfgCtrl : UserControl, IComponentCfgCtrl
    {
        /// <summary>
        /// Config returns this same object cast to IComponentCfg, so Redraw and UpdateCfg need it
        /// to implement both interfaces.
        /// </summary>
        private IParamsProvider paramsProvider;
        /// <summary>
        /// One editor per parameter, indexed by the parameter index that each list item carries in
        /// its Tag.
        /// </summary>
        private Control[] editors;
        /// <summary>
        /// OR of the flags returned by every accepted parameter edit since construction; UpdateCfg
        /// starts from this value.
        /// </summary>
        private CfgUpdateFlags flags;

        /// <summary>
        /// A parameter whose name contains "password" or "user id", in any letter case, gets a
        /// masked text box and a masked cell after editing.
        /// </summary>
        private bool IsPassword(int i)
        {
            string lower = paramsProvider.ParamName(i).ToLower();
            return lower.Contains("password") || lower.Contains("user id");
        }
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(ComponentCfgCtrl));
        /// <summary>
        /// Shown in the value cell after a password edit; AkaPwd1 is its single character, used to
        /// tell whether the edited text still holds the mask.
        /// </summary>
        private static readonly string AkaPwd = "········";
        private static readonly string AkaPwd1 = "·";

        #region IEntryFormCfgCtrl implementation

        public bool ShowMore { get { return false; } }

        /// <summary>
        /// Obtain config from parms
        /// </summary>
        public IComponentCfg Config
        {
            get { return paramsProvider as IComponentCfg; }
            set
            {
                paramsProvider = value as IParamsProvider;
                Redraw();
            }
        }

        #endregion

        public ComponentCfgCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// For components without a parent: the parent selection is hidden.
        /// </summary>
        public ComponentCfgCtrl(IParamsProvider paramsProvider) : this(paramsProvider, null)
        {
        }

        /// <summary>
        /// A null parents list hides the parent selection; otherwise each parent's Name becomes a
        /// choice that VerifyCfg will accept.
        /// </summary>
        public ComponentCfgCtrl(IParamsProvider paramsProvider, IEnumerable<Config.Entities.Component> parents) : this()
        {
            this.paramsProvider = paramsProvider;
            if (parents == null)
            {
                parentLabel.Visible = false;
                parentComboBox.Visible = false;
            }
            else
                foreach (var parent in parents)
                {
                    parentComboBox.Items.Add(parent.Name);
                }
            int paramsCount = paramsProvider.ParamsCount();
            editors = new Control[paramsCount];
            for (int i = 0; i < paramsCount; i++)
            {
                var valuesList = paramsProvider.ParamValues(i);
                // A null value list means free text and gives a text box; a non-null list gives a
                // combo box holding exactly those values.
                if (valuesList == null)
                {
                    editors[i] = new TextBox();
                    if (IsPassword(i))
                        ((TextBox)editors[i]).UseSystemPasswordChar = true;
                }
                else
                {
                    var comboBox = new ComboBox();
                    foreach (var enm in valuesList)
                    {
                        comboBox.Items.Add(enm);
                    }
                    editors[i] = comboBox;
                }

                // Editors stay hidden until the list view places one over a clicked cell.
                editors[i].Visible = false;
                Controls.Add(editors[i]);
            }
            flags = CfgUpdateFlags.Nothing;
            paramsListViewEx.SubItemClicked += new Common.Forms.SubItemEventHandler(paramsListViewEx_SubItemClicked);
            paramsListViewEx.SubItemEndEditing += new Common.Forms.SubItemEndEditingEventHandler(paramsListViewEx_SubItemEndEditing);
        }

        private void Localize()
        {
            componentClassLabel.Text = Resources.Strings.Component_class;
            nameLabel.Text = Resources.Strings.Name;
            parentLabel.Text = Resources.Strings.Parent_name;
        }

        private void EntryFormCfgCtrl_Load(object sender, EventArgs e)
        {
            Localize();
            paramsListViewEx.Columns.Add(Resources.Strings.Parameter, 210);
            paramsListViewEx.Columns.Add(Resources.Strings.Value, 210);
            Redraw();
        }

        #region Implemented methods from IEntryFormCfgCtrl

        public void Closing()
        {
        }

        /// <summary>
        /// Does nothing until a provider is set; otherwise refills the header boxes and rebuilds
        /// every row, storing the parameter index in Tag for the event handlers.
        /// </summary>
        private void Redraw()
        {
            if (paramsProvider == null)
                return;
            componentClassTextBox.Text = Config.Factory.ClassName;
            nameTextBox.Text = Config.Name;
            if (parentComboBox.Visible)
                parentComboBox.Text = Config.ParentName;
            paramsListViewEx.Items.Clear();
            int paramsCount = paramsProvider.ParamsCount();
            for (int i = 0; i < paramsCount; i++)
            {
                var item = new ListViewItem(paramsProvider.ParamName(i));
                item.SubItems.Add(paramsProvider.ToString(i));
                item.Tag = i;
                paramsListViewEx.Items.Add(item);
            }
        }

        /// <summary>
        /// Only the name, parent and parameter list become editable; the component class box stays
        /// disabled.
        /// </summary>
        public void Unlock()
        {
            nameTextBox.Enabled = true;
            parentComboBox.Enabled = true;
            paramsListViewEx.Enabled = true;
        }

        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            // Passes when the parent selection is hidden or its text exactly matches a listed
            // parent name; otherwise appends one line naming the parent field.
            if (!parentComboBox.Visible || parentComboBox.Items.Contains(parentComboBox.Text))
                return CfgUpdateFlags.Nothing;
            message += Environment.NewLine + string.Format(Resources.Strings.Invalid_0, parentLabel.Text);
            return CfgUpdateFlags.Error;
        }

        public CfgUpdateFlags UpdateCfg()
        {
            if (paramsProvider == null)
                return CfgUpdateFlags.Error;
            // A changed name or parent adds Renamed to the flags gathered from parameter edits.
            CfgUpdateFlags returnCode = flags;
            if (Config.Name != nameTextBox.Text)
            {
                Config.Name = nameTextBox.Text;
                returnCode |= CfgUpdateFlags.Renamed;
            }
            if (parentComboBox.Visible && Config.ParentName != parentComboBox.Text)
            {
                Config.ParentName = parentComboBox.Text;
                returnCode |= CfgUpdateFlags.Renamed;
            }
            return returnCode;
        }
        #endregion

        #region Event handlers
        private void paramsListViewEx_SubItemClicked(object sender, Common.Forms.SubItemEventArgs e)
        {
            // Only the value column, index 1, can be edited.
            if (e.SubItem != 1)
                return;
            int paramId = (int)e.Item.Tag;
            paramsListViewEx.StartEditing(editors[paramId], e.Item, e.SubItem);
        }

        private void paramsListViewEx_SubItemEndEditing(object sender, Common.Forms.SubItemEndEditingEventArgs e)
        {
            if (e.SubItem != 1)
                return;
            int paramId = (int)e.Item.Tag;
            string message;
            // On success the provider is updated at once; on failure the message is shown, the
            // cell text is put back to its current value and the edit is cancelled.
            if (paramsProvider.ValidateParam(paramId, e.DisplayText, out message))
            {
                if (!IsPassword(paramId))
                {
                    flags |= paramsProvider.UpdateParam(paramId, e.DisplayText);
                }
                else
                {
                    // Text that still contains the mask character counts as unchanged and is not
                    // written; for example, leaving "········" as it was keeps the stored
                    // password. Either way the cell ends up showing the mask.
                    if (!e.DisplayText.Contains(AkaPwd1))
                    {
                        flags |= paramsProvider.UpdateParam(paramId, e.DisplayText);
                    }
                    e.DisplayText = AkaPwd;
                }
            }
            else
            {

                MessageBox.Show(message);
                e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                e.Cancel = true;
            }

        }
        #endregion
    }
}
