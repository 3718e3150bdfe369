/*
 * Maps MeasurementCorrection rows, the children that ComponentMap sorts by this Measurement
 * column.
 */
using Config.Entities;
using FluentNHibernate.Mapping;

namespace Config.Mappings
{
	class MeasurementCorrectionMap : ClassMap<MeasurementCorrection>
	{
		public MeasurementCorrectionMap()
		{
			Id(x => x.Id);
			Map(x => x.RangeIx);
			Map(x => x.Measurement);
			Map(x => x.Correction);
		}
	}

}
