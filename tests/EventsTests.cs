using System.Linq;
using Common;
using Events.Entities;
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
            Events.DB.DbType = DBType.MySQL;
            Events.DB.ConnectionString = TestDatabase.Create("melsavia_test_events");
            Assert.True(Events.DB.CreateEmptyDB());
            Events.DB.SetBenchName("Bench1");

            using (ISession session = Events.DB.CreateSession())
            using (ITransaction tx = session.BeginTransaction())
            {
                session.Save(new Subscriber("Service", (long)SubscriberGroup.TestEng, "mail", ""));
                tx.Commit();
            }
            using (ISession session = Events.DB.CreateSession())
            using (ITransaction tx = session.BeginTransaction())
            {
                Events.DB.LoadSubscribers(session);
                var evnt = new Event("ignored", "Tests", EventClass.HW, Severity.Error, "Pump failed", "", null);
                Events.DB.SaveEvent(session, evnt, SubscriberGroup.TestEng);
                tx.Commit();
            }

            using (ISession session = Events.DB.CreateSession())
            {
                Events.DB.LoadRecentEvents(session, "Bench1", 1);
                Event loaded = Events.DB.RecentEvents.Single();
                Assert.Equal("Pump failed", loaded.Message);
                Assert.Equal("Bench1", loaded.Bench);
                Assert.Single(loaded.Subscribers);
            }
        }
    }
}
