/*
 * Holds one tested meter and the results measured on it: identity and state fields, a shared
 * type-data object, a back pointer to its batch, and a list of per-test child results. The verdict
 * methods fold that child list into combined error and info flags, a pass verdict, a completion
 * check, a three-state verdict and a display color with a message, counting only children whose
 * Evaluate() is true. Lookups find a child result by name and meter id. CopyContentFrom uses that
 * lookup to pull values from another instance. WriteBinary and ReadBinary move a meter through a
 * stream in one fixed field order that both must keep. ItemID is a plain list of named items,
 * numbered from zero in declaration order and closed by Count.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Common;
using Results.Entities;
using Results.Output;

namespace Results.Entities
{
    /// <summary>
    /// Id has a protected setter. Within this class only ReadBinary assigns it, and CopyContentFrom
    /// leaves it unchanged.
    /// </summary>
    public class WaterMeter    // = former “TestResults”, i.e. one line in Protocol window.
    {
        public virtual int Id { get; protected set; }  // ID in db-table
        public virtual string SerialNr { get; set; }
        public virtual string SerialNrAux { get; set; }
        public virtual string RadioAddress { get; set; }
        public virtual string PurchaseOrder { get; set; }
        public virtual int YearOfProduction { get; set; } //not used, usefull for temporarily storage of Parameter-Server infos
        public virtual int WMPosition { get; set; }
        public virtual string EndState { get; set; }  // in compound devices: state of main watermeter
        public virtual string EndStateAux { get; set; }  // in compound devices: state of aux watermeter, otherwise start state
        public virtual double QRise { get; set; }   // ramp rising in Q1..Q2
        public virtual double QFall { get; set; }   // ramp falling in Q2..Q3
        public virtual long ErrorFlags { get; set; }
        public virtual long InfoFlags { get; set; }
        public virtual bool Passed { get; set; }
        public virtual int ResultCode { get; set; }
        public virtual string ArchivePath { get; set; }  // for locating the protocol at a later time
        public virtual string Remark { get; set; }  // “Bemerkung”, will be part of the printed protocol
        public virtual int AssignedSerialNr { get; set; }  // will be set while reading tasks from ORCL-DB, 0=unknown, assigned S/N not present in ORCL-DB
        public virtual string Prefix { get; set; }  // part of complete S/N
        public virtual string Suffix { get; set; }  // part of complete S/N
        public virtual string CompleteSerialNr { get; set; }  // original S/N
        public virtual string OriRadioAddress { get; set; }  // original radio address
        public virtual int WMTypeRevision { get; set; }
        public virtual int Pruefindex { get; set; }
        public virtual int HydrPruefung { get; set; }
        public virtual object RawTestInfos { get; set; }
        public virtual object CompleteTestInfos { get; set; }  // collection of AlrenoTestInfo
        public virtual string Workflow { get; set; }  // free only in the sense of AlrenoTestInfo
        public virtual bool LastRecordIsNok { get; set; }  // to be updated while reading ORCL-DB, is 1 if last available result for this SerialNr is NOK
        public virtual bool PrintLabel { get; set; }  // if false a possibly existing printer is forced to output no label

        public virtual WaterMeterData WaterMeterData { get; set; }  //  watermeter specific values from type sheet
        public virtual Batch Batch { get; set; }  //  back pointer, holds date/time, operator, batch, etc.
        public virtual IList<MeterTestRslt> MeterTestRslts { get; set; }  // collection of child objects (additional watermeters and tests)

        private const long PrevStepMissingOrNokFlag = 0x8000000L;
        private const long WrongCountingDirectionFlag = 0x4000000L;
        private const long WrongQ2CorrFactorsFlag = 0x2000000L;

        /// <summary>
        /// EndStateAux carries two meanings, chosen by Compound() on every call. For a compound
        /// type it is the aux meter's end state, otherwise it is the start state. This getter
        /// returns empty for a non-compound type, so a stored start state never shows up as an aux
        /// end state.
        /// </summary>
        public virtual string GetEndStateAux()
        {
            return Compound() ? EndStateAux : string.Empty;
        }

        /// <summary>
        /// Does nothing for a non-compound type, so a start state already stored in EndStateAux
        /// cannot be overwritten through this setter.
        /// </summary>
        public virtual void SetEndStateAux(string s)
        {
            if (Compound())
                EndStateAux = s;
        }

        /// <summary>
        /// Mirrors GetEndStateAux. With Compound() false and EndStateAux "123.4", this returns
        /// "123.4" while GetEndStateAux returns empty; with Compound() true the two results swap.
        /// </summary>
        public virtual string GetStartState()
        {
            return Compound() ? string.Empty : EndStateAux;
        }

        /// <summary>
        /// Does nothing for a compound type, so it cannot overwrite the aux meter's end state.
        /// </summary>
        public virtual void SetStartState(string s)
        {
            if (!Compound())
                EndStateAux = s;
        }

        /// <summary>
        /// Each getter below reads WaterMeterData at call time and keeps no copy, so WaterMeterData
        /// must be assigned first. Swapping the type data changes every answer, including
        /// Compound(), which the state accessors above depend on.
        /// </summary>
        public virtual string ProductName() { return WaterMeterData.ProductName; }
        public virtual string Producer() { return WaterMeterData.Producer; }
        public virtual string MetrologicalClass() { return WaterMeterData.MetrologicalClass; }
        public virtual string ApprovalInfo() { return WaterMeterData.ApprovalInfo; }
        public virtual FlowNames Qnames() { return (FlowNames)WaterMeterData.Qnames; }
        public virtual double Q4_Qmax() { return WaterMeterData.Q4_Qmax; }
        public virtual double Q3_Qn() { return WaterMeterData.Q3_Qn; }
        public virtual double Q2_Qt() { return WaterMeterData.Q2_Qt; }
        public virtual double Q1_Qmin() { return WaterMeterData.Q1_Qmin; }
        public virtual double ErrLimHiQ() { return WaterMeterData.ErrLimHiQ; }
        public virtual double ErrLimLoQ() { return WaterMeterData.ErrLimLoQ; }
        public virtual bool Compound() { return WaterMeterData.Compound; }
        public virtual bool HeatMeter() { return WaterMeterData.HeatMeter; }
        public virtual string ProducerAux() { return WaterMeterData.ProducerAux; }
        public virtual double Q3_Qn_Aux() { return WaterMeterData.Q3_Qn_Aux; }
        public virtual string MetrologicalClassAux() { return WaterMeterData.MetrologicalClassAux; }
        public virtual string ApprovalInfoAux() { return WaterMeterData.ApprovalInfoAux; }

        /// <summary>
        /// These read the Batch back pointer on each call. ToString calls StartTime() and
        /// BatchNr(), so it also needs Batch to be set.
        /// </summary>
        public virtual int BatchNr() { return Batch.BatchNr; }
        public virtual int BenchId() { return Batch.TestBenchId; }
        public virtual string ProcedureName() { return Batch.ProcedureName; }
        public virtual int ProcedureRevision() { return Batch.ProcedureRevision; }
        public virtual DateTime StartTime() { return Batch.StartTime; }
        public virtual DateTime EndTime() { return Batch.EndTime; }

        /// <summary>
        /// Returns the results whose names are not bracket-prefixed. This is the exact complement
        /// of what AutoMeterTestRslts can return, so a result never appears in both lists.
        /// </summary>
        public virtual IList<MeterTestRslt> RegularMeterTestRslts()
        {
            IList<MeterTestRslt> list = new List<MeterTestRslt>();
            foreach (MeterTestRslt x in MeterTestRslts)
            {
                string name = x.Name();
                // A name is kept when it is empty, does not start with '[', or has no ']'
                // anywhere. "Q3" and "[Q3" are kept, and "[Auto]Q3" is dropped.
                if (name.Length == 0 || name[0] != '[' || !name.Contains("]"))
                    list.Add(x);
            }
            return list;
        }

        /// <summary>
        /// Returns the results whose names start with "[" + param + "]". Matches are returned in
        /// list order.
        /// </summary>
        public virtual IList<MeterTestRslt> AutoMeterTestRslts(string param)
        {
            int len = param.Length;
            IList<MeterTestRslt> list = new List<MeterTestRslt>();
            foreach (MeterTestRslt x in MeterTestRslts)
            {
                string name = x.Name();
                // Example with param "AB": for "[AB]Q3" the length 6 exceeds 3, name[0] is '[',
                // "AB" is first found at index 1 and name[3] is ']', so it matches. "[ABC]Q3"
                // fails because name[3] is 'C'. An empty param never matches, because IndexOf("")
                // returns 0, not 1.
                if (name.Length > len + 1 && name[0] == '[' && name.IndexOf(param) == 1 && name[len + 1] == ']')
                    list.Add(x);
            }
            return list;
        }

        /// <summary>
        /// ORs together the error flags of every evaluated, completed test. Tests not yet done add
        /// nothing, and an empty list gives 0. Flags 0x1 and 0x4 give 0x5.
        /// </summary>
        public virtual long ErrorFlagsFromTests()
        {
            long flags = 0;
            foreach (MeterTestRslt x in MeterTestRslts)
            {
                if (x.Evaluate() && x.TestDone)
                    flags |= x.TestRslt.ErrorFlags;
            }
            return flags;
        }

        /// <summary>
        /// Adds the meter's own ErrorFlags to the test flags. The pass verdict, the three-state
        /// verdict and the formatted strings all use this combined value.
        /// </summary>
        public virtual long ErrorFlagsFromTestsAndWM()
        {
            return ErrorFlagsFromTests() | ErrorFlags;
        }

        public virtual string ErrorFlagsStr()
        {
            return Utils.ErrorFlagsStr(ErrorFlagsFromTestsAndWM());
        }

        /// <summary>
        /// Same fold as ErrorFlagsFromTests, applied to InfoFlags.
        /// </summary>
        public virtual long InfoFlagsFromTests()
        {
            long flags = 0;
            foreach (MeterTestRslt x in MeterTestRslts)
            {
                if (x.Evaluate() && x.TestDone)
                    flags |= x.TestRslt.InfoFlags;
            }
            return flags;
        }

        public virtual long InfoFlagsFromTestsAndWM()
        {
            return InfoFlagsFromTests() | InfoFlags;
        }

        /// <summary>
        /// Info flags go through the same formatter, Utils.ErrorFlagsStr, as the error flags.
        /// </summary>
        public virtual string InfoFlagsStr()
        {
            return Utils.ErrorFlagsStr(InfoFlagsFromTestsAndWM());
        }

        /// <summary>
        /// Shows the formatted error flags when there are any. Otherwise it shows the type's Text4
        /// followed by the stored Passed value's color string. The stored Passed is used here, not
        /// PassedFromTests().
        /// </summary>
        public virtual string PassedOrErrorFlagsStr()
        {
            string ef = Utils.ErrorFlagsStr(ErrorFlagsFromTestsAndWM());
            return string.IsNullOrEmpty(ef) ? WaterMeterData.Text4 + PassedColorStr(null) : ef;
        }

        /// <summary>
        /// Lists each evaluated, completed test that did not pass, each name followed by a space,
        /// and then the combined flags. Two failed tests "Q1" and "Q3" with no flags give "Q1 Q3 ".
        /// </summary>
        public virtual string ErrorFlagsStrEx()
        {
            StringBuilder sb = new StringBuilder();
            foreach (MeterTestRslt x in MeterTestRslts)
            {
                if (x.Evaluate() && x.TestDone && !x.Passed)
                {
                    sb.Append(x.Name());
                    sb.Append(" ");
                }
            }
            sb.Append(Utils.ErrorFlagsStr(ErrorFlagsFromTestsAndWM()));
            return sb.ToString();
        }

        /// <summary>
        /// True only when the combined flags are zero and every evaluated test is both done and
        /// passed. Tests with Evaluate() false are ignored, so an empty list with no flags gives
        /// true.
        /// </summary>
        public virtual bool PassedFromTests()
        {
            bool passed = ErrorFlagsFromTestsAndWM() == 0;
            foreach (MeterTestRslt x in MeterTestRslts)
            {
                // An evaluated test still in progress counts as a failure here. A passed verdict
                // therefore also means CompletedFromTests() is true.
                if (x.Evaluate() && (!x.Passed || !x.TestDone))
                {
                    passed = false;
                    break;
                }
            }
            return passed;
        }

        /// <summary>
        /// Starts at Yes. Any combined flag or any evaluated test that is not done or out of limits
        /// sets No. A test inside its limits but within Uncertainty() of either limit lowers Yes to
        /// Maybe.
        /// </summary>
        public virtual ThreeState ThreeStateFromTests()
        {
            ThreeState state = ThreeState.Yes;
            if (ErrorFlagsFromTestsAndWM() != 0)
                state = ThreeState.No;
            foreach (MeterTestRslt x in MeterTestRslts)
            {
                if (x.Evaluate())
                {
                    // The limit comparisons are strict, so an error exactly on a limit still
                    // counts as inside. x.Passed is not consulted; only Error against ErrLimLo()
                    // and ErrLimHi() decides.
                    if (!x.TestDone || x.Error < x.ErrLimLo() || x.Error > x.ErrLimHi())
                    {
                        state = ThreeState.No;
                    }
                    else if (state == ThreeState.Yes &&
                        (x.Error < x.ErrLimLo() + x.Uncertainty() || x.Error > x.ErrLimHi() - x.Uncertainty()))
                    {
                        // Maybe is set only from Yes, and No is never raised again, so No wins
                        // over Maybe whatever the order of the tests. With limits -2 and 2 and
                        // uncertainty 0.3, an error of 1.8 gives Maybe, 2.1 gives No and 0.5 keeps
                        // Yes.
                        state = ThreeState.Maybe;
                    }
                }
            }
            return state;
        }

        /// <summary>
        /// True unless some evaluated test is not done. An empty list, or one holding only
        /// non-evaluated tests, counts as completed.
        /// </summary>
        public virtual bool CompletedFromTests()
        {
            bool completed = true;
            foreach (MeterTestRslt x in MeterTestRslts)
            {
                if (x.Evaluate() && !x.TestDone)
                {
                    completed = false;
                    break;
                }
            }
            return completed;
        }

        /// <summary>
        /// A null or empty format falls back to Utils.PassedColorStr. Otherwise the format is split
        /// at '~' into a yes text and a no text.
        /// </summary>
        public virtual string PassedColorStr(string yesNoFormatOrEmpty)
        {
            if (string.IsNullOrEmpty(yesNoFormatOrEmpty))
                return Utils.PassedColorStr(Passed, true);
            string[] parts = yesNoFormatOrEmpty.Split('~');
            // With "OK~NOK" this gives "OK" or "NOK". With "OK" alone a failed meter gets
            // Resources.Strings.No. Parts after the second one are ignored.
            return Passed ? parts[0] : parts.Length >= 2 ? parts[1] : Resources.Strings.No;
        }

        /// <summary>
        /// Makes the by-name lookups return null and selects the disabled message in
        /// GetColorOfResults. Neither CopyContentFrom nor WriteBinary carries this value.
        /// </summary>
        public virtual bool Disabled { get; set; }

        /// <summary>
        /// Uses CompoundMeterId.Any, so it returns results with the exact id Any or with Main1st,
        /// Mid1st or Small1st.
        /// </summary>
        public virtual MeterTestRslt GetMeterTestRslt(string testName)
        {
            return GetMeterTestRslt(testName, CompoundMeterId.Any);
        }

        /// <summary>
        /// Returns null for a null or empty name and for a disabled meter. Otherwise it scans the
        /// list in order and returns the first result that has a matching name and an acceptable
        /// meter id.
        /// </summary>
        public virtual MeterTestRslt GetMeterTestRslt(string testName, CompoundMeterId meterId)
        {
            if (string.IsNullOrEmpty(testName))
                return null;
            if (Disabled)
                return null;
            // Names are compared after ToLower on both sides, so "Q3" finds "q3".
            string lowerName = testName.ToLower();
            foreach (MeterTestRslt x in MeterTestRslts)
            {
                if (x.Name().ToLower().Equals(lowerName))
                {
                    // An exact id match always wins. A second test with the same name but another
                    // id is skipped unless meterId is Any.
                    if (x.CompoundMeterId == (int)meterId)
                        return x;
                    // With Any, the first result carrying Main1st, Mid1st or Small1st is accepted,
                    // whichever of the three comes first in the list.
                    if (meterId == CompoundMeterId.Any &&
                        (x.CompoundMeterId == (int)CompoundMeterId.Main1st ||
                        x.CompoundMeterId == (int)CompoundMeterId.Mid1st ||
                        x.CompoundMeterId == (int)CompoundMeterId.Small1st))
                        return x;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null both when no result matches and when the meter is disabled.
        /// </summary>
        public virtual TestRslt GetTestRslt(string testName)
        {
            MeterTestRslt x = GetMeterTestRslt(testName);
            return x != null ? x.TestRslt : null;
        }

        /// <summary>
        /// Uses the same lookup as GetTestRslt. The out value is null whenever false is returned.
        /// </summary>
        public virtual bool TryGetTestRslt(string testName, out TestRslt testRslt)
        {
            MeterTestRslt x = GetMeterTestRslt(testName);
            if (x != null)
            {
                testRslt = x.TestRslt;
                return true;
            }
            testRslt = null;
            return false;
        }

        /// <summary>
        /// Unlike GetMeterTestRslt, this compares TestRslt.TestData.Name exactly and
        /// case-sensitively, ignores Disabled and meter id, and returns the first match.
        /// </summary>
        public virtual TestData GetTestData(string testName)
        {
            foreach (MeterTestRslt x in MeterTestRslts)
            {
                if (x.TestRslt.TestData.Name == testName)
                    return x.TestRslt.TestData;
            }
            return null;
        }

        public virtual bool TryGetTestData(string testName, out TestData testData)
        {
            foreach (MeterTestRslt x in MeterTestRslts)
            {
                if (x.TestRslt.TestData.Name == testName)
                {
                    testData = x.TestRslt.TestData;
                    return true;
                }
            }
            testData = null;
            return false;
        }

        /// <summary>
        /// Starts with an empty result list so that every loop above works on a new meter.
        /// WaterMeterData, Batch and OriRadioAddress stay null until they are assigned, and
        /// PrintLabel defaults to true.
        /// </summary>
        public WaterMeter()
        {
            MeterTestRslts = new List<MeterTestRslt>();
            AssignedSerialNr = 0;
            Prefix = string.Empty;
            Suffix = string.Empty;
            CompleteSerialNr = string.Empty;
            WMTypeRevision = 0;
            Pruefindex = 0;
            HydrPruefung = 0;
            RawTestInfos = null;
            CompleteTestInfos = null;
            Workflow = string.Empty;
            ErrorFlags = 0;
            InfoFlags = 0;
            LastRecordIsNok = false;
            SerialNr = string.Empty;
            SerialNrAux = string.Empty;
            RadioAddress = string.Empty;
            PurchaseOrder = string.Empty;
            EndState = string.Empty;
            EndStateAux = string.Empty;
            ArchivePath = string.Empty;
            Remark = string.Empty;
            PrintLabel = true;
        }

        /// <summary>
        /// Copies values from src into this meter but keeps this meter's own Id, WaterMeterData,
        /// Batch, Disabled and result list. A null src leaves everything unchanged.
        /// </summary>
        public virtual void CopyContentFrom(WaterMeter src)
        {
            if (src == null) return;

            SerialNr = src.SerialNr;
            SerialNrAux = src.SerialNrAux;
            RadioAddress = src.RadioAddress;
            PurchaseOrder = src.PurchaseOrder;
            YearOfProduction = src.YearOfProduction;
            WMPosition = src.WMPosition;
            EndState = src.EndState;
            EndStateAux = src.EndStateAux;
            QRise = src.QRise;
            QFall = src.QFall;
            ErrorFlags = src.ErrorFlags;
            InfoFlags = src.InfoFlags;
            Passed = src.Passed;
            ResultCode = src.ResultCode;
            ArchivePath = src.ArchivePath;
            Remark = src.Remark;
            AssignedSerialNr = src.AssignedSerialNr;
            Prefix = src.Prefix;
            Suffix = src.Suffix;
            CompleteSerialNr = src.CompleteSerialNr;
            OriRadioAddress = src.OriRadioAddress;
            WMTypeRevision = src.WMTypeRevision;
            Pruefindex = src.Pruefindex;
            HydrPruefung = src.HydrPruefung;
            // These are object references, so both meters then share the same info collections.
            RawTestInfos = src.RawTestInfos;
            CompleteTestInfos = src.CompleteTestInfos;
            Workflow = src.Workflow;
            LastRecordIsNok = src.LastRecordIsNok;
            PrintLabel = src.PrintLabel;

            // Only results this meter already has are updated, each matched in src by name and
            // exact meter id. Results without a counterpart keep their values. When src is
            // disabled, its lookup returns null, so no test content is copied.
            foreach (MeterTestRslt x in MeterTestRslts)
            {
                MeterTestRslt y = src.GetMeterTestRslt(x.Name(), (CompoundMeterId)x.CompoundMeterId);
                if (y != null)
                {
                    // The result and its TestRslt are copied separately.
                    x.CopyContentFrom(y);
                    x.TestRslt.CopyContentFrom(y.TestRslt);
                }
            }
        }

        /// <summary>
        /// For S/N "A1" and one test Q3 at 0.123 percent, this gives "S/N:A1  Q3:0.12% test start:
        /// " followed by the date, the time and " batch=" with the number. The doubled space comes
        /// from the two format strings. The numbers are formatted with the current culture.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(80);
            sb.AppendFormat("S/N:{0} ", SerialNr);
            foreach (MeterTestRslt x in MeterTestRslts) 
                sb.AppendFormat(" {0}:{1}%", x.Name(), x.Error.ToString("F2"));
            sb.AppendFormat(" test start: {0} {1} batch={2}", StartTime().ToShortDateString(),
                StartTime().ToShortTimeString(), BatchNr());
            return sb.ToString();
        }

        /// <summary>
        /// Lists the names of published, completed results that belong to a first meter (Main1st,
        /// Mid1st or Small1st). A null result list gives an empty list. The same name can appear
        /// more than once when two first-meter ids use it.
        /// </summary>
        public virtual IList<string> GetAllDecoratedTestNames()
        {
            IList<string> list = new List<string>();
            if (MeterTestRslts != null)
            {
                foreach (MeterTestRslt x in MeterTestRslts)
                {
                    if ((x.CompoundMeterId == (int)CompoundMeterId.Main1st ||
                        x.CompoundMeterId == (int)CompoundMeterId.Mid1st ||
                        x.CompoundMeterId == (int)CompoundMeterId.Small1st) &&
                        x.TestDone && x.Publish() != Publish.No &&
                        x.Publish() != Publish.NotYet)
                    {
                        list.Add(x.Name());
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Display colors returned by GetColorOfResults, one for each verdict or special error.
        /// </summary>
        private static readonly Color NotCompletedColor = Color.White;
        private static readonly Color OkColor = Color.LightGreen;
        private static readonly Color NokColor = Color.LightPink;
        private static readonly Color RejectColor = Color.Magenta;
        private static readonly Color ProductionErrorColor = Color.RoyalBlue;
        private static readonly Color WrongDirectionColor = Color.Gold;
        private static readonly Color WrongQ2FactorsColor = Color.Red;
        /// <summary>
        /// The meter's own ErrorFlags are checked first, in a fixed priority: production error,
        /// then counting direction, then Q2 factors. Only after that do the test verdicts apply.
        /// Test flags are not checked here for these three bits.
        /// </summary>
        public virtual Color GetColorOfResults(bool maxRepeatsExceeded, out string message)
        {
            bool completed = CompletedFromTests();
            bool passed = PassedFromTests();

            // These three bits are checked even though they also make passed false. Without these
            // checks first, such a meter would show as plain Failed or in progress.
            if ((ErrorFlags & PrevStepMissingOrNokFlag) != 0)
            {
                message = Resources.Strings.Previous_step_is_missing_or_NOK;
                return ProductionErrorColor;
            }
            if ((ErrorFlags & WrongCountingDirectionFlag) != 0)
            {
                message = Resources.Strings.Wrong_iPerl_counting_direction;
                return WrongDirectionColor;
            }
            if ((ErrorFlags & WrongQ2CorrFactorsFlag) != 0)
            {
                message = Resources.Strings.Invalid_Q2_correction_factors;
                return WrongQ2FactorsColor;
            }
            // Passed already implies completed, so the completed branch below only ever sees
            // failures. Those become Reject when maxRepeatsExceeded is true, otherwise NOK.
            if (passed)
            {
                message = Resources.Strings.Passed;
                return OkColor;
            }
            else if (completed)
            {
                if (maxRepeatsExceeded)
                {
                    message = Resources.Strings.Test_repetition_count_exceeded_upper_limit;
                    return RejectColor;
                }
                message = Resources.Strings.Failed;
                return NokColor;
            }
            // A disabled or unfinished meter gets the same white color and differs only in its
            // message.
            if (Disabled)
            {
                message = Resources.Strings.This_position_is_disabled;
                return NotCompletedColor;
            }
            else // default
            {
                message = Resources.Strings.Test_in_progress;
                return NotCompletedColor;
            }
        }

        // added 16-06-2016
        public virtual void WriteBinary(BinaryWriter writer, IList<WaterMeterData> savedWMDatas)
        {
            // The field order here is the stream format, and ReadBinary must read in exactly this
            // order. Null strings are written as empty strings, because BinaryWriter.Write(string)
            // rejects null, so they read back as empty, not null.
            writer.Write(Id);
            writer.Write(SerialNr != null ? SerialNr : string.Empty);
            writer.Write(SerialNrAux != null ? SerialNrAux : string.Empty);
            writer.Write(RadioAddress != null ? RadioAddress : string.Empty);
            writer.Write(PurchaseOrder != null ? PurchaseOrder : string.Empty);
            // Numbers and booleans go out at fixed sizes: 4 bytes per int, 8 per double and long,
            // 1 per bool. Strings are written with a length prefix.
            writer.Write(YearOfProduction);
            writer.Write(WMPosition);
            writer.Write(EndState != null ? EndState : string.Empty);
            writer.Write(EndStateAux != null ? EndStateAux : string.Empty);
            writer.Write(QRise);
            writer.Write(QFall);
            writer.Write(ErrorFlags);
            writer.Write(InfoFlags);
            writer.Write(Passed);
            writer.Write(ResultCode);
            writer.Write(ArchivePath != null ? ArchivePath : string.Empty);
            writer.Write(Remark != null ? Remark : string.Empty);
            writer.Write(AssignedSerialNr);
            writer.Write(Prefix != null ? Prefix : string.Empty);
            writer.Write(Suffix != null ? Suffix : string.Empty);
            writer.Write(CompleteSerialNr != null ? CompleteSerialNr : string.Empty);
            writer.Write(OriRadioAddress != null ? OriRadioAddress : string.Empty);
            writer.Write(WMTypeRevision);
            writer.Write(Pruefindex);
            writer.Write(HydrPruefung);
            // RawTestInfos is written only when it holds an IList of AlrenoTestInfo; any other
            // object, or null, is written as a count of 0, so it comes back as an empty list and
            // not as null.
            IList<AlrenoTestInfo> rawTestInfos = RawTestInfos as IList<AlrenoTestInfo>;
            writer.Write(rawTestInfos != null ? rawTestInfos.Count : 0);
            if (rawTestInfos != null)
            {
                for (int i = 0; i < rawTestInfos.Count; i++)
                {
                    rawTestInfos[i].WriteBinary(writer);
                }
            }
            // CompleteTestInfos is written only when it is a AlrenoTestInfo array. A List or
            // other collection is written as count 0, so its contents are lost on the round trip.
            AlrenoTestInfo[] completeTestInfos = CompleteTestInfos as AlrenoTestInfo[];
            writer.Write(completeTestInfos != null ? completeTestInfos.Length : 0);
            if (completeTestInfos != null)
            {
                for (int i = 0; i < completeTestInfos.Length; i++)
                {
                    completeTestInfos[i].WriteBinary(writer);
                }
            }
            writer.Write(Workflow != null ? Workflow : string.Empty);
            writer.Write(LastRecordIsNok);
            writer.Write(PrintLabel);
            // The stream's first WaterMeterData is written in full only once: the first meter
            // that refers to it writes a true marker and the data and adds it to savedWMDatas,
            // later meters sharing it write only false. Any other WaterMeterData is written in
            // full by each meter, as the reader takes a false marker for the first one. A null
            // savedWMDatas also gives false, so no type data is written at all.
            if (WaterMeterData != null && savedWMDatas != null && 
                (savedWMDatas.Count == 0 || savedWMDatas[0] != WaterMeterData))
            {
                writer.Write(true);
                WaterMeterData.WriteBinary(writer);
                savedWMDatas.Add(WaterMeterData);
            }
            else 
            {
                writer.Write(false);
            }
            // A null result list is written as count 0, so it reads back as an empty list.
            int count = MeterTestRslts != null ? MeterTestRslts.Count : 0;
            writer.Write(count);
            for (int i = 0; i < count; i++)
            {
                MeterTestRslts[i].WriteBinary(writer);
            }
        }
        /// <summary>
        /// Reads the layout WriteBinary produced. The same wmDatasRetrievedSoFar list must be
        /// passed for every meter in the stream so that shared type data can be resolved. Batch and
        /// Disabled are not read and keep their current values.
        /// </summary>
        public virtual void ReadBinary(BinaryReader reader, IList<WaterMeterData> wmDatasRetrievedSoFar,
            IList<TestRslt> testRslts)
        {
            // Id gets its value here through the protected setter.
            Id = reader.ReadInt32();
            SerialNr = reader.ReadString();
            SerialNrAux = reader.ReadString();
            RadioAddress = reader.ReadString();
            PurchaseOrder = reader.ReadString();
            YearOfProduction = reader.ReadInt32();
            WMPosition = reader.ReadInt32();
            EndState = reader.ReadString();
            EndStateAux = reader.ReadString();
            QRise = reader.ReadDouble();
            QFall = reader.ReadDouble();
            ErrorFlags = reader.ReadInt64();
            InfoFlags = reader.ReadInt64();
            Passed = reader.ReadBoolean();
            ResultCode = reader.ReadInt32();
            ArchivePath = reader.ReadString();
            Remark = reader.ReadString();
            AssignedSerialNr = reader.ReadInt32();
            Prefix = reader.ReadString();
            Suffix = reader.ReadString();
            CompleteSerialNr = reader.ReadString();
            OriRadioAddress = reader.ReadString();
            WMTypeRevision = reader.ReadInt32();
            Pruefindex = reader.ReadInt32();
            HydrPruefung = reader.ReadInt32();
            int count;
            count = reader.ReadInt32();
            // A count of 0 still gives an empty list, so RawTestInfos is never null after reading.
            IList<AlrenoTestInfo> tiRaw = new List<AlrenoTestInfo>();
            for (int i = 0; i < count; i++)
            {
                AlrenoTestInfo ti = new AlrenoTestInfo();
                ti.ReadBinary(reader);
                tiRaw.Add(ti);
            }
            RawTestInfos = tiRaw;
            count = reader.ReadInt32();
            // A count of 0 gives a zero-length array, so CompleteTestInfos is never null after
            // reading.
            AlrenoTestInfo[] tiComplete = new AlrenoTestInfo[count];
            for (int i = 0; i < count; i++)
            {
                AlrenoTestInfo ti = new AlrenoTestInfo();
                ti.ReadBinary(reader);
                tiComplete[i] = ti;
            }
            CompleteTestInfos = tiComplete;
            Workflow = reader.ReadString();
            LastRecordIsNok = reader.ReadBoolean();
            PrintLabel = reader.ReadBoolean();
            // A false marker means the meter shares the stream's first type data, written with
            // an earlier meter, so the first entry of wmDatasRetrievedSoFar is taken. With an
            // empty or null list the meter is left with null WaterMeterData, and the forwarding
            // getters above then throw.
            if (reader.ReadBoolean())
            {
                // Newly read type data is appended to the list, which lets later meters with a
                // false marker resolve to it when it is the first entry.
                WaterMeterData = new WaterMeterData();
                WaterMeterData.ReadBinary(reader);
                if (wmDatasRetrievedSoFar != null)
                    wmDatasRetrievedSoFar.Add(WaterMeterData);
            }
            else
            {
                WaterMeterData = null;
                if (wmDatasRetrievedSoFar != null)
                {
                    foreach (WaterMeterData x in wmDatasRetrievedSoFar)
                    {
                        WaterMeterData = x;
                        break;
                    }
                }
            }
            count = reader.ReadInt32();
            // Any results the meter held before are discarded, not merged.
            MeterTestRslts = new List<MeterTestRslt>();
            for (int i = 0; i < count; i++)
            {
                MeterTestRslt x = new MeterTestRslt();
                // The back pointer is set before the child reads itself, and testRslts is passed
                // through unchanged to each child.
                x.WaterMeter = this;
                x.ReadBinary(reader, testRslts);
                MeterTestRslts.Add(x);
            }
        }
    }  // class WaterMeter
}

namespace Results
{
    /// <summary>
    /// Members take implicit values from 0 in declaration order. Inserting or removing a member
    /// shifts the numeric value of every later one, so new members are appended before Count.
    /// </summary>
    public enum ItemID
    {
        String,
        Test_name,
        Procedure_name,
        Batch_number,
        Test_method,
        Density,
        Q_from,
        Q_to,
        Test_volume,
        Error_limit_Lo,
        Error_limit_Hi,
        Uncertainty,
        Test_start_time,
        Test_end_time,
        Test_time,
        Flow,
        T_up_mean,
        T_down_mean,
        T_div,
        P_up,
        P_up_start,
        P_up_end,
        P_down,
        P_down_start,
        P_down_end,
        Reference_error,
        Ambient_temperature,
        Ambient_pressure,
        Ambient_humidity,
        Volume,
        Reference_volume,
        Error,
        Passed,
        Watermeter_type,
        Producer,
        DN,
        L,
        Mounting,
        Q4,
        Q3,
        Q2,
        Q1,
        Metrological_class,
        Temperature_class,
        Pressure_loss_class,
        Max_admissible_pressure,
        Flow_profile_sensitivity_class,
        Approval_info,
        Certificate,
        Pulses_per_liter,
        Text1,
        Text2,
        Text3,
        Text4,
        Text5,
        Serial_Nr,
        Purchase_order,
        Year_of_production,
        WM_Position,
        End_state,
        Pulses,
        Pulse__liter,
        Reference_pulses_ni,
        Reference_energy,
        Bench_ID,
        Program_version,
        User_name,
        User_nr,
        Energy,
        Watermeters,
        Protocol_title,
        Batch_start_time,
        Batch_end_time,
        Lite_per_pulse_Read,
        Result_code,
        Remark,
        T_Hi_mean,
        T_Hi_start,
        T_Hi_end,
        T_Hi_avg,
        T_Lo_mean,
        T_Lo_start,
        T_Lo_end,
        T_Lo_avg,
        P_delta_mean,
        P_delta_start,
        P_delta_end,
        Meter_type,
        Volume_main,
        Volume_aux,
        Start_volume,
        Start_volume_main,
        Start_volume_aux,
        End_volume,
        End_volume_main,
        End_volume_aux,
        Error_main,
        Error_aux,
        Serial_Nr_main,
        Serial_Nr_aux,
        End_state_main,
        End_state_aux,
        Q_rise,
        Q_fall,
        OrigCalibFactor,
        CalibFactor,
        Q2ErrWOCorrection,
        Q2CorrectionDone,
        Q2CorrRFlow,
        Q2CorrLFlow,
        Q2CorrFlowRight,
        Q_ref_mean,
        T_up_start,
        T_up_end,
        T_up_avg,
        T_down_start,
        T_down_end,
        T_down_avg,
        T_div_start,
        T_div_end,
        T_div_avg,
        P_up_avg,
        P_down_avg,
        P_delta_avg,
        TestDone,
        TestPassed,
        FW_Version,
        Mass_start_raw,
        Mass_start,
        Mass_end_raw,
        Mass_end,
        Mass,
        Buoyancy,
        Density_correction,
        ErrorFlags,
        E1,
        E2,
        E3,
        E4,
        E5,
        E6,
        E7,
        E8,
        E9,
        E10,
        E11,
        E12,
        E13,
        E14,
        E15,
        E16,
        Table_row_nr,
        Table_column_nr,
        WMRemark,
        User_description,
        Legalizator,
        Passed_meters_count,
        Failed_meters_count,
        Passed_seals_count,
        Diverter_start_time,
        Diverter_end_time,
        Q_sensitivity,
        Q_ref_min,
        Q_ref_max,
        Q_ref_start,
        Q_ref_end,
        Amb_temp_start_end,
        Amb_press_start_end,
        Amb_humi_start_end,
        ResultOrErrorFlags,
        T_up_min,
        T_up_max,
        T_down_min,
        T_down_max,
        T_div_min,
        T_div_max,
        P_up_min,
        P_up_max,
        P_down_min,
        P_down_max,
        P_delta_min,
        P_delta_max,
        T_rho_0,
        Rho_Wa_calc,
        Formatted_WM_ID,
        E21,
        T_line_mean,
        T_line_start,
        T_line_end,
        T_line_avg,
        T_line_min,
        T_line_max,
        ErrorFlagsEx,
        RhoDistilledWtrAtMeLineTemp,
        ConstMaster,
        Reference_pulses,
        spare,
        Separator,
        Test_time_ni,
        PMax_test_time,
        Start_valve_open_time,
        Start_valve_close_time,
        NotUsed202,
        Degree__liter,
        Camera_angle,
        Camera_angle_start,
        Camera_angle_end,
        P_delta_mean_per_mtr,
        P_delta_mean_from_up_down,
        P_delta_mean_from_up_down_per_mtr,
        Timestamp_start,
        Timestamp_end,
        P_PMax_test_mean,
        Medium,
        NotUsed214,
        NotUsed215,
        NotUsed216,
        NotUsed217,
        NotUsed218,
        ConstMasterRaw,
        Reference_error_corr,
        Proc_description,
        Bench_name,
        Bench_address1,
        Bench_address2,
        Bench_address3,
        Bench_address4,
        Bench_address5,
        Max_test_index,
        VolumeCTV,
        LastError,
        OrigCalibFactorLNA,
        CalibFactorLNA,
        WM_remark,
        Prod_AssignedSerialNr,  // was TestSystemType
        Prod_CompleteSerialNr,  // was Arched_file_path
        Prod_RadioAddress,  // was Test_line_name
        Prod_PaletteNr,  // was TL_Phase
        Prod_UmkartonNr,  // was QS_enabled
        Prod_TestBench,  // was App_version
        Prod_WMPosition,  // was OrderNr
        Prod_UserName,  // was SubOrderNr
        Prod_PurchaseOrder,  // was ReceiptNr
        Prod_Passed,  // was UnitToTest
        Prod_ResultCode,  // was Diameter
        Prod_Q2CorrRL,  // was TypeOfSensor
        Prod_Q2CorrLR,  // was Q2Offset
        TestPartStr,
        Error_heat_mtr_vol,
        Energy_start,
        Energy_end,
        OraWMTypeID,
        OraWMTypeRev,
        E25,
        E26,
        E27,
        E28,  // added on 22-07-2011, for hydraulic tests
        RefFlowmeter,
        Test_Method_Alvovia,
        Counter1,
        Counter2,
        Counter3,
        Counter4,
        Counter5,
        Counter6,
        Counter7,
        Counter8,
        Counter9,
        Counter10,
        ConstMasterCorr,
        TimeBtwnMassMsrmnts,
        TestTimeCorrection,
        ThreeState,
        Conduct,
        Conduct_start,
        Conduct_end,
        Conduct_avg,
        Conduct_min,
        Conduct_max,
        InfoFlags,
        Scale,
        Diverter,
        RegValve,
        X1,  // added 17-04-2012
        X2,
        X3,
        X4,
        X5,
        X6,
        X7,
        X8,
        X9,  // until here
        RadioAddress,  // added 25-05-2013
        OriRadioAddress,  // added 25-05-2013
        Pls_per_ltr_aux,  // added 20-05-2015
        Pulses_main,      // added 12-12-2018
        Pulses_aux,       // added 12-12-2018
        /// <summary>
        /// Being last, Count equals the number of members before it and can size arrays indexed by
        /// ItemID.
        /// </summary>
        Count
    }
}
