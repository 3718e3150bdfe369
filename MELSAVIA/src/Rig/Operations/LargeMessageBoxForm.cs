/*
 * A large message window with Continue and Abort-cycle buttons, coloured with the caller's
 * background. Each button sets its flag and closes the window. The FormClosing handler turns any
 * other close into CompletedContinue, so a forced close reads as Continue. OnCloseThisForm raises
 * CloseThisFormHandler, whose delegate from StartForceCloseHandler moves to the UI thread and
 * closes with DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;
using log4net;
using System.Drawing;

namespace MELSAVIA.Rig.Operations {
	public partial class LargeMessageBoxForm : Form
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(LargeMessageBoxForm));

		public bool CompletedContinue = false;
		public bool CompletedAbort = false;

		public event EventHandler<EventArgs> CloseThisFormHandler;


		/// <summary>
		/// Widens the form to the measured text plus 80 px and shifts both buttons right by half the
		/// growth. For example, text of 1100 px on a form 1010 wide gives a width of 1180 and a
		/// shift of 85.
		/// </summary>
		public LargeMessageBoxForm(string message, Color backgroundColor) {
			InitializeComponent();
			Localize();

			messageLabel.Text = message;
			// The chained assignment gives the form and both split panels the same colour.
			// Otherwise the panels would keep their designer colour.
			this.BackColor = splitContainer1.Panel1.BackColor = splitContainer1.Panel2.BackColor = backgroundColor;

			// The 1x1 bitmap only supplies a Graphics for measuring the message before the form is
			// shown.
			Bitmap bitmap = new Bitmap(1, 1);
			Graphics graphics = Graphics.FromImage(bitmap);
			int width = (int)graphics.MeasureString(messageLabel.Text, messageLabel.Font).Width + 80;
			if(width > this.Width) {
				int dWith = (width - this.Width) / 2;
				this.Width = width;
				continueButton.Left += dWith;
				abortButton.Left += dWith;
			}

			CompletedContinue = false;
			CompletedAbort = false;

			StartForceCloseHandler();
		}

		private void Localize() {
			this.continueButton.Text = Resources.Strings.Continue;
			this.abortButton.Text = Resources.Strings.Abort_cycle;
		}




		private void continueButton_Click(object sender, EventArgs e) {
			CompletedContinue = true;
			Close();
		}

		private void abortButton_Click(object sender, System.EventArgs e) {
			CompletedAbort = true;
			Close();
		}

		private void MessageBoxForm_FormClosing(object sender, FormClosingEventArgs e) {
			// A button click sets its flag before Close, so this branch runs only for closes that
			// bypass both buttons.
			if (!CompletedContinue && !CompletedAbort)
			{
				CompletedContinue = true;
			}
		}


		public void OnCloseThisForm(object sender, EventArgs args) {
			// With no subscriber there is nothing to do, and a subscriber's exception is logged
			// instead of reaching the caller.
			if (CloseThisFormHandler == null) return;
			try {
				CloseThisFormHandler(sender, null);
			} catch(Exception ex) {
				log.Error("CloseThisFormHandler(...) failed", ex);
			}
		}

		public void StartForceCloseHandler() {
			// Each call adds another subscriber. When the event is raised from elsewhere, Invoke
			// moves the close onto the form's own thread.
			this.CloseThisFormHandler += delegate(object sender, EventArgs args) {
				if(this.InvokeRequired) this.Invoke(new EventHandler<EventArgs>(OnForceClose), new object[] { sender, args });
				else OnForceClose(sender, args);
			};

		}

		private void OnForceClose(object sender, EventArgs args) {
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
	}
}
