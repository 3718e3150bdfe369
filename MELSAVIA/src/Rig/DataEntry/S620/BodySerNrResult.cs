/*
 * Holds a body number, a serial number and a result. For example, body "B7", serial 12 and result
 * 1 print as "B7-12-1".
 */
using System;

namespace MELSAVIA.Rig.DataEntry.S620
{
	public class BodySerNrResult
	{
		public string BodyNr;
		public int SerialNr;
		public int Result;

		public BodySerNrResult(string bodyNr, int serialNr, int result)
		{
			BodyNr = bodyNr;
			SerialNr = serialNr;
			Result = result;
		}

		public override string ToString()
		{
			return String.Format("{0}-{1}-{2}", BodyNr, SerialNr, Result);
		}
	}
}
