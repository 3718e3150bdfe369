using System;
using System.Drawing;
using System.Windows.Forms;

namespace Common
{
    /// <summary>
    /// Dialog for editing the header or the footer text of an output (a file or a printed page):
    /// a text box of several lines with OK and Cancel. EditedText holds the text after OK; the
    /// callers keep line breaks as "~" and turn them into lines for editing and back.
    /// </summary>
    public class HeaderFooterDlg : Form
    {
        private readonly TextBox textBox;

        /// <summary>
        /// The edited text, with the line breaks the user typed (Environment.NewLine).
        /// </summary>
        public string EditedText
        {
            get { return textBox.Text; }
        }

        /// <summary>
        /// header: true edits a header, false a footer (only the title differs).
        /// </summary>
        public HeaderFooterDlg(bool header, string text)
        {
            textBox = new TextBox();
            Button okButton = new Button();
            Button cancelButton = new Button();
            SuspendLayout();

            textBox.Multiline = true;
            textBox.AcceptsReturn = true;
            textBox.AcceptsTab = true;
            textBox.WordWrap = false;
            textBox.ScrollBars = ScrollBars.Both;
            textBox.Font = new Font(FontFamily.GenericMonospace, 9F);
            textBox.Location = new Point(12, 12);
            textBox.Size = new Size(560, 300);
            textBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            textBox.Text = text ?? string.Empty;

            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(406, 322);
            okButton.Size = new Size(80, 28);
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(492, 322);
            cancelButton.Size = new Size(80, 28);
            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            CancelButton = cancelButton;
            ClientSize = new Size(584, 362);
            Controls.Add(textBox);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = header ? "Header" : "Footer";
            ResumeLayout(false);
        }
    }
}
