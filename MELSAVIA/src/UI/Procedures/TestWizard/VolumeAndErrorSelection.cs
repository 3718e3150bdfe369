/*
 * A test-wizard step that edits a Test's volume, duration, uncertainty and error limits, with one
 * tab for water meters and one for heat meters. Volume and duration stay linked through a flow
 * rate derived from the test, so editing either one recalculates the other in the chosen volume
 * unit. IsFormValid controls the Next button, and only UpdateTest writes values back into the
 * test. The form closes with Retry for Back, OK for Next and Cancel for Cancel, which tells the
 * caller which way to move.
 */
using System;
using Common;
using System.Windows.Forms;
using Config.Entities;

namespace MELSAVIA.UI.Procedures.TestWizard
{
    public partial class VolumeAndErrorSelection : Form
    {
        /// <summary>
        /// Null when only the parameterless constructor ran; Load then returns early, and Back and
        /// Next skip UpdateTest.
        /// </summary>
        private Test test;
        /// <summary>
        /// The unit the volume box is shown in: ConvertTo is used for display and ConvertFrom when
        /// storing the value back.
        /// </summary>
        private Unit volumeUnit;
        /// <summary>
        /// Set around programmatic writes to the volume and duration boxes, so that their
        /// TextChanged handlers do not keep recalculating each other.
        /// </summary>
        private bool supressNotifications;
        private enum TabId
        {
            WaterMeterTab,
            HeatMeterTab,
        }
        /// <summary>
        /// Chooses the validation and storage rules in IsFormValid and UpdateTest; only a tab
        /// change updates it.
        /// </summary>
        private TabId tabId;

        public VolumeAndErrorSelection()
        {
            InitializeComponent();

            tabId = TabId.WaterMeterTab;

            Text = Resources.Strings.Volume_and_error_selection;
            volumeLabel.Text = Resources.Strings.Volume;
            durationLabel.Text = Resources.Strings.Duration_s;
            errLoPctLabel.Text = Resources.Strings.Err_limit_neg_pct_chdr;
            errHiPctLabel.Text = Resources.Strings.Err_limit_pos_pct_chdr;
            uncertaintyLabel.Text = Resources.Strings.Uncertainty_pct_chdr;
            backButton.Text = Resources.Strings.BackBtnText;
            nextButton.Text = Resources.Strings.FinishBtnText;
            cancelButton.Text = Resources.Strings.CancelBtnText;
            tabPage1.Text = Resources.Strings.Water_Meter;
            tabPage2.Text = Resources.Strings.Heat_meter;
            classLabel.Text = Resources.Strings.Metrological_class;
            qpLabel.Text = "Qp [m3/h]";
            // Walks the Unit values 0 through 72 and lists only the volume units, by their
            // descriptions.
            for (Unit u = 0; (int)u < 73; u++)
            {
                if (Common.Units.IsVolume(u))
                    unitComboBox.Items.Add(u.ToDescription());
            }
        }

        public VolumeAndErrorSelection(bool first, bool last, Test test) : this()
        {
            this.test = test;

            volumeUnit = test.VolumeUnit;
            // Setting Text raises unitComboBox_TextChanged, which can reassign volumeUnit from the
            // description shown.
            unitComboBox.Text = volumeUnit == Unit.none ? Unit.dl.ToDescription() : volumeUnit.ToDescription();

            if (first) backButton.Visible = false;
            if (last) nextButton.Text = Resources.Strings.FinishBtnText;
        }


        private void VolumeAndErrorSelection_Load ( object sender , EventArgs e )
        {
            if (test == null) return;

            volumeTextBox.Text = Common.Units.ConvertTo(volumeUnit, test.Volume).ToString();
            durationTextBox.Text = test.TestTime.ToString();
            errLoPctTextBox.Text = test.ErrLimLo.ToString();
            errHiPctTextBox.Text = test.ErrLimHi.ToString();
            uncertaintyTextBox.Text = test.Uncertainty.ToString();

            classComboBox.Text = "2";

            // Subscribed only after the boxes are filled, so loading the stored values does not
            // set off a volume/duration recalculation.
            volumeTextBox.TextChanged += volumeTextBox_TextChanged;
            durationTextBox.TextChanged += durationTextBox_TextChanged;

            nextButton.Enabled = IsFormValid();
        }


        /// <summary>
        /// Checks only the fields of the active tab plus the shared ones. Error limits may be
        /// signed, the other numbers must parse as unsigned, and the class must be 1 to 3; a class
        /// of "4" fails.
        /// </summary>
        private bool IsFormValid()
        {
            switch (tabId)
            {
                default:
                case TabId.WaterMeterTab:
                    return Utils.TryParseSDouble(errLoPctTextBox.Text, out _) &&
                           Utils.TryParseSDouble(errHiPctTextBox.Text, out _) &&
                           Utils.TryParseUDouble(volumeTextBox.Text, out _) &&
                           Utils.TryParseUDouble(durationTextBox.Text, out _) &&
                           Utils.TryParseUDouble(uncertaintyTextBox.Text, out _);

                case TabId.HeatMeterTab:
                    return int.TryParse(classComboBox.Text, out int cls) && cls >= 1 && cls <= 3 &&
                           Utils.TryParseUDouble(qpTextBox.Text, out _) &&
                           Utils.TryParseUDouble(volumeTextBox.Text, out _) &&
                           Utils.TryParseUDouble(durationTextBox.Text, out _) &&
                           Utils.TryParseUDouble(uncertaintyTextBox.Text, out _);
            }
        }

