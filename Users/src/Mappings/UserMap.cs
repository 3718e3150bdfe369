/*
 * Maps User to the database, with UserName in the Name column and FullName in Description. It owns
 * the UsersGroups link rows, so group membership is saved through User.Groups.
 */
using Users.Entities;
using FluentNHibernate.Mapping;

namespace Users.Mappings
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

            HasManyToMany(x => x.Groups)
                .Table("UsersGroups")
                .Cascade.SaveUpdate();
        }
    }
}
