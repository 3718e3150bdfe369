/*
 * A Yes/No prompt window. The constructor sets the localized texts, puts the question in the
 * label, widens the window to fit it and registers its own force-close handler. Pressing a button
 * sets CompletedYes or CompletedNo and closes the form, and those flags are its only result.
 * OnCloseThisForm raises CloseThisFormHandler, whose delegate moves to the form's UI thread and
 * closes with DialogResult.Cancel, leaving both flags false.
 */
using System;
using System.Windows.Forms;
using log4net;
using System.Drawing;

namespace MELSAVIA.Rig.Operations {
	public partial class AskYesNoForm : Form
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(MessageBoxForm));

		public bool CompletedYes = false;
		public bool CompletedNo = false;

		public event EventHandler<EventArgs> CloseThisFormHandler;


		public AskYesNoForm(string question) {
			InitializeComponent();
			// Hiding the control box removes the title-bar close button, so the window ends only
			// through a button or a forced close.
			ControlBox = false;
			Localize();

			questionLabel.Text = question;

			// The 1x1 bitmap supplies a Graphics for measuring text before the form is shown.
			// Example: text 700 px wide gives 780, so on a 600 px form dWith is 90 and both
			// buttons move right by 90. With odd growth, integer division drops the half pixel.
			Bitmap bitmap = new Bitmap(1, 1);
			Graphics graphics = Graphics.FromImage(bitmap);
			int width = (int)graphics.MeasureString(questionLabel.Text, questionLabel.Font).Width + 80;
			if(width > this.Width) {
				int dWith = (width - this.Width) / 2;
				this.Width = width;
				yesButton.Left += dWith;
				noButton.Left += dWith;
			}

			CompletedYes = false;
			CompletedNo = false;

			StartForceCloseHandler();
		}

		private void Localize() {
			this.yesButton.Text = Resources.Strings.YesBtn;
			this.noButton.Text = Resources.Strings.NoBtn;

			this.Text = Resources.Strings.Question;
		}

		private void yesButton_Click(object sender, EventArgs e) {
			CompletedYes = true;
			Close();
		}

		private void noButton_Click(object sender, EventArgs e) {
			CompletedNo = true;
			Close();
		}


		public void OnCloseThisForm(object sender, EventArgs args) {
			// With no subscriber there is nothing to do, and an exception from a subscriber is
			// logged instead of reaching the caller.
			if (CloseThisFormHandler == null) return;
			try {
				CloseThisFormHandler(sender, null);
			} catch(Exception ex) {
				log.Error("CloseThisFormHandler(...) failed", ex);
			}
		}

		public void StartForceCloseHandler() {
			// Each call adds one more subscriber, and the constructor makes one call. When the
			// event is raised from another thread, Invoke moves the close onto the thread that
			// owns the form.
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
