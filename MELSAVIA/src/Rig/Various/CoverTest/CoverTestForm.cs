/*
 * Shows a topmost modeless dialog with a cover test message and lets a user in the configured
 * groups bypass the test. The constructor fills in the text, widens the form to fit it and
 * registers the force close handler. The owning step polls Completed, which becomes true only
 * through the Bypass button. That step closes the form through OnCloseThisForm, which may be
 * called from any thread. While the form closes, a true result from CurrentUser.Restore refreshes
 * the main window's user display.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Users;
using Users.Forms;
using Common;
using Program = MELSAVIA.Program;

namespace MELSAVIA.Rig.Various.CoverTest
{
    public partial class CoverTestForm: Form
    {
        private ILog bypassLog = null;

        private string message;
        private bool completed;
        private GID[] bypassLevel;


        public bool Completed { get { return this.completed; } }

        public CoverTestForm(string message, Common.GID[] bypassLevel, ILog bypassLog)
        {
            InitializeComponent();
            // With the control box hidden, the title bar has no close button. The intended ways
            // out are Bypass or a forced close.
            this.ControlBox = false;
            this.message = message;
            this.bypassLevel = bypassLevel;
            this.bypassLog = bypassLog;
            Localize();
            this.messageLabel.Text = this.message;
            // Measures the text on a throwaway 1x1 bitmap and adds an 80 px margin. If the result
            // is wider than the form, the form grows and the button moves right by half the growth
            // to stay centred. For example, Width 470 and a text width of 510 give a width of 590
            // and a shift of 60.
            int width = (int)Graphics.FromImage(new Bitmap(1, 1)).MeasureString(this.messageLabel.Text, this.messageLabel.Font).Width + 80;
            if (width > this.Width)
            {
                int n = (width - this.Width) / 2;
                this.Width = width;
                this.bypassButton.Left += n;
            }
            this.completed = false;

            this.StartForceCloseHandler();
        }
        #region Localization
        private void Localize()
        {
            this.Text = Resources.Strings.Message;
            this.bypassButton.Text = Resources.Strings.Bypass;
        }
        #endregion

        private void bypassButton_Click(object sender, EventArgs e)
        {
            // A user outside the bypass groups must first log in as a member. Cancelling the login
            // leaves the test unbypassed and the form open.
            if (!CurrentUser.IsMemberOf(this.bypassLevel))
            {
                LoginDlg dlg = new LoginDlg(this.bypassLevel, this);
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;

                Program.MainWnd.UpdateUser();
            }
            this.bypassLog.InfoFormat("{0} bypassed by {1}", this.message, CurrentUser.UserName());
            // Completed is set before Close, so the polling step still sees the bypass after the
            // form is gone.
            this.completed = true;
            this.Close();
        }

        /// <summary>
        /// Called by the cover test in order to close 
        /// this modeless dialog box.
        /// </summary>
        public void OnCloseThisForm(object sender, EventArgs args)
        {
            if (this.CloseThisFormHandler != null)
            {
                try
                {
                    // Exceptions from the handler are swallowed, including any raised by the
                    // marshalled close.
                    this.CloseThisFormHandler(sender, null);
                }
                catch (Exception) { /* Not important */ }
            }
        }
        /// <summary>
        /// Event raised by OnCloseThisForm method.
        /// May be raised from other threads.
        /// </summary>
        public event EventHandler<EventArgs> CloseThisFormHandler;
        /// <summary>
        /// Method is only called once when opening the dialog box.
        /// </summary>
        public void StartForceCloseHandler()
        {
            // Each call adds another subscriber, so one forced close would run once per call.
            this.CloseThisFormHandler += (object sender, EventArgs args) =>
            {
                if (this.InvokeRequired)
                {
                    // Invoke blocks the calling thread until the form's own thread has closed the
                    // form.
                    this.Invoke(new EventHandler<EventArgs>(OnForceClose), new object[] { sender, args });
                }
                else
                {
                    OnForceClose(sender, args);
                }
            };
        }

        private void OnForceClose(object sender, EventArgs args)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void CoverTestForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (CurrentUser.Restore(this))
                Program.MainWnd.UpdateUser();
        }
    }
}
