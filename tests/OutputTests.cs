/*
 * Runs the result output components end to end: each test builds a component from its factory's
 * default configuration, changes the settings it needs, and gets the component with an empty list
 * of other components. It then drives the single IOperation from ProcessResultsOp by calling Start
 * and then Run. Each test checks the event Run returns and then what landed on disk, on the
 * printer or in the tracing database. The batches come from ResultsTests.NewBatch, numbered per
 * test. The Database collection keeps these tests from running in parallel with the other classes
 * in that collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MELSAVIA.Rig;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Output.FileWriters;
using MELSAVIA.Rig.Output.FileWriters.Basic;
using MELSAVIA.Rig.Output.DB.ProductionTracing;
using MELSAVIA.Rig.Sequences;
using NHibernate;
using Results;
using Results.Entities;
using SharedDatabase;
using SharedDatabase.Entities;
using Xunit;

namespace Tests
{
    [Collection("Database")]
    public class OutputTests
    {
        [Fact]
        public void FileWriterWritesTheBatchsSerialNumberAndError()
        {
            // A new folder name per run, made from a Guid in "N" format (32 hex digits, no
            // hyphens), so earlier runs leave nothing behind; the trailing slash lets the read
            // below join the folder and "batch.csv" directly.
            string folder = Path.Combine(Path.GetTempPath(), "melsavia_test_writer_" + Guid.NewGuid().ToString("N")) + "/";
            var factory = new FactorySingle();
            var cfg = (WriterCfg)factory.DefaultConfig();
            cfg.DestinationPath = folder;
            // With no year, month or day subfolders, the file lands directly in the destination
            // folder, which the read below relies on.
            cfg.YearFolders = YearFolders.None;
            cfg.MonthFolders = MonthFolders.None;
            cfg.DayFolders = DayFolders.None;
            cfg.FileNameFormat = "batch.csv";
            // Semicolon separator and no spaces, to match the expected line "SN-0001;1.3" exactly.
            cfg.Separator = Separator.Semicolon;
            cfg.EliminateSpaces = true;
            // The Error item is tied to test Q3, so the column holds the meter's error for that
            // test; in batch 9 it is 1.3.
            WMeterRsltItemSpec error = WMeterRsltItemSpec.GetItem(ItemID.Error);
            error.TestID = "Q3";
            cfg.SelectedItems = WMeterRsltItemSpec.ToStrArray(new List<WMeterRsltItemSpec> { WMeterRsltItemSpec.GetItem(ItemID.Serial_Nr), error });

            // The writer needs no other components, so an empty list is passed.
            var writer = (Writer)factory.GetComponent(cfg, new List<IComponent>());
            // Initialize comes before ProcessResultsOp, in the same order the other components
            // here use.
            writer.Initialize();
            IOperation op = writer.ProcessResultsOp(ResultsTests.NewBatch(9).Batch);
            op.Start();
            Assert.Equal(Event.ResultsWritten, op.Run());

            string[] lines = File.ReadAllLines(folder + "batch.csv");
            // The first line is already the data row, with the serial number and then the error;
            // 1.3 is formatted with the current culture so the decimal separator matches on any
            // machine.
            Assert.Equal("SN-0001;" + 1.3.ToString(), lines[0]);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ReportWriterTellsOfAFailedWrite()
        {
            // The destination folder cannot be made: a file stands where its parent should be.
            string blocker = Path.Combine(Path.GetTempPath(), "melsavia_test_blocker_" + Guid.NewGuid().ToString("N"));
            // A plain file is written where the destination's parent folder should go, so the
            // "results" folder below it cannot be created.
            File.WriteAllText(blocker, string.Empty);
            var factory = new MELSAVIA.Rig.Output.FileWriters.Enhanced.FactorySingle();
            var cfg = (MELSAVIA.Rig.Output.FileWriters.Enhanced.WriterCfg)factory.DefaultConfig();
            cfg.DestinationPath = blocker + "/results/";
            cfg.YearFolders = YearFolders.None;
            cfg.MonthFolders = MonthFolders.None;
            cfg.DayFolders = DayFolders.None;

            var writer = (MELSAVIA.Rig.Output.FileWriters.Enhanced.Writer)factory.GetComponent(cfg, new List<IComponent>());
            writer.Initialize();
            IOperation op = writer.ProcessResultsOp(ResultsTests.NewBatch(12).Batch);
            op.Start();
            // The failed write shows up as the ErrorProcessingResults event from Run rather than
            // as an exception.
            Assert.Equal(Event.ErrorProcessingResults, op.Run());
            File.Delete(blocker);
        }

        [Fact]
        public void ImageArchiverArchivesTheMetersImagesInBothDestinations()
        {
            // The current directory is saved, because the relative destinations "first/" and
            // "second/" below resolve against it.
            string folder = Environment.CurrentDirectory;
            string work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "melsavia_test_archiver_" + Guid.NewGuid().ToString("N"))).FullName;
            Environment.CurrentDirectory = work;
            try
            {
                // As the grab-image step saves them: the images folder, the batch number, the meter position.
                File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(@"C:\Melsavia\Images\", "14", "1")).FullName, "face.bmp"), "image");
                var factory = new MELSAVIA.Rig.Output.FileWriters.ImageArchiver.Factory();
                var cfg = (MELSAVIA.Rig.Output.FileWriters.ImageArchiver.ArchiverCfg)factory.DefaultConfig();
                cfg.DestinationPath = "first/";
                cfg.DestinationPath2 = "second/";
                cfg.YearFolders = YearFolders.None;
                cfg.MonthFolders = MonthFolders.None;
                cfg.DayFolders = DayFolders.None;
                // With ArchiveFormat "{3}" and no date folders, the first meter's archive path
                // comes out as "first/1", as asserted below.
                cfg.ArchiveFormat = "{3}";

                var archiver = (MELSAVIA.Rig.Output.FileWriters.ImageArchiver.Archiver)factory.GetComponent(cfg, new List<IComponent>());
                Batch batch = ResultsTests.NewBatch(14).Batch;
                IOperation op = archiver.ProcessResultsOp(batch);
                op.Start();
                Assert.Equal(Event.ResultsWritten, op.Run());

                // The archiver records the path in the first destination on the meter itself; the
                // second destination gets a copy of the same file.
                Assert.Equal("first/1", batch.WaterMeters[0].ArchivePath);
                Assert.Equal("image", File.ReadAllText("first/1/face.bmp"));
                Assert.Equal("image", File.ReadAllText("second/1/face.bmp"));
            }
            finally
            {
                // The working directory is restored before the work folder is deleted, so the
                // delete does not remove the directory in use.
                Environment.CurrentDirectory = folder;
                Directory.Delete(work, true);
            }
        }

        [Fact]
        public void ReportPrinterPrintsTheBatchOnTheBenchsPrinter()
        {
            // The printer is the PDF printer that .ci/printer installs: its pages land in ~/PDF.
            string pdfFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            // The folder is created first, because Directory.GetFiles throws on a folder that does
            // not exist.
            Directory.CreateDirectory(pdfFolder);
            int printedBefore = Directory.GetFiles(pdfFolder, "*.pdf").Length;
            var factory = new MELSAVIA.Rig.Output.Printers.Enhanced.FactorySingle();
            var cfg = (MELSAVIA.Rig.Output.Printers.Enhanced.PrinterCfg)factory.DefaultConfig();
            cfg.DebugLevel = Common.DebugMode.Off;
            cfg.PrinterName = "PDF";
            // Exactly one copy, so exactly one new PDF is expected.
            cfg.NrOfCopies = 1;
            cfg.SelectedItems = WMeterRsltItemSpec.ToStrArray(new List<WMeterRsltItemSpec> { WMeterRsltItemSpec.GetItem(ItemID.Serial_Nr) });

            var printer = (MELSAVIA.Rig.Output.Printers.Enhanced.Printer)factory.GetComponent(cfg, new List<IComponent>());
            printer.Initialize();
            IOperation op = printer.ProcessResultsOp(ResultsTests.NewBatch(10).Batch);
            op.Start();
            // ResultsPrinted means the job was handed over; the PDF appears later, so the loop
            // below waits for it.
            Assert.Equal(Event.ResultsPrinted, op.Run());

            // mono hands the job to CUPS without its document name: a new PDF is the report.
            for (int i = 0; i < 60 && Directory.GetFiles(pdfFolder, "*.pdf").Length == printedBefore; i++)
            {
                // Polls every 0.5 s for at most 60 tries, about 30 s, and stops as soon as the PDF
                // count changes.
                System.Threading.Thread.Sleep(500);
            }
            Assert.Equal(printedBefore + 1, Directory.GetFiles(pdfFolder, "*.pdf").Length);
        }

        [Fact]
        public void TracingRecordsTheMetersStepWithItsResult()
        {
            var factory = new Factory();
            var cfg = (MonitoringCfg)factory.DefaultConfig();
            // The connection string of the database named here becomes the tracing component's own
            // database.
            cfg.ConnStr = TestDatabase.Create("melsavia_test_tracing");
            cfg.DebugLevel = Common.DebugMode.Off;
            var tracing = (Tracing)factory.GetComponent(cfg, new List<IComponent>());
            // Initialize is called before any session is opened on TracingDB.SessionFactory below.
            tracing.Initialize();

            using (ISession session = TracingDB.SessionFactory.OpenSession())
            using (ITransaction tx = session.BeginTransaction())
            {
                // The process name matches the order's Workflow, and ReadFromDB below asks for the
                // "test" workstep, which is "Bench test".
                var process = new Process { Name = "WM-line", Part1Name = "Meter", Part2Name = "Register" };
                process.Worksteps.Add(new Workstep { Name = "Assembly", Type = "assembly", Position = 0, Process = process });
                process.Worksteps.Add(new Workstep { Name = "Bench test", Type = "test", Position = 1, Process = process });
                session.Save(process);
                session.Save(new OrderInfo { POName = "PO-17", POState = 1, Workflow = "WM-line" });
                // Committed so that the separate session below can read the order and the
                // workflow.
                tx.Commit();
            }
            // As MainSeq sets them for an order scanned for the tracing.
            using (ISession session = TracingDB.SessionFactory.OpenSession())
            {
                // SingleOrDefault gives null if no such order exists, so this relies on the commit
                // above.
                ProcessData.OrderInfo = session.QueryOver<OrderInfo>().Where(x => x.POName == "PO-17").SingleOrDefault();
                ProcessData.WorkflowSummary = WorkflowSummary.ReadFromDB(((OrderInfo)ProcessData.OrderInfo).Workflow, "test", session);
            }

            BatchResults results = ResultsTests.NewBatch(10);
            // The first meter's result is marked passed; the assertion below shows a passed step
            // is stored as Result 0.
            results.Batch.WaterMeters[0].MeterTestRslts[0].Passed = true;
            IOperation op = tracing.ProcessResultsOp(results.Batch);
            op.Start();
            Assert.Equal(Event.ResultsWritten, op.Run());
            // The shared ProcessData is cleared so later tests do not trace against this order.
            ProcessData.OrderInfo = null;
            ProcessData.WorkflowSummary = null;

            using (ISession session = TracingDB.SessionFactory.OpenSession())
            {
                // One reference record for the batch's single meter, keyed by its serial number.
                ReferenceRecord record = Assert.Single(session.QueryOver<ReferenceRecord>().List());
                Assert.Equal("SN-0001", record.Code1);
                Assert.Equal("PO-17", record.POName);
                Assert.Equal("WM-line", record.Workflow);
                StepRecord step = Assert.Single(record.StepRecords);
                Assert.Equal("Bench test", step.Workstep);
                Assert.Equal(0, step.Result);
            }
        }
    }
}
