/*
 * Holds the parameters of one meter test and the other types that go with it. Test can convert
 * percentage flow settings to absolute flows, compute error limits and check meter part
 * compatibility. It can also write itself to a line-based text file, read itself back and compare
 * itself against one. Export writes one value per line in a fixed order, and Import and Compare
 * read the lines in exactly that order, so these three methods must be changed together.
 * TestInstance pairs a Test with a repetition number. TransitionSequence holds an ordered list of
 * TransitionStep items and uses the same export, import and compare pattern.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Globalization;
using Common;

namespace Config.Entities
{
   /// <summary>
   /// Test params.
   ///</summary>
   public class Test : IHasName, IHasItemNr
   {
      #region Properties

      /// <summary>
      /// Only this class or derived classes can set it. Clone and Import build new objects, so
      /// their Id keeps its default value.
      /// </summary>
      public virtual Int32 Id { get; protected set; }

      /// <summary>
      /// Order number of the test.
      /// </summary>
      public virtual Int32 ItemNr { get; set; }

      /// <summary>
      /// Test code.
      /// </summary>
      public virtual String Name { get; set; }

      /// <summary>
      /// Meter part numbers the test applies to, see IsPartCompatible; 0 means any part.
      /// </summary>
      public virtual Int32 Part { get; set; }

      /// <summary>
      /// Export writes the enum name. Import maps the five known names back and turns any other
      /// text into Unknown.
      /// </summary>
      public virtual TestProfile Profile { get; set; }

      /// <summary>
      /// Tells, whether test protocol should be printed or not.
      /// </summary>
      public virtual SByte Publish { get; set; }

      /// <summary>
      /// Values of Publish (Common.Publish) that keep a test out of the records: not published
      /// at all, or not yet published (not counted in MELSAVIA's statistics).
      /// </summary>
      public static class TestPublish
      {
         /// <summary>
         /// Taken from Common.Publish and cast to SByte, so it can be compared directly with the
         /// raw Publish property.
         /// </summary>
         public const SByte DoNotRecord = (SByte)Common.Publish.No;
         public const SByte DoNotRecordStatisticallyInMELSAVIA = (SByte)Common.Publish.NotYet;
      }

      /// <summary>
      /// Tells, whether response from indication should be evaluated or not.
      /// </summary>
      public virtual Boolean DoEvaluate { get; set; }

      // Test conditions, not using evaluation record
      /// <summary>
      /// Flow rate, or nominal flow rate.
      /// Min and max flow may be given in percent of it.
      /// </summary>
      public virtual Double Qtg { get; set; }

      /// <summary>
      /// Min flow rate in m^3/h.
      /// If IsFromToInPct, then minimal flow is given in
      /// percent of nominal flow: Qfrom * Qtg / 100.
      /// </summary>
      public virtual Double Qfrom { get; set; }

      /// <summary>
      /// Max flow rate for this test instance.
      /// If IsFromToInPct, then max flow is given in
      /// percent of nominal flow: Qto * Qtg / 100.
      /// </summary>
      public virtual Double Qto { get; set; }

      /// <summary>
      /// See Qfrom and Qto.
      /// </summary>
      public virtual Boolean IsFromToInPct { get; set; }
      /// <summary>
      /// Method to compute Qfrom from Qtg: QfromM3ph(),
      /// and method to compute Qto from Qtg: QtoM3ph().
      /// </summary>
      public virtual Double QfromM3ph()
      {
         // A negative Qtg gives 0 in percentage mode. Example: Qtg 2.5, Qfrom 10 and IsFromToInPct
         // true give 2.5 * 10 / 100 = 0.25. With IsFromToInPct false, Qfrom is returned unchanged.
         return IsFromToInPct ? ( Qtg >= 0 ? Qtg * Qfrom / 100.0 : 0.0 ) : Qfrom;
      }
      /// <summary>
      /// Works like QfromM3ph but uses Qto. Example: Qtg 4 and Qto 50 in percentage mode give 2.0.
      /// </summary>
      public virtual Double QtoM3ph()
      {
         return IsFromToInPct ? ( Qtg >= 0 ? Qtg * Qto / 100.0 : 0.0 ) : Qto;
      }

      /// <summary>
      /// Test volume.
      /// </summary>
      public virtual Double Volume { get; set; }

      /// <summary>
      /// (test time, sec)
      /// </summary>
      public virtual Double TestTime { get; set; }

      /// <summary>
      /// Method optionally chosen in bench control window.
      /// </summary>
      public virtual String Method { get; set; }

      /// <summary>
      /// Lower and upper maximum permissible errors - MPEs.
      /// If ErrLimLo is greater than ErrLimHi, ErrLimLo holds the error class
      /// and ErrLimHi the base for computed limits,
      /// see GetErrLimLo and GetErrLimHi.
      /// </summary>
      public virtual Single ErrLimLo { get; set; }
      /// <summary>
      /// When ErrLimHi is not below ErrLimLo, both values are used as fixed limits as they stand.
      /// </summary>
      public virtual Single ErrLimHi { get; set; }

      /// <summary>
      /// Copied, exported and compared, but not used by GetErrLimLo or GetErrLimHi.
      /// </summary>
      public virtual Single Uncertainty { get; set; }

      /// <summary>
      /// Number of repetitions.
      /// </summary>
      public virtual Int32 Repeats { get; set; }

      public virtual Boolean DoDraining { get; set; }

      public virtual Boolean DoDrainingAfter { get; set; }

      /// <summary>
      /// TEMPERATURE:
      /// temperature should be inside of interval
      /// from TempLimLo to TempLimHi.
      /// </summary>
      public virtual Single TempLimLo { get; set; }
      public virtual Single TempLimHi { get; set; }

      /// <summary>
      /// Tells the tester, whether temperature is controlled or not,
      /// and in which direction.
      /// </summary>
      public virtual String TempControl { get; set; }

      public virtual Single PumpPower { get; set; }

      public virtual Int32 MassRepeats { get; set; }

      public virtual Single MassSpread { get; set; }

      public virtual MassMethod MassMethod { get; set; }

      public virtual Int32 TimeBeforeFlow { get; set; }

      public virtual Int32 TimeFlow2Mass { get; set; }

      public virtual Int32 TimePump2StartV { get; set; }

      public virtual Int32 TimeStop2Mass { get; set; }

      public virtual Int32 ShortPulses { get; set; }

      public virtual String FeedingPath { get; set; }

      public virtual String BenchPath { get; set; }

      public virtual String OutputPath { get; set; }

      public virtual String MetersPath { get; set; }

      public virtual String TransBefore { get; set; }
      public virtual String TransBetween { get; set; }
      public virtual String TransAfter { get; set; }

      /// <summary>
      /// Per-component parameter entries. Clone copies each entry, Export writes them after the
      /// test's own lines, and GetTestParamsEntity searches them by CmpntName.
      /// </summary>
      public virtual IList<ComponentTest> MoreParams { get; set; }

      /// <summary>
      /// Clone shares this reference with the copy. Import does not read it from the file; it sets
      /// the procedure passed by the caller.
      /// </summary>
      public virtual Procedure Procedure { get; set; }

      public virtual Boolean IsOuterLoopStart { get; set; }

      public virtual Boolean IsOuterLoopEnd { get; set; }

      /// <summary>
      /// To signalize in GUI, which test param values differ from the saved ones.
      /// </summary>
      public virtual Boolean QtgTextChngd { get; set; }
      public virtual Boolean QfromTextChngd { get; set; }
      public virtual Boolean QtoTextChngd { get; set; }

      public virtual Boolean VolumeTextChngd { get; set; }
      public virtual Boolean TempLimLoTextChngd { get; set; }
      public virtual Boolean TempLimHiTextChngd { get; set; }

      #region User defined engineering unit choice

      /// <summary>
      /// User defined engineering unit to display the values of
      /// variable entered in test conditions.
      /// </summary>
      public virtual Unit VolumeUnit { get; set; }
      public virtual Unit FlowUnit { get; set; }
      public virtual Unit MassUnit { get; set; }
      public virtual Unit TempUnit { get; set; }
      public virtual Unit PressUnit { get; set; }
      public virtual Unit LengthUnit { get; set; }
      public virtual Unit ElectricUnit { get; set; }

      #endregion

      #endregion

      #region Constructors

      /// <summary>
      /// Part 0 makes the test compatible with every meter part. ErrLimLo -2 being below ErrLimHi 2
      /// selects fixed limits of ±2. MoreParams starts as an empty list so that Import and Clone
      /// can add to it.
      /// </summary>
      public Test()
      {
         MoreParams = new List<ComponentTest>();
         Part = 0;
         Profile = TestProfile.Unknown;
         Publish = 1;
         DoEvaluate = true;
         IsFromToInPct = false;
         ErrLimLo = -2.0f;
         ErrLimHi = 2.0f;
         Uncertainty = 0.0f;
         Repeats = 1;
         DoDraining = false;
         DoDrainingAfter = false;
         TempLimLo = 15.0f;
         TempLimHi = 25.0f;
         TempControl = String.Empty;
         PumpPower = 60.0f;
         MassRepeats = 0;
         MassSpread = 0.0f;
         MassMethod = MassMethod.SingleMasses;
         TimeBeforeFlow = 10;
         TimeFlow2Mass = 5;
         TimePump2StartV = 1;
         TimeStop2Mass = 5;
         ShortPulses = 0;
         TransBefore = String.Empty;
         TransBetween = String.Empty;
         TransAfter = String.Empty;
      }

      /// <summary>
      /// Applies all constructor defaults first, then sets the identifying fields.
      /// </summary>
      public Test( String name, Int32 itemNr, Procedure procedure )
         : this()
      {
         Name = name;
         ItemNr = itemNr;
         Procedure = procedure;
      }

      #endregion

      #region Methods

      /// <summary>
      /// Returns false only when Name starts with '[' and also contains ']'. Examples: "[Auto]Leak"
      /// gives false, while "Leak" and "[Leak" give true. An empty name gives true because it
      /// contains no ']'.
      /// </summary>
      public virtual Boolean IsRegular()
      {
         return (Name.Length>0 && Name[ 0 ] != '[') || !Name.Contains( "]" );
      }

      /// <summary>
      /// Regular tests always belong. A bracketed test belongs only when its bracket text is listed
      /// in autoTests. A null list excludes every bracketed test.
      /// </summary>
      public virtual Boolean BelongsTo( IList<String> autoTests )
      {
         if( IsRegular() )
            return true;
         else if( autoTests == null )
            return false;
         else
         {
            // IsRegular being false guarantees '[' at index 0 and a ']' after it, so both indexes
            // are valid. Example: "[Auto]Leak" has ']' at index 5, which gives Substring(1, 4) =
            // "Auto". "[]X" gives an empty category.
            String testCategory = Name.Substring( 1, Name.IndexOf( ']' ) - 1 );
            return autoTests.Contains( testCategory );
         }
      }

      /// <summary>
      /// Clears all six GUI change flags. Clone never copies these flags, so a copy starts with all
      /// of them false.
      /// </summary>
      public virtual void ResetChngdFlags()
      {
         QtgTextChngd = false;
         QfromTextChngd = false;
         QtoTextChngd = false;
         VolumeTextChngd = false;
         TempLimLoTextChngd = false;
         TempLimHiTextChngd = false;
      }

      /// <summary>
      /// Starts from the three-argument constructor and then copies every setting field. Id and the
      /// change flags keep their defaults. Procedure and the Unit objects are shared references,
      /// while MoreParams entries are duplicated.
      /// </summary>
      public virtual Test Clone()
      {
         Test clone = new Test( Name, ItemNr, Procedure );
         clone.Part = Part;
         clone.Profile = Profile;
         clone.Publish = Publish;
         clone.DoEvaluate = DoEvaluate;
         clone.Qtg = Qtg;
         clone.Qfrom = Qfrom;
         clone.Qto = Qto;
         clone.IsFromToInPct = IsFromToInPct;
         clone.Volume = Volume;
         clone.TestTime = TestTime;
         clone.Method = Method;
         clone.ErrLimLo = ErrLimLo;
         clone.ErrLimHi = ErrLimHi;
         clone.Uncertainty = Uncertainty;
         clone.Repeats = Repeats;
         clone.DoDraining = DoDraining;
         clone.DoDrainingAfter = DoDrainingAfter;
         clone.TempLimLo = TempLimLo;
         clone.TempLimHi = TempLimHi;
         clone.TempControl = TempControl;
         clone.PumpPower = PumpPower;
         clone.MassRepeats = MassRepeats;
         clone.MassSpread = MassSpread;
         clone.MassMethod = MassMethod;
         clone.TimeBeforeFlow = TimeBeforeFlow;
         clone.TimeFlow2Mass = TimeFlow2Mass;
         clone.TimePump2StartV = TimePump2StartV;
         clone.TimeStop2Mass = TimeStop2Mass;
         clone.ShortPulses = ShortPulses;
         clone.FeedingPath = FeedingPath;
         clone.BenchPath = BenchPath;
         clone.OutputPath = OutputPath;
         clone.MetersPath = MetersPath;
         clone.TransBefore = TransBefore;
         clone.TransBetween = TransBetween;
         clone.TransAfter = TransAfter;

         clone.VolumeUnit = VolumeUnit;
         clone.FlowUnit = FlowUnit;
         clone.FlowUnit = FlowUnit;
         clone.MassUnit = MassUnit;
         clone.TempUnit = TempUnit;
         clone.PressUnit = PressUnit;
         clone.LengthUnit = LengthUnit;
         clone.ElectricUnit = ElectricUnit;

         // Each entry's own Clone is added, so editing a copy's component parameters does not
         // touch this test's list.
         foreach( ComponentTest item in MoreParams )
            clone.MoreParams.Add( item.Clone() );
         return clone;
      }

      /// <summary>
      /// Writes one line per field in a fixed order, then the component entries, then an empty line
      /// that ends this test's block. Import and Compare depend on this order.
      /// </summary>
      public virtual void Export( StreamWriter output )
      {
         // The invariant culture always writes '.' as the decimal separator, so the text parses
         // the same way on any machine.
         CultureInfo ci = CultureInfo.InvariantCulture;

         output.WriteLine( Name );
         output.WriteLine( Part.ToString( ci ) );
         output.WriteLine( Publish.ToString( ci ) );
         // Writes "True" or "False", which Boolean.Parse in Import accepts.
         output.WriteLine( DoEvaluate.ToString() );
         output.WriteLine( Qtg.ToString( ci ) );
         output.WriteLine( Qfrom.ToString( ci ) );
         output.WriteLine( Qto.ToString( ci ) );
         output.WriteLine( IsFromToInPct.ToString() );
         output.WriteLine( Volume.ToString( ci ) );
         output.WriteLine( TestTime.ToString( ci ) );
         output.WriteLine( Method );
         output.WriteLine( ErrLimLo.ToString( ci ) );
         output.WriteLine( ErrLimHi.ToString( ci ) );
         output.WriteLine( Uncertainty.ToString( ci ) );
         output.WriteLine( Repeats.ToString( ci ) );
         output.WriteLine( DoDraining.ToString() );
         output.WriteLine( DoDrainingAfter.ToString() );
         output.WriteLine( TempLimLo.ToString( ci ) );
         output.WriteLine( TempLimHi.ToString( ci ) );
         // A null TempControl is written as an empty line. A null string passed to WriteLine also
         // produces just a line break, so the other string fields behave the same way.
         output.WriteLine( TempControl != null ? TempControl : String.Empty );
         output.WriteLine( PumpPower.ToString( ci ) );
         output.WriteLine( MassRepeats.ToString( ci ) );
         output.WriteLine( MassSpread.ToString( ci ) );
         // Written as the enum's byte value; Import casts the number back to MassMethod.
         output.WriteLine( ( (Byte) MassMethod ).ToString( ci ) );
         output.WriteLine( TimeBeforeFlow.ToString( ci ) );
         output.WriteLine( TimeFlow2Mass.ToString( ci ) );
         output.WriteLine( TimePump2StartV.ToString( ci ) );
         output.WriteLine( TimeStop2Mass.ToString( ci ) );
         output.WriteLine( ShortPulses.ToString( ci ) );
         output.WriteLine( FeedingPath );
         output.WriteLine( BenchPath );
         output.WriteLine( OutputPath );
         output.WriteLine( MetersPath );
         output.WriteLine( TransBefore );
         output.WriteLine( TransBetween );
         // Written by enum name between TransBetween and TransAfter; Import and Compare expect it
         // at this same position.
         output.WriteLine( Profile );
         output.WriteLine( TransAfter );

         foreach( ComponentTest item in MoreParams )
            item.Export( output );
         output.WriteLine();
      }

      /// <summary>
      /// Reads the lines in Export's order and returns the built test, or null when no test block
      /// follows.
      /// </summary>
      public static Test Import( StreamReader input, Procedure newProcedure )
      {
         String name = input.ReadLine();
         // A null line (end of stream) or an empty line ends the list of tests, so the caller's
         // read loop stops here.
         if( String.IsNullOrEmpty( name ) )
            return null; // end of file
         CultureInfo ci = CultureInfo.InvariantCulture;
         // Fields that are not stored in the file, such as the units, keep their constructor
         // defaults.
         Test test = new Test();
         test.Name = name;
         // A missing or malformed line makes Parse throw, and no partially read test is returned.
         test.Part = Int32.Parse( input.ReadLine(), ci );
         test.Publish = SByte.Parse( input.ReadLine(), ci );
         test.DoEvaluate = Boolean.Parse( input.ReadLine() );
         test.Qtg = Double.Parse( input.ReadLine(), ci );
         test.Qfrom = Double.Parse( input.ReadLine(), ci );
         test.Qto = Double.Parse( input.ReadLine(), ci );
         test.IsFromToInPct = Boolean.Parse( input.ReadLine() );
         test.Volume = Double.Parse( input.ReadLine(), ci );
         test.TestTime = Double.Parse( input.ReadLine(), ci );
         test.Method = input.ReadLine();
         test.ErrLimLo = Single.Parse( input.ReadLine(), ci );
         test.ErrLimHi = Single.Parse( input.ReadLine(), ci );
         test.Uncertainty = Single.Parse( input.ReadLine(), ci );
         test.Repeats = Int32.Parse( input.ReadLine(), ci );
         test.DoDraining = Boolean.Parse( input.ReadLine() );
         test.DoDrainingAfter = Boolean.Parse( input.ReadLine() );
         test.TempLimLo = Single.Parse( input.ReadLine(), ci );
         test.TempLimHi = Single.Parse( input.ReadLine(), ci );
         test.TempControl = input.ReadLine();
         test.PumpPower = Single.Parse( input.ReadLine(), ci );
         test.MassRepeats = Int32.Parse( input.ReadLine(), ci );
         test.MassSpread = Single.Parse( input.ReadLine(), ci );
         test.MassMethod = (MassMethod) Byte.Parse( input.ReadLine(), ci );
         test.TimeBeforeFlow = Int32.Parse( input.ReadLine(), ci );
         test.TimeFlow2Mass = Int32.Parse( input.ReadLine(), ci );
         test.TimePump2StartV = Int32.Parse( input.ReadLine(), ci );
         test.TimeStop2Mass = Int32.Parse( input.ReadLine(), ci );
         test.ShortPulses = Int32.Parse( input.ReadLine(), ci );
         test.FeedingPath = input.ReadLine();
         test.BenchPath = input.ReadLine();
         test.OutputPath = input.ReadLine();
         test.MetersPath = input.ReadLine();
         test.TransBefore = input.ReadLine();
         test.TransBetween = input.ReadLine();
         // Any text not listed here, including a null line, leaves Profile as Unknown.
         switch( input.ReadLine() )
         {
            case "Custom": test.Profile = TestProfile.Custom; break;
            case "Research": test.Profile = TestProfile.Research; break;
            case "Pilot": test.Profile = TestProfile.Pilot; break;
            case "Production": test.Profile = TestProfile.Production; break;
            case "Tirage": test.Profile = TestProfile.Tirage; break;
            default: test.Profile = TestProfile.Unknown; break;
         }

         test.TransAfter = input.ReadLine();

         // Reads component entries until ComponentTest.Import returns null. The test is passed in
         // so each entry can refer to its owner.
         for( ; ; )
         {
            ComponentTest somemore = ComponentTest.Import( input, test );
            if( somemore == null )
               break;
            test.MoreParams.Add( somemore );
         }
         // Assigned last, replacing any procedure with the one the caller is importing into.
         test.Procedure = newProcedure;
         return test;
      }

      /// <summary>
      /// Reads one exported test block and returns a report with one entry per field that differs;
      /// an empty string means every compared field matched. The component lines are not read, so
      /// the stream stops after the TransAfter line.
      /// </summary>
      public virtual String Compare( StreamReader inp )
      {
         StringBuilder sb = new StringBuilder();
         // The test name goes into the prefix first; the remaining placeholders take the field
         // label, this object's value and the file's value. Example: Qtg 2.5 against "3" gives
         // "Test T1 : Qtg = 2.5" and then "(in the file 3)".
         String errInfo =
            String.Format( "Test {0} : ", Name )
            + "{0} = {1}\r\n (in the file {2})\r\n";
         String val;
         CultureInfo ci = CultureInfo.InvariantCulture;
         String lin = inp.ReadLine();
         // A null or empty first line means the file has no block for this test, so no further
         // lines are read.
         if( String.IsNullOrEmpty( lin ) )
            return String.Format(
               "Test {0} is missing in the file\r\n", Name );
         if( Name != lin )
            sb.AppendFormat( errInfo, "Name", Name, lin );
         val = inp.ReadLine();
         if( val != Part.ToString( ci ) )
            sb.AppendFormat( errInfo, "Part", Part.ToString( ci ), val );
         val = inp.ReadLine();
         if( val != Publish.ToString( ci ) )
            sb.AppendFormat( errInfo, "Publish", Publish.ToString( ci ), val );
         val = inp.ReadLine();
         // Boolean.ToString with a format provider gives the same "True" or "False" text that
         // Export writes.
         if( val != DoEvaluate.ToString( ci ) )
            sb.AppendFormat( errInfo, "Evaluate", DoEvaluate.ToString( ci ), val );
         val = inp.ReadLine();
         if( val != Qtg.ToString( ci ) )
            sb.AppendFormat( errInfo, "Qtg", Qtg.ToString( ci ), val );
         val = inp.ReadLine();
         if( val != Qfrom.ToString( ci ) )
            sb.AppendFormat( errInfo, "Qfrom", Qfrom.ToString( ci ), val );
         val = inp.ReadLine();
         if( val != Qto.ToString( ci ) )
            sb.AppendFormat( errInfo, "Qto", Qto.ToString( ci ), val );
         val = inp.ReadLine();
         if( val != IsFromToInPct.ToString() )
            sb.AppendFormat( errInfo, "IsFromToInPct", IsFromToInPct.ToString(), val );
         val = inp.ReadLine();
         if( val != Volume.ToString( ci ) )
            sb.AppendFormat( errInfo, "Volume", Volume.ToString( ci ), val );
         val = inp.ReadLine();
         if( val != TestTime.ToString( ci ) )
            sb.AppendFormat( errInfo, "TstTime", TestTime.ToString( ci ), val );
         val = inp.ReadLine();
         if( val != Method )
            sb.AppendFormat( errInfo, "Method", Method, val );
         val = inp.ReadLine();
         if( val != ErrLimLo.ToString( ci ) )
            sb.AppendFormat( errInfo, "ErrLimLo", ErrLimLo.ToString( ci ), val );
         val = inp.ReadLine();
         if( val != ErrLimHi.ToString( ci ) )
            sb.AppendFormat( errInfo, "ErrLimHi", ErrLimHi.ToString( ci ), val );
         val = inp.ReadLine();
         if( val != Uncertainty.ToString( ci ) )
            sb.AppendFormat( errInfo, "Uncertainty", Uncertainty.ToString( ci ), val );
         val = inp.ReadLine();
         if( val != Repeats.ToString( ci ) )
            sb.AppendFormat( errInfo, "Repeats", Repeats.ToString( ci ), val );
         val = inp.ReadLine();
         if( val != DoDraining.ToString() )
            sb.AppendFormat( errInfo, "DoDraining", DoDraining.ToString(), val );
         val = inp.ReadLine();
         if( val != DoDrainingAfter.ToString() )
            sb.AppendFormat( errInfo, "DoDrainingAfter", DoDrainingAfter.ToString(), val );
         val = inp.ReadLine();
         if( val != TempLimLo.ToString( ci ) )
            sb.AppendFormat( errInfo, "TempLimLo", TempLimLo.ToString( ci ), val );
         val = inp.ReadLine();
         if( val != TempLimHi.ToString( ci ) )
            sb.AppendFormat( errInfo, "TempLimHi", TempLimHi.ToString( ci ), val );
         val = inp.ReadLine();
         if( val != TempControl )
            sb.AppendFormat( errInfo, "TempController", TempControl, val );
         val = inp.ReadLine();
         if( val != PumpPower.ToString( ci ) )
            sb.AppendFormat( errInfo, "PumpPower", PumpPower.ToString( ci ), val );
         val = inp.ReadLine();
         if( val != MassRepeats.ToString( ci ) )
            sb.AppendFormat( errInfo, "MassRepeats", MassRepeats.ToString( ci ), val );
         val = inp.ReadLine();
         if( val != MassSpread.ToString( ci ) )
            sb.AppendFormat( errInfo, "MassSpread", MassSpread.ToString( ci ), val );
         val = inp.ReadLine();
         if( val != ( (Byte) MassMethod ).ToString( ci ) )
            sb.AppendFormat( errInfo, "MassMethod", ( (Byte) MassMethod ).ToString( ci ), val );
         val = inp.ReadLine();
         if( val != TimeBeforeFlow.ToString( ci ) )
            sb.AppendFormat( errInfo, "TimeBeforeFlow", TimeBeforeFlow.ToString( ci ), val );
         val = inp.ReadLine();
         if( val != TimeFlow2Mass.ToString( ci ) )
            sb.AppendFormat( errInfo, "TimeFlow2Mass", TimeFlow2Mass.ToString( ci ), val );
         val = inp.ReadLine();
         if( val != TimePump2StartV.ToString( ci ) )
            sb.AppendFormat( errInfo, "TimePump2StartV", TimePump2StartV.ToString( ci ), val );
         val = inp.ReadLine();
         if( val != TimeStop2Mass.ToString( ci ) )
            sb.AppendFormat( errInfo, "TimeStop2Mass", TimeStop2Mass.ToString( ci ), val );
         val = inp.ReadLine();
         if( val != ShortPulses.ToString( ci ) )
            sb.AppendFormat( errInfo, "ShortPulses", ShortPulses.ToString( ci ), val );
         val = inp.ReadLine();
         if( val != FeedingPath )
            sb.AppendFormat( errInfo, "FeedingPath", FeedingPath, val );
         val = inp.ReadLine();
         if( val != BenchPath )
            sb.AppendFormat( errInfo, "BenchPath", BenchPath, val );
         val = inp.ReadLine();
         if( val != OutputPath )
            sb.AppendFormat( errInfo, "OutputPath", OutputPath, val );
         val = inp.ReadLine();
         if( val != MetersPath )
            sb.AppendFormat( errInfo, "MetersPath", MetersPath, val );
         val = inp.ReadLine();
         if( val != TransBefore )
            sb.AppendFormat( errInfo, "TransBefore", TransBefore, val );
         val = inp.ReadLine();
         if( val != TransBetween )
            sb.AppendFormat( errInfo, "TransBetween", TransBetween, val );
         val = inp.ReadLine();
         // Profile is compared by enum name, matching the text Export wrote.
         if( val != Profile.ToString() )
            sb.AppendFormat( errInfo, "Profile", Profile, val );
         val = inp.ReadLine();
         if( val != TransAfter )
            sb.AppendFormat( errInfo, "TransAfter", TransAfter, val );
         return sb.ToString();
      }

      /// <summary>
      /// Returns the first entry whose CmpntName is equal by ordinal string comparison, or null
      /// when none matches or the list is empty.
      /// </summary>
      public virtual ComponentTest GetTestParamsEntity( String cmpntName )
      {
         foreach( ComponentTest item in MoreParams )
         {
            if( item.CmpntName == cmpntName )
               return item;
         }
         return null;
      }

      /// <summary>
      /// Examples: Repeats 1 and Part 0 give "Leak". Repeats 1 and Part 12 give "Leak (12)".
      /// Repeats 3 and repetition 2 give "Leak (2/3)". repetitionNr is ignored when Repeats is 1.
      /// </summary>
      public virtual String GetExpandedTestName( Int32 repetitionNr )
      {
         if( Repeats == 1 )
         {
            if( Part == 0 )
               return Name;
            return String.Format( "{0} ({1})", Name, Part );
         }
         return String.Format( "{0} ({1}/{2})", Name, repetitionNr, Repeats );
      }

      /// <summary>
      /// Numeric values of limits must be computed for transmission.
      /// If fixed limit values are defined, they are returned.
      /// Otherwise calculations of MPEs are performed.
      /// </summary>
      public virtual Double GetErrLimLo( Double volumeCTV, Double testTime )
      {
         // Fixed mode: ErrLimLo is returned as stored, cast to Double.
         if( ErrLimLo <= ErrLimHi )
         {
            return ErrLimLo;
         }
         // Computed mode: ErrLimLo rounded to the nearest integer selects the formula, and the
         // absolute value of ErrLimHi is the base.
         Int32 errClass = (Int32) Math.Round( ErrLimLo );
         Double limBase = Math.Abs( ErrLimHi );
         // A zero testTime sets flow3 to 1. Otherwise the flow is floored at 1e-5, so a zero or
         // negative result cannot cause division by zero; it drives the formula to its cap
         // instead.
         Double flow3 = testTime == 0.0 ? 1.0 : Math.Max( 3.6 * volumeCTV / testTime, 1.0e-5 );

         switch( errClass )
         {
            case 1:
               // Example: class 1, base 60, volumeCTV 10 and testTime 36 give flow3 1. That gives
               // -min(3.5, 1 + 0.6) = -1.6.
               return -Math.Min( 3.5, 1.0 + 0.01 * limBase / flow3 );
            case 2:
               // Example: class 2 with the same inputs gives -min(5, 2 + 1.2) = -3.2.
               return -Math.Min( 5.0, 2.0 + 0.02 * limBase / flow3 );
            case 3:
               return -Math.Min( 5.0, 3.0 + 0.05 * limBase / flow3 );
         }
         // Any class other than 1, 2 or 3 falls back to the class 1 formula.
         return -Math.Min( 3.5, 1 + 0.01 * limBase / flow3 );
      }

      public virtual Double GetErrLimHi( Double volumeCTV, Double testTime )
      {
         // Mirrors GetErrLimLo with positive signs, so computed limits are always symmetric around
         // zero.
         if( ErrLimLo <= ErrLimHi )
         {
            return ErrLimHi;
         }
         Int32 errClass = (Int32) Math.Round( ErrLimLo );
         Double limBase = Math.Abs( ErrLimHi );
         Double flow3 = testTime == 0.0 ? 1.0 : Math.Max( 3.6 * volumeCTV / testTime, 1.0e-5 );

         switch( errClass )
         {
            case 1:
               return Math.Min( 3.5, 1.0 + 0.01 * limBase / flow3 );
            case 2:
               // Example: class 2, base 60 and flow3 1 give min(5, 3.2) = 3.2, the counterpart of
               // -3.2 from GetErrLimLo.
               return Math.Min( 5.0, 2.0 + 0.02 * limBase / flow3 );
            case 3:
               return Math.Min( 5.0, 3.0 + 0.05 * limBase / flow3 );
         }
         return Math.Min( 3.5, 1 + 0.01 * limBase / flow3 );
      }

      /// <summary>
      /// Part 0 or a meter part 0 always matches. Otherwise each of the lowest four decimal digits
      /// of Part is compared with the meter part number, so one Part value can list up to four
      /// meter parts. A meter part of 10 or more matches only through the zero cases.
      /// </summary>
      public virtual Boolean IsPartCompatible( Int32 waterMeterPartNr )
      {
         if( Part == 0 || waterMeterPartNr == 0 )
            return true;
         // Example: Part 1230 with meter part 2 fails this units check and the tens check, then
         // matches at the hundreds digit.
         if( (Part % 10) == waterMeterPartNr )
            return true; // Part = WaterMeterPartNr or Foo*1000+Bar*100+Baz*10+WaterMeterPartNr
         if( (Part/10 % 10) == waterMeterPartNr )
            return true; // Part = Foo*1000+Bar*100+WaterMeterPartNr*10+Baz
         if( (Part/100 % 10) == waterMeterPartNr )
            return true; // Part = Foo*1000+WaterMeterPartNr*100+Bar*10+Baz
         if( (Part/1000 % 10) == waterMeterPartNr )
            return true; // Part = WaterMeterPartNr*1000+Foo*100+Bar*10+Baz      
         return false;
      }

      /// <summary>
      /// Example output: "Leak(P.&lt;Publish name&gt;,E), part 2". "E" or "-" shows DoEvaluate, and
      /// the part suffix appears only when Part is above 0.
      /// </summary>
      public override String ToString()
      {
         String strPart = Part > 0 ? String.Format( ", part {0}", Part ) : String.Empty;
         // Casting the raw SByte to the Common.Publish enum prints the member name, or the number
         // when no member has that value.
         return String.Format( "{0}(P.{1},{2}){3}", Name, 
            ( (Publish) Publish ).ToString(), DoEvaluate ? "E" : "-", strPart );
      }

      #endregion
   }

   /// <summary>
   /// Groups single test with repetition number.
   /// </summary>
   public class TestInstance
   {
      /// <summary>
      /// May be null; Name then returns an empty string instead of throwing.
      /// </summary>
      public Test Test;
      public Int32 Repetition;

      public String Name
      {
         // The displayed name is built by Common.Utils.GetTestName from the test's name, its
         // repeat count and this instance's repetition.
         get { return Test != null ? Common.Utils.GetTestName( Test.Name, Test.Repeats, Repetition ) : String.Empty; }
      }

      public TestInstance( Test test, Int32 repetition )
      {
         Test = test;
         Repetition = repetition;
      }

      public override String ToString()
      {
         return Name;
      }
   }

   /// <summary>
   /// Wrapper of 0-n instances of TransitionStep. Additionally, it has name and description
   /// </summary>
   public class TransitionSequence : IHasName, IHasItemNr
   {
      #region Properties

      public virtual Int32 Id { get; protected set; }

      public virtual Int32 ItemNr { get; set; }

      public virtual String Name { get; set; }

      public virtual String OriName { get; set; }
      public virtual String Description { get; set; }
      /// <summary>
      /// The steps in order. Clone and Import set each step's TransitionSequence back-reference to
      /// the sequence that owns it.
      /// </summary>
      public virtual IList<TransitionStep> TransitionSteps { get; set; }
      #endregion

      #region Constructors

      /// <summary>
      /// Starts with an empty step list so that Import and Clone can add to it.
      /// </summary>
      public TransitionSequence()
      {
         TransitionSteps = new List<TransitionStep>();
      }

      public TransitionSequence( String name, Int32 itemNr )
         : this()
      {
         Name = name;
         ItemNr = itemNr;
      }

      #endregion

      #region Methods

      /// <summary>
      /// Copies Name, Description and a clone of each step. ItemNr, Id and OriName are not copied,
      /// so the copy keeps their defaults.
      /// </summary>
      public virtual TransitionSequence Clone()
      {
         TransitionSequence clone = new TransitionSequence();
         clone.Name = Name;
         clone.Description = Description;

         foreach( TransitionStep current in TransitionSteps )
         {
            TransitionStep stepClone = current.Clone();
            // Points the copied step at the new sequence, so it does not refer back to the
            // original.
            stepClone.TransitionSequence = clone;
            clone.TransitionSteps.Add( stepClone );
         }

         return clone;
      }

      /// <summary>
      /// Writes ItemNr, Name and Description on separate lines, then each step, then an empty line.
      /// </summary>
      public virtual void Export( StreamWriter output )
      {
         output.WriteLine( ItemNr.ToString( CultureInfo.InvariantCulture ) );
         output.WriteLine( Name );
         output.WriteLine( Description );

         foreach( TransitionStep current in TransitionSteps )
            current.Export( output );
         output.WriteLine();
         // Closing the writer also closes its underlying stream, so this must be the last thing
         // written through that writer.
         output.Close();
      }

      /// <summary>
      /// Reads lines in Export's order. A missing or non-numeric first line makes Int32.Parse
      /// throw.
      /// </summary>
      public static TransitionSequence Import( StreamReader input )
      {
         TransitionSequence result = new TransitionSequence();

         result.ItemNr = Int32.Parse( input.ReadLine(), CultureInfo.InvariantCulture );
         result.Name = input.ReadLine();
         result.Description = input.ReadLine();

         // Steps are read until TransitionStep.Import returns null. Each step receives the new
         // sequence as its owner.
         for( ; ; )
         {
            TransitionStep step = TransitionStep.Import( input, result );
            if( step == null ) break;
            result.TransitionSteps.Add( step );
         }

         return result;
      }

      /// <summary>
      /// Compares only Name and Description; an empty result means both match. Step lines are not
      /// read, so the stream stops after the Description line.
      /// </summary>
      public virtual String Compare( StreamReader inp )
      {
         StringBuilder sb = new StringBuilder();

         // The ItemNr line is read only to move past it and is never compared.
         String lin = inp.ReadLine(); // itemNr;
         lin = inp.ReadLine();   // name;
         if( lin != Name )
            sb.AppendFormat( "{0} = {1}\r\n (in the file {2})\r\n", 
               "Name", Name, lin );
         lin = inp.ReadLine();
         if( lin != Description )
            sb.AppendFormat( "{0} = {1}\r\n (in the file {2})\r\n", 
               "Description", Description, lin );
         return sb.ToString();
      }

      #endregion
   }
}
