/*
 * Maps Event to database columns with Fluent NHibernate, linking it to Subscriber through the
 * EventSubscriber join table.
 */
using FluentNHibernate.Mapping;
using Events.Entities;
using NHibernate.Type;
using Common;

namespace Events.Mappings
{
    // Maps ORM properties to real DB fields
    internal class EventMap : ClassMap<Event>
    {
        public EventMap()
        {
            Id(x => x.Id);
            Map(x => x.TimeStamp);
            Map(x => x.Bench);
            Map(x => x.Source);
            Map(x => x.EventClass);
            Map(x => x.Severity);
            Map(x => x.Message);
            Map(x => x.MoreInfo);
            // This side owns the join rows; the SaveOrUpdate call in SaveEvent cascades to the
            // attached Subscribers.
            HasManyToMany(x => x.Subscribers).Cascade.SaveUpdate().Table("EventSubscriber");
        }
    }
}
