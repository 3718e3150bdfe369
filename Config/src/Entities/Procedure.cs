using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Globalization;
using Common;

namespace Config.Entities
{
    /// <summary>
    /// Procedure: Test procedure definition (one per work order)...
    /// </summary>
    public class Procedure : IHasName, IHasItemNr
    {

        /// <summary>
        /// Local array of test instances. It is accessible only via
        /// UpdateTestInstances() and GetTestInstances(). The first function
        /// constructs new array of instances from the list Tests and the
        /// second simply returns the array constructed last time 
        /// </summary>
        private TestInstance[] testInstances;

        #region Virtual Properties
        /// <summary>
        /// Id
        /// </summary>
        public virtual int Id { get; protected set; }

        /// <summary>
        /// ItemNr
        /// <value>A const</value>
        /// </summary>
        public virtual int ItemNr { get; set; }

        /// <summary>
        /// Name: a key
        /// <value>A name</value>
        /// </summary>
        public virtual string Name { get; set; }

        /// <summary>
        /// procedure description (one line)
        /// </summary>
        public virtual string Description { get; set; }


        /// <summary>
        /// user name in the form surname_firstname
        /// </summary>
        public virtual string CreationUser { get; set; }

        /// <summary>
        /// creation date and time 
        /// </summary>
        public virtual DateTime CreationTime { get; set; }

        /// <summary>
        /// user name in the form surname_firstname
        /// </summary>
        public virtual string LastChgUser { get; set; }

        /// <summary>
        /// last modification date and time 
        /// </summary>
        public virtual DateTime LastChgTime { get; set; }

        /// <summary>
        /// detailed procedure description or description of changes in last retouch
        /// </summary>
        public virtual string LongDescription { get; set; }

        /// <summary>
        /// procedure state
        /// </summary>
        public virtual ProcedureState ProcedureState { get; set; }



        /// <summary>
        /// revision number of the current procedure
        /// </summary>
        public virtual int Revision { get; set; }

        /// <summary>
        /// id of procedure which was clonned to create the current procedure
        /// </summary>
        public virtual int PredecessorId { get; set; }

        /// <summary>
        /// true, if the procedure has been converted from different SW version
        /// </summary>
        public virtual bool ObtainedByCopy { get; set; }

        /// <summary>
        /// default value of watermeters installation (local or near meters) for all tests of the procedure
        /// </summary>
        public virtual MetersKind MetersKind { get; set; }


        /// <summary>
        /// serialize list of current watermeters identifications
        /// or null, if LocMTstays on for endtest
        /// </summary>
        public virtual string Watermeters { get; set; }


        /// <summary>
        /// procedure is protected: cannot be edited and new test cannot be started
        /// </summary>
        public virtual bool Protected { get; set; }

        /// <summary>
        /// procedure is completed: any uncompleted test does not complete a work order testing
        /// only a completed test is submitted
        /// works on iGM
        /// </summary>
        public virtual bool MustBeComplete { get; set; }

        /// <summary>
        /// disables manual controls of controlled modules, when value is true
        /// they are enabled otherwise, works only for iGM
        /// </summary>
        public virtual bool ManualCtrlDisabled { get; set; }

        /// <summary>
        /// equipment for manual or hand held data entry - manual, handheld
        /// </summary>
        public virtual string DataEntry { get; set; }

        /// <summary>
        /// a printer identification for results on paper
        /// </summary>
        public virtual string ResultsPrinter { get; set; }

        /// <summary>
        /// serialized list of file names for resultwriter: XML, html ... so on, opravit!
        /// semicolon is a separator; (in case of OGSystemC starts with Db/, MySQL/, CSV/ is possible)
        /// </summary>
        public virtual string ResultsWriter { get; set; }


        /// <summary>
        /// serialized triggers for eventOutput module - sdílet dočasnou paměť (non-persistent)
        /// pokud je desátý symbol tečka, pak je událost default
        /// </summary>
        public virtual string EventTriggers { get; set; }

        /// <summary>
        /// name of transition programs - called before any of procedure program runs - sdílet dočasnou paměť (non-persistent)
        /// </summary>
        public virtual string TransitionStart { get; set; }

