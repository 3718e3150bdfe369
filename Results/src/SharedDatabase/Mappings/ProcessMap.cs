namespace SharedDatabase.Mappings
{
	using Entities;

	using FluentNHibernate.Mapping;

	/// <summary>
	/// Maps a workflow; its worksteps belong to it and go with it.
	/// </summary>
	public class ProcessMap : ClassMap<Process>
	{
		public ProcessMap()
		{
			Id(x => x.Id);
			Map(x => x.Name);
			Map(x => x.Part1Name);
			Map(x => x.Part2Name);
			HasMany(x => x.Worksteps).Cascade.All().Inverse();
		}
	}
}
