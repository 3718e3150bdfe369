/*
 * Maps a named, numbered transition sequence. Its steps load sorted by their ItemNr column and are
 * saved and deleted along with the sequence.
 */
using System.Linq;
using FluentNHibernate.Mapping;
using Config.Entities;

namespace Config.Mappings
{
  class TransitionSequenceMap : ClassMap<TransitionSequence>
  {
    public TransitionSequenceMap()
    {
      Id(x => x.Id);
      Map(x => x.ItemNr);
      Map(x => x.Name);
      Map(x => x.Description);
      HasMany(x => x.TransitionSteps).OrderBy("ItemNr").Cascade.All();
    }
  }
}
