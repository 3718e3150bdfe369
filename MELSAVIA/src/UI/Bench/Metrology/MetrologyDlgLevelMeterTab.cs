/*
 * Edits a level meter component's list of measurement corrections and its calibration certificate
 * info inside a metrology dialog. On load the list view is filled row for row from
 * MeterEntity.Corrections, and each row's Tag holds its MeasurementCorrection, so cell edits are
 * written straight into those objects. Inline editing and copy-down stay off until Unlock is
 * called. Removed corrections that have a nonzero Id are queued in ToBeRemoved, OK copies the
 * calibration parameters onto the entity, and SaveEntityToDB hands the entity to an NHibernate
 * session. Selection changes report the selected row's position to the hosting MetrologyDlg so it
 * can set its button states.
 */
using System;
using System.Windows.Forms;
using Config.Entities;
using Rig = MELSAVIA.Rig;
using System.Collections.Generic;
using System.Drawing;
using Resources = MELSAVIA.Resources;
using Utils = MELSAVIA.Utils;
using Common.Forms;
using GenericDevices = MELSAVIA.Rig.GenericDevices;
using System.Globalization;
using NHibernate;
using log4net;
using MELSAVIA.UI.Shared;

namespace MELSAVIA.UI.Bench.Metrology
{
    public class MetrologyDlgLevelMeterTab : UserControl, IMetrologyDlgTab, ITabWithListViewEx
    {
        #region Member variables

        /// <summary>
        /// The component being edited; its Corrections list is the data the list view mirrors, and
        /// Load does nothing while it is null.
        /// </summary>
        private Component meterEntity;
        /// <summary>
        /// Corrections removed from the list that had a nonzero Id; rows with Id 0 are dropped
        /// without being queued.
        /// </summary>
        private IList<MeasurementCorrection> toBeRemoved;
        private MetrologyDlg parent;
        /// <summary>
        /// Gates inline editing and the right-click copy-down; stays false until Unlock is called.
        /// </summary>
        private bool unlocked;
        /// <summary>
        /// Editor controls passed to listViewEx.StartEditing for the level and correction columns;
        /// created in Load and added to this control.
        /// </summary>
        private Control measurementTextBox;
        private Control correctionTextBox;
        /// <summary>
        /// Certificate settings shown in calibCertificateCtrl; when null, the certificate is
        /// neither refreshed nor written back on OK.
        /// </summary>
        public GenericDevices.ICalibInfoCfg CalibInfoCfg;
        private static readonly ILog log = LogManager.GetLogger(typeof(MetrologyDlgLevelMeterTab));
        #endregion

        #region Public properties

        /// <summary>
        /// Must be set before the control loads, since Load returns early on null and RefreshAll
        /// reads its Corrections.
        /// </summary>
        public Component MeterEntity
        {
            get { return meterEntity; }
            set
            {
                meterEntity = value;
            }
        }
        public IList<MeasurementCorrection> ToBeRemoved
        {
            get { return toBeRemoved; }
            set { toBeRemoved = value; }
        }
        #endregion

        #region Construction, parsing, initialisation

        /// <summary>
        /// Starts with an empty removal queue and in the locked state.
        /// </summary>
        public MetrologyDlgLevelMeterTab()
        {
            InitializeComponent();
            toBeRemoved = new List<MeasurementCorrection>();
            unlocked = false;
        }
        #endregion

        #region Load

        /// <summary>
        /// Columns, editor boxes and sub-item handlers are set up here, so a null MeterEntity
        /// leaves the tab without them.
        /// </summary>
        private void MetrologyDlgLevelMeterTab_Load(object sender, EventArgs e)
        {
            if (meterEntity == null)
                return;

            // Null when the hosting form is not a MetrologyDlg; button-state updates go through
            // this reference.
            parent = this.ParentForm as MetrologyDlg;

            Localize();
            cmpntNameLabel.Text = meterEntity.Name;

            testGroupBox.Text = Resources.Strings.Test_measured_corrected;
            measuredLabel.Text = Resources.Strings.Measured;
            correctedLabel.Text = Resources.Strings.Corrected;
            measuredTextBox.Text = string.Empty;
            correctedTextBox.Text = string.Empty;
            measurementTextBox = new TextBox();
            correctionTextBox = new TextBox();
            Controls.Add(measurementTextBox);
            Controls.Add(correctionTextBox);

            listViewEx.SubItemClicked += listViewEx_SubItemClicked;
            listViewEx.SubItemRightClicked += listViewEx_SubItemRightClicked;
            listViewEx.SubItemEndEditing += listViewEx_SubItemEndEditing;

            listViewEx.Columns.Add(new ColumnHeader() { Text = Resources.Strings.Nr, Width = 60 });
            listViewEx.Columns.Add(new ColumnHeader() { Text = string.Format("{0} [mm]", Resources.Strings.Level), Width = 100 });
            listViewEx.Columns.Add(new ColumnHeader() { Text = string.Format("{0} [mm]", Resources.Strings.Correction), Width = 100 });

            RefreshAll();


        }

