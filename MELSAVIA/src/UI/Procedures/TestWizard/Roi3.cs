using System;
using System.Windows.Forms;

using MELSAVIA.Resources;

namespace MELSAVIA.UI.Procedures.TestWizard {
    public partial class Roi3 : Form {
        #region Private member variables
        private RoiData roiData;
        #endregion Private member variables

        #region Public constructor
        public Roi3() {
            InitializeComponent();
        }

        /// <summary>
        /// first hides Back, and last relabels Next as Finish. Finish still closes the page with
        /// OK.
        /// </summary>
        public Roi3(bool first, bool last, RoiData roiData) : this() {
            this.roiData = roiData;

            Text = Strings.ROI_Data;
            pulsesPerLiterLabel.Text = Strings.PulsesPerLtr;
            directionLabel.Text = Strings.Turning_direction;
            backButton.Text = Strings.BackBtnText;
            nextButton.Text = Strings.NextBtnText;
            cancelButton.Text = Strings.CancelBtnText;

            if (first) backButton.Visible = false;
            if (last) nextButton.Text = Strings.FinishBtnText;
        }
        #endregion Public constructor

        #region Event Handlers
        /// <summary>
        /// Load event - fills the direction list and refreshes the form from the ROI data.
        /// </summary>
        /// <param name="sender">The component raising the event</param>
        /// <param name="e">Event data</param>
        private void Roi3_Load(object sender, EventArgs e) {
            if (roiData == null) return;

            // The items must exist before the refresh, because IsFormValid requires the combo text
            // to match an item. In the other order, Next would start disabled.
            directionComboBox.Items.Add(Strings.Clockwise);
            directionComboBox.Items.Add(Strings.Counterclockwise);

            RefreshWizardPage();
        }
        #endregion Event Handlers

        #region Private methods
        /// <summary>
        /// Redraws the form from the ROI data.
        /// </summary>
        private void RefreshWizardPage() {
            pulsesPerLiterTextBox.Text = roiData.PulsesPerLiter.ToString();
            // Any stored direction other than Clockwise is shown as Counterclockwise.
            directionComboBox.Text = roiData.Direction == TurningDirection.Clockwise
                ? Strings.Clockwise
                : Strings.Counterclockwise;

            // The events raised while the fields were being filled validated half-loaded state.
            // This check runs with both values in place.
            nextButton.Enabled = IsFormValid();
        }

        /// <summary>
        /// The Method changes the values of the properties.
        /// </summary>
        private void UpdateTest() {
            roiData.PulsesPerLiter = Utils.ParseUDouble(pulsesPerLiterTextBox.Text);
            // Text other than the Clockwise string maps to Counterclockwise. Validation has
            // already limited the text to the two listed items.
            roiData.Direction = directionComboBox.Text == Strings.Clockwise
                ? TurningDirection.Clockwise
                : TurningDirection.Counterclockwise;
        }

        /// <summary>
        /// Checks if user input values are valid.
        /// </summary>
        /// <returns>true if valid</returns>
        private bool IsFormValid() {
            double pulsesPerLiter;
            // Direction is checked by exact text match against the list, so typed text that
            // differs from both items blocks Next.
            return Utils.TryParseUDouble(pulsesPerLiterTextBox.Text, out pulsesPerLiter) && directionComboBox.Items.Contains(directionComboBox.Text);
        }
        #endregion Private methods

        #region Event Handlers
        /// <summary>
        /// Back button click - closes the form with Retry result.
        /// </summary>
        /// <param name="sender">The component raising the event</param>
        /// <param name="e">Event data</param>
        private void backButton_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Retry;
            Close();
        }

        /// <summary>
        /// Next button click - closes the form with OK result.
        /// </summary>
        /// <param name="sender">The component raising the event</param>
        /// <param name="e">Event data</param>
        private void nextButton_Click(object sender, EventArgs e) {
            // On invalid input DialogResult is set to None, so the dialog stays open.
            if (IsFormValid()) {
                UpdateTest();

                DialogResult = DialogResult.OK;
                Close();

            } else
                DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Cancel button click - closes the form with cancel result.
        /// </summary>
        /// <param name="sender">The component raising the event</param>
        /// <param name="e">Event data</param>
        private void cancelButton_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Any textbox text updated - update the status of the NEXT button.
        /// </summary>
        private void anyTextBox_TextChanged(object sender, EventArgs e) {
            // This handler is also wired to the combo's SelectedIndexChanged, so picking a
            // direction re-validates too.
            nextButton.Enabled = IsFormValid();
        }
        #endregion Event Handlers
    }
}