        /// <summary>
        /// name of transition programs - called after any of procedure program runs - sdílet dočasnou paměť (non-persistent)
        /// </summary>
        public virtual string TransitionEnd { get; set; }

        /// <summary>
        /// name of procedure program which is used when testing with working pair (WM as measurement, WM not of std enough at DN - set 0 to ignore
        /// </summary>
        public virtual string AltProcName { get; set; }

        /// <summary>
        /// skips testing for  every  <see cref="AltProcPeriod"/>-th   work order identified by production volume; 0 - no skip
        /// sunbjectIX modulo AltProcPeriod == AltProcPeriod-1
        /// </summary>
        public virtual int AltProcPeriod { get; set; }


        /// <summary>
        /// OM nominal diameter [mm]
        /// </summary>
        public virtual float DN { get; set; }



        /// <summary>
        /// OM nominal flow [m^3/h]
        /// </summary>
        public virtual double Qn { get; set; }


        /// <summary>
        /// OM accuracy class - e.g. 2, 1.1
        /// </summary>
        public virtual string MClass { get; set; }


        /// <summary>
        ///  producer of watermeters
        ///  see Subject.WatermeterProducer
        /// </summary>
        public virtual string Producer { get; set; }


        /// <summary>
        /// List of parameters auxiliary to the procedure - (for instance environment temperature limits) keyed by the procedure
        /// </summary>
        public virtual IList<ComponentProcedure> MoreParams { get; set; }

        /// <summary>
        /// List of test definitons
        /// </summary>
        public virtual IList<Test> Tests { get; set; }


        /// <summary>
        /// returns tests with repetition && (testnr==IxZero||SubTest)
        /// </summary>
        /// <returns>list of regular tests</returns>
        public virtual IList<Test> RegularTests()
        {
            // Returns a new list each call, so adding to it or removing from it leaves Tests
            // untouched.
            IList<Test> its = new List<Test>();
            foreach (Test ti in Tests)
                if (ti.IsRegular())
                    its.Add(ti);
            return its;
        }
        #endregion
        #region Constructors

        /// <summary>
        /// default constructor is necessary for OR persistence;
        /// </summary>
        public Procedure()
        {
            // Both lists start empty rather than null, so Clone, Export and lookups can iterate
            // them on a fresh procedure.
            MoreParams = new List<ComponentProcedure>();
            Tests = new List<Test>();
            // Stays null until UpdateTestInstances runs, so GetTestInstances returns null before
            // then.
            testInstances = null;
            // The creation stamp is the current user and time; Import and Clone overwrite it with
            // the values from their source.
            CreationUser = Users.CurrentUser.UserName();
            CreationTime = DateTime.Now;
            LastChgUser = CreationUser;
            LastChgTime = CreationTime;
            // LocM is the default installation kind for a new procedure.
            MetersKind = MetersKind.LocM;
            Watermeters = String.Empty;
            Description = String.Empty;
            LongDescription = String.Empty;
            DN = 0.0F;
            Qn = 0.0;
            MClass = String.Empty;
            Producer = String.Empty;
        }


        /// <summary>
        /// constructor filling the public attributes
        /// </summary>
        /// <param name="name">built-in constant</param>
        /// <param name="itemNr">constant assigned to any procedure</param>
        public Procedure(string name, int itemNr)
            : this()
        {
            // Only name and order are set here; the other fields keep the defaults from the
            // default constructor.
            Name = name;
            ItemNr = itemNr;
        }
        #endregion

        #region complex operations

