/*
 * Shows the parameters of several selected components side by side, one row per component and one
 * column per parameter, editable once unlocked. Initialize gets each component's provider for the
 * loaded procedure, then builds the columns and one hidden editor per parameter from the provider
 * with the most parameters. It then fills the rows through RedrawAll. Cell edits and right-click
 * copies go through the row's provider, and UpdateAll asks each provider to write its embedded
 * database entity. Unlock must come first for editing or UpdateAll to succeed.
 */
using Common;
using Common.Forms;
using System.Collections.Generic;
using System.Windows.Forms;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.UI.Procedures
{
    public class ProcedureParamsCtrl : UserControl, IProcParamsCtrl
    {
        #region Main Members
        ProcedureDlg parent;
        /// <summary>
        /// Leading columns (caption, component name) before the parameter columns; subtracting it
        /// from a subitem index gives the parameter index.
        /// </summary>
        int nrFixedColumns;
        IList<IComponent> selectedCmpnts;
        /// <summary>
        /// Row captions matched to selectedCmpnts by index.
        /// </summary>
        IList<string> names;

        /// <summary>
        /// One entry per selected component in order, null where the component or its provider is
        /// null, so list index equals row index.
        /// </summary>
        IList<IParamsProvider> cmpntsParams;
        public IList<IParamsProvider> CmpntsParams
        {
            get { return cmpntsParams; }
        }

        /// <summary>
        /// Parameter count of the widest provider, which sets how many parameter cells each row
        /// gets.
        /// </summary>
        int paramsCount;
        /// <summary>
        /// One hidden editor per parameter column: a ComboBox when the provider lists allowed
        /// values, else a TextBox.
        /// </summary>
        Control[] editors;

        /// <summary>
        /// False until Unlock; while false no editor opens and UpdateAll returns false.
        /// </summary>
        bool unlocked;

        public void Unlock()
        {
            unlocked = true;
        }
        #endregion

        #region Main Methods
        public ProcedureParamsCtrl()
        {
            InitializeComponent();

            cmpntsParams = new List<IParamsProvider>();
        }

        public ProcedureParamsCtrl(ProcedureDlg parent, IList<IComponent> selectedCmpnts, IList<string> names)
            : this()
        {
            this.parent = parent;
            this.selectedCmpnts = selectedCmpnts;
            this.names = names;
            this.nrFixedColumns = 2;

            unlocked = false;

            this.SuspendLayout();

            this.Dock = DockStyle.Fill;

            // 
            // listViewEx
            // 
            this.listViewEx.Dock = DockStyle.Fill;
            // Reordering is turned off here although the designer enables it, so columns stay in
            // the order Initialize adds them.
            this.listViewEx.AllowColumnReorder = false;
            this.listViewEx.DoubleClickActivation = false;
            this.listViewEx.FullRowSelect = true;
            this.listViewEx.GridLines = true;
            this.listViewEx.Location = new System.Drawing.Point(0, 0);
            this.listViewEx.TabIndex = 0;
            this.listViewEx.UseCompatibleStateImageBehavior = false;
            this.listViewEx.View = System.Windows.Forms.View.Details;

            this.ResumeLayout(false);
        }

        public void Initialize()
        {
            if (selectedCmpnts == null) return;

            IParamsProvider cmpntParams0 = null;
            foreach (IComponent cmpnt in selectedCmpnts)
            {
                IParamsProvider cmpntParams = null;
                if (cmpnt != null)
                {
                    cmpntParams = cmpnt.Cfg.GetUIProcParamsProvider(parent.LoadedProcedure);
                    // Keeps the provider with the most parameters, the first on ties, and a null
                    // provider never replaces a found one. Example: counts 3, 5, 5 keep the
                    // second.
                    if (cmpntParams0 == null ||
                        (cmpntParams != null && cmpntParams.ParamsCount() > cmpntParams0.ParamsCount()))
                    {
                        cmpntParams0 = cmpntParams;
                    }
                }
                cmpntsParams.Add(cmpntParams);
            }

            if (cmpntParams0 != null)
            {
                this.listViewEx.Columns.Add(string.Empty, 35);
                this.listViewEx.Columns.Add(Resources.Strings.Component, 70);
                paramsCount = cmpntParams0.ParamsCount();
                editors = new Control[paramsCount];
                for (int i = 0; i < paramsCount; i++)
                {
                    this.listViewEx.Columns.Add(cmpntParams0.ParamName(i), 80);
                    ICollection<string> paramValues = cmpntParams0.ParamValues(i);
                    if(paramValues == null)
                    {
                        editors[i] = new TextBox();
                    }
                    else
                    {
                        ComboBox cb = new ComboBox();
                        foreach(string value in paramValues)
                        {
                            cb.Items.Add(value);
                        }
                        editors[i] = cb;
                    }
                    // Editors start hidden; the click handler hands them to
                    // listViewEx.StartEditing.
                    editors[i].Visible = false;
                    this.Controls.Add(editors[i]);
                }
            }

            this.listViewEx.SubItemClicked += new SubItemEventHandler(listViewEx_SubItemClicked);
            this.listViewEx.SubItemRightClicked += new SubItemEventHandler(listViewEx_SubItemRightClicked);
            this.listViewEx.SubItemEndEditing += new SubItemEndEditingEventHandler(listViewEx_SubItemEndEditing);
            RedrawAll();
        }

        #endregion

        #region Events
        private void listViewEx_SubItemClicked(object sender, SubItemEventArgs e)
        {
            // Ignores clicks while locked, on rows without a provider, on the fixed columns and
            // past the last parameter column. Example: subitem 3 opens editors[1], the second
            // parameter.
            if (!unlocked || (e.Item.Tag == null) || (e.SubItem < nrFixedColumns) ||
            (e.SubItem >= nrFixedColumns + editors.Length)) return;

            listViewEx.StartEditing(editors[e.SubItem - nrFixedColumns], e.Item, e.SubItem);
        }

        private void listViewEx_SubItemRightClicked(object sender, SubItemEventArgs e)
        {
            if (!unlocked || (e.Item.Tag == null) || (e.SubItem < nrFixedColumns) ||
                (e.SubItem >= nrFixedColumns + editors.Length)) return;

            if (DialogResult.Yes == MessageBox.Show(Resources.Strings.Do_you_want_to_copy_this_value_to_all_cells_below_this_cell,
                Resources.Strings.Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                int column = e.SubItem;
                string valueText = null;
                System.Drawing.Color valueColor = System.Drawing.Color.White;

                // valueText stays null until the clicked row is reached, so rows above it are
                // skipped and only rows below receive the value.
                foreach (ListViewItem item in listViewEx.Items)
                {
                    // Blank rows from null providers have a single subitem, so this count check
                    // skips them.
                    if (valueText != null && item.SubItems.Count > column)
                    {
                        int paramIx = column - nrFixedColumns;
                        string mess;
                        // A row whose provider refuses the value keeps its old cell text, so the
                        // grid shows only values that were applied.
                        if ((item.Tag as IParamsProvider).ValidateParam(paramIx, valueText, out mess))
                        {
                            (item.Tag as IParamsProvider).UpdateParam(paramIx, valueText);
                            item.SubItems[column].Text = valueText;
                            item.SubItems[column].BackColor = valueColor;
                        }
                    }
                    else if (item == e.Item)
                    {
                        valueText = item.SubItems[column].Text;
                        valueColor = item.SubItems[column].BackColor;
                    }

                }

            }

        }

        private void listViewEx_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
        {
            string mess;
            // The text reaches the provider only if it validates; otherwise the message is shown,
            // the old cell text is restored and the edit is cancelled.
            if ((e.Item.Tag as IParamsProvider).ValidateParam(e.SubItem - nrFixedColumns, e.DisplayText, out mess))
            {
                (e.Item.Tag as IParamsProvider).UpdateParam(e.SubItem - nrFixedColumns, e.DisplayText);
            }
            else
            {
                MessageBox.Show(mess);
                e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                e.Cancel = true;
            }
        }
        #endregion

        #region GUI Methods
        public void RedrawAll()
        {
            listViewEx.Items.Clear();

            // With fewer names than providers nothing is drawn and the grid stays empty.
            if (names.Count >= cmpntsParams.Count)
            {
                for (int i = 0; i < cmpntsParams.Count; i++)
                {
                    DrawOne(cmpntsParams[i], names[i]);
                }
            }            
        }

        private void DrawOne(IParamsProvider item, string name)
        {
            if (item == null)
            {
                // A blank row keeps row positions aligned with selectedCmpnts.
                listViewEx.Items.Add(new ListViewItem());
            }
            else
            {
                ListViewItem one = new ListViewItem(name);
                // Items.Count is this row's index, since one row is added per provider in order,
                // so it picks the matching component.
                one.SubItems.Add(selectedCmpnts[listViewEx.Items.Count].Cfg.Name);
                for (int i = 0; i < paramsCount; i++)
                {
                    one.SubItems.Add(item.ToString(i));
                }
                one.Tag = item;
                listViewEx.Items.Add(one);
            }
        }
        #endregion

        public bool UpdateAll()
        {
            if (!unlocked) return false;

            foreach (ListViewItem item in listViewEx.Items)
            {
                // Stops at the first failed write and returns false; rows without a provider are
                // skipped.
                if (item.Tag is IParamsProvider && !(item.Tag as IParamsProvider).UpdateEmbeddedDbEntity()) return false;
            }
            return true;
        }

        #region Dispose & Initialization
        private System.ComponentModel.IContainer components = null;
        private ListViewEx listViewEx;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.listViewEx = new Common.Forms.ListViewEx();
            this.SuspendLayout();
            // 
            // listViewEx
            // 
            this.listViewEx.AllowColumnReorder = true;
            this.listViewEx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewEx.DoubleClickActivation = false;
            this.listViewEx.FullRowSelect = true;
            this.listViewEx.GridLines = true;
            this.listViewEx.Location = new System.Drawing.Point(0, 0);
            this.listViewEx.Name = "listViewEx";
            this.listViewEx.Size = new System.Drawing.Size(150, 150);
            this.listViewEx.TabIndex = 1;
            this.listViewEx.UseCompatibleStateImageBehavior = false;
            this.listViewEx.View = System.Windows.Forms.View.Details;
            // 
            // ProcedureParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listViewEx);
            this.Name = "ProcedureParams";
            this.ResumeLayout(false);

        }
        #endregion

        string IProcParamsCtrl.Name => Name;
    }

}
