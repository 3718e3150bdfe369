using System.Drawing;
using System.Drawing.Printing;

namespace Common.Printers
{
    /// <summary>
    /// Base of the results' print documents, with the text measuring and placing they share.
    /// </summary>
    public class PrintersCommon : PrintDocument
    {
        /// <summary>
        /// The size the text takes on the page in the given font.
        /// </summary>
        public static SizeF Measure(PrintPageEventArgs e, string text, Font font)
        {
            return e.Graphics.MeasureString(text, font);
        }

        /// <summary>
        /// Draws the text in the box (left, top, width, height), aligned in it horizontally and
        /// vertically; text too long for the box is cut at the box's edge.
        /// </summary>
        public static void PrintAt(PrintPageEventArgs e, string text, Font font, float left, float top, float width, float height,
            Alignment horizAlignment, VertAlignment vertAlignment)
        {
            if (string.IsNullOrEmpty(text) || font == null)
                return;
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = horizAlignment == Alignment.Center ? StringAlignment.Center
                    : horizAlignment == Alignment.Right ? StringAlignment.Far : StringAlignment.Near;
                format.LineAlignment = vertAlignment == VertAlignment.Center ? StringAlignment.Center
                    : vertAlignment == VertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Near;
                e.Graphics.DrawString(text, font, Brushes.Black, new RectangleF(left, top, width, height), format);
            }
        }
    }
}
