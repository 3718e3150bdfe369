/*
 * Maps Components to a table with an identifier and one column per property, from the bench id and
 * name to three custom fields; TestRsltMap links each test result to one of these rows.
 */
using Results.Entities;
using FluentNHibernate.Mapping;

namespace Results.Mappings
{
    internal class ComponentsMap : ClassMap<Components>
    {
        public ComponentsMap()
        {
            Id(x => x.Id);
            Map(x => x.TestBenchId);
            Map(x => x.TestBenchName);
            Map(x => x.Pump);
            Map(x => x.RegValve);
            Map(x => x.Flowmeter);
            Map(x => x.Diverter);
            Map(x => x.Scale);
            Map(x => x.Custom1);
            Map(x => x.Custom2);
            Map(x => x.Custom3);
        }
    }
}
