/*
 * Holds per-machine settings as public fields that XmlSerializer maps one to one, with count
 * properties marked XmlIgnore so that only the arrays themselves are stored. Load builds an
 * instance from a file and returns null on any failure, leaving the fallback to the caller. Save
 * writes the current instance and then copies it over the backup. The Q2 pre-correction dictionary
 * is persisted through a wrapper array property whose getter and setter convert in each direction.
 * UpdateHistory edits a caller's history array in place through ref and saves the whole object
 * whenever it changes anything.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using Common;
using log4net;
using MELSAVIA.UI.Camera;

namespace MELSAVIA
{
    /// <summary>
    /// Configuration related to the local machine: the test benches this computer knows (with
    /// their databases), the last login and procedure, window positions and column widths, and
    /// the histories of entered texts. Kept in the configuration directory as config.xml, with a
    /// copy in config.backup.xml, written and read by XmlSerializer.
    /// A value missing from the file keeps the default given here.
    /// </summary>
    [XmlRoot("LocalSettings")]
    public class LocalSettings
    {
        /// <summary>
        /// Shared by all instances; Load and Save report their failures only through this log and
        /// never by throwing.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(LocalSettings));
        /// <summary>
        /// Built once for the type and reused by Load and Save, since constructing an XmlSerializer
        /// for a type is costly.
        /// </summary>
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(LocalSettings));

        #region Test benches and login
        /// <summary>
        /// Null unless it is assigned or read from a file that lists benches; BenchesCount maps
        /// null to 0.
        /// </summary>
        public DatabaseSettings[] TestBenches;
        public string LastBenchName;
        public LoginMethod LoginMethod = LoginMethod.None;
        public string Language = "en";
        public int BatchNr = 1;
        public int[] Counters;
        public bool AlwaysAskPasswdWhenUnlocking;

        [XmlIgnore]
        public int BenchesCount { get { return TestBenches == null ? 0 : TestBenches.Length; } }
        #endregion

        #region Last procedure
        public string LastProcedureName;
        public ProcedureSelection LastProcedureSource = ProcedureSelection.None;
        public int LastProcedureNr;
        #endregion

        #region Main window
        public bool MainWndMaximized;
        public int MainWndLeft;
        public int MainWndTop;
        public int MainWndWidth;
        public int MainWndHeight;
        public int RightPaneHorizSplitterDistance = 250;
        public int TopPaneVerticalSplitterDistance = 450;
        public int ProcessSplitDist1 = 300;
        public int[] ProcMetersColWidths;
        public int[] ProcTestDataColWidths;
        public CameraDisplayResolution Resolution = CameraDisplayResolution.Width_688;
        #endregion

        #region Dialogs
        public bool ComponentsDlgMaximized;
        public int ComponentsDlgLeft;
        public int ComponentsDlgTop;
        public int ComponentsDlgWidth;
        public int ComponentsDlgHeight;

        public bool PathsDlgMaximized;
        public int PathsDlgLeft;
        public int PathsDlgTop;
        public int PathsDlgWidth;
        public int PathsDlgHeight;

        public bool TransitionsDlgMaximized;
        public int TransitionsDlgLeft;
        public int TransitionsDlgTop;
        public int TransitionsDlgWidth;
        public int TransitionsDlgHeight;

        public bool ProceduresDlgMaximized;
        public int ProceduresDlgLeft;
        public int ProceduresDlgTop;
        public int ProceduresDlgWidth;
        public int ProceduresDlgHeight;

        public bool OneProcedureDlgMaximized;
        public int OneProcedureDlgLeft;
        public int OneProcedureDlgTop;
        public int OneProcedureDlgWidth;
        public int OneProcedureDlgHeight;

        public bool SchDrawingDlgMaximized;
        public int SchDrawingDlgLeft;
        public int SchDrawingDlgTop;
        public int SchDrawingDlgWidth;
        public int SchDrawingDlgHeight;

        public int EnduranceDlgLeft;
        public int EnduranceDlgTop;
        public int EnduranceDlgWidth;
        public int EnduranceDlgHeight;

        public int PopupResultsLeft;
        public int PopupResultsTop;
        public int PopupResultsWidth;
        public int PopupResultsHeight;

        public int PrintOrderLeft;
        public int PrintOrderTop;
        public bool PrintOrderOnlyGoodResult;
        public bool PrintOrderOnlyLastResult;
        #endregion

        #region Column widths (the count of a list is the length of its widths)
        /// <summary>
        /// Each widths array may be null until it is first stored; the matching count property
        /// below then gives 0.
        /// </summary>
        public int[] BenchColumnWidths;
        public int[] ComponentsColumnWidths;
        public int[] FeedingColumnWidths;
        public int[] HeatMetersColumnWidths;
        public int[] HistoryColumnWidths;
        public int[] MetersColumnWidths;
        public int[] OutputColumnWidths;
        public int[] ProceduresColumnWidths;
        public int[] ProfilesColumnWidths;

        [XmlIgnore] public int BenchColumnCount { get { return Count(BenchColumnWidths); } }
        [XmlIgnore] public int ComponentsColumnCount { get { return Count(ComponentsColumnWidths); } }
        [XmlIgnore] public int FeedingColumnCount { get { return Count(FeedingColumnWidths); } }
        [XmlIgnore] public int HeatMetersColumnCount { get { return Count(HeatMetersColumnWidths); } }
        [XmlIgnore] public int HistoryColumnCount { get { return Count(HistoryColumnWidths); } }
        [XmlIgnore] public int MetersColumnCount { get { return Count(MetersColumnWidths); } }
        [XmlIgnore] public int OutputColumnCount { get { return Count(OutputColumnWidths); } }
        [XmlIgnore] public int ProceduresColumnCount { get { return Count(ProceduresColumnWidths); } }
        [XmlIgnore] public int ProfilesColumnCount { get { return Count(ProfilesColumnWidths); } }
        #endregion

        #region Results presentation
        public MetersArrangement ResultsConfigMeters = MetersArrangement.Horizontally;
        public TestsArrangement ResultsConfigTests = TestsArrangement.Horizontally;
        public int ResultsConfigMetersInOneGroup = 6;
        public int ResultsConfigMinWidth = 100;
        public int ResultsConfigMinHeight = 100;
        public bool ShowDisabledPositions;
        public int[] RsltsClmnWidths;
        public string[] RsltItems_Screen_SingleWM;
        public string[] RsltItems_Screen_CombinedWM;
        public string[] RsltItems_Screen_HeatM;
        #endregion

        #region Histories of entered texts (the newest first)
        /// <summary>
        /// Null until the first entry is stored; UpdateHistory accepts a null array and starts a
        /// new one.
        /// </summary>
        public string[] PurchaseOrderHistory;
        public string[] TesterHistory;
        public string[] RemarkHistory;
        public string[] LastMainSNTexts;
        public string[] LastAuxSNTexts;

        public string[] LastBgColA;
        public string[] LastBgColB;
        public string[] LastBgColC;
        public string[] LastBgColD;
        public string[] LastBgColE;
        public string[] LastEnColA;
        public string[] LastEnColB;
        public string[] LastEnColC;
        public string[] LastEnColD;
        public string[] LastEnColE;
        public string[] LastBgComm1;
        public string[] LastBgComm2;
        public string[] LastBgComm3;
        public string[] LastEnComm1;
        public string[] LastEnComm2;
        public string[] LastEnComm3;

        [XmlIgnore] public int PurchaseOrderHistoryCount { get { return Count(PurchaseOrderHistory); } }
        [XmlIgnore] public int TesterHistoryCount { get { return Count(TesterHistory); } }
        [XmlIgnore] public int LastMainSNTextsCount { get { return Count(LastMainSNTexts); } }
        [XmlIgnore] public int LastAuxSNTextsCount { get { return Count(LastAuxSNTexts); } }
        #endregion

        #region Q2 pre-corrections (backup of the values read from the web service)
        /// <summary>
        /// Q2 pre-corrections per water meter type: X = left to right, Y = right to left.
        /// </summary>
        [XmlIgnore]
        public Dictionary<int, Point> Q2PreCorrections = new Dictionary<int, Point>();

        /// <summary>
        /// The dictionary in the form XmlSerializer stores (it does not store dictionaries).
        /// </summary>
        [XmlArray("Q2PreCorrections")]
        [XmlArrayItem("Q2PreCorrection")]
        public Q2PreCorrection[] Q2PreCorrectionsList
        {
            // Builds a fresh array on each read, so changing its elements leaves the dictionary
            // untouched; XmlSerializer calls this when writing.
            get
            {
                List<Q2PreCorrection> list = new List<Q2PreCorrection>();
                foreach (KeyValuePair<int, Point> pair in Q2PreCorrections)
                {
                    // Point.X goes to LR and Point.Y to RL; for example, type 5 with Point(3, -2)
                    // is written with WMType 5, LR 3 and RL -2.
                    list.Add(new Q2PreCorrection { WMType = pair.Key, LR = pair.Value.X, RL = pair.Value.Y });
                }
                return list.ToArray();
            }
            set
            {
                // Replaces the whole dictionary, so entries set before deserialization are
                // discarded rather than merged.
                Q2PreCorrections = new Dictionary<int, Point>();
                // A null array leaves the dictionary empty rather than throwing.
                if (value != null)
                {
                    foreach (Q2PreCorrection c in value)
                    {
                        // Indexer assignment rather than Add, so a repeated WMType does not throw
                        // and the later element wins.
                        Q2PreCorrections[c.WMType] = new Point(c.LR, c.RL);
                    }
                }
            }
        }

        /// <summary>
        /// Serialized with all three values as attributes of one Q2PreCorrection element.
        /// </summary>
        public class Q2PreCorrection
        {
            [XmlAttribute] public int WMType;
            [XmlAttribute] public int LR;
            [XmlAttribute] public int RL;
        }
        #endregion

        /// <summary>
        /// Accepts any array type so that the int and string count properties can share it; null
        /// counts as 0.
        /// </summary>
        private static int Count(Array array)
        {
            return array == null ? 0 : array.Length;
        }

        /// <summary>
        /// Reads the settings from the file (a name relative to the current directory, which is
        /// the configuration directory). Returns null when the file is missing or unreadable.
        /// </summary>
        public static LocalSettings Load(string fileName)
        {
            try
            {
                if (!File.Exists(fileName))
                {
                    log.ErrorFormat("Local settings file '{0}' does not exist", fileName);
                    return null;
                }

                // Opened read-only; the using block closes the stream even when deserialization
                // throws, and the catch below still turns that into null.
                using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    // The cast matches because the serializer was created for LocalSettings;
                    // malformed XML throws and lands in the catch.
                    return (LocalSettings)serializer.Deserialize(stream);
                }
            }
            catch (Exception ex)
            {
                // Appends the inner exception's message after a space when there is one, because
                // XmlSerializer wraps the underlying parse error in an outer exception.
                log.ErrorFormat("Cannot load local settings from '{0}': {1}{2}", fileName, ex.Message,
                    ex.InnerException != null ? " " + ex.InnerException.Message : "");
                return null;
            }
        }

        /// <summary>
        /// Writes the settings to config.xml and its copy config.backup.xml.
        /// </summary>
        public void Save()
        {
            try
            {
                // FileMode.Create truncates an existing main settings file, so its previous
                // content is gone once serialization starts.
                using (FileStream stream = new FileStream(Program.LocalSettingsFileName, FileMode.Create, FileAccess.Write))
                {
                    serializer.Serialize(stream, this);
                }
                // Runs only after the stream is closed and serialization has succeeded; if
                // serialization throws, this copy is skipped and the backup keeps its previous
                // content. The third argument allows an existing backup to be overwritten.
                File.Copy(Program.LocalSettingsFileName, Program.LocalSettingsBackupName, true);
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the caller cannot tell from the call whether
                // the save succeeded.
                log.ErrorFormat("Cannot save local settings: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Puts the text first in the history (removing its older occurrence) and keeps at most
        /// maxCount entries. Returns true when the history changed; the settings are then saved.
        /// An empty text, or a text already first, leaves the history as it is.
        /// </summary>
        public bool UpdateHistory(string text, ref string[] history, int maxCount)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            // No trimming to maxCount and no save happen on this path, even if the history is
            // longer than maxCount.
            if (history != null && history.Length > 0 && history[0] == text)
            {
                return false;
            }

            // The new text is added before the limit is checked, so the result always holds it and
            // has one entry even when maxCount is 0 or negative.
            List<string> list = new List<string>();
            list.Add(text);
            if (history != null)
            {
                foreach (string s in history)
                {
                    // Checked before each older entry: with history b, a, c, text a and maxCount
                    // 3, the list grows from a to a, b, skips the old a, then adds c, giving a, b,
                    // c.
                    if (list.Count >= maxCount)
                    {
                        break;
                    }
                    // Exact, case-sensitive comparison; other repeated entries in the old history
                    // are kept.
                    if (s != text)
                    {
                        list.Add(s);
                    }
                }
            }
            // Assigned through ref before Save, so when history is a field of this object the
            // written file already contains the new order.
            history = list.ToArray();
            Save();
            return true;
        }
    }
}