        /// <summary>
        /// regenerates new list of test instances
        /// </summary>
        /// <param name="loopStartNames">control loop names; lOOPSTART_TEST, for instance</param>
        /// <param name="loopEndNames">control loop names; lOOPEND_TEST, for instance</param>
        /// <param name="autoTests">names of tests assigned to Sampling automatic routine, maybe null</param>
        /// <returns>array of test instances to be proccessed by the procedure</returns>
        /// <remarks>results are identical with those of CTrTaskSC::updateTests
        ///          additional instances for loops inserted
        ///          automat tests extracted</remarks>
        public virtual TestInstance[] UpdateTestInstances(IList<string> loopStartNames, IList<string> loopEndNames, IList<string> autoTests = null)
        {
            List<TestInstance> tis = new List<TestInstance>();

            // A null Tests list gives an empty array rather than an exception.
            if (Tests != null)
            {
                int i = 0;
                while (i < Tests.Count)
                {
                    // Tests outside loop brackets are expanded by their own repeat count. A test
                    // with Repeats 0 or less gives no instances.
                    if (!loopStartNames.Contains(Tests[i].Method) && !loopEndNames.Contains(Tests[i].Method))
                    {   // standard test (without automat loop brackets)
                        // k runs from 1 up to Repeats inclusive, so repetition numbers are
                        // 1-based; Repeats 3 gives instances 1, 2 and 3.
                        for (int k = 1; !(k > Tests[i].Repeats); ++k)
                            // if not regular test - do nothing, just skip it 
                            if (Tests[i].BelongsTo(autoTests))
                                tis.Add(new TestInstance(Tests[i], k));
                    }
                    else if (loopStartNames.Contains(Tests[i].Method))
                    {   // loop start test
                        // The loop-start test supplies the repeat count for the whole loop body.
                        int repeats = Tests[i].Repeats;
                        List<Test> subTests = new List<Test>();
                        // hunt for the end of the loop and store tests staying inbetween 
                        // if belongs to autoTest  (in fact put on top of this in the future version)
                        // for any other meaning of autoTest it could be impossible to store it in the autoTest table
                        // thus it keeps undeleted, but lost and inactive
                        ++i; // go to the first test in the loop
                        // Scans to the matching loop end, or to the end of the list if none
                        // exists; the loop end itself is skipped by the ++i after this block.
                        while (i < Tests.Count && !loopEndNames.Contains(Tests[i].Method))
                        {   // entering the loop body: start brackets must be excluded
                            // Only body tests with the same repeat count as the loop start are
                            // taken; the others inside the brackets are dropped from the
                            // instances. A nested start bracket is also excluded.
                            if (Tests[i].Repeats == repeats && !loopStartNames.Contains(Tests[i].Method))
                            {   // ... they should not be stored in OGSystem::startupTest
                                if (Tests[i].BelongsTo(autoTests))
                                    subTests.Add(Tests[i]);
                            }
                            ++i;
                        }
                        // Repetition is outermost: with body A, B and 2 repeats the order is A1,
                        // B1, A2, B2.
                        for (int k = 1; !(k > repeats); ++k)
                        {   // place stored inside loop tests in definition order
                            foreach (Test t in subTests)
                                // assert: if current test is a loop bracket then they are  not stored in subtests
                                tis.Add(new TestInstance(t, k));
                        }
                    }
                    // loop end test - reached from above only - tested sequence is ill-defined
                    ++i;
                }// while   i< Tests.Count
            }// if (Tests != null)
            // Cached, so GetTestInstances returns this same array until the next update.
            testInstances = tis.ToArray();
            return testInstances;
        }

        /// <summary>
        /// gets copy of local array of test instances
        /// </summary>
        /// <returns>instances</returns>
        public virtual TestInstance[] GetTestInstances()
        {
            // Returns the cached array itself, not a copy, so changing its elements changes the
            // cache. It is null until UpdateTestInstances has run.
            return testInstances;
        }





