/*
 * Holds the XML-serializable settings of a label printer component: printer name, template, paper
 * size and orientation, font, copy count, a good-only flag and barcode placement. One shared
 * XmlSerializer for this type is returned by GetSerializer. GetControl returns a new
 * PrinterCfgCtrl whatever component list it is given.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Common;
using log4net;
using Results.Output.Printers;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Output.Printers.Label {
    public class PrinterCfg : ComponentCfgBase, IComponentCfg {
        /// <summary>
        /// FromTypes returns one serializer per requested type, so element 0 is the one for
        /// PrinterCfg; it is built once and shared by every instance.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(PrinterCfg) })[0];


        public string PrinterName;
        public string Template;
        public Common.PageOrientation PageOrientation;
        public int PaperWidth;
        public int PaperHeight;
        public string[] ItemsToPrint;
        public string FontFamily;
        public int FontSize;
        public int FontStyle;
        public Culture Culture;
        public int NrOfCopies;
        public bool GoodOnly;
        public BarcodeType BarcodeType;
        public int BarcodeLeft;
        public int BarcodeTop;
        public int BarcodeWidth;
        public int BarcodeHeight;


        public override XmlSerializer GetSerializer() {
            return Serializer;
        }

        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities) {
            return new PrinterCfgCtrl();
        }

        #region construction
        
        PrinterCfg() { }

        /// <summary>
        /// Sets defaults only for some fields; ItemsToPrint, PrinterName and Culture keep their
        /// default values.
        /// </summary>
        public PrinterCfg(string name, IComponentFactory factory) : this() {
            this.Name = name;
            this.Factory = factory;
            this.ParentName = string.Empty;
            this.Template = string.Empty;
            this.PageOrientation = PageOrientation.Landscape;
            this.PaperWidth = 827;
            this.PaperHeight = 1169;
            this.FontFamily = "Arial";
            this.FontSize = 10;
            this.FontStyle = 0;
            this.NrOfCopies = 1;
            this.GoodOnly = false;
            // With BarcodeType None, the barcode left, top, width and height stay at 0.
            this.BarcodeType = BarcodeType.None;
        }
        #endregion construction

        /// <summary>
        /// The int argument is not used. Template is shown under the label TemplateFile, and
        /// GoodOnly appears as yes or no. Fonts, copies and items to print are not included in the
        /// text.
        /// </summary>
        public string ToString(int i) {
            return string.Format("Name={0}, Orientation={1}, PaperWidth={2}, PaperHeight={3}, TemplateFile={4}, GoodOnly={5}, Barcode={6}",
                Name, PageOrientation, PaperWidth, PaperHeight, Template, GoodOnly ? "yes" : "no", BarcodeType.ToString()
                );
        }


    }
}
