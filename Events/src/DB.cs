using System;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Criterion;
using Common;
using Events.Entities;

namespace Events
{
    /// <summary>
    /// This class contains members and procedures that relate to database operations.
    /// </summary>
    public static partial class DB
    {
        /// <summary>
        /// The logical identifier for this grouping of events.
        /// </summary>
        public static string BenchName = "undefined";
        /// <summary>
        /// The event history retrieved by the most recent successful invocation of LoadRecentEvents.
        /// </summary>
        public static IList<Event> RecentEvents = null;
        /// <summary>
        /// The list of all Subscribers, retrieved the first time SaveEvent is called, if not sooner by invoking LoadSubscribers.
        /// </summary>
        static IList<Subscriber> allSubscribers = null;
        /// <summary>
        /// Sets the BenchName used by SaveEvent.
        /// </summary>
        /// <param name="benchName">The name to set.</param>
        public static void SetBenchName(string benchName) { BenchName = benchName;  }
        /// <summary>
        /// Does a query to load the members of allSubscribers.
        /// </summary>
        /// <param name="session">An open NHibernate session.</param>
        public static void LoadSubscribers(ISession session)
        {
            // Replaces any earlier cache, so subscribers added after the first load are only seen
            // by SaveEvent once this is called again.
            allSubscribers = session.QueryOver<Subscriber>().List();
        }
        /// <summary>
        /// Retrieves Events from the DB
        /// </summary>
        /// <param name="session">NHibernate session on which to operate.</param>
        /// <param name="benchName">The logical name of the bench on which these events occured, for filtering.</param>
        /// <param name="days">Number of days back to retrieve.</param>
        public static void LoadRecentEvents(ISession session, string benchName, int days)
        {
            // Overwrites the bench used by later SaveEvent calls, not just the filter for this
            // query.
            BenchName = benchName;
            // The cutoff uses local time, matching the local TimeStamp set by Event. For example,
            // days = 7 keeps events whose TimeStamp is within the 7 × 24 hours before now; days =
            // 0 keeps only events stamped at or after the query time.
            RecentEvents = session.QueryOver<Event>()
                .Where(e => e.Bench == benchName)
                .And(e => e.TimeStamp >= DateTime.Now - new TimeSpan(days, 0, 0, 0)).List();
        }
        /// <summary>
        /// Saves the given Event, with the given subscriberGroups
        /// </summary>
        /// <param name="session">NHibernate session on which to operate.</param>
        /// <param name="evnt">The Event object to save</param>
        /// <param name="groups">Logical select flags of subscribers to notify.</param>
        public static void SaveEvent(ISession session, Event evnt, SubscriberGroup groups)
        {
            // The cache is loaded once per process; the session passed on the first call decides
            // which subscribers are seen.
            if (allSubscribers == null) LoadSubscribers(session);
            IList<Subscriber> selectedSubscribers = new List<Subscriber>();
            foreach (Subscriber subscriber in allSubscribers)
            {
                // An event reaches a subscriber when any group bit is shared. For example, Groups
                // 0x05 and groups 0x04 match; 0x05 and 0x02 do not. With groups equal to zero, no
                // subscriber is selected.
                if ((subscriber.Groups & (long)groups) != 0) // Check for agreement in any bits
                {
                    selectedSubscribers.Add(subscriber);
                }
            }
            // Replaces any subscribers the event already held, so those passed to the Event
            // constructor are discarded here.
            evnt.Subscribers = selectedSubscribers;
            // The event's own Bench is always overwritten with the current BenchName.
            evnt.Bench = BenchName;
            session.SaveOrUpdate(evnt);
        }
    }
}
