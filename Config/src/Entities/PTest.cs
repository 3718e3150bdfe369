/*
 * Holds one test's settings (limits, coefficients and the E flags) with defaults, and moves them
 * through a text record of one value per line. Export writes 44 lines in a fixed order. Import
 * reads that order back and returns null when the first line is empty or absent, so a caller can
 * read records until that happens. Compare reads a record in the same order and reports each value
 * whose text differs. The three methods share nothing but the line order, so adding or moving a
 * property needs the same change in all three, and usually in Clone.
 */
using System;
using System.Text;
using System.IO;
using System.Globalization;
using Common;

namespace Config.Entities
{
    /// <summary>
    /// The parameterless constructor fills every setting with a default, so a new instance, an
    /// imported one and a clone all start from the same baseline before values are overwritten.
    /// </summary>
    public class PTest : IHasName, IHasItemNr
    {
        /// <summary>
        /// Id can only be set from inside the class or a subclass. Export, Import, Compare and
        /// Clone never touch it, so imported and cloned instances keep the default 0.
        /// </summary>
        public virtual int Id { get; protected set; }
        public virtual int ItemNr { get; set; }
        public virtual string Name { get; set; }
        public virtual int Part { get; set; }
        /// <summary>
        /// The record stores this as a number cast to ushort, and Import casts a UInt16 back. Any
        /// value must therefore fit in 0 to 65535 to survive a round trip.
        /// </summary>
        public virtual FlowId FlowId { get; set; }
        public virtual double CoefQfrom { get; set; }
        public virtual double CoefQto {get; set; }
        /// <summary>
        /// ErrLimLo and ErrLimHi form a low/high pair, as do the temperature and pressure limits
        /// below. Nothing in this class checks that the low value is below the high one.
        /// </summary>
        public virtual double ErrLimLo { get; set; }
        public virtual double ErrLimHi { get; set; }
        public virtual double TempLimLo { get; set; }
        public virtual double TempLimHi { get; set; }
        public virtual double PressLimLo { get; set; }
        public virtual double PressLimHi { get; set; }
        public virtual sbyte Publish { get; set; }
        public virtual bool Evaluate { get; set; }
        public virtual string Method { get; set; }
        /// <summary>
        /// E1 to E15 default to 2 and E16 and E21 to 0. Each is written as a signed byte, so a
        /// stored value must lie between -128 and 127 or Import's SByte.Parse throws
        /// OverflowException.
        /// </summary>
        public virtual sbyte E1 { get; set; }
        public virtual sbyte E2 { get; set; }
        public virtual sbyte E3 { get; set; }
        public virtual sbyte E4 { get; set; }
        public virtual sbyte E5 { get; set; }
        public virtual sbyte E6 { get; set; }
        public virtual sbyte E7 { get; set; }
        public virtual sbyte E8 { get; set; }
        public virtual sbyte E9 { get; set; }
        public virtual sbyte E10 { get; set; }
        public virtual sbyte E11 { get; set; }
        public virtual sbyte E12 { get; set; }
        public virtual sbyte E13 { get; set; }
        public virtual sbyte E14 { get; set; }
        public virtual sbyte E15 { get; set; }
        public virtual sbyte E16 { get; set; }
        public virtual sbyte E21 {get; set;}
        public virtual double Delta_Q_pct { get; set; }
        public virtual double Delta_T {get; set;}
        public virtual double Delta_Tup_Tdn { get; set; }
        public virtual double TestTime_min { get; set; }
        public virtual double TestTime_max { get; set; }
        public virtual double AmbTemp_min { get; set; }
        public virtual double AmbTemp_max { get; set; }
        public virtual double Coef_E9 { get; set; }
        public virtual double Coef_E10 { get; set; }
        public virtual double Coef_E11 { get; set; }
        public virtual double Coef_E12 { get; set; }
        public virtual double Offset_E9 { get; set; }
        public virtual double Offset_E12 { get; set; }

        /// <summary>
        /// Clone passes on the same Profile object rather than a copy. Import attaches whatever
        /// profile the caller passes, so a record can be moved under a different profile.
        /// </summary>
        public virtual Profile Profile { get; set; }

