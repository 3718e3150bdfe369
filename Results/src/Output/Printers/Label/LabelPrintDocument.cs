/*
 * Prints a single water meter's label: an optional background template stretched to the configured
 * paper size, each configured item drawn at coordinates taken from its caption, and an optional
 * barcode or QR code of the serial number at a fixed position. The constructor turns
 * LabelPrinterCfg into a font and item specs once, and OnPrintPage reads them on each call.
 */
using Common;
using Common.Printers;
using GenCode128;
using Gma.QrCodeNet.Encoding;
using Results.Entities;
using Results.Output.Printers.Label;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;


namespace Results.Output.Printers.Label
{
    public class LabelPrintDocument : PrintersCommon
    {
        private readonly int printHeight;
        private readonly int printWidth;
        private readonly IList<WMeterRsltItemSpec> itemsToPrint;
        private readonly Font font;
        private LabelPrinterCfg cfg;
        private WaterMeter wm;

        public LabelPrintDocument(LabelPrinterCfg cfg, WaterMeter wm, string documentName)
        {
            base.DocumentName = documentName;
            this.cfg = cfg;
            this.wm = wm;

            this.itemsToPrint = WMeterRsltItemSpec.FromStrArray(cfg.ItemsToPrint);
            this.font = new Font(
                cfg.FontFamily ?? "Arial",
                cfg.FontSize > 0 ? cfg.FontSize : 10,
                (FontStyle)cfg.FontStyle);
            DefaultPageSettings.Landscape = (cfg.PageOrientation == PageOrientation.Landscape);

            // The configured paper size, in page units, is the drawing area for the template and
            // for every item.
            this.printHeight = cfg.PaperHeight;
            this.printWidth = cfg.PaperWidth;
        }


        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
        }
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);

            if (!string.IsNullOrEmpty(cfg.Template))
            {
                // Template files are read from C:\MELSAVIA\Templates; a missing file is ignored.
                string filename = Path.Combine("C:\\MELSAVIA\\Templates\\", cfg.Template);
                if (System.IO.File.Exists(filename))
                {
                        using (Image templateImage = Image.FromFile(filename))
                        using (Bitmap scaledTemplate = new Bitmap(templateImage, printWidth, printHeight))
                            e.Graphics.DrawImage(scaledTemplate,
                                new Rectangle(0, 0, printWidth, printHeight));
                }
            }

            // An item's caption must begin with 'x;y', e.g. '20;35;Serial' draws the item's value
            // at (20, 35); a caption with fewer fields or non-numeric coordinates is skipped.
            foreach(var itemToPrint in itemsToPrint)
            {
                string[] words = itemToPrint.Caption.Split(';');
                if (words.Length >= 2)
                {
                    if (int.TryParse(words[0].Trim(' '), out int x) && int.TryParse(words[1].Trim(' '), out int y)) { 
                        // The layout box takes the full paper width and height measured from the
                        // item's origin.
                        RectangleF itemRectangle = new RectangleF(x, y, printWidth, printHeight);
                        e.Graphics.DrawString(itemToPrint.Print(wm), font, Brushes.Black, itemRectangle);
                    }
                }
            }

            // Only barcode types ordered before Mail_Program are drawn here; any exception while
            // encoding or drawing is dropped, and the rest of the label is already drawn.
            if(cfg.BarcodeType != BarcodeType.None && cfg.BarcodeType < BarcodeType.Mail_Program)
            {
                try
                {

                    if (cfg.BarcodeType == BarcodeType.QR_Code)
                    {
                        QrCode qrCode = encoder.Encode(wm.SerialNr);
                        DrawQR(e.Graphics, qrCode, cfg.BarcodeLeft,cfg.BarcodeTop,cfg.BarcodeWidth,cfg.BarcodeHeight);
                    }
                    else if (cfg.BarcodeType == BarcodeType.Code_128_Horizontally || cfg.BarcodeType == BarcodeType.Code_128_Vertically)
                    {
                        Image barCode = Code128Rendering.MakeBarcodeImage(wm.SerialNr, 1, true);
                        if (cfg.BarcodeType == BarcodeType.Code_128_Vertically)
                            barCode.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        e.Graphics.DrawImage(barCode, cfg.BarcodeLeft, cfg.BarcodeTop, cfg.BarcodeWidth, cfg.BarcodeHeight);
                    }

                }
                catch (Exception)
                {
                }
            }
       }
        static QrEncoder encoder = new QrEncoder();
        /// <summary>
        /// Paints each dark QR module as a filled square of width / Matrix.Width by height /
        /// Matrix.Height, after setting anti-aliasing and high-quality modes on the page Graphics.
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
    /// Settings for a single label; BarcodeLeft and BarcodeTop are absolute page coordinates, and
    /// each entry of ItemsToPrint starts with its x;y position.
    /// </summary>
    public class LabelPrinterCfg
    {
        public string Template; 
        public PageOrientation PageOrientation;
        public int PaperWidth;
        public int PaperHeight;
        public string[] ItemsToPrint;
        public string FontFamily;
        public int FontSize;
        public int FontStyle;
        public System.Globalization.CultureInfo CultureInfo;
        public bool GoodOnly;

        public BarcodeType BarcodeType;
        public int BarcodeLeft;
        public int BarcodeTop;
        public int BarcodeWidth;
        public int BarcodeHeight;
    }

}