        /// <summary>
        /// creates a new entity of the same content
        /// like clone or xerox
        /// </summary>
        /// <returns>copy of actual entity with protected attributes cloned too</returns>
        public virtual Procedure Clone()
        {
            // The new procedure starts with fresh empty lists; MoreParams and Tests are refilled
            // below with copies.
            Procedure p = new Procedure();
            p.ItemNr = ItemNr;
            p.Name = Name;
            p.Description = Description;
            p.CreationUser = CreationUser;
            p.CreationTime = CreationTime;
            p.LastChgUser = LastChgUser;
            p.LastChgTime = LastChgTime;
            p.LongDescription = LongDescription;
            p.ProcedureState = ProcedureState;
            p.Revision = Revision;
            // The copy's predecessor is the source's Id, not the source's own PredecessorId; the
            // new Id stays unset until saved.
            p.PredecessorId = Id;
            p.ObtainedByCopy = ObtainedByCopy;
            p.MetersKind = MetersKind;
            p.Watermeters = Watermeters;
            p.Protected = Protected;
            p.MustBeComplete = MustBeComplete;
            p.ManualCtrlDisabled = ManualCtrlDisabled;
            p.DataEntry = DataEntry;
            p.ResultsPrinter = ResultsPrinter;
            p.ResultsWriter = ResultsWriter;
            p.EventTriggers = EventTriggers;
            p.TransitionStart = TransitionStart;
            p.TransitionEnd = TransitionEnd;
            p.AltProcName = AltProcName;
            p.AltProcPeriod = AltProcPeriod;
            p.DN = DN;
            p.Qn = Qn;
            p.MClass = MClass;
            p.Producer = Producer;
            foreach (ComponentProcedure cp in MoreParams)
            {
                // Each parameter is cloned with the new procedure as its owner, so the copy does
                // not point back to the source.
                p.MoreParams.Add(cp.Clone(p));
            }
            foreach (Test t in Tests)
            {
                p.Tests.Add(t.Clone());
            }
            return p;
        }


        /// <summary>
        /// dump file in the plain text format (for data exchange between sites)  -  inverse operation to Import
        /// </summary>
        /// <param name="output">output stream</param>
        /// <remarks>identical with CA_procedureSC::exportFile</remarks>
        public virtual void Export(StreamWriter output)
        {
            // The line order here must match Import and Compare line for line; adding a field
            // means changing all three.
            output.WriteLine(ItemNr.ToString(CultureInfo.InvariantCulture));
            output.WriteLine(Name);
            output.WriteLine(Description);
            output.WriteLine(CreationUser);
            // The invariant culture makes the date text readable by Import on a machine with a
            // different locale.
            output.WriteLine(CreationTime.ToString(CultureInfo.InvariantCulture));
            output.WriteLine(LastChgUser);
            output.WriteLine(LastChgTime.ToString(CultureInfo.InvariantCulture));
            // Written as the enum name; Import matches it against the same names.
            output.WriteLine(MetersKind.ToString());
            output.WriteLine(Watermeters);
            output.WriteLine(Protected.ToString());
            output.WriteLine(MustBeComplete.ToString());
            output.WriteLine(ManualCtrlDisabled.ToString());
            output.WriteLine(DataEntry);
            output.WriteLine(ResultsPrinter);
            output.WriteLine(ResultsWriter);
            output.WriteLine(EventTriggers);
            output.WriteLine(TransitionStart);
            output.WriteLine(TransitionEnd);
            // Revision, the DN/Qn/class fields and the alternative-procedure fields are not
            // exported, so they are lost in an export-import round trip.
            foreach (ComponentProcedure cma in MoreParams)
            {
                cma.Export(output);
            }
            // The blank line ends the parameter section; ComponentProcedure.Import returning null
            // on it is what stops the import loop.
            output.WriteLine();
            foreach (Test tst in Tests)
            {
                tst.Export(output);
            }
            // The blank line ends the test section.
            output.WriteLine();
            // Closes the writer, and with it the underlying stream; the caller cannot write any
            // more after this call.
            output.Close();
        }


