/*
 * Maps the WaterMeter entity with Fluent NHibernate: plain columns, a long remark, links to its
 * data and batch, and its owned test results.
 */
using FluentNHibernate.Mapping;
using Results.Entities;
using System.Linq;

namespace Results.Mappings
{
    /// <summary>
    /// Nhibernate mapping for water meter.
    /// </summary>
    class WaterMeterMap : ClassMap<WaterMeter>
    {
        public WaterMeterMap()
        {
            Id(x => x.Id);
            Map(x => x.SerialNr);
            Map(x => x.SerialNrAux);
            Map(x => x.RadioAddress);
            Map(x => x.PurchaseOrder);
            Map(x => x.YearOfProduction);
            Map(x => x.WMPosition);
            Map(x => x.EndState);
            Map(x => x.EndStateAux);
            Map(x => x.QRise);
            Map(x => x.QFall);
            Map(x => x.ErrorFlags);
            Map(x => x.InfoFlags);
            Map(x => x.Passed);
            Map(x => x.ResultCode);
            Map(x => x.ArchivePath);
            // Remark uses the StringClob custom type and a varchar(2000) column instead of the
            // default string mapping.
            Map(x => x.Remark).CustomType("StringClob").CustomSqlType("varchar(2000)");

            // Both References are many-to-one links stored as foreign keys on the meter row.
            References(x => x.WaterMeterData);

            References(x => x.Batch);

            // Cascade.All carries saves, updates and deletes of a meter on to its MeterTestRslts.
            HasMany(x => x.MeterTestRslts)
                .Cascade.All();

        }
    }
}
