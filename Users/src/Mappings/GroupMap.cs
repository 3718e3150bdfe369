/*
 * Maps Group to the database and stores its GID in the Name column. The Inverse many-to-many
 * leaves writing UsersGroups rows to the User side.
 */
using Users.Entities;
using FluentNHibernate.Mapping;

namespace Users.Mappings
{
    class GroupMap : ClassMap<Group>
    {
        public GroupMap()
        {
            Id(x => x.Id);

            Map(x => x.GID).Column("Name");
            Map(x => x.AccessFlags);

            HasManyToMany(x => x.Users)
                .Table("UsersGroups")
                .Cascade.SaveUpdate()
                .Inverse();
        }
    }
}
