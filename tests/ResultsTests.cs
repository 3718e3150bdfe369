/*
 * Checks the results side of the program. A batch built from a one-test procedure is saved to a
 * MySQL test database and loaded back, written to a binary stream and read back, and printed
 * through label items. It is also shown in two Windows Forms controls, whose protected mouse
 * handlers are raised by reflection. NewBatch builds the shared fixture, and RigTests reuses it to
 * seed its own database. The database tests set DB's static type and connection string, then
 * create an empty schema, so they share the "Database" collection and run one at a time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Common;
using Config.Entities;
using Results;
using Results.Entities;
using Results.Forms;
using MELSAVIA.UI.ResultsMI;
using Xunit;

namespace Tests
{
    [Collection("Database")]
    public class ResultsTests
    {
        /// <summary>
        /// Builds two meter positions from a procedure whose only test is Q3; only the first
        /// position gets a meter type. The first meter gets a serial number and a finished Q3
        /// result with an error of 1.25, which the tests below read back.
        /// </summary>
        internal static BatchResults NewBatch(int batchNr)
        {
            var procedure = new Procedure("Verification", 1) { Revision = 1, MetersKind = MetersKind.Single };
            procedure.Tests.Add(new Test("Q3", 0, procedure) { Repeats = 1, Publish = 2, DoEvaluate = true });
            procedure.UpdateTestInstances(new List<string>(), new List<string>());
            var data = new WaterMeterData { ProductName = "WM-15", DN = 15, Q3_Qn = 2.5 };
            // There is one meter-data entry per position, with null for the empty second position,
            // matched by the two zeros of the next array.
            BatchResults results = BatchResults.NewFromProcedure(batchNr, 1, "Bench1", "", "", "", "", "",
                "alice~Alice Smith~", 42, "1.0.0", procedure, new[] { data, null }, new[] { 0, 0 },
                "", "", "", "", 998.2, 20, 1);
            WaterMeter meter = results.Batch.WaterMeters[0];
            meter.SerialNr = "SN-0001";
            meter.MeterTestRslts[0].Error = 1.25;
            meter.MeterTestRslts[0].TestDone = true;
            return results;
        }

        [Fact]
        public void SavedBatchReadsBackWithItsValues()
        {
            // DB's type and connection string are static, so each test that uses the database sets
            // both and creates an empty schema first.
            DB.DbType = DBType.MySQL;
            DB.ConnectionString = TestDatabase.Create("melsavia_test_results");
            Assert.True(DB.CreateEmptyDB());

            // SaveNewBatch takes the Batch entity, not its BatchResults wrapper; in a fresh
            // schema, batch 7 is then the highest saved number.
            Assert.True(DB.SaveNewBatch(NewBatch(7).Batch));
            Assert.Equal(7, DB.GetMaxSavedBatchNr());

            // LoadBatch returns the stored entity and FromBatch wraps it again; the position count
            // of 2 includes the second position, which holds no meter data.
            BatchResults loaded = BatchResults.FromBatch(DB.LoadBatch(7));
            Assert.Equal("Verification", loaded.Batch.ProcedureName);
            Assert.Equal(2, loaded.WMPositionsCount);
            WaterMeter meter = loaded.Batch.WaterMeters[0];
            Assert.Equal("SN-0001", meter.SerialNr);
            Assert.Equal("WM-15", meter.WaterMeterData.ProductName);
            Assert.Equal(1.25, meter.GetMeterTestRslt("Q3").Error);
        }

        [Fact]
        public void BackupOfABatchReadsBackEachMetersOwnType()
        {
            // Three positions with two meter types: reading back Q3_Qn values of 2.5, 4 and 4
            // shows that each meter keeps its own type through the round trip.
            var procedure = new Procedure("Verification", 1) { Revision = 1, MetersKind = MetersKind.Single };
            procedure.Tests.Add(new Test("Q3", 0, procedure) { Repeats = 1 });
            procedure.UpdateTestInstances(new List<string>(), new List<string>());
            var dn15 = new WaterMeterData { ProductName = "WM-15", DN = 15, Q3_Qn = 2.5 };
            var dn20 = new WaterMeterData { ProductName = "WM-20", DN = 20, Q3_Qn = 4 };
            BatchResults results = BatchResults.NewFromProcedure(9, 1, "Bench1", "", "", "", "", "",
                "alice~Alice Smith~", 42, "1.0.0", procedure, new[] { dn15, dn20, dn20 }, new[] { 0, 0, 0 },
                "", "", "", "", 998.2, 20, 1);

            var buffer = new System.IO.MemoryStream();
            results.WriteBinary(new System.IO.BinaryWriter(buffer));
            // Without rewinding, ReadBinary would start at the end of what was just written.
            buffer.Position = 0;
            var restored = new BatchResults();
            restored.ReadBinary(new System.IO.BinaryReader(buffer));
            Assert.Equal(new[] { 2.5, 4, 4 }, restored.Batch.WaterMeters.Select(m => m.Q3_Qn()));
        }

        [Fact]
        public void LabelItemsPrintTheMetersValues()
        {
            WaterMeter meter = NewBatch(8).Batch.WaterMeters[0];
            // The error prints with its item's default precision of two significant digits.
            Assert.Equal("SN-0001", WMeterRsltItemSpec.GetItem(ItemID.Serial_Nr).Print(meter, "Q3"));
            // 1.3.ToString() formats the expected text with the current culture's decimal
            // separator, as the printed value has it; 1.25 is expected to print as 1.3.
            Assert.Equal(1.3.ToString(), WMeterRsltItemSpec.GetItem(ItemID.Error).Print(meter, "Q3"));
        }

        /// <summary>
        /// A double-click on a meter's caption in the tests-in-columns layout tells the batch
        /// results dialog the meter's position, which opens that meter's details.
        /// </summary>
        [Fact]
        public void DoubleClickOnAMetersColumnsPanelTellsItsPosition()
        {
            var ctrl = new OneWMResultsColumnsCtrl();
            ctrl.Update(NewBatch(13).Batch.WaterMeters[0]);
            int position = 0;
            ctrl.WMResultsClickedHandler += (s, args) => position = args.WMPosition;

            TextBox caption = ProcessRunTests.Descendants(ctrl).OfType<TextBox>().Single();
            // OnMouseDoubleClick is protected on Control, so it is invoked by reflection with a
            // left button and a click count of 2, as a real double-click would raise it.
            typeof(Control).GetMethod("OnMouseDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(caption, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0) });
            // position stays 0 unless the handler runs, so 1 shows both that the event fired and
            // that the first meter is position 1.
            Assert.Equal(1, position);
        }

        /// <summary>
        /// In the previous results opened to fix a batch, a row's Fix button hands its batch to
        /// the dialog, which closes to have it fixed.
        /// </summary>
        [Fact]
        public void FixButtonOfAPreviousResultHandsItsBatchToTheDialog()
        {
            DB.DbType = DBType.MySQL;
            DB.ConnectionString = TestDatabase.Create("melsavia_test_previous_results");
            Assert.True(DB.CreateEmptyDB());
            MELSAVIA.Program.LocalSettings = new MELSAVIA.LocalSettings();
            using (var dlg = new PreviousResultsDlg(PreviousResultsMode.Fix))
            {
                // Show rather than ShowDialog, so the test is not blocked and can read
                // DialogResult after the click.
                dlg.Show();
                // The row gets the dialog as its first argument but is never added to its
                // controls; the dialog's result can change only through that reference.
                var row = new PreviousResultCtrl(dlg, 7, System.DateTime.Now, System.DateTime.Now, "1.0.0", "Verification", "", 1, 0, false, PreviousResultsMode.Fix);
                Control fix = row.Controls.Find("sendReloadButton", false).Single();
                typeof(Control).GetMethod("OnMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(fix, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                Assert.Equal(DialogResult.Cancel, dlg.DialogResult);
            }
        }
    }
}
