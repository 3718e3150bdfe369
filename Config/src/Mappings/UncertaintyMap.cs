/*
 * Maps an uncertainty record to a table with Id as the key and one column per listed property,
 * each under its own name.
 */
using FluentNHibernate.Mapping;
using Config.Entities;

namespace Config.Mappings
{
  class UncertaintyMap : ClassMap<Uncertainty>
  {
    public UncertaintyMap()
    {
      Id(x => x.Id);
      Map(x => x.Measurement);
      Map(x => x.MainUncertainty);
      Map(x => x.Resolution);
      Map(x => x.DriftPerYr);
      Map(x => x.Conditions);
      Map(x => x.UncertaintyOfCorrection);
    }
  }
}
