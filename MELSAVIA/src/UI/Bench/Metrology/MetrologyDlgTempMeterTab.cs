/*
 * Lets the user view and edit the correction points of one temperature meter component in a list
 * view, show its calibration certificate, and try out a measured-to-corrected conversion.
 * Corrections are stored on the entity in default units. The unit picked in the combo box is only
 * used for display and input, so every row is converted on the way out (AddOneLVI) and on the way
 * back in (ParseItem). MeterEntity must be set before the control loads. Editing starts only after
 * Unlock. OkBtnClicked copies the certificate data into the entity, and SaveEntityToDB persists
 * it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using log4net;
using NHibernate;
using System.Linq;
using Common.Forms;
using Common;
using MELSAVIA.Rig;
using MELSAVIA.Rig.GenericDevices;
using Config.Entities;
using MELSAVIA.Resources;
using System.Globalization;
using Utils = Common.Utils;
using MELSAVIA.Rig.Sequences;

namespace MELSAVIA.UI.Bench.Metrology
{
    public partial class MetrologyDlgTempMeterTab : UserControl, IMetrologyDlgTab, Shared.ITabWithListViewEx
    {
        #region Constants

        /// <summary>
        /// Significant digits passed to Utils.ToNiceString for the correction and error columns.
        /// </summary>
        public const int SignifDigits = 5;

        #endregion

        #region Members

        private static readonly ILog log = LogManager.GetLogger(typeof(MetrologyDlgTempMeterTab));
        /// <summary>
        /// Rows are built in the order of Corrections, and AddOne appends to both, so a row index
        /// is also an index into Corrections; RemoveSelected relies on this.
        /// </summary>
        private Config.Entities.Component meterEntity;
        /// <summary>
        /// Optional: when null, the certificate control is not refreshed and OkBtnClicked leaves
        /// Parameters untouched.
        /// </summary>
        public ICalibInfoCfg CalibInfoCfg;
        /// <summary>
        /// Removed corrections whose Id is nonzero; corrections with Id 0 are dropped from the
        /// entity without being recorded here.
        /// </summary>
        private IList<MeasurementCorrection> toBeRemoved;

        /// <summary>
        /// Set in Load with an "as" cast, so it is null if the form is not a MetrologyDlg.
        /// </summary>
        private MetrologyDlg parent;
        /// <summary>
        /// Gates cell editing; only Unlock sets it, and nothing here clears it again.
        /// </summary>
        private bool unlocked;
        
        /// <summary>
        /// Editor controls created in Load and handed to listViewEx.StartEditing.
        /// </summary>
        Control measurementTextBox;
        Control correctionTextBox;
        Control errorTextBox;

        Unit currentUnit;      // Unit displayed in GUI. Used only to convert to/from correct unit when performing calculation.

        #endregion

        #region Properties

        /// <summary>
        /// Must be assigned before Load; with null, Load returns and the tab stays empty.
        /// </summary>
        public Config.Entities.Component MeterEntity
        {
            get { return meterEntity; }
            set { meterEntity = value; }
        }

        public IList<MeasurementCorrection> ToBeRemoved { get { return toBeRemoved; } set { toBeRemoved = value; } }

        #endregion

        #region Constructor

        public MetrologyDlgTempMeterTab()
        {
            InitializeComponent();

            toBeRemoved = new List<MeasurementCorrection>();
            unlocked = false;
        }

        #endregion

        #region Control's event handlers

        /// <summary>
        /// Handlers are attached only after the combo box text is set and the rows are built, so
        /// the initial unit selection does not trigger a second rebuild through
        /// unitComboBox_SelectedIndexChanged.
        /// </summary>
        private void MetrologyDlgTempMeterTab_Load(object sender, EventArgs e)
        {
            if(meterEntity == null)
                return;

            parent = (this.ParentForm as MetrologyDlg);
            Localize();

            cmpntNameLabel.Text = meterEntity.Name;

            // Walks the enum from Unit.K to Unit.KToR and keeps the temperature units;
            // unitComboBox_SelectedIndexChanged searches the same range.
            for (Unit u = Unit.K; u <= Unit.KToR; u++)
            {
                if (Units.IsTemperature(u))
                    unitComboBox.Items.Add(u.ToDescription());
            }
            Controls.Add(measurementTextBox = new TextBox());
            Controls.Add(correctionTextBox = new TextBox());
            Controls.Add(errorTextBox = new TextBox());
            currentUnit = ProcessData.TempUnit;
            unitComboBox.Text = currentUnit.ToDescription();   //needs to be set before RefreshAll() so that ToDescription() works
            InitializeColumns(listViewEx, currentUnit);
            RefreshAll();

            listViewEx.SubItemClicked += listViewEx_SubItemClicked;
            listViewEx.SubItemEndEditing += listViewEx_SubItemEndEditing;
            unitComboBox.SelectedIndexChanged += unitComboBox_SelectedIndexChanged;
        }

        /// <summary>
        /// Header texts carry the unit. The test boxes are cleared because their contents were in
        /// the previous unit; clearing measuredTextBox fails its parse, so correctedTextBox must be
        /// cleared explicitly.
        /// </summary>
        private void InitializeColumns(ListView lv, Unit unit)
        {
            lv.Columns.Clear();
            lv.Columns.Add(new ColumnHeader { Text = Strings.Nr, Width = 40 });
            lv.Columns.Add(new ColumnHeader { Text = string.Format("{0} [{1}]", Strings.Temperature, unit.ToDescription()), Width = 120 });
            lv.Columns.Add(new ColumnHeader { Text = string.Format("{0} [{1}]", Strings.Correction, unit.ToDescription()), Width = 150 });
            lv.Columns.Add(new ColumnHeader { Text = string.Format("{0} [%]", Strings.Error), Width = 100 });

            // Update test's units.
            measuredLabel.Text = string.Format("{0} [{1}]:", Strings.Measured, unit.ToDescription());
            correctedLabel.Text = string.Format("{0} [{1}]:", Strings.Corrected, unit.ToDescription());

            measuredTextBox.Text = string.Empty;
            correctedTextBox.Text = string.Empty;
        }

        private void Localize()
        {
            componentLabel.Text = Strings.Component;
            testGroupBox.Text = Strings.Test_measured_corrected;
        }

        /// <summary>
        /// Rebuilds every row from MeterEntity.Corrections, which also renumbers the Nr column from
        /// 1.
        /// </summary>
        private void RefreshAll()
        {
            if (CalibInfoCfg != null)
            {
                calibCertificateCtrl.Refresh(CalibInfoCfg);
            }

            listViewEx.Items.Clear();
            foreach (var meas in MeterEntity.Corrections)
                AddOneLVI(meas);
        }

        /// <summary>
        /// Row numbering uses the current row count plus one, so rows must be added in list order.
        /// </summary>
        private void AddOneLVI(MeasurementCorrection corr)
        {
            int index = listViewEx.Items.Count + 1;
            ListViewItem item = new ListViewItem(index.ToString());
            item.Tag = corr;
            item.SubItems.Add(Units.ConvertTo(currentUnit, corr.Measurement).ToString());
            // Corrected value in default units, which is measurement plus correction.
            double corredVolume = corr.Measurement + corr.Correction;
            // For a non-default unit, the correction is the difference of the two converted values
            // rather than a converted correction. This way a constant offset in the conversion
            // cancels, while a scale factor still applies.
            double correction = Units.IsDefaultUnit(currentUnit) ?
                        corr.Correction :
                        (Units.ConvertTo(currentUnit, corredVolume) - Units.ConvertTo(currentUnit, corr.Measurement));
            item.SubItems.Add(Utils.ToNiceString(correction, SignifDigits));
            // With a zero measurement no error is computed and the NaN text is shown instead.
            if (corr.Measurement == 0)
                item.SubItems.Add(Strings.NaN);
            else
            {
                double error = Common.Formulas.ErrorFromVolumes(corr.Measurement, corredVolume);
                item.SubItems.Add(Utils.ToNiceString(error, SignifDigits));
            }
            listViewEx.Items.Add(item);
        }

        #endregion

        #region ListView's event handlers

        /// <summary>
        /// Column 0 (Nr) is never editable. The correction and error columns share
        /// correctionTextBox as their editor.
        /// </summary>
        private void listViewEx_SubItemClicked(object sender, SubItemEventArgs e)
        {
            if (unlocked && e.SubItem == 1)
            {
                listViewEx.StartEditing(measurementTextBox, e.Item, e.SubItem);
            }
            else if (unlocked && e.SubItem == 2)
            {
                listViewEx.StartEditing(correctionTextBox, e.Item, e.SubItem);
            }
            else if (unlocked && e.SubItem == 3)
            {
                listViewEx.StartEditing(correctionTextBox, e.Item, e.SubItem);
            }
        }

        /// <summary>
        /// On a rejected value, the old text is restored and the edit is cancelled; ParseItem has
        /// then not changed the entity.
        /// </summary>
        private void listViewEx_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
        {
            if (ParseItem(e.Item, e.SubItem, e.DisplayText))
                return; // ok
            e.DisplayText = e.Item.SubItems[e.SubItem].Text;
            e.Cancel = true;
        }

        /// <summary>
        /// Returns true to accept the edited text. Column 1 sets Measurement and recomputes the
        /// error, column 2 sets Correction and recomputes the error, and column 3 turns a
        /// percentage back into a correction.
        /// </summary>
        private bool ParseItem(ListViewItem item, int subItem, string strValue)
        {
            {
                double value;
                double error = 0.0;
                if (subItem == 1 && Utils.TryParseEDouble(strValue, out value))
                {
                    double orderOfMag;
                    // The typed measurement is converted to default units and rejected if the
                    // result is negative. Control then falls through to the final return false.
                    if ((orderOfMag = Units.ConvertFrom(currentUnit, value)) >= 0)
                    {
                        (item.Tag as MeasurementCorrection).Measurement = orderOfMag;   // In default units.
                        double correction;
                        // The correction cell is read in display units and converted by
                        // difference, like in AddOneLVI. With a zero measurement the error is
                        // shown as NaN.
                        if (Utils.TryParseEDouble(item.SubItems[2].Text, out correction) && orderOfMag != 0)
                        {
                            double correctionOrderOfMag = Units.IsDefaultUnit(currentUnit) ?
                                correction :
                                (Units.ConvertFrom(currentUnit, value + correction) - Units.ConvertFrom(currentUnit, value));

                            error = Formulas.ErrorFromVolumes(orderOfMag, orderOfMag + correctionOrderOfMag);
                            item.SubItems[3].Text = Utils.ToNiceString(error, SignifDigits);
                        }
                        else
                            item.SubItems[3].Text = Strings.NaN;

                        return true;
                    }
                }
                // In this branch error holds the typed correction in display units, not a
                // percentage.
                if (subItem == 2 && Utils.TryParseEDouble(strValue, out error))
                {
                    // Without a parseable measurement in column 1 the correction cannot be
                    // converted, so the edit is rejected.
                    if (Utils.TryParseEDouble(item.SubItems[1].Text, out value))
                    {
                        double orderOfMag = Units.ConvertFrom(currentUnit, value);
                        double correction = Units.IsDefaultUnit(currentUnit) ?
                            error :
                            (Units.ConvertFrom(currentUnit, value + error) - Units.ConvertFrom(currentUnit, value));

                        (item.Tag as MeasurementCorrection).Correction = correction;
                        if (orderOfMag != 0)
                        {
                            double volError = Formulas.ErrorFromVolumes(orderOfMag, orderOfMag + correction);
                            item.SubItems[3].Text = Utils.ToNiceString(volError, SignifDigits);    // %
                        }
                        else
                            item.SubItems[3].Text = Strings.NaN;

                        return true;
                    }
                    return false;
                }
                else
                {
                    if (subItem == 3)
                    {
                        // The NaN text is accepted without changing anything. A number is turned
                        // into a correction only when column 1 parses and its converted value is
                        // nonzero.
                        if (strValue == Strings.NaN || Utils.TryParseEDouble(strValue, out error))
                        {
                            if (strValue != Strings.NaN && Utils.TryParseEDouble(item.SubItems[1].Text, out value))
                            {
                                double orderOfMag;
                                if ((orderOfMag = Units.ConvertFrom(currentUnit, value)) != 0)
                                {
                                    // Correction in default units derived from the percentage;
                                    // column 2 is then refreshed in display units, using the
                                    // displayed measurement as the base.
                                    double corr = Formulas.CorrectionFromError(orderOfMag, error);
                                    (item.Tag as MeasurementCorrection).Correction = corr;

                                    double correction = Units.IsDefaultUnit(currentUnit) ?
                                        corr :
                                        (Units.ConvertTo(currentUnit, orderOfMag + corr) - value);
                                    item.SubItems[2].Text = Utils.ToNiceString(correction, SignifDigits);
                                }
                            }
                            return true;
                        }
                    }
                    return false;
                }
            }
        }

        #endregion

        #region IMetrologyDlgTab Members

        /// <summary>
        /// Also re-focuses and scrolls to the current single selection so it stays visible after
        /// unlocking.
        /// </summary>
        public void Unlock()
        {
            unlocked = true;
            calibCertificateCtrl.Unlock();
            if (listViewEx.SelectedItems.Count == 1)
            {
                int index = listViewEx.SelectedIndices[0];
                listViewEx.Focus();
                listViewEx.Items[index].Selected = true;
                listViewEx.Items[index].EnsureVisible();
            }
        }

        /// <summary>
        /// Only Parameters are taken from the entity built by CalibInfoCfg; Corrections were
        /// already edited in place. On any exception a warning is shown and Parameters keep their
        /// previous value if the failure came before the assignment.
        /// </summary>
        public void OkBtnClicked()
        {
            if (CalibInfoCfg != null)
            {
                try
                {
                    calibCertificateCtrl.Update(CalibInfoCfg);
                    Config.Entities.Component updatedEntity = CalibInfoCfg.CreateDbEntity();
                    MeterEntity.Parameters = updatedEntity.Parameters;
                }
                catch
                {
                    MessageBox.Show(Strings.Invalid_calib_info_Correct_pls, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Does nothing; edits already applied to MeterEntity in memory are not rolled back here.
        /// </summary>
        public void CancelBtnClicked()
        {
        }

        /// <summary>
        /// Appends a default point to the entity and the list together, keeping row and list
        /// indexes aligned, then selects the new last row.
        /// </summary>
        public void AddOne()
        {
            MeasurementCorrection emptyPt = new MeasurementCorrection();
            MeterEntity.Corrections.Add(emptyPt);
            AddOneLVI(emptyPt);

            listViewEx.Focus();
            listViewEx.SelectedItems.Clear();
            listViewEx.Items[listViewEx.Items.Count - 1].Selected = true;
            listViewEx.Items[listViewEx.Items.Count - 1].EnsureVisible();
        }

        /// <summary>
        /// Acts only on a single selection.
        /// </summary>
        public void RemoveSelected()
        {
            if (listViewEx.SelectedItems.Count != 1)
                return;

            int index = listViewEx.SelectedIndices[0];

            MeasurementCorrection corr = (MeasurementCorrection)listViewEx.SelectedItems[0].Tag;
            if (corr.Id != 0)
                toBeRemoved.Add(corr);

            // The row index is used directly as the Corrections index.
            MeterEntity.Corrections.RemoveAt(index);

            RefreshAll();

            // Selects the row that moved into the removed slot. If the last row was removed, the
            // parent is told that nothing is selected.
            if (index < listViewEx.Items.Count)
            {
                listViewEx.Focus();
                listViewEx.Items[index].Selected = true;
                listViewEx.Items[index].EnsureVisible();
            }
            else
                parent.UpdateButtonStates(Shared.SharedButtons.SelectedItemPos.None);
        }

        /// <summary>
        /// Does nothing; rows keep the order of Corrections.
        /// </summary>
        public void MoveUpSelected()
        {
        }

        public void MoveDownSelected()
        {
        }

        /// <summary>
        /// Maps the selection position to a button state. For example, with three rows and index 2
        /// selected the state is Last, and with a single row it is FirstAndLast.
        /// </summary>
        private void listViewEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewEx.SelectedItems.Count != 1)
                parent.UpdateButtonStates(Shared.SharedButtons.SelectedItemPos.None);
            else if (listViewEx.Items.Count == 1)
                parent.UpdateButtonStates(Shared.SharedButtons.SelectedItemPos.FirstAndLast);
            else if (listViewEx.SelectedIndices[0] == 0)
                parent.UpdateButtonStates(Shared.SharedButtons.SelectedItemPos.First);
            else if (listViewEx.SelectedIndices[0] == listViewEx.Items.Count - 1)
                parent.UpdateButtonStates(Shared.SharedButtons.SelectedItemPos.Last);
            else
                parent.UpdateButtonStates(Shared.SharedButtons.SelectedItemPos.Middle);
        }

        private void measuredTextBox_TextChanged(object sender, EventArgs e)
        {
            double measured;
            NumberStyles styles = NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent;
            // Tries the current culture first, then the invariant one, so a point decimal still
            // parses under a comma-decimal culture. On failure correctedTextBox keeps its previous
            // text.
            if (double.TryParse(measuredTextBox.Text, styles, CultureInfo.CurrentCulture, out measured) ||
                double.TryParse(measuredTextBox.Text, styles, CultureInfo.InvariantCulture, out measured))
            {
                // Sorts a copy, so the entity's order and the row indexes stay untouched.
                List<MeasurementCorrection> corrections = new List<MeasurementCorrection>();
                foreach (var point in meterEntity.Corrections)
                {
                    corrections.Add(point);
                }
                corrections.Sort();

                // The measured value is converted into default units for the calculation and back
                // to the display unit for output.
                double corrected = MeasurementCorrection.CorrectedValue(Units.ConvertFrom(currentUnit, measured), corrections);
                correctedTextBox.Text = Units.ConvertTo(currentUnit, corrected).ToString();
            }
        }

        /// <summary>
        /// No warnings are produced for this tab.
        /// </summary>
        public string GetWarningsBeforeSaving(ref Dictionary<string, string> renmInfo)
        {
            return string.Empty;
        }

        public void UpdateRelatedItems(Dictionary<string, string> renameInfo)
        {
        }

        /// <summary>
        /// Persists only through SaveOrUpdate on the entity; the entries in ToBeRemoved are not
        /// deleted here.
        /// </summary>
        public void SaveEntityToDB(ISession session)
        {
            session.SaveOrUpdate(MeterEntity);
        }

        #endregion

        /// <summary>
        /// Finds the unit whose description matches the combo box text; if none matches,
        /// currentUnit keeps its value. Stored values are in default units, so rebuilding the
        /// columns and rows is enough to redisplay them.
        /// </summary>
        private void unitComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            for (Unit u = Unit.K; u <= Unit.KToR; u++)
            {
                if (u.ToDescription() == unitComboBox.Text)
                {
                    currentUnit = u;
                    break;
                }
            }

            InitializeColumns(listViewEx, currentUnit);
            RefreshAll();
        }
    }
}
