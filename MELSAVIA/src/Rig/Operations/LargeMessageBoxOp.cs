/*
 * Shows a LargeMessageBoxForm with a message and background colour, LightSteelBlue by default. Run
 * reports Event.Continue, Event.Abort or Event.None from the form's flags. Start builds and shows
 * the form through the main window's Invoke, and Stop force-closes it and clears the reference.
 */
using System.Windows.Forms;
using log4net;
using MELSAVIA.Resources;
using System.Drawing;

namespace MELSAVIA.Rig.Operations {
	public class LargeMessageBoxOp : IOperation {
		private delegate void MessageBoxFormDlgt(LargeMessageBoxOp myRef);

		LargeMessageBoxForm form;
		string message;
		Color backColor;
		bool completed;

		public LargeMessageBoxOp() : this(Strings.Message) { }

		public LargeMessageBoxOp(string message) : this(message, Color.LightSteelBlue) { }

		public LargeMessageBoxOp(string message, Color backColor) {
			this.message = message;
			this.backColor = backColor;
		}

		private void OpenFormDlg(LargeMessageBoxOp myRef) {
			myRef.form = new LargeMessageBoxForm(message, backColor);
			form.Show();
		}

		public void Start() {
			completed = false;

			Program.MainWnd.Invoke(new MessageBoxFormDlgt(OpenFormDlg), new object[] { this });
		}

		public Event Run() {
			// Continue is checked first. FormClosing sets Continue on any close that is not Abort,
			// so a closed form never reads as None.
			if(form.CompletedContinue) return Event.Continue;
			if(form.CompletedAbort) return Event.Abort;

			return Event.None;
		}

		public void Stop() {
			if(form != null) {
				form.OnCloseThisForm(this, null);
				form = null;
			}
		}
	}
}
