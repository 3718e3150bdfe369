/*
 * Maps each water meter serial number to purchase_watermeterdata, tied through the non-null
 * PurchaseBoxId column to the box that owns it.
 */
namespace Results.Mappings
{
	using Entities;

	using FluentNHibernate.Mapping;

	public class PurchaseWaterMeterDataMap : ClassMap<PurchaseWaterMeterData>
	{
		public PurchaseWaterMeterDataMap()
		{
			Table("purchase_watermeterdata");
			Id(x => x.Id);
			Map(x => x.SerialNo);
			References(x => x.PurchaseBoxId).Column("PurchaseBoxId").Not.Nullable();
		}
	}
}
