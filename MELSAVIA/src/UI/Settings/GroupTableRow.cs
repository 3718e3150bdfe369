/*
 * Holds one group row as public fields: a group id, a GID value and a user id.
 */
using Common;

namespace MELSAVIA.UI.Settings
{
    public class GroupTableRow
    {
        public int GroupId;
        public GID Gid;
        public int UserId;

        public GroupTableRow(int groupId, GID gid, int userId)
        {
            GroupId = groupId;
            Gid = gid;
            UserId = userId;
        }
    }
}
