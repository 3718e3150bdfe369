/*
 * Maps OrderInfo's Id and six columns; TracingDB.BuildSchema adds it with the other maps of this
 * namespace.
 */
namespace SharedDatabase.Mappings
{
	using Entities;

	using FluentNHibernate.Mapping;

	public class OrderInfoMap : ClassMap<OrderInfo>
	{
		public OrderInfoMap()
		{
			Id(x => x.Id);
			Map(x => x.POName);
			Map(x => x.POState);
			Map(x => x.VariantCode);
			Map(x => x.Workflow);
			Map(x => x.LaserMarking);
			Map(x => x.TestProcedure);
		}
	}
}
