/*
 * Uncertainties tab: meter entity and removal list, with no save method.
 */
using System.Collections.Generic;
using Config.Entities;
using MELSAVIA.UI.Shared;

namespace MELSAVIA.UI.Bench.Uncertainties
{
    internal interface IUncetaintiesDlgTab : ITabWithListViewEx
    {
        Component MeterEntity { get; set; }
        IList<Uncertainty> ToBeRemoved { get; set; }
    }
}
