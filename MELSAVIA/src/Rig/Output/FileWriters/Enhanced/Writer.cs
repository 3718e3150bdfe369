/*
 * Turns one batch of water-meter results into a plain-text report and appends it to a file under
 * each configured destination. The caller passes the batch to ProcessResultsOp and then calls
 * Start, which writes to DestinationPath and then to DestinationPath2. Run then reads the error
 * flag that Start left. ApplyConfig derives the separator, header, footer and item lists from
 * writerCfg, and both Initialize and a matching configuration change call it, so later writes use
 * the new values. A report holds the header, a caption/value block for the common items, a table
 * for each written meter, and the footer.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;

namespace MELSAVIA.Rig.Output.FileWriters.Enhanced
{
    /// <summary>
    /// Writes one batch as a text report to up to two destinations; ProcessResultsOp stores the
    /// batch, Start writes it and Run reports Event.ResultsWritten, or
    /// Event.ErrorProcessingResults when a write failed.
    /// </summary>
    public class Writer : ComponentBase, IOperation, IResultsWriter
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Writer));

        /// <summary>
        /// The change handler copies new values into this same object rather than replacing it, so
        /// every reader sees the update.
        /// </summary>
        private readonly WriterCfg writerCfg;

        /// <summary>
        /// These fields are derived from writerCfg by ApplyConfig and stay null until Initialize
        /// runs.
        /// </summary>
        private string separatorStr;
        private string header;
        private IList<Results.WMeterRsltItemSpec> commonItems;
        private IList<Results.WMeterRsltItemSpec> testItems;
        private string footer;

        /// <summary>
        /// ProcessResultsOp sets this and Start reads it; a null batch makes WriteRslts write
        /// nothing.
        /// </summary>
        private Results.Entities.Batch batch;

        /// <summary>
        /// Start resets this flag and any failed destination sets it; Run turns it into the
        /// returned event.
        /// </summary>
        private bool anyError;

        public override string ToString() => $"{ClassName}({Cfg.ToString(-1)})";

        public Writer()
        {
        }

        public Writer(IComponentCfg cfg) : base(cfg)
        {
            // With "as", this is null when cfg is not a WriterCfg, so callers must pass a
            // WriterCfg.
            writerCfg = cfg as WriterCfg;

            log.Warn(ToString());
        }

        public override void Initialize() => ApplyConfig();

        private void ApplyConfig()
        {
            // An unlisted enum value falls to default and gets no separator, the same as None.
            switch (writerCfg.Separator)
            {
                case Separator.None:
                default: separatorStr = string.Empty; break;
                case Separator.Space: separatorStr = " "; break;
                case Separator.Tabulator: separatorStr = "\t"; break;
                case Separator.Comma: separatorStr = ","; break;
                case Separator.Semicolon: separatorStr = ";"; break;
            }

            // A tilde in the configured text marks a line break, so "Report~Rig" becomes two
            // lines.
            header = string.IsNullOrEmpty(writerCfg.Header) ? string.Empty : writerCfg.Header.Replace("~", Environment.NewLine);
            // The common items are printed once per batch, and the selected items become the
            // columns of each meter's table.
            commonItems = Results.WMeterRsltItemSpec.FromStrArray(writerCfg.CommonItems);
            testItems = Results.WMeterRsltItemSpec.FromStrArray(writerCfg.SelectedItems);
            footer = string.IsNullOrEmpty(writerCfg.Footer) ? string.Empty : writerCfg.Footer.Replace("~", Environment.NewLine);
        }

        /// <summary>
        /// The event is static, so all Writer instances share it; each instance's handler filters
        /// by name.
        /// </summary>
        public static event EventHandler<CfgChangeArgs> CfgChangeHandler;

        public static void OnCfgChange(object sender, CfgChangeArgs args)
        {
            if (CfgChangeHandler == null) return;

            // Any exception a handler throws is logged and swallowed, so the caller of OnCfgChange
            // is not interrupted.
            try
            {
                CfgChangeHandler(sender, args);
            }
            catch (Exception ex)
            {
                log.Error("CfgChangeHandler(...) failed", ex);
            }
        }

        public override void StartChangeHandler()
        {
            // Each call adds one more subscription, and the subscription captures this instance.
            CfgChangeHandler += (sender, args) =>
            {
                var cfg = args.Cfg as WriterCfg;

                // A change is applied only for CfgChange commands whose config carries this
                // writer's Name.
                if ((cfg != null) && cfg.Name.Equals(Name) && (args.Command == CfgChangeCmd.CfgChange))
                {
                    // Values are copied field by field into the existing writerCfg; SaveGoodOnly
                    // is not among them and keeps its value.
                    writerCfg.DestinationPath = cfg.DestinationPath;
                    writerCfg.DestinationPath2 = cfg.DestinationPath2;
                    writerCfg.YearFolders = cfg.YearFolders;
                    writerCfg.MonthFolders = cfg.MonthFolders;
                    writerCfg.DayFolders = cfg.DayFolders;
                    writerCfg.FileNameFormat = cfg.FileNameFormat;

                    writerCfg.Culture = cfg.Culture;
                    writerCfg.SubtitleFormat = cfg.SubtitleFormat;
                    writerCfg.Separator = cfg.Separator;
                    writerCfg.EliminateSpaces = cfg.EliminateSpaces;
                    writerCfg.Header = cfg.Header;
                    writerCfg.CommonItems = cfg.CommonItems;
                    writerCfg.SelectedItems = cfg.SelectedItems;
                    writerCfg.Footer = cfg.Footer;

                    // Rebuilds the derived fields so that the next Start uses the new header,
                    // items and separator.
                    ApplyConfig();
                }
            };
        }

        /// <summary>
        /// Table captions and cells pass through this, but the common-item block writes its
        /// captions unchanged.
        /// </summary>
        private string ElSpaces(string item) => writerCfg.EliminateSpaces ? item.Replace(" ", string.Empty) : item;

        /// <summary>
        /// Appends year, month and day folders from batch.EndTime directly to destinationPath,
        /// which therefore needs a trailing backslash. For a batch ending on the 5th of March,
        /// FourDigit, Digit and TwoDigit give path\&lt;yyyy&gt;\3\05\.
        /// </summary>
        private string GetFilename(string destinationPath, Results.Entities.Batch batch)
        {
            string path = destinationPath;

            switch (writerCfg.YearFolders)
            {
                case YearFolders.TwoDigit: path = $"{path}{batch.EndTime:yy}\\"; break;
                case YearFolders.FourDigit: path = $"{path}{batch.EndTime:yyyy}\\"; break;
            }

            switch (writerCfg.MonthFolders)
            {
                case MonthFolders.Name:
                    string month;
                    // The month names are fixed English and do not depend on the thread culture.
                    switch (batch.EndTime.Month)
                    {
                        case 1: month = "January"; break;
                        case 2: month = "February"; break;
                        case 3: month = "March"; break;
                        case 4: month = "April"; break;
                        case 5: month = "May"; break;
                        case 6: month = "June"; break;
                        case 7: month = "July"; break;
                        case 8: month = "August"; break;
                        case 9: month = "September"; break;
                        case 10: month = "October"; break;
                        case 11: month = "November"; break;
                        case 12: month = "December"; break;
                        default: month = "January"; break;
                    }
                    path = $"{path}{month}\\";
                    break;
                case MonthFolders.Digit: path = $"{path}{batch.EndTime.Month.ToString()}\\"; break;
                case MonthFolders.TwoDigit: path = $"{path}{batch.EndTime:MM}\\"; break;
            }

            switch (writerCfg.DayFolders)
            {
                case DayFolders.Digit: path = $"{path}{batch.EndTime.Day.ToString()}\\"; break;
                case DayFolders.TwoDigit: path = $"{path}{batch.EndTime:dd}\\"; break;
            }

            // Creates every missing folder in the chain and leaves existing ones as they are.
            Directory.CreateDirectory(path);

            string filename;

            try
            {
                if (string.IsNullOrEmpty(writerCfg.FileNameFormat))
                    filename = $"{path}{batch.EndTime:yyMMdd-HHmm}.txt";
                else
                {
                    var benchInfo = ProcessData.BenchInfo;
                    // The placeholders are {0} EndTime, {1} StartTime, {2} BatchNr, {3} bench name
                    // and {4} bench id, so "{2}_{0:yyMMdd}.txt" gives the batch number followed by
                    // the date.
                    filename = path + string.Format(writerCfg.FileNameFormat, batch.EndTime, batch.StartTime, batch.BatchNr, benchInfo.TestBenchName, benchInfo.TestBenchId);
                }
            }
            catch
            {
                // Any failure while building the name, such as a bad format string, falls back to
                // the default time-stamped name.
                filename = $"{path}{batch.EndTime:yyMMdd-HHmm}.txt";
            }

            return filename;
        }

        /// <summary>
        /// Only stores the batch; nothing is written until Start.
        /// </summary>
        public IOperation ProcessResultsOp(Results.Entities.Batch batch)
        {
            this.batch = batch;
            return this;
        }

        public void Start()
        {
            // Numbers and dates in the report follow the thread culture, so the configured culture
            // is set for the write and the previous one is restored afterwards.
            var oldCulture = Thread.CurrentThread.CurrentCulture;
            if (writerCfg.Culture != Culture.system)
                Thread.CurrentThread.CurrentCulture = new CultureInfo(writerCfg.Culture.ToString());

            // The flag is cleared so that Run reflects only this write.
            anyError = false;
            WriteRslts(batch, writerCfg.DestinationPath);
            // The second destination is optional, and an empty path skips it.
            WriteRslts(batch, writerCfg.DestinationPath2);

            Thread.CurrentThread.CurrentCulture = oldCulture;
        }
        /// <summary>
        /// Call this after Start.
        /// </summary>
        public Event Run() => anyError ? Event.ErrorProcessingResults : Event.ResultsWritten;

        public void Stop()
        {
        }
        

        private void WriteRslts(Results.Entities.Batch batch, string destination)
        {
            // An empty batch creates no file and raises no error.
            if ((batch == null) || (batch.WaterMeters == null) || (batch.WaterMeters.Count <= 0)) return;

            if (!string.IsNullOrEmpty(destination))
            {
                // Starting from StreamWriter.Null lets finally call Close even when opening the
                // file failed.
                var wrtr = StreamWriter.Null;

                try
                {
                    // AppendText adds to an existing file, so batches that map to the same name
                    // accumulate in one file.
                    wrtr = File.AppendText(GetFilename(destination, batch));
                    WriteRsltsEx(batch, wrtr);
                    log.WarnFormat("Batch {0} written by {1} to file {2}", batch.BatchNr, Name, destination);
                }
                catch (Exception ex)
                {
                    // Errors are caught per destination, so a failure on the first destination
                    // still lets Start try the second.
                    anyError = true;
                    log.Error(string.Format("Error writing batch {0} by {1} to file {2}", batch.BatchNr, Name, destination), ex);
                }
                finally
                {
                    wrtr.Close();
                }
            }
        }

        private void WriteRsltsEx(Results.Entities.Batch batch, StreamWriter wrtr)
        {
            // The check uses the raw Header, but the tilde-expanded header is what gets written.
            if (!string.IsNullOrEmpty(writerCfg.Header))
                wrtr.Write(header);

            wrtr.WriteLine();

            var captions = new string[commonItems.Count];
            var values = new string[commonItems.Count];
            int i = 0;

            foreach (var it in commonItems)
            {
                captions[i] = it.Caption;
                // The common values are always taken from the first water meter of the batch.
                values[i] = (batch.WaterMeters.Count > 0) ? it.Print(batch.WaterMeters[0]) : string.Empty;
                i++;
            }

            var maxCaptionLength = 0;
            foreach (var it in captions)
                if (it.Length > maxCaptionLength)
                    maxCaptionLength = it.Length;

            // Each caption is padded to the longest caption plus 3. With "Nr" and "Operator", "Nr"
            // gets 9 spaces and "Operator" gets 3.
            for (int k = 0; k < Math.Min(captions.Length, values.Length); k++)
            {
                wrtr.Write(captions[k]);
                if (!writerCfg.EliminateSpaces)
                    wrtr.Write(new string(' ', maxCaptionLength - captions[k].Length + 3));
                wrtr.Write(separatorStr);
                wrtr.WriteLine(values[k]);
            }

            foreach (var wm in batch.WaterMeters)
            {
                // When SaveGoodOnly is set, meters that did not pass are left out.
                if (!writerCfg.SaveGoodOnly || wm.Passed)
                    WriteWM(wrtr, wm);
            }

            if (!string.IsNullOrEmpty(writerCfg.Footer))
                wrtr.Write(footer);
        }

        private void WriteWM(StreamWriter wr, Results.Entities.WaterMeter wm)
        {
            wr.WriteLine();
            // The arguments are {0} position, {1} serial number, {2} aux serial, {3} empty, and
            // {4} to {7} localized labels.
            wr.WriteLine(writerCfg.SubtitleFormat, wm.WMPosition, wm.SerialNr, wm.SerialNrAux, string.Empty, Resources.Strings.Water_Meter, Resources.Strings.SerialNr, Resources.Strings.Main_WM_SerialNr, Resources.Strings.Aux_WM_SerialNr);

            // The first pass sizes each column as the longest of its caption and every published
            // cell.
            var maxLengths = new int[testItems.Count];
            int tableWidth = 0;
            for (int i = 0; i < testItems.Count; i++)
            {
                maxLengths[i] = ElSpaces(testItems[i].Caption).Length;
                foreach (var rslt in wm.RegularMeterTestRslts())
                {
                    if ((rslt != null) && (rslt.Publish() == Common.Publish.Yes))
                    {
                        var item = testItems[i].Print(wm, rslt.Name());
                        // A value with exactly one '|' is cut to the part before it; any other
                        // value passes unchanged.
                        var values = item.Split('|');
                        if (values.Length == 2) item = values[0];

                        var length = ElSpaces(item).Length;
                        if (length > maxLengths[i])
                            maxLengths[i] = length;
                    }
                }
                tableWidth += maxLengths[i];
            }
            // Columns are separated by 3 characters, so widths 5 and 7 give 15. With no test items
            // the sum is 0 + 3 × (−1) = −3, which is clamped to 0.
            tableWidth += 3 * (testItems.Count - 1);

            if (tableWidth < 0)
                tableWidth = 0;

            var hdr = new string('-', tableWidth);

            if (!writerCfg.EliminateSpaces)
                wr.WriteLine(hdr);

            for (int k = 0; k < testItems.Count; k++)
            {
                var caption = ElSpaces(testItems[k].Caption);
                wr.Write(caption);
                if (k < testItems.Count - 1)
                {
                    if (!writerCfg.EliminateSpaces)
                        wr.Write(new string(' ', maxLengths[k] - testItems[k].Caption.Length + 3));

                    wr.Write(separatorStr);
                }
                else wr.WriteLine();
            }

            if (!writerCfg.EliminateSpaces)
                wr.WriteLine(hdr);

            int rowNr = 0;

            // Widths count every published result, but rows are written only for pilot results.
            foreach (var rslt in wm.RegularMeterTestRslts())
            {
                if ((rslt != null) && rslt.IsPilotRslt() && (rslt.Publish() == Common.Publish.Yes))
                {
                    // Row and column numbers, both starting at 1, are set as static state before
                    // each Print call.
                    Results.WMeterRsltItemSpec.TableRowNr = ++rowNr;

                    for (int k = 0; k < testItems.Count; k++)
                    {
                        Results.WMeterRsltItemSpec.TableColumnNr = k + 1;

                        var item = testItems[k].Print(wm, rslt.Name());
                        var values = item.Split('|');
                        if (values.Length == 2) item = values[0];

                        var item2 = ElSpaces(item);

                        wr.Write(item2);
                        // The last column ends the line with no padding or separator.
                        if (k < testItems.Count - 1)
                        {
                            if (!writerCfg.EliminateSpaces)
                                wr.Write(new string(' ', maxLengths[k] - item.Length + 3));
                            wr.Write(separatorStr);
                        }
                        else wr.WriteLine();
                    }
                }
            }

            if (!writerCfg.EliminateSpaces)
                wr.WriteLine(hdr);
        }
    }
}
