using Config.Entities;
using FluentNHibernate.Mapping;

namespace Config.Mappings
{
    /// <summary>
    /// Maps a heat meters path with its temperature ranges and the names of its reference and
    /// working temperature meters.
    /// </summary>
    class HeatMetersPathMap : ClassMap<HeatMetersPath>
    {
        public HeatMetersPathMap()
        {
            Id(x => x.Id);
            Map(x => x.ItemNr);
            Map(x => x.Name);
            Map(x => x.TempWarmFrom);
            Map(x => x.TempWarmTo);
            Map(x => x.TempColdFrom);
            Map(x => x.TempColdTo);
            Map(x => x.TMeterRefWarm1);
            Map(x => x.TMeterRefWarm2);
            Map(x => x.TMeterRefCold1);
            Map(x => x.TMeterRefCold2);
            Map(x => x.TMeterWorkWarm1);
            Map(x => x.TMeterWorkWarm2);
            Map(x => x.TMeterWorkCold1);
            Map(x => x.TMeterWorkCold2);
        }
    }
}
