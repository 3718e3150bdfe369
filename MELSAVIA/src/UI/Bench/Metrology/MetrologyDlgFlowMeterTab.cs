/*
 * Tab of the metrology dialog for editing the measurement corrections of one flow meter component
 * within one calibration range. On load it shows the corrections whose RangeIx matches this tab in
 * a list view, in a chosen display unit, while every value stored on MeasurementCorrection stays
 * in the default unit and is converted on display and on edit. Cells can be edited in place only
 * after Unlock, a side box previews the corrected value for a typed measurement, and removed rows
 * that were already persisted are collected in ToBeRemoved. MeterEntity and CalibInfoCfg must be
 * assigned before the control loads, because Load reads both and wires the list view's edit
 * events.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Common;
using Common.Forms;
using Config.Entities;
using log4net;
using NHibernate;
using MELSAVIA.Resources;
using MELSAVIA.Rig;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.UI.Shared;
using Utils = MELSAVIA.Utils;

namespace MELSAVIA.UI.Bench.Metrology
{
    public partial class MetrologyDlgFlowMeterTab : UserControl, IMetrologyDlgTab, ITabWithListViewEx
    {
        #region Constants
        /// <summary>
        /// Significant digits used when formatting the correction and error columns.
        /// </summary>
        public const int SignifDigits = 5;
        #endregion

        #region Dependent properties

        /// <summary>
        /// Corrections removed from the list that already have a database Id, kept so the caller
        /// can delete them on save.
        /// </summary>
        private IList<MeasurementCorrection> toBeRemoved;

        /// <summary>
        /// Must be set before Load; when it is null, Load returns at once and the tab stays empty
        /// and unwired.
        /// </summary>
        public Component MeterEntity { get => meterEntity;
            set => meterEntity = value; }

        public IList<MeasurementCorrection> ToBeRemoved { get => toBeRemoved;
            set => toBeRemoved = value; }
        #endregion

        #region Private data

        /// <summary>
        /// Logger for this class.
        /// </summary>
        private static readonly ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()
            .DeclaringType);

        private Component meterEntity;
        /// <summary>
        ///     entity is not saved to db
        /// </summary>
        public ICalibRangesCfg CalibInfoCfg;
        /// <summary>
        /// Set only in Load, so selection and removal handlers that update button states depend on
        /// Load having run with a non-null meter.
        /// </summary>
        private MetrologyDlg parent;
        /// <summary>
        /// Cell editing is refused until Unlock sets this.
        /// </summary>
        private bool unlocked;

        /// <summary>
        /// In-place editor for the flow column, created in Load and handed to the list view's
        /// StartEditing.
        /// </summary>
        private Control measurementTextBox;
        private Control correctionTextBox;
        private Control errorTextBox;
        /// <summary>
        /// Calibration range shown by this tab; 0 shows only the component name, other values also
        /// show the range's temperature and pressure limits.
        /// </summary>
        private readonly int rangeIx;
        /// <summary>
        /// Only the tab with this flag writes the meter entity in SaveEntityToDB.
        /// </summary>
        private readonly bool isLastFlowMeterRange;
        /// <summary>
        /// Display unit for the list and the test boxes; stored values are always in the default
        /// unit.
        /// </summary>
        private Unit currentUnit;
        #endregion


        /// <summary>
        /// Defaults to range 0 and marks the tab as the last range, so it saves the entity itself.
        /// </summary>
        public MetrologyDlgFlowMeterTab() : this(0, true)
        {
        }

        public MetrologyDlgFlowMeterTab(int rangeIx, bool isLastFlowMeterRange)
        {
            InitializeComponent();
            this.rangeIx = rangeIx;
            this.isLastFlowMeterRange = isLastFlowMeterRange;
            toBeRemoved = new List<MeasurementCorrection>();

            unlocked = false;
        }

        private void MetrologyDlgFlowMeterTab_Load(object sender, EventArgs e)
        {
            //if FlowMeter Entity is null, return
            if (meterEntity == null)
            {
                return;
            }
            // Null when the hosting form is not a MetrologyDlg.
            parent = ParentForm as MetrologyDlg;                 //we know our parent
            
            Localize();

            if (rangeIx == 0)
            {
                cmpntNameLabel.Text = meterEntity.Name;
            }
            else
            {
                cmpntNameLabel.Text = string.Format("{0} Range {1}", meterEntity.Name, rangeIx);
                // CalibInfoCfg must be non-null here, as the limits of this range come from it.
                tempFromToLabel.Text = string.Format("{0} {1} {2} {3} °C", 
                    Strings.from, CalibInfoCfg.GetTempLo(rangeIx), Strings.to, CalibInfoCfg.GetTempHi(rangeIx));
                pressFromToLabel.Text = string.Format("{0} {1} {2} {3} bar", 
                    Strings.from, CalibInfoCfg.GetPressLo(rangeIx), Strings.to, CalibInfoCfg.GetPressHi(rangeIx));
            }

            // add all flow units 
            for (var i = Unit.Kg_per_h; i <= Unit.mbui_per_min; ++i)
            {
                // Walks the enum from Kg_per_h to mbui_per_min and keeps only flow units, so the
                // combo box lists them in enum order.
                if (i.IsFlow())
                {
                    unitComboBox.Items.Add(i.ToDescription());
                }
            }

            // Editors for in-place cell editing; added to the control so the list view can
            // position them over a cell.
            Controls.Add(measurementTextBox = new TextBox());
            Controls.Add(correctionTextBox = new TextBox());
            Controls.Add(errorTextBox = new TextBox());

            currentUnit = ProcessData.FlowUnit;
            unitComboBox.Text = currentUnit.ToDescription();
            // Columns are built for the initial unit before rows are filled, so headers and values
            // agree.
            InitializeColumns(listViewEx, currentUnit);
            RefreshAll(rangeIx);
            listViewEx.SubItemClicked += listViewEx_SubItemClicked;
            listViewEx.SubItemEndEditing += listViewEx_SubItemEndEditing;
            unitComboBox.SelectedIndexChanged += unitComboBox_SelectedIndexChanged;
        }
                
        #region Private : control event handling, other support methods
        /// <summary>
        /// Rebuilds the four columns with the unit in their headers and clears the test boxes,
        /// whose contents were in the previous unit.
        /// </summary>
        private void InitializeColumns(ListView lv, Unit unit)
        {
            lv.Columns.Clear();
            lv.Columns.Add(new ColumnHeader { Text = Strings.Nr, Width = 40 });
            lv.Columns.Add(new ColumnHeader { Text = string.Format("{0} [{1}]", Strings.Flow, unit.ToDescription()), Width = 120 });
            lv.Columns.Add(new ColumnHeader { Text = string.Format("{0} [{1}]", Strings.Correction, unit.ToDescription()), Width = 150 });
            lv.Columns.Add(new ColumnHeader { Text = string.Format("{0} [%]", Strings.Error), Width = 100 });
            measuredLabel.Text = string.Format("{0} [{1}]:", Strings.Measured, unit.ToDescription());
            correctedLabel.Text = string.Format("{0} [{1}]:", Strings.Corrected, unit.ToDescription());
            measuredTextBox.Text = string.Empty;
            correctedTextBox.Text = string.Empty;
        }

        private void Localize()
        {
            nameGroupBox.Text = Strings.Component;
            testGroupBox.Text = Strings.Test_measured_corrected;
        }

        /// <summary>
        /// Refills the list from MeterEntity.Corrections, keeping only rows whose RangeIx equals
        /// the field, so numbering restarts at 1 after every rebuild.
        /// </summary>
        private void RefreshAll(int rangeIx)
        {
            if (CalibInfoCfg != null)
            {
                calibCertificateCtrl.Refresh(CalibInfoCfg, rangeIx);
            }
            listViewEx.Items.Clear();

            foreach (MeasurementCorrection mc in MeterEntity.Corrections)
            {
                if (mc.RangeIx == this.rangeIx)
                {
                    AddOneLVI(mc);
                }
            }
        }

        /// <summary>
        /// Appends one row; the row number is the current row count plus one and the Tag holds the
        /// correction so edits write straight into it.
        /// </summary>
        private void AddOneLVI(MeasurementCorrection corr)
        {
            int nrCorrections = listViewEx.Items.Count + 1;

            ListViewItem lvi = new ListViewItem(nrCorrections.ToString());
            lvi.Tag = corr;
            
            // convert to flow to current unit (display unit)
            double valueInUnit = Units.ConvertTo(currentUnit, corr.Measurement);
            lvi.SubItems.Add(valueInUnit.ToString());

            double cmpVal = corr.Measurement + corr.Correction;
            // In the default unit the stored correction is shown as is; otherwise it is shown as
            // the converted corrected value minus the converted measurement, not by converting the
            // correction alone.
            double corrInUnit = currentUnit.IsDefaultUnit()
                                    ? corr.Correction
                                    : Units.ConvertTo(currentUnit, cmpVal) - Units.ConvertTo(currentUnit, corr.Measurement);
            lvi.SubItems.Add(corrInUnit.ToNiceString(SignifDigits));

            // A zero measurement gets no error value and shows NaN instead.
            if (corr.Measurement == 0)
            {
                lvi.SubItems.Add(Strings.NaN);
            }
            else
            {
                double err = Formulas.ErrorFromVolumes(corr.Measurement, cmpVal);
                lvi.SubItems.Add(err.ToNiceString(SignifDigits));
            }

            listViewEx.Items.Add(lvi);
        }

        /// <summary>
        /// Column 0 is never editable; the correction and error columns share one editor text box.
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
        /// When parsing rejects the text, the old cell text is put back and the edit is cancelled,
        /// leaving the correction unchanged.
        /// </summary>
        private void listViewEx_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
        {
            if (ParseItem(e.Item, e.SubItem, e.DisplayText))
            {
                return;
            }
            e.DisplayText = e.Item.SubItems[e.SubItem].Text;
            e.Cancel = true;
        }

        /// <summary>
        /// Text typed in columns 1 to 3 is read in the display unit, converted to the default unit
        /// and written to the row's MeasurementCorrection; returns true when the edit is accepted,
        /// and edits of column 0 always return false.
        /// </summary>
        private bool ParseItem(ListViewItem item, int subItem, string strValue)
        {   
            double corrInUnit;
            double measInUnit;
            double error = 0;
            
            //parsed value must be understood as of current unit
            if (0==subItem)
            {
                // do nothing, it's the auto incrementing nbr of item in list
            }
            else if (1 == subItem)      //measurement
            {
                double tempValue;
                if (Utils.TryParseEDouble(strValue, out tempValue))
                {
                    measInUnit = Units.ConvertFrom(currentUnit, tempValue);
                    // Negative measurements are rejected; the caller then restores the old cell
                    // text.
                    if (measInUnit >= 0)
                    {
                        (item.Tag as MeasurementCorrection).Measurement = measInUnit;

                        double correction;
                        // The error column is recomputed from the correction cell text; for a zero
                        // measurement or an unparsable correction it shows NaN. Example in the
                        // default unit: measurement 10 with correction 0.5 stores 10 and shows
                        // ErrorFromVolumes(10, 10.5).
                        if (Utils.TryParseEDouble(item.SubItems[2].Text, out correction) && measInUnit != 0)
                        {
                            corrInUnit = currentUnit.IsDefaultUnit()
                                             ? correction
                                             : Units.ConvertFrom(currentUnit, tempValue + correction) -
                                               Units.ConvertFrom(currentUnit, tempValue);

                            error = Formulas.ErrorFromVolumes(measInUnit, measInUnit + corrInUnit);
                            item.SubItems[3].Text = error.ToNiceString(SignifDigits);
                        }
                        else
                        {
                            item.SubItems[3].Text = Strings.NaN;
                        }
                        return true;
                    }
                }
            }
            else if (2 == subItem)      //correction
            {
                double tempValue;
                if (Utils.TryParseEDouble(strValue, out tempValue))
                {
                    double measurement;
                    // The measurement is read back from column 1 in the display unit, so a
                    // correction cannot be accepted while that cell is unparsable.
                    if (Utils.TryParseEDouble(item.SubItems[1].Text, out measurement))
                    {
                        measInUnit = Units.ConvertFrom(currentUnit, measurement);

                        corrInUnit = currentUnit.IsDefaultUnit()
                                         ? tempValue
                                         : Units.ConvertFrom(currentUnit, measurement + tempValue) -
                                           Units.ConvertFrom(currentUnit, measurement);
                        (item.Tag as MeasurementCorrection).Correction = corrInUnit;

                        if (measInUnit != 0)
                        {
                            error = Formulas.ErrorFromVolumes(measInUnit, measInUnit + corrInUnit);
                            item.SubItems[3].Text = error.ToNiceString(SignifDigits);
                        }
                        else
                        {
                            item.SubItems[3].Text = Strings.NaN;
                        }
                        return true;
                    }
                }
                return false;
            }
            else if (3 == subItem)      //error
            {
                // The literal NaN text is accepted without changing anything.
                if (strValue == Strings.NaN ||
                    Utils.TryParseEDouble(strValue, out error))
                {
                    if (strValue != Strings.NaN)
                    {
                        double measurement;
                        if (Utils.TryParseEDouble(item.SubItems[1].Text, out measurement))
                        {                      
                            measInUnit = Units.ConvertFrom(currentUnit, measurement);

                            if (measInUnit != 0)
                            {
                                // A typed error is turned back into a correction in the default
                                // unit, and column 2 is rewritten in the display unit as the
                                // converted corrected value minus the displayed measurement.
                                corrInUnit = Formulas.CorrectionFromError(measInUnit, error);
                                (item.Tag as MeasurementCorrection).Correction = corrInUnit;

                                double tempValue = currentUnit.IsDefaultUnit()  
                                                        ? corrInUnit
                                                        : Units.ConvertTo(currentUnit, measInUnit + corrInUnit) - measurement;
                                item.SubItems[2].Text = tempValue.ToNiceString(SignifDigits);
                            }
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Enables cell editing and the certificate control, then puts focus back on the single
        /// selected row, if there is one.
        /// </summary>
        public void Unlock()
        {
            unlocked = true;
            calibCertificateCtrl.Unlock();

            if (listViewEx.SelectedItems.Count == 1)
            {
                int ix = listViewEx.SelectedIndices[0];
                listViewEx.Focus();
                listViewEx.Items[ix].Selected = true;
                listViewEx.Items[ix].EnsureVisible();
            }
        }

        /// <summary>
        /// Copies the certificate control's values into CalibInfoCfg; any failure only shows a
        /// warning and the method still returns normally.
        /// </summary>
        public void OkBtnClicked()
        {
            // update uncertainty infos
            if (CalibInfoCfg != null)
            {
                try
                {
                    calibCertificateCtrl.Update(CalibInfoCfg, rangeIx);
                }
                catch
                {
                    MessageBox.Show(Strings.Invalid_calib_info_Correct_pls, Strings.Error,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            return;
        }

        public void CancelBtnClicked()
        {
            return;
        }
        #endregion

        #region ITabWithListViewEx Members
        /// <summary>
        /// Creates a correction for this range, adds it to the entity and the list, and selects the
        /// new last row.
        /// </summary>
        public void AddOne()
        {
            var corr = new MeasurementCorrection(rangeIx);
            MeterEntity.Corrections.Add(corr);
            AddOneLVI(corr);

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
            int ix = listViewEx.SelectedIndices[0];
            MeasurementCorrection mc = (MeasurementCorrection)listViewEx.SelectedItems[0].Tag;
            // A zero Id marks a correction never saved, which is simply dropped; saved ones are
            // queued for deletion.
            if (mc.Id != 0)
            {
                toBeRemoved.Add(mc);
            }

            MeterEntity.Corrections.Remove(mc);
            // Rebuilding renumbers the remaining rows.
            RefreshAll(rangeIx);

            //select the lvi appropriately
            if (ix < listViewEx.Items.Count)
            {
                listViewEx.Focus();
                listViewEx.Items[ix].Selected = true;
                listViewEx.Items[ix].EnsureVisible();
            }
            else
            {
                parent.UpdateButtonStates(SharedButtons.SelectedItemPos.None);
            }
        }

        /// <summary>
        /// Reordering is not supported on this tab; the list follows the order of Corrections.
        /// </summary>
        public void MoveUpSelected()
        {
        }

        public void MoveDownSelected()
        {
        }

        /// <summary>
        /// Maps a single selected row's position to the shared button states; one row alone counts
        /// as both first and last.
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

        private void measuredTextBox_TextChanged(object sender, EventArgs e)
        {
            double val;
            // The input is tried with the current culture first and then the invariant culture;
            // unparsable text leaves the corrected box as it was.
            if ((double.TryParse(measuredTextBox.Text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.CurrentCulture, out val) ||
                    double.TryParse(measuredTextBox.Text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out val)))
            {
                //all computation in default units so do manips on copy of calib list and sort only interested range
                List<MeasurementCorrection> mcs = new List<MeasurementCorrection>();
                foreach (MeasurementCorrection mc in meterEntity.Corrections)
                {
                    if (mc.RangeIx == rangeIx)
                    {
                        mcs.Add(mc);
                    }
                }
                // Sorting a separate list keeps the entity's Corrections order, and thus the list
                // view order, unchanged.
                mcs.Sort();
                // The measured value is corrected in the default unit and converted back for
                // display.
                double corrected = MeasurementCorrection.CorrectedValue(Units.ConvertFrom(currentUnit, val), mcs);
                correctedTextBox.Text = Units.ConvertTo(currentUnit, corrected).ToString();
            }
        }

        #region IMetrologyDlgTab Members
        /// <summary>
        /// This tab reports no warnings before saving.
        /// </summary>
        public string GetWarningsBeforeSaving(ref Dictionary<string, string> renmInfo)
        {
            return string.Empty;
        }

        public void UpdateRelatedItems(Dictionary<string, string> renameInfo)
        {
        }

        /// <summary>
        /// Other range tabs write nothing here; the last one replaces the meter's Parameters with
        /// those built from CalibInfoCfg, which must be non-null, and saves the meter.
        /// </summary>
        public void SaveEntityToDB(ISession session)
        {
            // save only flow meter calib entity onto last range
            if (isLastFlowMeterRange)
            {
                var calibEntity = CalibInfoCfg.CreateDbEntity();
                MeterEntity.Parameters = calibEntity.Parameters;
                session.SaveOrUpdate(MeterEntity);
            }
        }
        #endregion

        /// <summary>
        /// Looks up the enum value whose description matches the combo text; if none matches, the
        /// unit stays as it was. Only the display is rebuilt, as stored values do not change.
        /// </summary>
        private void unitComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // set ui to a new flow unit 
            for (var i = Unit.Kg_per_h; i <= Unit.mbui_per_min; ++i)
            {
                if (i.ToDescription() == unitComboBox.Text)
                {
                    currentUnit = i;
                    break;
                }
            }

            InitializeColumns(listViewEx, currentUnit);
            RefreshAll(rangeIx);
        }

    }
}
