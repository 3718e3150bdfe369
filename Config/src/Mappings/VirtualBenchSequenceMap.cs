using FluentNHibernate.Mapping;
using Config.Entities;

namespace Config.Mappings
{
  /// <summary>
  /// Maps a named virtual bench sequence owning its ordered virtual bench steps.
  /// </summary>
  class VirtualBenchSequenceMap : ClassMap<VirtualBenchSequence>
  {
    public VirtualBenchSequenceMap()
    {
      Id(x => x.Id);
      Map(x => x.ItemNr);
      Map(x => x.Name);
      Map(x => x.Description);
      // Steps load sorted by ItemNr; cascade persists steps with the sequence.
      HasMany(x => x.VirtualBenchSteps).OrderBy("ItemNr").Cascade.All();
    }
  }
}
