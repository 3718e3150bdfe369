/*
 * Holds the settings of the multi-label printer component as public fields, and a single shared
 * XmlSerializer reads and writes them. The public constructor fills the defaults for a new
 * component. A running Printer reads these fields directly and takes new values from a matching
 * instance one field at a time.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;

using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;
using Config.Entities;
using Common;

namespace MELSAVIA.Rig.Output.Printers.MultiLabel
{
  /// <summary>
  /// Configuration for MELSAVIA.Rig.Output.Printers.MultiLabel.
  /// </summary>
  public class PrinterCfg : ComponentCfgBase, IComponentCfg
  {
    /// <summary>
    /// Null or empty keeps the default printer, and the same value is given to the online check.
    /// </summary>
    public string PrinterName;
    public PageOrientation PageOrientation;
    public int LabelColumnsCount;
    public int LeftTopLabelLeft;
    public int LeftTopLabelTop;
    /// <summary>
    /// A value of 0 suppresses printing, and a value of N prints N separately named documents.
    /// </summary>
    public int NrOfCopies;
    public bool GoodOnly;
    /// <summary>
    /// Parsed by WMeterRsltItemSpec.FromStrArray into the printer's item specs.
    /// </summary>
    public string[] ItemsToPrint;
    public int LabelWidth;
    public int LabelHeight;
    public string Template;
    public string FontFamily;
    public int FontSize;
    public int FontStyle;
    /// <summary>
    /// Culture.system keeps the thread culture, and any other value is passed by name to
    /// CultureInfo, so enum names must be valid culture names.
    /// </summary>
    public Culture Culture;

    public Results.Output.Printers.BarcodeType BarcodeType;
    public int BarcodeLeft;
    public int BarcodeTop;
    public int BarcodeWidth;
    public int BarcodeHeight;

    /// <summary>
    /// Built once for the type. FromTypes returns serializers in the order of the types given, so
    /// index 0 is the one for PrinterCfg.
    /// </summary>
    public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(PrinterCfg) })[0];

    /// <summary>
    /// Returns this instance's serializer.
    /// Every subclass defines it's own.
    /// </summary>
    /// <returns>Serializer</returns>
    public override XmlSerializer GetSerializer()
    {
      return Serializer;
    }

    /// <summary>
    /// Returns control to edit this instance.
    /// </summary>
    /// <returns>Component configuration control.</returns>
    public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
    {
      return new PrinterCfgCtrl();
    }
    private PrinterCfg() : base() { }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="name">Component name.</param>
    public PrinterCfg(string name, IComponentFactory factory) : this()
    {
      // ParentName starts empty. LabelColumnsCount and the label and barcode offsets are not set,
      // so they stay at 0.
      Name = name;
      Factory = factory;
      ParentName = string.Empty;

      Template = string.Empty;
      PageOrientation = PageOrientation.Portrait;
      LabelWidth = 827;
      LabelHeight = 1169;
      FontFamily = "Arial";
      FontSize = 10;
      FontStyle = 0;
      NrOfCopies = 1;
      GoodOnly = false;
      BarcodeType = Results.Output.Printers.BarcodeType.None;
    }

    /// <summary>
    /// To string.
    /// </summary>
    /// <param name="i">Identation.</param>
    /// <returns>To string.</returns>
    public string ToString(int i)
    {
      // Copies, fonts, culture and printer name are left out of this summary.
      return string.Format("Name={0}, Orientation={1}, LabelClmnsCnt={2}, LabelW={3}, LabelH={4}, Barcode={5}, TemplateFile={6}",
        Name, PageOrientation, LabelColumnsCount, LabelWidth, LabelHeight, BarcodeType.ToString(), Template);
    }
  }
}
