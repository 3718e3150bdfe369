/*
 * Writes a batch of water meter test results as a fixed-width text report, appended to a dated
 * file under one or two destination folders. The constructor keeps the WriterCfg, and Initialize
 * runs ApplyConfig, which derives the separator string, the header and footer text and the fixed
 * item specs; Initialize must run before Start, since WriteRsltsEx reads those derived fields. A
 * caller hands over a batch through ProcessResultsOp, then calls Start to write it under the
 * configured culture, and Run to read back an event that says whether any write failed.
 * Configuration updates arrive through the static CfgChangeHandler event: each subscribed instance
 * copies matching settings into its own config and reruns ApplyConfig.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Resources;
using System.Globalization;
using System.Threading;
using Common;
using Config;
using Rslt = Results;
using RsltEnt = Results.Entities;

namespace MELSAVIA.Rig.Output.FileWriters.Alvovia
{
    public class Writer : ComponentBase, IOperation, GenericDevices.IResultsWriter, GenericDevices.IResultsProcessor
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Writer));

        /// <summary>
        /// Holds the cfg passed to the constructor when it is a WriterCfg; the change handler
        /// updates this same object in place rather than replacing it.
        /// </summary>
        readonly WriterCfg writerCfg = null;
        /// <summary>
        /// This field and the ones down to footer are derived by ApplyConfig from writerCfg and
        /// rebuilt on every accepted config change.
        /// </summary>
        string separatorStr = null;
        string header = null;
        IList<Rslt.WMeterRsltItemSpec> commonItems = null;
        IList<Rslt.WMeterRsltItemSpec> testItems = null;
        string footer = null;

        /// <summary>
        /// Set by ProcessResultsOp and read by Start, so Start writes whichever batch was handed
        /// over last.
        /// </summary>
        Rslt.Entities.Batch batch = null;
        /// <summary>
        /// Reset at the beginning of Start and set by WriteRslts when either destination fails; Run
        /// turns it into the result event.
        /// </summary>
        bool anyError = false;

        public override string ToString()
        {
            return String.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        public Writer()
        {
        }

        public Writer(MELSAVIA.Rig.Generic.IComponentCfg cfg) : base(cfg)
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
            // Unknown enum values fall back to no separator, the same as Separator.None.
            switch (writerCfg.Separator)
            {
                case Separator.None:
                    separatorStr = String.Empty;
                    break;
                case Separator.Space:
                    separatorStr = " ";
                    break;
                case Separator.Tabulator:
                    separatorStr = "\t";
                    break;
                case Separator.Comma:
                    separatorStr = ",";
                    break;
                case Separator.Semicolon:
                    separatorStr = ";";
                    break;
                default:
                    separatorStr = String.Empty;
                    break;
            }

            // Each "~" in the configured header becomes a line break, so "Line A~Line B" prints as
            // two lines.
            header = String.IsNullOrEmpty(writerCfg.Header) ? String.Empty : writerCfg.Header.Replace("~", Environment.NewLine);

            // The spec strings are parsed by WMeterRsltItemSpec.FromStrArray; WriteRsltsEx uses
            // only each spec's Caption and its Print output for the first meter.
            commonItems = Rslt.WMeterRsltItemSpec.FromStrArray(new string[] 
            {
                "72~Date / Time~~None~: {0:yyyy/MM/dd}  / {0:HH:mm}                        Page : 1/1~~0~Left",
                "50~Watermeter Type~~None~: {0}~~0~Left", 
                "64~Device No~~None~: {0}~~0~Left", 
                "66~Personal~~None~: {0}~~0~Left"
            });

            // The order of these specs must match the twelve widths in the offsets array and the
            // hard-coded column titles in WriteRsltsEx; printing stops at the shorter of the two
            // lists.
            testItems = Rslt.WMeterRsltItemSpec.FromStrArray(new string[]
            {
                "1~Test~~None~~~0~Left", 
                "258~Met. t.~~None~~~0~Left",
                "257~Fl.~~None~~~0~Left",
                "25~Dev. [%]~~Pct~~~0~Left",
                "202~Flow [m3/h]~~m3ph~~F6~0~Left",
                "14~Test time [s]~~s~~F1~0~Left",
                "16~T1 [°C]~~C~~F1~0~Left",
                "17~T2 [°C]~~C~~F1~0~Left",
                "5~Density [kg/m3]~~kgpm3~~F3~0~Left",
                "131~Mass [kg]~~kg~~F3~0~Left",
                "19~Pressure [MPa]~~MPa~~F2~0~Left",
                "229~Volume [L]~~l~~F4~0~Left"
            });
            
            footer = String.IsNullOrEmpty(writerCfg.Footer) ? String.Empty : writerCfg.Footer.Replace("~", Environment.NewLine);
        }

        /// <summary>
        /// Static, so one event is shared by every Writer instance; each subscriber filters the
        /// arguments by its own Name.
        /// </summary>
        public static event EventHandler<CfgChangeArgs> CfgChangeHandler;

        /// <summary>
        /// An exception from a handler is logged and not rethrown; because a multicast delegate
        /// stops at the first exception, handlers later in the list are not called in that case.
        /// </summary>
        public static void OnCfgChange(Object sender, CfgChangeArgs args)
        {
            if (CfgChangeHandler == null) return;
            try
            {
                CfgChangeHandler(sender, args);
            }
            catch (Exception ex)
            {
                log.Error("CfgChangeHandler(...) failed", ex);
            }
        }

        /// <summary>
        /// Each call adds another subscription, so calling it twice makes every change apply twice;
        /// the lambda is never removed from the static event.
        /// </summary>
        public override void StartChangeHandler()
        {
            CfgChangeHandler += (sender, args) =>
            {
                WriterCfg newCfg = args.Cfg as WriterCfg;
                // Only a WriterCfg carrying this writer's Name and the CfgChange command is
                // applied; anything else is ignored.
                if ((newCfg != null)
                    && (newCfg.Name.Equals(Name))
                    && (args.Command == CfgChangeCmd.CfgChange))
                {
                    // Values are copied field by field into the existing config object; Name,
                    // MetersKind and SaveGoodOnly are not copied.
                    writerCfg.DestinationPath = newCfg.DestinationPath;
                    writerCfg.DestinationPath2 = newCfg.DestinationPath2;
                    writerCfg.YearFolders = newCfg.YearFolders;
                    writerCfg.MonthFolders = newCfg.MonthFolders;
                    writerCfg.DayFolders = newCfg.DayFolders;
                    writerCfg.FileNameFormat = newCfg.FileNameFormat;
                    writerCfg.Culture = newCfg.Culture;
                    writerCfg.Separator = newCfg.Separator;
                    writerCfg.EliminateSpaces = newCfg.EliminateSpaces;
                    writerCfg.Header = newCfg.Header;
                    writerCfg.CommonItems = newCfg.CommonItems;
                    writerCfg.SelectedItems = newCfg.SelectedItems;
                    writerCfg.Footer = newCfg.Footer;
                    
                    // The derived strings must be rebuilt here, or the new separator, header and
                    // footer would not take effect until the next Initialize.
                    ApplyConfig();
                }
            };
        }

        /// <summary>
        /// Returns the item with every space removed when EliminateSpaces is set, otherwise
        /// unchanged.
        /// </summary>
        private string ElSpaces(string item)
        {
            if (writerCfg.EliminateSpaces) return item.Replace(" ", String.Empty);
            return item;
        }

        private string GetFilename(string destinationPath, DateTime time)
        {
            // The destination is used as a plain prefix, so it needs its own trailing backslash;
            // without one, the first date folder would be joined onto the last folder name.
            string path = destinationPath;

            switch (writerCfg.YearFolders)
            {
                case YearFolders.TwoDigit:
                    path = String.Format("{0}{1:yy}\\", path, time);
                    break;
                case YearFolders.FourDigit:
                    path = String.Format("{0}{1:yyyy}\\", path, time);
                    break;
            }
 
            switch (writerCfg.MonthFolders)
            {
                case MonthFolders.Name:
                    // Month names are written out here, so the folder name does not follow the
                    // thread culture that Start may have set.
                    switch(time.Month)
                    {
                        case 1:     path = String.Format("{0}{1}\\", path, "January"); break;
                        case 2:     path = String.Format("{0}{1}\\", path, "February"); break;
                        case 3:     path = String.Format("{0}{1}\\", path, "March"); break;
                        case 4:     path = String.Format("{0}{1}\\", path, "April"); break;
                        case 5:     path = String.Format("{0}{1}\\", path, "May"); break;
                        case 6:     path = String.Format("{0}{1}\\", path, "June"); break;
                        case 7:     path = String.Format("{0}{1}\\", path, "July"); break;
                        case 8:     path = String.Format("{0}{1}\\", path, "August"); break;
                        case 9:     path = String.Format("{0}{1}\\", path, "September"); break;
                        case 10:    path = String.Format("{0}{1}\\", path, "October"); break;
                        case 11:    path = String.Format("{0}{1}\\", path, "November"); break;
                        case 12:    path = String.Format("{0}{1}\\", path, "December"); break;
                    }
                    break;
                case MonthFolders.Digit:
                    // Digit gives no leading zero: month 3 and day 7 give "3\7\", while TwoDigit
                    // gives "03\07\".
                    path = String.Format("{0}{1}\\", path, time.Month.ToString());
                    break;
                case MonthFolders.TwoDigit:
                    path = String.Format("{0}{1:MM}\\", path, time);
                    break;
            }

            switch (writerCfg.DayFolders)
            {
                case DayFolders.Digit:
                    path = String.Format("{0}{1}\\", path, time.Day.ToString());
                    break;
                case DayFolders.TwoDigit:
                    path = String.Format("{0}{1:dd}\\", path, time);
                    break;
            }

            // Creates every missing level of the path and does nothing if it already exists, so
            // the file can be opened right after.
            Directory.CreateDirectory(path);

            try
            {
                // An empty format is forced into the fallback by throwing; an invalid format
                // string fails in String.Format and reaches the same fallback, a name of date
                // digits, a dash, hours, minutes and ".txt".
                if (String.IsNullOrEmpty(writerCfg.FileNameFormat)) throw new Exception();
                return path + String.Format(writerCfg.FileNameFormat, time);
            }
            catch
            {
                return String.Format("{0}{1:yyMMdd-HHmm}.txt", path, time);
            }
        }

        /// <summary>
        /// Returns this writer as the operation, so the caller then runs Start, Run and Stop on the
        /// same instance.
        /// </summary>
        public IOperation ProcessResultsOp(Rslt.Entities.Batch batch)
        {
            this.batch = batch;
            return this;
        }

        public void Start()
        {
            // The culture changes how numbers are written with "F2" and similar formats, for
            // example a comma instead of a point as the decimal mark; the thread's culture is put
            // back at the end of Start.
            CultureInfo oldCulture = Thread.CurrentThread.CurrentCulture;
            if (!(writerCfg.Culture == Culture.system))
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(writerCfg.Culture.ToString());
            }
            anyError = false;
            // The same batch goes to both destinations; a failure at the first one does not stop
            // the second.
            WriteRslts(batch, writerCfg.DestinationPath);
            WriteRslts(batch, writerCfg.DestinationPath2);
            Thread.CurrentThread.CurrentCulture = oldCulture;
        }
        public Event Run()
        {
            // No work is done here; it only reports the outcome of the last Start.
            return anyError ? Event.ErrorProcessingResults : Event.ResultsWritten;
        }
        public void Stop() { }

        private void WriteRslts(RsltEnt.Batch batch, string destination)
        {
            // An empty or missing batch writes nothing and leaves anyError false; an empty
            // destination is skipped, which is how an empty DestinationPath2 turns the second copy
            // off.
            if ((batch == null) || (batch.WaterMeters == null) || (batch.WaterMeters.Count <= 0)) return;
            if (!String.IsNullOrEmpty(destination))
            {
                // Starting from StreamWriter.Null lets the finally block call Close even when
                // opening the file fails.
                StreamWriter wrtr = StreamWriter.Null;
                try
                {
                    // AppendText creates the file or appends to it, so batches whose file names
                    // come out equal end up in one file, one after another.
                    wrtr = File.AppendText(GetFilename(destination, batch.EndTime));
                    WriteRsltsEx(batch, wrtr);
                    log.WarnFormat("Batch {0} written by {1} to file {2}", batch.BatchNr, Name, destination);
                }
                catch
                {
                    anyError = true;
                    log.ErrorFormat("Error writing batch {0} by {1} to file {2}", batch.BatchNr, Name, destination);
                }
                finally
                {
                    wrtr.Close();
                }
            }
        }

        private void WriteRsltsEx(RsltEnt.Batch batch, StreamWriter wrtr)
        {
            String addItem;

            // first non-null meter
            RsltEnt.WaterMeter mtr = null;
            // The first non-null meter supplies the common values, the per-test rows and the
            // producer; if there is none, nothing is written at all, not even the header.
            foreach (RsltEnt.WaterMeter mtr_ in batch.WaterMeters) { if (mtr_ != null) { mtr = mtr_; break; } }
            if (mtr == null) { return; }

            // The raw config is checked, but the header written is the one ApplyConfig already
            // processed.
            if (!String.IsNullOrEmpty(writerCfg.Header))
            {
                wrtr.Write(header);
            }
            wrtr.WriteLine();
            // print items

            // 1st step: get data ready
            string[] items = new string[commonItems.Count]; // image of items with raw captions of items
            string[] itemVals = new string[commonItems.Count]; // image of items with their printed values
            int i = 0;
            foreach (Rslt.WMeterRsltItemSpec testItem in commonItems)
            {
                items[i] = testItem.Caption;
                itemVals[i] = testItem.Print(mtr);
                i++;
            }

            // 2nd step: compose lines aligned by the longest caption
            int al = 0;
            // Each caption is padded to the longest caption plus 3 spaces, so all values start in
            // one column: with captions of 9 and 15 characters, al is 15, and the shorter caption
            // gets 9 spaces while the longer one gets 3.
            foreach (String s in items) { if (s.Length > al) { al = s.Length; } }
            for (int j = 0; j < Math.Min(items.Length, itemVals.Length); j++)
            {
                wrtr.Write(items[j]);
                // With EliminateSpaces set, no padding is written, so only the separator stands
                // between a caption and its value.
                if (!writerCfg.EliminateSpaces)
                {
                    wrtr.Write(new string(' ', al - items[j].Length + 3)); // +3 due to ': ' and extra one
                }
                wrtr.Write(separatorStr);
                wrtr.WriteLine(itemVals[j]);
            }

            wrtr.WriteLine();
            wrtr.WriteLine("Test       Met. Fl.    Dev.     Flow     Test time     T1      T2        Density    Mass         Pressure Volume");
            wrtr.WriteLine("            t.         [%]      [m3/h]       [s]      [°C]    [°C]       [kg/m3]    [kg]         [MPa]    [L]");
            wrtr.WriteLine("------------------------------------------------------------------------------------------------------------------");

            // test deviations
            addItem = null; // to use as helper string
            // Counts down once for each published test, stopping at zero; what remains is the
            // number of empty columns to pad later so that each section keeps its width. For
            // example, 3 published tests leave 2, and 5 or more leave 0.
            int addY = 5;
            // Column widths for the twelve test items; each cell is padded to its width, but with
            // at least one space, so a 14-character value in a width of 12 gets one space and
            // pushes every later column to the right.
            int[] offsets = new int[] { 11, 5, 6, 9, 12, 12, 8, 11, 10, 15, 8, 1 };
            foreach (RsltEnt.TestRslt testRslt in batch.RegularTestRslts())
            {
                if (testRslt.Publish() == Publish.Yes)
                {
                    for (int k = 0; k < Math.Min(testItems.Count, offsets.Length); k++)
                    {
                        // Prints the item for the named test of the first meter; the printed text
                        // is kept in addItem to work out its padding.
                        wrtr.Write(addItem = testItems[k].Print(mtr, testRslt.Name()));
                        for (int j = 0; j < Math.Max(1, offsets[k] - addItem.Length); j++)
                        {
                            wrtr.Write(' ');
                        }
                    }
                    wrtr.WriteLine();
                    wrtr.WriteLine();
                    if (addY > 0) addY--;
                }
            }
            wrtr.WriteLine();
            wrtr.WriteLine();
            wrtr.WriteLine("------------------------------------------------------------------------------------------------------------------------------------------------");
            wrtr.WriteLine("No  | Prod. No  | Initial Volume   [L]                  |           End Volume       [L]        |            Deviation [%]         |Sen| Result.");
            wrtr.WriteLine("------------------------------------------------------------------------------------------------------------------------------------------------");

            // These 18 blanks match each meter row's prefix: 1 space, the position padded to 3,
            // and the serial number padded to 14.
            wrtr.Write("                  "); // 18 blanks
            // Three passes give the name headings for the initial volume, end volume and deviation
            // sections; the widths 8, 8 and 7 match the cell widths used for those sections in the
            // meter rows.
            for (int phase = 0; phase < 3; phase++)
            {
                // write names of tests of this stage
                foreach (RsltEnt.TestRslt testRslt in batch.RegularTestRslts())
                {
                    if (testRslt.Publish() == Publish.Yes)
                    {
                        wrtr.Write(addItem = testRslt.Name());
                        for (int j = 0; j < Math.Max(1, ((phase < 2) ? 8 : 7) - addItem.Length); j++) { wrtr.Write(' '); }
                    }
                }
                // Writes a dash placeholder for each of the up to five test columns that have no
                // published test.
                for (int j = 0; j < addY; j++)
                {
                    wrtr.Write("-       ");
                }
            }
            wrtr.WriteLine();
            wrtr.WriteLine("------------------------------------------------------------------------------------------------------------------------------------------------");

            // print all water meters in defined positions
            foreach (RsltEnt.WaterMeter mtr_ in batch.WaterMeters)
            {
                if (mtr_ != null)
                {
                    // insert to prolog of line
                    wrtr.Write(' ');
                    wrtr.Write(addItem = mtr_.WMPosition.ToString());
                    for (int j = 0; j < Math.Max(1, 3 - addItem.Length); j++) { wrtr.Write(' '); }
                    wrtr.Write(addItem = mtr_.SerialNr); // serial number
                    for (int j = 0; j < Math.Max(1, 14 - addItem.Length); j++) { wrtr.Write(' '); }

                    // volume initial
                    foreach (RsltEnt.MeterTestRslt testRslt in mtr_.RegularMeterTestRslts())
                    {
                        if (testRslt.Publish() == Publish.Yes)
                        {
                            wrtr.Write(addItem = testRslt.VolumeStart.ToString("F2"));
                            for (int j = 0; j < Math.Max(1, 8 - addItem.Length); j++) { wrtr.Write(' '); }
                        }
                    }
                    // Blank cells for the missing test columns, so that the end volume section
                    // starts below its heading.
                    for (int j = 0; j < addY; j++) { wrtr.Write("        "); } // column of sum

                    // volume end
                    foreach (RsltEnt.MeterTestRslt testRslt in mtr_.RegularMeterTestRslts())
                    {
                        if (testRslt.Publish() == Publish.Yes)
                        {
                            wrtr.Write(addItem = testRslt.VolumeEnd.ToString("F2"));
                            for (int j = 0; j < Math.Max(1, 8 - addItem.Length); j++) { wrtr.Write(' '); }
                        }
                    }
                    for (int j = 0; j < addY; j++) { wrtr.Write("        "); } // column of sum

                    // err
                    foreach (RsltEnt.MeterTestRslt testRslt in mtr_.RegularMeterTestRslts())
                    {
                        if (testRslt.Publish() == Publish.Yes)
                        {
                            wrtr.Write(addItem = testRslt.Error.ToString("F2"));
                            for (int j = 0; j < Math.Max(1, 7 - addItem.Length); j++) { wrtr.Write(' '); }
                        }
                    }
                    // The deviation cells are 7 characters wide, one less than the volume cells.
                    for (int j = 0; j < addY; j++) { wrtr.Write("       "); }

                    // result
                    wrtr.Write("      ");
                    // A meter that has not passed is marked "Not suitable".
                    wrtr.Write(mtr_.Passed ? "OK" : "Not suitable");
                    wrtr.WriteLine();
                }
            }
            wrtr.WriteLine("------------------------------------------------------------------------------------------------------------------------------------------------");
            wrtr.WriteLine();
            wrtr.Write("Producer:   ");
            // The producer comes from the first meter only, and the legend is padded to start
            // after a field of at least 30 characters.
            wrtr.Write(addItem = mtr.WaterMeterData.Producer);
            for (int j = 0; j < Math.Max(1, 30 - addItem.Length); j++) { wrtr.Write(' '); }
            wrtr.WriteLine("Explanation :");
            wrtr.WriteLine("                                                     M - Mass Method");
            wrtr.WriteLine("                                                     V - Volumetric Method");
            wrtr.WriteLine("                                                     P - Start / Stop");
            wrtr.WriteLine("                                                     F - Flow start");
            wrtr.WriteLine("                                                     S - Synchro");
            wrtr.WriteLine("                                                     C - Count imp.");
            wrtr.WriteLine();
            wrtr.WriteLine("-------------------------------------------------------------------------");
            if (!String.IsNullOrEmpty(writerCfg.Footer))
            {
                wrtr.Write(footer);
            }

            // Ends each report with a form feed, so reports appended to the same file print on
            // separate pages.
            wrtr.Write('\x0C'); // print form feed
        }
    }
}
