using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Threading;
using Common;
using Common.Printers;
using GenCode128;
using Gma.QrCodeNet.Encoding;
using Results.Entities;
using Results.Output.Printers.Enhanced;
using TextRenderer = System.Windows.Forms.TextRenderer;

namespace Results.Output.Printers.OnePerMeter
{
	/// <summary>
	/// The results sheet of one meter, on one page: the form template, the header as title, up to
	/// three columns of common items (caption and value), the table of the meter's tests (one row
	/// per test, or one column per test) with a second table right of it when TestItems2 are
	/// set, up to three columns of items below the tables, the footer, and the error graph, the
	/// meter's image and the barcode of its serial number where the configuration puts them.
	/// Values are formatted in the configured culture.
	/// </summary>
	public class OnePerMeterPrintDocument : PrintersCommon
	{
		private const float GapBetweenColumns = 10;
		private const float GapBetweenTables = 20;

		private readonly Batch batch;
		private readonly WaterMeter wm;
		private readonly OnePerMeterPrinterCfg cfg;
		/// <summary>
		/// When set, the tables hold the meter's results of the automatic tests with this
		/// parameter instead of its regular results.
		/// </summary>
		private readonly string autoTestParam;

		private readonly int printHeight;
		private readonly int printWidth;
		private readonly Font titleFont, headerFont, font, footerFont;
		private readonly float spacingOne, spacingOne4Header;
		private readonly string header;
		private readonly IList<WMeterRsltItemSpec> commonItems1, commonItems2, commonItems3;
		private readonly IList<WMeterRsltItemSpec> testItems, testItems2;
		private readonly IList<WMeterRsltItemSpec> belowItems1, belowItems2, belowItems3;
		private readonly string footer;
		private readonly TableStyle style;

		private System.Globalization.CultureInfo savedCulture;

		public OnePerMeterPrintDocument(Batch batch, OnePerMeterPrinterCfg cfg, WaterMeter wm, string documentName)
			: this(batch, cfg, wm, documentName, null)
		{
		}

		protected OnePerMeterPrintDocument(Batch batch, OnePerMeterPrinterCfg cfg, WaterMeter wm, string documentName, string autoTestParam)
		{
			this.batch = batch;
			this.cfg = cfg;
			this.wm = wm;
			this.autoTestParam = autoTestParam;
			DocumentName = documentName;

			// A '~' in the configured text becomes a line break.
			header = string.IsNullOrEmpty(cfg.Header) ? string.Empty : cfg.Header.Replace("~", Environment.NewLine);
			commonItems1 = WMeterRsltItemSpec.FromStrArray(cfg.CommonItems1);
			commonItems2 = WMeterRsltItemSpec.FromStrArray(cfg.CommonItems2);
			commonItems3 = WMeterRsltItemSpec.FromStrArray(cfg.CommonItems3);
			testItems = WMeterRsltItemSpec.FromStrArray(cfg.TestItems);
			testItems2 = WMeterRsltItemSpec.FromStrArray(cfg.TestItems2);
			belowItems1 = WMeterRsltItemSpec.FromStrArray(cfg.BelowItems1);
			belowItems2 = WMeterRsltItemSpec.FromStrArray(cfg.BelowItems2);
			belowItems3 = WMeterRsltItemSpec.FromStrArray(cfg.BelowItems3);
			footer = string.IsNullOrEmpty(cfg.Footer) ? string.Empty : cfg.Footer.Replace("~", Environment.NewLine);

			titleFont = new Font(cfg.TitFntFml ?? "Arial", cfg.TitFntSz > 0 ? cfg.TitFntSz : 10, (FontStyle)cfg.TitFntSty);
			headerFont = new Font(cfg.HdrFntFml ?? "Arial", cfg.HdrFntSz > 0 ? cfg.HdrFntSz : 10, (FontStyle)cfg.HdrFntSty);
			font = new Font(cfg.BodyFntFml ?? "Arial", cfg.BodyFntSz > 0 ? cfg.BodyFntSz : 10, (FontStyle)cfg.BodyFntSty);
			footerFont = new Font(cfg.FooterFntFml ?? "Arial", cfg.FooterFntSz > 0 ? cfg.FooterFntSz : 10, (FontStyle)cfg.FooterFntSty);

			style = new TableStyle()
			{
				Font = font,
				HeaderFont = headerFont,
				MarginX = 5,
				MarginY = 3,
				LineWidth = 1,
				TopHeadersCount = 1,
				HorizLines = TableLines.FirstSecondAndLast,
				VertLines = TableLines.All
			};

			DefaultPageSettings.Landscape = cfg.PageOrientation == PageOrientation.Landscape;
			// In landscape the paper's width and height swap roles; the right margin equals the
			// left one.
			if (DefaultPageSettings.Landscape)
			{
				printHeight = DefaultPageSettings.PaperSize.Width - cfg.TopMargin - cfg.BottomMargin;
				printWidth = DefaultPageSettings.PaperSize.Height - cfg.LeftMargin - cfg.LeftMargin;
			}
			else
			{
				printHeight = DefaultPageSettings.PaperSize.Height - cfg.TopMargin - cfg.BottomMargin;
				printWidth = DefaultPageSettings.PaperSize.Width - cfg.LeftMargin - cfg.LeftMargin;
			}

			spacingOne = TextRenderer.MeasureText("Abcgq", font).Height;
			spacingOne4Header = TextRenderer.MeasureText("Abcgq", headerFont).Height;
		}

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			base.OnBeginPrint(e);
			savedCulture = Thread.CurrentThread.CurrentCulture;
			if (cfg.CultureInfo != null)
				Thread.CurrentThread.CurrentCulture = cfg.CultureInfo;
		}

