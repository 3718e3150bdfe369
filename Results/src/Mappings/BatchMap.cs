/*
 * Maps Batch for NHibernate: an identifier, one column per scalar property and three child
 * collections. TestRsltMap maps the link from each result back to its batch.
 */
using Results.Entities;
using FluentNHibernate.Mapping;

namespace Results.Mappings
{
    internal class BatchMap : ClassMap<Batch>
    {
        public BatchMap() 
        {
            Id(x => x.Id);
            Map(x => x.BatchNr);
            Map(x => x.TestBenchId);
            Map(x => x.ProgramVersion);
            Map(x => x.UserName);
            Map(x => x.UserNumber);
            Map(x => x.ProcedureName);
            Map(x => x.ProcedureRevision);
            // Remark is stored through the StringClob type, and schema generation declares its
            // column as varchar(2000).
            Map(x => x.Remark).CustomType("StringClob").CustomSqlType("varchar(2000)");
            Map(x => x.SampleDensity);
            Map(x => x.SampleTemp);
            Map(x => x.Buoyancy);
            Map(x => x.Counter6);
            Map(x => x.Counter7);
            Map(x => x.Counter8);
            Map(x => x.Counter9);
            Map(x => x.Counter10);
            Map(x => x.StartTime);
            Map(x => x.EndTime);
            Map(x => x.SaveTime);
            Map(x => x.Dirty);
            Map(x => x.RsltsSent);
            Map(x => x.RsltsPrinted);

            // 1:m
            HasMany(x => x.Tests).Cascade.All();
            // Every collection cascades all operations, so saving or deleting a batch does the
            // same to its tests, water meters and results.
            HasMany(x => x.WaterMeters).Cascade.All();
            HasMany(x => x.TestRslts).Cascade.All();
        }
    }
}
