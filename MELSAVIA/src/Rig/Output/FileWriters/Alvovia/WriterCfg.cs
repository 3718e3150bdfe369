/*
 * Holds the settings of the Alvovia report writer: where and under what folder and file names it
 * writes, with which culture and separator, and with which header and footer. The public
 * constructor fills in defaults, and the public fields are stored and read back through one shared
 * XmlSerializer. MetersKind is excluded from that storage. GetControl provides a configuration
 * control for these settings, and the Writer copies most of these fields when it receives a config
 * change.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common;
using Config;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Output.FileWriters.Alvovia
{
    /// <summary>
    /// Settings for the Alvovia report writer; public fields are what gets stored by XML
    /// serialization.
    /// </summary>
    public class WriterCfg : ComponentCfgBase, IComponentCfg
    {
        private WriterCfg() : base() { }

        public WriterCfg(string name, IComponentFactory factory, MetersKind metersKind) : this()
        {
            Name = name;
            Factory = factory;
            MetersKind = metersKind;
            ParentName = String.Empty;

            // Default destination with its trailing backslash, as Writer.GetFilename expects. An
            // empty second path means the second copy is skipped, and Culture keeps its enum's
            // zero value.
            DestinationPath = @"C:\Melsavia\Results\";
            DestinationPath2 = String.Empty;
            YearFolders = Output.FileWriters.YearFolders.FourDigit;
            MonthFolders = Output.FileWriters.MonthFolders.Digit;
            DayFolders = Output.FileWriters.DayFolders.Digit;
            // Matches the Writer's fallback name, so each minute's batches share one file.
            FileNameFormat = "{0:yyMMdd-HHmm}.txt";
            Separator = Output.FileWriters.Separator.None;
            EliminateSpaces = false;
            SaveGoodOnly = false;

            Header = String.Empty;
            Footer = String.Empty;
        }

        /// <summary>
        /// Created once for this type and returned by GetSerializer for every instance.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] {typeof(WriterCfg)})[0];

        // public vars are XML serialized

        public String DestinationPath;
        public String DestinationPath2;
        public YearFolders YearFolders;
        public MonthFolders MonthFolders;
        public DayFolders DayFolders;
        public string FileNameFormat;
        public Culture Culture;
        public Separator Separator;
        public bool EliminateSpaces;
        public bool SaveGoodOnly;
        public string Header;
        public string[] CommonItems;
        public string[] SelectedItems;
        public string Footer;
        /// <summary>
        /// Not serialized, so a config read back from XML keeps the default value of MetersKind
        /// instead of the value set by the constructor.
        /// </summary>
        [XmlIgnore]
        public MetersKind MetersKind;

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        /// <summary>
        /// The entity list is not read; a new control is returned on every call.
        /// </summary>
        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
        {
            return new WriterCfgCtrl();
        }

        public string ToString(int i)
        {
            // The argument i is not read; Culture, Header, Footer and the item arrays are left out
            // of this summary.
            return String.Format("{0}, Path={1}, Y={2}, M={3}, D={4}, FNameFmt={5}, Separator={6}, NoSpaces={7}, GoodOnly={8}",
                new object[] { Name, DestinationPath, YearFolders, MonthFolders, DayFolders, FileNameFormat, Separator, EliminateSpaces, SaveGoodOnly });
        }
    }
}
