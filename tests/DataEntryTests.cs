using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELSAVIA;
using MELSAVIA.Rig.DataEntry;
using MELSAVIA.Rig.DataEntry.S620;
using Results.Entities;
using Xunit;

namespace Tests
{
    public class DataEntryTests
    {
        static void Type(Form form, string name, string text)
        {
            form.Controls.Find(name, true).Single().Text = text;
        }

        static Button OkButton(Form form)
        {
            return (Button)form.Controls.Find("okButton", true).Single();
        }

        [Fact]
        public void CycleBeginningFormHandsOnTheEnteredSerialNumbers()
        {
            Program.LocalSettings = new LocalSettings();
            var meters = new List<WaterMeter> { new WaterMeter(), new WaterMeter() };
            using (var form = new CycleBeginningForm(meters, false, false, false))
            {
                form.Show();
                Type(form, "orderComboBox", " PO-17 ");
                Type(form, "snComboBox1", "SN-0001");
                Type(form, "snComboBox2", " SN-0002");
                ((CheckBox)form.Controls.Find("checkBox2", true).Single()).Checked = false;
                OkButton(form).PerformClick();

                Assert.True(form.Completed);
                Assert.Equal("PO-17", form.PurchaseOrder);
                Assert.Equal(new[] { "SN-0001", "SN-0002" }, form.SNText);
                Assert.Equal(new[] { false, true }, form.Disabled);
                Assert.Equal(new[] { "SN-0001", "SN-0002" }, Program.LocalSettings.LastMainSNTexts);
            }
        }

        [Fact]
        public void S620FormRefusesOneBodyNumberGivenToTwoMeters()
        {
            Program.LocalSettings = new LocalSettings();
            var meters = new List<WaterMeter> { new WaterMeter(), new WaterMeter() };
            using (var form = new FormForMechanicalMeters(meters, 0, '+', false, false))
            {
                form.Show();
                Type(form, "bodyNrTextBox1", "B-100");
                Type(form, "bodyNrTextBox2", "B-100");

                // The refusal is a modal message box: note it and close it, as the operator does.
                string shown = null;
                var timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form);
                    if (box == null) return;
                    timer.Stop();
                    shown = box.Text;
                    box.Close();
                };
                timer.Start();
                OkButton(form).PerformClick();
                timer.Dispose();

                Assert.NotNull(shown);
                Assert.False(form.Completed);
                Assert.True(form.Visible);
                Assert.Equal(new[] { "", "" }, form.BodyNrText);
            }
        }
    }
}
