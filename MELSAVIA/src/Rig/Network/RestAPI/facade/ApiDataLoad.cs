/*
 * Converts a batch's results into the JSON body posted by ApiMessageOp. getJsonRequestBody walks
 * the batch's water meters and maps each enabled one through toFacadeWaterMeter, which in turn
 * calls the batch, meter-data and test-result mappers. It then serializes the resulting list of
 * plain WaterMeter objects as indented JSON, so the property names of the classes below become the
 * JSON keys. A mapping failure is logged and becomes null at the level where it is caught, while a
 * failure of the whole conversion yields an empty string.
 */
using log4net;
using log4net.Repository.Hierarchy;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Results;
using System;
using System.Collections.Generic;
using MELSAVIA.Rig.Network.RestAPI.facade;

namespace MELSAVIA.Rig.Network.RestAPI.facade
{
    public class ApiDataLoad
    {
        /// <summary>
        /// Read anew on every getJsonRequestBody call, so each body reflects the batch as it is at
        /// that moment.
        /// </summary>
        [JsonIgnore]
        private readonly Results.BatchResults batchResults;

        /// <summary>
        /// Logs under the RestAPIAdapter logger name, so these messages appear alongside the
        /// adapter's own.
        /// </summary>
        [JsonIgnore]
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(RestAPIAdapter));

        public ApiDataLoad(Results.BatchResults batchResults)
        {
            this.batchResults = batchResults;
        }

        /// <summary>
        /// Returns a JSON array with one entry per non-null, enabled meter; for three meters of
        /// which one is disabled, the array holds two entries. A missing Batch or meter list yields
        /// "[]", and an exception anywhere in the loop or serialization yields an empty string
        /// after logging.
        /// </summary>
        public string getJsonRequestBody()
        {
            try
            {
                List<WaterMeter> waterMeterList = new List<WaterMeter>();
                if (batchResults.Batch != null && batchResults.Batch.WaterMeters != null)
                {
                    for (int i = 0; i < batchResults.Batch.WaterMeters.Count; i++)
                    {
                        if (batchResults.Batch.WaterMeters[i] != null && !batchResults.Batch.WaterMeters[i].Disabled)
                        {
                            // A meter whose mapping fails is still added, as null, and appears as
                            // null in the JSON array.
                            waterMeterList.Add(toFacadeWaterMeter(batchResults.Batch.WaterMeters[i]));
                        }
                    }
                }

                // Serializar la lista con Newtonsoft.Json
                string jsonData = JsonConvert.SerializeObject(waterMeterList, Newtonsoft.Json.Formatting.Indented);

                // The whole body is logged at debug level, one entry per send.
                log.Debug("JSON to send in API: " + jsonData);
                return jsonData;
            }
            catch (Exception e)
            {
                log.Error("getJsonRequestBody()", e);
                Console.WriteLine(e);
            }
            // Reached only after an exception, since the try block returns on success.
            return "";
        }

        /// <summary>
        /// Copies the meter's fields under the facade's names, e.g. PurchaseOrder becomes
        /// OrderName, SerialNr becomes SerialNo and WMPosition becomes WmPosition. It also attaches
        /// the mapped type data, batch and test results.
        /// </summary>
        private WaterMeter toFacadeWaterMeter(Results.Entities.WaterMeter meter)
        {
            try
            {
                // OrderID is always null and BoxId always empty in the output, because no source
                // field feeds them.
                return new WaterMeter
                {
                    WaterMeterID = meter.Id,
                    Passed = meter.Passed,
                    Remark = meter.Remark,
                    ArchivePath = meter.ArchivePath,
                    EndState = meter.EndState,
                    OrderName = meter.PurchaseOrder,
                    QFall = meter.QFall,
                    QRise = meter.QRise,
                    RadioAddress = meter.RadioAddress,
                    ResultCode = meter.ResultCode,
                    SerialNo = meter.SerialNr,
                    WmPosition = meter.WMPosition,
                    EndStateAux = meter.EndStateAux,
                    SerialNrAux = meter.SerialNrAux,
                    YearOfProduction = meter.YearOfProduction,
                    OrderID = null,
                    BoxId = "",
                    WaterMeterData = toFacadeWaterMeterData(meter.WaterMeterData),
                    Batch = toFacadeBatch(meter.Batch),
                    TestResultsList = toFacadeTestResults(meter)
                };
            }
            catch (Exception e)
            {
                // Any exception, including one from toFacadeTestResults, which has no handler of
                // its own, turns the whole meter into null.
                log.Error("toFacadeWaterMeter()", e);
                return null;
            }
        }


