/*
 * Holds a Zapiska printer's settings as public fields that XmlSerializer writes and reads, plus
 * the meter kind the config serves. The public constructor fills layout, font and text defaults.
 * Printer reads these fields, copies live edits into them and passes them on to the print
 * document.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Output.Printers.Zapiska
{
    public class PrinterCfg : ComponentCfgBase, IComponentCfg
    {
        /// <summary>
        /// Built once through FromTypes and shared by every instance. GetSerializer and the
        /// factories' CmpntCfgFromCmpntEntity both use it.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(PrinterCfg) })[0];

        /// <summary>
        /// Empty keeps the print document's default printer.
        /// </summary>
        public string PrinterName;

        // Printing
        public PageOrientation PageOrientation;
        public string Template;
        public int TopMargin;
        public int BottomMargin;
        public int LeftMargin;

        // Fonts
        public string TitFntFml;
        public string HdrFntFml;
        public string BodyFntFml;
        public string FooterFntFml;
        public int TitFntSz;
        public int HdrFntSz;
        public int BodyFntSz;
        public int FooterFntSz;
        public int TitFntSty;
        public int HdrFntSty;
        public int BodyFntSty;
        public int FooterFntSty;

        public bool SupressPrinting;

        public Culture Culture;
        public bool GoodOnly;
        public string Header;

        /// <summary>
        /// Of the three CommonItems arrays, only CommonItems1 is parsed by Printer.ApplyConfig. All
        /// column widths and item arrays are handed to the print document.
        /// </summary>
        public int ColW0Pct;
        public string[] CommonItems1;
        public int ColW1Pct;
        public string[] CommonItems2;
        public int ColW2Pct;
        public string[] CommonItems3;

        /// <summary>
        /// Parsed into the printer's test item list by ApplyConfig.
        /// </summary>
        public string[] SelectedItems;

        public int BelowW0Pct;
        public string[] BelowItems1;
        public int BelowW1Pct;
        public string[] BelowItems2;
        public int BelowW2Pct;
        public string[] BelowItems3;

        public string Footer;
        /// <summary>
        /// Composite format string with {0} batch start, {1} batch end and {2} batch number. When
        /// empty, the name is built from the end time instead.
        /// </summary>
        public string DocName;
        /// <summary>
        /// Not written to or read from XML, so only the constructor sets it.
        /// </summary>
        [XmlIgnore]
        public MetersKind MetersKind;

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            return new PrinterCfgCtrl();
        }

        #region C-tors

        private PrinterCfg()
        {
        }

        /// <summary>
        /// PrinterName, Culture, GoodOnly and every item array are not set here and keep their type
        /// defaults, so the item arrays stay null.
        /// </summary>
        public PrinterCfg(string name, IComponentFactory factory, MetersKind metersKind)
            : this()
        {
            Name = name;
            Factory = factory;
            MetersKind = metersKind;

            Template = string.Empty;
            ParentName = string.Empty;

            PageOrientation = PageOrientation.Portrait;
            TopMargin = 100;
            BottomMargin = 100;
            LeftMargin = 100;

            TitFntFml = "Arial";
            TitFntSz = 18;
            TitFntSty = 1;

            HdrFntFml = "Arial";
            HdrFntSz = 10;
            HdrFntSty = 0;

            BodyFntFml = "Arial";
            BodyFntSz = 10;
            BodyFntSty = 0;

            FooterFntFml = "Arial";
            FooterFntSz = 10;
            FooterFntSty = 0;

            SupressPrinting = false;

            Header = string.Empty;
            Footer = string.Empty;
            DocName = string.Empty;
        }
        #endregion

        /// <summary>
        /// With the constructor defaults and the single-meter factory this gives
        /// "Name=Printer.Zapiska.Single, Orientation=Portrait, Margins T=100 B=100 L=100,
        /// SupressPrinting=no".
        /// </summary>
        public string ToString(int i)
        {
            return string.Format("Name={0}, Orientation={1}, Margins T={2} B={3} L={4}, SupressPrinting={5}",
                Name, PageOrientation, TopMargin, BottomMargin, LeftMargin, SupressPrinting ? "yes" : "no");
        }
    }
}
