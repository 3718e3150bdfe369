/*
 * Edits a meter component's table of temperature and evaporation correction points, plus its
 * calibration certificate data, as one tab of a metrology dialog. On load it builds the three list
 * columns, hooks in-place editing and fills the rows from MeterEntity.Corrections. Each row keeps
 * its MeasurementCorrection in Tag, so every accepted edit is written straight into the entity.
 * Nothing can be edited until Unlock is called. Removed corrections that already have a database
 * Id are collected in ToBeRemoved, and SaveEntityToDB saves or updates the component through an
 * NHibernate session.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Common.Forms;
using Config.Entities;
using MELSAVIA.UI.Shared;

namespace MELSAVIA.UI.Bench.Metrology
{
	public partial class MetrologyDlgEvaporationTab : UserControl, IMetrologyDlgTab, ITabWithListViewEx
    {
        #region Data

        private Config.Entities.Component meterEntity;
        public Config.Entities.Component MeterEntity
        {
            get { return meterEntity; }
            set { meterEntity = value; }
        }

        /// <summary>
        /// Optional; when null, the certificate control is neither refreshed nor written back.
        /// </summary>
        public Rig.GenericDevices.ICalibInfoCfg CalibInfoCfg;

        /// <summary>
        /// Starts empty and grows only in RemoveSelected, with corrections whose Id is not 0, so
        /// the caller can delete rows that were already stored.
        /// </summary>
        private IList<Config.Entities.MeasurementCorrection> toBeRemoved;
        public IList<Config.Entities.MeasurementCorrection> ToBeRemoved { get { return toBeRemoved; } set { toBeRemoved = value; } }

        private MetrologyDlg parent;
        private bool unlocked;
        /// <summary>
        /// Editor controls handed to listViewEx.StartEditing for columns 1 and 2; they are created
        /// and added to this control in the Load handler.
        /// </summary>
        private Control measurementTextBox;
        private Control correctionTextBox;
        #endregion

        #region Init
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(MetrologyDlgLevelMeterTab));

        public MetrologyDlgEvaporationTab()
        {
            InitializeComponent();
            toBeRemoved = new List<Config.Entities.MeasurementCorrection>();
            unlocked = false;
        }

        private void MetrologyDlgEvaporationTab_Load(object sender, EventArgs e)
        {
            // MeterEntity must be assigned before the control loads; otherwise the handler returns
            // before any column, event handler or editor exists.
            if (meterEntity == null)
            {
                return;
            }
            parent = ParentForm as MetrologyDlg;
            Localize();

            cmpntNameLabel.Text = meterEntity.Name;

            testGroupBox.Text = Resources.Strings.Test_measured_corrected;
            measuredLabel.Text = Resources.Strings.Measured;
            correctedLabel.Text = Resources.Strings.Corrected;
            measuredTextBox.Text = string.Empty;
            correctedTextBox.Text = string.Empty;

            measurementTextBox = new TextBox();
            correctionTextBox = new TextBox();
            this.Controls.Add(measurementTextBox);
            this.Controls.Add(correctionTextBox);

            // Subscribed here rather than in the designer code, so the handlers exist only when a
            // meter entity was present at load.
            listViewEx.SubItemClicked += new SubItemEventHandler(listViewEx_SubItemClicked);
            listViewEx.SubItemRightClicked += new SubItemEventHandler(listViewEx_SubItemRightClicked);
            listViewEx.SubItemEndEditing += new SubItemEndEditingEventHandler(listViewEx_SubItemEndEditing);

            // Column order fixes the subitem indices used by the other handlers: 0 is the row
            // number, 1 the temperature (Measurement), 2 the evaporation (Correction).
            listViewEx.Columns.Add(new ColumnHeader() { Text = Resources.Strings.Nr, Width = 60 });
            listViewEx.Columns.Add(new ColumnHeader() { Text = string.Format("{0} [°C]", Resources.Strings.Temperature), Width = 100 });
            listViewEx.Columns.Add(new ColumnHeader() { Text = string.Format("{0} [g/hour]", Resources.Strings.Evaporation), Width = 100 });

            // Load the list with data.
            RefreshAll();
        }

        private void Localize()
        {
            nameGroupBox.Text = Resources.Strings.Component;
            testGroupBox.Text = Resources.Strings.Test_measured_corrected;
            measuredLabel.Text = Resources.Strings.Measured;
            correctedLabel.Text = Resources.Strings.Corrected;
        }

        #endregion

        #region Data handling

        /// <summary>
        /// Rebuilds every row in the order of MeterEntity.Corrections, so a row's index equals its
        /// index in that collection, which RemoveSelected relies on.
        /// </summary>
        private void RefreshAll()
        {
            if (CalibInfoCfg != null)
            {
                calibCertificateCtrl.Refresh(CalibInfoCfg);
            }

            listViewEx.Items.Clear();
            foreach (MeasurementCorrection mc in MeterEntity.Corrections)
            {
                AddOneLVI(mc);
            }
        }

        private void AddOneLVI(MeasurementCorrection corr)
        {
            // Numbers are 1-based by position, so after a removal and refresh the rows are
            // renumbered without gaps.
            int nr = listViewEx.Items.Count + 1;
            ListViewItem item = new ListViewItem(nr.ToString());
            item.SubItems.Add(corr.Measurement.ToString());
            // The stored Correction is shown multiplied by 1000 and ParseItem divides by 1000 on
            // input; for example, stored 0.0025 shows as "2.5", and typing "2.5" stores 0.0025.
            item.SubItems.Add((1000 * corr.Correction).ToString());
            item.Tag = corr;
            listViewEx.Items.Add(item);
        }

        private void listViewEx_SubItemClicked(object sender, SubItemEventArgs e)
        {
            // Only columns 1 and 2 can be edited, and only once unlocked; the row-number column
            // never opens an editor.
            if (unlocked && e.SubItem == 1)
            {
                listViewEx.StartEditing(measurementTextBox, e.Item, e.SubItem);
            }
            else if (unlocked && e.SubItem == 2)
            {
                listViewEx.StartEditing(correctionTextBox, e.Item, e.SubItem);
            }
        }

        private void listViewEx_SubItemRightClicked(object sender, SubItemEventArgs e)
        {
            if (!unlocked)
            {
                return;
            }
            if (e.SubItem < 1 || e.SubItem > 2)
            {
                return;
            }
            // After confirmation, walks the rows top to bottom: text stays null until the clicked
            // row, which supplies the text and back colour, and every later row receives them.
            // Clicking row 2 of 4 in column 1 sets rows 3 and 4; rows above are untouched.
            if (DialogResult.Yes == MessageBox.Show(Resources.Strings.Do_you_want_to_copy_this_value_to_all_cells_below_this_cell, Resources.Strings.Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                int subItem = e.SubItem;
                string text = null;
                Color color = Color.White;
                foreach (ListViewItem item in listViewEx.Items)
                {
                    if (text != null && item.SubItems.Count > subItem)
                    {
                        item.SubItems[subItem].Text = text;
                        item.SubItems[subItem].BackColor = color;
                        // Each copied cell is also parsed so the row's MeasurementCorrection takes
                        // the value.
                        ParseItem(item, subItem, text);
                    }
                    else if (item == e.Item)
                    {
                        text = item.SubItems[subItem].Text;
                        color = item.SubItems[subItem].BackColor;
                    }
                }
            }
        }

        private void listViewEx_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
        {
            if (ParseItem(e.Item, e.SubItem, e.DisplayText))
            {
                return;
            }
            else
            {
                // On a failed parse the cell keeps its previous text and the edit is cancelled, so
                // the display and the entity stay in step.
                e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Column 1 accepts only non-negative values; column 2 accepts any sign; any other column
        /// returns false and changes nothing.
        /// </summary>
        private bool ParseItem(ListViewItem item, int subItem, string value)
        {
            float x;

            if (subItem == 1 && Utils.TryParseEFloat(value, out x) && x >= 0)
            {
                (item.Tag as MeasurementCorrection).Measurement = x;
                return true;
            }
            else if (subItem == 2 && Utils.TryParseEFloat(value, out x))
            {
                (item.Tag as MeasurementCorrection).Correction = x / 1000;
                return true;
            }

            return false;
        }

        #endregion

        #region IMetrologyDlgTab methods

        /// <summary>
        /// Turns on editing for the list and the certificate control, then gives focus back to the
        /// list while keeping a single selected row selected and visible.
        /// </summary>
        public void Unlock()
        {
            unlocked = true;
            calibCertificateCtrl.Unlock();
            if (listViewEx.SelectedItems.Count == 1)
            {
                int idx = listViewEx.SelectedIndices[0];
                listViewEx.Focus();
                listViewEx.Items[idx].Selected = true;
                listViewEx.Items[idx].EnsureVisible();
            }
        }

        public void OkBtnClicked()
        {
            if (CalibInfoCfg != null)
            {
                try
                {
                    calibCertificateCtrl.Update(CalibInfoCfg);
                    // Only the Parameters of the entity built from CalibInfoCfg are copied; the
                    // corrections on MeterEntity are not touched.
                    Config.Entities.Component cmptWithCalibInfo = CalibInfoCfg.CreateDbEntity();
                    MeterEntity.Parameters = cmptWithCalibInfo.Parameters;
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

        /// <summary>
        /// Appends a default correction to the entity and the list, then selects and scrolls to the
        /// new last row.
        /// </summary>
        public void AddOne()
        {
            MeasurementCorrection mc = new MeasurementCorrection();
            MeterEntity.Corrections.Add(mc);

            AddOneLVI(mc);

            listViewEx.Focus();
            listViewEx.SelectedItems.Clear();
            listViewEx.Items[listViewEx.Items.Count - 1].Selected = true;
            listViewEx.Items[listViewEx.Items.Count - 1].EnsureVisible();
        }

        public void RemoveSelected()
        {
            // Acts only on exactly one selected row.
            if (listViewEx.SelectedItems.Count != 1) { return; }
            int idx = listViewEx.SelectedIndices[0];
            MeasurementCorrection mc = (MeasurementCorrection)listViewEx.SelectedItems[0].Tag;
            // An Id of 0 is treated as never stored, so such a correction is simply dropped and
            // not queued for deletion.
            if (mc.Id != 0) { toBeRemoved.Add(mc); }
            MeterEntity.Corrections.RemoveAt(idx);
            RefreshAll();
            // Selects the row that moved into the removed position; if the last row was removed,
            // nothing is selected and the parent disables position-dependent buttons.
            if (idx < listViewEx.Items.Count)
            {
                listViewEx.Focus();
                listViewEx.Items[idx].Selected = true;
                listViewEx.Items[idx].EnsureVisible();
            }
            else
            {
                parent.UpdateButtonStates(MELSAVIA.UI.Shared.SharedButtons.SelectedItemPos.None);
            }
        }

        public void MoveUpSelected()
        {
        }

        public void MoveDownSelected()
        {
        }

        /// <summary>
        /// Tells the parent where the single selected row sits so it can enable buttons; the
        /// one-row case is tested first so it reports FirstAndLast rather than First.
        /// </summary>
        private void listViewEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewEx.SelectedItems.Count != 1)
            {
                parent.UpdateButtonStates(SharedButtons.SelectedItemPos.None);
                return;
            }

            if (listViewEx.Items.Count == 1)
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

        #endregion

        #region Test correction

        private void measuredTextBox_TextChanged(object sender, EventArgs e)
        {
            float measured;
            // Thousands separators and surrounding whitespace are not allowed by these styles.
            System.Globalization.NumberStyles styles = System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowExponent;
            // Tries the current culture first, then invariant, so both "1,5" under a comma culture
            // and "1.5" parse; if neither parses, the corrected box keeps its old text.
            if (float.TryParse(measuredTextBox.Text, styles, System.Globalization.CultureInfo.CurrentCulture, out measured) ||
                float.TryParse(measuredTextBox.Text, styles, System.Globalization.CultureInfo.InvariantCulture, out measured))
            {
                // Runs the typed value through the live, possibly unsaved, corrections on the
                // entity, so edits in the table take effect immediately.
                double corrected = Config.Entities.MeasurementCorrection.CorrectedValue(measured, meterEntity.Corrections);
                correctedTextBox.Text = corrected.ToString();
            }
        }

        #endregion

        #region ITabWithListView methods

        /// <summary>
        /// This tab reports no warnings, so it never blocks saving.
        /// </summary>
        public string GetWarningsBeforeSaving(ref Dictionary<string, string> renmInfo)
        {
            return string.Empty;
        }

        public void UpdateRelatedItems(Dictionary<string, string> renameInfo)
        {
        }

        #endregion

        /// <summary>
        /// Saves only MeterEntity; corrections collected in ToBeRemoved are not deleted here.
        /// </summary>
        public void SaveEntityToDB(NHibernate.ISession session)
        {
            session.SaveOrUpdate(this.MeterEntity);
        }
    }
}
