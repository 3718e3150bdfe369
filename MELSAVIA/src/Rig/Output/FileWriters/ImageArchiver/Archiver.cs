/*
 * Moves each meter's image folder from a finished batch into a dated archive folder, then copies
 * it to an optional second destination. The pipeline calls ProcessResultsOp first to store the
 * batch, then Start, which does all the work, and Run, which only reports ResultsWritten. The
 * stored batch is shared state, so ProcessResultsOp must come before Start. A static config-change
 * event lets an instance pick up new settings at run time: StartChangeHandler subscribes a handler
 * that copies them into writerCfg. GetArchivePath builds each target from those settings, and the
 * move pass stores it in the meter's ArchivePath, which the copy pass then reads.
 */
using System;
using System.IO;
using log4net;
using Results.Entities;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Output.FileWriters.ImageArchiver
{
    using Generic;
    
    public class Archiver : ComponentBase, IOperation, IResultsWriter
    {
        #region Private fields

        /// <summary>
        /// Result of the constructor's "as" cast, so it is null when the config is not an
        /// ArchiverCfg and also after the parameterless constructor. The change handler writes into
        /// this same object rather than replacing it, so the next batch uses the new values.
        /// </summary>
        private readonly ArchiverCfg writerCfg;
        /// <summary>
        /// Null until ProcessResultsOp runs. GetArchivePath reads BatchNr from this field, not from
        /// a parameter.
        /// </summary>
        private Batch batch;
        private static readonly ILog log = LogManager.GetLogger(typeof(Archiver));

        #endregion // Private fields

        public override string ToString()
        {
            return String.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        #region Configuration management

        public static event EventHandler<CfgChangeArgs> CfgChangeHandler;

        /// <summary>
        /// With no subscribers this does nothing. An exception from a handler is logged and not
        /// rethrown, and any handlers after it in the multicast list are not called.
        /// </summary>
        public static void OnCfgChange(object sender, CfgChangeArgs args)
        {
            if (CfgChangeHandler == null)
                return;
            try
            {
                CfgChangeHandler(sender, args);
            }
            catch (Exception e)
            {
                log.Error("CfgChangeHandler(...) failed", e);
            }
        }

        public override void StartChangeHandler()
        {
            // The event is static and shared by every Archiver, so each handler compares the
            // config's Name with its own and acts only on CfgChange commands. MetersKind and Name
            // are not copied.
            CfgChangeHandler += ((sender, args) =>
            {
                var cfg = args.Cfg as ArchiverCfg;
                if (cfg != null && cfg.Name.Equals(Name) && args.Command == CfgChangeCmd.CfgChange)
                {
                    writerCfg.DestinationPath = cfg.DestinationPath;
                    writerCfg.DestinationPath2 = cfg.DestinationPath2;
                    writerCfg.YearFolders = cfg.YearFolders;
                    writerCfg.MonthFolders = cfg.MonthFolders;
                    writerCfg.DayFolders = cfg.DayFolders;
                    writerCfg.ArchiveFormat = cfg.ArchiveFormat;
                    writerCfg.SaveGoodOnly = cfg.SaveGoodOnly;
                }
            });
        }

        #endregion // Configuration management

        #region Constructors / Destructor
        public Archiver()
        {
        }

        public Archiver(IComponentCfg cfg)
            : base(cfg)
        {
            this.writerCfg = cfg as ArchiverCfg;
            log.Debug(ToString());
        }
        #endregion // Constructors / Destructor

        #region Public methods

        public override void Initialize()
        {
        }

        /// <summary>
        /// Example with default settings and end time 2024-03-05 14:07: "C:\Melsavia\Results\" +
        /// "2024\3\5\" then name "20240305-1407-" plus position. Folder parts use endTime, not
        /// startTime.
        /// </summary>
        private String GetArchivePath(string destinationPath, DateTime startTime, DateTime endTime, int wmPosition, string wmSN)
        {
            string archPath = destinationPath;

            // Example for end year 2024: TwoDigit adds "24\" and FourDigit adds "2024\".
            switch (writerCfg.YearFolders)
            {
                case YearFolders.TwoDigit:
                    archPath += String.Format("{0}\\", (endTime.Year % 100).ToString("D2"));
                    break;
                case YearFolders.FourDigit:
                    archPath += String.Format("{0}\\", endTime.Year.ToString("D4"));
                    break;
                default: // no year folders
                    break;
            }

            switch (writerCfg.MonthFolders)
            {
                case MonthFolders.Name:
                    // Month is always 1 to 12, so the default branch is reached only for December.
                    switch (endTime.Month)
                    {
                        case 1: archPath += "January\\"; break;
                        case 2: archPath += "February\\"; break;
                        case 3: archPath += "March\\"; break;
                        case 4: archPath += "April\\"; break;
                        case 5: archPath += "May\\"; break;
                        case 6: archPath += "June\\"; break;
                        case 7: archPath += "July\\"; break;
                        case 8: archPath += "August\\"; break;
                        case 9: archPath += "September\\"; break;
                        case 10: archPath += "October\\"; break;
                        case 11: archPath += "November\\"; break;
                        default: archPath += "December\\"; break;
                    }
                    break;
                case MonthFolders.Digit:
                    // For March, Digit gives "3\" and TwoDigit gives "03\".
                    archPath += string.Format("{0}\\", endTime.Month.ToString());
                    break;
                case MonthFolders.TwoDigit:
                    archPath += string.Format("{0}\\", endTime.Month.ToString("D2"));
                    break;
                default: // no month folders
                    break;
            }

            switch (writerCfg.DayFolders)
            {
                case DayFolders.Digit:
                    archPath += String.Format("{0}\\", endTime.Day.ToString());
                    break;
                case DayFolders.TwoDigit:
                    archPath += String.Format("{0}\\", endTime.Day.ToString("D2"));
                    break;
                default: // no day folders
                    break;
            }

            // Creates every missing level and does nothing if the folder exists. The folders are
            // created even when the name format fails below.
            Directory.CreateDirectory(archPath);

            try
            {
                // An empty format is sent to the fallback name through the catch. A malformed
                // format string lands there too. Format arguments: {0} start time, {1} end time,
                // {2} batch number, {3} position, {4} serial number.
                if (String.IsNullOrEmpty(writerCfg.ArchiveFormat))
                    throw new Exception();

                return archPath + String.Format(writerCfg.ArchiveFormat, startTime, endTime, batch.BatchNr, wmPosition, wmSN);
            }
            catch
            {
                // The fallback uses a two-digit year: end 2024-03-05 14:07 at position 7 gives
                // "240305-1407-7", while the default format gives "20240305-1407-7".
                return String.Format("{0}{1:yyMMdd-HHmm}-{2}", archPath, endTime, wmPosition);
            }
        }

        #endregion // Public methods

        #region IResultsWriter Members

        /// <summary>
        /// Stores the batch and returns this instance as the operation to run. The batch is not
        /// processed until Start.
        /// </summary>
        public IOperation ProcessResultsOp(Batch batch)
        {
            this.batch = batch;
            return this;
        }

        #endregion

        #region IOperation Members

        public void Start()
        {
            // Each destination is skipped when empty, so an empty second path writes nothing
            // there. The images are moved to the first destination and copied from there to the
            // second.
            MoveFilesToArchive(batch, writerCfg.DestinationPath, false);
            // The second pass copies only when the first destination is set. If the first
            // destination is empty, the second pass moves the images instead.
            MoveFilesToArchive(batch, writerCfg.DestinationPath2, !String.IsNullOrEmpty(writerCfg.DestinationPath));
        }

        public Event Run()
        {
            // Returns at once because Start has already done the writing.
            return Event.ResultsWritten;
        }

        public void Stop()
        {
        }

        #endregion
        
        #region Private methods

        /// <summary>
        /// Directory.Move moves the images; with copy set they are copied instead from the
        /// meter's archive path, where the first destination put them, and that path is kept.
        /// </summary>
        private void MoveFilesToArchive(Batch batch, string destination, bool copy) 
        {
            // No batch, no meters, or no destination means nothing is written for this pass.
            if (batch == null || batch.WaterMeters == null || batch.WaterMeters.Count <= 0 || String.IsNullOrEmpty(destination))
                return;
            foreach (WaterMeter wm in batch.WaterMeters)
            {
                if (wm == null)
                    continue;
                // With SaveGoodOnly set, meters that failed keep their images in the source
                // folder.
                if (!writerCfg.SaveGoodOnly || wm.Passed)
                {
                    // The source is fixed by batch number and position, e.g. batch 12, position 3
                    // gives C:\Melsavia\Images\12\3.
                    var oldImagesPath = Path.Combine(@"C:\Melsavia\Images\", batch.BatchNr.ToString(), wm.WMPosition.ToString());
                    try
                    {
                        if (copy)
                        {
                            // Only top-level files are copied. File.Copy without overwrite throws
                            // if the name already exists; the catch logs it and skips the rest of
                            // that meter's files.
                            string[] files = Directory.GetFiles(wm.ArchivePath);
                            // The value GetArchivePath returns includes the name part, and here
                            // that whole path becomes the folder that receives the copies.
                            string archivePath = Directory.CreateDirectory(GetArchivePath(destination, batch.StartTime, batch.EndTime, wm.WMPosition, wm.SerialNr)).FullName;
                            foreach (string file in files)
                                File.Copy(file, Path.Combine(archivePath, Path.GetFileName(file)));
                            continue;
                        }
                        // Directory.Move needs a target that does not exist yet. GetArchivePath
                        // created only the parent folders, so the meter's folder takes the final
                        // name.
                        wm.ArchivePath = GetArchivePath(destination, batch.StartTime, batch.EndTime, wm.WMPosition, wm.SerialNr);
                        Directory.Move(oldImagesPath, wm.ArchivePath);
                    }
                    catch
                    {
                        // A failure for one meter is logged and the loop goes on with the next
                        // meter.
                        log.ErrorFormat("Failed to move archive files from {0}", oldImagesPath);
                    }
                }
            }
        }

        #endregion // Private methods
    }
}
