using System;
using System.Collections.Generic;
using log4net;
using Oracle.DataAccess.Client;

namespace MELSAVIA.Rig.Output.DB.AlrenoOracle
{
	/// <summary>
	/// Required test point of a meter type, one row of VT_PRUEFPUNKT_SOLL_SD: test number and
	/// flow designation (e.g. Q1), nominal flow (m³/h), test time, the test range in percent of the
	/// flow (e.g. 90 to 100) and the error limits of the cold water test.
	/// </summary>
	public class VtPruefpunktSollSd
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(VtPruefpunktSollSd));

		public int IdWztyp;
		public int RevWztyp;
		public int Pruefungsnr;
		public string Qbezeichnung;
		public double Q_soll;
		public double Pruefzeit;
		public double Pruefbereichmin;
		public double Pruefbereichmax;
		public double Negfehlerkalt;
		public double Posfehlerkalt;

		public VtPruefpunktSollSd()
		{
			Qbezeichnung = string.Empty;
		}

		/// <summary>
		/// Reads the test points of one type revision from the open connection, by test number.
		/// Returns null when the query fails.
		/// </summary>
		public static IList<VtPruefpunktSollSd> Read(OracleConnection conn, int idWztyp, int revWztyp)
		{
			IList<VtPruefpunktSollSd> list = new List<VtPruefpunktSollSd>();
			try
			{
				OracleCommand cmd = new OracleCommand("SELECT pruefungsnr, qbezeichnung, q_soll, pruefzeit, pruefbereichmin, pruefbereichmax, negfehlerkalt, posfehlerkalt FROM vt_pruefpunkt_soll_sd WHERE id_wztyp = :1 AND rev_wztyp = :2 ORDER BY pruefungsnr", conn);
				cmd.Parameters.Add(new OracleParameter() { OracleDbType = OracleDbType.Decimal, Value = idWztyp });
				cmd.Parameters.Add(new OracleParameter() { OracleDbType = OracleDbType.Decimal, Value = revWztyp });
				OracleDataReader rdr = cmd.ExecuteReader();
				while (rdr.Read())
				{
					VtPruefpunktSollSd pp = new VtPruefpunktSollSd();
					pp.IdWztyp = idWztyp;
					pp.RevWztyp = revWztyp;
					pp.Pruefungsnr = rdr.GetInt32(0);
					if (!rdr.IsDBNull(1)) pp.Qbezeichnung = rdr.GetString(1);
					if (!rdr.IsDBNull(2)) pp.Q_soll = rdr.GetDouble(2);
					if (!rdr.IsDBNull(3)) pp.Pruefzeit = rdr.GetDouble(3);
					if (!rdr.IsDBNull(4)) pp.Pruefbereichmin = rdr.GetDouble(4);
					if (!rdr.IsDBNull(5)) pp.Pruefbereichmax = rdr.GetDouble(5);
					if (!rdr.IsDBNull(6)) pp.Negfehlerkalt = rdr.GetDouble(6);
					if (!rdr.IsDBNull(7)) pp.Posfehlerkalt = rdr.GetDouble(7);
					list.Add(pp);
				}
				rdr.Close();
			}
			catch (Exception ex)
			{
				log.ErrorFormat("SELECT ... FROM vt_pruefpunkt_soll_sd WHERE id_wztyp={0} AND rev_wztyp={1} failed: {2}", idWztyp, revWztyp, ex.Message);
				return null;
			}
			return list;
		}
	}
}
