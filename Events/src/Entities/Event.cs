using System;
using System.Collections.Generic;
using Common;

namespace Events.Entities
{
    // Models an Event Entity as ORM.
    public class Event
    {
        /// <summary>
        /// Assigned by NHibernate when saved; the protected setter keeps callers from setting it.
        /// </summary>
        public virtual int Id { get; protected set; }
        public virtual DateTime TimeStamp { get; set; }
        public virtual string Bench { get; set; }
        public virtual string Source { get; set; }
        public virtual EventClass EventClass { get; set; }
        public virtual Severity Severity { get; set; }
        public virtual string Message { get; set; }
        public virtual string MoreInfo { get; set; }
        /// <summary>
        /// Mapped through EventSubscriber; DB.SaveEvent replaces this list before saving.
        /// </summary>
        public virtual IList<Subscriber> Subscribers { get; set; }
        /// <summary>
        /// Left out of EventMap, so this value is never stored and reads back as zero after a load.
        /// </summary>
        public virtual SubscriberGroup SubscriberGroups { get; set; }
        
        /// <summary>
        /// Default Constructor required by NHibernate
        /// </summary>
        public Event()
        {
            // Starts empty so the constructor and callers can add to it without a null check.
            Subscribers = new List<Subscriber>();
        }

        /// <summary>
        /// Nominal Constructor 
        /// </summary>
        /// <param name="bench">The logical name of the bench on which this event occured.</param>
        /// <param name="source">The reporting Service's name.</param>
        /// <param name="eventClass">The class of the event.</param>
        /// <param name="severity">The severity of the event.</param>
        /// <param name="message">Human readable string description.</param>
        /// <param name="moreInfo">Plaintext: Call stack, HTTP details, whatever. Space is no problem.</param>
        /// <param name="subscribers">The subscribers to attach to this event.</param>
        /// <param name="subscriberGroups">The notification groups to which this event should apply.</param>
        public Event(string bench, string source, EventClass eventClass, Severity severity, string message, string moreInfo, IList<Subscriber> subscribers, SubscriberGroup subscriberGroups = 0)
            : this()
        {
            // Local time, which the day window in DB.LoadRecentEvents also uses.
            TimeStamp = DateTime.Now;
            Bench = bench;
            Source = source;
            EventClass = eventClass;
            Severity = severity;
            Message = message;
            MoreInfo = moreInfo;
            if (subscribers != null)
            {
                // Items are copied into a new list, so later changes to the caller's list do not
                // affect this event.
                foreach (Subscriber subscriber in subscribers) Subscribers.Add(subscriber);
            }
            SubscriberGroups = subscriberGroups;
        }

        /// <summary>
        /// String representation of an Event
        /// </summary>
        /// <returns>String representation of an Event</returns>
        public override string ToString()
        {
            // Date and time use two-digit fields, such as 240131_0945.
            return $"{TimeStamp:yyMMdd}_{TimeStamp:HHmm} {Bench} {Source} {EventClass} {Severity} {Message}";
        }
    }
}
