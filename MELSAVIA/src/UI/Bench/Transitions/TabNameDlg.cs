/*
 * Builds a small fixed-size dialog entirely in code that asks for a tab name, with an extra
 * checkbox shown only when a tab is being created rather than renamed. The caller sets
 * TabNameLabel as the prompt and may preset TabName, shows the dialog, and after OK reads the
 * trimmed TabName and IsVirtualBenchSeq. OK is refused while the name is empty or whitespace only;
 * Cancel closes through CancelButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MELSAVIA.Resources;

namespace MELSAVIA.UI.Bench.Transitions
{
    /// <summary>
    /// Asks for the name of a new transition tab (and whether it is a virtual bench sequence), or
    /// for the new name of a tab (rename: the kind cannot change). TabNameLabel is the prompt.
    /// </summary>
    public class TabNameDlg : Form
    {
        private readonly Label tabNameLabel;
        private readonly TextBox tabNameTextBox;
        private readonly CheckBox virtualBenchSeqCheckBox;

        /// <summary>
        /// Defaults to new-tab mode, so the checkbox is visible.
        /// </summary>
        public TabNameDlg()
            : this(false)
        {
        }

        public TabNameDlg(bool rename)
        {
            SuspendLayout();

            tabNameLabel = new Label { Location = new Point(12, 12), Size = new Size(300, 18) };
            tabNameTextBox = new TextBox { Location = new Point(12, 34), Size = new Size(300, 20) };
            // In rename mode the checkbox is hidden and cannot be ticked, so IsVirtualBenchSeq
            // stays false.
            virtualBenchSeqCheckBox = new CheckBox { Text = "Virtual bench sequence", Location = new Point(12, 62), AutoSize = true, Visible = !rename };

            Button okButton = new Button { Text = Strings.OkBtnText, Location = new Point(156, 92), Size = new Size(75, 26), UseVisualStyleBackColor = true };
            okButton.Click += (s, e) =>
            {
                // Setting DialogResult to None keeps the dialog open; for example, a name of three
                // spaces trims to empty and is refused.
                if (string.IsNullOrEmpty(tabNameTextBox.Text.Trim()))
                {
                    DialogResult = DialogResult.None;
                    return;
                }
                DialogResult = DialogResult.OK;
                Close();
            };
            Button cancelButton = new Button { Text = Strings.CancelBtnText, DialogResult = DialogResult.Cancel, Location = new Point(237, 92), Size = new Size(75, 26), UseVisualStyleBackColor = true };

            Controls.AddRange(new Control[] { tabNameLabel, tabNameTextBox, virtualBenchSeqCheckBox, okButton, cancelButton });

            Text = Strings.Transitions;
            ClientSize = new Size(324, 130);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            AcceptButton = okButton;
            CancelButton = cancelButton;

            ResumeLayout(false);
        }

        public string TabNameLabel
        {
            get { return tabNameLabel.Text; }
            set { tabNameLabel.Text = value; }
        }

        public string TabName
        {
            // Only the getter trims, so a preset name is shown as given but always read back
            // without leading or trailing spaces.
            get { return tabNameTextBox.Text.Trim(); }
            set { tabNameTextBox.Text = value; }
        }

        /// <summary>
        /// The new tab is a virtual bench sequence, not a transition sequence.
        /// </summary>
        public bool IsVirtualBenchSeq
        {
            get { return virtualBenchSeqCheckBox.Checked; }
        }
    }
}
