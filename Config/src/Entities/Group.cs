using System.Collections.Generic;
using Common;

namespace Config.Entities
{
    /// <summary>
    /// Group management...
    /// </summary>
    public class Group
    {
        #region Virtual Properties
        /// <summary>
        /// Id is a sequence number in the group list
        /// </summary>
        public virtual int Id { get; protected set; }

        /// <summary>
        /// Name of the group
        /// </summary>
        public virtual GID GID { get; set; }

        /// <summary>
        /// flags of the group ... for instance which entities are allowed
        /// </summary>
        public virtual long AccessFlags { get; set; }

        /// <summary>
        /// Created empty by the default constructor; the persistence layer may replace it with its
        /// own collection when loading.
        /// </summary>
        public virtual IList<User> Users { get; set; }

        #endregion
        #region Constructors

        /// <summary>
        /// default constructor is necessary for OR persistence;
        /// </summary>
        public Group()
        {
            // Starts empty rather than null, so users can be added to a new group at once.
            Users = new List<User>();
        }

        /// <summary>
        /// Chains to the default constructor so Users is never null for a group built with a GID.
        /// </summary>
        public Group(GID gid) : this()
        {
            GID = gid;
        }
        #endregion
    }
}
