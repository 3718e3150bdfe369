/*
 * Holds the group printer's settings as public fields so the shared XmlSerializer can write and
 * read them. The serializer uses the private constructor, and new components use the public one
 * with its defaults. GetControl supplies the editor control, and Printer copies these fields into
 * a label configuration for each print.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using MELSAVIA.Rig.Generic;
using Common;
using Results.Output.Printers;
using MELSAVIA.Rig.Configs;

namespace MELSAVIA.Rig.Output.Printers.GroupPrinting.Single
{
	public class PrinterCfg : ComponentCfgBase, IComponentCfg
	{
		/// <summary>
		/// Built once and shared; FromTypes is given a single type, so element 0 is its serializer.
		/// </summary>
		public static XmlSerializer Serializer =
			XmlSerializer.FromTypes(new[] { typeof(PrinterCfg) })[0];
		
		public String   PrinterName;
		
		public String 	Template;
		
		public PageOrientation PageOrientation;
		public Int32 PaperWidth;
		public Int32 PaperHeight;

        public String[] ItemsToPrint;
		public String	FontFamily;
		public Int32	FontSize, FontStyle;
		public Culture	Culture;

		public Int32 NrOfCopies;

		public Boolean GoodOnly;
		public BarcodeType BarcodeType;
		public Int32 BarcodeLeft, BarcodeTop;
		public Int32 BarcodeWidth, BarcodeHeight;

		public override XmlSerializer GetSerializer()
		{
			return Serializer;
		}

		public IComponentCfgCtrl GetControl(System.Collections.Generic.IList<Config.Entities.Component> cmpntEntities)
		{
			return new PrinterCfgCtrl();
		}

		private PrinterCfg()
		{}
		
		/// <summary>
		/// New configs have no parent, an empty template, portrait orientation, one copy and no
		/// barcode; PrinterName and ItemsToPrint stay null.
		/// </summary>
		public PrinterCfg(String name, IComponentFactory factory) : this()
		{
			Name = name;
			Factory = factory;
			ParentName = String.Empty;
			
			Template = String.Empty;

			PageOrientation = PageOrientation.Portrait;
			PaperWidth = 827;
			PaperHeight= 1169;

			FontFamily = "Arial";
			FontSize = 10;
			FontStyle = 0;

			NrOfCopies = 1;

			GoodOnly = false;
			BarcodeType = BarcodeType.None;
		}

		public String ToString(Int32 i)
		{
			return String.Format("Name={0}, Orientation={1}, PaperWidth={2}, PaperHeight={3}, TemplateFile={4}, GoodOnly={5}, Barcode={6}",
                Name, PageOrientation, PaperWidth, PaperHeight, Template, GoodOnly ? "yes" : "no", BarcodeType.ToString());
		}
	}
}
