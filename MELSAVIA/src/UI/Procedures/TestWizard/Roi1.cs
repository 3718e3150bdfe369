using System;
using System.Drawing;
using System.Windows.Forms;

using MELSAVIA.Resources;

namespace MELSAVIA.UI.Procedures.TestWizard {
    public partial class Roi1 : Form {
        #region Private member variables
        private RoiData roiData;

        /// <summary>
        /// Style indices run 0 to StylesCount-1 and select RoiStyle1 to RoiStyle3. Only the last
        /// style may have more than one tooth.
        /// </summary>
        private const int StylesCount = 3;
        private int styleIdx;
        #endregion Private member variables

        #region Public constructor
        public Roi1() {
            InitializeComponent();
        }

        /// <summary>
        /// first hides Back, and last relabels Next as Finish. Finish still closes the page with
        /// OK.
        /// </summary>
        public Roi1(bool first, bool last, RoiData roiData) : this() {
            this.roiData = roiData;

            Text = "Pointer/arrow style";
            teethCountLabel.Text = "Teeth count";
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
        private void Roi1_Load(object sender, EventArgs e) {
            // Without ROI data the page keeps its designer defaults, and Next never commits
            // anything.
            if (roiData == null) return;

            RefreshWizardPage();
        }
        #endregion Event Handlers

        #region Private methods
        /// <summary>
        /// Redraws the form from the ROI data.
        /// </summary>
        private void RefreshWizardPage() {
            // Setting the text fires TextChanged, which validates against the styleIdx held before
            // loading. The check at the end repeats it with the loaded style.
            teethCountTextBox.Text = roiData.TeethCount.ToString();
            styleIdx = roiData.StyleIdx;
            LoadImageAndUpdateFwBwBtns();

            nextButton.Enabled = IsFormValid();
        }

        private void LoadImageAndUpdateFwBwBtns() {
            // An out-of-range index shows the Style1 image, but IsFormValid still rejects that
            // index.
            switch (styleIdx) {
                case 0: // Style1
                default:
                    stylePictureBox.Image = new Bitmap(Properties.Resources.RoiStyle1);
                    break;
                case 1: // Style2
                    stylePictureBox.Image = new Bitmap(Properties.Resources.RoiStyle2);
                    break;
                case 2: // Style3
                    stylePictureBox.Image = new Bitmap(Properties.Resources.RoiStyle3);
                    break;
            }

            // The arrows stop at the ends of the range rather than wrapping.
            fwButton.Enabled = styleIdx < StylesCount - 1;
            bwButton.Enabled = styleIdx > 0;
        }

        /// <summary>
        /// The Method changes the values of the properties.
        /// </summary>
        private void UpdateTest() {
            roiData.StyleIdx = styleIdx;
            // This is only reached after IsFormValid passed, so the parse cannot throw.
            roiData.TeethCount = int.Parse(teethCountTextBox.Text);
        }
    
        /// <summary>
        /// Checks if user input values are valid.
        /// </summary>
        /// <returns>true if valid</returns>
        private bool IsFormValid() {
            int teethCount;
            // Teeth count must be 1 to 20, and the first two styles accept only 1. For example,
            // style 0 with 3 teeth blocks Next until the count is 1 or the last style is chosen.
            return int.TryParse(teethCountTextBox.Text, out teethCount) && teethCount > 0 && teethCount <= 20 &&
                   styleIdx >= 0 && styleIdx < StylesCount && (styleIdx == StylesCount - 1 || teethCount == 1);
        }
        #endregion Private methods

        #region Event Handlers
        /// <summary>
        /// Back button click - closes the form with Retry result.
        /// </summary>
        /// <param name="sender">The component raising the event</param>
        /// <param name="e">Event data</param>
        private void backButton_Click(object sender, EventArgs e) {
            // Retry, distinct from Cancel, is the result this page returns for going back.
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

        /// <summary>
        /// Trigger Backward Step button clicked - decrement the pointer style index.
        /// </summary>
        /// <param name="sender">The component raising the event</param>
        /// <param name="e">Event data</param>
        private void bwButton_Click(object sender, EventArgs e) {
            if (styleIdx > 0) styleIdx--;
            LoadImageAndUpdateFwBwBtns();

            // A style change can make the current teeth count valid or invalid, so Next is
            // re-evaluated.
            nextButton.Enabled = IsFormValid();
        }

        /// <summary>
        /// Trigger Forward Step button clicked - increment the pointer style index.
        /// </summary>
        /// <param name="sender">The component raising the event</param>
        /// <param name="e">Event data</param>
        private void fwButton_Click(object sender, EventArgs e) {
            if (styleIdx < StylesCount - 1) styleIdx++;
            LoadImageAndUpdateFwBwBtns();

            nextButton.Enabled = IsFormValid();
        }
        #endregion Event Handlers
    }
}
