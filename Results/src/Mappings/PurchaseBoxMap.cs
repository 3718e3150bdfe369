/*
 * Maps PurchaseBox to purchase_boxdata, between a purchase order and its water meter records.
 */
namespace Results.Mappings
{
	using Entities;

	using FluentNHibernate.Mapping;

	public class PurchaseBoxMap : ClassMap<PurchaseBox>
	{
		public PurchaseBoxMap()
		{
			Table("purchase_boxdata");
			Id(x => x.Id);
			Map(x => x.BoxNo);

			References(x => x.PurchaseOrder).Column("PurchaseOrderId").Not.Nullable();
			// Because the collection is inverse, each meter record's own reference writes
			// PurchaseBoxId, so every record must point to its box before it is saved.
			HasMany(x => x.PurchaseWaterMeterDataList).Cascade.All().KeyColumn("PurchaseBoxId").Inverse().LazyLoad();
		}
	}
}
