using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface IDataEntry : IComponent
    {
        bool Completed { get; }
    }
}
