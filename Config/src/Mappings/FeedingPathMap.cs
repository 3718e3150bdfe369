/*
 * Maps FeedingPath: an identifier, scalar settings, and ValvesOpen and ValvesClose kept in
 * varchar(8000) text columns.
 */
using Config.Entities;
using FluentNHibernate.Mapping;

namespace Config.Mappings
{
	class FeedingPathMap : ClassMap<FeedingPath>
    {
		public FeedingPathMap()
		{
			Id(x => x.Id);
			Map(x => x.ItemNr);
			Map(x => x.Name);
			Map(x => x.Qfrom);
			Map(x => x.Qto);
			Map(x => x.Selector);
			Map(x => x.Pump);
			Map(x => x.RegVPositions);
			Map(x => x.ValvesOpen).CustomType("StringClob").CustomSqlType("varchar(8000)");
			Map(x => x.ValvesClose).CustomType("StringClob").CustomSqlType("varchar(8000)");
		}
	}
}
