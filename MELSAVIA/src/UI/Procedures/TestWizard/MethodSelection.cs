namespace MELSAVIA.UI.Procedures.TestWizard
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Config.Entities;
    using MELSAVIA.Resources;
    using MELSAVIA.Rig.GenericDevices;

    /// <summary>
    /// First page of the test wizard: the test method of the new test, from the bench's test
    /// methods. Next (OK) writes it to the test; Back gives Retry, Cancel stops the wizard.
    /// first hides Back, and last relabels Next as Finish.
    /// </summary>
    public class MethodSelection : Form
    {
        private readonly Test test;
        private readonly ListBox methodsListBox;
        private readonly Button backButton;
        private readonly Button nextButton;
        private readonly Button cancelButton;

        public MethodSelection(bool first, bool last, Test test, IList<ITestMethod> testMethods)
        {
            this.test = test;

            SuspendLayout();

            Label label = new Label { Text = Strings.Test_method, Location = new Point(12, 12), AutoSize = true };
            methodsListBox = new ListBox { Location = new Point(12, 34), Size = new Size(360, 240), IntegralHeight = false };
            methodsListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            methodsListBox.SelectedIndexChanged += (s, e) => nextButton.Enabled = methodsListBox.SelectedItem != null;
            methodsListBox.DoubleClick += (s, e) => nextButton_Click(s, e);

            backButton = MakeButton(Strings.BackBtnText, 116);
            backButton.Click += (s, e) => { DialogResult = DialogResult.Retry; Close(); };
            nextButton = MakeButton(last ? Strings.FinishBtnText : Strings.NextBtnText, 201);
            nextButton.Click += nextButton_Click;
            cancelButton = MakeButton(Strings.CancelBtnText, 286);
            cancelButton.DialogResult = DialogResult.Cancel;
            backButton.Visible = !first;

            Controls.AddRange(new Control[] { label, methodsListBox, backButton, nextButton, cancelButton });

            if (testMethods != null)
            {
                foreach (ITestMethod method in testMethods)
                {
                    methodsListBox.Items.Add(method.Name);
                }
            }

            Text = Strings.Method_selection;
            ClientSize = new Size(384, 322);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            CancelButton = cancelButton;
            Load += MethodSelection_Load;

            ResumeLayout(false);
        }

        private Button MakeButton(string text, int x)
        {
            return new Button
            {
                Text = text,
                Location = new Point(x, 286),
                Size = new Size(80, 26),
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right,
                UseVisualStyleBackColor = true
            };
        }

        private void MethodSelection_Load(object sender, EventArgs e)
        {
            if (test != null && !string.IsNullOrEmpty(test.Method))
            {
                methodsListBox.SelectedItem = test.Method;
            }
            nextButton.Enabled = methodsListBox.SelectedItem != null;
        }

        private void nextButton_Click(object sender, EventArgs e)
        {
            if (test == null || methodsListBox.SelectedItem == null)
            {
                DialogResult = DialogResult.None;
                return;
            }
            test.Method = (string)methodsListBox.SelectedItem;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
