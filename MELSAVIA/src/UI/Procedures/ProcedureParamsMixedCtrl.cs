/*
 * Lists the parameters of several components in one two-column grid: a grey header row per
 * component followed by one name/value row per parameter, editable once unlocked. Initialize
 * fetches a provider per component for the loaded procedure and records each one's parameter
 * count. It also creates one hidden editor per parameter row, indexed by the row's position in the
 * grid. RedrawAll then builds rows in the same order and tags each parameter row with its
 * provider, parameter index and row. Edits are validated and applied through that tag, and
 * UpdateAll asks each provider to write its embedded database entity.
 */
using Common;
using Common.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.UI.Procedures
{
    public class ProcedureParamsMixedCtrl : UserControl, IProcParamsCtrl
    {
        #region Main Members
        ProcedureDlg parent;
        IList<IComponent> melsaviaComponents;

        /// <summary>
        /// One provider per component, same order as melsaviaComponents, null where none is
        /// supplied.
        /// </summary>
        List<IParamsProvider> cmpntsParams;
        public IList<IParamsProvider> CmpntsParams
        {
            get { return cmpntsParams; }
        }

        /// <summary>
        /// Number of settings for each part, in the same order as melsaviaComponents. A part with
        /// no provider counts as 0.
        /// </summary>
        IList<int> paramCounts;
        /// <summary>
        /// Indexed by grid row: header rows leave their slot null, parameter rows hold a ComboBox
        /// when allowed values are listed, else a TextBox.
        /// </summary>
        Control[] editors;

        /// <summary>
        /// Set by Unlock; while false no editor opens and UpdateAll returns false.
        /// </summary>
        bool unlocked;

        public void Unlock()
        {
            unlocked = true;
        }
        #endregion

        #region Main Methods
        public ProcedureParamsMixedCtrl()
        {
            InitializeComponent();

            cmpntsParams = new List<IParamsProvider>();
            paramCounts = new List<int>();
        }

        public ProcedureParamsMixedCtrl(ProcedureDlg parent, IList<IComponent> melsaviaComponents)
            : this()
        {
            this.parent = parent;
            this.melsaviaComponents = melsaviaComponents;

            unlocked = false;

            this.SuspendLayout();

            this.Dock = DockStyle.Fill;

            // 
            // listViewEx
            // 
            this.listViewEx.Dock = DockStyle.Fill;
            // Reordering is turned off although the designer enables it, so columns keep the order
            // Initialize adds them.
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
            if (melsaviaComponents == null) return;

            int totalParamsNum = 0;
            foreach (IComponent cmpnt in melsaviaComponents)
            {                
                IParamsProvider cmpntParams = cmpnt.Cfg.GetUIProcParamsProvider(parent.LoadedProcedure);                
                cmpntsParams.Add(cmpntParams);
                int paramsNum = cmpntParams == null ? 0 : cmpntParams.ParamsCount();
                paramCounts.Add(paramsNum);
                // Adds one for the component's header row, so the total equals the number of grid
                // rows. Example: counts 2 and 0 give 4 rows: header, two parameters, header.
                totalParamsNum += (paramsNum + 1);
            }
            
            this.listViewEx.Columns.Add(Resources.Strings.Name, 200);
            this.listViewEx.Columns.Add(Resources.Strings.Value, 200);
            
            editors = new Control[totalParamsNum];

            int ctrlIx = 0;
            for (int i = 0; i < melsaviaComponents.Count; i++)
            {
                // Skips the header row's slot. With counts 2 and 0, editors[1] and editors[2] are
                // filled while editors[0] and editors[3] stay null.
                ctrlIx++;
                for(int j = 0; j < paramCounts[i]; j++)
                {                            
                    ICollection<string> paramValues = cmpntsParams[i].ParamValues(j);
                    if (paramValues == null)
                    {
                        editors[ctrlIx] = new TextBox();
                    }
                    else
                    {
                        ComboBox cb = new ComboBox();
                        foreach (string value in paramValues)
                        {
                            cb.Items.Add(value);
                        }
                        editors[ctrlIx] = cb;
                    }

                    editors[ctrlIx].Visible = false;
                    this.Controls.Add(editors[ctrlIx]);
                    ctrlIx++;
                }
            }

            this.listViewEx.SubItemClicked += new SubItemEventHandler(listViewEx_SubItemClicked);
            this.listViewEx.SubItemEndEditing += new SubItemEndEditingEventHandler(listViewEx_SubItemEndEditing);
            this.RedrawAll();
        }

        #endregion

        #region Events
        private void listViewEx_SubItemClicked(object sender, SubItemEventArgs e)
        {
            ProviderAndIx pi = e.Item.Tag as ProviderAndIx;
            // Header rows carry no tag and the name column is not editable; pi.Row picks the
            // editor made for this row in Initialize.
            if (!unlocked || (e.SubItem == 0) || (pi == null)) return;

            listViewEx.StartEditing(editors[pi.Row], e.Item, e.SubItem);
        }

        private void listViewEx_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
        {
            ProviderAndIx pi = e.Item.Tag as ProviderAndIx;
            if (pi == null) return;

            // Only validated text reaches the provider; on failure the message is shown, the old
            // value restored and the edit cancelled.
            if (pi.Provider.ValidateParam(pi.Index, e.DisplayText, out string mess))
            {
                pi.Provider.UpdateParam(pi.Index, e.DisplayText);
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
            int row = 0;

            // Walks components and parameters in the same order as Initialize so each row counter
            // matches its editor index, and relies on paramCounts filled there.
            for (int i = 0; i < melsaviaComponents.Count; i++)
            {
                ListViewItem one = new ListViewItem(melsaviaComponents[i].Name);
                one.SubItems.Add(string.Empty);
                one.Tag = null;
                one.BackColor = Color.LightGray;
                listViewEx.Items.Add(one);
                row++;

                for(int j = 0; j < paramCounts[i]; j++)
                {
                    one = new ListViewItem(cmpntsParams[i].ParamName(j));
                    one.SubItems.Add(cmpntsParams[i].ToString(j));
                    one.Tag = new ProviderAndIx(cmpntsParams[i], j, row);
                    listViewEx.Items.Add(one);
                    row++;
                }
            }
        }
        #endregion

        public bool UpdateAll()
        {
            if (!unlocked) return false;

            for (int i = 0; i < cmpntsParams.Count; i++)
            {
                // Stops at the first failed write and returns false; components without a provider
                // are skipped.
                if (cmpntsParams[i] != null && !cmpntsParams[i].UpdateEmbeddedDbEntity()) return false;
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