        /// <summary>
        /// Part 0, an error band of -2 to 2, temperature 15 to 25 and pressure 0 to 16 are the
        /// starting values. TestTime 0 to 99999 leaves the time window practically open.
        /// </summary>
        public PTest()
        {
            Part = 0;
            CoefQfrom = 1.0;
            CoefQto = 1.1;
            ErrLimLo = -2.0;
            ErrLimHi = 2.0;
            TempLimLo = 15.0;
            TempLimHi = 25.0;
            PressLimLo = 0.0;
            PressLimHi = 16.0;
            Publish = 1;
            Evaluate = true;
            Method = String.Empty;
            E1 = 2;
            E2 = 2;
            E3 = 2;
            E4 = 2;
            E5 = 2;
            E6 = 2;
            E7 = 2;
            E8 = 2;
            E9 = 2;
            E10 = 2;
            E11 = 2;
            E12 = 2;
            E13 = 2;
            E14 = 2;
            E15 = 2;
            E16 = 0;
            E21 = 0;
            Delta_Q_pct = 5;
            Delta_T = 10;
            Delta_Tup_Tdn = 10;
            TestTime_min = 0;
            TestTime_max = 99999;
            AmbTemp_min = 5;
            AmbTemp_max = 95;
            Coef_E9 = 0.025;
            Coef_E10 = 0.04;
            Coef_E11 = 0.1;
            Coef_E12 = 1.0;
            Offset_E9 = 0.0;
            Offset_E12 = 0.0;
        }
        /// <summary>
        /// Chaining to this() applies all defaults first, so only name, item number and profile
        /// differ from a fresh default instance.
        /// </summary>
        public PTest(string name, int itemNr, Profile profile)
            : this()
        {
            Name = name;
            ItemNr = itemNr;
            Profile = profile;
        }

        /// <summary>
        /// Builds the copy through the three-argument constructor, then copies each setting listed
        /// below over the defaults. Strings and the Profile reference are shared, which is harmless
        /// for the immutable strings. Id stays 0 on the copy.
        /// </summary>
        public virtual PTest Clone()
        {
            PTest ret = new PTest(Name, ItemNr, Profile);
            ret.Part = Part;
            ret.CoefQfrom = CoefQfrom;
            ret.CoefQto = CoefQto;
            ret.ErrLimLo = ErrLimLo;
            ret.ErrLimHi = ErrLimHi;
            ret.TempLimLo = TempLimLo;
            ret.TempLimHi = TempLimHi;
            ret.PressLimLo = PressLimLo;
            ret.PressLimHi = PressLimHi;
            ret.Publish = Publish;
            ret.Evaluate = Evaluate;
            ret.Method = Method;
            ret.E1 = E1;
            ret.E2 = E2;
            ret.E3 = E3;
            ret.E4 = E4;
            ret.E5 = E5;
            ret.E6 = E6;
            ret.E7 = E7;
            ret.E8 = E8;
            ret.E9 = E9;
            ret.E10 = E10;
            ret.E11 = E11;
            ret.E12 = E12;
            ret.E13 = E13;
            ret.E14 = E14;
            ret.E15 = E15;
            ret.E16 = E16;
            ret.E21 = E21;
            ret.Delta_Q_pct = Delta_Q_pct;
            ret.Delta_T = Delta_T;
            ret.Delta_Tup_Tdn = Delta_Tup_Tdn;
            ret.TestTime_min = TestTime_min;
            ret.TestTime_max = TestTime_max;
            ret.AmbTemp_min = AmbTemp_min;
            ret.AmbTemp_max = AmbTemp_max;
            ret.Coef_E9 = Coef_E9;
            ret.Coef_E10 = Coef_E10;
            ret.Coef_E11 = Coef_E11;
            ret.Coef_E12 = Coef_E12;
            ret.Offset_E9 = Offset_E9;
            ret.Offset_E12 = Offset_E12;

            return ret;
        }

