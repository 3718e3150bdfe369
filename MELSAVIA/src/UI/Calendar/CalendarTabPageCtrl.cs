/*
 * Runs the calendar tab. It merges events supplied by other modules with CustomEvent rows from the
 * local config database, shows them in a month calendar and a detail list, and every five minutes
 * fires those whose action sends a notification, warning, error or fatal event. StartCalendar must
 * run first: it loads the rows, expands day-shift events into three, fills both views, serves due
 * events once with its own session and starts the timer. The new-event button and the list
 * double-click write to the database, then reload the rows and rebuild both views from scratch.
 * ServeCalendarEventsInvokeXY is a static entry point that consumes due rows for one chosen action
 * and returns their parameter strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using log4net;

using NHibernate;
using NHibernate.Linq;

using SharedDatabase;
using SharedDatabase.Entities;

using Common;
using Common.Forms;

using Config;
using Config.CalendarEvent;
using Config.Entities;
using Config.Forms;

namespace MELSAVIA.UI.Calendar
{
    using Utils = Config.CalendarEvent.Utils;
    using Event = Events.Entities.Event;
    using EventsDB = Events.DB;

    /// <summary>
    /// Calendar tab. Calendar control is a panel loaded with day squares. 
    /// If a day is marked with a colored event EventsInfoPanel reports a list of scheduled events for the day clicked.
    /// If a DayoOfWeek label is clicked, more detailed list of events is shown in the right panel.
    /// </summary>
    public class CalendarTabPageCtrl : System.Windows.Forms.UserControl
    {
        static readonly ILog log = LogManager.GetLogger(typeof(CalendarTabPageCtrl));

        /// <summary>
        /// If a model event list can be served by all teh UI modules, it is read over once in a while (about every half hour). It is a
        /// list of ins/cal events, it would be too expensive to descend to get event list from a UI module on each timer tick.
        /// </summary>
        IList<ICalendarEvent> eventsFromComponents;
        /// <summary>
        /// Holds the config rows plus the read-only shift copies added by
        /// TripplicateShiftCustomEvents. It is replaced on every reload and set to an empty list if
        /// loading fails at start-up.
        /// </summary>
        IList<CustomEvent> customEvents = null;

        /// <summary>
        /// Created and started only in StartCalendar, so no timed serving happens before that call.
        /// </summary>
        Timer timer;
        // Widgets ask CalendarTabPageCtrl for list of events on a frequent basis. We should only update the lest of events once in a while
        // (about every hour) in ServeCalendarEventsTriggerFunctions
        DateTime lastTimeCalendarEventsServed;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox logTextBox;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private CalendarCtrl calendarCtrl1;
        private System.Windows.Forms.Button newEventButton;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private Common.Forms.ListViewEx calendarEventsListViewEx;

        public CalendarTabPageCtrl()
        {
            InitializeComponent();

            // Starts as an empty list, so it is not null before StartCalendar replaces it.
            eventsFromComponents = new List<ICalendarEvent>();

            Localize();
        } // End public CalendarTabPageCtrl

        void Localize()
        {
            newEventButton.Text = Resources.Strings.New_event;

            // Column order must match the order in which AddOne appends sub-items. Widths are in
            // pixels; the last four columns take the default width.
            calendarEventsListViewEx.Columns.Add(Resources.Strings.Date_and_time, 100);
            calendarEventsListViewEx.Columns.Add(Resources.Strings.Frequency, 70);
            calendarEventsListViewEx.Columns.Add(Resources.Strings.Source, 50);
            calendarEventsListViewEx.Columns.Add(Resources.Strings.Title, 200);
            calendarEventsListViewEx.Columns.Add(Resources.Strings.Action);
            calendarEventsListViewEx.Columns.Add(Resources.Strings.Parameters);
            calendarEventsListViewEx.Columns.Add(Resources.Strings.On_exact_day);
            calendarEventsListViewEx.Columns.Add(Resources.Strings.Read_only);
        } // End void Localize
        
        /// <summary>
        /// Add a single event to the list of longterm events
        /// </summary>
        /// <param name="evnt"></param>
        void AddOne(ICalendarEvent evnt)
        {
            // All-day events show day, month and four-digit year only; other events also show
            // hours and minutes on a 24-hour clock.
            var item = new System.Windows.Forms.ListViewItem(
                evnt.Date.ToString(evnt.AllDay ? "dd.MM.yyyy" : "dd.MM.yyyy HH:mm"));
            item.SubItems.Add(Utils.Freq2String(evnt.Frequency));
            item.SubItems.Add(evnt.Source);
            item.SubItems.Add(evnt.Title);
            item.SubItems.Add(Utils.Action2String(evnt.AutoAction));
            item.SubItems.Add(evnt.Parameters);
            item.SubItems.Add(evnt.TriggerOnExactDayOnly ? Resources.Strings.yes : Resources.Strings.no);
            item.SubItems.Add(evnt.ReadOnly ? Resources.Strings.yes : Resources.Strings.no);

            // The row keeps the event object, so the double-click handler can recover it and tell
            // CustomEvent rows from the others.
            item.Tag = evnt;
            calendarEventsListViewEx.Items.Add(item);
        } // End void AddOne

        public void StartCalendar(IList<ICalendarEvent> eventsFromComponents)
        {
            // The field refers to the caller's list object itself. Serving later removes fired
            // single events from it, and the caller sees those removals.
            this.eventsFromComponents = eventsFromComponents;

            try
            {
                // Load CustomEvent-s from the local DB into the custom event list
                ISession session = DB.CreateSession(DBKind.Config);
                customEvents = session.QueryOver<CustomEvent>().List();
                // Expands day-shift rows before anything is displayed, so both views show all
                // three shift times.
                TripplicateShiftCustomEvents(customEvents);

                // The calendar receives every event, hidden ones included. Only the detail list
                // below skips hidden component events.
                foreach (ICalendarEvent evnt in eventsFromComponents)
                {
                    calendarCtrl1.AddEvent(evnt);
                }
                foreach (CustomEvent evnt in customEvents)
                {
                    calendarCtrl1.AddEvent(evnt);
                }

                // Custom events are listed first, even when Hidden, followed by the visible
                // component events.
                calendarEventsListViewEx.Items.Clear();
                foreach (CustomEvent evnt in customEvents)
                {
                        AddOne(evnt);
                }
                foreach (ICalendarEvent evnt in eventsFromComponents)
                {
                    if (evnt.Hidden)
                        continue;
                    AddOne(evnt);
                }

                lastTimeCalendarEventsServed = DateTime.Now;

                // Serve notifications, warnings, errors and fatals *only* if the user just started the calendar
                ServeCalendarEventsNotifWarnErrorFatal(lastTimeCalendarEventsServed, session);
            }
            catch (System.Exception)
            {
                // On failure the custom list is emptied. Events already added to the calendar stay
                // there, and the timer below is still started.
                customEvents = new List<CustomEvent>();
                log.ErrorFormat("Failed to load custom events from the LOCAL config database");
            }

            calendarCtrl1.CalendarView = CalendarViews.Month;

            timer = new Timer();
            // Poll once every 5 minutes to see whether any trigger jobs are pending
            timer.Interval = 5 * 60 * 1000;
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
        } // End void StartCalendar

        /// <summary>
        /// Serves at most once per half-hour slot within an hour. For example, 10:05 and 10:25
        /// share slot 0 (minute / 30), so a tick at 10:25 after a serve at 10:05 is skipped; a
        /// tick at 10:35 falls in slot 1 and is served.
        /// </summary>
        void timer_Tick(object sender, EventArgs args)
        {
            // A change of hour alone also counts as a new slot. For example, a serve at 10:25
            // followed by a tick at 11:05 is served.
            DateTime currentTime = DateTime.Now;
            // We get here once in every 5 minutes, with we our event resolution
            // is 30 minutes. We can thus get the same notification event twice. 
            // If the resolution of events is in hours, then we could only serve triggers only once per hour.
            if (
                currentTime.Hour != lastTimeCalendarEventsServed.Hour || currentTime.Minute / 30 != lastTimeCalendarEventsServed.Minute / 30)
            {
                ServeCalendarEventsNotifWarnErrorFatal(currentTime);
                // Updated only when a serve happens, so later ticks compare against the slot of
                // the last serve.
                lastTimeCalendarEventsServed = currentTime;
            }
        } // End void timer_Tick

        /// <summary>
        /// Serve events which generate notification, warning, error, fatal events; i.e. send
        /// notification, warning, error or fatal events to the event manager.
        /// </summary>
        /// <param name="currentTime"></param>
        void ServeCalendarEventsNotifWarnErrorFatal(DateTime currentTime, ISession parentSession = null,
            IList<CustomEvent> customEventsFromDB = null)
        {
            // Process model calendar events. Process events from calendar components from back to front so that
            // we can remove them if necessary
            IList<Event> events = new List<Event>();
            // Walks backward because Remove shrinks the list; a forward walk would skip the
            // element after each removal.
            for (int i = eventsFromComponents.Count - 1; i >= 0; i--)
            {
                ICalendarEvent e = eventsFromComponents[i];
                AutoAction action = e.AutoAction;
                if (action == AutoAction.SendNotificationEvent
                    || action == AutoAction.SendWarningEvent
                    || action == AutoAction.SendErrorEvent
                    || action == AutoAction.SendFatalEvent)
                {
                    // Events with other actions, and events that Utils.IsCalendarEventTrigerred
                    // does not report as due, are left unchanged.
                    if (!Utils.IsCalendarEventTrigerred(e, currentTime))
                        continue;
                    // Component events are raised with EventClass.Info, while custom rows below
                    // use EventClass.Alarm. Severity comes from ToSeverity in both cases.
                    events.Add(new Event(null, e.Source, EventClass.Info,
                            ToSeverity(e.AutoAction), e.Title, e.Parameters, null, SubscriberGroup.App));

                    // A fired single event is dropped from the shared list. A recurring one has
                    // its date moved on by Utils.UpdateRecurringDate, so the same occurrence is
                    // not served again.
                    if (e.Frequency == Frequency.Single)
                        eventsFromComponents.Remove(e);
                    else
                        Utils.UpdateRecurringDate(e, currentTime);
                }
            }

            // Process local config DB events
            try
            {
                // The rows are read again, from the start-up session when it is passed in: only
                // the persisted events are served, not the shift copies, which were never saved.
                ISession session = parentSession != null ? parentSession : DB.CreateSession(DBKind.Config);

                // A list passed in is used as it is; otherwise every row is read again from the
                // session.
                IList<CustomEvent> lCustomEvents =
                    customEventsFromDB != null ? customEventsFromDB : session.QueryOver<CustomEvent>().List();

                // Deletions go only through the session and leave this list intact, so each index
                // stays valid.
                for (int i = lCustomEvents.Count - 1; i >= 0; i--)
                {
                    CustomEvent e = lCustomEvents[i];
                    AutoAction eAction = e.AutoAction;
                    if (eAction == AutoAction.SendNotificationEvent
                        || eAction == AutoAction.SendWarningEvent
                        || eAction == AutoAction.SendErrorEvent
                        || eAction == AutoAction.SendFatalEvent)
                    {
                        if (!Utils.IsCalendarEventTrigerred(e, currentTime))
                            continue;
                        events.Add(new Event(null, e.Source, EventClass.Alarm,
                            ToSeverity(e.AutoAction), e.Title, e.Parameters, null, SubscriberGroup.App));

                        // A single row is deleted. A recurring row is saved only when
                        // UpdateRecurringDate reports that its date changed.
                        if (e.Frequency == Frequency.Single)
                        {
                            session.Delete(e);
                        }
                        else if (e.UpdateRecurringDate(currentTime))
                        {
                            session.SaveOrUpdate(e);
                        }
                    }
                }
                // Writes all deletes and updates of this pass together. An exception before this
                // point loses them, but the events already collected are still dispatched below.
                session.Flush();
            }
            catch (System.Exception ex)
            {
                // Only the exception message is logged and nothing is rethrown, so dispatch below
                // still runs.
                log.ErrorFormat("Failed to load or update CustomEvent-s in ServeTriggerEvtCalendarEvents(): {0}",
                    ex.Message);
            }

            // We cannot (and do not want to) process (close down logfiles, uninstall drivers, shutdown system)
            // as these action exist only in MELSAVIAApp and there is no connection between UI modules and MELSAVIAApp.

            // Serve events through Reporter

            if (events.Count > 0 && !string.IsNullOrEmpty(EventsDB.ConnectionString))
            {
                try
                {
                    ISession session = EventsDB.CreateSession();

                    // Subscribers are loaded into the session before any TriggerEvent call uses
                    // it.
                    EventsDB.LoadSubscribers(session);

                    foreach (Event evnt in events)
                    {
                        UiBridge.Bridge.TriggerEvent(session, evnt);
                    }
                    // Flushes once, after every collected event has been triggered.
                    session.Flush();
                }
                catch (System.Exception e)
                {
                    log.ErrorFormat("Failed to trigger events in ServeTriggerEvtCalendarEvents(): {0}", e.Message);
                }
            }
        } // End void ServeCalendarEventsNotifWarnErrorFatal

        /// <summary>
        /// Consumes due config rows whose action equals selectedAction and returns their
        /// Parameters, in reverse query order, up to maxCount entries. Example: with maxCount 1 and
        /// three due rows, only the last row read is returned and deleted or advanced; the other
        /// two stay due for the next call. It reads the database directly and does not touch this
        /// control's lists or views.
        /// </summary>
        public static IList<string> ServeCalendarEventsInvokeXY(AutoAction selectedAction, int maxCount = 1)
        {
            DateTime currentTime = DateTime.Now;
            IList<string> parameterStrings = new List<string>();
            // A zero or negative limit returns an empty list without opening a session.
            if (maxCount <= 0)
                return parameterStrings;

            try
            {
                ISession session = DB.CreateSession(DBKind.Config);

                IList<CustomEvent> lCustomEvents = session.QueryOver<CustomEvent>().List();

                for (int i = lCustomEvents.Count - 1; i >= 0; i--)
                {
                    CustomEvent e = lCustomEvents[i];
                    if (e.AutoAction != selectedAction)
                        continue;
                    if (!Utils.IsCalendarEventTrigerred(e, currentTime))
                        continue;

                    parameterStrings.Add(e.Parameters);

                    if (e.Frequency == Frequency.Single)
                    {
                        session.Delete(e);
                    }
                    else if (e.UpdateRecurringDate(currentTime))
                    {
                        session.SaveOrUpdate(e);
                    }

                    // The limit check comes after the delete or update, so the row that reaches
                    // the limit is consumed as well.
                    if (parameterStrings.Count >= maxCount)
                        break;
                }
                session.Flush();
            }
            catch (System.Exception ex)
            {
                log.ErrorFormat("Failed to load or update CustomEvent-s in ServeSelectedCalendarEvents(): {0}",
                    ex.Message);
            }

            // On failure, the strings gathered before the exception are still returned, though
            // changes to their rows may not have been flushed.
            return parameterStrings;
        } // End public static IList<string> ServeCalendarEventsInvokeXY

        /// <summary>
        /// Any action other than the four send actions maps to Info.
        /// </summary>
        Severity ToSeverity(AutoAction action)
        {
            switch (action)
            {
                case AutoAction.SendNotificationEvent: return Severity.Info;
                case AutoAction.SendWarningEvent: return Severity.Warning;
                case AutoAction.SendErrorEvent: return Severity.Error;
                case AutoAction.SendFatalEvent: return Severity.Fatal;
            }
            return Severity.Info;
        } // End Severity ToSeverity

        /// <summary>
        /// For every DayShiftEvent, inserts two read-only clones directly after it, 8 and 16 hours
        /// later with the hour wrapped at 24 on the same day, and with seconds zeroed. For example,
        /// 06:30 gives 14:30 and 22:30, while 20:15 gives 04:15 and 12:15 of the same date. Walking
        /// backward keeps the inserted clones at higher indices, so they are never visited
        /// themselves.
        /// </summary>
        void TripplicateShiftCustomEvents(IList<CustomEvent> customEvents)
        {
            for (int i = customEvents.Count - 1; i >= 0; i--)
            {
                // 1. Count down from 3 to 1 if it is CustomRecurringFrequenciesHandler.DayShiftEvent
                if (customEvents[i].Frequency == Frequency.DayShiftEvent)
                {
                    DateTime origin = customEvents[i].Date;

                    CustomEvent newEvnt1 = customEvents[i].Clone() as CustomEvent;
                    newEvnt1.Date = new DateTime(origin.Year, origin.Month, origin.Day,
                        (origin.Hour + 8) % 24, origin.Minute, 0);
                    // Read-only makes the double-click handler refuse to edit the copies.
                    newEvnt1.ReadOnly = true;
                    customEvents.Insert(i + 1, newEvnt1);

                    CustomEvent newEvnt2 = customEvents[i].Clone() as CustomEvent;
                    newEvnt2.Date = new DateTime(origin.Year, origin.Month, origin.Day,
                        (origin.Hour + 16) % 24, origin.Minute, 0);
                    newEvnt2.ReadOnly = true;
                    customEvents.Insert(i + 2, newEvnt2);
                }
            } // End for (int i = customEvents.Count - 1; i >= 0; i--)
        } // End void TripplicateShiftCustomEvents(IList<CustomEvent> customEvents)

        /// <summary>
        /// Only a CustomEvent result is persisted. After saving, the rows are read again so the new
        /// row and any shift copies appear, and both views are rebuilt.
        /// </summary>
        void newEventButton_Click(object sender, EventArgs ea)
        {
            EventDetailsForm form = new EventDetailsForm();
            if (form.ShowDialog() == DialogResult.OK && form.NewEvent is CustomEvent)
            {
                try
                {
                    ISession session = DB.CreateSession(DBKind.Config);
                    session.SaveOrUpdate(form.NewEvent as CustomEvent);
                    session.Flush();

                    customEvents = session.QueryOver<CustomEvent>().List();
                    TripplicateShiftCustomEvents(customEvents);

                    // The calendar is cleared before refilling, so no event is shown twice.
                    calendarCtrl1.ClearEvents();
                    foreach (ICalendarEvent e in eventsFromComponents)
                    {
                        calendarCtrl1.AddEvent(e);
                    }
                    foreach (CustomEvent e in customEvents)
                    {
                        calendarCtrl1.AddEvent(e);
                    }

                    calendarEventsListViewEx.Items.Clear();

                    foreach (CustomEvent evnt in customEvents)
                    {
                        AddOne(evnt);
                    }
                    foreach (ICalendarEvent evnt in eventsFromComponents)
                    {
                        if (evnt.Hidden)
                            continue;
                        AddOne(evnt);
                    }
                }
                catch (System.Exception)
                {
                    // Failures are only logged; the views keep their previous content.
                    log.ErrorFormat("Failed to save new calendar event to the local config database");
                }
            } // End if (form.ShowDialog() == DialogResult.OK && form.NewEvent is CustomEvent)
        } // End void newEventButton_Click

        void calendarEventsListViewEx_MouseDoubleClick(object sender, MouseEventArgs mea)
        {
            // Allow double-click editing only if one and only one items is selected
            if (calendarEventsListViewEx.SelectedIndices.Count != 1)
                return;

            CustomEvent evnt = calendarEventsListViewEx.SelectedItems[0].Tag as CustomEvent;
            // Component events (whose tag is not a CustomEvent) and read-only rows, shift copies
            // included, cannot be edited.
            if (evnt == null || evnt.ReadOnly)
                return;

            EventDetailsForm form = new EventDetailsForm() { Event = evnt };

            if (form.ShowDialog() != DialogResult.OK)
                return;

            try
            {
                ISession session = DB.CreateSession(DBKind.Config);

                // Reads the row again by Id, so the edit applies to this session's own persistent
                // instance. If the row is not found exactly once, nothing is saved and the views
                // stay as they are.
                IList<CustomEvent> evnts = session.QueryOver<CustomEvent>().Where(x => x.Id == evnt.Id).List();
                if (evnts.Count == 1)
                {
                    evnts[0].Date = form.NewEvent.Date;
                    evnts[0].Frequency = form.NewEvent.Frequency;
                    evnts[0].AllDay = form.NewEvent.AllDay;
                    evnts[0].TriggerOnExactDayOnly = form.NewEvent.TriggerOnExactDayOnly;
                    evnts[0].Source = form.NewEvent.Source;
                    evnts[0].Title = form.NewEvent.Title;
                    evnts[0].AutoAction = form.NewEvent.AutoAction;
                    evnts[0].Parameters = form.NewEvent.Parameters;
                    evnts[0].Rank = form.NewEvent.Rank;
                    evnts[0].Hidden = form.NewEvent.Hidden;
                    evnts[0].ReadOnly = form.NewEvent.ReadOnly;
                    evnts[0].BackColor = form.NewEvent.BackColor;
                    evnts[0].TextColor = form.NewEvent.TextColor;
                    evnts[0].TooltipEnabled = form.NewEvent.TooltipEnabled;
                    // Cleared on every edit, whatever the form holds.
                    evnts[0].CustomRecurringFunction = null;

                    session.SaveOrUpdate(evnts[0]);
                    session.Flush();

                    // Reloads and rebuilds exactly as after adding a new event, so the edited
                    // dates and shift copies show up.
                    customEvents = session.QueryOver<CustomEvent>().List();
                    TripplicateShiftCustomEvents(customEvents);

                    calendarCtrl1.ClearEvents();
                    foreach (ICalendarEvent e in eventsFromComponents)
                    {
                        calendarCtrl1.AddEvent(e);
                    }
                    foreach (CustomEvent e in customEvents)
                    {
                        calendarCtrl1.AddEvent(e);
                    }

                    calendarEventsListViewEx.Items.Clear();

                    foreach (CustomEvent e in customEvents)
                    {
                        AddOne(e);
                    }
                    foreach (ICalendarEvent evnt2 in eventsFromComponents)
                    {
                        if (evnt2.Hidden)
                            continue;
                        AddOne(evnt2);
                    }
                }
            }
            catch (System.Exception)
            {
                // Unlike the add path, a failure here is reported to the user rather than logged.
                MessageBox.Show("Cannot save change to the database",
                    Resources.Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        } // End void calendarEventsListViewEx_MouseDoubleClick

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        } // End protected override void Dispose

        #region Component Designer generated code

        /// <summary>
        /// Designer-built layout: the calendar sits in the fixed left panel, and the button sits
        /// above the list on the right. The button click and the list double-click handlers are
        /// wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalendarTabPageCtrl));
            this.logTextBox = new System.Windows.Forms.TextBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.calendarCtrl1 = new CalendarCtrl();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.newEventButton = new System.Windows.Forms.Button();
            this.calendarEventsListViewEx = new Common.Forms.ListViewEx();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // logTextBox
            // 
            resources.ApplyResources(this.logTextBox, "logTextBox");
            this.logTextBox.Name = "logTextBox";
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainer1.Panel1.Controls.Add(this.calendarCtrl1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.White;
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            // 
            // calendarCtrl1
            // 
            this.calendarCtrl1.AllowEditingEvents = true;
            this.calendarCtrl1.CalendarDate = new System.DateTime(2020, 3, 23, 22, 33, 35, 216);
            this.calendarCtrl1.CalendarView = CalendarViews.Month;
            this.calendarCtrl1.DateHeaderFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.calendarCtrl1.DayOfWeekFont = new System.Drawing.Font("Arial", 10F);
            this.calendarCtrl1.DaysFont = new System.Drawing.Font("Arial", 10F);
            this.calendarCtrl1.DayViewTimeFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.calendarCtrl1.DimDisabledEvents = true;
            resources.ApplyResources(this.calendarCtrl1, "calendarCtrl1");
            this.calendarCtrl1.HighlightCurrentDay = true;
            this.calendarCtrl1.LoadPresetHolidays = false;
            this.calendarCtrl1.Name = "calendarCtrl1";
            this.calendarCtrl1.ShowArrowControls = true;
            this.calendarCtrl1.ShowDashedBorderOnDisabledEvents = true;
            this.calendarCtrl1.ShowDateInHeader = true;
            this.calendarCtrl1.ShowDisabledEvents = false;
            this.calendarCtrl1.ShowEventTooltips = true;
            this.calendarCtrl1.ShowTodayButton = true;
            this.calendarCtrl1.TodayFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.newEventButton);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.calendarEventsListViewEx);
            // 
            // newEventButton
            // 
            resources.ApplyResources(this.newEventButton, "newEventButton");
            this.newEventButton.Name = "newEventButton";
            this.newEventButton.UseVisualStyleBackColor = true;
            this.newEventButton.Click += new System.EventHandler(this.newEventButton_Click);
            // 
            // calendarEventsListViewEx
            // 
            this.calendarEventsListViewEx.AllowColumnReorder = true;
            resources.ApplyResources(this.calendarEventsListViewEx, "calendarEventsListViewEx");
            this.calendarEventsListViewEx.DoubleClickActivation = false;
            this.calendarEventsListViewEx.FullRowSelect = true;
            this.calendarEventsListViewEx.GridLines = true;
            this.calendarEventsListViewEx.Name = "calendarEventsListViewEx";
            this.calendarEventsListViewEx.UseCompatibleStateImageBehavior = false;
            this.calendarEventsListViewEx.View = System.Windows.Forms.View.Details;
            this.calendarEventsListViewEx.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.calendarEventsListViewEx_MouseDoubleClick);
            // 
            // CalendarTabPageCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Silver;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.logTextBox);
            this.Name = "CalendarTabPageCtrl";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        } // End private void InitializeComponent

        #endregion
    } // End public class CalendarTabPageCtrl : System.Windows.Forms.UserControl
} // End namespace MELSAVIA.UI.Calendar
