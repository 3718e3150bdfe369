using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Results;
using Results.Entities;
using Results.Forms;
using Xunit;

namespace Tests
{
    public class ProcessRunTests
    {
        /// <summary>
        /// The results grid of one meter position (the Results tab and the previous results show
        /// it) has a column for each done test of a single meter, holding the item's value.
        /// </summary>
        [Fact]
        public void ResultsGridShowsTheDoneTestOfASingleMeter()
        {
            WaterMeter meter = ResultsTests.NewBatch(11).Batch.WaterMeters[0];
            var ctrl = new OneWMResultsColumnsCtrl();
            ctrl.Update(new List<WMeterRsltItemSpec> { WMeterRsltItemSpec.GetItem(ItemID.Error) });
            ctrl.Update(meter);

            Assert.Equal(new[] { "1", "Q3" }, ctrl.Columns.Cast<ColumnHeader>().Select(c => c.Text).ToArray());
            ListView grid = Descendants(ctrl).OfType<ListView>().Single();
            Assert.Equal(1.3.ToString(), grid.Items[0].SubItems[1].Text);
        }

        /// <summary>Every control below the given one, at any depth.</summary>
        internal static IEnumerable<Control> Descendants(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }
    }
}
