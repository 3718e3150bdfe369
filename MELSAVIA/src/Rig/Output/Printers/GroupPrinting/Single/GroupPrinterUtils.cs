/*
 * Static helpers that tie group-printer settings to Component rows in the test bench database.
 * GetCorrespondedEntities turns stored item strings into matching entities and returns the open
 * session. GetExpandedGroupPrinters replaces group-printer names by their member names.
 * UpdateParametersInEntitys rewrites PrinterName inside each entity's XML parameters and saves
 * them in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

using log4net;
using System.Xml.Serialization;

using Common;
using Common.Forms;
using Config.Entities;
using NHibernate;
using NHibernate.Context;
using NHibernate.Criterion;
using NHibernate.Criterion.Lambda;
using Results.Entities;

using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Configs;
using MELSAVIA.Rig.Output.Printers.Label;
namespace MELSAVIA.Rig.Output.Printers.GroupPrinting.Single
{
	using DB = MELSAVIA.DB;

	public class GroupPrinterUtils
	{
		/// <summary>
		/// Results follow itemsToPrint order, and within one definition they follow ItemNr order. A
		/// component equal to two definitions is added twice. The caller owns the returned session,
		/// and the entities stay attached to it.
		/// </summary>
		public static ISession GetCorrespondedEntities(in IList<Component> cmpntEntities, in List<string> itemsToPrint) {			
			var session = DB.CreateSession(DBKind.TestBench);

			var components = session.QueryOver<Component>()
									.OrderBy(x => x.ItemNr)
									.Asc
									.List<Component>();
			
			if(cmpntEntities != null) cmpntEntities.Clear();
			
			List<PrinterDef> printerDefs = new List<PrinterDef>();
			if((itemsToPrint != null) && (itemsToPrint.Count > 0)) {
				foreach(var s in itemsToPrint) {
					printerDefs.Add( PrinterDef.fromString(s) );
				}
			}
			if (printerDefs.Count > 0) {
				foreach(PrinterDef d in printerDefs) {
					foreach (var entity in components) {
						if(d.Equals(PrinterDef.fromComponent(entity))) {
							cmpntEntities.Add(entity);
						}
					}
				}
			}
			return session;
		}

		/// <summary>
		/// Output follows the order of printers, then ItemNr. A name that matches no component adds
		/// nothing, and a name shared by several components adds once per match. Example:
		/// ["G","P"], where G groups X and Y, gives ["X","Y","P"].
		/// </summary>
		public static string[] GetExpandedGroupPrinters( string[] printers) {
			List<string> ret = new List<string>();

			var components = DB.CreateSession(DBKind.TestBench).QueryOver<Component>()
									.OrderBy(x => x.ItemNr)
									.Asc
									.List<Component>();

			var className = (new Factory()).ClassName;


			foreach (string printer in printers) {
				foreach (Component cp in components) {
					if(printer.Equals( cp.Name )) {
						// Only components created by this group printer's factory are expanded
						// into their members.
						if(cp.ClassName.Equals(className)) {
							// from Group Printer - get components to print
							foreach(var d in PrinterDef.fromParametersString(cp.Parameters)) {
								ret.Add(d.Name);
							}
							continue;
						}
						// simple regular printer
						ret.Add(printer);
					}
				}
			}
			return ret.ToArray();
		}
	

		/// <summary>
		/// If LoadXml throws for any entity, Commit is never reached.
		/// </summary>
		public static void UpdateParametersInEntitys(ISession session, IList<Component> cmpntEntities, string definedPrinter) {
			using (var tr = session.BeginTransaction()) {
					foreach (var cmp in cmpntEntities) {
						XmlDocument doc = new XmlDocument();
						doc.LoadXml(cmp.Parameters);
						XmlNodeList nodes = doc.GetElementsByTagName("PrinterName");
						foreach( var n in nodes) {
							((XmlNode)n).InnerText = definedPrinter;
						}
						cmp.Parameters = doc.OuterXml;
						session.SaveOrUpdate(cmp);
					}
					tr.Commit();
			}		
		}
	}
}
