/*
 * Event data for a signal: how long and in which colour to flash, and how long and at what
 * frequency to beep.
 */
using System;

namespace MELSAVIA.Rig.DataEntry.S620
{
	public class ColorFlashEventArgs : EventArgs
	{
		public int FlashTime;
		public System.Drawing.Color FlashColor;
		public int BeepTime;
		public int BeepFrequency;

		public ColorFlashEventArgs(int flashTime, System.Drawing.Color flashColor, int beepTime, int beepFrequency)
		{
			FlashTime = flashTime;
			FlashColor = flashColor;
			BeepTime = beepTime;
			BeepFrequency = beepFrequency;
		}
	}
}
