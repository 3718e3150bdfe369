/*
 * Tests of the event log and the maintenance calendar. The first saves an event through the static
 * Events.DB into a MySQL test database and reads it back with its bench and subscriber. The second
 * shows the event-log tab with events preloaded into Events.DB.RecentEvents and samples the screen
 * pixels of its list header. The calendar tests start a calendar over a bench configuration
 * database, and call the private EventsOfDay method through reflection to check the order of a
 * day's events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Common;
using Config.CalendarEvent;
using Config.Entities;
using Events.Entities;
using MELSAVIA.UI.Calendar;
using MELSAVIA.UI.EventLogs;
using NHibernate;
using Xunit;

namespace Tests
{
    [Collection("Database")]
    public class EventsTests
    {
        [Fact]
        public void SavedEventComesBackFromLoadRecentEvents()
        {
            // Events.DB is static: its type, connection string and bench name must be set before
            // any session is made.
            Events.DB.DbType = DBType.MySQL;
            Events.DB.ConnectionString = TestDatabase.Create("melsavia_test_events");
            Assert.True(Events.DB.CreateEmptyDB());
            Events.DB.SetBenchName("Bench1");

            using (ISession session = Events.DB.CreateSession())
            using (ITransaction tx = session.BeginTransaction())
            {
                // The subscriber is committed first so that LoadSubscribers, in the next session,
                // can find it.
                session.Save(new Subscriber("Service", (long)SubscriberGroup.TestEng, "mail", ""));
                tx.Commit();
            }
            using (ISession session = Events.DB.CreateSession())
            using (ITransaction tx = session.BeginTransaction())
            {
                Events.DB.LoadSubscribers(session);
                // The bench passed here is "ignored"; the loaded event carries "Bench1", the name
                // given to SetBenchName.
                var evnt = new Event("ignored", "Tests", EventClass.HW, Severity.Error, "Pump failed", "", null);
                Events.DB.SaveEvent(session, evnt, SubscriberGroup.TestEng);
                tx.Commit();
            }

            using (ISession session = Events.DB.CreateSession())
            {
                // LoadRecentEvents fills the static RecentEvents list rather than returning the
                // events.
                Events.DB.LoadRecentEvents(session, "Bench1", 1);
                Event loaded = Events.DB.RecentEvents.Single();
                Assert.Equal("Pump failed", loaded.Message);
                Assert.Equal("Bench1", loaded.Bench);
                // The one subscriber of group TestEng is linked to the event saved for that group.
                Assert.Single(loaded.Subscribers);
            }
        }
    
        /// <summary>
        /// The Event logs tab, filled with the events loaded at start and shown only when picked,
        /// draws its column titles on the header strip (mono left the strip blank).
        /// </summary>
        [Fact]
        public void EventLogsTabShowsItsColumnTitles()
        {
            // The control takes its rows from this static list, so it is filled before the control
            // is built and emptied at the end.
            Events.DB.RecentEvents = new List<Event> { new Event("Bench1", "Tests", EventClass.HW, Severity.Error, "Pump failed", "", null) };
            using (var form = new Form { Size = new Size(800, 300) })
            {
                var tabs = new TabControl { Dock = DockStyle.Fill };
                var page = new TabPage("Events");
                var ctrl = new EventLogsTabPageCtrl { Dock = DockStyle.Fill };
                page.Controls.Add(ctrl);
                // Another tab comes first, so the events page is hidden at start and shown only
                // when selected below.
                tabs.TabPages.Add(new TabPage("Hydraulics"));
                tabs.TabPages.Add(page);
                form.Controls.Add(tabs);
                form.Show();
                tabs.SelectedTab = page;
                // Messages are pumped for about a second (20 × 50 ms) so the selection, layout and
                // painting take effect.
                for (int i = 0; i < 20; i++, Thread.Sleep(50))
                    Application.DoEvents();

                ListView list = ProcessRunTests.Descendants(ctrl).OfType<ListView>().Single();
                // The first column's top 12 pixels, in screen coordinates because CopyFromScreen
                // copies from the screen.
                Rectangle strip = list.RectangleToScreen(new Rectangle(0, 0, list.Columns[0].Width, 12));
                using (var shot = new Bitmap(strip.Width, strip.Height))
                {
                    using (Graphics g = Graphics.FromImage(shot))
                        g.CopyFromScreen(strip.Location, Point.Empty, strip.Size);
                    // At least one pixel across the middle row of the strip must differ from the
                    // list's background, showing that something was drawn there.
                    Assert.Contains(Enumerable.Range(0, strip.Width), x => shot.GetPixel(x, strip.Height / 2).ToArgb() != list.BackColor.ToArgb());
                }
            }
            Events.DB.RecentEvents = null;
        }

        /// <summary>
        /// A due three-shift reminder is served at the calendar's start from its saved row; the
        /// two shift copies that the calendar shows are not saved as reminders of their own.
        /// </summary>
        [Fact]
        public void CalendarStartSavesNoShiftCopies()
        {
            TestDatabase.CreateBenchConfig("melsavia_test_calendar");
            using (ISession session = MELSAVIA.DB.CreateSession())
            {
                // The reminder fell due a day ago, repeats every shift and sends a notification
                // event.
                session.Save(new CustomEvent(DateTime.Now.AddDays(-1), "Check the filters") { Frequency = Frequency.EveryShift, AutoAction = AutoAction.SendNotificationEvent });
                // Flush writes the row without a transaction.
                session.Flush();
            }
            using (var ctrl = new CalendarTabPageCtrl())
                ctrl.StartCalendar(new List<ICalendarEvent>());

            using (ISession session = MELSAVIA.DB.CreateSession())
                Assert.Single(session.QueryOver<CustomEvent>().List());
        }

        /// <summary>
        /// The events of a day of the calendar, of the same rank, are listed in the order of their
        /// dates: a daily reminder from January before one from February, though on a later day.
        /// </summary>
        [Fact]
        public void CalendarListsTheEventsOfADayInTheOrderOfTheirDates()
        {
            using (var calendar = new CalendarCtrl())
            {
                // The February reminder is added first, the January one second; both repeat daily,
                // so both fall on 5 March.
                calendar.AddEvent(new CustomEvent(new DateTime(2024, 2, 1, 8, 0, 0), "Check the scale") { Frequency = Frequency.Daily });
                calendar.AddEvent(new CustomEvent(new DateTime(2024, 1, 20, 8, 0, 0), "Check the filters") { Frequency = Frequency.Daily });
                // EventsOfDay is private and is found by its name string, so renaming it breaks
                // this test only when it runs.
                var events = (List<ICalendarEvent>)typeof(CalendarCtrl).GetMethod("EventsOfDay", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(calendar, new object[] { new DateTime(2024, 3, 5) });
                // January comes first: the day's list follows the events' dates, not the order in
                // which they were added.
                Assert.Equal(new[] { "Check the filters", "Check the scale" }, events.Select(e => e.Title));
            }
        }
    }
}
