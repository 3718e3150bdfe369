/*
 * Shows and edits the measurement corrections of one meter component in a list view, in a unit the
 * user picks, while every MeasurementCorrection keeps its values in the default unit.
 * Units.ConvertFrom turns display values into stored ones and Units.ConvertTo turns them back.
 * MeterEntity must be set before Load, since Load does nothing without it. Load then fills the
 * unit list, builds the columns and rows, and wires the in-place editing handlers. Cell edits
 * reach ParseItem, which writes through the row's Tag into the entity. The parent dialog drives
 * adding, removing, unlocking, OK and SaveEntityToDB.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Common;
using Common.Forms;
using log4net;
using Config.Entities;
using NHibernate;
using MELSAVIA.Resources;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.UI.Shared;

namespace MELSAVIA.UI.Bench.Metrology
{
    public partial class MetrologyDlgAdjustableScaleTab : UserControl, IMetrologyDlgTab, ITabWithListViewEx
    {
        static readonly ILog log = LogManager.GetLogger(typeof(MetrologyDlgAdjustableScaleTab));
        /// <summary>
        /// Number of significant digits used when formatting the correction and error columns.
        /// </summary>
        public const int SignifDigits = 5;

        /// <summary>
        /// Component whose Corrections collection is shown. List rows follow that collection in the
        /// same order.
        /// </summary>
        Component meterEntity                       = null;
        /// <summary>
        /// When null, the certificate control is not refreshed and OkBtnClicked leaves the entity's
        /// Parameters alone.
        /// </summary>
        public ICalibInfoCfg CalibInfoCfg           = null;
        /// <summary>
        /// Collects removed corrections that have a nonzero Id, so the caller can delete them. New
        /// corrections with Id 0 are just dropped.
        /// </summary>
        IList<MeasurementCorrection> toBeRemoved    = null;

        MetrologyDlg parent = null;
        /// <summary>
        /// Gates in-place editing in listViewEx_SubItemClicked. Only Unlock sets it to true.
        /// </summary>
        bool unlocked = false;

        /// <summary>
        /// In-place editor controls created in Load and reused for every edit.
        /// </summary>
        Control measurementTextBox                  = null;
        Control correctionTextBox                   = null;
        Control errorTextBox                        = null;
        /// <summary>
        /// Unit the list and test boxes are displayed in. It only affects conversion, never the
        /// stored values.
        /// </summary>
        Unit currentUnit;

        public Component MeterEntity
        {
            get { return meterEntity; }
            set { meterEntity = value; }
        }

        public IList<MeasurementCorrection> ToBeRemoved
        {
            get { return toBeRemoved; }
            set { toBeRemoved = value; }
        }

        public MetrologyDlgAdjustableScaleTab()
        {
            InitializeComponent();
            toBeRemoved = new List<MeasurementCorrection>();
            unlocked = false;
        }

        private void MetrologyDlgAdjustableScaleTab_Load(object sender, EventArgs e)
        {
            if(meterEntity == null)
            {
                return;
            }
            parent = ParentForm as MetrologyDlg;

            // Localize
            Localize();

            //// Fill default data
            cmpntNameLabel.Text = meterEntity.Name;
            // Walks the enum range from AmpereFirstDecade to KPa and keeps current, voltage and
            // pressure units. unitComboBox_SelectedIndexChanged scans the same range to map text
            // back to a unit.
            for (Unit unit = Unit.AmpereFirstDecade; unit <= Unit.KPa; unit++)
            {
                if (Units.IsCurrent(unit) || Units.IsVoltage(unit) || Units.IsPressure(unit))
                {
                    unitComboBox.Items.Add(unit.ToDescription());
                }
            }

            this.Controls.Add(this.measurementTextBox = new System.Windows.Forms.TextBox());
            this.Controls.Add(this.correctionTextBox = new System.Windows.Forms.TextBox());
            this.Controls.Add(this.errorTextBox = new System.Windows.Forms.TextBox());

            // Starts in the process's electric unit. The combo text is set to match it.
            currentUnit = ProcessData.ElectricUnit;
            unitComboBox.Text = currentUnit.ToDescription();
            // Columns must exist before rows are added. ParseItem relies on subitem 1 being the
            // measurement, 2 the correction and 3 the error.
            InitializeColumns(listViewEx, currentUnit);
            RefreshAll();

            // Editing handlers are attached only after the first fill.
            listViewEx.SubItemClicked += listViewEx_SubItemClicked;
            listViewEx.SubItemEndEditing += listViewEx_SubItemEndEditing;

            unitComboBox.SelectedIndexChanged += unitComboBox_SelectedIndexChanged;
        } // MetrologyDlgAdjustableScaleTab_Load


        /// <summary>
        /// Rebuilds the headers with the unit in their text. It also clears the test boxes, because
        /// their contents were in the previous unit.
        /// </summary>
        private void InitializeColumns(ListView lv, Unit unit)
        {
            lv.Columns.Clear();
            lv.Columns.Add(new ColumnHeader() { Text = Strings.Nr, Width = 60 });
            lv.Columns.Add(new ColumnHeader() { Text = $"{Strings.Current} [{unit.ToDescription()}]", Width = 100 });
            lv.Columns.Add(new ColumnHeader() { Text = $"{Strings.Correction} [{unit.ToDescription()}]", Width = 100 });
            lv.Columns.Add(new ColumnHeader() { Text = $"{Strings.Error} [%]", Width = 100 });
            measuredLabel.Text = $"{Strings.Measured} [{unit.ToDescription()}]:";
            correctedLabel.Text = $"{Strings.Corrected} [{unit.ToDescription()}]:";
            measuredTextBox.Text = string.Empty;
            correctedTextBox.Text = string.Empty;
        } // InitializeColumns


        void Localize()
        {
            componentLabel.Text = Strings.Component;
            testGroupBox.Text = Strings.Test_measured_corrected;
        }


        void RefreshAll()
        {
            if (CalibInfoCfg != null)
            {
                calibCertificateCtrl.Refresh(CalibInfoCfg);
            }

            
            //////// Display values from updated DB entity
            listViewEx.Items.Clear();
            // Rebuilds every row from the entity, so a row's index always equals its index in
            // MeterEntity.Corrections.
            foreach (MeasurementCorrection corr in MeterEntity.Corrections)
            {
                AddOneLVI(corr);
            }
        } // RefreshAll


        /// <summary>
        /// Appends one row numbered Count+1. The Tag holds the entity object itself, so later edits
        /// change the entity directly.
        /// </summary>
        void AddOneLVI(MeasurementCorrection corr)
        {
            //// Position
            int row = listViewEx.Items.Count + 1;
            ListViewItem lvi = new ListViewItem(row.ToString());
            lvi.Tag = corr;
            //// Measurement
            lvi.SubItems.Add(Units.ConvertTo(currentUnit, corr.Measurement).ToString());
            //// Correction
            double measuredC = corr.Measurement + corr.Correction;
            double correctionC = Units.IsDefaultUnit(currentUnit) ? corr.Correction :
                Units.ConvertTo(currentUnit, measuredC) - Units.ConvertTo(currentUnit, corr.Measurement);
            lvi.SubItems.Add(Common.Utils.ToNiceString(correctionC, SignifDigits));
            //// Error
            if (corr.Measurement == 0.0)
            {
                lvi.SubItems.Add(Strings.NaN);
            }
            else
            {
                double error = Formulas.ErrorFromVolumes(corr.Measurement, measuredC);
                lvi.SubItems.Add(Common.Utils.ToNiceString(error, SignifDigits));
            }

            listViewEx.Items.Add(lvi);
        } // AddOneLVI


        /// <summary>
        /// Column 0 (row number) is never editable. Columns 2 and 3 share correctionTextBox as
        /// their editor.
        /// </summary>
        private void listViewEx_SubItemClicked(Object sender, SubItemEventArgs e)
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
        } // listViewEx_SubItemClicked


        /// <summary>
        /// Accepted input keeps the typed text. Rejected input restores the old cell text and
        /// cancels, so the entity stays unchanged.
        /// </summary>
        private void listViewEx_SubItemEndEditing(Object sender, SubItemEndEditingEventArgs e)
        {
            if (ParseItem(e.Item, e.SubItem, e.DisplayText))
            {
                return;
            }
            e.DisplayText = e.Item.SubItems[e.SubItem].Text;
            e.Cancel = true;
        } // listViewEx_SubItemEndEditing


        /// <summary>
        /// Returns true only when the text is accepted. Column 1 rejects negative measurements.
        /// Columns 1 and 2 need a parsable value in the other column. Column 3 also accepts the NaN
        /// text.
        /// </summary>
        private bool ParseItem(ListViewItem item, int subItem, string strValue)
        {
            double val;
            double uncorrectedV;
            double correctedV;
            double error = 0;
            if (subItem == 1 && Utils.TryParseEDouble(strValue, out val))
            {
                // The measurement is stored in the default unit. The column 2 text is left as is
                // and only used to recompute the error.
                if ((uncorrectedV = Units.ConvertFrom(currentUnit, val)) >= 0)
                {
                    (item.Tag as MeasurementCorrection).Measurement = uncorrectedV;
                    double correction;
                    if (Utils.TryParseEDouble(item.SubItems[2].Text, out correction) && uncorrectedV != 0.0)
                    {
                        double correctionSi = Units.IsDefaultUnit(currentUnit) ? correction :
                            Units.ConvertFrom(currentUnit, val + correction) - Units.ConvertFrom(currentUnit, val);
                        error = Formulas.ErrorFromVolumes(uncorrectedV, uncorrectedV + correctionSi);
                        item.SubItems[3].Text = Common.Utils.ToNiceString(error, SignifDigits);
                    }
                    else
                    {
                        item.SubItems[3].Text = Strings.NaN;
                    }
                    return true;
                }
            }
            else if (subItem == 2 && Utils.TryParseEDouble(strValue, out correctedV))
            {
                if (Utils.TryParseEDouble(item.SubItems[1].Text, out val))
                {
                    uncorrectedV = Units.ConvertFrom(currentUnit, val);
                    // Converts the displayed correction back to the default unit the same way
                    // AddOneLVI converted it out, by differencing the two converted values.
                    double corrVol = Units.IsDefaultUnit(currentUnit) ? correctedV :
                            Units.ConvertFrom(currentUnit, val + correctedV) - Units.ConvertFrom(currentUnit, val);

                    (item.Tag as MeasurementCorrection).Correction = corrVol;
                    if (uncorrectedV != 0.0)
                    {
                        error = Formulas.ErrorFromVolumes(uncorrectedV, uncorrectedV + corrVol);
                        item.SubItems[3].Text = Common.Utils.ToNiceString(error, SignifDigits);
                    }
                    else
                    {
                        item.SubItems[3].Text = Strings.NaN;
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (subItem == 3)
            {
                // The NaN text is accepted but changes nothing. A number with a zero measurement
                // is also accepted without changing the entity.
                if (strValue == Strings.NaN || Utils.TryParseEDouble(strValue, out error)) // allow NaN
                {
                    if (strValue != Strings.NaN && Utils.TryParseEDouble(item.SubItems[1].Text, out val))
                    {
                        if ((uncorrectedV = Units.ConvertFrom(currentUnit, val)) != 0.0)
                        {
                            // Derives the stored correction from the typed error and the
                            // measurement, then writes the displayed correction back into column
                            // 2.
                            double corrVol = Formulas.CorrectionFromError(uncorrectedV, error);
                            (item.Tag as MeasurementCorrection).Correction = corrVol;
                            double correction = Units.IsDefaultUnit(currentUnit) ? corrVol :
                                Units.ConvertTo(currentUnit, uncorrectedV + corrVol) - val;
                            item.SubItems[2].Text = Common.Utils.ToNiceString(correction, SignifDigits);
                        }
                    }
                    return true;
                }
            }
            return false;
        } // ParseItem


        /// <summary>
        /// Enables editing here and in the certificate control. A single selected row gets focus
        /// and is scrolled into view.
        /// </summary>
        public void Unlock()
        {
            unlocked = true;
            calibCertificateCtrl.Unlock();
            // Re-select LVI
            if (listViewEx.SelectedItems.Count == 1)
            {
                int index = listViewEx.SelectedIndices[0];
                listViewEx.Focus();
                listViewEx.Items[index].Selected = true;
                listViewEx.Items[index].EnsureVisible();
            }
        } // Unlock


        // used by parent
        public void OkBtnClicked()
        {
            // Update something e.g. calib info, on DB entity
            if (CalibInfoCfg != null)
            {
                // Copies the certificate control into CalibInfoCfg, builds a component from it and
                // takes only its Parameters. If either step throws, a message is shown and
                // Parameters is not assigned.
                try
                {
                    calibCertificateCtrl.Update(CalibInfoCfg);
                    Component newEntity = CalibInfoCfg.CreateDbEntity();
                    MeterEntity.Parameters = newEntity.Parameters;
                }
                catch
                {
                    MessageBox.Show(Strings.Invalid_calib_info_Correct_pls, Strings.Error,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        } // OkBtnClicked


        public void CancelBtnClicked()
        {
        } // CancelBtnClicked


        /// <summary>
        /// The correction goes into the entity before its row is added, so row order and collection
        /// order stay aligned. The new row is then selected.
        /// </summary>
        public void AddOne()
        {
            // At first add to DB entity (important, e.g. prevent problem when re-ordering then then) then update LVIs
            MeasurementCorrection corr = new MeasurementCorrection();

            MeterEntity.Corrections.Add(corr);
            AddOneLVI(corr);
            listViewEx.Focus();
            listViewEx.SelectedItems.Clear();
            listViewEx.Items[listViewEx.Items.Count - 1].Selected = true;
            listViewEx.Items[listViewEx.Items.Count - 1].EnsureVisible();
        }


        /// <summary>
        /// Acts only on a single selection. It removes by row index, which matches the collection
        /// index.
        /// </summary>
        public void RemoveSelected()
        {
            if (listViewEx.SelectedItems.Count != 1)
            {
                return;
            }
            int index = listViewEx.SelectedIndices[0];

            MeasurementCorrection corr = (MeasurementCorrection)listViewEx.SelectedItems[0].Tag;
            if (corr.Id != 0)
            {
                toBeRemoved.Add(corr);
            }
            MeterEntity.Corrections.RemoveAt(index);
            // The rebuild renumbers the rows. The row that moved into the removed position is
            // selected.
            RefreshAll();
            if (index < listViewEx.Items.Count)
            {
                listViewEx.Focus();
                listViewEx.Items[index].Selected = true;
                listViewEx.Items[index].EnsureVisible();
            }
            else // deleted item was the last one
            {
                // The parent's button states are reset because nothing is selected anymore.
                parent.UpdateButtonStates(SharedButtons.SelectedItemPos.None);
            }
        }


        public void MoveUpSelected()
        {
        } // MoveUpSelected


        public void MoveDownSelected()
        {
        } // MoveDownSelected

        /// <summary>
        /// Maps the selection to a position for the parent's buttons. A lone row counts as both
        /// first and last before the first-row check.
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
        } // listViewEx_SelectedIndexChanged


        private void measuredTextBox_TextChanged(object sender, EventArgs e)
        {
            double val;
            NumberStyles styles = NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent;
            // Tries the current culture, then the invariant culture, so either decimal separator
            // is accepted. Unparsable text leaves the corrected box unchanged.
            if (double.TryParse(measuredTextBox.Text, styles, CultureInfo.CurrentCulture, out val) ||
                double.TryParse(measuredTextBox.Text, styles, CultureInfo.InvariantCulture, out val))
            {
                // Sorts a copy, so the entity's collection and the list rows keep their order. The
                // sort order comes from MeasurementCorrection's own comparison.
                List<MeasurementCorrection> temp = new List<MeasurementCorrection>();
                foreach (MeasurementCorrection corr in meterEntity.Corrections)
                {
                    temp.Add(corr);
                }
                temp.Sort();

                // Converts the test value to the default unit, applies the sorted corrections and
                // converts the result back for display.
                double corrected = MeasurementCorrection.CorrectedValue(Units.ConvertFrom(currentUnit, val), temp);
                correctedTextBox.Text = Units.ConvertTo(currentUnit, corrected).ToString();
            }
        }


        public string GetWarningsBeforeSaving(ref Dictionary<string, string> renmInfo)
        {
            // This tab reports no warnings.
            return string.Empty;
        }
        public void UpdateRelatedItems(Dictionary<string, string> renameInfo)
        {
        }

        public void SaveEntityToDB(ISession session)
        {
            // Saves only the component. Deleting the corrections in ToBeRemoved is left to the
            // caller.
            session.SaveOrUpdate(MeterEntity);
        } // SaveEntityToDB

        private void unitComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // If no description matches the combo text, currentUnit stays as it was. Either way
            // the list is rebuilt, and the stored values are unaffected.
            for (Unit unit = Unit.AmpereFirstDecade; unit <= Unit.KPa; unit++)
            {
                if (unit.ToDescription() == unitComboBox.Text)
                {
                    currentUnit = unit;
                    break;
                }
            }
            InitializeColumns(listViewEx, currentUnit);
            RefreshAll();
        } // unitComboBox_SelectedIndexChanged
    }
}
