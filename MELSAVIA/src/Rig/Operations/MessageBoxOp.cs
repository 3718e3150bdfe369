using System.Drawing;

namespace MELSAVIA.Rig.Operations
{
	/// <summary>
	/// MessageBoxOp
	/// </summary>
	public class MessageBoxOp : IOperation
	{
		/// <summary>
		/// Falls back to the localized default message and the LightSteelBlue background.
		/// </summary>
		public MessageBoxOp() : this(MELSAVIA.Resources.Strings.Message) { }

		/// <summary>
		/// Constructor for operation
		/// </summary>
		/// <param name="message">message The message that should appear on Form</param>
		public MessageBoxOp(string message) : this(message, Color.LightSteelBlue) { }

		/// <summary>
		/// Constructor for operation
		/// </summary>
		/// <param name="message">The message that should appear on Form</param>
		/// <param name="backColor">Background color of MessageBoxForm</param>
		public MessageBoxOp(string message, Color backColor)
		{
			this.message = message;
			this.backColor = backColor;
		}

		private delegate void MessageBoxFormDlgt(MessageBoxOp myRef);
		private void OpenFormDlg(MessageBoxOp myRef)
		{
			myRef.messageBoxForm = new MessageBoxForm(message, backColor);
			this.messageBoxForm.Show();
		}

		private MessageBoxForm messageBoxForm;
		private string message;
		private Color backColor;
		private bool completed;

		#region Implementation of IOperation

		public void Start()
		{
			completed = false;
			// Invoke runs synchronously on the main window's thread, so the form exists before
			// Start returns and Run can poll it.
			Program.MainWnd.Invoke(new MessageBoxFormDlgt(OpenFormDlg), new object[] { this });
		}

		public Event Run()
		{
			// Reports OK once the form closes for any reason; completed then stays true.
			if (completed || messageBoxForm.Completed)
			{
				this.completed = true;
				messageBoxForm = null;
				return Event.OK;
			}
			else
			{
				return Event.None;
			}
		}

		public void Stop()
		{
			if (messageBoxForm.IsNotNull())
			{
				// Called from the sequence thread; the form marshals the close to its UI thread.
				messageBoxForm.OnCloseThisForm(this, null);
				this.messageBoxForm = null;
			}
		}

		#endregion

	}
}
