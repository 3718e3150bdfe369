/*
 * Maps MetersPath with an identifier, an item number, a name, and twenty separate sensor columns,
 * Sensor1 through Sensor20.
 */
using Config.Entities;
using FluentNHibernate.Mapping;

namespace Config.Mappings
{
    class MetersPathMap : ClassMap<MetersPath>
    {
        public MetersPathMap()
        {
            Id(x => x.Id);
            Map(x => x.ItemNr);
            Map(x => x.Name);
            // Each sensor slot is its own column, so a path holds at most twenty. Adding a slot
            // needs a new property, a new Map line here, and a schema change.
            Map(x => x.Sensor1);
            Map(x => x.Sensor2);
            Map(x => x.Sensor3);
            Map(x => x.Sensor4);
            Map(x => x.Sensor5);
            Map(x => x.Sensor6);
            Map(x => x.Sensor7);
            Map(x => x.Sensor8);
            Map(x => x.Sensor9);
            Map(x => x.Sensor10);
            Map(x => x.Sensor11);
            Map(x => x.Sensor12);
            Map(x => x.Sensor13);
            Map(x => x.Sensor14);
            Map(x => x.Sensor15);
            Map(x => x.Sensor16);
            Map(x => x.Sensor17);
            Map(x => x.Sensor18);
            Map(x => x.Sensor19);
            Map(x => x.Sensor20);
        }
    }
}