		protected override void OnEndPrint(PrintEventArgs e)
		{
			if (savedCulture != null)
				Thread.CurrentThread.CurrentCulture = savedCulture;
			base.OnEndPrint(e);
		}

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			base.OnPrintPage(e);

			// The form template fills the whole sheet (A4 at 100 dpi).
			if (!string.IsNullOrEmpty(cfg.Template))
			{
				string path = Path.Combine("C:\\MELSAVIA\\Templates\\", cfg.Template);
				if (File.Exists(path))
				{
					using (Image templateImage = Image.FromFile(path))
					using (Bitmap scaledTemplate = cfg.PageOrientation == PageOrientation.Portrait ?
						new Bitmap(templateImage, 827, 1169) : new Bitmap(templateImage, 1169, 827))
						e.Graphics.DrawImage(scaledTemplate, new Rectangle(0, 0, scaledTemplate.Width, scaledTemplate.Height));
				}
			}

			/* TITLE */
			SizeF titleSize = e.Graphics.MeasureString(header, titleFont);
			e.Graphics.DrawString(header, titleFont, Brushes.Black,
				new RectangleF(cfg.LeftMargin + Math.Max(0, printWidth - titleSize.Width) / 2, cfg.TopMargin, titleSize.Width + 1, titleSize.Height));
			float top = cfg.TopMargin + titleSize.Height + spacingOne4Header;

			/* COMMON ITEMS */
			top = PrintItemColumns(e, top, cfg.ColW0Pct, cfg.ColW1Pct, cfg.ColW2Pct, commonItems1, commonItems2, commonItems3);
			top += spacingOne4Header;

			/* TESTS */
			Table table1 = CreateTable(testItems);
			Table table2 = CreateTable(testItems2);
			SizeF size1 = table1.Measure(e);
			SizeF size2 = table2.Measure(e);
			float tablesWidth = size1.Width + (table2.IsEmpty() ? 0 : (table1.IsEmpty() ? 0 : GapBetweenTables) + size2.Width);
			float left;
			switch (cfg.Alignment)
			{
				case Alignment.Center:
					left = cfg.LeftMargin + Math.Max(0, printWidth - tablesWidth) / 2; break;
				case Alignment.Right:
					left = cfg.LeftMargin + Math.Max(0, printWidth - tablesWidth); break;
				default:
					left = cfg.LeftMargin; break;
			}
			float bottom = top;
			if (!table1.IsEmpty())
			{
				bottom = Math.Max(bottom, table1.Draw(e, left, top));
				left += size1.Width + GapBetweenTables;
			}
			if (!table2.IsEmpty())
				bottom = Math.Max(bottom, table2.Draw(e, left, top));
			top = bottom + spacingOne4Header;

			/* BELOW ITEMS */
			PrintItemColumns(e, top, cfg.BelowW0Pct, cfg.BelowW1Pct, cfg.BelowW2Pct, belowItems1, belowItems2, belowItems3);

			/* FOOTER: two body lines above the bottom of the printable area */
			SizeF footerSize = e.Graphics.MeasureString(footer, footerFont);
			e.Graphics.DrawString(footer, footerFont, Brushes.Black,
				new RectangleF(cfg.LeftMargin + Math.Max(0, printWidth - footerSize.Width) / 2, cfg.TopMargin + printHeight - 2 * spacingOne, footerSize.Width + 1, footerSize.Height));

			/* GRAPH */
			if (cfg.GraphWid > 0 && cfg.GraphHgh > 0)
			{
				using (var chart = WMChart.GetChart(wm, true))
				{
					chart.Size = new Size(cfg.GraphWid, cfg.GraphHgh);
					chart.Printing.PrintPaint(e.Graphics, new Rectangle(cfg.GraphLeft, cfg.GraphTop, cfg.GraphWid, cfg.GraphHgh));
				}
			}

