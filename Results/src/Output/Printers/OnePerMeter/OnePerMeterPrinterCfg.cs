using Common;

namespace Results.Output.Printers.OnePerMeter
{
    /// <summary>
    /// Settings of the one-sheet-per-meter report: page and fonts, the header, three columns of
    /// common items, the table of tests (TestItems, a second table right of it from TestItems2),
    /// three columns of items below it, the footer, and where the error graph, the meter's image
    /// and its serial number's barcode go. The column widths are percentages of the printable
    /// width; positions and sizes are in the page's units (hundredths of an inch).
    /// </summary>
    public class OnePerMeterPrinterCfg
    {
        public PageOrientation PageOrientation;
        public string Template;
        public int TopMargin;
        public int BottomMargin;
        public int LeftMargin;
        public string TitFntFml;
        public int TitFntSz;
        public int TitFntSty;
        public string HdrFntFml;
        public int HdrFntSz;
        public int HdrFntSty;
        public string BodyFntFml;
        public int BodyFntSz;
        public int BodyFntSty;
        public string FooterFntFml;
        public int FooterFntSz;
        public int FooterFntSty;
        public bool GoodOnly;
        public bool SupressPrinting;
        public System.Globalization.CultureInfo CultureInfo;

        public string Header;
        public int ColW0Pct;
        public int ColW1Pct;
        public int ColW2Pct;
        public string[] CommonItems1;
        public string[] CommonItems2;
        public string[] CommonItems3;
        public TableForm Form;
        /// <summary>
        /// Where the table of tests stands across the page.
        /// </summary>
        public Alignment Alignment;
        public string[] TestItems;
        public string[] TestItems2;
        public int BelowW0Pct;
        public int BelowW1Pct;
        public int BelowW2Pct;
        public string[] BelowItems1;
        public string[] BelowItems2;
        public string[] BelowItems3;
        public string Footer;

        public bool TestsAreRows;
        public int GraphLeft;
        public int GraphTop;
        public int GraphWid;
        public int GraphHgh;
        public int ImgLeft;
        public int ImgTop;
        public int ImgWid;
        public int ImgHgh;
        public string ImgFullPathName;

        public BarcodeType BarcodeType;
        public int BarcodeLeft;
        public int BarcodeTop;
        public int BarcodeWidth;
        public int BarcodeHeight;
    }
}
