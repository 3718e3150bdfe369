/*
 * Maps Workplace; TracingDB's register and unregister methods look rows up by the Name column
 * mapped here.
 */
namespace SharedDatabase.Mappings
{
	using Entities;

	using FluentNHibernate.Mapping;

	public class WorkplaceMap : ClassMap<Workplace>
	{
		public WorkplaceMap()
		{
			Id(x => x.Id);
			Map(x => x.Name);
			Map(x => x.UserName);
			Map(x => x.IPAddress);
			Map(x => x.Processes);
			Map(x => x.Workstep);
			Map(x => x.Registered);
			Map(x => x.Expires);
		}
	}
}
