/*
 * Maps Group with its identifier, GID, access flags, and a many-to-many link to users.
 */
using Config.Entities;
using FluentNHibernate.Mapping;

namespace Config.Mappings
{
    class GroupMap : ClassMap<Group>
    {
        public GroupMap()
        {
            Id(x => x.Id);
            // The GID property is stored in a column named Name.
            Map(x => x.GID).Column("Name");
            Map(x => x.AccessFlags);
            // Inverse means the join rows in UsersGroups are written from the User side of the
            // association.
            HasManyToMany(x => x.Users)
                .Cascade.SaveUpdate()
                .Inverse()
                .Table("UsersGroups")
                ;
        }
    }
}
