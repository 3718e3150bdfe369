using System;
using System.Drawing;
using System.Windows.Forms;
using MELSAVIA.UiBridge;

namespace MELSAVIA.UI.Shared
{
    /// <summary>
    /// A message shown while the program is busy (starting, loading, closing, exporting a
    /// database...). It is shown with ShowDialog on a thread of its own, so that it keeps painting
    /// while the thread that created it is blocked, and that thread closes it with CloseForm.
    /// The user cannot close it. With StartActivityHandler, the activities that the bench reports
    /// through the bridge are shown under the message.
    /// </summary>
    public class ModelessActivityForm : Form
    {
        public string Message = string.Empty;
        public string FontFamily = "Arial";
        public float FontSize = 24;
        public FontStyle FontStyle = FontStyle.Regular;
        public Color BackgroundColor = Color.LightBlue;
        public bool StartActivityHandler;

        private readonly Label messageLabel;
        private readonly Label activityLabel;
        private bool closeRequested;
        private bool closingAllowed;
        private readonly object closeLock = new object();
        private EventHandler<ActivityEventArgs> activityHandler;

        public ModelessActivityForm()
        {
            messageLabel = new Label();
            messageLabel.AutoSize = false;
            messageLabel.TextAlign = ContentAlignment.MiddleCenter;
            messageLabel.Dock = DockStyle.Fill;

            activityLabel = new Label();
            activityLabel.AutoSize = false;
            activityLabel.TextAlign = ContentAlignment.MiddleCenter;
            activityLabel.Dock = DockStyle.Bottom;
            activityLabel.Height = 30;
            activityLabel.Visible = false;

            Controls.Add(messageLabel);
            Controls.Add(activityLabel);

            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            ControlBox = false;
            Padding = new Padding(20);

            Load += ModelessActivityForm_Load;
            Shown += ModelessActivityForm_Shown;
            FormClosing += ModelessActivityForm_FormClosing;
            FormClosed += ModelessActivityForm_FormClosed;
        }

        private void ModelessActivityForm_Load(object sender, EventArgs e)
        {
            Font font;
            try
            {
                font = new Font(FontFamily, FontSize, FontStyle);
            }
            catch (ArgumentException)
            {
                font = new Font(SystemFonts.DefaultFont.FontFamily, FontSize, FontStyle);
            }
            messageLabel.Font = font;
            messageLabel.Text = Message;
            BackColor = BackgroundColor;

            Size textSize = TextRenderer.MeasureText(Message ?? string.Empty, font);
            int width = Math.Max(400, textSize.Width + Padding.Horizontal + 40);
            int height = Math.Max(120, textSize.Height + Padding.Vertical + 40);
            if (StartActivityHandler)
            {
                activityLabel.Visible = true;
                height += activityLabel.Height;
                activityHandler = OnActivity;
                Bridge.ActivityHandler += activityHandler;
            }
            ClientSize = new Size(width, height);
            CenterToScreen();
        }

        private void ModelessActivityForm_Shown(object sender, EventArgs e)
        {
            lock (closeLock)
            {
                if (closeRequested)
                {
                    closingAllowed = true;
                    Close();
                }
            }
        }

        /// <summary>
        /// Only CloseForm closes the form; the user cannot.
        /// </summary>
        private void ModelessActivityForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!closingAllowed && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
            }
        }

        private void ModelessActivityForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (activityHandler != null)
            {
                Bridge.ActivityHandler -= activityHandler;
                activityHandler = null;
            }
        }

        private void OnActivity(object sender, ActivityEventArgs args)
        {
            string text = args.Activity ?? args.Message;
            if (text == null || !IsHandleCreated)
            {
                return;
            }
            try
            {
                BeginInvoke(new Action(() => activityLabel.Text = text));
            }
            catch (InvalidOperationException)
            {
                // The form is just closing.
            }
        }

        /// <summary>
        /// Shows the form on the calling thread (a thread of its own) until it is closed. It runs
        /// as that thread's form and not as a modal dialog: under mono a modal dialog disables the
        /// windows of every thread, and the main window, disabled, would ignore its Close.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            Application.Run(this);
            return DialogResult;
        }

        /// <summary>
        /// Closes the form from any thread. When the form is not shown yet, it closes as soon as
        /// it is shown.
        /// </summary>
        public void CloseForm(object sender, EventArgs args)
        {
            lock (closeLock)
            {
                closeRequested = true;
                if (!IsHandleCreated || IsDisposed)
                {
                    return;
                }
            }
            try
            {
                BeginInvoke(new Action(() =>
                {
                    closingAllowed = true;
                    Close();
                }));
            }
            catch (InvalidOperationException)
            {
                // The form is already gone.
            }
        }
    }
}
