/*
 * Maps Procedure: descriptive fields, creation and change tracking, revision data, behaviour
 * flags, and two owned child collections.
 */
using Config.Entities;
using FluentNHibernate.Mapping;
using System.Linq;

namespace Config.Mappings
{
    class ProcedureMap : ClassMap<Procedure>
    {
        public ProcedureMap()
        {
            Id(x => x.Id);
            Map(x => x.ItemNr);
            Map(x => x.Name);
            Map(x => x.Description);
            Map(x => x.CreationUser);
            Map(x => x.CreationTime);
            Map(x => x.LastChgUser);
            Map(x => x.LastChgTime);
            Map(x => x.LongDescription);
            Map(x => x.ProcedureState);
            Map(x => x.Revision);
            // PredecessorId is mapped as a plain value, not as a reference, so no foreign key to
            // an earlier procedure is enforced.
            Map(x => x.PredecessorId);
            Map(x => x.ObtainedByCopy);
            Map(x => x.MetersKind);
            Map(x => x.Watermeters);
            Map(x => x.Protected);
            Map(x => x.MustBeComplete);
            Map(x => x.ManualCtrlDisabled);
            Map(x => x.DataEntry);
            Map(x => x.ResultsPrinter);
            Map(x => x.ResultsWriter);
            Map(x => x.EventTriggers);
            Map(x => x.TransitionStart);
            Map(x => x.TransitionEnd);
            Map(x => x.AltProcName);
            Map(x => x.AltProcPeriod);
            // MoreParams cascades every operation but has no OrderBy, so its load order is not
            // fixed by this map.
            HasMany(x => x.MoreParams)
                .Cascade.All();
            // Tests are saved and deleted with the procedure and are loaded sorted by their ItemNr
            // column.
            HasMany(x => x.Tests)
                .OrderBy("ItemNr")
                .Cascade.All();
        }
    }
}
