/*
 * Shows an AskYesNoForm for a question and reports the answer. Start creates and shows the form on
 * the main window's thread. Run turns the form's flags into Event.Yes, Event.No or Event.None, so
 * it needs Start to have run first. Stop force-closes the form and drops the reference.
 */
using System.Windows.Forms;
using log4net;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.Operations {
	public class AskYesNoOp : IOperation {
		private delegate void AskYesNoFormDlgt(AskYesNoOp myRef);

		AskYesNoForm askYesNoForm;
		string question;

		public AskYesNoOp() : this(Strings.Question) { }

		public AskYesNoOp(string question) {
			this.question = question;
		}

		private void OpenFormDlg(AskYesNoOp myRef) {
			myRef.askYesNoForm = new AskYesNoForm(question);
			askYesNoForm.Show();
		}

		public void Start() {
			Program.MainWnd.Invoke(new AskYesNoFormDlgt(OpenFormDlg), new object[] { this });
		}

		public Event Run() {
			if(askYesNoForm.CompletedYes) return Event.Yes;
			if(askYesNoForm.CompletedNo) return Event.No;

			return Event.None;
		}

		public void Stop() {
			// The null check makes a second Stop do nothing.
			if(askYesNoForm != null) {
				askYesNoForm.OnCloseThisForm(this, null);
				askYesNoForm = null;
			}
		}

	}
}
