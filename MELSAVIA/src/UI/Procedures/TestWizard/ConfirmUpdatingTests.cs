/*
 * Confirmation form for updating tests, whose Back, Update and Cancel buttons close it with
 * DialogResult Retry, OK and Cancel as the designer sets them.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Config.Entities;
using MELSAVIA.Resources;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.UI.Procedures.TestWizard
{
    public partial class ConfirmUpdatingTests : Form
    {
        private Procedure loadedProcedure;
        private IList<ITestMethod> testMethods;
        public ConfirmUpdatingTests(Procedure loadedProcedure, IList<ITestMethod> testMethods)
        {
            this.loadedProcedure = loadedProcedure;
            this.testMethods = testMethods;
            InitializeComponent();

            // Set after InitializeComponent so these localized texts replace the designer's
            // captions.
            Text = Strings.Confirmation;
            messageLabel.Text = Strings.Do_you_want_to_update_tests_QM;
            backButton.Text = Strings.BackBtnText;
            nextButton.Text = Strings.Update;
            cancelButton.Text = Strings.CancelBtnText;

        }
    }
}
