using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Imaging;

using log4net;

using Common;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.TestMethods.RoiDetection 
{
    /// <summary>
    /// TestMethod implementation for execution of ROI detection test.
    /// </summary>
    public class RoiDetection : ComponentBase, ITestMethod
    {
        /// <summary>
        /// Uses the config's own ToString(int) overload, so the text reads like
        /// "RoiDetection(Name=...)"; the int argument is not used there.
        /// </summary>
        public override string ToString()
        {
            return String.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        /// <summary>
        /// Determines if given measurement may be performed with this test method.
        /// </summary>
        /// <param name="meters">Instruments iteration</param>
        /// <returns>true - this measurement may be performed with instruments in this iteration; fase - otherwise</returns>
        public bool CanTest(MetersKind meters)
        {
            // Accepts every instrument iteration, so this step is never filtered out by meter
            // kind.
            return true;
        }

        /// <summary>
        /// Determines if component performs transitions between test devices.
        /// </summary>
        /// <returns>true - if test method performs transitions, false - otherwise</returns>
        public bool DoTransitions()
        {
            return true;
        }

        /// <summary>
        /// Check the requirement of the test method for the specified devices.
        /// </summary>
        public bool CheckDeviceCaps(Config.Entities.Test test, OutputPath devices, out string message)
        {
            message = String.Format("{0}: CheckDeviceCaps() is not implemented yet", Name);
            return false; 
        }
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="RoiDetection"/> class with the specified name and parameters.
        /// </summary>
        /// <param name="cfg"><see cref="IComponentCfg"/> value designating .</param>
        public RoiDetection() { }
        /// <summary>
        /// Logs the component description once per configured instance, at warning level so it
        /// shows with default log settings.
        /// </summary>
        public RoiDetection(IComponentCfg cfg) : base (cfg) { log.Warn(ToString()); }
        public override void Initialize()
        {

        }

        #endregion // Constructor

        #region Execution
        /// <summary>
        /// Executes ROI detection test.
        /// </summary>
        /// <param name="test">The test specification.</param>
        /// <param name="repetNr">The repetition number.</param>
        /// <param name="isLastRepetition">true if this is the last repetition.</param>
        /// <returns>An <see cref="IList"/> of events that may be fired by test.</returns>
        public System.Collections.Generic.IList<Event> Execute(Config.Entities.Test test, int repetNr, bool isLastRepetition)
        {
            // Stays null when no registered component is a camera display; the sequence then
            // receives null.
            ICameraDisplay cameraDisplay = null;
            // Takes the first camera display in component order; any further displays are ignored.
            foreach (IComponent component in StateMachine.Components)
            {
                if (component is ICameraDisplay)
                {
                    cameraDisplay = component as ICameraDisplay;
                    break;
                }
            }
            // A new sequence object is created for every repetition, so no state carries over
            // between repetitions.
            return new RoiDetectionSeq().Execute(test, cameraDisplay, repetNr, isLastRepetition);


        }

        #endregion // Execution

        #region Class data

        /// <summary>
        /// Logger is keyed by the declaring type, so messages appear under this class's full name.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        #endregion // Class data
    } // RoiDetection

} // MELSAVIA.RoiDetection
