/*
 * Tests of the configuration database, run against MySQL databases that TestDatabase.Create makes,
 * and of the measurement-correction table. Each database test builds the config schema with
 * FluentCommon.CreateEmptyConfigDB, writes entities in one session and reads them back in fresh
 * sessions from the same session factory. The export test needs no database: it writes a test and
 * a step to one in-memory stream and compares each against it in the same order.
 * MeasurementCorrectionTests runs without a database, on a three-point table built anew for each
 * case.
 */
using System.Collections.Generic;
using System.IO;
using Common;
using Config;
using Config.Entities;
using NHibernate;
using Xunit;

namespace Tests
{
    /// <summary>
    /// In xUnit, classes of the same named collection never run in parallel with one another.
    /// </summary>
    [Collection("Database")]
    public class ConfigTests
    {
        [Fact]
        public void ConfigSchemaIsCreatedAndAProcedureWithItsTestsReadsBack()
        {
            // Both facts of this class pass the same database name; the collection keeps them from
            // running at the same time.
            string connectionString = TestDatabase.Create("melsavia_test_config");
            Assert.True(FluentCommon.CreateEmptyConfigDB(DBType.MySQL, connectionString));

            ISessionFactory factory = FluentCommon.CreateSessionFactory(DBKind.Config, DBType.MySQL, connectionString, false);
            using (ISession session = factory.OpenSession())
            using (ITransaction tx = session.BeginTransaction())
            {
                var procedure = new Procedure("Verification", 1) { MetersKind = MetersKind.Single, Revision = 2 };
                // Q3 is added before Q1 but carries the higher second argument; the read-back
                // below expects Q1 first.
                procedure.Tests.Add(new Test("Q3", 1, procedure) { Repeats = 3, Qtg = 2.5 });
                procedure.Tests.Add(new Test("Q1", 0, procedure) { Repeats = 1, Qtg = 0.1 });
                session.Save(procedure);
                tx.Commit();
            }

            // A new session has an empty first-level cache, so the asserts see rows loaded from
            // the database, not the objects saved above.
            using (ISession session = factory.OpenSession())
            {
                // The seeded administrator is a row of the users' tables in the same database.
                Assert.True(Users.Entities.User.LoadUserByName(session, "admin").IsCorrectPassword("CHANGE_ME"));
                Procedure loaded = session.QueryOver<Procedure>().Where(p => p.Name == "Verification").SingleOrDefault();
                Assert.Equal(2, loaded.Revision);
                Assert.Equal(MetersKind.Single, loaded.MetersKind);
                // The loaded order follows the tests' second constructor argument (Q1 has 0, Q3
                // has 1), not the order in which they were added.
                Assert.Equal(new[] { "Q1", "Q3" }, new[] { loaded.Tests[0].Name, loaded.Tests[1].Name });
                // Tests[1] is Q3, saved with Repeats = 3.
                Assert.Equal(3, loaded.Tests[1].Repeats);
            }
        }

        [Fact]
        public void ACopiedVirtualBenchSequenceKeepsItsStepsWhenAStepIsEditedAfterTheSave()
        {
            string connectionString = TestDatabase.Create("melsavia_test_config");
            Assert.True(FluentCommon.CreateEmptyConfigDB(DBType.MySQL, connectionString));
            ISessionFactory factory = FluentCommon.CreateSessionFactory(DBKind.Config, DBType.MySQL, connectionString, false);
            using (ISession session = factory.OpenSession())
            using (ITransaction tx = session.BeginTransaction())
            {
                var sequence = new VirtualBenchSequence("Fill", 0);
                sequence.VirtualBenchSteps.Add(new VirtualBenchStep(0, sequence));
                session.Save(sequence);
                tx.Commit();
            }

            using (ISession session = factory.OpenSession())
            {
                // The clone is saved as a second sequence beside the loaded original.
                VirtualBenchSequence copy = session.QueryOver<VirtualBenchSequence>().SingleOrDefault().Clone();
                copy.Name = "Fill copy";
                using (ITransaction tx = session.BeginTransaction())
                {
                    session.Save(copy);
                    tx.Commit();
                }
                // The copy stays attached to the session after its save, so the empty
                // transaction's commit below flushes this edit of its step.
                copy.VirtualBenchSteps[0].Duration = 9;
                using (ITransaction tx = session.BeginTransaction())
                    tx.Commit();
            }

            using (ISession session = factory.OpenSession())
            {
                // Two sequences are expected here, the original and the copy; each must still own
                // exactly one step after the edit.
                foreach (VirtualBenchSequence sequence in session.QueryOver<VirtualBenchSequence>().List())
                    Assert.Single(sequence.VirtualBenchSteps);
            }
        }

        [Fact]
        public void TestAndStepCompareEqualToTheirOwnExport()
        {
            // A null procedure is passed: export and compare need only the test's own fields.
            var test = new Test("Q3", 1, null) { Method = "Flying", FeedingPath = "Tank", BenchPath = "Line 1",
                                                 OutputPath = "Scale", MetersPath = "DN20", ShortPulses = 2 };
            var step = new TransitionStep(1, null);

            var buffer = new MemoryStream();
            var writer = new StreamWriter(buffer);
            test.Export(writer);
            step.Export(writer);
            // Without Flush the StreamWriter's buffer may not reach the MemoryStream; rewinding
            // then lets the reader start at the test's first line.
            writer.Flush();
            buffer.Position = 0;
            var reader = new StreamReader(buffer);
            // An empty string means every exported line matched.
            Assert.Equal("", test.Compare(reader));
            reader.ReadLine(); // the blank line that ends the test's component parameters
            Assert.Equal("", step.Compare(reader));
        }
    }

    public class MeasurementCorrectionTests
    {
        /// <summary>
        /// Measurements ascend 10, 20, 40, with corrections 0.2, 0.4, -0.4.
        /// </summary>
        static IList<MeasurementCorrection> Table()
        {
            return new List<MeasurementCorrection>
            {
                new MeasurementCorrection(0) { Measurement = 10, Correction = 0.2 },
                new MeasurementCorrection(0) { Measurement = 20, Correction = 0.4 },
                new MeasurementCorrection(0) { Measurement = 40, Correction = -0.4 },
            };
        }

        /// <summary>
        /// For 15 the correction is 0.2 + (15 - 10) / (20 - 10) × (0.4 - 0.2) = 0.3.
        /// </summary>
        [Theory]
        [InlineData(5, 0.2)]     // below the table: the first correction is held
        [InlineData(10, 0.2)]    // first point
        [InlineData(15, 0.3)]    // between two points: linear
        [InlineData(40, -0.4)]   // last point: the last correction is held from there up
        public void GetCorrectionAtTheTableEndsAndBetweenThem(double raw, double expected)
        {
            // The comparison uses six decimal places, which absorbs floating-point rounding in the
            // interpolation.
            Assert.Equal(expected, MeasurementCorrection.GetCorrection(raw, Table()), 6);
        }

        [Fact]
        public void NoTableGivesNoCorrection()
        {
            // With an empty table the raw value comes back unchanged.
            Assert.Equal(12.5, MeasurementCorrection.CorrectedValue(12.5, new List<MeasurementCorrection>()));
        }
    }
}
