/*
 * Edits a sample density and its reference temperature for a meter component as a tab of the
 * metrology dialog, next to a calibration-certificate control. Load fills the boxes from
 * DensityCfg and shows the density correction that Common.Formulas.DensityCorrection computes from
 * them. Each edit of either box recomputes that correction. OkBtnClicked writes the parsed values
 * into DensityCfg and GlobalData and passes DensityCfg through the certificate control. It then
 * copies freshly built Parameters onto MeterEntity, which SaveEntityToDB hands to an NHibernate
 * session.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Common;
using MELSAVIA.Resources;
using MELSAVIA.UI.Shared;
using log4net;
using NHibernate;
using Config;

namespace MELSAVIA.UI.Bench.Metrology {
    public partial class MetrologyDlgDensityTab : UserControl, IMetrologyDlgTab, ITabWithListViewEx {
        private static readonly ILog log = LogManager.GetLogger(typeof(MetrologyDlgDensityTab));

        #region Properties

        public Config.Entities.Component MeterEntity { get; set; }

        /// <summary>
        /// Must be set before load for the boxes to be filled; RefreshAll and OkBtnClicked both
        /// skip their work when it is null.
        /// </summary>
        public MELSAVIA.Rig.DataContainer.Density.ComponentCfg DensityCfg;
        MetrologyDlg parent;

        public IList<Config.Entities.MeasurementCorrection> ToBeRemoved { get; set; }

        #endregion

        #region Constructor

        public MetrologyDlgDensityTab() {
            InitializeComponent();
            this.ToBeRemoved = new List<Config.Entities.MeasurementCorrection>();
            valuesModified = false;
        }

        #endregion

        #region Form load

        private void MetrologyDlgDensityTab_Load(object sender, EventArgs e) {
            // Without a component, the designer texts and empty boxes stay as they are.
            if(this.MeterEntity == null) return;

            parent = this.ParentForm as MetrologyDlg;

            Localize();

            // Labels are rebuilt from localized names plus unit descriptions, replacing the
            // designer's fixed text; for example a name "Density" and a unit "kg/m3" give "Density
            // [kg/m3]".
            this.densityLabel.Text = string.Format("{0} [{1}]", Strings.Density, GetDescription.ToDescription(Unit.kgm3));
            this.temperatureLabel.Text = string.Format("{0} [{1}]", Strings.At_temperature, GetDescription.ToDescription(Unit.degreeC));
            this.densityCorrLabel.Text = string.Format("{0} [{1}]", Strings.Density_correction, GetDescription.ToDescription(Unit.kgm3));

            RefreshAll();
        }
        #endregion

        #region Localization

        void Localize() {
        }
        #endregion

        #region Refresh contents

        private void RefreshAll() {
            if(DensityCfg != null) {
                // Each of these two assignments raises TextChanged, which recomputes the
                // correction and sets valuesModified. The first recompute runs before the
                // temperature box is filled.
                this.densityTextBox.Text = DensityCfg.SampleDensity.ToString();
                this.temperatureTextBox.Text = DensityCfg.SampleTemp.ToString();
                // Written last, so its five-decimal form replaces the default-formatted text the
                // handlers just wrote; for example, 0.1234567 shows as 0.12346.
                this.densityCorrTextBox.Text = Common.Formulas.DensityCorrection(DensityCfg.SampleDensity, DensityCfg.SampleTemp).ToString("F5");
                this.calibCertificateCtrl.Refresh(DensityCfg);
            }
        }
        #endregion

        #region Enable/disable controls

        public void Unlock() {
            // Only the two inputs are enabled; the correction box stays disabled because its value
            // is derived.
            this.densityTextBox.Enabled = true;
            this.temperatureTextBox.Enabled = true;
            this.calibCertificateCtrl.Unlock();
        }
        #endregion

        #region Slots

        public void OkBtnClicked() {
            if(DensityCfg != null) {
                try {
                    // Both boxes are parsed again when either one changed.
                    if(this.valuesModified) {
                        GlobalData.SampleDensity = DensityCfg.SampleDensity = Utils.ParseUDouble(this.densityTextBox.Text);
                        GlobalData.SampleTemp = DensityCfg.SampleTemp = Utils.ParseUDouble(this.temperatureTextBox.Text);
                    }
                    // Runs whether or not the boxes changed and before CreateDbEntity, so anything
                    // the certificate control writes into DensityCfg reaches the new Parameters.
                    calibCertificateCtrl.Update(DensityCfg);
                    var newEntity = DensityCfg.CreateDbEntity();
                    // Only Parameters is taken from the new entity; MeterEntity stays the object
                    // that SaveEntityToDB later saves.
                    this.MeterEntity.Parameters = newEntity.Parameters;                    
                }
                catch {
                    // Any exception from parsing, the certificate update or entity creation ends
                    // here, and MeterEntity keeps its previous Parameters.
                    MessageBox.Show(Strings.Invalid_density_parameter_Correct_pls, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        public void CancelBtnClicked() {
            // nothing todo
        }

        public void AddOne() {
        }

        public void RemoveSelected() {
        }

        public void MoveUpSelected() {
        }

        public void MoveDownSelected() {
        }

        public string GetWarningsBeforeSaving(ref Dictionary<string, string> renmInfo) {
            // An empty string reports no warnings before saving.
            return string.Empty;
        }

        public void UpdateRelatedItems(Dictionary<string, string> renameInfo) {
        }
        #endregion

        #region Interested events

        /// <summary>
        /// Both TextChanged handlers set this flag, including for the text that RefreshAll writes.
        /// </summary>
        private bool valuesModified = false;
        private void densityTextBox_TextChanged(object sender, EventArgs e) {
            this.UpdateDensityCorrectionDisplay();
            valuesModified = true;
        }

        private void temperatureTextBox_TextChanged(object sender, EventArgs e) {
            this.UpdateDensityCorrectionDisplay();
            valuesModified = true;
        }

        void UpdateDensityCorrectionDisplay() {
            double density, temp;
            // Recomputes only when both boxes parse; a half-typed number leaves the previous
            // correction on screen.
            if(Utils.TryParseUDouble(this.densityTextBox.Text, out density) && Utils.TryParseUDouble(this.temperatureTextBox.Text, out temp)) {
                // Uses the default format, unlike the F5 format in RefreshAll, so live values can
                // show more digits.
                this.densityCorrTextBox.Text = Common.Formulas.DensityCorrection(density, temp).ToString();
            }
        }
        #endregion

        #region Save to DB
        public void SaveEntityToDB(ISession session) {
            // Saves the Parameters that OkBtnClicked copied onto the component, so that call has
            // to come first.
            session.SaveOrUpdate(this.MeterEntity);
        }
        #endregion
    }
}
