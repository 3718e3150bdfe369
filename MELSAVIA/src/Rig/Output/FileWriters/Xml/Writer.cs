/*
 * Writes each water meter of a finished batch as a small XML block, appended to a per-meter file
 * under a date-based folder tree, for up to two destination paths. The owner first hands over the
 * batch with ProcessResultsOp, then Start does all the writing, and Run reports whether any file
 * failed. Initialize caches the tags, header and item specs from the WriterCfg. A handler added by
 * StartChangeHandler copies new settings into that same WriterCfg and caches them again. The
 * thread culture is switched to the configured one only while writing.
 */
using Common;
using log4net;
using Results;
using Results.Entities;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Output.FileWriters.Xml
{
    public class Writer : ComponentBase, IOperation, IResultsWriter
    {
        private readonly WriterCfg writerCfg;
        /// <summary>
        /// Header text with each '~' already replaced by a line break; empty when the configured
        /// header is unset.
        /// </summary>
        private string header;
        private string rootTag;
        private string testTag;
        /// <summary>
        /// Parsed item specs, rebuilt by ApplyConfig from the string arrays in writerCfg.
        /// </summary>
        private IList <WMeterRsltItemSpec> commonItems;
        private IList <WMeterRsltItemSpec> testItems;
        private Batch batch;
        /// <summary>
        /// Cleared at each Start, set by WriteRslts when any meter file fails, and read by Run.
        /// </summary>
        private bool anyError;
        private static readonly ILog log = LogManager.GetLogger(typeof(Writer));
        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        public Writer() { }     // NOT to be called; lack of implementation of IComponent
        public Writer(IComponentCfg cfg) : base(cfg)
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
            rootTag     = writerCfg.RootTag;
            testTag     = writerCfg.TestTag;
            // '~' stands for a line break in the stored header, so 'A~B' becomes 'A', newline,
            // 'B'.
            header      = string.IsNullOrEmpty(writerCfg.Header) ? string.Empty : writerCfg.Header.Replace("~", Environment.NewLine);
            commonItems = WMeterRsltItemSpec.FromStrArray(writerCfg.CommonItems);
            testItems   = WMeterRsltItemSpec.FromStrArray(writerCfg.TestItems);
        }

        public static event EventHandler<CfgChangeArgs> CfgChangeHandler;
        /// <summary>
        /// Exceptions thrown by a handler are logged and not passed to the caller; handlers
        /// registered after the one that threw are not run for that call.
        /// </summary>
        public static void OnCfgChange(object sender, CfgChangeArgs args)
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
        public override void StartChangeHandler()
        {
            // Each writer adds its own handler to the static event. It acts only on a CfgChange
            // command whose WriterCfg has this writer's Name. Calling this twice adds a second
            // handler.
            CfgChangeHandler += delegate(object sender, CfgChangeArgs args)
            {
                var newCfg = args.Cfg as WriterCfg;
                if (newCfg != null &&       //Not null
                    newCfg.Name.Equals(Name) &&    //My config
                    args.Command == CfgChangeCmd.CfgChange)     //Config to be changed
                {
                    // Values are copied into the existing writerCfg object instead of replacing
                    // it, and Name, ParentName and MetersKind keep their old values.
                    writerCfg.DestinationPath      = newCfg.DestinationPath;
                    writerCfg.DestinationPath2     = newCfg.DestinationPath2;          
                    writerCfg.YearFolders          = newCfg.YearFolders;               
                    writerCfg.MonthFolders         = newCfg.MonthFolders;              
                    writerCfg.DayFolders           = newCfg.DayFolders;                
                    writerCfg.FileNameFormat       = newCfg.FileNameFormat;
                    writerCfg.Culture              = newCfg.Culture;
                    writerCfg.Header               = newCfg.Header;
                    writerCfg.RootTag              = newCfg.RootTag;
                    writerCfg.TestTag              = newCfg.TestTag;
                    writerCfg.CommonItems          = newCfg.CommonItems;
                    writerCfg.TestItems            = newCfg.TestItems;
                    // Needed because header, tags and item lists are cached in fields and would
                    // otherwise keep the old settings.
                    ApplyConfig();
                }
            };
        }
        
        /// <summary>
        /// Appends optional year, month and day folders to destinationPath, creates them, then adds
        /// the file name. For example, FourDigit, Digit and TwoDigit in month 3 on day 5 add the
        /// year, then \3\05\. Enum values not matched by any case add no folder.
        /// </summary>
        string GetFilename(string destinationPath, DateTime time, int wmPosition)
        {
            // Folders are appended without a separator, so destinationPath needs a trailing
            // backslash, as the default has.
            string path = destinationPath;
            switch (writerCfg.YearFolders)
            {
                case YearFolders.TwoDigit:
                    path = string.Format(@"{0}{1:yy}\", path, time);
                    break;
                case YearFolders.FourDigit:
                    path = string.Format(@"{0}{1:yyyy}\", path, time);
                    break;
            }
            switch (writerCfg.MonthFolders)
            {
                case MonthFolders.Name:
                    // Month names are always English, whatever the Culture setting.
                    path = string.Format(@"{0}{1}\", path, time.Month == 1 ? "January" :
                                                            time.Month == 2 ? "February" :
                                                            time.Month == 3 ? "March" :
                                                            time.Month == 4 ? "April" :
                                                            time.Month == 5 ? "May" :
                                                            time.Month == 6 ? "June" :
                                                            time.Month == 7 ? "July" :
                                                            time.Month == 8 ? "August" :
                                                            time.Month == 9 ? "September" :
                                                            time.Month == 10 ? "October" :
                                                            time.Month == 11 ? "November" :
                                                            "December");
                    break;
                case MonthFolders.Digit:
                    path = string.Format(@"{0}{1}\", path, time.Month);
                    break;
                case MonthFolders.TwoDigit:
                    path = string.Format(@"{0}{1:MM}\", path, time);
                    break;
            }
            switch (writerCfg.DayFolders)
            {
                case DayFolders.Digit:
                    path = string.Format(@"{0}{1}\", path, time.Day);
                    break;
                case DayFolders.TwoDigit:
                    path = string.Format(@"{0}{1:dd}\", path, time);
                    break;
            }
            Directory.CreateDirectory(path);

            // The configured format gets the time as {0} and the meter position as {1}. When it is
            // empty or string.Format throws, the name yyMMdd-HHmm-NN.xml is used instead, so
            // position 7 at 14:07 ends in -1407-07.xml.
            try   {
                if (string.IsNullOrEmpty(writerCfg.FileNameFormat)) throw new Exception();
                return path + string.Format(writerCfg.FileNameFormat, time, wmPosition);
            }
            catch {
                return string.Format("{0}{1:yyMMdd-HHmm}-{2:D2}.xml", path, time, wmPosition);
            }
        }

        /// <summary>
        /// Only stores the batch; the writing happens in Start, so this call has to come first.
        /// </summary>
        public IOperation ProcessResultsOp(Batch batch)
        {
            this.batch   = batch;
            return this;
        }
        public void Start()
        {
            var ci = Thread.CurrentThread.CurrentCulture;
            // The enum member's name is passed to CultureInfo, so each member other than system
            // must be a valid culture name. The culture changes how dates and numbers are
            // formatted in the output.
            if (writerCfg.Culture != MELSAVIA.Rig.Output.Culture.system)
                Thread.CurrentThread.CurrentCulture = new CultureInfo(writerCfg.Culture.ToString());

            anyError = false;
            // An empty second path is skipped inside WriteRslts.
            WriteRslts(batch, writerCfg.DestinationPath);
            WriteRslts(batch, writerCfg.DestinationPath2);
            Thread.CurrentThread.CurrentCulture = ci;
        }
        public Event Run()
        {
            // Reflects only the most recent Start.
            return anyError ? Event.ErrorProcessingResults : Event.ResultsWritten;
        }
        public void Stop() { }

        private void WriteRslts(Batch batch, string destination)
        {
            if (string.IsNullOrEmpty(destination)) return;
            
            // AppendText adds to an existing file, so writing the same batch twice leaves two root
            // elements in that meter's file.
            foreach (WaterMeter wm in batch.WaterMeters)
            {
                // StreamWriter.Null gives the finally block something to close even when opening
                // the file failed.
                StreamWriter wr = StreamWriter.Null;
                try
                {
                    wr = File.AppendText(GetFilename(destination, batch.EndTime, wm.WMPosition));
                    WriteWM(wr, wm);
                    log.WarnFormat("Batch {0}/watermeter {1} written by {2} to file {3}", batch.BatchNr, wm.WMPosition, Name, destination);
                }
                catch
                {
                    anyError = true;
                    log.ErrorFormat("Error writing batch {0}/watermeter {1} by {2} to file {3}", batch.BatchNr, wm.WMPosition, Name, destination);
                }
                finally { wr.Close(); }
            }
        }

        /// <summary>
        /// Writes the header, then the root element. The root holds one child per common item, then
        /// one test element per published regular test result, each holding one child per test
        /// item.
        /// </summary>
        private void WriteWM(StreamWriter wr, WaterMeter wm)
        {
            // The raw config value is tested, but the cached header built from it by ApplyConfig
            // is what gets written.
            if (!string.IsNullOrEmpty(writerCfg.Header))
                wr.Write(header);
            wr.WriteLine(string.Format("<{0}>", rootTag));
            foreach (var item in commonItems)
            {
                var str = item.Print(wm);
                // When the printed value contains exactly one '|', only the part before it is
                // written, so '12.5|x' becomes '12.5'. Other values are written unchanged.
                var ss = str.Split('|');
                if (ss.Length == 2) str = ss[0];
                wr.WriteLine("    <{0}>{1}</{0}>", item.Caption, str);
            }
            foreach (var tstRslt in wm.RegularMeterTestRslts())
            {
                // Null results and results not marked for publishing are left out.
                if (tstRslt != null && tstRslt.Publish() == Publish.Yes)
                {
                    wr.WriteLine(string.Format("    <{0}>", testTag));
                    for (int i = 0; i < testItems.Count; i++)
                    {
                        var str = testItems[i].Print(wm, tstRslt.Name());
                        var ss = str.Split('|');
                        if (ss.Length == 2) str = ss[0];
                        wr.WriteLine("        <{0}>{1}</{0}>", testItems[i].Caption, str);
                    }
                    wr.WriteLine(string.Format("    </{0}>", testTag));
                }
            }
            wr.WriteLine(string.Format("</{0}>", rootTag));
        }
    }
}