        /// <summary>
        /// Returns null for a null batch. ProtocolTitle and Custom1 to Custom3 are not copied, so
        /// they serialize as null.
        /// </summary>
        private Batch toFacadeBatch(Results.Entities.Batch meterBatch)
        {
            try
            {
                Batch batch = null;
                if (meterBatch != null)
                {
                    batch = new Batch();
                    batch.Id = meterBatch.Id;
                    batch.BatchNr = meterBatch.BatchNr;
                    batch.TestBenchId = meterBatch.TestBenchId;
                    batch.ProgramVersion = meterBatch.ProgramVersion;
                    batch.UserName = meterBatch.UserName;
                    batch.UserNumber = meterBatch.UserNumber;
                    batch.ProcedureName = meterBatch.ProcedureName;
                    batch.ProcedureRevision = meterBatch.ProcedureRevision;
                    batch.Remark = meterBatch.Remark;
                    batch.Counter6 = meterBatch.Counter6;
                    batch.Counter7 = meterBatch.Counter7;
                    batch.Counter8 = meterBatch.Counter8;
                    batch.Counter9 = meterBatch.Counter9;
                    batch.Counter10 = meterBatch.Counter10;
                    batch.StartTime = meterBatch.StartTime;
                    batch.EndTime = meterBatch.EndTime;
                    batch.Dirty = meterBatch.Dirty;
                    batch.RsltsSent = meterBatch.RsltsSent;
                    batch.RsltsPrinted = meterBatch.RsltsPrinted;
                }

                return batch;
            }
            catch (Exception e)
            {
                log.Error("toFacadeBatch()", e);
                return null;
            }
        }



        /// <summary>
        /// Returns null for null input. Mounting, Medium, MaxAdmissiblePressure, TemperatureClass,
        /// PressureLossClass and FlowProfileSensitivityClass are sent as their ToString() text
        /// rather than their native values. Text1 to Text5 are never set.
        /// </summary>
        private WaterMeterData toFacadeWaterMeterData(Results.Entities.WaterMeterData meterWaterMeterData)
        {
            try
            {
                WaterMeterData waterMeterData = null;
                if (meterWaterMeterData != null)
                {
                    waterMeterData = new WaterMeterData();
                    waterMeterData.Id = meterWaterMeterData.Id;
                    waterMeterData.ProductName = meterWaterMeterData.ProductName;
                    waterMeterData.Producer = meterWaterMeterData.Producer;
                    waterMeterData.Dn = meterWaterMeterData.DN;
                    waterMeterData.L = meterWaterMeterData.L;
                    // If any value converted with ToString() is a null reference, the exception
                    // lands in the catch below and the whole WaterMeterData becomes null, not just
                    // that field.
                    waterMeterData.Mounting = meterWaterMeterData.Mounting.ToString();
                    waterMeterData.Q4Qmax = meterWaterMeterData.Q4_Qmax;
                    waterMeterData.Q3Qn = meterWaterMeterData.Q3_Qn;
                    waterMeterData.Q2Qt = meterWaterMeterData.Q2_Qt;
                    waterMeterData.Q1Qmin = meterWaterMeterData.Q1_Qmin;
                    waterMeterData.MetrologicalClass = meterWaterMeterData.MetrologicalClass;
                    waterMeterData.Certificate = meterWaterMeterData.Certificate;
                    waterMeterData.Compound = meterWaterMeterData.Compound;
                    waterMeterData.Medium = meterWaterMeterData.Medium.ToString();
                    waterMeterData.ApprovalInfo = meterWaterMeterData.ApprovalInfo;
                    waterMeterData.MaxAdmissiblePressure = meterWaterMeterData.MaxAdmissiblePressure.ToString();
                    waterMeterData.TemperatureClass = meterWaterMeterData.TemperatureClass.ToString();
                    waterMeterData.ApprovalInfoAux = meterWaterMeterData.ApprovalInfoAux;
                    waterMeterData.PulsesPerLtr = meterWaterMeterData.PulsesPerLtr;
                    waterMeterData.ProducerAux = meterWaterMeterData.ProducerAux;
                    waterMeterData.Q3QnAux = meterWaterMeterData.Q3_Qn_Aux;
                    waterMeterData.MetrologicalClassAux = meterWaterMeterData.MetrologicalClassAux;
                    waterMeterData.PressureLossClass = meterWaterMeterData.PressureLossClass.ToString();
                    waterMeterData.FlowProfileSensitivityClass = meterWaterMeterData.FlowProfileSensitivityClass.ToString();

                }
                return waterMeterData;
            }
            catch (Exception e)
            {
                log.Error("toFacadeWaterMeterData()", e);
                return null;
            }
        }

