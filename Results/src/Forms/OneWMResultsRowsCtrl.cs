/*
 * Shows one water meter's results with one row per accepted test result and one column per result
 * item spec, under a caption text box holding the serial number. Update(IList<WMeterRsltItemSpec>)
 * builds the headers, so it must run before Update(WaterMeter) for the cells to fall under titled
 * columns. Update(WaterMeter) then sets the colour, caption and position and fills the rows.
 * Double-clicking the caption raises WMResultsClickedHandler with the stored position.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Common;
using Results.Entities;

namespace Results.Forms
{
    public partial class OneWMResultsRowsCtrl : UserControl, IOneWMResultsCtrl
    {
        public event EventHandler<WaterMeterEventArgs>     WMResultsClickedHandler;

        private        bool                                disabled;
        private        int                                 wmPosition;     // 1..8
        private        string                              caption;

        private        System.Drawing.Color                bkColor;

        /// <summary>
        /// Widths by column index, reused whenever Update(items) rebuilds the headers. An empty
        /// array gives 40 for the first column and 70 for the rest.
        /// </summary>
        private        int[]                               columnWidths;

        private        IList<WMeterRsltItemSpec>           items;

        public OneWMResultsRowsCtrl()
        {
            InitializeComponent();

            disabled                                = false;
            wmPosition                              = 0;
            tBox.Text                               = caption =
            "---";
            lView.BackColor = tBox.BackColor        = bkColor = // back color; according publish status of water-meter
                System.Drawing.Color.White;
            items                                   = new List<WMeterRsltItemSpec>();
            columnWidths                            = new int[0];
        }

        private void tBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Exceptions from subscribers are swallowed so they do not leave the mouse event
            // handler.
            try {
                WMResultsClickedHandler?.Invoke(sender, new WaterMeterEventArgs(wmPosition));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Resizes the existing headers and stores the widths. A missing entry falls back to 40 for
        /// column 0 or 70 for any other column.
        /// </summary>
        public void Update(int[] columnWidths)
        {
            this.columnWidths                       = columnWidths;

            int i                                   = 0;
            foreach (ColumnHeader hdr in lView.Columns) {
                hdr.Width                           = columnWidths != null && columnWidths.Length > i ? 
                                                      columnWidths[i] : i == 0 ? 40 : 70; 
                i++;
            }
        }

        /// <summary>
        /// Column 0 is titled with the current position, which is 0 before any meter has been shown
        /// and is retitled later by UpdateWMPos. A null or empty list leaves only column 0. For
        /// example, two specs with widths {30} give header widths 30, 70, 70.
        /// </summary>
        public void Update(IList<WMeterRsltItemSpec> items)
        {
            this.items                              = items;

            lView.Columns.Clear();

            lView.Columns.Add(wmPosition.ToString(),    // the first
                              columnWidths != null && columnWidths.Length > 0 ? 
                              columnWidths[0] : 
                              40);

            if (items == null || items.Count == 0) return;
            int i                                   = 1;
            foreach (var item in items) {
                lView.Columns.Add(item.Caption,
                                  columnWidths != null && columnWidths.Length > i ? 
                                  columnWidths[i] : 
                                  70);
                i++;
            }
        }

        public void Update(WaterMeter wMtr)
        {
            // A null or disabled meter clears the rows and resets the caption and colour, but
            // keeps the headers.
            if (wMtr == null || wMtr.Disabled == true) {
                disabled                            = true;
                lView.Items.Clear();
                tBox.Text                           = caption = "---";
                lView.BackColor = tBox.BackColor    = bkColor = // back color; according publish status of water-meter
                    System.Drawing.Color.White;
                return;
            }

            disabled                                = false;

            string hash;

            UpdateBkColor(wMtr.GetColorOfResults(false, out hash));

            tBox.Text                               = caption = string.Format("s/n = {0}", (string.IsNullOrEmpty(wMtr.SerialNr) ? string.Empty : wMtr.SerialNr));

            // Runs after the headers exist, so column 0 is retitled with the meter's real
            // position.
            UpdateWMPos(wMtr.WMPosition);

            IList<string>                           testNames = wMtr.GetAllDecoratedTestNames();
            // Counts the accepted results, so the n-th accepted result is labelled with the n-th
            // decorated test name.
            int                                     tn        = 0;            // singe test (frequency, judge)

            lView.Items.Clear();
            // The loop skips null results, results that are not pilot results or not done, and
            // results whose Publish value is NullValue or Error.
            foreach (MeterTestRslt res in wMtr.MeterTestRslts) {
                if (res == null)                               continue;
                if (!res.IsPilotRslt() || !res.TestDone)       continue;
                if (res.Publish() == Publish.NullValue ||
                    res.Publish() == Publish.Error)            continue;

                ListViewItem lViewItem              = new ListViewItem(testNames[tn++]);
                // With null specs each row holds only its label. Otherwise it gets one cell per
                // spec, in spec order, matching the headers built by Update(items).
                if (items != null) {
                    for (int n = 0; n < items.Count; n++) {
                        string   str                = items[n].Print(wMtr, res.Name());
                        // One part is plain text, and two parts are text plus a colour name, where
                        // anything other than Green or Red means white. Three or more parts, such
                        // as "a|b|c", give an empty cell.
                        string[] split              = str.Split('|');
                        if (split.Length == 1) {
                            lViewItem.SubItems.Add(str);
                        }
                        else 
                        if (split.Length == 2) {
                            var  clr                = split[1].Equals("Green") ? System.Drawing.Color.Green :
                                                      split[1].Equals("Red"  ) ? System.Drawing.Color.Red   :
                                                      System.Drawing.Color.White;

                            // Needed so the sub-item's own BackColor is painted instead of the
                            // item's style.
                            lViewItem.UseItemStyleForSubItems = false;
                            lViewItem.SubItems.Add(split[0]);
                            lViewItem.SubItems[lViewItem.SubItems.Count - 1].BackColor = clr;
                        }
                        else {
                            lViewItem.SubItems.Add(string.Empty);
                        }
                    } //for (int n = 0; n < items.Count; n++)
                }

                lView.Items.Add(lViewItem);
            }
        }

        private void UpdateWMPos(int wmPosition)
        {
            this.wmPosition                         = wmPosition;
            if (lView.Columns.Count > 0) {
                lView.Columns[0].Text               = wmPosition.ToString();
            }
        }

        private void UpdateBkColor(System.Drawing.Color backColor)
        {
            // Writes the colour to both the list and the caption only when it differs from the
            // cached bkColor.
            if (bkColor != backColor) {
                lView.BackColor = tBox.BackColor    = bkColor = backColor;
            }
        }

        int IOneWMResultsCtrl.Width
        {
            get => Width;
            set => Width                            = value;
        }

        int IOneWMResultsCtrl.Height
        {
            get => Height;
            set => Height                           = value;
        }

        public bool Disabled
        {
            get { return disabled; }
        }

        public int WMPosition
        {
            get { return wmPosition; }
        }

        /// <summary>
        /// Exposes the live header collection, so callers can read or change the widths directly.
        /// </summary>
        public ListView.ColumnHeaderCollection Columns
        {
            get { return lView.Columns; }
        }
    }
}
