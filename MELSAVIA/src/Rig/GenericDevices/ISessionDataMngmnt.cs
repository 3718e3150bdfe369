/*
 * Session contract with start and end calls and saving of marks of any type.
 */
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface ISessionDataMngmnt
    {
        void StartSession();
        void SaveMark(object mark);
        void EndSession();
    }
}
