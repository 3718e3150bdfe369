/*
 * Writes a finished batch of water-meter results as plain-text tables to one or two destination
 * folders. FactorySingle builds a Writer and its WriterCfg, and Initialize turns the config into a
 * separator string, header and footer text, and item lists. The caller hands in a batch with
 * ProcessResultsOp, writes it with Start, then reads the outcome from Run. Every Writer subscribes
 * to one static config-change event, so a new config published by name is copied into the matching
 * live writer and applied again.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Threading;
using System.Globalization;

using log4net;

using Results;
using Results.Entities;

using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

using Config.Entities;
using Component = Config.Entities.Component;

using Common;

namespace MELSAVIA.Rig.Output.FileWriters.Basic
{
	/// <summary>
	/// Produces Writer components for single water meters; ClassName for this namespace yields
	/// "Output.FileWriters.Basic.Single".
	/// </summary>
	public class FactorySingle : IComponentFactory
	{
		/// <summary>
		/// Substring("MELSAVIA.Rig.".Length) drops the "MELSAVIA.Rig." prefix of the namespace, so the class name starts
		/// after that prefix.
		/// </summary>
		public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length) + ".Single"; } }
		public override string ToString() { return ClassName; }

		public IComponent DummyComponent() { return new Writer(); }

		public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
		{ return new Writer(cfg); }

		public IComponentCfg DefaultConfig()
		{ return new WriterCfg(@"FileWriter.Basic.Single", this, MetersKind.SingleWMeter); }

		public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
		{
			// MetersKind is not serialized, so it is set again after the config is rebuilt from
			// the stored entity.
			var cfg = ComponentCfgBase.CreateFromDbEntity(WriterCfg.Serializer, component, this);
			(cfg as WriterCfg).MetersKind = MetersKind.SingleWMeter;
			return cfg;
		}
	}

	public class Writer : ComponentBase, IOperation, IResultsWriter
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(Writer));
		private readonly WriterCfg writerCfg;

		/// <summary>
		/// Derived from writerCfg by ApplyConfig; the Separator.None default leaves this empty.
		/// </summary>
		private string separatorStr;
		private string header;
		private IList<WMeterRsltItemSpec> commonItems;
		private IList<WMeterRsltItemSpec> rsltItems;
		private string footer;

		private Batch batch;

		/// <summary>
		/// Set by Start and WriteRslts, read by Run.
		/// </summary>
		private bool anyError;

		public override string ToString()
		{ return string.Format(@"{0}({1})", ClassName, Cfg.ToString(-1)); }

		public Writer() { }

		public Writer(IComponentCfg cfg)
			: base(cfg)
		{
			writerCfg = cfg as WriterCfg;
			log.Warn(ToString());
		}

		public override void Initialize()
		{
			ApplyConfig();
		}

		void ApplyConfig()
		{
			switch (writerCfg.Separator)
			{
				case Separator.Space:			separatorStr = @" ";		break;
				case Separator.Tabulator:		separatorStr = "\t";		break;
				case Separator.Comma:			separatorStr = @",";		break;
				case Separator.Semicolon:		separatorStr = @";";		break;

				default:						separatorStr = string.Empty;break;
			}
			// A "~" in the configured text becomes a line break, so "Line1~Line2" is written as
			// two lines.
			header = string.IsNullOrEmpty(writerCfg.Header) ? string.Empty :
				writerCfg.Header.Replace(@"~", Environment.NewLine);
			commonItems = WMeterRsltItemSpec.FromStrArray(writerCfg.CommonItems);
			rsltItems = WMeterRsltItemSpec.FromStrArray(writerCfg.SelectedItems);
			footer = string.IsNullOrEmpty(writerCfg.Footer) ? string.Empty :
				writerCfg.Footer.Replace(@"~", Environment.NewLine);
		}

		public static event EventHandler<CfgChangeArgs> CfgChangeHandler;

		public static void OnCfgChange(object sender, CfgChangeArgs args)
		{
			if (CfgChangeHandler != null)
			{
				try { CfgChangeHandler(sender, args); }
				catch (Exception e)
				{ log.Error(@"CfgChangeHandler(...) failed", e); }
			}
		}

		public override void StartChangeHandler()
		{
			// The handler is static and shared by all writers, so each one filters by its own Name
			// and ignores other commands.
			CfgChangeHandler += new EventHandler<CfgChangeArgs>(
				delegate(object sender, CfgChangeArgs args)
			{
				WriterCfg newCfg = args.Cfg as WriterCfg;
				if (newCfg != null && newCfg.Name.Equals(Name) &&
					args.Command == CfgChangeCmd.CfgChange)
				{
					writerCfg.DestinationPath = newCfg.DestinationPath;
					writerCfg.DestinationPath2 = newCfg.DestinationPath2;
					writerCfg.YearFolders = newCfg.YearFolders;
					writerCfg.MonthFolders = newCfg.MonthFolders;
					writerCfg.DayFolders = newCfg.DayFolders;
					writerCfg.FileNameFormat = newCfg.FileNameFormat;
					writerCfg.Culture = newCfg.Culture;
					writerCfg.Separator = newCfg.Separator;
					writerCfg.SaveGoodOnly = newCfg.SaveGoodOnly;
					writerCfg.EliminateSpaces = newCfg.EliminateSpaces;
					writerCfg.PrintCaption = newCfg.PrintCaption;
					writerCfg.Header = newCfg.Header;
					writerCfg.CommonItems = newCfg.CommonItems;
					writerCfg.SelectedItems = newCfg.SelectedItems;
					writerCfg.Footer = newCfg.Footer;

					// Rebuilds the separator, header, footer and item lists from the fields just
					// copied.
					ApplyConfig();
				}
			});
		}

		string ElSpaces(string item)
		{
			if (writerCfg.EliminateSpaces) return item.Replace(" ", string.Empty);
			return item;
		}

		private string GetFilename(string destinationPath, DateTime time)
		{
			string s = destinationPath;
			switch (writerCfg.YearFolders)
			{
				// Each enabled level appends a folder with a trailing backslash, so the month and
				// day are 3 and 5 giving "...\3\5\" with Digit and "...\03\05\" with TwoDigit.
				case YearFolders.TwoDigit: s = string.Format(@"{0}{1:yy}\", s, time); break;
				case YearFolders.FourDigit: s = string.Format(@"{0}{1:yyyy}\", s, time); break;
			}
			switch (writerCfg.MonthFolders)
			{
				case MonthFolders.Name:
					string m;
					switch (time.Month)
					{
						case 1: m = @"January"; break;
						case 2: m = @"February"; break;
						case 3: m = @"March"; break;
						case 4: m = @"April"; break;
						case 5: m = @"May"; break;
						case 6: m = @"June"; break;
						case 7: m = @"July"; break;
						case 8: m = @"August"; break;
						case 9: m = @"September"; break;
						case 10: m = @"October"; break;
						case 11: m = @"November"; break;
						case 12: m = @"December"; break;

						default: m = @"January"; break;
					}
					s = string.Format(@"{0}{1}\", s, m);
					break;
				case MonthFolders.Digit: s = string.Format(@"{0}{1}\", s, time.Month.ToString()); break;
				case MonthFolders.TwoDigit: s = string.Format(@"{0}{1:MM}\", s, time); break;
			}
			switch (writerCfg.DayFolders)
			{
				case DayFolders.Digit: s = string.Format(@"{0}{1}\", s, time.Day.ToString()); break;
				case DayFolders.TwoDigit: s = string.Format(@"{0}{1:dd}\", s, time); break;
			}

			// Creates the whole folder chain; the call does nothing if it already exists.
			Directory.CreateDirectory(s);
			try
			{
				// An empty format, or one that string.Format rejects, falls through to the catch
				// and gives a yyMMdd-HHmm.txt name.
				if (string.IsNullOrEmpty(writerCfg.FileNameFormat)) throw new Exception();
				return s + string.Format(writerCfg.FileNameFormat, time);
			}
			catch { return string.Format(@"{0}{1:yyMMdd-HHmm}.txt", s, time); }
		}

		public IOperation ProcessResultsOp(Batch batch)
		{
			this.batch = batch;
			return this;
		}

		public void Start()
		{
			// Results are formatted under the configured culture and the caller's culture is put
			// back afterwards.
			CultureInfo ci = Thread.CurrentThread.CurrentCulture;
			if (writerCfg.Culture != Culture.system)
				Thread.CurrentThread.CurrentCulture = new CultureInfo(writerCfg.Culture.ToString());

			// Cleared before both destinations are tried, so one failed path is enough for Run to
			// report an error.
			anyError = false;
			WriteRslts(batch, writerCfg.DestinationPath);
			WriteRslts(batch, writerCfg.DestinationPath2);

			Thread.CurrentThread.CurrentCulture = ci;
		}

		public Event Run() { return anyError ? Event.ErrorProcessingResults : Event.ResultsWritten; }

		public void Stop() { }

		private void WriteRslts(Batch batch, string destination)
		{
			// Skips an empty destination, which is how the optional second path stays unused.
			if (string.IsNullOrEmpty(destination) || batch == null ||
				batch.WaterMeters == null || batch.WaterMeters.Count == 0) return;
			// Starts as StreamWriter.Null so the Close in finally works even when the file cannot
			// be opened.
			StreamWriter wrtr = StreamWriter.Null;
			try
			{
				// Appends rather than overwrites, so batches whose names resolve to the same file
				// end up in one file.
				wrtr = File.AppendText(GetFilename(destination, batch.EndTime));
				WriteRsltsEx(batch, wrtr);
				log.WarnFormat(@"Batch {0} written by {1} to file {2}",
					batch.BatchNr, Name, destination);
			}
			catch
			{
				anyError = true;
				log.ErrorFormat(@"Error writing batch {0} by {1} to file {2}",
					batch.BatchNr, Name, destination);
			}
			finally { wrtr.Close(); }
		}

		private void WriteRsltsEx(Batch batch, StreamWriter wrtr)
		{
			if (!string.IsNullOrEmpty(writerCfg.Header))
				wrtr.Write(header);

			// The common block takes its values from the first water meter only, one caption and
			// value per line.
			string[] captions = new string[commonItems.Count];
			string[] values = new string[commonItems.Count];
			int i = 0, captionWidth;
			foreach (WMeterRsltItemSpec wIs in commonItems)
			{
				captions[i] = wIs.Caption;
				values[i] = batch.WaterMeters.Count > 0 ?
					wIs.Print(batch.WaterMeters[0]) : string.Empty;
				i++;
			}
			captionWidth = 0;
			foreach (string cpt in captions)
				if (cpt.Length > captionWidth) captionWidth = cpt.Length;

			for (int rsltsi = 0; rsltsi < Math.Min(captions.Length, values.Length); rsltsi++)
			{
				wrtr.Write(captions[rsltsi]);
				if (!writerCfg.EliminateSpaces)
					wrtr.Write(new string(' ', captionWidth - (captions[rsltsi].Length - 3)));
				wrtr.Write(separatorStr);
				wrtr.WriteLine(values[rsltsi]);
			}
			if (commonItems.Count > 0) wrtr.WriteLine();

			WriteWMs(batch, wrtr);

			if (!string.IsNullOrEmpty(writerCfg.Footer))
				wrtr.Write(footer);
		}

		private void WriteWMs(Batch batch, StreamWriter wr)
		{
			// Column width is the longest printed value, or the caption when captions are printed,
			// counting only meters that will be written.
			int[] columnWidth = new int[rsltItems.Count];
			for (int i = 0; i < rsltItems.Count; i++)
			{
				columnWidth[i] = writerCfg.PrintCaption ?
					ElSpaces(rsltItems[i].Caption).Length : 0;
				foreach (WaterMeter wM in batch.WaterMeters)
				{
					if (!writerCfg.SaveGoodOnly || wM.Passed)
					{
						string item = rsltItems[i].Print(wM);
						string[] item1 = item.Split('|');
						// A value with exactly one "|" keeps only the part before it, the same
						// rule the rows use, so widths match what is written.
						if (item1.Length == 2) item = item1[0];
						int tsi = ElSpaces(item).Length;
						if (tsi > columnWidth[i]) columnWidth[i] = tsi;
					}
				}
			}

			if (writerCfg.PrintCaption)
			{
				for (int i = 0; i < rsltItems.Count; i++)
				{
					string s = ElSpaces(rsltItems[i].Caption);
					wr.Write(s);
					// The last column ends the line instead of taking padding and a separator.
					if (i < rsltItems.Count - 1)
					{
						if (!writerCfg.EliminateSpaces)
							wr.Write(new string(' ', columnWidth[i] - rsltItems[i].Caption.Length + 3));
						wr.Write(separatorStr);
					}
					else wr.WriteLine();
				}
			}

			int rowNr = 0;
			foreach (WaterMeter item in batch.WaterMeters)
			{
				if (!writerCfg.SaveGoodOnly || item.Passed)
				{
					// The row number counts only meters that are written, starting at 1, and both
					// static counters are set before each Print call.
					WMeterRsltItemSpec.TableRowNr = ++rowNr;
					for (int i = 0; i < rsltItems.Count; i++)
					{
						WMeterRsltItemSpec.TableColumnNr = i + 1;
						string s = rsltItems[i].Print(item);
						string[] s1 = s.Split('|');
						if (s1.Length == 2) s = s1[0];
						string s2 = ElSpaces(s);
						wr.Write(s2);
						if (i < rsltItems.Count - 1)
						{
							if (!writerCfg.EliminateSpaces)
								wr.Write(new string(' ', columnWidth[i] - s.Length + 3));
							wr.Write(separatorStr);
						}
						else wr.WriteLine();
					}
				}
			}
		}
	}
}
