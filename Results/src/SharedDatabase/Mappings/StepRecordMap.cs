/*
 * Maps StepRecord; its ReferenceRecord key is written here, as ReferenceRecordMap's StepRecords is
 * inverse.
 */
namespace SharedDatabase.Mappings
{
	using Entities;

	using FluentNHibernate.Mapping;

	public class StepRecordMap : ClassMap<StepRecord>
	{
		public StepRecordMap()
		{
			Id(x => x.Id);
			References(x => x.ReferenceRecord);
			Map(x => x.Timestamp);
			Map(x => x.Workstep);
			Map(x => x.Workplace);
			// Column UserName, not User.
			Map(x => x.User).Column("UserName");
			Map(x => x.Result);
		}
	}
}
