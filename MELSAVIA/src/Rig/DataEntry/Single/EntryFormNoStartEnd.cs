/*
 * Returns the cycle-end state text stored for one meter, or an empty string for any index out of
 * range.
 */
using System;
using System.Windows.Forms;
using Results.Entities;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.DataEntry.Single
{
	public partial class EntryFormNoStartEnd
	{
		public string WMCycleEndState(int wmNr)
		{
			if ((wmNr < 0) || (wmCycleEndState.Length <= wmNr))
				return string.Empty;
			return wmCycleEndState[wmNr];
		}
	}
}
