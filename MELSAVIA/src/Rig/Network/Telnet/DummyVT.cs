/*
 * Terminal implementation that ignores all writes and clears and always reports empty text.
 */
using System;

namespace MELSAVIA.Rig.Network.Telnet
{
	public class DummyVT : IVirtualTerminal
	{
		public DummyVT() { }

		public void ClearScreen()
		{
		}

		public void WriteVt(char c)
		{
		}

		public void WriteVt(string txt)
		{
		}

		public string Text { get { return String.Empty; } }
	}
}
