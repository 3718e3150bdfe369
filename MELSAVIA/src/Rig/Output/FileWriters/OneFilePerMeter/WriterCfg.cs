/*
 * Holds the settings of the writer, which reads them at Initialize and on config change:
 * destination folders, folder and file naming, culture, separator, item lists, header and footer.
 * Its public fields are stored through XmlSerializer, apart from MetersKind, which is marked
 * XmlIgnore. The named constructor fills in defaults.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

using Common;
using Config.Entities;
using Results.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using Results;

namespace MELSAVIA.Rig.Output.FileWriters.OneFilePerMeter
{
    public class WriterCfg : ComponentCfgBase, IComponentCfg
    {
        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        /// <summary>
        /// Created once for the type and shared; FromTypes returns one serializer per given type,
        /// so index 0 is the one for WriterCfg.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(WriterCfg) })[0];

        public string DestinationPath;
        public string DestinationPath2;
        public YearFolders YearFolders;
        public MonthFolders MonthFolders;
        public DayFolders DayFolders;

        public string FileNameFormat;
        public Culture Culture;
        public Separator Separator;
        public bool EliminateSpaces;

        /// <summary>
        /// Item names that the writer parses with WMeterRsltItemSpec.FromStrArray; CommonItems feed
        /// the per-file block and SelectedItems the per-meter table columns.
        /// </summary>
        public string[] CommonItems;
        public string[] SelectedItems;

        public string Header;
        public string Footer;

        [XmlIgnore]
        public MetersKind MetersKind;

        private WriterCfg() { }
        public WriterCfg(
           string name, IComponentFactory factory, MetersKind metersKind)
            : this()
        {
            Name = name;
            Factory = factory;
            MetersKind = metersKind;
            ParentName = string.Empty;

            // Ends with a backslash because the writer appends folder names to it directly.
            DestinationPath = @"C:\Melsavia\Results\";
            DestinationPath2 = string.Empty;

            YearFolders = FileWriters.YearFolders.FourDigit;
            MonthFolders = FileWriters.MonthFolders.Digit;
            DayFolders = FileWriters.DayFolders.Digit;

            // Same pattern the writer falls back to when the format is empty or invalid.
            FileNameFormat = "{0:yyMMdd-HHmm}.txt";

            Separator = FileWriters.Separator.None;
            EliminateSpaces = false;

            Header = string.Empty;
            Footer = string.Empty;
        }

        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            return new WriterCfgCtrl();
        }

        /// <summary>
        /// The argument is not used; the second path, culture, item lists, header and footer are
        /// not included.
        /// </summary>
        public string ToString(int i)
        {
            return string.Format(
               "Name={0}, Path={1}, Y={2}, M={3}, D={4}," +
               " FNameFmt={5}, Separator={6}, EliminateSpaces={7}",
               Name, DestinationPath, YearFolders, MonthFolders, DayFolders,
               FileNameFormat, Separator, EliminateSpaces);
        }
    }
}
