/*
 * Prints a batch of water meter results as a paged report: a title, a block of common items taken
 * from the first meter, then one header line, an optional barcode and a test table for each meter,
 * with a centred footer and page number on every page. The first call to OnPrintPage measures the
 * title and one meter's table to work out how many meters fit on the first and later pages and the
 * total page count, and later pages reuse those numbers. pageNr and nextWMNr carry progress
 * between page calls and are reset in OnBeginPrint. EnhancedPrinterCfg supplies the margins,
 * fonts, texts, item lists and barcode settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Common;
using Gma.QrCodeNet.Encoding;
using Results.Entities;
using Results.Output.Printers.Enhanced;
using Results.Output.Printers.OnePerBatch;
using GenCode128;

namespace Results.Output.Printers.Enhanced
{
    public class EnhancedPrintDocument : PrintDocument
    {
        /// <summary>
        /// Usable page height and width in page units, worked out once in the constructor from the
        /// default paper size and the margins.
        /// </summary>
        private readonly int printHeight;
        private readonly int printWidth;
        private readonly int topMargin, bottomMargin, leftMargin;
        private readonly int TitleX, TitleY;
        private readonly int spacingOne, spacingOneAndHalf, spacingOne4Header, spacingOneAndHalf4Header, spacingOne4Footer;
        private readonly Font titleFont, headerFont, font, footerFont;
        private readonly string header;
        private readonly IList<WMeterRsltItemSpec> commonItems;
        private readonly IList<WMeterRsltItemSpec> testItems;
        private readonly string footer;
        /// <summary>
        /// Set on the first page from the barcode setting and the table height; PrintWM and the
        /// page loop use them on every later page.
        /// </summary>
        private int spacingAboveTable, spacingBelowTable;
        private int CommonTop, BodyTop;
        private int titleHeight;
        private int commonHeight;
        private TableStyle style; 
        private Batch batch;
        private EnhancedPrinterCfg cfg;
        /// <summary>
        /// Meter capacity of the first page and of each later page, and the index into
        /// batch.WaterMeters where the next page starts; nextWMNr moves forward by a full page
        /// quota on each call.
        /// </summary>
        private int nrWMsOnFirstPage, nrWMsOnNextPage, nextWMNr;
        private int nrPages, pageNr;

        public EnhancedPrintDocument(Batch batch, EnhancedPrinterCfg cfg, string documentName)
        {
            this.batch = batch;
            this.cfg = cfg;
            this.DocumentName = documentName;

            topMargin = cfg.TopMargin;
            bottomMargin = cfg.BottomMargin;
            leftMargin = cfg.LeftMargin;
            // A '~' in the configured header or footer becomes a line break, so a one-line setting
            // can hold several lines; a null or empty setting prints nothing.
            header = string.IsNullOrEmpty(cfg.Header)?string.Empty:cfg.Header.Replace("~", Environment.NewLine);
            commonItems = WMeterRsltItemSpec.FromStrArray(cfg.CommonItems);
            testItems = WMeterRsltItemSpec.FromStrArray(cfg.TestItems);
            footer = string.IsNullOrEmpty(cfg.Footer) ? string.Empty : cfg.Footer.Replace("~", Environment.NewLine);
            // Each font falls back to Arial and size 10 when the family is null or the size is not
            // positive; the style integer is cast straight to FontStyle flags, so 0 gives regular.
            titleFont = new Font(
                cfg.TitFntFml??"Arial",
                cfg.TitFntSz > 0 ? cfg.TitFntSz : 10,
                (FontStyle)cfg.TitFntSty);
            headerFont = new Font(
                cfg.HdrFntFml??"Arial",
                cfg.HdrFntSz > 0 ? cfg.HdrFntSz : 10, 
                (FontStyle)cfg.HdrFntSty);
            font = new Font(
                cfg.BodyFntFml??"Arial",
                cfg.BodyFntSz > 0 ? cfg.BodyFntSz : 10,
                (FontStyle)cfg.BodyFntSty);
            footerFont = new Font(
                cfg.FooterFntFml?? "Arial",
                cfg.FooterFntSz > 0 ? cfg.FooterFntSz : 10,
                (FontStyle)cfg.FooterFntSty);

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

            // In landscape the paper's width and height are swapped, so printHeight always runs
            // down the printed page; the same left margin is taken off both sides of the width.
            DefaultPageSettings.Landscape = (cfg.PageOrientation == PageOrientation.Landscape);
            if (DefaultPageSettings.Landscape)
            {
                printHeight = this.DefaultPageSettings.PaperSize.Width - this.topMargin - this.bottomMargin;
                printWidth = this.DefaultPageSettings.PaperSize.Height - this.leftMargin - this.leftMargin;
            }
            else
            {
                printHeight = this.DefaultPageSettings.PaperSize.Height - this.topMargin - this.bottomMargin;
                printWidth = this.DefaultPageSettings.PaperSize.Width - this.leftMargin - this.leftMargin;
            }
            // Line heights come from measuring a sample that has both ascenders and descenders in
            // each font; the one-and-a-half spacings use integer maths, e.g. a 15-unit line gives
            // 22.
            spacingOne = TextRenderer.MeasureText("Abcgq", font).Height;
            spacingOneAndHalf = 3 * spacingOne / 2;
            spacingOne4Header = TextRenderer.MeasureText("Abcgq", headerFont).Height;
            spacingOneAndHalf4Header = 3 * spacingOne4Header / 2;
            spacingOne4Footer = TextRenderer.MeasureText("Abcgq", footerFont).Height;

             TitleX = cfg.LeftMargin;
            TitleY = cfg.TopMargin;

            // Paging state lives in the document and is set back to the first page at the start
            // of each print run.
            pageNr = 1;
            nextWMNr = 0;
        }


        /// <summary>
        /// Resetting the page number and meter index lets the same document print again from the
        /// first meter, and the page-one layout is worked out afresh.
        /// </summary>
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            pageNr = 1;
            nextWMNr = 0;
        }
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);

            // The optional background template is scaled to a fixed pixel size, with width and
            // height swapped for landscape, and drawn at the page origin before any text; a
            // missing file is skipped.
            if (!string.IsNullOrEmpty(cfg.Template))
            {
                string filename = Path.Combine("C:\\MELSAVIA\\Templates\\", cfg.Template);
                if (System.IO.File.Exists(filename))
                {
                    using (Image templateImage = Image.FromFile(filename))
                    using (Bitmap scaledTemplate = cfg.PageOrientation == PageOrientation.Portrait ?
                        new Bitmap(templateImage, 827,1169) : new Bitmap(templateImage, 1169, 827))
                        e.Graphics.DrawImage(scaledTemplate,
                            new Rectangle(0, 0, scaledTemplate.Width, scaledTemplate.Height));
                }
            }

            StringFormat noLineNoName = new StringFormat(StringFormatFlags.LineLimit);
            // Layout is worked out only on the first page, so the layout fields keep their
            // first-page values for the rest of the print run.
            if (pageNr == 1)
            {
                titleHeight = TextRenderer.MeasureText(header, titleFont).Height;
                CommonTop = TitleY + titleHeight + spacingOne4Header;
                commonHeight = commonItems.Count * spacingOne;
                BodyTop = CommonTop + commonHeight + spacingOne4Header;
                // One meter's table is built and measured only to size every meter's block, so the
                // batch must hold at least one meter and all tables are assumed to share this
                // height.
                Table table_1 = Table.Create_TestsAreRows(batch.WaterMeters[0], testItems, style);
                SizeF tablesize =  table_1.Measure(e);
                if (cfg.BarcodeType == BarcodeType.None)
                {
                    spacingAboveTable = spacingOneAndHalf4Header;                    
                }
                else
                {
                    // With a barcode, the gap above each table must hold the barcode, e.g. a
                    // 16-unit header line and a barcode height of 40 give max(24, 40 + 8) = 48.
                    spacingAboveTable = Math.Max(spacingOneAndHalf4Header, cfg.BarcodeHeight + spacingOne4Header/2);
                }
                // A table that measures zero height gets only half a header line below it.
                spacingBelowTable = (tablesize.Height > 0) ? spacingOneAndHalf4Header:spacingOne4Header/2;
                int hghPerWaterMeter = (int)tablesize.Height + spacingAboveTable + spacingBelowTable;

                // The first page loses the title and the common block, so its capacity starts at
                // BodyTop; every page keeps two body lines at the bottom for the footer and page
                // number. The later-page capacity is held at 1 or more so the page count below
                // cannot divide by zero.
                nrWMsOnFirstPage = (printHeight - BodyTop + TitleY - 2 * spacingOne) / hghPerWaterMeter;
                nrWMsOnNextPage = (printHeight - 2 * spacingOne) / hghPerWaterMeter;
                nrWMsOnNextPage = Math.Max(nrWMsOnNextPage, 1);
                // Ceiling division over the meters left after page one, e.g. 10 meters with 3 on
                // the first page and 4 on each later page give 1 + (7 + 3) / 4 = 3 pages.
                nrPages = 1 + (batch.WaterMeters.Count - nrWMsOnFirstPage + nrWMsOnNextPage - 1) / nrWMsOnNextPage;

                RectangleF titleRectangle = new RectangleF(TitleX, TitleY, printWidth, titleHeight);
                e.Graphics.DrawString(header, titleFont, Brushes.Black, titleRectangle);
                string[] commonLabels = new string[commonItems.Count];
                string[] commonDetails = new string[commonItems.Count];
                int c = 0;
                foreach (WMeterRsltItemSpec item in commonItems)
                {
                    commonLabels[c] = item.Caption;
                    // Every common value is read from the first meter; with an empty batch the
                    // values print blank.
                    commonDetails[c] = (batch.WaterMeters.Count > 0) ? item.Print(batch.WaterMeters[0]) : string.Empty;
                    c++;
                }

                int maxCommonLabelCharCount = 0;
                foreach (string s in commonLabels)
                    if (s.Length > maxCommonLabelCharCount) maxCommonLabelCharCount = s.Length;

                for (int i = 0; i < Math.Min(commonLabels.Length,commonDetails.Length); i++)
                {
                    // Labels start at the left margin and values at a fixed x of 300, one body
                    // line apart.
                    PrintAt(e, leftMargin, CommonTop + spacingOne * i, commonLabels[i]);
                    PrintAt(e, 300, CommonTop + spacingOne * i, commonDetails[i]);
                }
                
            }

            // Later pages start their meters at the top margin, because no title or common block
            // is drawn there.
            int firstItemTop = (pageNr == 1) ? BodyTop : TitleY;
            int nrToPrintOnThisPage = (pageNr == 1) ? nrWMsOnFirstPage : nrWMsOnNextPage;
            for (int wmNrOnPrintDoc = this.nextWMNr; wmNrOnPrintDoc < Math.Min(this.nextWMNr + nrToPrintOnThisPage,batch.WaterMeters.Count); wmNrOnPrintDoc++)
            {
                int wmNrOnDocument = batch.WaterMeters[wmNrOnPrintDoc].WMPosition;
                // A meter skipped by GoodOnly still counts toward this page's quota, so the page
                // prints fewer meters instead of pulling in the next ones.
                if (cfg.GoodOnly && !batch.WaterMeters[wmNrOnPrintDoc].Passed) continue;
                // Each meter's block starts where the previous block's drawing ended, plus the gap
                // below the table.
                firstItemTop = (int)PrintWM(e, batch.WaterMeters[wmNrOnPrintDoc], wmNrOnDocument, firstItemTop) + spacingBelowTable;
            }
            this.nextWMNr = this.nextWMNr + nrToPrintOnThisPage;
            // Printing goes on while the quota-based index is still inside the batch, however many
            // meters were skipped.
            e.HasMorePages = (this.nextWMNr < batch.WaterMeters.Count);


            int footerWidth = (int)e.Graphics.MeasureString(footer, footerFont).Width;
            // Footer and page number are centred in the print width, e.g. a width of 700 and a
            // 300-wide text give x = leftMargin + 200; they sit two lines and one line above the
            // bottom of the print area.
            PrintFooterAt(e, this.leftMargin + (printWidth - footerWidth)/2, (this.topMargin + printHeight - 2 * spacingOne), footer);

            // pageNr is incremented after it is formatted, so the next call sees the following
            // page number.
            string strPageNr = string.Format("{0} {1}/{2}", Results.Resources.Strings.Page, pageNr++, nrPages);
            int pageNrWidth = (int)e.Graphics.MeasureString(strPageNr, font).Width;
            PrintAt(e, this.leftMargin + (printWidth - pageNrWidth)/2, (this.topMargin + printHeight - spacingOne), strPageNr);
        }

        /// <summary>
        /// Draws one meter's header line, optional barcode and test table from top downward, and
        /// returns the y the caller continues from: tableTop for an empty table, otherwise what
        /// Table.Draw returns.
        /// </summary>
        float PrintWM(PrintPageEventArgs e, WaterMeter wm, int printedWMNr, int top)
        {
            var tableTop = top + spacingAboveTable;

            // Without a serial number only the meter number is printed and no barcode is drawn,
            // since every barcode type encodes the serial.
            if (string.IsNullOrEmpty(wm.SerialNr))
            {
                string prequel = string.Format("{0} {1}",
                    Results.Resources.Strings.Water_Meter, printedWMNr);
    
                int wmTextLen = (int)e.Graphics.MeasureString(prequel, headerFont).Width;
                PrintHeaderAt(e, leftMargin, tableTop - spacingOneAndHalf4Header, prequel);
            }
            else
            {
                string prequel = $"{Results.Resources.Strings.Water_Meter} {printedWMNr}   {Results.Resources.Strings.sn} = {wm.SerialNr}";
                int wmTextLen = (int)e.Graphics.MeasureString(prequel, headerFont).Width;
                PrintHeaderAt(e, leftMargin, tableTop - spacingOneAndHalf4Header, prequel);
                // The barcode sits to the right of the header text, one header line past the
                // text's measured width, and is aligned with the top of the block, not with the
                // header line.
                switch (cfg.BarcodeType)
                {
                    case BarcodeType.Code_128_Horizontally:
                        {
                            Image barCode = Code128Rendering.MakeBarcodeImage(wm.SerialNr, 1, true);
                            e.Graphics.DrawImage(barCode, leftMargin + wmTextLen + spacingOne4Header, top, cfg.BarcodeWidth, cfg.BarcodeHeight);
                        }
                        break;
                    case BarcodeType.Code_128_Vertically:
                        {
                            Image barCode = Code128Rendering.MakeBarcodeImage(wm.SerialNr, 1, true);
                            // The vertical variant is the horizontal image turned a quarter turn
                            // and then stretched to the configured width and height.
                            barCode.RotateFlip(RotateFlipType.Rotate90FlipNone);
                            e.Graphics.DrawImage(barCode, leftMargin + wmTextLen + spacingOne4Header, top, cfg.BarcodeWidth, cfg.BarcodeHeight);
                        }
                        break;
                    case BarcodeType.QR_Code:
                        {
                            QrCode qrCode = encoder.Encode(wm.SerialNr);
                            DrawQR(e.Graphics, qrCode, leftMargin + wmTextLen + spacingOne4Header, top, cfg.BarcodeWidth, cfg.BarcodeHeight);
                        }
                        break;
                }
            }

            Table table = Table.Create_TestsAreRows(wm, testItems, style);
            return (table.IsEmpty()) ? tableTop : table.Draw(e, leftMargin, tableTop);
        }

        private void PrintAt(PrintPageEventArgs e, System.Drawing.Point p, string text)
        {
            PrintAt(e, p.X, p.Y, text);
        }
        /// <summary>
        /// Text is laid out in a box one body line high and 2000 units wide starting at (x, y).
        /// </summary>
        private void PrintAt(PrintPageEventArgs e, int x, int y, string text)
        {
            RectangleF rect = new RectangleF(x, y, 2000, spacingOne);
            e.Graphics.DrawString(text, font, Brushes.Black, rect);
        }
        private void PrintHeaderAt(PrintPageEventArgs e, System.Drawing.Point p, string text)
        {
            PrintHeaderAt(e, p.X, p.Y, text);
        }
        private void PrintHeaderAt(PrintPageEventArgs e, int x, int y, string text)
        {
            RectangleF rect = new RectangleF(x, y, 2000, spacingOne4Header);
            e.Graphics.DrawString(text, headerFont, Brushes.Black, rect);
        }

        private void PrintFooterAt(PrintPageEventArgs e, System.Drawing.Point p, string text)
        {
            PrintFooterAt(e, p.X, p.Y, text);
        }
        private void PrintFooterAt(PrintPageEventArgs e, int x, int y, string text)
        {
            RectangleF rect = new RectangleF(x, y, 2000, spacingOne4Footer);
            e.Graphics.DrawString(text, footerFont, Brushes.Black, rect);
        }

        /// <summary>
        /// Draws the QR matrix as filled squares scaled to the given box, e.g. a width of 100 over
        /// a 25-module matrix gives 4-unit modules; only dark modules are painted, so whatever is
        /// underneath shows through the light ones.
        /// </summary>
        public static void DrawQR(Graphics g, QrCode qrCode, float left, float top, float width, float height)
        {
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            float pixWid = width / qrCode.Matrix.Width, pixHgh = height / qrCode.Matrix.Height;
            for (int row = 0; row < qrCode.Matrix.Height; row++)
                for (int col = 0; col < qrCode.Matrix.Width; col++)
                    if (qrCode.Matrix[col, row])
                        g.FillRectangle(Brushes.Black, new RectangleF(left + col * pixWid, top + row * pixHgh, pixWid, pixHgh));
        }
        static QrEncoder encoder = new QrEncoder();
    }


    /// <summary>
    /// Settings read by EnhancedPrintDocument; the font style fields hold FontStyle flag values,
    /// and Header and Footer use '~' for line breaks.
    /// </summary>
    public class EnhancedPrinterCfg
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
        public string[] CommonItems;
        public string[] TestItems;
        public string Footer;
        public BarcodeType BarcodeType;
        public int BarcodeWidth;
        public int BarcodeHeight;

    }
}
