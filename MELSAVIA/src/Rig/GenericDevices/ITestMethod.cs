using System.Collections.Generic;
using Common;
using MELSAVIA.Rig.Generic;
using Results.Entities;
using Config.Entities;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface ITestMethod : IComponent
    {
        /// <summary>
        /// Check if procedure can test given meters
        /// </summary>
        /// <param name="meters">Meters types</param>
        bool CanTest(MetersKind meters);

        /// <summary>
        /// Checks the devices on the output path. When it returns false, message explains why.
        /// </summary>
        bool CheckDeviceCaps(Test test, OutputPath devices, out string message);

        bool DoTransitions();

        /// <summary>
        /// Returns the events that signal the end of the test.
        /// </summary>
        IList<Event> Execute(Test test, int repetitionNr, bool isLastRepetition);
    }

    /// <summary>
    /// If the test methods creates two passes from one test
    /// the files with results should be sorted and
    /// produced as the last one in each sequence of "Ex2"
    /// test methods implementing this interface
    /// </summary>
    public interface ITestMethodWith2ndPass : ITestMethod
    {
        /// <summary>
        /// Data from the first pass. It is passed back to Execute2ndPass to build the second pass.
        /// </summary>
        object IntermediateData { get; }

        IList<Event> Execute2ndPass(Test test, int repetNr, object IntermediateData);
    }
}
