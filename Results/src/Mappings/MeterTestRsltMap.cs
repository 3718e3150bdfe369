/*
 * Maps MeterTestRslt to one column per property, covering pulse counts, start and end volumes and
 * timestamps, error and pass flags, and links each record many-to-one to a WaterMeter and a
 * TestRslt.
 */
using Results.Entities;
using FluentNHibernate.Mapping;

namespace Results.Mappings
{
    internal class MeterTestRsltMap : ClassMap<MeterTestRslt>
    {
        public MeterTestRsltMap()
        {
            Id(x => x.Id);
            Map(x => x.CompoundMeterId);
            Map(x => x.RegReaderType);
            Map(x => x.PulsesMeter);
            Map(x => x.PulsesMaster);
            Map(x => x.PulsesPerLiter);
            Map(x => x.VolumeStart);
            Map(x => x.VolumeEnd);
            Map(x => x.VolumeMeter);
            Map(x => x.VolumeRef);
            Map(x => x.TimestampStart);
            Map(x => x.TimestampEnd);
            Map(x => x.TestTime);
            Map(x => x.Error);
            Map(x => x.TestDone);
            Map(x => x.Passed);

            // m:1
            References(x => x.WaterMeter);
            // Neither reference sets a column name, so both foreign keys follow the configured
            // naming conventions.
            References(x => x.TestRslt);
        }
    }
}