        /// <summary>
        /// Keeps only entries from RegularMeterTestRslts that are non-null and have TestDone set. A
        /// meter with no such entries yields an empty list, which serializes as "[]" rather than
        /// null.
        /// </summary>
        private List<TestResults> toFacadeTestResults(Results.Entities.WaterMeter meter)
        {
            List<TestResults> testResultsList = new List<TestResults>();
            foreach (Results.Entities.MeterTestRslt meterTestRslt in meter.RegularMeterTestRslts())
            {
                if (meterTestRslt != null && meterTestRslt.TestDone)
                {
                    testResultsList.Add(new TestResults(meterTestRslt));
                }
            }
            return testResultsList;
        }


    }



    /// <summary>
    /// JSON shape of a batch; nullable members serialize as null when the mapper leaves them unset.
    /// </summary>
    public class Batch
    {
        public int Id { get; set; }
        public int? BatchNr { get; set; }
        public int? TestBenchId { get; set; }
        public string ProgramVersion { get; set; }
        public string UserName { get; set; }
        public int? UserNumber { get; set; }
        public string ProcedureName { get; set; }
        public int? ProcedureRevision { get; set; }
        public string ProtocolTitle { get; set; }
        public string Remark { get; set; }
        public double? Custom1 { get; set; }
        public double? Custom2 { get; set; }
        public double? Custom3 { get; set; }
        public int? Counter6 { get; set; }
        public int? Counter7 { get; set; }
        public int? Counter8 { get; set; }
        public int? Counter9 { get; set; }
        public int? Counter10 { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public bool? Dirty { get; set; }
        public bool? RsltsSent { get; set; }
        public bool? RsltsPrinted { get; set; }
    }

    /// <summary>
    /// JSON shape of one test result, built from a MeterTestRslt with a few values derived rather
    /// than copied.
    /// </summary>
    public class TestResults
    {
        public float? Temp_LN_ME { get; set; }
        public double? Mass { get; set; }
        public double? TestTime { get; set; }
        public double? Q_v_r { get; set; }
        public double? Vol_Rm { get; set; }
        public float? Press_UP_ME { get; set; }
        public DateTime? TimestampEnd { get; set; }
        public DateTime? TimestampStart { get; set; }
        public double? Start_volume { get; set; }
        public double? End_volume { get; set; }
        public double? ErrorRel { get; set; }
        public string TestName { get; set; }        
        
        public TestResults()
        {
            // default
        }

        /// <summary>
        /// Fills what it can and leaves the rest null. A null argument gives an all-null object. A
        /// missing TestRslt leaves temperature, mass, test time, flow, pressure and TestName null,
        /// and TestName also needs TestData. The volumes and error come straight from
        /// meterTestRslt, and the timestamps from its batch's start and end times, so every result
        /// in one batch carries the same pair.
        /// </summary>
        public TestResults(Results.Entities.MeterTestRslt meterTestRslt)
        {
            if(meterTestRslt==null) return;
            ///                                     Entity No 1
            Results.Entities.TestData   testData    = meterTestRslt.TestData();                  
            Results.Entities.TestRslt   testRslt    = meterTestRslt.TestRslt; 
            /// Entity No 1                             testRslt
            if(testRslt != null)
            {
                SetTemp_LN_ME_DB(testRslt.TempUpMean, testRslt.TempDownMean);
                SetMass_DB(testRslt.MassEnd, testRslt.MassStart);
                TestTime = testRslt.TestTime;
                SetQ_v_r_DB(testRslt.Flow);
                Press_UP_ME = testRslt.PressUpMean;
                if(testData != null)
                {
                    // The name is built by Results.Utils.GetTestName from the test's name, its
                    // repeat count and this result's repetition number.
                    TestName = Results.Utils.GetTestName(testData.Name, testData.Repeats, testRslt.RepetitionNr);
                }
            }

            /// Entity No 1                             meterTestRslt
            Vol_Rm = meterTestRslt.VolumeRef;
            Start_volume = meterTestRslt.VolumeStart;
            End_volume = meterTestRslt.VolumeEnd;
            ErrorRel = meterTestRslt.Error;

            /// Entity No 2                             meterTestRslt.Batch()
            if (meterTestRslt.Batch() != null)
            {
                TimestampEnd = meterTestRslt.Batch().EndTime;
                TimestampStart = meterTestRslt.Batch().StartTime;
            }
            
        }

        /// <summary>
        /// Stores the mean of the upstream and downstream temperatures; 20.4 and 19.6 give 20.0.
        /// </summary>
        public void SetTemp_LN_ME_DB(float tempUpMean, float tempDownMean)
        {
            Temp_LN_ME = (tempUpMean + tempDownMean) / 2.0f;
        }

        /// <summary>
        /// Stores end minus start as the mass; 15.25 and 5.0 give 10.25.
        /// </summary>
        public void SetMass_DB(double massEnd, double massStart)
        {
            Mass = (massEnd - massStart);
        }

        public void SetQ_v_r_DB(double q_v_r)
        {
            // Scales the flow by 1000 before storing it; 0.0025 becomes 2.5.
            Q_v_r = (q_v_r * 1000);
        }
    }   

    /// <summary>
    /// JSON shape of one water meter, with its type data, batch and test results nested inside.
    /// Each meter object carries its own copy of the batch, since the batch is mapped again for
    /// every meter.
    /// </summary>
    public class WaterMeter
    {
        public int? OrderID { get; set; }
        public string OrderName { get; set; }
        public string BoxId { get; set; }
        public string SerialNo { get; set; }
        public int? WaterMeterID { get; set; }
        public bool? Passed { get; set; }
        public string SerialNrAux { get; set; }
        public string RadioAddress { get; set; }
        public int? YearOfProduction { get; set; }
        public int? WmPosition { get; set; }
        public string EndState { get; set; }
        public string EndStateAux { get; set; }
        public double? QRise { get; set; }
        public double? QFall { get; set; }
        public int? ResultCode { get; set; }
        public string ArchivePath { get; set; }
        public string Remark { get; set; }
        public WaterMeterData WaterMeterData { get; set; }
        public Batch Batch { get; set; }
        public List<TestResults> TestResultsList { get; set; }
    }

    /// <summary>
    /// JSON shape of a meter type's data. Several classification fields are strings because the
    /// mapper stores their ToString() text.
    /// </summary>
    public class WaterMeterData
    {
        public int Id { get; set; }
        public string ProductName { get; set; }
        public string Producer { get; set; }
        public double? Dn { get; set; }
        public double? L { get; set; }
        public string Mounting { get; set; }
        public double? Q4Qmax { get; set; }
        public double? Q3Qn { get; set; }
        public double? Q2Qt { get; set; }
        public double? Q1Qmin { get; set; }
        public string MetrologicalClass { get; set; }
        public string TemperatureClass { get; set; }
        public string PressureLossClass { get; set; }
        public string MaxAdmissiblePressure { get; set; }
        public string FlowProfileSensitivityClass { get; set; }
        public string ApprovalInfo { get; set; }
        public string Certificate { get; set; }
        public double? PulsesPerLtr { get; set; }
        public string ProducerAux { get; set; }
        public double? Q3QnAux { get; set; }
        public string MetrologicalClassAux { get; set; }
        public string ApprovalInfoAux { get; set; }
        public string Medium { get; set; }
        public string Text1 { get; set; }
        public string Text2 { get; set; }
        public string Text3 { get; set; }
        public string Text4 { get; set; }
        public string Text5 { get; set; }
        public bool? Compound { get; set; }
    }
}
