/*
 * A wizard page where the user picks a pressure unit for a test and sees low pressure, high
 * pressure and duration fields. It reports its outcome through DialogResult: OK after writing the
 * unit to the test, Retry for Back and Cancel for Cancel. The constructor localizes the labels and
 * fills the unit list, then Load reads the test's unit and fills the fields. Only the unit goes
 * back into the test, while the three texts decide whether Next is enabled.
 */
namespace MELSAVIA.UI.Procedures.TestWizard
{
    using System;
    using System.Windows.Forms;
    using Config.Entities;
    using Common;
    using MELSAVIA.Resources;
    using Utils = MELSAVIA.Utils;

    public partial class PressureSelection : Form
    {
        // Member variables
        #region Member variables
        private Test test;
        /// <summary>
        /// Changes only when the combo box text maps to a pressure unit, so any other text keeps
        /// the last accepted unit.
        /// </summary>
        private Unit pressUnit;
        #endregion

        #region Public Methods
        public PressureSelection()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// PressureSelection form constructor.
        /// </summary>
        /// <param name="test">the test in progress</param>
        public PressureSelection(bool first, bool last, Test test) : this()
        {
            this.test = test;
            this.Text = Strings.Pressure_selection;
            this.pressureLoLabel.Text = Strings.Pressure_lo_bar;
            this.pressureHiLabel.Text = Strings.Pressure_hi_bar;
            this.durationLabel.Text = Strings.Duration_s;

            this.backButton.Text = Strings.BackBtnText;
            this.nextButton.Text = Strings.NextBtnText;
            this.cancelButton.Text = Strings.CancelBtnText;

            if (first)
                this.backButton.Visible = false;

            if (last)
                this.nextButton.Text = Strings.FinishBtnText;

            // initialize uit list
            for (Unit unit = Unit.Atm; unit < Unit.C; unit++)
            {
                // The loop runs over enum values from Atm up to, but not including, C, and only
                // those this check accepts are listed.
                if (Units.IsPressure(unit))
                {
                    this.unitComboBox.Items.Add(GetDescription.ToDescription(unit));
                }
            }
        }
        #endregion

        #region UI event handlers
        private void PressureSelection_Load(object sender, EventArgs e)
        {
            // Without a test the fields are not filled, and Next cannot close the form because
            // nextButton_Click also requires a test.
            if (this.test == null)
                return;

            // set initial unit
            this.pressUnit = this.test.PressUnit;
            // Setting Text fires unitComboBox_TextChanged, which derives pressUnit again from this
            // description.
            this.unitComboBox.Text = GetDescription.ToDescription(this.pressUnit);

            this.RefreshWizardPage();
        }

        /// <summary>
        /// Initialize the form fields with data from the session
        /// </summary>
        private void RefreshWizardPage()
        {
            // The defaults 1 and 2 are converted into the current unit once, and changing the unit
            // later does not run this again.
            this.pressureLoTextBox.Text = Units.ConvertTo(this.pressUnit, 1d).ToString();
            this.pressureHiTextBox.Text = Units.ConvertTo(this.pressUnit, 2d).ToString();
            this.durationTextBox.Text = 10.ToString();
            this.nextButton.Enabled = this.IsFormValid();
        }

        /// <summary>
        /// Update the test object from the UI
        /// </summary>
        private void UpdateTest()
        {
            test.PressUnit = pressUnit;
        }

        /// <summary>
        /// Perform data validation on the form data
        /// </summary>
        /// <returns>true if all data valid</returns>
        private bool IsFormValid()
        {
            float pressure;
            int interval;

            // Both pressures parse into the same unused variable, and only parseability is
            // checked, with no range or order between the values.
            return Utils.TryParseSFloat(this.pressureLoTextBox.Text, out pressure) &&
                   Utils.TryParseSFloat(this.pressureHiTextBox.Text, out pressure) &&
                   int.TryParse(this.durationTextBox.Text, out interval);
        }

        private void backButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Retry;
            this.Close();
        }

        private void nextButton_Click(object sender, EventArgs e)
        {
            // check that the test is not null
            if ((this.test != null) && this.IsFormValid())
            {
                this.UpdateTest();

                this.DialogResult = DialogResult.OK;
                this.Close();
                return;
            }

            // None keeps a modal dialog open when there is no test or the data fails validation.
            this.DialogResult = DialogResult.None;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void anyTextBox_TextChanged(object sender, EventArgs e)
        {
            this.nextButton.Enabled = this.IsFormValid();
        }

        private void unitComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // check if a valid unit is seleceted
            Unit unit = Units.FromDescription(this.unitComboBox.Text);

            // Text that maps to a unit outside the pressure group leaves pressUnit unchanged.
            if (Units.IsPressure(unit))
                this.pressUnit = unit;
        }

        /// <summary>
        /// Typed text goes through the same check as a selection from the list.
        /// </summary>
        private void unitComboBox_TextChanged(object sender, EventArgs e)
        {
            // check if a valid unit is seleceted
            this.unitComboBox_SelectedIndexChanged(sender, e);
        }
        #endregion
    }
}
