/*
 * Holds one part found in production-tracing data and looks up ReferenceRecord rows by code in
 * MySQL. FindWMParts fills only Code and ProcessId, and the other fields keep their defaults.
 */
using System;
using System.Collections.Generic;
using Common;
using log4net;
using MySql.Data.MySqlClient;
using Oracle.DataAccess.Client;
using SharedDatabase;
using MELSAVIA.Rig.Configs;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Network;
using MELSAVIA.Rig.Sequences;

namespace MELSAVIA.Rig.Output.DB.ProductionTracing {
	public class WMPart {
		public string Name;
		public int ProcessId;
		public string OraDBType;
		public string Description;
		public string Code;
		public DateTime TimeStamp;
		public sbyte CodeType;
		public sbyte CodeForm;
		public CodeLocation CodeLocation;

		public string UserName;
		public string Workplace;

		public WMPart() { }

		/// <summary>
		/// Opens the caller's connection and closes it in finally, so the connection must be passed
		/// in closed. A null or empty number returns an empty list without touching the database.
		/// Any exception is discarded, so the list holds only the rows read before it, possibly
		/// none.
		/// </summary>
		public static IList<WMPart> FindWMParts(MySqlConnection dbConn, string pcbNumber) {
			IList<WMPart> parts = new List<WMPart>();

			if(string.IsNullOrEmpty(pcbNumber))
				return parts;

			try {
				dbConn.Open();
				MySqlCommand command = dbConn.CreateCommand();

				command.CommandText =
					"SELECT Id, TimeStamp, UserName, Workplace, Result, Process_id, Workstep_id FROM ReferenceRecord WHERE Code = @code";
				// The code is bound as a parameter rather than concatenated into the SQL text.
				command.Parameters.AddWithValue("@code", pcbNumber);

				command.ExecuteNonQuery();
				MySqlDataReader reader = command.ExecuteReader();
				while(reader.Read()) {
					WMPart op = new WMPart();
					op.Code = pcbNumber;
					// Index 5 is Process_id in the SELECT order. The other selected columns are
					// not stored.
					op.ProcessId = reader.GetInt32(5);
					parts.Add(op);
				}
				reader.Close();
				command.Dispose();


			} catch { } finally {
				dbConn.Close();
			}

			return parts;
		}



	}
}
