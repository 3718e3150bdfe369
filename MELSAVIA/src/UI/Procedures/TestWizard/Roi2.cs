using System;
using System.Windows.Forms;

using MELSAVIA.Resources;

namespace MELSAVIA.UI.Procedures.TestWizard {
    public partial class Roi2 : Form {
        #region Private member variables
        private RoiData roiData;
        #endregion Private member variables

        #region Public constructor
        public Roi2() {
            InitializeComponent();
        }

        /// <summary>
        /// first hides Back, and last relabels Next as Finish. Finish still closes the page with
        /// OK.
        /// </summary>
        public Roi2(bool first, bool last, RoiData roiData) : this() {
            this.roiData = roiData;

            Text = "Pointer/arrow size";
            r1Label.Text = "R1";
            r2Label.Text = "R2";
            backButton.Text = Strings.BackBtnText;
            nextButton.Text = Strings.NextBtnText;
            cancelButton.Text = Strings.CancelBtnText;

            if (first) backButton.Visible = false;
            if (last) nextButton.Text = Strings.FinishBtnText;
        }
        #endregion Public constructor

        #region Event Handlers
        /// <summary>
        /// Load event - refreshes the form from the ROI data.
        /// </summary>
        /// <param name="sender">The component raising the event</param>
        /// <param name="e">Event data</param>
        private void Roi2_Load(object sender, EventArgs e) {
            // Without ROI data the fields stay empty, and Next never commits anything.
            if (roiData == null) return;

            RefreshWizardPage();
        }
        #endregion Event Handlers
        
        #region Private methods
        /// <summary>
        /// Redraws the form from the ROI data.
        /// </summary>
        private void RefreshWizardPage() {
            // Each assignment fires TextChanged, and the first one validates before R2 is loaded.
            // The check below runs again once both values are set.
            r1TextBox.Text = roiData.R1.ToString();
            r2TextBox.Text = roiData.R2.ToString();

            nextButton.Enabled = IsFormValid();
        }

        /// <summary>
        /// The Method changes the values of the properties.
        /// </summary>
        private void UpdateTest() {
            // This is only reached after IsFormValid passed, so neither parse can throw.
            roiData.R1 = int.Parse(r1TextBox.Text);
            roiData.R2 = int.Parse(r2TextBox.Text);
        }

        /// <summary>
        /// Checks if user input values are valid.
        /// </summary>
        /// <returns>true if valid</returns>
        private bool IsFormValid() {
            int r1;
            int r2;
            // R1 must be positive and R2 strictly greater. For example, 30 and 80 pass, while 80
            // and 80 fail. R2 also sets the mask size in RoiData.Calculate.
            return int.TryParse(r1TextBox.Text, out r1) && int.TryParse(r2TextBox.Text, out r2) && r2 > r1 && r1 > 0;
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
            if (roiData != null && IsFormValid()) {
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
            nextButton.Enabled = IsFormValid();
        }
        #endregion Event Handlers
    }
}
