/*
 * Builds and holds the in-memory result structure for one batch of meters on a test bench.
 * NewFromProcedure creates a fresh Batch with one WaterMeter per position and one TestRslt per
 * test instance of the procedure. It then links each enabled, part-compatible meter to each
 * TestRslt through MeterTestRslt entries. FromBatch instead wraps a Batch obtained elsewhere and
 * pads its missing positions with disabled meters. The query methods and AllTestsDone read through
 * Batch, indexing meters by zero-based position, and WriteBinary and ReadBinary back up and
 * restore the Batch together with the position count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common;
using Config.Entities;
using Results.Entities;

namespace Results
{
    public class BatchResults
    {
        public Batch Batch;
        public int WMPositionsCount; // batch size: number of water meter positions to be used for this batch
        /// <summary>
        /// Hold the distinct TestData and WaterMeterData objects gathered while NewFromProcedure
        /// builds a batch; FromBatch leaves them empty and ReadBinary leaves them as they were.
        /// </summary>
        public IList<TestData> TestDataList;
        public IList<Components> ComponentsList;
        public IList<WaterMeterData> WaterMeterDataList;

        public BatchResults()
        {
            TestDataList = new List<TestData>();
            ComponentsList = new List<Components>();
            WaterMeterDataList = new List<WaterMeterData>();
        }

        /// <summary>
        /// Chains to the public constructor so the three lists exist before the position count is
        /// set.
        /// </summary>
        private BatchResults(int wmPositionsCount) : this()
        {
            WMPositionsCount = wmPositionsCount;
        }

        public static BatchResults NewFromProcedure(int batchNr, int benchId, string benchName, 
            string a1, string a2, string a3, string a4, string a5, 
            string user, int userNr, string programVer, Procedure procedure,
            WaterMeterData[] waterMeterDatas, int[] waterMeterParts,
            string variant, string order, string workflow, string laserMarking,
            double realDensity, double atTemperature, double buoyancy)
        {
            // The position count equals the length of waterMeterDatas, null entries included;
            // waterMeterParts needs an entry for every enabled position, since it is indexed by
            // the same position.
            BatchResults res = new BatchResults(waterMeterDatas.Length);

            int currentYear = DateTime.Now.Year;
            res.Batch = new Batch
            {
                BatchNr = batchNr,
                ProgramVersion = programVer,
                TestBenchId = benchId,
                TestBenchName = benchName,
                Address1 = a1,
                Address2 = a2,
                Address3 = a3,
                Address4 = a4,
                Address5 = a5,
                UserName = user,
                UserNumber = userNr,
                ProcedureName = procedure.Name,
                ProcedureDescription = procedure.Description,
                WatermetersStr = variant ?? String.Empty,
                PurchaseOrder = order,
                Workflow = workflow,
                ProcedureRevision = procedure.Revision,
                StartTime = DateTime.Now,
                SampleDensity = realDensity, // recalibration water density
                SampleTemp = atTemperature, // sample temperature
                Buoyancy = buoyancy, // sample buoyancy
                Compound = procedure.MetersKind == MetersKind.MetersCompound
            };

            // Positions are numbered from 1 while the list index is zero-based, so WaterMeters[i]
            // holds position i + 1; the test loop below and the query methods rely on that match.
            for (int i = 0; i < res.WMPositionsCount; i++)
            {
                WaterMeter watermeter = new WaterMeter
                {
                    Batch = res.Batch,
                    WMPosition = i + 1,
                    YearOfProduction = currentYear,
                };
                // A null entry marks an empty slot: the meter is still added, keeping indexes
                // aligned, but flagged Disabled so it gets no test results and is skipped by the
                // queries.
                if (waterMeterDatas[i] != null)
                {
                    watermeter.WaterMeterData = WaterMeterData.UpdateList(res.WaterMeterDataList, waterMeterDatas[i]); 
                }
                else
                {
                    watermeter.Disabled = true;
                }
                // Empty order or marking text leaves these meter fields unset.
                if (!string.IsNullOrEmpty(order)) watermeter.PurchaseOrder = order;
                if (!string.IsNullOrEmpty(laserMarking)) watermeter.Remark = laserMarking;
                res.Batch.WaterMeters.Add(watermeter);
            }
            
            var testInstances = procedure.GetTestInstances();
           
            foreach (TestInstance testInstance in testInstances)
            {
                TestData testData = TestData.UpdateList(res.TestDataList, new TestData(testInstance.Test)); // this test data is unique and not bound to the res.Batch

                var testRslt = new TestRslt(res.Batch, testData, testInstance.Test.Part, testInstance.Repetition);
                res.Batch.TestRslts.Add(testRslt);
                for (int wmNr0 = 0; wmNr0 < res.WMPositionsCount; wmNr0++)
                {
                    // The && stops before waterMeterParts is read for a disabled position.
                    // Example: four positions with position 3 null, two test instances, all parts
                    // compatible and a plain meter kind; positions 1, 2 and 4 each get two
                    // MeterTestRslt entries, six in all.
                    if (!res.Batch.WaterMeters[wmNr0].Disabled && testInstance.Test.IsPartCompatible(waterMeterParts[wmNr0]))
                    {
                        IList<MeterTestRslt> meterTestRslts = res.Batch.WaterMeters[wmNr0].MeterTestRslts;
                        // Compound is tested first, so a batch flagged both compound and heat
                        // meter gets the three compound entries (A, B, M); a heat meter gets hot
                        // and cold entries, and any other kind gets one NotCompound entry.
                        if (res.Batch.Compound)
                        {
                            meterTestRslts.Add(new MeterTestRslt(res.Batch.WaterMeters[wmNr0], testRslt, CompoundMeterId.CmA));
                            meterTestRslts.Add(new MeterTestRslt(res.Batch.WaterMeters[wmNr0], testRslt, CompoundMeterId.CmB));
                            meterTestRslts.Add(new MeterTestRslt(res.Batch.WaterMeters[wmNr0], testRslt, CompoundMeterId.CmM));
                        }
                        else if (res.Batch.HeatMeter)
                        {
                            meterTestRslts.Add(new MeterTestRslt(res.Batch.WaterMeters[wmNr0], testRslt, CompoundMeterId.CmThot));
                            meterTestRslts.Add(new MeterTestRslt(res.Batch.WaterMeters[wmNr0], testRslt, CompoundMeterId.CmTcold));
                        }
                        else
                        {
                            meterTestRslts.Add(new MeterTestRslt(res.Batch.WaterMeters[wmNr0], testRslt, CompoundMeterId.NotCompound));
                        }
                    }
                }
            }
            return res;
        }

        public static BatchResults FromBatch(Batch batch)
        {
            // No meters means no positions to rebuild, so the caller gets null rather than an
            // empty result.
            if (batch.WaterMeters == null || batch.WaterMeters.Count == 0) return null;
            else
            {
                // There should be at least one WaterMeter with WMPosition = (batch size)
                int wmPositionsCount = 0;
                // The count is the highest WMPosition, not the list length: meters at positions 1,
                // 2 and 5 give 5.
                foreach (WaterMeter wm in batch.WaterMeters) if (wm.WMPosition > wmPositionsCount) wmPositionsCount = wm.WMPosition;
                BatchResults res = new BatchResults(wmPositionsCount);
                res.Batch = batch;

                // Fill in the holes in the batch with dummy water meters
                for (int wmNr0 = 0; wmNr0 < wmPositionsCount; wmNr0++)
                {
                    // Relies on WaterMeters being sorted by WMPosition. Inserting at index wmNr0
                    // shifts later meters right, so the next index is compared with the meter that
                    // was here. Example: positions [1, 3] give count 3; index 1 sees 3 > 2, a
                    // disabled placeholder at position 2 is inserted, and index 2 then finds 3.
                    // The passed batch's own list is changed.
                    if (batch.WaterMeters[wmNr0].WMPosition > wmNr0+1)
                    {
                        batch.WaterMeters.Insert(wmNr0, new WaterMeter
                        {
                            Batch = batch,
                            WaterMeterData = null,
                            WMPosition = wmNr0 + 1,
                            YearOfProduction = 0,
                            Disabled = true
                        });
                    }
                }

                return res;
            }
        }

        public TestRslt GetTestRslt(string name, int part)
        {
            return Batch.GetTestRslt(name, part);
        }

        /// <summary>
        /// The first result with the given test name, whatever its part, or null.
        /// </summary>
        public TestRslt GetTestRslt(string name)
        {
            if (Batch.TestRslts == null)
                return null;
            foreach (TestRslt x in Batch.TestRslts)
            {
                if (x.Name() == name)
                    return x;
            }
            return null;
        }

        /// <summary>
        /// The result of the meter at the position: its single result, or the first result of a
        /// compound meter (CompoundMeterId.Any).
        /// </summary>
        public MeterTestRslt GetMeterTestRslt(string name, int wmNr0)
        {
            return GetMeterTestRslt(name, wmNr0, CompoundMeterId.Any);
        }

        public MeterTestRslt GetMeterTestRslt(string name, int wmNr0, CompoundMeterId meterId)
        {
            // wmNr0 is zero-based; an index past the list or a disabled placeholder yields null
            // instead of an exception.
            if (Batch.WaterMeters!= null && Batch.WaterMeters.Count > wmNr0 && !Batch.WaterMeters[wmNr0].Disabled)
            {
                return Batch.WaterMeters[wmNr0].GetMeterTestRslt(name, meterId);
            }
            return null;
        }

        public bool AllTestsDone()
        {
            // Loops up to WMPositionsCount, and the Count check guards a meter list shorter than
            // that.
            for (int wmNr0 = 0; wmNr0 < WMPositionsCount; wmNr0++)
            {
                if (Batch.WaterMeters!= null && Batch.WaterMeters.Count > wmNr0 && !Batch.WaterMeters[wmNr0].Disabled)
                {
                    foreach (MeterTestRslt meterTestRslt in Batch.WaterMeters[wmNr0].MeterTestRslts)
                    {
                        // Only results whose Evaluate() is true count; one such result not yet
                        // done makes the batch unfinished. A batch with no enabled meters or no
                        // evaluated results counts as done.
                        if (meterTestRslt.Evaluate() && !meterTestRslt.TestDone) return false;
                    }
                }
            }
            return true;
        }

        #region Backup/restore

        /// <summary>
        /// Writes the Batch first and the position count after it; ReadBinary reads in the same
        /// order, so the two must change together.
        /// </summary>
        public virtual void WriteBinary(BinaryWriter writer)
        {
            Batch.WriteBinary(writer);
            writer.Write(WMPositionsCount);
        }
        public virtual void ReadBinary(BinaryReader reader)
        {
            Batch = new Batch();
            Batch.ReadBinary(reader);
            // Only Batch and the count are restored; the three lists keep whatever they held
            // before.
            WMPositionsCount = reader.ReadInt32(); 
        }
 
        #endregion
    }
}
