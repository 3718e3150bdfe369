using System;
using Config.Entities;
using Dirichlet.Numerics;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.ControlBoard
{
    /// <summary>
    /// Control board activities
    /// </summary>
    public enum Activity
    {
        [Common.Description("Idle")]
        Idle,                   // Idle
        [Common.Description("Setting flow")]
        SettingFlow,            // Setting flow
        [Common.Description("Flying start/stop test")]
        FlyingStartStopTest,    // Performing flying start/stop test
        [Common.Description("Flying start/stop test with div.")]
        FlyingStartStopTestWithDiverter,    // Performing flying start/stop test with diverter transition test
        [Common.Description("Standing start/stop test")]
        StandingStartStopTest,  // Performing standing start/stop test
        [Common.Description("Test completed")]
        TestCompleted,          // Waiting for UI to index the next weigh station
        /// <summary>
        /// Count must stay last because it equals the number of activities.
        /// </summary>
        Count                   // Number of activities
    }

    /// <summary>
    /// Control board width valve outputs
    /// </summary>
    public interface IControlBoard : IDevice, IValveControl
    {
        /// <summary>
        /// Specify valves to be inverted: True -> 0V, Power on myUnit, False -> 9V, Power off myUnit
        /// </summary>
        /// <param name="valvesToInvert"></param>
        void SpecifyInvertedValves(UInt128 valvesToInvert);

        /// <summary>
        /// Clear data of the last measurement
        /// </summary>
        void ClearProcessValues();

        /// <summary>
        /// Return current status
        /// </summary>
        /// <returns></returns>
        Activity Activity { get; }

        /// <summary>
        /// Set current status
        /// </summary>
        /// <param name="a"></param>
        void SetActivity(Activity a);

        /// <summary>
        /// Route that has been set to valves
        /// </summary>
        UInt128 Route { get; }

        /// <summary>
        /// Read digital input values
        /// </summary>
        ulong DigitalInputs { get; }

        /// <summary>
        /// Return flowmeter Id
        /// </summary>
        /// <returns></returns>
        int FlowmeterId { get; }

        /// <summary>
        /// Ask driver of measured reference frequency
        /// </summary>
        /// <returns></returns>
        double RefFrequency { get; }

        /// <summary>
        /// Read time measured and scaled in ms used by standing and flying start stop test
        /// </summary>
        double TestTime { get; }

        /// <summary>
        /// Read time measured and scaled in ms used by mass measurement
        /// </summary>
        /// <param name="wmNr1"></param>
        /// <returns></returns>
        double TestTimeWM(int wmNr1);

        /// <summary>
        /// Read reference pulses count used by standing and flying start stop test
        /// </summary>
        int RefPulses { get; }

        /// <summary>
        /// Read reference pulses count used by mass measurement
        /// </summary>
        /// <param name="wmNr1"></param>
        /// <returns></returns>
        int RefPulsesWM(int wmNr1);

        /// <summary>
        /// Read pulses count used by mass measurement
        /// </summary>
        /// <param name="wmNr1"></param>
        /// <returns>Pulses count</returns>
        int PulsesWM(int wmNr1);

        /// <summary>
        /// Return Valve Open/Close time in ms
        /// </summary>
        float ValveOpenCloseTime { get; }

        /// <summary>
        /// Valves and other devices in current path
        /// </summary>
        OutputPath Devices { get; set; }

        /// <summary>
        /// Operation to set flow
        /// </summary>
        /// <param name="qFrom">Qmax</param>
        /// <param name="qTo">Qmin</param>
        /// <param name="measuredFlow">Flow measured (result will be placed here)</param>
        /// <param name="timeout">Timeout for the operation</param>
        /// <returns>Operation</returns>
        IOperation SetFlowOp(double qFrom, double qTo, DoubleBox measuredFlow, int timeout);

        /// <summary>
        /// Operation to set flow
        /// </summary>
        /// <param name="qFrom">Qmax</param>
        /// <param name="qTo">Qmin</param>
        /// <param name="measuredFlow">Flow measured (result will be placed here)</param>
        /// <param name="timeout">Timeout for the operation</param>
        /// <param name="delay">Delay [100 ms] raw data</param>
        /// <returns>Operation</returns>
        IOperation SetFlowOp(double qFrom, double qTo, DoubleBox measuredFlow, int timeout, int delay);

        /// <summary>
        /// Operation to stop flow regulation started by SetFlowOp
        /// </summary>
        /// <returns></returns>
        IOperation StopFlowRegulationOp();

        /// <summary>
        /// Operation starting standing flow measurement synchronized by an event clock
        /// </summary>
        /// <param name="test">Test database entry</param>
        /// <param name="pulsesCount">Number of event clock pulses (pulse period/2 is ^2 multiple of event clock) used for this measurement</param>
        /// <param name="withDiverter">Start pulse is generated when digital input signal from diverter rises after RV opens</param>
        IOperation StandingStartStopTestOp(Test test, int pulsesCount, bool withDiverter);

        /// <summary>
        /// Operation to close flow meter if driver is able to measure total pulses
        /// No pulses from mloSetFlow_SDA44-256 flowmeter (F256 ~ 85.34 Hz)
        /// </summary>
        /// <returns></returns>
        IOperation QueryMeasurementEndOp();

        /// <summary>
        /// Stop flow regulation, set output valves and regulation valve according flow path
        /// </summary>
        /// <param name="isFromUI">Call was initiated from UI or from another driver</param>
        /// 
        /// <param name="regVId">Regulation valve Id - Input parameter!\n
        /// Ignored if not RegulationValve</param>
        /// 
        void StopFlowControl(Boolean isFromUI, int regVId);

        /// <summary>
        /// Stop current activity, set rig to idle state
        /// </summary>
        /// <param name="isFromUI">Call was initiated from UI or from another driver</param>
        /// 
        void StopAll(Boolean isFromUI);
    }
    
    /// <summary>
    /// Advanced control board
    /// </summary>
    public interface IAdvancedControlBoard : IControlBoard
    {
        /// <summary>
        /// Operation to measure div. transition + flowmeter timing
        /// </summary>
        /// <param name="test">Test database entry</param>
        /// <param name="qFrom">Qmax</param>
        /// <param name="qTo">Qmin</param>
        /// <param name="pulsesCount">Number of event clockpulses used for this measurement</param>
        /// <param name="withDiverter">Perform div. transition test</param>
        /// <param name="isDelayedStart">Waiting by asserting digital signal from diverter to rise</param>
        /// <param name="isProlonged">Data processing is finished in prolonged session</param>
        /// <param name="massPulsesCount">Number of water meter pulses</param>
        /// <param name="readDivTransition">Read div. transition status buffer</param>
        /// <param name="divStartPlotter">Plotter of div. transition start signature</param>
        /// <param name="divStopPlotter">Plotter of div. transition stop signature</param>
        IOperation FlyingStartStopTestOp(Test test, double qFrom, double qTo, int pulsesCount, bool withDiverter, bool isDelayedStart, bool isProlonged, int massPulsesCount, bool readDivTransition, Statistics divStartPlotter, Statistics divStopPlotter);
    }
}
