/*
 * A component exposing a single Path string.
 */
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface IRestAPIAdapter : IComponent
    {
        string Path { get; }
    }
}
