/*
 * Maps Subscriber to database columns, sharing the EventSubscriber join table with EventMap.
 */
using FluentNHibernate.Mapping;
using Events.Entities;

namespace Events.Mappings
{
    // Maps ORM properties to real DB fields
    internal class SubscriberMap : ClassMap<Subscriber>
    {
        public SubscriberMap()
        {
            Id(x => x.Id);
            Map(x => x.Name);
            Map(x => x.Groups);
            Map(x => x.DeliveryService);
            Map(x => x.Parameters);
            // Inverse leaves writing join rows to Event.Subscribers, so edits made only to this
            // list are not persisted.
            HasManyToMany(x => x.Events).Cascade.SaveUpdate().Inverse().Table("EventSubscriber");
        }
    }
}
