/*
 * Holds the settings of the XML batch writer as public fields that XmlSerializer reads and writes:
 * destination paths, the date folder layout, the file name format, the culture, and the header,
 * tags and item lists of the output. The public constructor fills in a complete default set, and
 * GetControl supplies the matching editing control.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Output.FileWriters.XmlBatch
{
    public class WriterCfg : ComponentCfgBase, IComponentCfg
    {
        public string DestinationPath;
        /// <summary>
        /// An empty value leaves the writer with a single output location.
        /// </summary>
        public string DestinationPath2;
        public YearFolders YearFolders;
        public MonthFolders MonthFolders;
        public DayFolders DayFolders;
        /// <summary>
        /// Composite format string that receives the batch end time as argument 0.
        /// </summary>
        public string FileNameFormat;
        public Culture Culture;
        /// <summary>
        /// "~" stands for a line break and is expanded when the writer applies the config.
        /// </summary>
        public string Header;
        public string RootTag;
        public string MeterTag;
        public string TestTag;
        public string[] CommonItems;
        public string[] MeterItems;
        public string[] TestItems;

        /// <summary>
        /// Not serialised, so it is set only through the constructor and keeps its default value on
        /// a deserialised instance.
        /// </summary>
        [XmlIgnore]
        public Common.MetersKind MetersKind;

        /// <summary>
        /// Built once when the type is initialised and shared by all instances through
        /// GetSerializer.
        /// </summary>
        public static XmlSerializer Serializer =
            XmlSerializer.FromTypes(new Type[] { typeof(WriterCfg) })[0];

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            return new WriterCfgCtrl();
        }

        private WriterCfg() { }

        public WriterCfg(
            string name,
            IComponentFactory factory,
            Common.MetersKind metersKind)
            : this()
        {
            this.Name = name;
            this.Factory = factory;
            this.MetersKind = metersKind;
            this.ParentName = String.Empty;
            // Default destination with a trailing "\": GetFilename appends folder names
            // directly, producing paths like "Xml\2024\".
            this.DestinationPath = System.IO.Path.Combine(@"C:\Melsavia\", "Results" + @"\" + "Xml" + @"\");
            this.DestinationPath2 = String.Empty;
            this.YearFolders = Output.FileWriters.YearFolders.FourDigit;
            this.MonthFolders = Output.FileWriters.MonthFolders.Digit;
            this.DayFolders = Output.FileWriters.DayFolders.Digit;
            this.FileNameFormat = "{0:yyMMdd-HHmm}.xml";
            // The writer passes the name "EN" to CultureInfo while it writes.
            this.Culture = Output.Culture.EN;
            this.Header = @"<?xml version=""1.0"" encoding=""UTF-8"" standalone=""yes""?>";
            this.RootTag = "Batch";
            this.MeterTag = "Meter";
            this.TestTag = "Test";
        }
        /// <summary>
        /// Covers only the name, the first path, the folder options, the file name format and the
        /// culture; the second path, header, tags and items are left out.
        /// </summary>
        public string ToString(int i)
        {
            string str;
            str = String.Format("Name={0}, Path={1}, Y={2}, M={3}, D={4}, FNameFmt={5}, Culture={6}", this.Name, this.DestinationPath, this.YearFolders, this.MonthFolders, this.DayFolders, this.FileNameFormat, this.Culture);
            return str;
        }
    }
}
