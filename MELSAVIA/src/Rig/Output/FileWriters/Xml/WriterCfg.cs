/*
 * Holds the settings of an XML results writer. The settings are stored as XML and read back
 * through the shared Serializer. The public constructor fills in the defaults that the writer
 * factories hand out.
 */
using Common;
using MELSAVIA.Rig.Generic;
using System.Collections.Generic;
using System.Xml.Serialization;
using Config.Entities;

namespace MELSAVIA.Rig.Output.FileWriters.Xml
{
    public class WriterCfg : ComponentCfgBase, IComponentCfg
    {
        public string DestinationPath;
        public string DestinationPath2;
        public YearFolders YearFolders;
        public MonthFolders MonthFolders;
        public DayFolders DayFolders;
        public string FileNameFormat;
        public Culture Culture;
        public string Header;
        public string RootTag;
        public string TestTag;
        /// <summary>
        /// Item spec strings, parsed by WMeterRsltItemSpec.FromStrArray when the writer applies the
        /// config.
        /// </summary>
        public string[] CommonItems;
        public string[] TestItems;

        /// <summary>
        /// Not serialized, so factories set it again after loading a stored config.
        /// </summary>
        [XmlIgnore] public MetersKind MetersKind;

        public override XmlSerializer GetSerializer() { return Serializer; }
        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            return new WriterCfgCtrl();
        }

        private WriterCfg() { }
        public WriterCfg(string name, IComponentFactory factory, MetersKind metersKind) : this()
        {
            Name           = name;
            Factory        = factory;
            MetersKind     = metersKind;
            ParentName     = string.Empty;
            // Ends with a backslash because the writer appends date folders directly to it.
            DestinationPath= @"C:\Melsavia\Results\";
            DestinationPath2= string.Empty;
            YearFolders    = YearFolders.FourDigit;
            MonthFolders   = MonthFolders.Digit;
            DayFolders     = DayFolders.Digit;
            FileNameFormat = "{0:yyMMdd-HHmm}-{2:D2}.xml";
            Culture        = Culture.EN;
            // Written before the root element of every meter block; a '~' in it becomes a line
            // break.
            Header         = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>";
            RootTag        = "gwzPruefung";
            TestTag        = "prueflauf";
        }
        /// <summary>
        /// Used by the writer's ToString; it leaves out the second path, the tags and the items.
        /// </summary>
        public string ToString(int i) { return string.Format("Name={0}, Path={1}, Y={2}, M={3}, D={4}, FNameFmt={5}, Culture={6}", 
            Name, DestinationPath, YearFolders, MonthFolders, DayFolders, FileNameFormat, Culture); }

        /// <summary>
        /// Created once for the type and shared, and GetSerializer returns this same instance.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(WriterCfg) })[0];
    }
}
