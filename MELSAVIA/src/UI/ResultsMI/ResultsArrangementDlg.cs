/*
 * Shows and edits how results are laid out: test and meter arrangement, meters per group, whether
 * disabled positions show, minimum width and height, and the item selection held by the embedded
 * config control. The caller sets the public fields before showing the form. Load copies them into
 * controls, which stay disabled until a member of Admin or ChiefOperator unlocks the dialog. OK
 * copies the controls back into the fields and returns DialogResult.OK. Every close, by any path,
 * passes the form to CurrentUser.Restore.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MELSAVIA.Resources;
using SharedDatabase;
using Users.Forms;
using Common;
using Results;
using CurrentUser = Users.CurrentUser;

namespace MELSAVIA.UI.ResultsMI
{
    public partial class ResultsArrangementDlg : Form
    {
        /// <summary>
        /// A user in either group unlocks without logging in again, unless local settings require
        /// the password each time.
        /// </summary>
        private static readonly GID[] RequiredGroupMembership = { GID.Admin, GID.ChiefOperator };

        public bool Unlocked;
        public TestsArrangement TestsArrangement;
        public MetersArrangement MetersArrangement;
        public int NrMetersInOneGroup;
        public bool ShowDisabledPositions;
        public int MinWidth;
        public int MinHeight;

        private MetersKind mtrsKind; // Тип на измервателите, съответстващи на конфигуриране

        /// <summary>
        /// Passes straight through to the config control; this form keeps no copy.
        /// </summary>
        public IList<WMeterRsltItemSpec> SelectedItems
        {
            get { return resultsConfigCtrl.SelectedItems; }
            set { resultsConfigCtrl.SelectedItems = value; }
        }

        /// <summary>
        /// Write-only. It sets both the config control's kind and the field Localize reads, so the
        /// title shows the kind whether it is set before or after Load.
        /// </summary>
        public MetersKind MetersKind
        {
            set
            {
                resultsConfigCtrl.MetersKind = mtrsKind = value;
                Text = String.Format("{0} ({1})", Strings.Configuration, mtrsKind.ToDescription());
            }
        }

        public ResultsArrangementDlg()
        {
            InitializeComponent();
            resultsConfigCtrl.SupressTestIDColumn = true;
            Unlocked = false;
            cancelButton.Visible = false;
        }

        private void Localize()
        {
            Text = String.Format("{0} ({1})", Strings.Configuration, mtrsKind.ToDescription());
            testsArangementGroupBox.Text = Strings.Arrangement_of_tests;
            metersArangementGroupBox.Text = Strings.Arrangement_of_meters;
            testsRowsRadioButton.Text = Strings.Tests_are_rows;
            testsColumnsRadioButton.Text = Strings.Tests_are_columns;
            horizontallyRadioButton.Text = Strings.Horizontally;
            verticallyRadioButton.Text = Strings.Vertically;
            nrMetersLabel.Text = String.Format("{0}:", Strings.Nr_meters_in_a_group);
            showDisabledCheckBox.Text = Strings.Show_disabled_positions;
            minWidthLabel.Text = String.Format("{0}:", Strings.Min_width);
            minHeightLabel.Text = String.Format("{0}:", Strings.Min_height);
            unlockButton.Text = Strings.UnlockBtnText;
            okButton.Text = Strings.CloseBtnText;
            cancelButton.Text = Strings.CancelBtnText;
        }

        private void ResultsArrangementDlg_Load(object sender, EventArgs e)
        {
            Localize();
            // Tests as rows maps to TestsArrangement.Horizontally and tests as columns to
            // Vertically; a value matching neither leaves both buttons unchecked.
            testsRowsRadioButton.Checked = TestsArrangement == TestsArrangement.Horizontally;
            testsColumnsRadioButton.Checked = TestsArrangement == TestsArrangement.Vertically;
            horizontallyRadioButton.Checked = MetersArrangement == MetersArrangement.Horizontally;
            verticallyRadioButton.Checked = MetersArrangement == MetersArrangement.Vertically;
            nrMetersTextBox.Text = NrMetersInOneGroup.ToString();
            showDisabledCheckBox.Checked = ShowDisabledPositions;
            minWidthTextBox.Text = MinWidth.ToString();
            minHeightTextBox.Text = MinHeight.ToString();
        }

        private void unlockButton_Click(object sender, EventArgs e)
        {
            // Acts only once: after a successful unlock the button is disabled and nothing here
            // sets Unlocked back.
            if (!Unlocked)
            {
                // A user outside the groups must log in as a member; a cancelled login leaves the
                // form locked.
                if (!CurrentUser.IsMemberOf(RequiredGroupMembership))
                {
                    LoginDlg dlg = new LoginDlg(RequiredGroupMembership, this);
                    if (dlg.ShowDialog() != DialogResult.OK)
                        return;
                }
                else // The user must be authenticated to the current position - ask him to confirm
                    if (Program.LocalSettings.AlwaysAskPasswdWhenUnlocking)
                    {
                        LoginDlg dlg = new LoginDlg(CurrentUser.UserName(), RequiredGroupMembership, this);
                        if (dlg.ShowDialog() != DialogResult.OK)
                            return;
                    }

                // Enables the editing controls, shows Cancel and relabels the Close button as OK.
                Unlocked = true;
                unlockButton.Enabled = false;
                okButton.Text = Strings.OkBtnText;
                cancelButton.Visible = true;
                testsRowsRadioButton.Enabled = true;
                testsColumnsRadioButton.Enabled = true;
                verticallyRadioButton.Enabled = true;
                horizontallyRadioButton.Enabled = true;
                nrMetersTextBox.Enabled = true;
                showDisabledCheckBox.Enabled = true;
                minWidthTextBox.Enabled = true;
                minHeightTextBox.Enabled = true;
                resultsConfigCtrl.Unlocked = true;
                // After unlocking, the main window, when there is one, is told to update its user.
                if (Program.MainWnd != null)
                    Program.MainWnd.UpdateUser();
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // If neither radio button is checked, tests fall back to Horizontally and meters to
            // Vertically.
            TestsArrangement = testsColumnsRadioButton.Checked ? TestsArrangement.Vertically : TestsArrangement.Horizontally;
            MetersArrangement = horizontallyRadioButton.Checked ? MetersArrangement.Horizontally : MetersArrangement.Vertically;
            ShowDisabledPositions = showDisabledCheckBox.Checked;
            // An unusable number keeps the field's old value: "abc" or "0" for the group size is
            // ignored, while 0 is accepted for width and height. OK does this even while locked,
            // when the boxes still hold the loaded values.
            int tmp;
            if (Int32.TryParse(nrMetersTextBox.Text, out tmp) && tmp > 0)
                NrMetersInOneGroup = tmp;
            if (Int32.TryParse(minWidthTextBox.Text, out tmp) && tmp >= 0)
                MinWidth = tmp;
            if (Int32.TryParse(minHeightTextBox.Text, out tmp) && tmp >= 0)
                MinHeight = tmp;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void ResultsArrangementDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, OK or not; the main window is updated only when Restore returns
            // true.
            if (CurrentUser.Restore(this) && Program.MainWnd != null)
                Program.MainWnd.UpdateUser();
        }
    }
}
