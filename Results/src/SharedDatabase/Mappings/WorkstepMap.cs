/*
 * Maps Workstep; its Process key is written here since ProcessMap's Worksteps is inverse.
 */
namespace SharedDatabase.Mappings
{
	using Entities;

	using FluentNHibernate.Mapping;

	public class WorkstepMap : ClassMap<Workstep>
	{
		public WorkstepMap()
		{
			Id(x => x.Id);
			Map(x => x.Name);
			Map(x => x.Type);
			Map(x => x.Position);
			References(x => x.Process);
		}
	}
}