        /// <summary>
        /// Writes one value per line in the order Import and Compare expect; the trailing numbers
        /// mark each line's position in the record.
        /// </summary>
        public virtual void Export(StreamWriter output)
        {
            // Invariant culture keeps a point as the decimal separator, so 0.025 is written as
            // "0.025" on any machine and Import can parse it back with the same culture.
            CultureInfo ci = CultureInfo.InvariantCulture;

            // Name must be non-empty for the record to be read back, because Import and Compare
            // treat an empty first line as "no record".
            output.WriteLine(Name);                                     //001
            // Part goes through WriteLine(int) without an explicit culture, unlike the doubles
            // below.
            output.WriteLine(Part);                                     //002
            output.WriteLine(((ushort)FlowId).ToString(ci));            //003
            output.WriteLine(CoefQfrom.ToString(ci));                   //004
            output.WriteLine(CoefQto.ToString(ci));                     //005
            output.WriteLine(ErrLimLo.ToString(ci));                    //006
            output.WriteLine(ErrLimHi.ToString(ci));                    //007
            output.WriteLine(TempLimLo.ToString(ci));                   //008
            output.WriteLine(TempLimHi.ToString(ci));                   //009
            output.WriteLine(PressLimLo.ToString(ci));                  //010
            output.WriteLine(PressLimHi.ToString(ci));                  //011
            output.WriteLine(Publish.ToString());                       //012
            // Writes "True" or "False", which Boolean.Parse in Import accepts.
            output.WriteLine(Evaluate.ToString());                      //013
            // Method is written raw. A value holding a line break would push every later field
            // down one line and misalign Import and Compare.
            output.WriteLine(Method);                                   //014
            output.WriteLine(E1.ToString());                            //015
            output.WriteLine(E2.ToString());                            //016
            output.WriteLine(E3.ToString());                            //017
            output.WriteLine(E4.ToString());                            //018
            output.WriteLine(E5.ToString());                            //019
            output.WriteLine(E6.ToString());                            //020
            output.WriteLine(E7.ToString());                            //021
            output.WriteLine(E8.ToString());                            //022
            output.WriteLine(E9.ToString());                            //023
            output.WriteLine(E10.ToString());                           //024
            output.WriteLine(E11.ToString());                           //025
            output.WriteLine(E12.ToString());                           //026
            output.WriteLine(E13.ToString());                           //027
            output.WriteLine(E14.ToString());                           //028
            output.WriteLine(E15.ToString());                           //029
            output.WriteLine(E16.ToString());                           //030
            output.WriteLine(E21.ToString());                           //031
            output.WriteLine(Delta_Q_pct.ToString(ci));                 //032
            output.WriteLine(Delta_T.ToString(ci));                     //033
            output.WriteLine(Delta_Tup_Tdn.ToString(ci));               //034
            output.WriteLine(TestTime_min.ToString(ci));                //035
            output.WriteLine(TestTime_max.ToString(ci));                //036
            output.WriteLine(AmbTemp_min.ToString(ci));                 //037
            output.WriteLine(AmbTemp_max.ToString(ci));                 //038
            output.WriteLine(Coef_E9.ToString(ci));                     //039
            output.WriteLine(Coef_E10.ToString(ci));                    //040
            output.WriteLine(Coef_E11.ToString(ci));                    //041
            output.WriteLine(Coef_E12.ToString(ci));                    //042
            output.WriteLine(Offset_E9.ToString(ci));                   //043
            output.WriteLine(Offset_E12.ToString(ci));                  //044

        }

