/*
 * Maps Profile with descriptive and change-tracking fields, the profile and error-limit types, and
 * an owned Tests collection.
 */
using Config.Entities;
using FluentNHibernate.Mapping;
using System.Linq;

namespace Config.Mappings
{
    class ProfileMap : ClassMap<Profile>
    {
        public ProfileMap()
        {
            Id(x => x.Id);
            Map(x => x.ItemNr);
            Map(x => x.Name);
            Map(x => x.Description);
            Map(x => x.CreationUser);
            Map(x => x.CreationTime);
            Map(x => x.LastChgUser);
            Map(x => x.LastChgTime);
            Map(x => x.ProfileType);
            Map(x => x.ErrorLimitType);
            // Cascade.All saves and deletes the tests with the profile; OrderBy loads them sorted
            // by their ItemNr column.
            HasMany(x => x.Tests)
                .OrderBy("ItemNr")
                .Cascade.All();
        }
    }
}
