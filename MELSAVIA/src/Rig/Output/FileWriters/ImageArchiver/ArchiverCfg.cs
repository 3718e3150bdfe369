using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common;
using Config.Entities;

namespace MELSAVIA.Rig.Output.FileWriters.ImageArchiver
{
    using Generic;

    public class ArchiverCfg : ComponentCfgBase, IComponentCfg
    {
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(ArchiverCfg) })[0];

        /// Primary destination path for the image archive
        public string DestinationPath;

        /// Secondary destination path for the image archive
        public string DestinationPath2;

        /// Indicates year folder creation and naming
        public YearFolders YearFolders;

        /// Indicates month folder creation and naming
        public MonthFolders MonthFolders;

        /// Indicates day folder creation and naming
        public DayFolders DayFolders;

        /// Format for the archive file name
        public string ArchiveFormat;

        /// If true, only images of meters that passed get archived
        public bool SaveGoodOnly;

        /// Meters kind that this writer is supposed to handle
        [XmlIgnore] public Common.MetersKind MetersKind;

        public override System.Xml.Serialization.XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            return new ArchiverCfgCtrl();
        }

        private ArchiverCfg()
        {
        }

        public ArchiverCfg(string name, IComponentFactory factory, Common.MetersKind metersKind)
            : this()
        {
            Name = name;
            Factory = factory;
            MetersKind = metersKind;
            ParentName = string.Empty;
            DestinationPath = @"C:\Melsavia\Results\";
            DestinationPath2 = string.Empty;
            YearFolders = YearFolders.FourDigit;
            MonthFolders = MonthFolders.Digit;
            DayFolders = DayFolders.Digit;
            // Default name is end time plus position, e.g. "20240305-1407-3".
            ArchiveFormat = "{1:yyyyMMdd-HHmm}-{3}";
            SaveGoodOnly = false;
        }

        /// <summary>
        /// Index is ignored; every call returns the full summary.
        /// </summary>
        public string ToString(int i)
        {
            return $"Name={Name}, Path={DestinationPath}, Y={YearFolders}, M={MonthFolders}, D={DayFolders}, ArchiveFmt={ArchiveFormat}, GoodOnly={SaveGoodOnly}";
        }
    }
}