        /// <summary>
        /// loads the procedure from a text file prepared by export
        /// </summary>
        /// <param name="input">input file</param>
        /// <returns>procedure read</returns>
        public static Procedure Import(StreamReader input)
        {
            // The creation defaults from the constructor are overwritten by the values read from
            // the file.
            Procedure p = new Procedure();
            // A missing or malformed line throws here, or in any of the later Parse calls, and no
            // partial procedure is returned.
            p.ItemNr = int.Parse(input.ReadLine(), CultureInfo.InvariantCulture);
            p.Name = input.ReadLine();
            p.Description = input.ReadLine();
            p.CreationUser = input.ReadLine();
            p.CreationTime = DateTime.Parse(input.ReadLine(), CultureInfo.InvariantCulture);
            p.LastChgUser = input.ReadLine();
            p.LastChgTime = DateTime.Parse(input.ReadLine(), CultureInfo.InvariantCulture);
            string metersKind = input.ReadLine();
            // Any text other than LocM or NearM, an empty line included, becomes LocMontN. A
            // missing line, which reads as null, throws.
            p.MetersKind = metersKind.Equals(MetersKind.LocM.ToString()) ? MetersKind.LocM : metersKind.Equals(MetersKind.NearM.ToString()) ? MetersKind.NearM : MetersKind.LocMontN;
            p.Watermeters = input.ReadLine();
            // bool.Parse accepts the True and False text written by Export.
            p.Protected = bool.Parse(input.ReadLine());
            p.MustBeComplete = bool.Parse(input.ReadLine());
            p.ManualCtrlDisabled = bool.Parse(input.ReadLine());
            p.DataEntry = input.ReadLine();
            p.ResultsPrinter = input.ReadLine();
            p.ResultsWriter = input.ReadLine();
            p.EventTriggers = input.ReadLine();
            p.TransitionStart = input.ReadLine();
            p.TransitionEnd = input.ReadLine();

            // read aux parameters from the file
            while (true)
            {
                // Reads parameter records until the blank separator line written by Export.
                ComponentProcedure cmp = ComponentProcedure.Import(input, p);
                if (cmp == null) { break; }
                p.MoreParams.Add(cmp);
            }

            // read tests from the file
            while (true)
            {
                // Reads test records until the blank line that ends the file section.
                Test t = Test.Import(input, p);
                if (t == null) { break; }
                p.Tests.Add(t);
            }   // while-true
            return p;
        }


        /// <summary>
        /// compares the text file <code>inp</code> with the current procedure 
        /// </summary>
        /// <param name="inp">input file</param>
        /// <returns>input file test</returns>
        /// <remarks>reads input file!</remarks>
        /// <example>Use it for comparison of the installed procedures with those designed for new software version 
        /// before really installing new version. "OGSystem Manual.doc" - appendix B - examples of a2.prc</example>
        public virtual string Compare(StreamReader inp)
        {
            StringBuilder comparison = new StringBuilder();
            // The first line, the item number, is read and discarded.
            string line = inp.ReadLine();
            // The item number is not compared, so a file that differs from this procedure only in
            // item number reports no difference.
            line = inp.ReadLine();      // C group       is filtered away
            if (line != this.Name)
            {
                comparison.AppendFormat("{0} = {1}\r\n (in the file {2})\r\n", "Name", this.Name, line);
            }
            line = inp.ReadLine();
            if (line != (this.Description ?? ""))
            {
                comparison.AppendFormat("{0} = {1}\r\n (in the file {2})\r\n", "Description", this.Description, line);
            }
            // The creator, the creation time, the last user and the last change time are read only
            // to stay in step with the file layout; they are never compared.
            line = inp.ReadLine();
            line = inp.ReadLine();  // value filtered away
            line = inp.ReadLine();
            line = inp.ReadLine();  // value filtered away
            line = inp.ReadLine();

            // The enum name is compared as text, the same form Export writes.
            if (line != this.MetersKind.ToString())
            {
                comparison.AppendFormat("{0} = {1}\r\n (in the file {2})\r\n", "MetersKind", this.MetersKind, line);
            }
            line = inp.ReadLine();
            if (line != (this.Watermeters ?? ""))
            {
                comparison.AppendFormat("{0} = {1}\r\n (in the file {2})\r\n", "Watermeters", this.Watermeters, line);
            }
            line = inp.ReadLine();
            // The booleans are compared as their True and False text, the same form Export writes.
            if (line != this.Protected.ToString())
            {
                comparison.AppendFormat("{0} = {1}\r\n (in the file {2})\r\n", "Protected", this.Protected, line);
            }
            line = inp.ReadLine();
            if (line != this.MustBeComplete.ToString())
            {
                comparison.AppendFormat("{0} = {1}\r\n (in the file {2})\r\n", "MustBeComplete", this.MustBeComplete, line);
            }
            line = inp.ReadLine();
            if (line != this.ManualCtrlDisabled.ToString())
            {
                comparison.AppendFormat("{0} = {1}\r\n (in the file {2})\r\n", "ManualCtrlDisabled", this.ManualCtrlDisabled, line);
            }
            line = inp.ReadLine();
            if (line != (this.DataEntry ?? ""))
            {
                comparison.AppendFormat("{0} = {1}\r\n (in the file {2})\r\n", "DataEntry", this.DataEntry, line);
            }
            line = inp.ReadLine();
            if (line != (this.ResultsPrinter ?? ""))
            {
                comparison.AppendFormat("{0} = {1}\r\n (in the file {2})\r\n", "ResultsPrinter", this.ResultsPrinter, line);
            }
            line = inp.ReadLine();
            if (line != (this.ResultsWriter ?? ""))
            {
                comparison.AppendFormat("{0} = {1}\r\n (in the file {2})\r\n", "ResultsWriter", this.ResultsWriter, line);
            }
            line = inp.ReadLine();
            if (line != (this.EventTriggers ?? ""))
            {
                comparison.AppendFormat("{0} = {1}\r\n (in the file {2})\r\n", "EventTriggers", this.EventTriggers, line);
            }
            line = inp.ReadLine();
            if (line != (this.TransitionStart ?? ""))
            {
                comparison.AppendFormat("{0} = {1}\r\n (in the file {2})\r\n", "TransitionStart", this.TransitionStart, line);
            }
            line = inp.ReadLine();
            if (line != (this.TransitionEnd ?? ""))
            {
                comparison.AppendFormat("{0} = {1}\r\n (in the file {2})\r\n", "TransitionEnd", this.TransitionEnd, line);
            }


            // read aux parameters from the file
            while (true)
            {
                // The parameters are only consumed, with no owner, so they are not compared. The
                // tests that follow are not read at all, and the stream stays in the middle of the
                // file.
                ComponentProcedure cmp = ComponentProcedure.Import(inp, null);
                if (cmp == null) { break; }
            }

            // An empty string means no difference was found in the compared header fields.
            return comparison.ToString();
        }