        /// <summary>
        /// Reads exactly 44 lines for one record, so successive calls on the same reader return
        /// successive tests.
        /// </summary>
        public static PTest Import(StreamReader input, Profile newProfile)
        {
            // ReadLine gives null at end of stream. Both null and an empty line end the read
            // without consuming more input.
            string line = input.ReadLine();
            if (String.IsNullOrEmpty(line))
                return null;

            CultureInfo ci = CultureInfo.InvariantCulture;
            // ItemNr and Id are not part of the record, so the parameterless constructor leaves
            // both at 0 and the caller must set ItemNr if needed.
            PTest test = new PTest();

            test.Name = line;                                     //001
            // Each Parse throws FormatException on a malformed line. If the stream ends
            // mid-record, ReadLine returns null and Parse throws ArgumentNullException, leaving
            // the reader positioned partway through.
            test.Part = Int32.Parse(input.ReadLine()); //002
            test.FlowId = (FlowId)(UInt16.Parse(input.ReadLine(), ci));               //003
            test.CoefQfrom = Double.Parse(input.ReadLine(), ci);  //004
            test.CoefQto = Double.Parse(input.ReadLine(), ci);    //005
            test.ErrLimLo = Double.Parse(input.ReadLine(), ci);  //006
            test.ErrLimHi = Double.Parse(input.ReadLine(), ci);  //007
            test.TempLimLo = Double.Parse(input.ReadLine(), ci); //008
            test.TempLimHi = Double.Parse(input.ReadLine(), ci); //009
            test.PressLimLo = Double.Parse(input.ReadLine(), ci); //010
            test.PressLimHi = Double.Parse(input.ReadLine(), ci); //011
            test.Publish = SByte.Parse(input.ReadLine(), ci);    //012
            // Boolean.Parse ignores case and surrounding spaces, so "true" and "TRUE" are also
            // accepted here.
            test.Evaluate = Boolean.Parse(input.ReadLine());     //013
            // Method is taken as read with no parsing, so an empty line gives an empty string
            // rather than an error.
            test.Method = input.ReadLine();                      //014
            test.E1 = SByte.Parse(input.ReadLine(), ci);                      //015
            test.E2 = SByte.Parse(input.ReadLine(), ci);                      //016
            test.E3 = SByte.Parse(input.ReadLine(), ci);                      //017
            test.E4 = SByte.Parse(input.ReadLine(), ci);                      //018
            test.E5 = SByte.Parse(input.ReadLine(), ci);                      //019
            test.E6 = SByte.Parse(input.ReadLine(), ci);                      //020
            test.E7 = SByte.Parse(input.ReadLine(), ci);                      //021
            test.E8 = SByte.Parse(input.ReadLine(), ci);                      //022
            test.E9 = SByte.Parse(input.ReadLine(), ci);                      //023
            test.E10 = SByte.Parse(input.ReadLine(), ci);                     //024
            test.E11 = SByte.Parse(input.ReadLine(), ci);                     //025
            test.E12 = SByte.Parse(input.ReadLine(), ci);                     //026
            test.E13 = SByte.Parse(input.ReadLine(), ci);                     //027
            test.E14 = SByte.Parse(input.ReadLine(), ci);                     //028
            test.E15 = SByte.Parse(input.ReadLine(), ci);                     //029
            test.E16 = SByte.Parse(input.ReadLine(), ci);                     //030
            test.E21 = SByte.Parse(input.ReadLine(), ci);                     //031
            test.Delta_Q_pct = Double.Parse(input.ReadLine(), ci);            //032
            test.Delta_T = Double.Parse(input.ReadLine(), ci);                //033
            test.Delta_Tup_Tdn = Double.Parse(input.ReadLine(), ci);          //034
            test.TestTime_min = Double.Parse(input.ReadLine(), ci);           //035
            test.TestTime_max = Double.Parse(input.ReadLine(), ci);           //036
            test.AmbTemp_min = Double.Parse(input.ReadLine(), ci);            //037
            test.AmbTemp_max = Double.Parse(input.ReadLine(), ci);            //038
            test.Coef_E9 = Double.Parse(input.ReadLine(), ci);                //039
            test.Coef_E10 = Double.Parse(input.ReadLine(), ci);               //040
            test.Coef_E11 = Double.Parse(input.ReadLine(), ci);               //041
            test.Coef_E12 = Double.Parse(input.ReadLine(), ci);               //042
            test.Offset_E9 = Double.Parse(input.ReadLine(), ci);              //043
            test.Offset_E12 = Double.Parse(input.ReadLine(), ci);             //044

            // The profile is set last; the record itself carries no profile information.
            test.Profile = newProfile;

            return test;
        }

