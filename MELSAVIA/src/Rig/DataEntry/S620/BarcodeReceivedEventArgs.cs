/*
 * Carries a scanned barcode to event handlers, together with its item index and the location of
 * the code. The four-argument constructor also attaches a part error; otherwise Error keeps its
 * default value.
 */
using System;
using System.Data.SqlClient;

namespace MELSAVIA.Rig.DataEntry.S620
{
	public class BarcodeReceivedEventArgs : EventArgs
	{
		public string Barcode;
		public int IxPolozky;
		public SharedDatabase.CodeLocation CodeLocation;
		public PartError Error;

		public BarcodeReceivedEventArgs(string barcode, int ixPolozky, SharedDatabase.CodeLocation codeLocation)
		{
			Barcode = barcode;
			IxPolozky = ixPolozky;
			CodeLocation = codeLocation;
		}

		public BarcodeReceivedEventArgs(string barcode, int ixPolozky, SharedDatabase.CodeLocation codeLocation, PartError error)
			: this(barcode, ixPolozky, codeLocation)
		{
			Error = error;
		}
	}
}