			/* IMAGE */
			if (cfg.ImgWid > 0 && cfg.ImgHgh > 0 && !string.IsNullOrEmpty(cfg.ImgFullPathName) && File.Exists(cfg.ImgFullPathName))
			{
				using (Image image = Image.FromFile(cfg.ImgFullPathName))
					e.Graphics.DrawImage(image, cfg.ImgLeft, cfg.ImgTop, cfg.ImgWid, cfg.ImgHgh);
			}

			/* BARCODE of the serial number */
			if (!string.IsNullOrEmpty(wm.SerialNr) && cfg.BarcodeWidth > 0 && cfg.BarcodeHeight > 0)
			{
				switch (cfg.BarcodeType)
				{
					case BarcodeType.Code_128_Horizontally:
						using (Image barCode = Code128Rendering.MakeBarcodeImage(wm.SerialNr, 1, true))
							e.Graphics.DrawImage(barCode, cfg.BarcodeLeft, cfg.BarcodeTop, cfg.BarcodeWidth, cfg.BarcodeHeight);
						break;
					case BarcodeType.Code_128_Vertically:
						using (Image barCode = Code128Rendering.MakeBarcodeImage(wm.SerialNr, 1, true))
						{
							barCode.RotateFlip(RotateFlipType.Rotate90FlipNone);
							e.Graphics.DrawImage(barCode, cfg.BarcodeLeft, cfg.BarcodeTop, cfg.BarcodeWidth, cfg.BarcodeHeight);
						}
						break;
					case BarcodeType.QR_Code:
						EnhancedPrintDocument.DrawQR(e.Graphics, new QrEncoder().Encode(wm.SerialNr), cfg.BarcodeLeft, cfg.BarcodeTop, cfg.BarcodeWidth, cfg.BarcodeHeight);
						break;
				}
			}

			e.HasMorePages = false;
		}

		/// <summary>
		/// The table of the meter's tests for the given items; empty when there are no items.
		/// </summary>
		private Table CreateTable(IList<WMeterRsltItemSpec> items)
		{
			if (items.Count == 0)
				return new Table(0, style);
			return cfg.TestsAreRows
				? Table.Create_TestsAreRows(wm, items, style, autoTestParam)
				: Table.Create_TestsAreColumns(wm, items, style, autoTestParam);
		}

		/// <summary>
		/// Prints up to three columns of items, each a caption and the meter's value, the first
		/// column starting at w0Pct percent of the printable width and each next one w1Pct and
		/// w2Pct further. Returns the y below the longest column.
		/// </summary>
		private float PrintItemColumns(PrintPageEventArgs e, float top, int w0Pct, int w1Pct, int w2Pct,
			IList<WMeterRsltItemSpec> items1, IList<WMeterRsltItemSpec> items2, IList<WMeterRsltItemSpec> items3)
		{
			float bottom = top;
			float[] lefts =
			{
				cfg.LeftMargin + printWidth * 0.01f * w0Pct,
				cfg.LeftMargin + printWidth * 0.01f * (w0Pct + w1Pct),
				cfg.LeftMargin + printWidth * 0.01f * (w0Pct + w1Pct + w2Pct)
			};
			IList<WMeterRsltItemSpec>[] columns = { items1, items2, items3 };
			for (int c = 0; c < columns.Length; c++)
			{
				IList<WMeterRsltItemSpec> items = columns[c];
				if (items.Count == 0)
					continue;

				float captionWidth = 0;
				foreach (WMeterRsltItemSpec spec in items)
					captionWidth = Math.Max(captionWidth, e.Graphics.MeasureString((spec.Caption ?? string.Empty).Replace("~", Environment.NewLine), font).Width);

				float y = top;
				foreach (WMeterRsltItemSpec spec in items)
				{
					string caption = (spec.Caption ?? string.Empty).Replace("~", Environment.NewLine);
					string value = spec.Print(wm).Split('|')[0];
					float h = Math.Max(spacingOne, Math.Max(e.Graphics.MeasureString(caption, font).Height, e.Graphics.MeasureString(value, font).Height));
					PrintAt(e, caption, font, lefts[c], y, captionWidth + 1, h, spec.Alignment, VertAlignment.Top);
					PrintAt(e, value, font, lefts[c] + captionWidth + GapBetweenColumns, y, printWidth, h, Alignment.Left, VertAlignment.Top);
					y += h;
				}
				bottom = Math.Max(bottom, y);
			}
			return bottom;
		}
	}
}
