using System.Collections.Generic;
using System;

namespace MELSAVIA.Rig.Network.Telnet
{
	/// <summary>
	/// Mezasuared data event args
	/// </summary>
	public class MeasuredDataEventArgs : EventArgs
	{
		/// <summary>
		/// Measured data
		/// </summary>
		public string MeasuredData;
		/// <summary>
		/// Constructor for event
		/// </summary>
		/// <param name="measuredData">Measured data</param>
		public MeasuredDataEventArgs(string measuredData)
		{
			// Stored as given; the field is public and writable, so a handler can replace it.
			this.MeasuredData = measuredData;
		}
	}

	/// <summary>
	/// Fatal event args
	/// </summary>
	public class FatalEventArgs : EventArgs
	{
		/// <summary>
		/// Text which is displayed on ui
		/// </summary>
		public string FatalErrorText;

		/// <summary>
		/// Constructor for event
		/// </summary>
		/// <param name="text">Text which is displayed on ui</param>
		public FatalEventArgs(string text)
		{
			// Stored as given; null is not rejected.
			this.FatalErrorText = text;
		}
	}

	/// <summary>
	/// Notification event args
	/// </summary>
	public class NotificationEventArgs : EventArgs
	{
		/// <summary>
		/// Text which is displayed on ui
		/// </summary>
		public string NotificationText;

		/// <summary>
		/// Constructor for event
		/// </summary>
		/// <param name="text">Text which is displayed on ui</param>
		public NotificationEventArgs(string text)
		{
			this.NotificationText = text;
		}
	}

	/// <summary>
	/// Prompt received event args
	/// </summary>
	public class PromptReceivedEventArgs : EventArgs
	{
		/// <summary>
		/// Response
		/// </summary>
		public string Response;

		/// <summary>
		/// Constructor for event
		/// </summary>
		/// <param name="text">Text which is displayed on ui</param>
		public PromptReceivedEventArgs(string text)
		{
			// The constructor's text ends up in Response.
			this.Response = text;
		}
	}

	/// <summary>
	/// VT text changed event args
	/// </summary>
	public class VtTextChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Response
		/// </summary>
		public string VtText;

		/// <summary>
		/// Constructor for event
		/// </summary>
		/// <param name="text">Text which is displayed on ui</param>
		public VtTextChangedEventArgs(string text)
		{
			// Stored as given, like the other event args here; handlers receive the same string
			// instance.
			this.VtText = text;
		}
	}
	/// <summary>
	/// Summary event args
	/// </summary>
	public class SummaryEventArgs : EventArgs
	{
		/// <summary>
		/// Response
		/// </summary>
		public IList<AuxBrdUpgItemMessage> SummaryMessages;

		/// <summary>
		/// Constructor for event
		/// </summary>
		/// <param name="summaryMessages">Text which is displayed on ui</param>
		public SummaryEventArgs(IList<AuxBrdUpgItemMessage> summaryMessages)
		{
			// Keeps the caller's list reference, so later changes to that list show through to
			// handlers.
			this.SummaryMessages = summaryMessages;
		}
	}

	/// <summary>
	/// One summary line: a category plus label and message, all public fields set once in the
	/// constructor.
	/// </summary>
	public class AuxBrdUpgItemMessage
	{
		public Category Category;
		public string Label, Message;
		public AuxBrdUpgItemMessage(Category category, string label, string message)
		{
			Category = category;
			Label = label;
			Message = message;
		}
	}
}
