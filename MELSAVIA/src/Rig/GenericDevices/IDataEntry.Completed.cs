/*
 * One part of the partial IDataEntry interface, adding a Completed flag.
 */
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    public partial interface IDataEntry : IComponent
    {
        bool Completed { get; }
    }
}
