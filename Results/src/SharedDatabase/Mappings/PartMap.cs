/*
 * Maps Part's Id and six properties to columns named as the properties, FluentNHibernate's
 * default.
 */
namespace SharedDatabase.Mappings
{
	using Entities;

	using FluentNHibernate.Mapping;

	public class PartMap : ClassMap<Part>
	{
		public PartMap()
		{
			Id(x => x.Id);
			Map(x => x.Name);
			Map(x => x.Description);
			Map(x => x.DefaultCode);
			Map(x => x.CodeType);
			Map(x => x.CodeForm);
			Map(x => x.CodeLocation);
		}
	}
}
