/*
 * Shows one water meter's results as a grid, with one row per result item spec and one column per
 * test, under a text box holding the serial number. Callers set column widths and item specs
 * through the Update overloads, then call Update(WaterMeter). That call rebuilds the columns,
 * applies the background colour and fills the rows; storing item specs alone redraws nothing.
 * Double-clicking the caption raises WMResultsClickedHandler with the meter's position.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Common;
using Results.Entities;

namespace Results.Forms
{
    public partial class OneWMResultsColumnsCtrl : UserControl, IOneWMResultsCtrl
    {
        /// <summary>
        /// Raised when the caption box is double-clicked. The args carry the stored position, which
        /// stays 0 until a meter has been shown.
        /// </summary>
        public event EventHandler<WaterMeterEventArgs>     WMResultsClickedHandler;

        private        bool                                disabled;
        private        int                                 wmPosition;     // 1..8
        private        string                              caption;

        private        System.Drawing.Color                bkColor;

        /// <summary>
        /// Widths by column index, kept so Update(WaterMeter) can reuse them when it rebuilds the
        /// headers. An empty array means 40 for the first column and 70 for the rest.
        /// </summary>
        private        int[]                               columnWidths;

        private        IList<WMeterRsltItemSpec>           items;

        public OneWMResultsColumnsCtrl()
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
            // Any exception thrown by a subscriber is swallowed here, so it does not leave the
            // mouse event handler.
            try {
                WMResultsClickedHandler?.Invoke(sender, new WaterMeterEventArgs(wmPosition));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Resizes the current headers at once and stores the widths for later rebuilds. For
        /// example, widths {50, 80} over four columns give 50, 80, 70, 70, and a null array gives
        /// 40, 70, 70, 70.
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

        public void Update(IList<WMeterRsltItemSpec> items)
        {
            // Only stores the specs; the rows change on the next Update(WaterMeter).
            this.items                              = items;
        }

        public void Update(WaterMeter wMtr)
        {
            // A missing or disabled meter clears the rows and resets the caption and colour. The
            // columns are left as they were; an enabled meter sets disabled back to false.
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

            // Headers are rebuilt on every call. Column 0 is titled with the meter position, then
            // there is one column per decorated test name, each taking its stored width or the
            // 40/70 default.
            lView.Columns.Clear();
            lView.Columns.Add(wMtr.WMPosition.ToString(), 
                              columnWidths != null && columnWidths.Length > 0 ? 
                              columnWidths[0] : 
                              40);
            int i                               = 1;
            foreach (string testName in wMtr.GetAllDecoratedTestNames()) {
                lView.Columns.Add(testName, 
                                  columnWidths != null && columnWidths.Length > i ? 
                                  columnWidths[i] : 
                              70);
                i++;
            }

            UpdateWMPos(wMtr.WMPosition);

            lView.Items.Clear();
            if (items == null || items.Count == 0) return;

            // Within each row, cells follow MeterTestRslts order. The loop skips null results,
            // results that are not pilot results or not done, and results whose Publish value is
            // NullValue or Error.
            foreach (WMeterRsltItemSpec item in items) {
                ListViewItem lViewItem          = new ListViewItem(item.Caption);
                foreach (MeterTestRslt mTestRslt in wMtr.MeterTestRslts) {
                    if (mTestRslt == null)                             continue;
                    if (!mTestRslt.IsPilotRslt() || !mTestRslt.TestDone)
                                                                       continue;
                    if (mTestRslt.Publish() == Publish.NullValue ||
                        mTestRslt.Publish() == Publish.Error)          continue;

                    // Print returns either plain text or text and a colour name joined by '|'. For
                    // example, "1.2|Green" gives cell "1.2" on green, "1.2|Blue" gives it on
                    // white, and "a|b|c" gives an empty cell.
                    string        str               = item.Print(wMtr, mTestRslt.Name());
                    string[]      split             = str.Split('|');
                    if (split.Length == 1) {
                        lViewItem.SubItems.Add(str);
                    }
                    else
                    if (split.Length == 2) {
                        var       clr               = split[1].Equals("Green") ? System.Drawing.Color.Green :
                                                      split[1].Equals("Red"  ) ? System.Drawing.Color.Red   :
                                                      System.Drawing.Color.White;

                        // While this is true, the list view paints every sub-item with the item's
                        // own style, so the cell colour set below would not show.
                        lViewItem.UseItemStyleForSubItems = false;
                        lViewItem.SubItems.Add(split[0]);
                        lViewItem.SubItems[lViewItem.SubItems.Count - 1].BackColor = clr;
                    }
                    else {
                        lViewItem.SubItems.Add(string.Empty);
                    }
                }

                lView.Items.Add(lViewItem);
            }
        }

        /// <summary>
        /// Called from Update(WaterMeter), so double-click events report the meter's position.
        /// </summary>
        private void UpdateWMPos(int wmPosition)
        {
            // Column 0 exists only after the headers have been added, hence the count check.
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

        /// <summary>
        /// The explicit interface members forward to the control's own Width and Height.
        /// </summary>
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
