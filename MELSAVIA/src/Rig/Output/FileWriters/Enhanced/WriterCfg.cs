/*
 * Holds the settings a Writer reads: where reports go, how the folders and file name are built,
 * how text is formatted, and which items are printed. It is XML-serialized through one shared
 * serializer, which skips MetersKind. The public constructor fills in the defaults.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Output.FileWriters.Enhanced
{
    public class WriterCfg : ComponentCfgBase, IComponentCfg
    {
        public string DestinationPath;
        public string DestinationPath2;
        public YearFolders YearFolders;
        public MonthFolders MonthFolders;
        public DayFolders DayFolders;
        public string FileNameFormat;
        public string SubtitleFormat;
        public Culture Culture;
        public Separator Separator;
        public bool EliminateSpaces;
        public bool SaveGoodOnly;
        public string Header;
        public string[] CommonItems;
        public string[] SelectedItems;
        public string Footer;

        [XmlIgnore]
        public Common.MetersKind MetersKind;

        public override XmlSerializer GetSerializer() => Serializer;

        /// <summary>
        /// The serializer is created once and handed to every instance through GetSerializer.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(WriterCfg) })[0];

        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities) =>  new WriterCfgCtrl();

        private WriterCfg()
        {
        }

        public WriterCfg(string name, IComponentFactory factory, Common.MetersKind metersKind) : this()
        {
            Name = name;
            Factory = factory;
            MetersKind = metersKind;
            ParentName = string.Empty;

            // The trailing backslash is needed because Writer appends the folder names directly.
            DestinationPath = @"C:\Melsavia\Results\";
            DestinationPath2 = string.Empty;
            YearFolders = YearFolders.FourDigit;
            MonthFolders = MonthFolders.Digit;
            DayFolders = DayFolders.Digit;
            // The default produces the same name that Writer falls back to when formatting fails.
            FileNameFormat = @"{0:yyMMdd-HHmm}.txt";
            // This renders as "<Water_Meter label> <position>,  <SerialNr label> <serial>", using
            // the argument order Writer passes.
            SubtitleFormat = @"{4} {0},  {5} {1}";
            Separator = Separator.None;
            EliminateSpaces = false;
            SaveGoodOnly = false;
            Header = string.Empty;
            Footer = string.Empty;
        }

        /// <summary>
        /// Writer's ToString calls this with −1 for its log line.
        /// </summary>
        public string ToString(int i) => $"{Name}, Path={DestinationPath}, Y={YearFolders}, M={MonthFolders}, D={DayFolders}, FNameFmt={FileNameFormat}, Separator={Separator}, NoSpaces={EliminateSpaces}, GoodOnly={SaveGoodOnly}";
    }
}
