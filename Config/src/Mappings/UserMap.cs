/*
 * Maps a user: UserName goes to the column Name, FullName goes to Description, and groups are
 * linked through the UsersGroups table.
 */
using FluentNHibernate.Mapping;
using Config.Entities;

namespace Config.Mappings
{
  class UserMap : ClassMap<User>
  {
    public UserMap()
    {
      Id(x => x.Id);
      Map(x => x.UserName).Column("Name");
      Map(x => x.Number);
      Map(x => x.Tag);
      Map(x => x.Password);
      Map(x => x.Password2);
      Map(x => x.Password3);
      Map(x => x.Password4);
      Map(x => x.FullName).Column("Description");
      Map(x => x.LastPwChange);
      // Saving or updating a user also saves or updates its groups, but deletes do not cascade.
      HasManyToMany(x => x.Groups).Cascade.SaveUpdate().Table("UsersGroups");
    }
  }
}
