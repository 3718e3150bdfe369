/*
 * Represents one table cell whose text, font, alignments, border flags and merge flags are fixed
 * by the constructor, plus a size that stays zero until Measure computes it for a print page.
 */
using System.Drawing;
using System.Drawing.Printing;
using Common;
using Common.Printers;

namespace Results.Output
{
    public class Cell
    {
        public readonly string      Text;
        public readonly Font        Font;
        public readonly Alignment   HorizAlignment;
        public readonly VertAlignment VertAlignment;
        public readonly bool        TopBorder;
        public readonly bool        LeftBorder;
        public readonly bool        BottomMerge;
        public readonly bool        RightMerge;

        private SizeF size;

        public SizeF Size {
            get { return size; }
        }

        public Cell () {
        }

        public Cell (string text, Font font, Alignment horizAlignment = Alignment.Left, VertAlignment vertAlignment = VertAlignment.Center, bool topBorder = false, bool leftBorder = false, bool bottomMerge = false, bool rightMerge = false) {
            Text = text;
            Font = font;
            HorizAlignment = horizAlignment;
            VertAlignment  = vertAlignment;
            TopBorder = topBorder;
            LeftBorder = leftBorder;
            BottomMerge = bottomMerge;
            RightMerge = rightMerge;
        }

        /// <summary>
        /// A null Text or Font gives a zero size, which includes every cell made with the
        /// parameterless constructor. Otherwise the size comes from PrintersCommon.Measure for this
        /// page, and Size returns it until the next call.
        /// </summary>
        public void Measure (PrintPageEventArgs e) {
            size = new SizeF ((Text == null || Font == null) ? new SizeF (0, 0) : PrintersCommon.Measure (e, Text, Font));
        }
    }
}
