namespace SharedDatabase.Mappings
{
	using Entities;

	using FluentNHibernate.Mapping;

	/// <summary>
	/// Maps a product's record; its step records and result records belong to it.
	/// </summary>
	public class ReferenceRecordMap : ClassMap<ReferenceRecord>
	{
		public ReferenceRecordMap()
		{
			Id(x => x.Id);
			Map(x => x.Code1).Index("IX_ReferenceRecord_Code1");
			Map(x => x.Name1);
			Map(x => x.Code2);
			Map(x => x.Name2);
			Map(x => x.Code3);
			Map(x => x.Code4);
			Map(x => x.Timestamp);
			Map(x => x.Workflow);
			Map(x => x.POName);
			HasMany(x => x.Records).Cascade.All().Inverse();
			HasMany(x => x.StepRecords).Cascade.All().Inverse();
		}
	}
}
