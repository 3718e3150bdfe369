/*
 * Shows and edits a platinum resistance thermometer's calibration as either ITS-90 or ITS-27
 * coefficients, and converts a typed resistance into a temperature as a test. On Load the fields
 * are filled from TempMeterCfg through RefreshAll, and the coefficient boxes stay disabled until
 * Unlock is called. OkBtnClicked parses the boxes back into TempMeterCfg, then copies the
 * parameters of a freshly built entity onto MeterEntity, which SaveEntityToDB hands to the given
 * NHibernate session. Load reads TempMeterCfg.Name without a null check, so both MeterEntity and
 * TempMeterCfg need to be set before the control loads.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using NHibernate;
using log4net;

using Config.Entities;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Keithley.TempMeter;
using Common;
using MELSAVIA.Resources;
using MELSAVIA.UI.Shared;

namespace MELSAVIA.UI.Bench.Metrology
{
    public partial class MetrologyDlgPlatinumResistanceTMeterTab : UserControl, IMetrologyDlgTab, ITabWithListViewEx
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(MetrologyDlgPlatinumResistanceTMeterTab));

        public Config.Entities.Component MeterEntity { get; set; }
        /// <summary>
        /// Working copy edited by this tab; RefreshAll and OkBtnClicked both read it and do nothing
        /// when it is null.
        /// </summary>
        public TempMeterCfg TempMeterCfg;
        public IList<Config.Entities.MeasurementCorrection> ToBeRemoved { get; set; }

        private MetrologyDlg parent;

        // Contructor
        // ==========
        //
        public MetrologyDlgPlatinumResistanceTMeterTab()
        {
            InitializeComponent();

            // Created empty so callers never see null; nothing in this tab adds to it.
            ToBeRemoved = new List<MeasurementCorrection>();
        }
        
        private void MetrologyDlgPlatinumResistanceTMeterTab_Load(object sender, System.EventArgs e)
        {
            // Without a meter entity the tab keeps its designer defaults: the placeholder name and
            // empty coefficient boxes.
            if (MeterEntity == null)
                return;

            parent = this.ParentForm as MetrologyDlg;

            Localize();

            cmpntNameLabel.Text = TempMeterCfg.Name;
            // Clearing the resistance raises TextChanged, which does nothing here because empty
            // text fails to parse as a resistance.
            resistanceTextBox.Text = string.Empty;
            temperatureTextBox.Text = string.Empty;
            RefreshAll();
        }

        private void Localize()
        {
            nameGroupBox.Text = Strings.Component;
            testGroupBox.Text = Strings.Test;

            resistanceLabel.Text = string.Format("{0} [Ω]", Strings.Resistance);
            temperatureLabel.Text = string.Format("{0} [°C]", Strings.Temperature);
            its90RadioButton.Text = string.Format(Strings.Use_0, Strings.ITS90_calibration_coefficients);
            its27RadioButton.Text = string.Format(Strings.Use_0, Strings.ITS27_calibration_coefficients);
            its90CalibrationCoefficientsGroupBox.Text = Strings.ITS90_calibration_coefficients;
            its27CalibrationCoefficientsGroupBox.Text = Strings.ITS27_calibration_coefficients;
        }

        private void RefreshAll()
        {
            var tm = TempMeterCfg;
            if (tm != null)
            {
                calibCertificateCtrl.Refresh(tm);
                // Both radio buttons are set so that exactly one reflects UseITS90.
                its90RadioButton.Checked = tm.UseITS90;
                its27RadioButton.Checked = !tm.UseITS90;
                r001cTextBox.Text = tm.R001C.ToString();
                a7TextBox.Text = tm.a7.ToString();
                b7TextBox.Text = tm.b7.ToString();
                c7TextBox.Text = tm.c7.ToString();
                r0TextBox.Text = tm.R0.ToString();
                aTextBox.Text = tm.A.ToString();
                bTextBox.Text = tm.B.ToString();
            }
        }

        public void Unlock()
        {
            calibCertificateCtrl.Unlock();
            its90RadioButton.Enabled = true;
            its27RadioButton.Enabled = true;
            r001cTextBox.Enabled = true;
            a7TextBox.Enabled = true;
            b7TextBox.Enabled = true;
            c7TextBox.Enabled = true;
            r0TextBox.Enabled = true;
            aTextBox.Enabled = true;
            bTextBox.Enabled = true;
        }

        public void OkBtnClicked()
        {
            var tm = TempMeterCfg;
            if (tm != null)
            {
                try
                {
                    // Fields are written to tm one by one, so a parse failure partway leaves the
                    // earlier ones overwritten, while MeterEntity.Parameters keeps its old value
                    // because the copy below is skipped.
                    calibCertificateCtrl.Update(tm);
                    tm.UseITS90 = its90RadioButton.Checked;
                    tm.R001C = Utils.ParseUDouble(r001cTextBox.Text);
                    tm.a7 = Utils.ParseEDouble(a7TextBox.Text);
                    tm.b7 = Utils.ParseEDouble(b7TextBox.Text);
                    tm.c7 = Utils.ParseEDouble(c7TextBox.Text);
                    tm.R0 = Utils.ParseUDouble(r0TextBox.Text);
                    tm.A = Utils.ParseEDouble(aTextBox.Text);
                    tm.B = Utils.ParseEDouble(bTextBox.Text);

                    // Only the Parameters of the new entity are taken; MeterEntity itself stays
                    // the same object, which is the one SaveEntityToDB passes to the session.
                    Config.Entities.Component cmpn = tm.CreateDbEntity();
                    this.MeterEntity.Parameters = cmpn.Parameters;
                }
                catch
                {
                    MessageBox.Show(
                        string.Format(Strings.Invalid_0, Strings.Calibration_coefficients),
                        Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void measuredTextBox_TextChanged(object sender, System.EventArgs e)
        {
            double resistance;
            // Runs on every change of the resistance text; text that does not parse is ignored,
            // and the previous temperature stays shown.
            if (Utils.TryParseUDouble(resistanceTextBox.Text, out resistance))
            {
                try
                {
                    double temperature;
                    // The formula is picked from the radio button and the on-screen coefficients,
                    // not from tm, so the test follows unsaved edits.
                    if (its90RadioButton.Checked)
                    {
                        double r001 = Utils.ParseUDouble(r001cTextBox.Text);
                        double a7 = Utils.ParseEDouble(a7TextBox.Text);
                        double b7 = Utils.ParseEDouble(b7TextBox.Text);
                        double c7 = Utils.ParseEDouble(c7TextBox.Text);

                        temperature = Formulas.PlatinumResistanceTM_ITS90_R2T(resistance, r001, a7, b7, c7);
                    }
                    else
                    {
                        double r0 = Utils.ParseUDouble(r0TextBox.Text);
                        double A = Utils.ParseEDouble(aTextBox.Text);
                        double B = Utils.ParseEDouble(bTextBox.Text);

                        temperature = Formulas.PlatinumResistanceTM_ITS27_R2T(resistance, r0, A, B);
                    }
                    temperatureTextBox.Text = temperature.ToString();
                }
                catch
                {
                    // Any exception from parsing a coefficient or from the formula ends here;
                    // because this runs per change, each new resistance edit with bad coefficients
                    // shows the warning again.
                    MessageBox.Show(
                        string.Format(Strings.Invalid_0, Strings.Calibration_coefficients),
                        Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// No rollback is needed, since edits stay in the text boxes until OkBtnClicked writes them
        /// to TempMeterCfg.
        /// </summary>
        public void CancelBtnClicked() { }

        public void AddOne() { }

        public void RemoveSelected() { }

        public void MoveUpSelected() { }

        public void MoveDownSelected() { }

        public string GetWarningsBeforeSaving(ref System.Collections.Generic.Dictionary<string, string> renmInfo)
        {
            // This tab reports no warnings before saving.
            return string.Empty;
        }

        public void UpdateRelatedItems(System.Collections.Generic.Dictionary<string, string> renameInfo) { }

        public void SaveEntityToDB(ISession session)
        {
            // MeterEntity only carries the edited parameters if OkBtnClicked ran and parsed every
            // field before this call.
            session.SaveOrUpdate(MeterEntity);
        }
    }
}