        private void Localize()
        {
            nameGroupBox.Text = Resources.Strings.Component;
            testGroupBox.Text = Resources.Strings.Test_measured_corrected;
            measuredLabel.Text = Resources.Strings.Measured;
            correctedLabel.Text = Resources.Strings.Corrected;
        }

        /// <summary>
        /// Rebuilds every row from Corrections in list order, so row index equals list index, which
        /// RemoveSelected relies on.
        /// </summary>
        private void RefreshAll()
        {
            if (CalibInfoCfg != null)
            {
                calibCertificateCtrl.Refresh(CalibInfoCfg);
            }
           
            listViewEx.Items.Clear();
            foreach (MeasurementCorrection o in MeterEntity.Corrections)
            {
                AddOneLVI(o);
            }

        }

        private void AddOneLVI(MeasurementCorrection corr)
        {
            // Row numbers are 1-based from the current count; with two rows present the next row
            // shows "3".
            int nr = listViewEx.Items.Count + 1;
            ListViewItem lvi = new ListViewItem(nr.ToString());
            lvi.SubItems.Add(corr.Measurement.ToString());
            lvi.SubItems.Add(corr.Correction.ToString());
            lvi.Tag = corr;
            listViewEx.Items.Add(lvi);
        }

        /// <summary>
        /// Column 1 holds the level, column 2 the correction; column 0, the row number, is never
        /// editable.
        /// </summary>
        private void listViewEx_SubItemClicked(object sender, SubItemEventArgs e)
        {
            if (unlocked
                && e.SubItem == 1)
            {
                listViewEx.StartEditing(measurementTextBox, e.Item, e.SubItem);
            }
            else if (unlocked
                     && e.SubItem == 2)
            {
                listViewEx.StartEditing(correctionTextBox, e.Item, e.SubItem);
            }
        }