        /// <summary>
        /// get <see cref="ComponentProcedure"/> identified by its material component name
        /// </summary>
        /// <param name="cmpntName">name of MC as a key in <see cref="ComponentProcedure"/></param>
        /// <returns>ComponentProcedure having the argumented key or null</returns>
        public virtual ComponentProcedure GetProcedureParamsEntity(string cmpntName)
        {
            foreach (ComponentProcedure p in MoreParams)
            {
                // The first match is returned; a duplicate component name after it is never
                // reached.
                if (p.CmpntName == cmpntName) return p;
            }
            return null;
        }

        /// <summary>
        /// returns the test governed by a name for reports or other instruction
        /// </summary>
        /// <param name="expandedTestName">test name with index or repetition index</param>
        /// <param name="testIx">output test index</param>
        /// <param name="repetNr">output test repetition</param>
        /// <returns>required test or null</returns>
        public virtual Test GetTest(string expandedTestName, out int testIx, out int repetNr)
        {
            // The plain name is tried before the expanded names, and the first test that matches
            // wins.
            for (int i = 0; i < this.Tests.Count; i++)
            {
                Test t = Tests[i];
                if (t.Name.Equals(expandedTestName))
                {
                    testIx = i;
                    // A plain-name match counts as repetition 1.
                    repetNr = 1;
                    return t;
                }
                // Repetitions are 1-based, up to Repeats inclusive, matching the numbering in
                // UpdateTestInstances.
                for (int j = 1; j <= t.Repeats; j++)
                {
                    if (t.GetExpandedTestName(j).Equals(expandedTestName))
                    {
                        testIx = i;
                        repetNr = j;
                        return t;
                    }
                }
            }
            // On no match the outputs are set to 0 and 1, so callers must check the null return
            // rather than the index.
            testIx = 0;
            repetNr = 1;
            return null;
        }


        public override string ToString()
        {
            // For example "P1, rev.3".
            return String.Format("{0}, rev.{1}", Name, Revision);
        }
        #endregion
    }
}
