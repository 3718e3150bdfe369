namespace MELSAVIA.UI.Procedures.TestWizard
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Config.Entities;
    using MELSAVIA.Resources;
    using Utils = MELSAVIA.Utils;

    /// <summary>
    /// Test wizard page for heat meters: the limits of the water temperature the test runs at.
    /// Next (OK) writes them to the test; Back gives Retry, Cancel stops the wizard.
    /// first hides Back, and last relabels Next as Finish.
    /// </summary>
    public class HeatMetersSelection : Form
    {
        private readonly Test test;
        private readonly TextBox tempLoTextBox;
        private readonly TextBox tempHiTextBox;
        private readonly Button backButton;
        private readonly Button nextButton;
        private readonly Button cancelButton;

        public HeatMetersSelection(bool first, bool last, Test test)
        {
            this.test = test;

            SuspendLayout();

            Label loLabel = new Label { Text = Strings.Temp_lim_lo_chdr, Location = new Point(12, 15), Size = new Size(150, 18) };
            tempLoTextBox = new TextBox { Location = new Point(170, 12), Size = new Size(100, 20) };
            Label hiLabel = new Label { Text = Strings.Temp_lim_hi_chdr, Location = new Point(12, 43), Size = new Size(150, 18) };
            tempHiTextBox = new TextBox { Location = new Point(170, 40), Size = new Size(100, 20) };
            tempLoTextBox.TextChanged += (s, e) => nextButton.Enabled = IsFormValid();
            tempHiTextBox.TextChanged += (s, e) => nextButton.Enabled = IsFormValid();

            backButton = MakeButton(Strings.BackBtnText, 22);
            backButton.Click += (s, e) => { DialogResult = DialogResult.Retry; Close(); };
            nextButton = MakeButton(last ? Strings.FinishBtnText : Strings.NextBtnText, 107);
            nextButton.Click += nextButton_Click;
            cancelButton = MakeButton(Strings.CancelBtnText, 192);
            cancelButton.DialogResult = DialogResult.Cancel;
            backButton.Visible = !first;

            Controls.AddRange(new Control[] { loLabel, tempLoTextBox, hiLabel, tempHiTextBox, backButton, nextButton, cancelButton });

            Text = Strings.Heat_meter_options;
            ClientSize = new Size(284, 112);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            CancelButton = cancelButton;
            Load += HeatMetersSelection_Load;

            ResumeLayout(false);
        }

        private Button MakeButton(string text, int x)
        {
            return new Button { Text = text, Location = new Point(x, 76), Size = new Size(80, 26), UseVisualStyleBackColor = true };
        }

        private void HeatMetersSelection_Load(object sender, EventArgs e)
        {
            if (test == null)
            {
                return;
            }
            tempLoTextBox.Text = test.TempLimLo.ToString();
            tempHiTextBox.Text = test.TempLimHi.ToString();
            nextButton.Enabled = IsFormValid();
        }

        private bool IsFormValid()
        {
            float lo, hi;
            return Utils.TryParseSFloat(tempLoTextBox.Text, out lo) && Utils.TryParseSFloat(tempHiTextBox.Text, out hi) && lo <= hi;
        }

        private void nextButton_Click(object sender, EventArgs e)
        {
            if (test == null || !IsFormValid())
            {
                DialogResult = DialogResult.None;
                return;
            }
            test.TempLimLo = Utils.ParseSFloat(tempLoTextBox.Text);
            test.TempLimHi = Utils.ParseSFloat(tempHiTextBox.Text);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
