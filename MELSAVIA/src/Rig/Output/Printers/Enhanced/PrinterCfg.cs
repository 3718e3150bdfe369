/*
 * Holds the persisted layout, font, content, copy and barcode settings of one Enhanced printer,
 * serialized to XML through one shared serializer. The public constructor fills in usable
 * defaults, and Printer copies these fields into its runtime state and into the print document
 * config.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using Results.Output.Printers;

namespace MELSAVIA.Rig.Output.Printers.Enhanced
{
  public class PrinterCfg : ComponentCfgBase, IComponentCfg
  {
    /// <summary>
    /// Created once for the type and shared by GetSerializer and the factories.
    /// </summary>
    public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(PrinterCfg) })[0];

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
    public bool GoodOnly;
    public bool SupressPrinting;
    public Culture Culture;
    public string[] CommonItems;
    public string[] SelectedItems;
    public string Header;
    public string Footer;
    public string DocName;
    public int NrOfCopies;
    public BarcodeType BarcodeType;
    public int BarcodeWidth;
    public int BarcodeHeight;

    /// <summary>
    /// Not written to or read from XML; it is set by the public constructor.
    /// </summary>
    [XmlIgnore]
    public MetersKind MetersKind;

    public override XmlSerializer GetSerializer()
    {
      return Serializer;
    }

    /// <summary>
    /// Returns a new editor control; the entity list is not used.
    /// </summary>
    public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
    {
      return new PrinterCfgCtrl();
    }

    private PrinterCfg()
    {
    }

    /// <summary>
    /// Defaults are 100 for each margin and Arial throughout. The title uses size 18 with style
    /// value 1, and the other texts use size 10 with style 0. There is one copy, and the template,
    /// header, footer and document name are empty. PrinterName stays null, which Printer treats as
    /// the default printer.
    /// </summary>
    public PrinterCfg(string name, IComponentFactory factory, MetersKind metersKind)
      : this()
    {
      this.Name = name;
      this.Factory = factory;
      this.MetersKind = metersKind;

      this.ParentName = string.Empty;

      this.Template = string.Empty;

      this.PageOrientation = PageOrientation.Portrait;
      this.TopMargin = 100;
      this.BottomMargin = 100;
      this.LeftMargin = 100;

      this.TitFntFml = "Arial";
      this.TitFntSz = 18;
      this.TitFntSty = 1;

      this.HdrFntFml = "Arial";
      this.HdrFntSz = 10;
      this.HdrFntSty = 0;

      this.BodyFntFml = "Arial";
      this.BodyFntSz = 10;
      this.BodyFntSty = 0;

      this.FooterFntFml = "Arial";
      this.FooterFntSz = 10;
      this.FooterFntSty = 0;

      this.GoodOnly = false;
      this.SupressPrinting = false;

      this.Header = string.Empty;
      this.Footer = string.Empty;
      this.DocName = string.Empty;
      this.NrOfCopies = 1;
    }

    /// <summary>
    /// The argument is not used. With the defaults this gives "Name=Printer.Enhanced.Compound,
    /// Orientation=Portrait, Margins T=100 B=100 L=100, SupressPrinting=no".
    /// </summary>
    public string ToString(int i)
    {
      return
        string.Format("Name={0}, Orientation={1}, Margins T={2} B={3} L={4}, SupressPrinting={5}",
          Name, this.PageOrientation, this.TopMargin, this.BottomMargin, this.LeftMargin,  SupressPrinting ? "yes" : "no");
    }
  }
}
