/*
 * Maps PurchaseOrder to purchase_orderdata, with Name held in the PurchaseOrder column and its
 * boxes loaded lazily through their PurchaseOrderId key.
 */
namespace Results.Mappings
{
	using Entities;

	using FluentNHibernate.Mapping;

	public class PurchaseOrderMap : ClassMap<PurchaseOrder>
	{
		public PurchaseOrderMap()
		{
			Table("purchase_orderdata");
			Id(x => x.Id);
			Map(x => x.Name).Column("PurchaseOrder");

			HasMany(x => x.PurchaseBoxList).Cascade.All().KeyColumn("PurchaseOrderId").Inverse().LazyLoad();
		}
	}
}
