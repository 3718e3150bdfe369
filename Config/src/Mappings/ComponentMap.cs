/*
 * Maps Component with its scalar settings, a long Parameters text, and two owned child
 * collections, Corrections and Uncertainties.
 */
using Config.Entities;
using FluentNHibernate.Mapping;
using System.Linq;

namespace Config.Mappings
{
    class ComponentMap : ClassMap<Component>
    {
        public ComponentMap()
        {
            Id(x => x.Id);
            Map(x => x.Name);
            Map(x => x.ClassName);
            Map(x => x.Parent);
            Map(x => x.ItemNr);
            Map(x => x.DebugMode);
            Map(x => x.LogLevel);
			// Parameters gets a varchar(12000) column, larger than the 8000 used for the text
			// fields in the other maps.
			Map(x => x.Parameters).CustomType("StringClob").CustomSqlType("varchar(12000)");
            // Cascade.All saves, updates and deletes the child rows with the component. OrderBy
            // sorts them by their Measurement column when they are loaded.
            HasMany(x => x.Corrections)
                .OrderBy("Measurement")
                .Cascade.All();
            HasMany(x => x.Uncertainties)
                .OrderBy("Measurement")
                .Cascade.All();
        }
    }
}