        /// <summary>
        /// Walks a record in the same line order as Export and builds one message per field whose
        /// text differs. An empty return means every field matched.
        /// </summary>
        public virtual string Compare(StreamReader inp)
        {
            StringBuilder sb = new StringBuilder();
            // The test name is built into the prefix once; {0}, {1} and {2} stay as placeholders
            // for AppendFormat. Example: E1 = 2 in memory but "3" in the file gives "Test X : E1 =
            // 2" and then " (in the file 3)".
            string format = $"Test {Name} : " + "{0} = {1}\r\n (in the file {2})\r\n";
            string line;
            CultureInfo ci = CultureInfo.InvariantCulture;
            line = inp.ReadLine();
            // Only the first line is checked for absence. On a missing record nothing else is
            // read, so the reader stays where it was.
            if (String.IsNullOrEmpty(line))
                return $"Test {Name} is missing in the file\r\n";

            // Comparisons are ordinal string equality of the text forms, not numeric equality.
            if (Name != line)
            {
                sb.AppendFormat(format, "Name", Name, line);
            }
            line = inp.ReadLine();
            // Part, FlowId, Publish and the E flags are formatted without an explicit culture,
            // while the doubles below use the invariant one, matching how Export wrote each of
            // them.
            if (line != Part.ToString())
            {
                sb.AppendFormat(format, "Part", Part.ToString(), line);
            }
            line = inp.ReadLine();
            if (line != ((ushort)FlowId).ToString())
            {
                sb.AppendFormat(format, "FlowId", ((ushort)FlowId).ToString(), line);
            }
            line = inp.ReadLine();
            // Because the text is compared, a number written as "1.00" by hand is reported against
            // "1", even though both parse to the same value.
            if (line != CoefQfrom.ToString(ci))
            {
                sb.AppendFormat(format, "CoefQfrom", CoefQfrom.ToString(ci), line);
            }
            line = inp.ReadLine();
            if (line != CoefQto.ToString(ci))
            {
                sb.AppendFormat(format, "CoefQto", CoefQto.ToString(ci), line);
            }
            line = inp.ReadLine();
            if (line != ErrLimLo.ToString(ci))
            {
                sb.AppendFormat(format, "ErrLimLo", ErrLimLo.ToString(ci), line);
            }
            line = inp.ReadLine();
            if (line != ErrLimHi.ToString(ci))
            {
                sb.AppendFormat(format, "ErrLimHi", ErrLimHi.ToString(ci), line);
            }
            line = inp.ReadLine();
            if (line != TempLimLo.ToString(ci))
            {
                sb.AppendFormat(format, "TempLimLo", TempLimLo.ToString(ci), line);
            }
            line = inp.ReadLine();
            if (line != TempLimHi.ToString(ci))
            {
                sb.AppendFormat(format, "TempLimHi", TempLimHi.ToString(ci), line);
            }
            line = inp.ReadLine();
            if (line != PressLimLo.ToString(ci))
            {
                // The pressure limits are reported as Pressure_min and Pressure_max, not under
                // their property names.
                sb.AppendFormat(format, "Pressure_min", PressLimLo.ToString(ci), line);
            }
            line = inp.ReadLine();
            if (line != PressLimHi.ToString(ci))
            {
                sb.AppendFormat(format, "Pressure_max", PressLimHi.ToString(ci), line);
            }
            line = inp.ReadLine();
            if (line != Publish.ToString())
            {
                sb.AppendFormat(format, "Publish", Publish.ToString(), line);
            }
            line = inp.ReadLine();
            // This check is case-sensitive, unlike Import: a file line "true" is reported against
            // "True" even though Import would accept it.
            if (line != Evaluate.ToString())
            {
                sb.AppendFormat(format, "Evaluate", Evaluate.ToString(), line);
            }
            line = inp.ReadLine();
            // If the file ends here, line is null and never equals Method, so the mismatch is
            // reported with nothing after "in the file".
            if (line != Method)
            {
                sb.AppendFormat(format, "Method", Method, line);
            }
            line = inp.ReadLine();
            // After the file ends, every remaining ReadLine returns null, so each later field is
            // reported as a mismatch rather than throwing.
            if (line != E1.ToString())
            {
                sb.AppendFormat(format, "E1", E1.ToString(), line);
            }
            line = inp.ReadLine();
            if (line != E2.ToString())
            {
                sb.AppendFormat(format, "E2", E2.ToString(), line);
            }
            line = inp.ReadLine();
            if (line != E3.ToString())
            {
                sb.AppendFormat(format, "E3", E3.ToString(), line);
            }
            line = inp.ReadLine();
            if (line != E4.ToString())
            {
                sb.AppendFormat(format, "E4", E4.ToString(), line);
            }
            line = inp.ReadLine();
            if (line != E5.ToString())
            {
                sb.AppendFormat(format, "E5", E5.ToString(), line);
            }
            line = inp.ReadLine();
            if (line != E6.ToString())
            {
                sb.AppendFormat(format, "E6", E6.ToString(), line);
            }
            line = inp.ReadLine();
            if (line != E7.ToString())
            {
                sb.AppendFormat(format, "E7", E7.ToString(), line);
            }
            line = inp.ReadLine();
            if (line != E8.ToString())
            {
                sb.AppendFormat(format, "E8", E8.ToString(), line);
            }
            line = inp.ReadLine();
            if (line != E9.ToString())
            {
                sb.AppendFormat(format, "E9", E9.ToString(), line);
            }
            line = inp.ReadLine();
            if (line != E10.ToString())
            {
                sb.AppendFormat(format, "E10", E10.ToString(), line);
            }
            line = inp.ReadLine();
            if (line != E11.ToString())
            {
                sb.AppendFormat(format, "E11", E11.ToString(), line);
            }
            line = inp.ReadLine();
            if (line != E12.ToString())
            {
                sb.AppendFormat(format, "E12", E12.ToString(), line);
            }
            line = inp.ReadLine();
            if (line != E13.ToString())
            {
                sb.AppendFormat(format, "E13", E13.ToString(), line);
            }
            line = inp.ReadLine();
            if (line != E14.ToString())
            {
                sb.AppendFormat(format, "E14", E14.ToString(), line);
            }
            line = inp.ReadLine();
            if (line != E15.ToString())
            {
                sb.AppendFormat(format, "E15", E15.ToString(), line);
            }
            line = inp.ReadLine();
            if (line != E16.ToString())
            {
                sb.AppendFormat(format, "E16", E16.ToString(), line);
            }
            line = inp.ReadLine();
            if (line != E21.ToString())
            {
                sb.AppendFormat(format, "E21", E21.ToString(), line);
            }
            line = inp.ReadLine();
            // Example: a default Delta_Q_pct of 5 formats as "5", so a file line "5" matches and
            // "5.0" is reported.
            if (line != Delta_Q_pct.ToString(ci))
            {
                sb.AppendFormat(format, "Delta_Q_pct", Delta_Q_pct.ToString(ci), line);
            }
            line = inp.ReadLine();
            if (line != Delta_T.ToString(ci))
            {
                sb.AppendFormat(format, "Delta_T", Delta_T.ToString(ci), line);
            }
            line = inp.ReadLine();
            if (line != Delta_Tup_Tdn.ToString(ci))
            {
                sb.AppendFormat(format, "Delta_Tup_Tdn",Delta_Tup_Tdn.ToString(ci), line);
            }
            line = inp.ReadLine();
            if (line != TestTime_min.ToString(ci))
            {
                sb.AppendFormat(format, "TestTime_min", TestTime_min.ToString(ci), line);
            }
            line = inp.ReadLine();
            if (line != TestTime_max.ToString(ci))
            {
                sb.AppendFormat(format, "TestTime_max", TestTime_max.ToString(ci), line);
            }
            line = inp.ReadLine();
            if (line != AmbTemp_min.ToString(ci))
            {
                sb.AppendFormat(format, "AmbTemp_min", AmbTemp_min.ToString(ci), line);
            }
            line = inp.ReadLine();
            if (line != AmbTemp_max.ToString(ci))
            {
                sb.AppendFormat(format, "AmbTemp_max", AmbTemp_max.ToString(ci), line);
            }
            line = inp.ReadLine();
            // Coef_E9's default of 0.025 formats invariantly as "0.025". A file written on a
            // machine using a decimal comma would show "0,025" and be reported.
            if (line != Coef_E9.ToString(ci))
            {
                sb.AppendFormat(format, "Coef_E9", Coef_E9.ToString(ci), line);
            }
            line = inp.ReadLine();
            if (line != Coef_E10.ToString(ci))
            {
                sb.AppendFormat(format, "Coef_E10", Coef_E10.ToString(ci), line);
            }
            line = inp.ReadLine();
            if (line != Coef_E11.ToString(ci))
            {
                sb.AppendFormat(format, "Coef_E11", Coef_E11.ToString(ci), line);
            }
            line = inp.ReadLine();
            if (line != Coef_E12.ToString(ci))
            {
                sb.AppendFormat(format, "Coef_E12", Coef_E12.ToString(ci), line);
            }
            line = inp.ReadLine();
            if (line != Offset_E9.ToString(ci))
            {
                sb.AppendFormat(format, "Offset_E9", Offset_E9.ToString(ci), line);
            }
            line = inp.ReadLine();
            if (line != Offset_E12.ToString(ci))
            {
                sb.AppendFormat(format, "Offset_E12", Offset_E12.ToString(ci), line);
            }


            // Mismatches come out in record order, each ending with a CR LF, so the result can be
            // shown or joined with other tests' results as is.
            return sb.ToString();
        }

        public override string ToString()
        {
            // Formatting through String.Format turns a null Name into an empty string instead of
            // returning null.
            return String.Format("{0}", Name);
        }
    }
}
