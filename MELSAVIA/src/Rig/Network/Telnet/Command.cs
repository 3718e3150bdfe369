/*
 * Immutable description of one telnet step: an action, an optional string, a duration, a timeout
 * in seconds, and up to four regexes for classing responses as fatal, error, warning or success.
 * The shorter constructors chain to the full one and fill the omitted values with zeros and nulls.
 */
using System;
using System.Text.RegularExpressions;

namespace MELSAVIA.Rig.Network.Telnet
{
	public struct Command
	{
		private CmdAction action;
		private string str;
		private int duration;
		private int timeout;

		private Regex fatalRegex;
		private Regex errorRegex;
		private Regex warningRegex;
		private Regex successRegex;


		public CmdAction Action { get { return this.action; } }
		public string Str { get { return this.str; } }
		public int Duration { get { return this.duration; } }
		public int Timeout { get { return this.timeout; } }
		public Regex FatalRegex { get { return this.fatalRegex; } }
		public Regex ErrorRegex { get { return this.errorRegex; } }
		public Regex WarningRegex { get { return this.warningRegex; } }
		public Regex SuccessRegex { get { return this.successRegex; } }

		public Command(CmdAction action, string str, int duration, int timeout, Regex fatalRegex, Regex errorRegex, Regex warningRegex, Regex successRegex)
		{
			this.action = action;
			this.str = str;
			this.duration = duration;
			this.timeout = timeout;
			this.fatalRegex = fatalRegex;
			this.errorRegex = errorRegex;
			this.warningRegex = warningRegex;
			this.successRegex = successRegex;
		}

		/// <summary>
		/// Leaves all four regexes null, so ToString prints none of them.
		/// </summary>
		public Command(CmdAction action, string str, int duration, int timeout) : this(action, str, duration, timeout, null, null, null, null) { }
		public Command(CmdAction action, string str) : this(action, str, 0, 0, null, null, null, null) { }
		public Command(CmdAction action, int duration, int timeout) : this(action, null, duration, timeout, null, null, null, null) { }
		public Command(CmdAction action) : this(action, null, 0, 0, null, null, null, null) { }

		public override string ToString()
		{
			string res = action.ToString();
			// A null string is left out rather than printed as empty quotes.
			if (this.str != null) res += ", \"" + this.str + "\"";
			// Timeout appears only for the connect, reconnect and send actions, and the regexes
			// appear only for SEND_COMMAND; duration is never printed. SEND_COMMAND with "ls" and
			// timeout 5 gives: SEND_COMMAND, "ls", timeout=5s.
			if (this.action == CmdAction.CONNECT || this.action == CmdAction.REBOOT_RECONNECT || this.action == CmdAction.EXIT_RECONNECT || this.action == CmdAction.SEND_COMMAND)
			{
				res += ", timeout=" + this.timeout.ToString() + "s";
			}
			if (this.action == CmdAction.SEND_COMMAND)
			{
				if (this.fatalRegex != null) res += ", fatal=" + this.fatalRegex.ToString();
				if (this.errorRegex != null) res += ", error=" + this.errorRegex.ToString();
				if (this.warningRegex != null) res += ", warning=" + this.warningRegex.ToString();
				if (this.successRegex != null) res += ", success=" + this.successRegex.ToString();
			}
			return res;
		}
	}
}
