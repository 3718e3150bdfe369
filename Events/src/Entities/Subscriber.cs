using System;
using System.Collections.Generic;

namespace Events.Entities
{
    // Models the Subscriber Entity as ORM.
    public class Subscriber
    {
        public virtual int Id { get; protected set; }
        public virtual string Name { get; set; }
        /// <summary>
        /// A bit mask compared against an event's SubscriberGroup with a bitwise AND.
        /// </summary>
        public virtual long Groups { get; set; }
        public virtual string DeliveryService { get; set; }
        public virtual string Parameters { get; set; }
        /// <summary>
        /// The inverse side of the EventSubscriber mapping; adding to it alone does not link the
        /// event.
        /// </summary>
        public virtual IList<Event> Events { get; set; }

        /// <summary>
        /// Default constructor required by NHibernate.
        /// </summary>
        public Subscriber()
        {
            // Starts empty so that new subscribers are never left with a null list.
            this.Events = new List<Event>();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">The name of this person, exactly as it appeared in the event log.</param>
        /// <param name="groups">The logical groups to which this person should be responsible. "And", these with the event's potential recipient groups.</param>
        /// <param name="deliveryService">The library that delivers the notification.</param>
        /// <param name="parameters">Name=Value;Name=Value;NameOnly; list used by delivery service, as this person's specific preferences.</param>
        public Subscriber(string name, long groups, string deliveryService, string parameters)
            : this()
        {
            Name = name;
            Groups = groups;
            DeliveryService = deliveryService;
            Parameters = parameters;
        }

        /// <summary>
        /// String representation of a Subscriber. Groups are output in hex.
        /// </summary>
        /// <returns>String representation of a Subscriber. Groups are output in hex.</returns>
        public override string ToString()
        {
            // X2 writes at least two hex digits, so 5 becomes 05 and 0x1A3 becomes 1A3.
            return $"{Name} {Groups:X2} {DeliveryService} {Parameters}";
        }
    }
}
