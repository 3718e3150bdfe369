/*
 * Maps BenchPath for NHibernate: an Id, one column per scalar property, and the two valve lists
 * stored as long text.
 */
using Config.Entities;
using FluentNHibernate.Mapping;

namespace Config.Mappings
{
	class BenchPathMap : ClassMap<BenchPath>
    {
		public BenchPathMap()
		{
			Id(x => x.Id);
			Map(x => x.ItemNr);
			Map(x => x.Name);
			Map(x => x.Qfrom);
			Map(x => x.Qto);
			Map(x => x.Selector);
			Map(x => x.TempMtrUp);
			Map(x => x.TempMtrDown);
			Map(x => x.PressMtrUp);
			Map(x => x.PressMtrDown);
            Map(x => x.PressMtrDelta);
            Map(x => x.StopBFValve);
			// StringClob with a varchar(8000) column lets the valve lists exceed the default
			// string column length.
			Map(x => x.ValvesOpen).CustomType("StringClob").CustomSqlType("varchar(8000)");
			Map(x => x.ValvesClose).CustomType("StringClob").CustomSqlType("varchar(8000)");
		}
	}
}