        /// <summary>
        /// Uses the throwing Parse methods, so callers run it only after IsFormValid has returned
        /// true.
        /// </summary>
        private void UpdateTest()
        {
            test.Volume = Common.Units.ConvertFrom(volumeUnit, Utils.ParseUDouble(volumeTextBox.Text));
            test.VolumeUnit = volumeUnit;
            test.TestTime = Utils.ParseUDouble(durationTextBox.Text);
            test.Uncertainty = Utils.ParseUFloat(uncertaintyTextBox.Text);
            switch (tabId)
            {
                default:
                case TabId.WaterMeterTab:
                    test.ErrLimLo = Utils.ParseSFloat(errLoPctTextBox.Text);
                    test.ErrLimHi = Utils.ParseSFloat(errHiPctTextBox.Text);
                    break;
                case TabId.HeatMeterTab:
                    // For heat meters the class goes into ErrLimLo and the negated Qp into
                    // ErrLimHi: class 2 with Qp 1.5 stores 2 and -1.5.
                    test.ErrLimLo = (float)int.Parse(classComboBox.Text);
                    test.ErrLimHi = -Utils.ParseUFloat(qpTextBox.Text);
                    break;
            }
        }


        private void backButton_Click ( object sender , EventArgs e )
        {
            // Values are saved only when valid, but the form closes with Retry either way.
            if (test != null && IsFormValid()) UpdateTest();
            DialogResult = DialogResult.Retry;
            Close();
        }

        private void nextButton_Click ( object sender , EventArgs e )
        {
            if (test != null && IsFormValid())
            {
                UpdateTest();
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                // None keeps the form open, so the user can correct the input.
                DialogResult = DialogResult.None;
            }
        }

        private void cancelButton_Click ( object sender , EventArgs e )
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void anyTextBox_TextChanged(object sender, EventArgs e)
        {
            nextButton.Enabled = IsFormValid();
        }

        private void volumeTextBox_TextChanged(object sender, EventArgs e)
        {
            if (supressNotifications) return;

            // Flow rate is (QfromM3ph + QtoM3ph) / 7.2, and duration is the volume converted out
            // of volumeUnit divided by that rate. With a sum of 3.6 the rate is 0.5, so a volume
            // converting to 10 gives a duration of 20.
            double m3ph = (test.QfromM3ph() + test.QtoM3ph()) / 7.2;
            if (Utils.TryParseUDouble(volumeTextBox.Text, out double volumeValue))
            {
                supressNotifications = true;
                durationTextBox.Text = (Common.Units.ConvertFrom(volumeUnit, volumeValue) / m3ph).ToString();
                supressNotifications = false;
            }
            anyTextBox_TextChanged(sender, e);
        }

        private void unitComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Unit u = Common.Units.FromDescription(unitComboBox.Text);
            // Text that does not name a volume unit, such as a part-typed entry, leaves volumeUnit
            // as it was. A valid unit keeps the typed number and recalculates the duration from
            // it.
            if (Common.Units.IsQuantity(u, Quantity.Volume))
            {
                volumeUnit = u;
                if (test != null && Utils.TryParseUDouble(volumeTextBox.Text, out double volumeValue))
                {
                    double m3ph = (test.QfromM3ph() + test.QtoM3ph()) / 7.2;
                    supressNotifications = true;
                    durationTextBox.Text = (Common.Units.ConvertFrom(volumeUnit, volumeValue) / m3ph).ToString();
                    supressNotifications = false;
                }
            }
        }
        private void unitComboBox_TextChanged(object sender, EventArgs e)
        {
            unitComboBox_SelectedIndexChanged(sender, e);
        }

        private void durationTextBox_TextChanged(object sender, EventArgs e)
        {
            if (supressNotifications) return;

            if (Utils.TryParseUDouble(durationTextBox.Text, out double durationValue))
            {
                double m3ph = (test.QfromM3ph() + test.QtoM3ph()) / 7.2;
                supressNotifications = true;
                // The inverse of the volume handler: with a rate of 0.5, a duration of 20 gives
                // 10, shown converted into volumeUnit.
                volumeTextBox.Text = (durationValue * Common.Units.ConvertTo(volumeUnit, m3ph)).ToString();
                supressNotifications = false;
            }
            anyTextBox_TextChanged(sender, e);
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any index past the heat-meter tab falls back to the water-meter rules; validity is
            // checked again because the rules change with the tab.
            switch (tabControl1.SelectedIndex)
            {
                default:
                case (int)TabId.WaterMeterTab:
                    tabId = TabId.WaterMeterTab;
                    break;
                case (int)TabId.HeatMeterTab:
                    tabId = TabId.HeatMeterTab;
                    break;
            }

            nextButton.Enabled = IsFormValid();
        }
    }
}
