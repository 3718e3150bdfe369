/*
 * Describes a control for one water meter's results that raises a click event carrying
 * WaterMeterEventArgs and is refreshed through Update overloads taking column widths, result items
 * or a WaterMeter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Results.Entities;

namespace Results.Forms
{
    public interface IOneWMResultsCtrl
    {
        event EventHandler<WaterMeterEventArgs> WMResultsClickedHandler;

        bool Disabled { get; }

        int WMPosition { get; }
        int Width { get; set; }
        int Height { get; set; }

        ListView.ColumnHeaderCollection Columns { get; }

        void Update(int[] columnWidths);
        void Update(IList<WMeterRsltItemSpec> items);
        void Update(WaterMeter wMtr);
    }
}
