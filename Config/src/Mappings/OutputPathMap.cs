/*
 * Maps OutputPath: an identifier, scalar path settings such as the regulating valve, flow meter,
 * diverter and scale, and the two valve lists as long text.
 */
using Config.Entities;
using FluentNHibernate.Mapping;

namespace Config.Mappings
{
    class OutputPathMap : ClassMap<OutputPath>
    {
        public OutputPathMap()
        {
            Id(x => x.Id);
            Map(x => x.ItemNr);
            Map(x => x.Name);
            Map(x => x.Qfrom);
            Map(x => x.Qto);
            Map(x => x.Selector);
            Map(x => x.RegValve);
            Map(x => x.FlowMeter);
            Map(x => x.PidCoef);
            Map(x => x.StartValve);
            Map(x => x.Diverter);
            Map(x => x.TempMtrDiv);
            Map(x => x.Scale);
            Map(x => x.RegVPositions);
            // StringClob with varchar(8000) lets ValvesOpen and ValvesClose exceed the default
            // string column length.
            Map(x => x.ValvesOpen).CustomType("StringClob").CustomSqlType("varchar(8000)");
            Map(x => x.ValvesClose).CustomType("StringClob").CustomSqlType("varchar(8000)");
        }
    }
}
