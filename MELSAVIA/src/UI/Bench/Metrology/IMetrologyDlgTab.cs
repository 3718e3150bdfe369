/*
 * Metrology tab: the list tab plus a meter entity, corrections queued for removal, and saving
 * through an NHibernate session.
 */
using System.Collections.Generic;
using NHibernate;
using Config.Entities;
using MELSAVIA.UI.Shared;

namespace MELSAVIA.UI.Bench.Metrology
{
    internal interface IMetrologyDlgTab : ITabWithListViewEx
    {
        Component MeterEntity { get; set; }
        void SaveEntityToDB(ISession session);
        IList<MeasurementCorrection> ToBeRemoved { get; set; }
    }
}
