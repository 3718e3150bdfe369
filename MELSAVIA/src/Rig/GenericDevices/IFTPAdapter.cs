/*
 * A component exposing a single Path string.
 */
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface IFTPAdapter : IComponent
    {
        string Path { get; }
    }
}
