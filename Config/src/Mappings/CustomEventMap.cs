/*
 * Maps CustomEvent with every property as a plain column, using the default conventions. Unlike
 * the other maps, Parameters here has no custom SQL type, so it gets the default string column
 * length.
 */
using Config.Entities;
using FluentNHibernate.Mapping;

namespace Config.Mappings
{
    class CustomEventMap : ClassMap<CustomEvent>
    {
        public CustomEventMap()
        {
            Id(x => x.Id);
            Map(x => x.Date);
            Map(x => x.Frequency);
            Map(x => x.AllDay);
            Map(x => x.TriggerOnExactDayOnly);
            Map(x => x.Source);
            Map(x => x.Title);
            Map(x => x.AutoAction);
            Map(x => x.Parameters);
            Map(x => x.Rank);
            Map(x => x.Hidden);
            Map(x => x.ReadOnly);
            Map(x => x.BackColor);
            Map(x => x.TextColor);
            Map(x => x.TooltipEnabled);
        }
    }
}
