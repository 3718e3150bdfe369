/*
 * Holds the settings record for the one-per-batch report and draws a batch as a grid of labels on
 * a page. MultiLabelPrintDocument walks batch.WaterMeters in order, skips disabled meters and,
 * with GoodOnly, failed ones, and for each remaining meter draws the template, the placed items
 * and the barcode inside that meter's own label cell. The cell origin moves right by the label
 * width for each meter and wraps to a new row after LabelColumnsCount labels. Every position
 * inside a label is an offset from its cell's top-left corner.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Common;
using Common.Printers;
using GenCode128;
using Gma.QrCodeNet.Encoding;
using Results.Entities;
using Results.Output.Printers.MultiLabel;
using Results.Resources;

namespace Results.Output.Printers.OnePerBatch
{
    /// <summary>
    /// Settings record with the same font and margin scheme as EnhancedPrinterCfg, plus
    /// column-width percentages, three-part common and below-table item lists, two table forms with
    /// their test items, and graph and image rectangles.
    /// </summary>
    public class OnePerBatchPrinterCfg
    {
        public string AutoTestParam;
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
        public string[] TestItems;
        public TableForm Form2;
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
    }
}

namespace Results.Output.Printers.MultiLabel
{
    public class MultiLabelPrintDocument : PrintersCommon
    {

        private readonly int labelHeight;
        private readonly int labelWidth;
        private readonly IList<WMeterRsltItemSpec> itemsToPrint;
        private readonly Font font;
        private Batch batch;
        private MultiLabelPrinterCfg cfg;
        private IList<WaterMeter> waterMeters;

        public MultiLabelPrintDocument(Batch batch, MultiLabelPrinterCfg cfg, string documentName)
        {
            base.DocumentName = documentName;
            this.batch = batch;
            this.waterMeters = batch.WaterMeters;
            this.cfg = cfg;

            this.itemsToPrint = WMeterRsltItemSpec.FromStrArray(cfg.ItemsToPrint);
            this.font = new Font(
                cfg.FontFamily??"Arial",
                cfg.FontSize > 0 ? cfg.FontSize : 10,
                (FontStyle)cfg.FontStyle);
            DefaultPageSettings.Landscape = (cfg.PageOrientation == PageOrientation.Landscape);

            labelHeight = cfg.LabelHeight;
            labelWidth = cfg.LabelWidth;
        }


        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
        }
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);

            // col counts the labels in the current row, and left and top hold the current cell's
            // top-left corner, starting at the configured first label.
            int col = 0, left = cfg.LeftTopLabelLeft, top = cfg.LeftTopLabelTop;
            foreach (WaterMeter wm in waterMeters)
            {
                // Skipped meters don't move the grid, so the next eligible meter takes their cell.
                if (wm.Disabled) continue;
                if (cfg.GoodOnly && !wm.Passed) continue;

                // The template is reloaded and stretched into every label cell.
                if (!string.IsNullOrEmpty(cfg.Template))
                {
                    // Template names resolve under C:\MELSAVIA\Templates; a missing file just prints
                    // the label without a background.
                    string filename = Path.Combine("C:\\MELSAVIA\\Templates\\", cfg.Template);
                    if (System.IO.File.Exists(filename))
                    {
                        using (Image templateImage = Image.FromFile(filename))
                        using (Bitmap scaledTemplate = new Bitmap(templateImage, labelWidth, labelHeight))
                            e.Graphics.DrawImage(scaledTemplate,
                                new Rectangle(left, top, labelWidth, labelHeight));
                    }
                }

                foreach (var itemToPrint in itemsToPrint)
                {
                    string[] words = itemToPrint.Caption.Split(';');
                    if (words.Length >= 2)
                    {
                        if (int.TryParse(words[0].Trim(' '), out int x) && int.TryParse(words[1].Trim(' '), out int y))
                        {
                            // Item coordinates are relative to the cell, and the layout box is cut
                            // to what remains of the label, e.g. x = 20 on a 200-wide label leaves
                            // 180 units.
                            RectangleF itemRectangle = new RectangleF(left + x, top + y, labelWidth - x, labelHeight - y);
                            e.Graphics.DrawString(itemToPrint.Print(wm), font, Brushes.Black, itemRectangle);
                        }
                    }
                }

                // Barcode offsets are also relative to the cell; errors while encoding or drawing
                // are dropped, so the label's text still prints.
                if (cfg.BarcodeType != BarcodeType.None && cfg.BarcodeType < BarcodeType.Mail_Program)
                {
                    try
                    {

                        if (cfg.BarcodeType == BarcodeType.QR_Code)
                        {
                            QrCode qrCode = encoder.Encode(wm.SerialNr);
                            DrawQR(e.Graphics, qrCode, left + cfg.BarcodeLeft, top + cfg.BarcodeTop, cfg.BarcodeWidth, cfg.BarcodeHeight);
                        }
                        else if (cfg.BarcodeType == BarcodeType.Code_128_Horizontally || cfg.BarcodeType == BarcodeType.Code_128_Vertically)
                        {
                            Image barCode = Code128Rendering.MakeBarcodeImage(wm.SerialNr, 1, true);
                            if (cfg.BarcodeType == BarcodeType.Code_128_Vertically)
                                barCode.RotateFlip(RotateFlipType.Rotate90FlipNone);
                            e.Graphics.DrawImage(barCode, left + cfg.BarcodeLeft, top + cfg.BarcodeTop, cfg.BarcodeWidth, cfg.BarcodeHeight);
                        }

                    }
                    catch (Exception)
                    {
                    }
                }

                // After LabelColumnsCount labels the row wraps, e.g. 3 columns 200 wide starting
                // at x = 10 put labels at 10, 210 and 410, then back at 10 one label height lower;
                // with a count of zero or less col never matches and every label stays on one row.
                if (++col == cfg.LabelColumnsCount)
                {
                    col = 0;
                    left = cfg.LeftTopLabelLeft;
                    top += cfg.LabelHeight;
                }
                else
                    left += cfg.LabelWidth;
            }
        }
        static QrEncoder encoder = new QrEncoder();
        /// <summary>
        /// Paints each dark QR module as a square of box width / Matrix.Width by box height /
        /// Matrix.Height, with anti-aliasing and high-quality modes set on the page Graphics.
        /// </summary>
        public static void DrawQR(Graphics g, QrCode qrCode,float left,float top,float width,float height)
        {
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            float pixWid = width / qrCode.Matrix.Width,pixHgh = height/qrCode.Matrix.Height;
            for (int row = 0; row < qrCode.Matrix.Height; row++)
                for (int col = 0; col < qrCode.Matrix.Width; col++)
                    if (qrCode.Matrix[col, row])
                        g.FillRectangle(Brushes.Black, new RectangleF(left + col * pixWid, top + row * pixHgh, pixWid, pixHgh));
       }
    }

    /// <summary>
    /// Grid settings: LeftTopLabelLeft and LeftTopLabelTop place the first cell, LabelWidth and
    /// LabelHeight are both the cell size and the column and row step, and item and barcode
    /// positions are offsets within a cell.
    /// </summary>
    public class MultiLabelPrinterCfg
    {
        public PageOrientation PageOrientation;
        public int LabelColumnsCount;
        public int LeftTopLabelLeft;
        public int LeftTopLabelTop;
        public bool GoodOnly;

        public string[] ItemsToPrint;
        public int LabelWidth;
        public int LabelHeight;
        public string Template;

        public string FontFamily;
        public int FontSize;
        public int FontStyle;
        public System.Globalization.CultureInfo CultureInfo;
        
        public BarcodeType BarcodeType;
        public int BarcodeLeft;
        public int BarcodeTop;
        public int BarcodeWidth;
        public int BarcodeHeight;
    }
}
