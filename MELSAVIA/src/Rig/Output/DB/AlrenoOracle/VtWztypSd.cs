using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Oracle.DataAccess.Client;

namespace MELSAVIA.Rig.Output.DB.AlrenoOracle
{
	/// <summary>
	/// Metrological water meter type, one row of VT_WZTYP_SD: type id and revision, material
	/// number, type designation, metrological class, approval mark, Q3 (Qmax, m³/h), remark and
	/// time of the last change. ListOfTests holds the type's test points once they were read.
	/// </summary>
	public class VtWztypSd
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(VtWztypSd));

		public int IdWztyp;
		public int RevWztyp;
		public string Materialnr;
		public string Wztyp;
		public string Metrolklasse;
		public string Zulasszeichen;
		public float Qmax;
		public string Bemerkung;
		public DateTime Aenderungsdatum;

		/// <summary>
		/// Test points of this type and revision (VT_PRUEFPUNKT_SOLL_SD); null until read.
		/// </summary>
		public IList<VtPruefpunktSollSd> ListOfTests;

		public VtWztypSd()
		{
			Materialnr = string.Empty;
			Wztyp = string.Empty;
			Metrolklasse = string.Empty;
			Zulasszeichen = string.Empty;
			Bemerkung = string.Empty;
		}

		/// <summary>
		/// Reads the meter types from the open connection. With latestRevisionsOnly only the
		/// highest revision of each type is kept. Returns null when the query fails.
		/// </summary>
		public static IList<VtWztypSd> Read(OracleConnection conn, bool latestRevisionsOnly)
		{
			IList<VtWztypSd> list = new List<VtWztypSd>();
			try
			{
				OracleCommand cmd = new OracleCommand("SELECT id_wztyp, rev_wztyp, materialnr, wztyp, metrolklasse, zulasszeichen, qmax, bemerkung, aenderungsdatum FROM vt_wztyp_sd ORDER BY id_wztyp, rev_wztyp DESC", conn);
				OracleDataReader rdr = cmd.ExecuteReader();
				while (rdr.Read())
				{
					VtWztypSd wz = new VtWztypSd();
					wz.IdWztyp = rdr.GetInt32(0);
					wz.RevWztyp = rdr.GetInt32(1);
					if (!rdr.IsDBNull(2)) wz.Materialnr = rdr.GetString(2);
					if (!rdr.IsDBNull(3)) wz.Wztyp = rdr.GetString(3);
					if (!rdr.IsDBNull(4)) wz.Metrolklasse = rdr.GetString(4);
					if (!rdr.IsDBNull(5)) wz.Zulasszeichen = rdr.GetString(5);
					if (!rdr.IsDBNull(6)) wz.Qmax = rdr.GetFloat(6);
					if (!rdr.IsDBNull(7)) wz.Bemerkung = rdr.GetString(7);
					if (!rdr.IsDBNull(8)) wz.Aenderungsdatum = rdr.GetDateTime(8);

					// Rows come ordered by type and by revision downwards, so the first row of a
					// type is its latest revision.
					if (latestRevisionsOnly && list.Any(x => x.IdWztyp == wz.IdWztyp))
						continue;
					list.Add(wz);
				}
				rdr.Close();
			}
			catch (Exception ex)
			{
				log.ErrorFormat("SELECT ... FROM vt_wztyp_sd failed: {0}", ex.Message);
				return null;
			}
			return list;
		}

		public override string ToString()
		{
			return string.Format("ID={0} Rev={1} Materialnr={2} Wztyp={3} Metrolklasse={4} Zulasszeichen={5} Qmax={6} Bemerkung={7} Aenderungsdatum={8:dd.MM.yyyy HH:mm}",
				IdWztyp, RevWztyp, Materialnr, Wztyp, Metrolklasse, Zulasszeichen, Qmax, Bemerkung, Aenderungsdatum);
		}
	}
}
