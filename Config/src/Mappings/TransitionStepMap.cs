/*
 * Maps one transition step, with a back reference to its sequence. The two valve lists are typed
 * as StringClob and stored as varchar columns of up to 8000 characters.
 */
using FluentNHibernate.Mapping;
using Config.Entities;

namespace Config.Mappings
{
  class TransitionStepMap : ClassMap<TransitionStep>
  {
    public TransitionStepMap()
    {
      Id(x => x.Id);
      Map(x => x.ItemNr);
      Map(x => x.Duration);
      Map(x => x.Message);
      Map(x => x.EndCondition);
      Map(x => x.ValvesOpen).CustomType("StringClob").CustomSqlType("varchar(8000)");
      Map(x => x.ValvesClose).CustomType("StringClob").CustomSqlType("varchar(8000)");
      Map(x => x.RegulValvesPct);
      Map(x => x.PumpWithFMPcts);
      References(x => x.TransitionSequence);
    }
  }
}
