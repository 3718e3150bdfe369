/*
 * Holds a user group with its GID, access flags and member users, and turns a GID into a localized
 * display name. Its members are virtual as NHibernate proxies require, and Users starts as an
 * empty list.
 */
using System.Collections.Generic;
using Common;
using Users.Resources;

namespace Users.Entities
{
    public class Group
    {
        /// <summary>
        /// The protected setter leaves assignment to NHibernate, which GroupMap tells to use this
        /// property as the identifier.
        /// </summary>
        public virtual int Id { get; protected set; }
        public virtual GID GID { get; set; }
        public virtual long AccessFlags { get; set; }
        public virtual IList<User> Users { get; set; }

        public Group()
        {
            Users = new List<User>();
        }

        public Group(GID gid) : this()
        {
            GID = gid;
        }

        public virtual string Gid2Str()
        {
            return Gid2Str(GID);
        }

        public static string Gid2Str(GID gid)
        {
            switch (gid)
            {
                case GID.TESTER:
                    return Strings.tester;

                case GID.SPECIALIST:
                    return Strings.specialist;

                case GID.HEAD_OF_LAB:
                    return Strings.head_of_lab;

                case GID.MAINTENANCE:
                    return Strings.maintenance;

                case GID.METROLOGIST:
                    return Strings.metrologist;

                case GID.CALIBRATION_SPECIALIST:
                    return Strings.calibration_specialist;

                case GID.ADMINISTRATOR:
                    return Strings.administrator;

                case GID.PRODUCTION_TRACING_ADMIN:
                    return Strings.production_tracing_administrator;

                case GID.METROLOGICAL_AUTHORITY:
                    return Strings.metrological_authority;

                case GID.WATER_METER_AUTHORITY:
                    return Strings.water_meter_authority;

                // A GID with no named case falls back to its enum name when it lies from 0 up to
                // GID.Count minus 1, so an unlisted but valid group still shows a label; any other
                // value gives Strings.invalid.
                default:
                    return ((int)gid >= 0 && (int)gid < (int)GID.Count) ? gid.ToString() : Strings.invalid;
            }
        }
    }
}
