/*
 * Writes a finished batch of water meter results as XML text to one or two destination folders.
 * The host passes the batch to ProcessResultsOp, then calls Start, which writes it under the
 * configured culture, and then Run, which reports the outcome as an event. ApplyConfig caches the
 * tags, header and item specs from the config. It runs on Initialize and again whenever the shared
 * CfgChangeHandler event brings new settings for this writer's name.
 */
using System;
using Config.Entities;
using log4net;
using Results;
using Results.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Globalization;

namespace MELSAVIA.Rig.Output.FileWriters.XmlBatch
{
    public class Writer : ComponentBase, IOperation, IResultsWriter
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Writer));
        private readonly WriterCfg writerCfg;
        private string header;
        private string rootTag;
        private string meterTag;
        private string testTag;
        private IList<WMeterRsltItemSpec> commonItems;
        private IList<WMeterRsltItemSpec> meterItems;
        private IList<WMeterRsltItemSpec> testItems;
        private Batch batch;
        /// <summary>
        /// Reset at the start of each Start and set when a destination fails; one failure out of
        /// two paths is enough for Run to report an error.
        /// </summary>
        private bool anyError;

        public override string ToString()
        {
            return String.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        public Writer() { }

        public Writer(IComponentCfg cfg)
            : base(cfg)
        {
            // The as cast yields null for a config of another type, and ApplyConfig then fails on
            // first use, so the caller must pass a WriterCfg.
            this.writerCfg = cfg as WriterCfg;
            log.Warn(this.ToString());
        }

        public override void Initialize()
        {
            this.ApplyConfig();
        }

        private void ApplyConfig()
        {
            this.rootTag = this.writerCfg.RootTag;
            this.meterTag = this.writerCfg.MeterTag;
            this.testTag = this.writerCfg.TestTag;

            // Each "~" in the configured header stands for a line break, e.g. "A~B" becomes "A",
            // newline, "B"; a null or empty header becomes an empty string.
            this.header = String.IsNullOrEmpty(this.writerCfg.Header)
                ? String.Empty
            : this.writerCfg.Header.Replace("~", Environment.NewLine); 

            this.commonItems = WMeterRsltItemSpec.FromStrArray(this.writerCfg.CommonItems);
            this.meterItems = WMeterRsltItemSpec.FromStrArray(this.writerCfg.MeterItems);
            this.testItems = WMeterRsltItemSpec.FromStrArray(this.writerCfg.TestItems);
        }

        #region Config file change handling
        /// <summary>
        /// Static, so one event is shared by every Writer; each instance's handler filters by
        /// config name to pick up only its own changes.
        /// </summary>
        static public event EventHandler<CfgChangeArgs> CfgChangeHandler;

        public  static void OnCfgChange(object sender, CfgChangeArgs args)
        {
            if (CfgChangeHandler == null) return;

            try
            {
                // A multicast delegate runs its subscribers in turn and stops at the first one
                // that throws; that exception is logged here, and the remaining subscribers miss
                // this change.
                CfgChangeHandler.Invoke(sender, args);
            }
            catch (Exception e)
            {
                log.Error("CfgChangeHandler(...) failed", e);
            }
        }

        public override void StartChangeHandler()
        {
            // Copies the new values field by field into the existing writerCfg object rather than
            // replacing the reference, so Name, Factory and MetersKind stay as they were. It then
            // calls ApplyConfig so that the cached tags, header and item lists match the new
            // values.
            CfgChangeHandler += delegate(object sender, CfgChangeArgs args)
                {
                    WriterCfg cfg = args.Cfg as WriterCfg;
                    if (cfg != null && cfg.Name.Equals(Name))
                        if (args.Command == CfgChangeCmd.CfgChange)
                        {
                            this.writerCfg.DestinationPath = cfg.DestinationPath;
                            this.writerCfg.DestinationPath2 = cfg.DestinationPath2;
                            this.writerCfg.YearFolders = cfg.YearFolders;
                            this.writerCfg.MonthFolders = cfg.MonthFolders;
                            this.writerCfg.DayFolders = cfg.DayFolders;
                            this.writerCfg.FileNameFormat = cfg.FileNameFormat;
                            this.writerCfg.Culture = cfg.Culture;

                            this.writerCfg.Header = cfg.Header;
                            this.writerCfg.RootTag = cfg.RootTag;
                            this.writerCfg.MeterTag = cfg.MeterTag;
                            this.writerCfg.TestTag = cfg.TestTag;
                            this.writerCfg.CommonItems = cfg.CommonItems;
                            this.writerCfg.MeterItems = cfg.MeterItems;
                            this.writerCfg.TestItems = cfg.TestItems;
                            this.ApplyConfig();
                        }
                    return;
                };
        }
        #endregion

        #region IResultsWriter Members

        /// <summary>
        /// Builds destination plus optional year, month and day folders and creates them. With the
        /// defaults and an end time of 5 March 2024 14:07 the result is
        /// "C:\Melsavia\Results\Xml2024\3\5\240305-1407.xml". No separator is inserted after
        /// destinationPath, so the configured path has to end with "\" itself.
        /// </summary>
        private string GetFilename(string destinationPath, DateTime time)
        {
            string dir;

            dir = destinationPath;
            // Year, month and day folders are appended in that order, each ending in "\"; an
            // option value that no case handles adds no folder at that level.
            switch (this.writerCfg.YearFolders)
            {
                case YearFolders.TwoDigit:
                    dir = string.Format("{0}{1:yy}\\", dir, time);
                    break;
                case YearFolders.FourDigit:
                    dir = string.Format("{0}{1:yyyy}\\", dir, time);
                    break;
            }

            switch (this.writerCfg.MonthFolders)
            {
                case MonthFolders.Name:
                    string str;

                    // Month names are fixed English strings, whatever culture Start has set; the
                    // default branch is not reached because Month is always 1 to 12.
                    switch (time.Month)
                    {
                        case 1: str = "January"; break;
                        case 2: str = "February"; break;
                        case 3: str = "March"; break;
                        case 4: str = "April"; break;
                        case 5: str = "May"; break;
                        case 6: str = "June"; break;
                        case 7: str = "July"; break;
                        case 8: str = "August"; break;
                        case 9: str = "September"; break;
                        case 10: str = "October"; break;
                        case 11: str = "November"; break;
                        case 12: str = "December"; break;
                        default: str = "January"; break;
                    }
                    dir = string.Format("{0}{1}\\", dir, str);
                    break;
                case MonthFolders.Digit:
                    dir = string.Format("{0}{1}\\", dir, time.Month);
                    break;
                case MonthFolders.TwoDigit:
                    dir = string.Format("{0}{1:MM}\\", dir, time);
                    break;
            }

            switch (this.writerCfg.DayFolders)
            {
                case DayFolders.Digit:
                    dir = string.Format("{0}{1}\\", dir, time.Day);
                    break;
                case DayFolders.TwoDigit:
                    dir = string.Format("{0}{1:dd}\\", dir, time);
                    break;
            }
            // Creates every missing level of the path and does nothing if it already exists, so
            // the file can be opened next.
            Directory.CreateDirectory(dir);

            // The end time is format argument 0; an empty format, or one that makes string.Format
            // throw, falls back to yyMMdd-HHmm, e.g. 9 November 2023 08:30 gives
            // "231109-0830.xml".
            try
            {
                if (string.IsNullOrEmpty(this.writerCfg.FileNameFormat))
                    throw new Exception();
                return dir + string.Format(this.writerCfg.FileNameFormat, time);
            }
            catch
            {
                return string.Format("{0}{1:yyMMdd-HHmm}.xml", dir, time);
            }
        }

        public IOperation ProcessResultsOp(Batch batch)
        {
            // Only stores the batch; nothing is written until Start is called on the returned
            // operation, which is this writer itself.
            this.batch = batch;
            return this;
        }

        public void Start()
        {
            // The enum name is used as the culture name, and the thread culture is changed only
            // for the two writes and then restored, so culture-dependent formatting done during
            // them follows the config.
            CultureInfo originalCulture = Thread.CurrentThread.CurrentCulture;
            if (this.writerCfg.Culture != Culture.system)
                Thread.CurrentThread.CurrentCulture = new CultureInfo(this.writerCfg.Culture.ToString());

            this.anyError = false;
            // The same batch goes to both destinations in turn; an empty second path makes the
            // second call return without writing.
            this.WriteRslts(batch, this.writerCfg.DestinationPath);
            this.WriteRslts(batch, this.writerCfg.DestinationPath2);
            Thread.CurrentThread.CurrentCulture = originalCulture;
        }

        public Event Run()
        {
            return this.anyError ? Event.ErrorProcessingResults : Event.ResultsWritten;
        }

        public void Stop()
        {
        }

        private void WriteRslts(Batch batch, string destination)
        {
            // An empty destination or a batch without meters is skipped silently and does not set
            // anyError.
            if (String.IsNullOrEmpty(destination))
                return;

            if (batch.WaterMeters == null || batch.WaterMeters.Count == 0)
                return;

            // Starting from StreamWriter.Null lets the finally block call Close even when
            // GetFilename or AppendText throws before a real file is open.
            StreamWriter wr = StreamWriter.Null;
            try
            {
                // AppendText adds to any existing file of that name, so a later batch that maps to
                // the same folder and file name is written after the earlier one.
                wr = File.AppendText(this.GetFilename(destination, batch.EndTime));
                this.WriteBatch(wr);
                log.WarnFormat("Batch {0} written by {1} to file {2}", batch.BatchNr, this.Name, destination);
            }
            catch
            {
                this.anyError = true;
                log.ErrorFormat("Error writing batch {0} by {1} to file {2}", batch.BatchNr, this.Name, destination);
            }
            finally
            {
                wr.Close();
            }
        }

        private void WriteBatch(StreamWriter wr)
        {
            // The raw config Header decides whether anything is written, but the processed header
            // is what gets written. It has no trailing newline, so with the default header the
            // root tag follows on the same line.
            if (!String.IsNullOrEmpty(this.writerCfg.Header))
                wr.Write(this.header);
            wr.WriteLine("<{0}>", this.rootTag);

            // Write batch common tags
            foreach (WMeterRsltItemSpec item in this.commonItems)
            {
                // Batch-wide items are read from the first meter; WriteRslts has already made sure
                // there is at least one.
                string val = item.Print(this.batch.WaterMeters[0]);
                // A value with exactly one "|" keeps only the part before it, e.g. "12.5|l"
                // becomes "12.5"; a value with no "|" or with several is written unchanged. Meter
                // and test items use the same rule.
                string[] v = val.Split('|');
                if (v.Length == 2)
                    val = v[0];
                wr.WriteLine("    <{0}>{1}</{0}>", item.Caption, val);
            }

            foreach (WaterMeter meter in this.batch.WaterMeters)
            {
                wr.WriteLine("    <{0}>", this.meterTag);
                // Write meter tags
                foreach (WMeterRsltItemSpec item in this.meterItems)
                {
                    string val = item.Print(meter);
                    string[] v = val.Split('|');
                    if (v.Length == 2)
                        val = v[0];
                    wr.WriteLine("        <{0}>{1}</{0}>", item.Caption, val);
                }

                // Only non-null test results whose Publish() is YES get a test element; the others
                // are skipped without output.
                foreach (MeterTestRslt t in meter.RegularMeterTestRslts())
                {
                    if (t == null)
                        continue;
                    if (t.Publish() != Common.Publish.YES)
                        continue;

                    wr.WriteLine("        <{0}>", this.testTag);
                    for (int i = 0; i < this.testItems.Count; i++)
                    {
                        string val = this.testItems[i].Print(meter, t.Name());
                        string[] v = val.Split('|');
                        if (v.Length == 2)
                            val = v[0];
                        wr.WriteLine("            <{0}>{1}</{0}>", this.testItems[i].Caption, val);
                    }
                    wr.WriteLine("        </{0}>", this.testTag);
                }

                wr.WriteLine("    </{0}>", this.meterTag);
            }
            wr.WriteLine("</{0}>", this.rootTag);
        }

        #endregion
    }
}
