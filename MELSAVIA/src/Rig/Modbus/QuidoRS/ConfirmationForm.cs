/*
 * Shows a top-most dialog with one message and an OK button, and reports through Completed whether
 * it has closed. The constructor fills in the text and colour, widens the form to fit the message,
 * then subscribes a close handler. Another thread can then call OnCloseThisForm to have the form
 * closed on its UI thread with DialogResult.Cancel.
 */
using System;

using log4net;
using System.Windows.Forms;
using System.Drawing;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.Modbus.QuidoRS
{
    public partial class ConfirmationForm : Form
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ConfirmationForm));

        /// <summary>
        /// Set true by the OK click and again in FormClosing, so any way of closing the form, the
        /// forced close included, marks it completed.
        /// </summary>
        private bool completed;
        public bool Completed { get { return completed; } }

        public ConfirmationForm(string message, Color backgroundColor)
        {
            InitializeComponent();

            Localize();

            messageLabel.Text = message;
            this.BackColor = backgroundColor;

            // Measured text width plus an 80 pixel margin; the form only ever grows, so a short
            // message keeps the designer width.
            int sufficientWidth = (int)Graphics.FromImage(new Bitmap(1, 1)).MeasureString(messageLabel.Text, messageLabel.Font).Width + 80;
            if (sufficientWidth > this.Width)
            {
                // Half the growth moves the button right so it stays centred, e.g. width 460 and
                // needed 600 give delta 70.
                int delta = (sufficientWidth - this.Width) / 2;
                this.Width = sufficientWidth;
                okButton.Left += delta;
            }

            completed = false;

            #region Close on Forced Timeout
            StartForceCloseHandler();
            #endregion
        }

        private void Localize()
        {
            okButton.Text = Strings.OkBtnText;
        }


        private void okButton_Click(object sender, EventArgs e)
        {
            completed = true;
            this.Close();
        }

        private void MessageBoxForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            completed = true;
        }

        #region Close on Forced Timeout

        public event EventHandler<EventArgs> CloseThisFormHandler; //allows us to close this form when time is elapsed

        public void OnCloseThisForm(object sender, EventArgs args)
        {
            if (CloseThisFormHandler == null) return;

            // May be raised from any thread; an exception from a handler is logged and not passed
            // back to the caller.
            try { CloseThisFormHandler(sender, null); }
            catch (Exception ex) { log.Error("CloseThisFormHandler(...) failed", ex); }
        }

        ///<summary> Call in constructor prior to other methods if timout will be used. 
        ///Enables the form to close itself on any required timeout.</summary>
        public void StartForceCloseHandler()
        {
            CloseThisFormHandler += new EventHandler<EventArgs>((sender, args) =>
            {
                if (this.InvokeRequired)
                {
                    // Invoke blocks the calling thread until the UI thread has run OnForceClose.
                    this.Invoke(new EventHandler<EventArgs>(OnForceClose), new object[] { sender, args });
                    return;
                }
                OnForceClose(sender, args);
            });
        }

        private void OnForceClose(object sender, EventArgs args)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion
    }
}
