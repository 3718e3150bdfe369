/*
 * Edits the correction table of one component: each row holds a flow measurement and a correction
 * shown multiplied by 1000, and the entity stores it divided by 1000. Load builds the columns and
 * fills the list from MeterEntity.Corrections, and each row's Tag is the entity object itself, so
 * cell edits pass through ParseItem straight into the entity. MeterEntity must be set before Load,
 * or the tab builds nothing. Cells can be edited only after Unlock. Removed rows that have a
 * database id are collected in ToBeRemoved, and a test box runs a typed value through
 * MeasurementCorrection.CorrectedValue using the current corrections.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using log4net;
using NHibernate;
using Common.Forms;
using MELSAVIA.Resources;
using MELSAVIA.UI.Shared;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.UI.Bench.Metrology
{
    public partial class MetrologyDlgDiverterTab : UserControl, IMetrologyDlgTab, ITabWithListViewEx
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(MetrologyDlgLevelMeterTab));

        /// <summary>
        /// The component whose Corrections are shown and edited. Load returns early when it is
        /// null, and the later methods dereference it.
        /// </summary>
        private Config.Entities.Component meterEntity;
        public Config.Entities.Component MeterEntity
        {
            get { return meterEntity; }
            set { meterEntity = value; }
        }
        /// <summary>
        /// Optional calibration info. When it is null, the certificate control is neither refreshed
        /// nor written back on OK.
        /// </summary>
        public ICalibInfoCfg CalibInfoCfg;
        /// <summary>
        /// Removed corrections whose Id is non-zero are collected here instead of being dropped, so
        /// already stored rows stay known outside this tab.
        /// </summary>
        private IList<Config.Entities.MeasurementCorrection> toBeRemoved; // from database
        public IList<Config.Entities.MeasurementCorrection> ToBeRemoved
        {
            get { return toBeRemoved; }
            set { toBeRemoved = value; }
        }
        private MetrologyDlg parent;
        /// <summary>
        /// False until Unlock. It gates both cell editing and copying a value down on right click.
        /// </summary>
        private bool unlocked;
        /// <summary>
        /// Editor controls that listViewEx.StartEditing reuses for the flow column and the
        /// correction column. They are created and added to Controls in Load.
        /// </summary>
        private Control measurementTextBox;
        private Control correctionTextBox;

        public MetrologyDlgDiverterTab()
        {
            InitializeComponent();
            toBeRemoved = new List<Config.Entities.MeasurementCorrection>();
            unlocked = false;
        }

        private void MetrologyDlgDiverterTab_Load(object sender, EventArgs e)
        {
            if (meterEntity == null)
            {
                return;
            }

            // Kept for the UpdateButtonStates calls made on selection changes and on removal.
            parent = ParentForm as MetrologyDlg;

            Localize();

            cmpntNameLabel.Text = meterEntity.Name;

            testGroupBox.Text = Strings.Test_measured_corrected;
            measuredLabel.Text = Strings.Measured;
            correctedLabel.Text = Strings.Corrected;
            measuredTextBox.Text = string.Empty;
            correctedTextBox.Text = string.Empty;

            measurementTextBox = new TextBox();
            correctionTextBox = new TextBox();
            Controls.Add(measurementTextBox);
            Controls.Add(correctionTextBox);

            listViewEx.SubItemClicked += new SubItemEventHandler(listViewEx_SubItemClicked);
            listViewEx.SubItemRightClicked += new SubItemEventHandler(listViewEx_SubItemRightClicked);
            listViewEx.SubItemEndEditing += new SubItemEndEditingEventHandler(listViewEx_SubItemEndEditing);

            // Column order sets the sub-item indexes: 1 is flow and 2 is correction, which are the
            // values the click handlers and ParseItem test.
            listViewEx.Columns.Add(new ColumnHeader() { Text = Strings.Nr, Width = 60 });
            listViewEx.Columns.Add(new ColumnHeader() { Text = $"{Strings.Flow} [m3/h]", Width = 100 });
            listViewEx.Columns.Add(new ColumnHeader() { Text = $"{Strings.Correction} [ms]", Width = 100 });
            RefreshAll();
        }

        void Localize()
        {
            nameGroupBox.Text = Strings.Component;
            testGroupBox.Text = Strings.Test_measured_corrected;
            measuredLabel.Text = Strings.Measured;
            correctedLabel.Text = Strings.Corrected;
        }

        private void RefreshAll()
        {
            if (CalibInfoCfg != null)
            {
                calibCertificateCtrl.Refresh(CalibInfoCfg);
            }

            // The list is rebuilt from scratch in the order of Corrections, so a list index always
            // equals a Corrections index, which RemoveSelected relies on.
            listViewEx.Items.Clear();
            foreach (Config.Entities.MeasurementCorrection corr in meterEntity.Corrections)
            {
                AddOneLVI(corr);
            }
        }

        private void AddOneLVI(Config.Entities.MeasurementCorrection corr)
        {
            // Adding
            int sk = listViewEx.Items.Count + 1;
            // The row number is the 1-based position at the time of adding, so the third row gets
            // "3". The correction is shown times 1000, so 0.0025 appears as 2.5.
            ListViewItem item = new ListViewItem(sk.ToString());
            item.SubItems.Add(corr.Measurement.ToString());
            item.SubItems.Add((corr.Correction * 1000.0).ToString());
            // The Tag holds the entity itself, so edits write through without any lookup.
            item.Tag = corr;
            listViewEx.Items.Add(item);
        }

        private void listViewEx_SubItemClicked(object sender, SubItemEventArgs e)
        {
            // Column 0, the row number, is never editable.
            if (unlocked)
            {
                if (e.SubItem == 1)
                {
                    listViewEx.StartEditing(measurementTextBox, e.Item, e.SubItem);
                }
                else if (e.SubItem == 2)
                {
                    listViewEx.StartEditing(correctionTextBox, e.Item, e.SubItem);
                }
            }
        }

        private void listViewEx_SubItemRightClicked(object sender, SubItemEventArgs e)
        {
            if (unlocked && e.SubItem >= 1 && e.SubItem <= 2)
            {
                if (DialogResult.Yes == MessageBox.Show(
                    Strings.Do_you_want_to_copy_this_value_to_all_cells_below_this_cell,
                    Strings.Confirmation, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question))
                {
                    int subItem = e.SubItem;
                    string strToCopy = null;
                    System.Drawing.Color colorToCopy = System.Drawing.Color.White;

                    // Rows are walked in order. When the clicked row is met, its text and colour
                    // are captured, and every later row that has the column receives them and is
                    // parsed into its entity. Rows above the clicked one are left untouched.
                    foreach (ListViewItem item in listViewEx.Items)
                    {
                        if (strToCopy != null && item.SubItems.Count > subItem)
                        {
                            item.SubItems[subItem].Text = strToCopy;
                            item.SubItems[subItem].BackColor = colorToCopy;
                            ParseItem(item, subItem, strToCopy);
                        }
                        else if (item == e.Item)
                        {
                            strToCopy = item.SubItems[subItem].Text;
                            colorToCopy = item.SubItems[subItem].BackColor;
                        }
                    }
                }
            }
        }

        private void listViewEx_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
        {
            // On text that does not parse, the old display text is restored and the edit is
            // cancelled, so the cell keeps the value the entity holds.
            if (!ParseItem(e.Item, e.SubItem, e.DisplayText))
            {
                e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// A flow is accepted only when it is zero or more. A correction may have any sign and is
        /// divided by 1000, so "2.5" becomes 0.0025. Any other column returns false.
        /// </summary>
        private bool ParseItem(ListViewItem item, int subItem, string value)
        {
            float v;
            if (subItem == 1 && Utils.TryParseEFloat(value, out v) && v >= 0)
            {
                (item.Tag as Config.Entities.MeasurementCorrection).Measurement = v;
                return true;
            }
            else if (subItem == 2 && Utils.TryParseEFloat(value, out v))
            {
                (item.Tag as Config.Entities.MeasurementCorrection).Correction = v / 1000f;
                return true;
            }
            return false;
        }

        public void Unlock()
        {
            // Reselecting the single selected row after focusing the list keeps the selection
            // visible once editing is enabled.
            unlocked = true;
            calibCertificateCtrl.Unlock();

            // Focus
            if (listViewEx.SelectedItems.Count == 1)
            {
                int inx = listViewEx.SelectedIndices[0];
                listViewEx.Focus();
                listViewEx.Items[inx].Selected = true;
                listViewEx.Items[inx].EnsureVisible();
            }
        }

        /// <summary>
        /// The certificate control is written into CalibInfoCfg, and Parameters are then copied
        /// from a newly created db entity onto MeterEntity. If anything throws, a warning is shown
        /// and Parameters stay as they were, because the assignment is the last step. Correction
        /// edits are already in the entity either way.
        /// </summary>
        public void OkBtnClicked()
        {
            // Calib info
            if (CalibInfoCfg != null)
            {
                try
                {
                    calibCertificateCtrl.Update(CalibInfoCfg);
                    Config.Entities.Component dbEntity = CalibInfoCfg.CreateDbEntity();
                    MeterEntity.Parameters = dbEntity.Parameters;
                }
                catch
                {
                    MessageBox.Show(Strings.Invalid_calib_info_Correct_pls,
                        Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        public void CancelBtnClicked()
        {
            // No action
        }

        /// <summary>
        /// The new correction is appended to both the entity and the list, which keeps their
        /// indexes aligned, and the new last row is then selected.
        /// </summary>
        public void AddOne()
        {
            // Add to entity and ListView
            Config.Entities.MeasurementCorrection newMeasurCorr = new Config.Entities.MeasurementCorrection();
            MeterEntity.Corrections.Add(newMeasurCorr);
            AddOneLVI(newMeasurCorr);
            listViewEx.Focus();
            listViewEx.SelectedItems.Clear();
            listViewEx.Items[listViewEx.Items.Count - 1].Selected = true;
            listViewEx.Items[listViewEx.Items.Count - 1].EnsureVisible();
        }

        public void RemoveSelected()
        {
            if (listViewEx.SelectedItems.Count != 1)
            {
                return;
            }
            // The list index is used as the index into Corrections, which is valid because
            // RefreshAll fills the list in the same order.
            int inxToSelect = listViewEx.SelectedIndices[0];
            Config.Entities.MeasurementCorrection toBeDel = (Config.Entities.MeasurementCorrection)listViewEx.SelectedItems[0].Tag;
            // If this point is in DB add it to the BeRemoved list     
            if (toBeDel.Id != 0)
            {
                ToBeRemoved.Add(toBeDel);
            }
            MeterEntity.Corrections.RemoveAt(inxToSelect);
            RefreshAll();

            // The same index now points at the row that moved up. If the removed row was the last
            // one, such as index 2 of 3, nothing is selected and the buttons are set to None.
            if (inxToSelect < listViewEx.Items.Count)
            {
                listViewEx.Focus();
                listViewEx.Items[inxToSelect].Selected = true;
                listViewEx.Items[inxToSelect].EnsureVisible();
            }
            else
            {
                parent.UpdateButtonStates(SharedButtons.SelectedItemPos.None);
            }
        }

        public void MoveUpSelected()
        {
            // No action
        }

        public void MoveDownSelected()
        {
            // No action
        }

        /// <summary>
        /// The selection is mapped to a button state. With 3 rows, index 0 gives First, index 1
        /// gives Middle and index 2 gives Last. A single row gives FirstAndLast, and no selection
        /// or several selected gives None.
        /// </summary>
        private void listViewEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewEx.SelectedItems.Count != 1)
            {
                parent.UpdateButtonStates(SharedButtons.SelectedItemPos.None);
            }
            else if (listViewEx.Items.Count == 1)
            {
                parent.UpdateButtonStates(SharedButtons.SelectedItemPos.FirstAndLast);
            }
            else if (listViewEx.SelectedIndices[0] == 0)
            {
                parent.UpdateButtonStates(SharedButtons.SelectedItemPos.First);
            }
            else if (listViewEx.SelectedIndices[0] == listViewEx.Items.Count - 1)
            {
                parent.UpdateButtonStates(SharedButtons.SelectedItemPos.Last);
            }
            else
            {
                parent.UpdateButtonStates(SharedButtons.SelectedItemPos.Middle);
            }
        }

        private void measuredTextBox_TextChanged(object sender, EventArgs e)
        {
            float fv;
            NumberStyles styles = NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent;
            // The current culture is tried first and then the invariant culture, so both decimal
            // separators can be accepted. When neither parses, the corrected box keeps its
            // previous value.
            if (float.TryParse(measuredTextBox.Text, styles, CultureInfo.CurrentCulture, out fv) ||
                float.TryParse(measuredTextBox.Text, styles, CultureInfo.InvariantCulture, out fv))
            {
                double cv = Config.Entities.MeasurementCorrection.CorrectedValue(fv, meterEntity.Corrections);
                correctedTextBox.Text = cv.ToString();
            }
        }

        public string GetWarningsBeforeSaving(ref Dictionary<string, string> renmInfo)
        {
            // This tab reports no warnings, and renmInfo is left unchanged.
            return string.Empty;
        }

        public void UpdateRelatedItems(Dictionary<string, string> renameInfo)
        {
            // No action
        }

        public void SaveEntityToDB(ISession session)
        {
            // The component is saved or updated through the session. ToBeRemoved is not touched
            // here.
            session.SaveOrUpdate(MeterEntity);
        }
    }

}
