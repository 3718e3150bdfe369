/*
 * Maps Record; as ReferenceRecordMap's Records is inverse, only Record.ReferenceRecord writes the
 * foreign key linking them.
 */
namespace SharedDatabase.Mappings
{
	using Entities;

	using FluentNHibernate.Mapping;

	public class RecordMap : ClassMap<Record>
	{
		public RecordMap()
		{
			Id(x => x.Id);
			Map(x => x.Name);
			Map(x => x.Code);
			Map(x => x.Result);
			Map(x => x.Note);
			References(x => x.ReferenceRecord);
			References(x => x.StepRecord);
		}
	}
}
