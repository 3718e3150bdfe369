/*
 * Maps per-component parameters attached to a Test: the component name, long parameter text, and a
 * many-to-one link.
 */
using Config.Entities;
using FluentNHibernate.Mapping;

namespace Config.Mappings
{
    class ComponentTestMap : ClassMap<ComponentTest>
    {
        public ComponentTestMap()
        {
            Id(x => x.Id);
            Map(x => x.CmpntName);
			Map(x => x.Parameters).CustomType("StringClob").CustomSqlType("varchar(8000)");
			// References stores a foreign key to the Test row.
			References(x => x.Test);
        }
    }
}
