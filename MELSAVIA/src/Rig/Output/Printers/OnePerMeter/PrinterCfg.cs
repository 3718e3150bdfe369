using System.Collections.Generic;
using System.Linq;
using Common;
using MELSAVIA.Rig.Generic;
using System.Xml.Serialization;
using Results.Output.Printers;

namespace MELSAVIA.Rig.Output.Printers.OnePerMeter
{
  using Config = global::Config.Entities;

  /// <summary>
  /// Settings of a one-per-meter printer, persisted through XmlSerializer, so public fields are
  /// what gets saved.
  /// </summary>
  public class PrinterCfg : ComponentCfgBase, IComponentCfg
  {
    public string PrinterName;
    public PageOrientation PageOrientation;
    public string Template;
    public int TopMargin;
    public int BottomMargin;
    public int LeftMargin;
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

    #region Printer Properties
    public bool GoodOnly;

    public bool SupressPrinting;

    public Culture Culture;
    #endregion

    #region Header Properties
    public string Header;
    #endregion

    #region Common Tests Properties
    /// <summary>
    /// Widths of the three common-item columns as percentages of the table width.
    /// </summary>
    public int ColW0Pct;    // there is no header as in left column of AoK and Detailed rows are labels
    public string[] CommonItems1;
    public int ColW1Pct;    // column headers in AoK, this left column, otherwise
    public string[] CommonItems2;
    public int ColW2Pct;
    public string[] CommonItems3;
    #endregion

    #region Selected Tests Properties

    // for AoK they are headers, otherwise they are all detalis ro be displayed in rows as specified by the Form (this left and right columns)
    public TableForm Form;

    /// <summary>
    /// Values of Form decide whether SelectedItems act as headers or as row labels.
    /// </summary>
    public Alignment Alignment;


    // for AoK the item is in a separate header for each test result, otherwise the left column
    public string[] SelectedItems;

    // right columns (only if there are two)
    public string[] SelectedItems2;
    #endregion

    #region Below Tests Properties
    /// <summary>
    /// Percentage widths of the three columns below the tests table.
    /// </summary>
    public int BelowW0Pct;
    public string[] BelowItems1;
    public int BelowW1Pct;
    public string[] BelowItems2;
    public int BelowW2Pct;
    public string[] BelowItems3;
    public string Footer;

    public bool TestsAreRows;
    #endregion

    #region Image Properties
    /// <summary>
    /// Positions and sizes of the graph and image areas, in the same units as the margins.
    /// </summary>
    public int GraphLeft;
    public int GraphTop;
    public int GraphWid;
    public int GraphHgh;
    public int ImgLeft;
    public int ImgTop;
    public int ImgWid;
    public int ImgHgh;
    /// <summary>
    /// File name joined to the meter's archive path; with no archive path, no image path is given.
    /// </summary>
    public string ImgName;
    #endregion

    /// <summary>
    /// A string.Format pattern; see Printer.Start for its placeholders.
    /// </summary>
    public string DocName;

    #region Barcode
    public BarcodeType BarcodeType;
    public int BarcodeLeft;
    public int BarcodeTop;
    public int BarcodeWidth;
    public int BarcodeHeight;
    #endregion

    /// <summary>
    /// Set only by the factories' constructor call; a config loaded from XML keeps the default
    /// value.
    /// </summary>
    [XmlIgnore]
    public MetersKind MetersKind; // somewhat tautological, but all uses of PrinterCfg have this context, so it is not saved

    // XmlSerializer requires a default contrctor and a <static?> factory method to instansiate from an XML istream
    public override XmlSerializer GetSerializer() { return Serializer; }
    /// <summary>
    /// Built once and shared, since creating XmlSerializer instances is costly.
    /// </summary>
    public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(PrinterCfg) })[0];

    public IComponentCfgCtrl GetControl(IList<Config.Component> cmpntEntities) { return new PrinterCfgCtrl(); }

    /// <summary>
    /// Private parameterless constructor, which XmlSerializer uses to create instances.
    /// </summary>
    private PrinterCfg() { }

    public PrinterCfg(string name, IComponentFactory factory, MetersKind metersKind)
      : this()
    {
      Name = name;
      Factory = factory;
      MetersKind = metersKind;
      ParentName = string.Empty;
      Template = string.Empty;
      PageOrientation = PageOrientation.Portrait;
      // The default margin is 100 on the top, bottom and left edges.
      TopMargin = BottomMargin = LeftMargin = 100;
      TitFntFml = "Arial";
      TitFntSz = 18;
      // Font style 1 gives a bold title, and 0 means a regular font.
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


      // Printer Properties
      GoodOnly = false;
      SupressPrinting = false;

      // Header Properties
      Header = string.Empty;

      // Footer Properties
      Footer = string.Empty;

      // ImageProperties
      DocName = string.Empty;
      ImgName = string.Empty;

      // Barcodes are off unless a type is chosen.
      BarcodeType = BarcodeType.None;
    }


    /// <summary>
    /// A short summary for logs; the argument is not used.
    /// </summary>
    public string ToString(int i)
    {
      return string.Format("Name={0}, Orientation={1}, Margins T={2} B={3} L={4}, SupressPrinting={5}",
        Name,
        PageOrientation,
        TopMargin,
        BottomMargin,
        LeftMargin,
        SupressPrinting ? "yes" : "no");
    }
  }
}
