/*
 * Shows the event log as a sortable details list. The constructor sizes five columns for the
 * screen DPI, draws the events already held in Events.DB.RecentEvents, and then subscribes to
 * Bridge.EventHandler so that each later event is appended as one more row. Every row is built by
 * DrawOneEvent, which puts the cells in the same order as the Column enum. The column-click
 * handler relies on that order when it picks a comparer from the clicked index and re-sorts.
 */
using System;
using System.Windows.Forms;
using Common;
using Common.Forms;
using MELSAVIA.UiBridge;

namespace MELSAVIA.UI.EventLogs
{
    public partial class EventLogsTabPageCtrl : UserControl
    {
        #region --------------- Construction & Destruction ---------------


        public EventLogsTabPageCtrl()
        {
            this.InitializeComponent();

            // Widths are given for 100% scaling and multiplied by dpiX over Constants.Dpi100pct
            // with integer division. At a DPI twice that constant the Message column is 1000
            // pixels wide, and fractional results truncate.
            int dpiX = (int)CreateGraphics().DpiX;
            eventsListView.Columns.Add(Resources.Strings.Date_time, 100 * dpiX / Constants.Dpi100pct);
            eventsListView.Columns.Add(Resources.Strings.Source, 100 * dpiX / Constants.Dpi100pct);
            eventsListView.Columns.Add(Resources.Strings.Class, 85 * dpiX / Constants.Dpi100pct);
            eventsListView.Columns.Add(Resources.Strings.Severity, 100 * dpiX / Constants.Dpi100pct);
            eventsListView.Columns.Add(Resources.Strings.Message, 500 * dpiX / Constants.Dpi100pct);

            if (global::Events.DB.RecentEvents != null)
            {
                foreach (global::Events.Entities.Event evnt in global::Events.DB.RecentEvents)
                {
                    DrawOneEvent(evnt);
                }
            }

            // The event can be raised off the UI thread; InvokeRequired then sends OnEvent through
            // Invoke, so the list is only changed on the control's own thread.
            Bridge.EventHandler += (sender, args) => { if (InvokeRequired) Invoke(new EventHandler<EventEventArgs>(OnEvent), new object[] { sender, args }); else OnEvent(sender, args); };
        }
        #endregion

        /// <summary>
        /// Both fields keep their values between clicks; -1 means nothing is sorted yet, so the
        /// first click on any column starts ascending.
        /// </summary>
        MySortOrder sortOrder = MySortOrder.Ascending;
        int sortColumn = -1;
        private enum Column
        {
            DateTime, Source, Class, Severity, Message, Count
        }

        private void OnEvent(object sender, EventEventArgs args)
        {
            DrawOneEvent(args.Evnt);
        }

        private void DrawOneEvent(global::Events.Entities.Event evnt)
        {
            ListViewItem lvItem = new ListViewItem(evnt.TimeStamp.ToString("dd.MM.yyyy HH:mm"));
            lvItem.Tag = evnt;
            lvItem.SubItems.Add(evnt.Source);
            lvItem.SubItems.Add(evnt.EventClass.ToString());
            // Must be false, or the per-cell colours set on the severity cell below would be
            // ignored in favour of the item's style.
            lvItem.UseItemStyleForSubItems = false;
            lvItem.SubItems.Add(evnt.Severity.ToString());
            lvItem.SubItems[lvItem.SubItems.Count - 1].BackColor = global::Events.Utils.GetSeverityColor(evnt.Severity);
            lvItem.SubItems[lvItem.SubItems.Count - 1].ForeColor = global::Events.Utils.GetSeverityColor(evnt.Severity, true);
            lvItem.SubItems.Add(evnt.Message);
            eventsListView.Items.Add(lvItem);
        }

        private void eventsListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == sortColumn)
            {
                // Reverse the current sort direction for this column.
                sortOrder = sortOrder == MySortOrder.Ascending ? MySortOrder.Descending : MySortOrder.Ascending;
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                sortColumn = e.Column;
                sortOrder = MySortOrder.Ascending;
            }

            // Index 0, and any value not listed below such as Count, sorts by date; the other four
            // columns sort as text.
            switch ((Column)sortColumn)
            {
                case Column.DateTime:
                default: this.eventsListView.ListViewItemSorter = new Common.Forms.LviDateTimeColumnComparer(sortColumn, sortOrder); break;
                case Column.Source:
                case Column.Class:
                case Column.Severity:
                case Column.Message: this.eventsListView.ListViewItemSorter = new Common.Forms.LviTextColumnComparer(sortColumn, sortOrder); break;
            }

            eventsListView.SetSortIcon(sortColumn, sortOrder);
            this.eventsListView.Sort();
        }
    }
}
