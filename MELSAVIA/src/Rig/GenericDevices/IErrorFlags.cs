/*
 * Computes error flags as a long, either for a test result or for a list of meter results, and
 * returns info flags through out parameters. The test-result version also returns a stopCycle
 * flag.
 */
using System.Collections.Generic;
using Common;
using MELSAVIA.Rig.Generic;
using Results.Entities;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface IErrorFlags : IComponent
    {
        long GetErrorFlags(TestRslt testRslt, bool diverter, bool startStopValve, float switchTimeStart, float switchTimeEnd, out long infoFlags, out bool stopCycle);
        long GetWMtrErrorFlags(IList<MeterTestRslt> meterTestRslts, out long infoFlags);
    }
}