        /// <summary>
        /// Copies the clicked cell down the column: for a level right-clicked in row 2 of 5, rows 3
        /// to 5 get row 2's text and background color, and each is parsed into its entity. Rows
        /// above the clicked one are left alone.
        /// </summary>
        private void listViewEx_SubItemRightClicked(object sender, SubItemEventArgs e)
        {
            if (!unlocked ||
                e.SubItem < 1 || e.SubItem > 2)
                return;

            if (DialogResult.Yes == MessageBox.Show(Resources.Strings.Do_you_want_to_copy_this_value_to_all_cells_below_this_cell,
                    Resources.Strings.Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                int subItem = e.SubItem;
                string str2Copy = null;
                Color str2Copycolor = Color.White;
                foreach (ListViewItem item in listViewEx.Items)
                {
                    // str2Copy stays null until the clicked row is reached, so every earlier row
                    // is skipped.
                    if (str2Copy == null)
                    {
                        if (item == e.Item)
                        {
                            str2Copy = item.SubItems[subItem].Text;
                            str2Copycolor = item.SubItems[subItem].BackColor;
                        }
                    }
                    else if (item.SubItems.Count > subItem)
                    {
                        item.SubItems[subItem].Text = str2Copy;
                        item.SubItems[subItem].BackColor = str2Copycolor;
                        ParseItem(item, subItem, str2Copy);
                    }
                }
            }
        }

        /// <summary>
        /// A rejected value restores the cell's old text and cancels the edit, leaving the entity
        /// unchanged.
        /// </summary>
        private void listViewEx_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
        {
            if (!ParseItem(e.Item, e.SubItem, e.DisplayText))
            {
                e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Column 1 accepts only a float of zero or more, column 2 any float; "-0.5" is accepted as
        /// a correction but rejected as a level. Any other column returns false.
        /// </summary>
        private bool ParseItem(ListViewItem item, int subItem, string value)
        {
            float pressure;
            if (subItem == 1 &&
                Utils.TryParseEFloat(value, out pressure) &&
                pressure >= 0)
            {
                MeasurementCorrection meaco = item.Tag as MeasurementCorrection;
                meaco.Measurement = pressure;

                return true;
            }
            else if (subItem == 2 &&
                     Utils.TryParseEFloat(value, out pressure))
            {                                
                MeasurementCorrection meaco = item.Tag as MeasurementCorrection;
                meaco.Correction = pressure;

                return true;
            }

            return false;
        }

        #endregion

        #region IMetrologyDlgTab Members

        /// <summary>
        /// Besides enabling editing, unlocks the certificate control and refocuses the single
        /// selected row so it stays visible.
        /// </summary>
        public void Unlock()
        {
            unlocked = true;
            calibCertificateCtrl.Unlock();
            if (listViewEx.SelectedItems.Count == 1)
            {
                int selIndx = listViewEx.SelectedIndices[0];
                listViewEx.Focus();
                listViewEx.Items[selIndx].Selected = true;
                listViewEx.Items[selIndx].EnsureVisible();
            }
        }

        /// <summary>
        /// Writes the control's values into CalibInfoCfg, builds a component from it and takes over
        /// its Parameters. If either step throws, a warning is shown and MeterEntity.Parameters
        /// keeps its old value.
        /// </summary>
        public void OkBtnClicked()
        {
            if (CalibInfoCfg != null)
            {
                try
                {
                    calibCertificateCtrl.Update(CalibInfoCfg);
                    Config.Entities.Component _cmpEnt = CalibInfoCfg.CreateDbEntity();
                    MeterEntity.Parameters = _cmpEnt.Parameters;
                }
                catch
                {
                    MessageBox.Show(Resources.Strings.Invalid_calib_info_Correct_pls, Resources.Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        public void CancelBtnClicked()
        {
        }

        #endregion

        #region Button implementations

        /// <summary>
        /// The new correction is appended to both the entity list and the view, then selected and
        /// scrolled into view.
        /// </summary>
        public void AddOne()
        {
            MeasurementCorrection corr = new MeasurementCorrection();

            MeterEntity.Corrections.Add(corr);

            AddOneLVI(corr);

            listViewEx.Focus();
            listViewEx.SelectedItems.Clear();
            listViewEx.Items[listViewEx.Items.Count - 1].Selected = true;
            listViewEx.Items[listViewEx.Items.Count - 1].EnsureVisible();
        }

        /// <summary>
        /// Acts only on a single selection, whose index is used directly as the index into
        /// Corrections.
        /// </summary>
        public void RemoveSelected()
        {
            if (listViewEx.SelectedItems.Count != 1)
                return;            

            int selIndx = listViewEx.SelectedIndices[0];
            MeasurementCorrection corr2del = (MeasurementCorrection)listViewEx.SelectedItems[0].Tag;   
            if (corr2del.Id != 0)
                toBeRemoved.Add(corr2del);

            MeterEntity.Corrections.RemoveAt(selIndx);
                
            // Rebuilding renumbers the remaining rows.
            RefreshAll();
            
            // select the next one in the list
            if (selIndx < listViewEx.Items.Count)
            {
                listViewEx.Focus();
                listViewEx.Items[selIndx].Selected = true;
                listViewEx.Items[selIndx].EnsureVisible();
            }
            else
            {
                // Removing the last row leaves selIndx equal to the new count, so no row is
                // selected and the dialog is told nothing is selected.
                parent.UpdateButtonStates( SharedButtons.SelectedItemPos.None );
            }
        }

        public void MoveUpSelected()
        {
            return;
        }

        public void MoveDownSelected()
        {
            return;
        }



        #endregion

        /// <summary>
        /// Maps the selection to a position: none or several selected gives None, a single row
        /// gives FirstAndLast, otherwise First, Last or Middle; with 3 rows, selecting index 2
        /// gives Last.
        /// </summary>
        private void listViewEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewEx.SelectedItems.Count != 1)
            {
                parent.UpdateButtonStates( SharedButtons.SelectedItemPos.None );
                return;
            }

            if (listViewEx.Items.Count == 1)
            {
                parent.UpdateButtonStates( SharedButtons.SelectedItemPos.FirstAndLast );
                return;
            }

            if (listViewEx.SelectedIndices[0] == 0)
            {
                parent.UpdateButtonStates( SharedButtons.SelectedItemPos.First );
                return;
            }
            
            if (listViewEx.SelectedIndices[0] == listViewEx.Items.Count - 1)
            {
                parent.UpdateButtonStates( SharedButtons.SelectedItemPos.Last );
                return;
            }
            
            parent.UpdateButtonStates( SharedButtons.SelectedItemPos.Middle );
        }

        /// <summary>
        /// Parses with the current culture first, then the invariant one; under a comma-decimal
        /// culture "1.5" fails the first try and parses as 1.5 on the second. Unparsable text
        /// leaves the previous corrected value shown.
        /// </summary>
        private void measuredTextBox_TextChanged(object sender, EventArgs e)
        {
            float measured;
            NumberStyles styles = NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent;

            if (float.TryParse(measuredTextBox.Text, styles, CultureInfo.CurrentCulture, out measured) ||
                float.TryParse(measuredTextBox.Text, styles, CultureInfo.InvariantCulture, out measured))
            {
                // Uses the current, possibly unsaved, correction list, so edits show up in the
                // test at once.
                double corrected = MeasurementCorrection.CorrectedValue(measured,
                                                             meterEntity.Corrections);
                correctedTextBox.Text = corrected.ToString();
            }
        }

        #region IMetrologyDlgTab Members

        /// <summary>
        /// Returns an empty string, so this tab adds no warnings before saving.
        /// </summary>
        public string GetWarningsBeforeSaving(ref Dictionary<string, string> renmInfo)
        {
            return string.Empty;
        }

        public void UpdateRelatedItems(Dictionary<string, string> renameInfo)
        {
        }

        /// <summary>
        /// Passes only MeterEntity to SaveOrUpdate; the corrections collected in ToBeRemoved are
        /// not handled here.
        /// </summary>
        public void SaveEntityToDB(ISession session)
        {
            session.SaveOrUpdate(MeterEntity);
        }
        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private SplitContainer splitContainer1;
        private Label cmpntNameLabel;
        private ListViewEx listViewEx;
        private GroupBox testGroupBox;
        private TextBox correctedTextBox;
        private TextBox measuredTextBox;
        private Label correctedLabel;
        private Label measuredLabel;
        private GroupBox nameGroupBox;
        private Label pressFromToLabel;
        private Label tempFromToLabel;
        private CalibCertificateCtrl calibCertificateCtrl;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The top split panel is fixed for the name, certificate and test boxes while the list
        /// view fills the bottom. Load, measuredTextBox.TextChanged and the list's
        /// SelectedIndexChanged are wired here; the list's sub-item events are wired in Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new SplitContainer();
            this.nameGroupBox = new GroupBox();
            this.pressFromToLabel = new Label();
            this.tempFromToLabel = new Label();
            this.cmpntNameLabel = new Label();
            this.testGroupBox = new GroupBox();
            this.correctedTextBox = new TextBox();
            this.measuredTextBox = new TextBox();
            this.correctedLabel = new Label();
            this.measuredLabel = new Label();
            this.listViewEx = new ListViewEx();
            this.calibCertificateCtrl = new CalibCertificateCtrl();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.nameGroupBox.SuspendLayout();
            this.testGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.FixedPanel = FixedPanel.Panel1;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.calibCertificateCtrl);
            this.splitContainer1.Panel1.Controls.Add(this.nameGroupBox);
            this.splitContainer1.Panel1.Controls.Add(this.testGroupBox);
            this.splitContainer1.Panel2.Controls.Add(this.listViewEx);
            this.splitContainer1.Size = new Size(650, 400);
            this.splitContainer1.SplitterDistance = 112;
            this.splitContainer1.TabIndex = 2;
            // 
            // nameGroupBox
            // 
            this.nameGroupBox.Controls.Add(this.pressFromToLabel);
            this.nameGroupBox.Controls.Add(this.tempFromToLabel);
            this.nameGroupBox.Controls.Add(this.cmpntNameLabel);
            this.nameGroupBox.Location = new Point(16, 10);
            this.nameGroupBox.Name = "nameGroupBox";
            this.nameGroupBox.Size = new Size(160, 99);
            this.nameGroupBox.TabIndex = 5;
            this.nameGroupBox.TabStop = false;
            this.nameGroupBox.Text = "Component";
            // 
            // pressFromToLabel
            // 
            this.pressFromToLabel.AutoSize = true;
            this.pressFromToLabel.Location = new Point(14, 62);
            this.pressFromToLabel.Name = "pressFromToLabel";
            this.pressFromToLabel.Size = new Size(0, 13);
            this.pressFromToLabel.TabIndex = 2;
            // 
            // tempFromToLabel
            // 
            this.tempFromToLabel.AutoSize = true;
            this.tempFromToLabel.Location = new Point(14, 44);
            this.tempFromToLabel.Name = "tempFromToLabel";
            this.tempFromToLabel.Size = new Size(0, 13);
            this.tempFromToLabel.TabIndex = 1;
            // 
            // cmpntNameLabel
            // 
            this.cmpntNameLabel.AutoSize = true;
            this.cmpntNameLabel.Location = new Point(43, 22);
            this.cmpntNameLabel.Name = "cmpntNameLabel";
            this.cmpntNameLabel.Size = new Size(64, 13);
            this.cmpntNameLabel.TabIndex = 0;
            this.cmpntNameLabel.Text = "cmpntName";
            // 
            // testGroupBox
            // 
            this.testGroupBox.Controls.Add(this.correctedTextBox);
            this.testGroupBox.Controls.Add(this.measuredTextBox);
            this.testGroupBox.Controls.Add(this.correctedLabel);
            this.testGroupBox.Controls.Add(this.measuredLabel);
            this.testGroupBox.Location = new Point(428, 10);
            this.testGroupBox.Name = "testGroupBox";
            this.testGroupBox.Size = new Size(170, 99);
            this.testGroupBox.TabIndex = 4;
            this.testGroupBox.TabStop = false;
            this.testGroupBox.Text = "Correction test";
            // 
            // correctedTextBox
            // 
            this.correctedTextBox.Location = new Point(88, 43);
            this.correctedTextBox.Name = "correctedTextBox";
            this.correctedTextBox.ReadOnly = true;
            this.correctedTextBox.Size = new Size(73, 20);
            this.correctedTextBox.TabIndex = 5;
            // 
            // measuredTextBox
            // 
            this.measuredTextBox.Location = new Point(88, 18);
            this.measuredTextBox.Name = "measuredTextBox";
            this.measuredTextBox.Size = new Size(73, 20);
            this.measuredTextBox.TabIndex = 4;
            this.measuredTextBox.TextChanged += new EventHandler(this.measuredTextBox_TextChanged);
            // 
            // correctedLabel
            // 
            this.correctedLabel.AutoSize = true;
            this.correctedLabel.Location = new Point(14, 46);
            this.correctedLabel.Name = "correctedLabel";
            this.correctedLabel.Size = new Size(53, 13);
            this.correctedLabel.TabIndex = 3;
            this.correctedLabel.Text = "Corrected";
            // 
            // measuredLabel
            // 
            this.measuredLabel.AutoSize = true;
            this.measuredLabel.Location = new Point(14, 21);
            this.measuredLabel.Name = "measuredLabel";
            this.measuredLabel.Size = new Size(54, 13);
            this.measuredLabel.TabIndex = 2;
            this.measuredLabel.Text = "Measured";
            // 
            // listViewEx
            // 
            this.listViewEx.AllowColumnReorder = true;
            this.listViewEx.Dock = DockStyle.Fill;
            this.listViewEx.DoubleClickActivation = false;
            this.listViewEx.FullRowSelect = true;
            this.listViewEx.GridLines = true;
            this.listViewEx.HideSelection = false;
            this.listViewEx.Location = new Point(0, 0);
            this.listViewEx.Name = "listViewEx";
            this.listViewEx.Size = new Size(650, 284);
            this.listViewEx.TabIndex = 0;
            this.listViewEx.UseCompatibleStateImageBehavior = false;
            this.listViewEx.View = View.Details;
            this.listViewEx.SelectedIndexChanged += new EventHandler(this.listViewEx_SelectedIndexChanged);
            // 
            // calibCertificateCtrl
            // 
            this.calibCertificateCtrl.Location = new Point(182, 10);
            this.calibCertificateCtrl.Name = "calibCertificateCtrl";
            this.calibCertificateCtrl.Size = new Size(240, 100);
            this.calibCertificateCtrl.TabIndex = 6;
            // 
            // MetrologyDlgLevelMeterTab
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "MetrologyDlgLevelMeterTab";
            this.Size = new Size(650, 400);
            this.Load += new EventHandler(this.MetrologyDlgLevelMeterTab_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.nameGroupBox.ResumeLayout(false);
            this.nameGroupBox.PerformLayout();
            this.testGroupBox.ResumeLayout(false);
            this.testGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
