/*
 * Appends the results of one batch to a dated text file in up to two destination folders. Each
 * file gets an optional header, caption/value pairs for the items common to the batch, one table
 * per water meter and an optional footer. The caller passes the batch to ProcessResultsOp, then
 * calls Start to write it, then calls Run to get the outcome. Start resets anyError and WriteRslts
 * sets it on failure. ApplyConfig turns the WriterCfg fields into cached strings and item lists,
 * both at Initialize and whenever the static CfgChangeHandler event delivers a config with this
 * writer's name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;

using log4net;

using Common;
using MELSAVIA.Resources;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using Results;
using Results.Entities;

namespace MELSAVIA.Rig.Output.FileWriters.OneFilePerMeter
{
    public class Writer : ComponentBase, IOperation, IResultsWriter
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Writer));

        /// <summary>
        /// Set in the cfg constructor with `as`, so it is null when cfg is not a WriterCfg; the
        /// change handler overwrites its fields in place rather than replacing the object.
        /// </summary>
        private readonly WriterCfg writerCfg;

        /// <summary>
        /// Text written between table columns, derived from writerCfg.Separator by ApplyConfig.
        /// </summary>
        string separatorStr;
        /// <summary>
        /// Configured header with every '~' turned into a line break; footer is built the same way.
        /// </summary>
        string header;

        /// <summary>
        /// Items printed once per file, with values taken from the first meter of the batch;
        /// testItems are the table columns for each meter.
        /// </summary>
        IList<WMeterRsltItemSpec> commonItems;
        IList<WMeterRsltItemSpec> testItems;

        string footer;

        /// <summary>
        /// Set by ProcessResultsOp and read by Start, so ProcessResultsOp must run first.
        /// </summary>
        Batch batch;

        /// <summary>
        /// Cleared at the start of each Start and set if writing to either destination throws; Run
        /// turns it into the result event.
        /// </summary>
        bool anyError;

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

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

        private void ApplyConfig()
        {
            // Separator.None, and any value not listed, give an empty string, so columns are then
            // separated only by padding spaces.
            switch (writerCfg.Separator)
            {
                case Separator.None:
                default: separatorStr = string.Empty; break;
                case Separator.Space: separatorStr = " "; break;
                case Separator.Tabulator: separatorStr = "\t"; break;
                case Separator.Comma: separatorStr = ","; break;
                case Separator.Semicolon: separatorStr = ";"; break;
            }

            // For example, a header of "Rig~Line" is written as two lines.
            header = string.IsNullOrEmpty(writerCfg.Header) ?
               string.Empty :
               writerCfg.Header.Replace("~", Environment.NewLine);
            commonItems = WMeterRsltItemSpec.FromStrArray(writerCfg.CommonItems);
            testItems = WMeterRsltItemSpec.FromStrArray(writerCfg.SelectedItems);
            footer = string.IsNullOrEmpty(writerCfg.Footer) ?
               string.Empty :
               writerCfg.Footer.Replace("~", Environment.NewLine);
        }

        public static event EventHandler<CfgChangeArgs> CfgChangeHandler;
        /// <summary>
        /// Raises the event shared by all Writer instances; an exception from a handler is logged
        /// and not rethrown, and handlers after it in the invocation list do not run.
        /// </summary>
        public static void OnCfgChange(object sender, CfgChangeArgs args)
        {
            if (CfgChangeHandler == null)
            {
                return;
            }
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
            // Each instance adds its own handler and ignores configs meant for other writers by
            // comparing names.
            CfgChangeHandler += (object sender, CfgChangeArgs args) =>
            {
                WriterCfg wrtrCfg = args.Cfg as WriterCfg;
                if (wrtrCfg != null)
                {
                    // Fields are copied one by one so writerCfg stays the same object, then
                    // ApplyConfig rebuilds the cached separator, header, footer and item lists
                    // from them.
                    if (wrtrCfg.Name.Equals(Name) && args.Command == CfgChangeCmd.CfgChange)
                    {
                        writerCfg.DestinationPath = wrtrCfg.DestinationPath;
                        writerCfg.DestinationPath2 = wrtrCfg.DestinationPath2;
                        writerCfg.YearFolders = wrtrCfg.YearFolders;
                        writerCfg.MonthFolders = wrtrCfg.MonthFolders;
                        writerCfg.DayFolders = wrtrCfg.DayFolders;
                        writerCfg.FileNameFormat = wrtrCfg.FileNameFormat;
                        writerCfg.Culture = wrtrCfg.Culture;
                        writerCfg.Separator = wrtrCfg.Separator;
                        writerCfg.EliminateSpaces = wrtrCfg.EliminateSpaces;
                        writerCfg.CommonItems = wrtrCfg.CommonItems;
                        writerCfg.SelectedItems = wrtrCfg.SelectedItems;
                        writerCfg.Header = wrtrCfg.Header;
                        writerCfg.Footer = wrtrCfg.Footer;
                        ApplyConfig();
                    }
                }
            };
        }

        /// <summary>
        /// When EliminateSpaces is set, removes every ordinary space, e.g. "Flow rate" becomes
        /// "Flowrate".
        /// </summary>
        private string ElSpaces(string item)
        {
            if (writerCfg.EliminateSpaces)
            {
                return item.Replace(" ", string.Empty);
            }
            else
            {
                return item;
            }
        }

        /// <summary>
        /// Appends one folder level each for year, month and day, each followed by a backslash,
        /// creates the folders and adds the file name formatted from time. destinationPath is
        /// joined as is, so it needs its own trailing separator; with the defaults, month 3 and day
        /// 5 give "&lt;path&gt;&lt;yyyy&gt;\3\5\".
        /// </summary>
        private string GetFilename(string destinationPath, DateTime time)
        {
            string path = destinationPath;

            switch (writerCfg.YearFolders)
            {
                case YearFolders.TwoDigit:
                    path = string.Format("{0}{1:yy}\\", path, time);
                    break;
                case YearFolders.FourDigit:
                    path = string.Format("{0}{1:yyyy}\\", path, time);
                    break;
            }

            switch (writerCfg.MonthFolders)
            {
                case MonthFolders.Name:
                    string monthName = string.Empty;
                    // Month folder names are fixed English names and do not follow the configured
                    // culture.
                    switch (time.Month)
                    {
                        case 1: monthName = "January"; break;
                        case 2: monthName = "February"; break;
                        case 3: monthName = "March"; break;
                        case 4: monthName = "April"; break;
                        case 5: monthName = "May"; break;
                        case 6: monthName = "June"; break;
                        case 7: monthName = "July"; break;
                        case 8: monthName = "August"; break;
                        case 9: monthName = "September"; break;
                        case 10: monthName = "October"; break;
                        case 11: monthName = "November"; break;
                        case 12: monthName = "December"; break;
                    }
                    path = string.Format("{0}{1}\\", path, monthName);
                    break;
                case MonthFolders.Digit:
                    path = string.Format("{0}{1}\\", path, time.Month.ToString());
                    break;
                case MonthFolders.TwoDigit:
                    path = string.Format("{0}{1:MM}\\", path, time);
                    break;
            }

            switch (writerCfg.DayFolders)
            {
                case DayFolders.Digit:
                    path = string.Format("{0}{1}\\", path, time.Day.ToString());
                    break;
                case DayFolders.TwoDigit:
                    path = string.Format("{0}{1:dd}\\", path, time);
                    break;
            }

            // Creates every missing level of the path and does nothing if it already exists.
            Directory.CreateDirectory(path);

            try
            {
                // An empty format is thrown into the catch so that it takes the same fallback as
                // an invalid format string.
                if (string.IsNullOrEmpty(writerCfg.FileNameFormat))
                {
                    throw new Exception();
                }
                return path + string.Format(writerCfg.FileNameFormat, time);
            }
            catch
            {
                // Fallback name has minute resolution, so batches ending in the same minute are
                // appended to the same file.
                return string.Format("{0}{1:yyMMdd-HHmm}.txt", path, time);
            }
        }

        public IOperation ProcessResultsOp(Batch batch)
        {
            this.batch = batch;

            return this;
        }

        public void Start()
        {
            // The thread culture is switched only while writing, so numbers and dates are
            // formatted in the configured culture, then restored.
            CultureInfo initialCulture = Thread.CurrentThread.CurrentCulture;
            if (writerCfg.Culture != Culture.system)
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(writerCfg.Culture.ToString());
            }

            // Both destinations are attempted; a failure on the first does not stop the second,
            // and WriteRslts skips an empty path.
            anyError = false;
            WriteRslts(batch, writerCfg.DestinationPath);
            WriteRslts(batch, writerCfg.DestinationPath2);

            Thread.CurrentThread.CurrentCulture = initialCulture;
        }

        public Event Run()
        {
            return anyError ? Event.ErrorProcessingResults : Event.ResultsWritten;
        }

        public void Stop() { }

        private void WriteRslts(Results.Entities.Batch batch, string destination)
        {
            if (!string.IsNullOrEmpty(destination))
            {
                // Starts as StreamWriter.Null so the finally block can always call Close, even
                // when opening the file throws.
                StreamWriter wrtr = StreamWriter.Null;
                try
                {
                    // AppendText creates the file or appends to it, keeping earlier batches
                    // already in it.
                    wrtr = File.AppendText(GetFilename(destination, batch.EndTime));
                    WriteRsltsEx(batch, wrtr);
                    log.WarnFormat(
                       "Batch {0} written by {1} to file {2}", batch.BatchNr, Name, destination);
                }
                catch (Exception ex)
                {
                    anyError = true;
                    log.Error(string.Format(
                       "Error writing batch {0} by {1} to file {2}",
                       batch.BatchNr, Name, destination), ex);
                }
                finally
                {
                    wrtr.Close();
                }
            }
        }

        private void WriteRsltsEx(Results.Entities.Batch batch, StreamWriter wrtr)
        {
            // The header is written only when configured, but a line break always follows it.
            if (!string.IsNullOrEmpty(writerCfg.Header))
            {
                wrtr.Write(header);
            }
            wrtr.WriteLine();

            // With an empty batch the captions are still written, each with an empty value.
            string[] cItem = new string[commonItems.Count];
            string[] itemVal = new string[commonItems.Count];

            int n = 0;
            foreach (var spec in commonItems)
            {
                cItem[n] = spec.Caption;
                itemVal[n] = (batch.WaterMeters.Count > 0) ? spec.Print(batch.WaterMeters[0]) : string.Empty;
                n++;
            }

            // Each value starts three columns after the longest caption; captions of lengths 4 and
            // 8 get 7 and 3 padding spaces.
            int mxWidth = 0;
            foreach (var item in cItem)
            {
                if (item.Length > mxWidth)
                {
                    mxWidth = item.Length;
                }
            }

            for (int i = 0; i < Math.Min(cItem.Length, itemVal.Length); i++)
            {
                wrtr.Write(cItem[i]);
                wrtr.Write(new string(' ', mxWidth - cItem[i].Length + 3));
                wrtr.WriteLine(itemVal[i]);
            }

            foreach (var wm in batch.WaterMeters)
            {
                WriteWM(wrtr, wm);
            }

            if (!string.IsNullOrEmpty(writerCfg.Footer))
            {
                wrtr.Write(footer);
            }
        }

        /// <summary>
        /// Writes a title line naming the meter position and serial numbers, then a dash-framed
        /// table of test results built in two passes: column widths are measured first, then the
        /// rows are written.
        /// </summary>
        private void WriteWM(StreamWriter wr, WaterMeter wm)
        {
            wr.WriteLine();
            wr.Write(string.Format("{0} {1}", Strings.Water_Meter, wm.WMPosition));
            // Compound meters list main and auxiliary serial numbers separately; any empty serial
            // number is left out.
            if (!wm.Compound())
            {
                if (!string.IsNullOrEmpty(wm.SerialNr))
                {
                    wr.Write(string.Format(",  {0} {1}", Strings.SerialNr, wm.SerialNr));
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(wm.SerialNr))
                {
                    wr.Write(string.Format(",  {0} {1}", Strings.Main_WM_SerialNr, wm.SerialNr));
                }
                if (!string.IsNullOrEmpty(wm.SerialNrAux))
                {
                    wr.Write(string.Format(",  {0} {1}", Strings.Aux_WM_SerialNr, wm.SerialNrAux));
                }
            }
            wr.WriteLine();

            int[] itemWidth = new int[testItems.Count];

            int width = 0;
            for (int j = 0; j < testItems.Count; j++)
            {
                // init itemWidth[j] with width of caption
                itemWidth[j] = ElSpaces(testItems[j].Caption).Length;

                // update itemWidth[j] with width of values
                foreach (var rslt in wm.RegularMeterTestRslts())
                {
                    if (rslt != null)
                    {
                        if (rslt.Publish() == Publish.Yes)
                        {
                            var rsltVal = testItems[j].Print(wm, rslt.Name());
                            // A value with exactly one '|' keeps only the part before it; any
                            // other value is used whole.
                            var arr = rsltVal.Split('|');
                            if (arr.Length == 2)
                            {
                                rsltVal = arr[0];
                            }
                            // Widths are measured after ElSpaces, so they match what is printed
                            // when spaces are removed.
                            int lv = ElSpaces(rsltVal).Length;
                            if (lv > itemWidth[j])
                            {
                                itemWidth[j] = lv;
                            }
                        }
                    }
                }
                width += itemWidth[j];
            }
            // Adds three padding columns per gap between columns; widths 5, 8 and 4 give 17 + 6 =
            // 23 dashes. With no items the sum is -3, which is clamped to 0.
            width += 3 * (testItems.Count - 1);
            if (width < 0)
            {
                width = 0;
            }

            string dash = new string('-', width);
            wr.WriteLine(dash);

            for (int i = 0; i < testItems.Count; i++)
            {
                string tiCap = ElSpaces(testItems[i].Caption);
                wr.Write(tiCap);
                if (i < testItems.Count - 1)
                {
                    if (!writerCfg.EliminateSpaces)
                    {
                        // Padding is written only when spaces are kept; otherwise columns are
                        // divided by separatorStr alone.
                        wr.Write(new string(' ', itemWidth[i] - testItems[i].Caption.Length + 3));
                    }
                    wr.Write(separatorStr);
                }
                else
                {
                    // The last column ends the line, so no trailing separator is written.
                    wr.WriteLine();
                }
            }

            wr.WriteLine(dash);

            // Rows are written only for published pilot results, while widths were measured over
            // every published result, so a column can be wider than any value printed in it.
            foreach (var rslt in wm.RegularMeterTestRslts())
            {
                if (rslt != null)
                {
                    if (rslt.IsPilotRslt())
                    {
                        if (rslt.Publish() == Publish.Yes)
                        {
                            for (int j = 0; j < testItems.Count; j++)
                            {
                                string rsltVal = testItems[j].Print(wm, rslt.Name());
                                var arr = rsltVal.Split('|');
                                if (arr.Length == 2)
                                {
                                    rsltVal = arr[0];
                                }
                                string rv = ElSpaces(rsltVal);
                                wr.Write(rv);
                                if (j < testItems.Count - 1)
                                {
                                    if (!writerCfg.EliminateSpaces)
                                    {
                                        wr.Write(new string(' ', itemWidth[j] - rsltVal.Length + 3));
                                    }
                                    wr.Write(separatorStr);
                                }
                                else
                                {
                                    wr.WriteLine();
                                }
                            }
                        }
                    }
                }
            }

            // Closes the table; the caller writes the footer after the last meter.
            wr.WriteLine(dash);
        }
    }
}
