using FluentNHibernate.Mapping;
using Config.Entities;

namespace Config.Mappings
{
  class VirtualBenchStepMap : ClassMap<VirtualBenchStep>
  {
    public VirtualBenchStepMap()
    {
      Id(x => x.Id);
      Map(x => x.ItemNr);
      Map(x => x.Duration);
      References(x => x.VirtualBenchSequence);
    }
  }
}
