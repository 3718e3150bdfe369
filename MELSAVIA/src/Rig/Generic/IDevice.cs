/*
 * Extends IComponent with run-before, run-after and two stop calls.
 */
using Common;
using MELSAVIA.Boxes;

namespace MELSAVIA.Rig.Generic
{
    public interface IDevice : IComponent
    {
        void RunDeviceBefore();
        void RunDeviceAfter();
        void StopDevice();
        void StopDevice2();
    }
}
