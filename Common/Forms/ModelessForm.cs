using System;
using System.Drawing;
using System.Windows.Forms;

namespace Common.Forms
{
    /// <summary>
    /// A small window that shows a message (for instance "printer offline") while the program
    /// goes on: the caller runs it on a thread of its own (Application.Run) and closes it from
    /// its own thread when the condition is over. It stays on top and has no buttons of its own.
    /// </summary>
    public class ModelessForm : Form
    {
        private readonly Label messageLabel;

        public ModelessForm(string message)
            : this(message, 0, 0, null, null)
        {
        }

        /// <summary>
        /// left and top place the window on the screen; both 0 centre it. caption is the title
        /// (the program's name when null) and image an icon shown left of the message (none when
        /// null).
        /// </summary>
        public ModelessForm(string message, int left, int top, string caption, Image image)
        {
            Text = caption ?? Application.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = true;
            TopMost = true;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            int x = 12;
            if (image != null)
            {
                PictureBox pictureBox = new PictureBox
                {
                    Image = image,
                    SizeMode = PictureBoxSizeMode.AutoSize,
                    Location = new Point(12, 12)
                };
                Controls.Add(pictureBox);
                x = pictureBox.Right + 12;
            }

            messageLabel = new Label
            {
                Text = message ?? string.Empty,
                AutoSize = true,
                MaximumSize = new Size(480, 0),
                Location = new Point(x, 12)
            };
            Controls.Add(messageLabel);

            if (left == 0 && top == 0)
                StartPosition = FormStartPosition.CenterScreen;
            else
            {
                StartPosition = FormStartPosition.Manual;
                Location = new Point(left, top);
            }
        }

        /// <summary>
        /// The message shown; may be changed while the window is open, from any thread.
        /// </summary>
        public string Message
        {
            get { return messageLabel.Text; }
            set
            {
                if (InvokeRequired)
                    BeginInvoke(new Action(() => messageLabel.Text = value));
                else
                    messageLabel.Text = value;
            }
        }

        /// <summary>
        /// Closes the window; callable from any thread, also before the window's thread has shown
        /// it (then it closes as soon as it is shown).
        /// </summary>
        public new void Close()
        {
            if (IsDisposed)
                return;
            if (!IsHandleCreated)
            {
                closeWhenShown = true;
                return;
            }
            if (InvokeRequired)
                BeginInvoke(new Action(base.Close));
            else
                base.Close();
        }

        private bool closeWhenShown;

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (closeWhenShown)
                base.Close();
        }
    }
}
