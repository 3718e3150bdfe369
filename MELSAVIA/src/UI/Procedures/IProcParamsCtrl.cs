/*
 * Parameters control: component parameter providers, Name and lifecycle calls; UpdateAll returns a
 * bool.
 */
using System.Collections.Generic;
using Common;

namespace MELSAVIA.UI.Procedures
{
    public interface IProcParamsCtrl
    {
        IList<IParamsProvider> CmpntsParams { get; }
        string Name { get; }
        void Initialize();
        void Unlock();
        void RedrawAll();
        bool UpdateAll();
    }
}
