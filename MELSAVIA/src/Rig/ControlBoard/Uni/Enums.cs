using System;

namespace MELSAVIA.Rig.ControlBoard.Uni
{
    /// <summary>
    /// Commands of ControlBoard
    /// </summary>
    public enum Command : byte
    {
        None = 0,
        Start = 1,
        Stop = 2,

        GetDiverterTransitionData = 0x04,
        GetScopeAnalyzerData      = 0x07,
        ResetScopeAnalyzer        = 0x08,
        GetSwitchCounterData      = 0x09,

        ProlongedFlag = 16,
        /// <summary>
        /// Values 16 and 255 fall outside the low command codes; Command is a byte, so 255 is its
        /// highest value.
        /// </summary>
        DelayStartOrStop = 255
    }

    /// <summary>
    /// Action ID
    /// </summary>
    public enum ActionID : int
    {
        /// <summary>Used by RequestDataOnly to distinguish between a valid and an invalid firmware version</summary>
        RequestDataOnly = 0,

        /// <summary>Attributes in cfg1 - ControlBoard::Cmnd::AttrsOutputValvesCfg1\n
        /// FC ActionID::ChangeRoute
        /// </summary>
        ChangeRoute = 0x1,

        /// <summary>Attributes in cfg0 - ControlBoard::Cmnd::AttrsOutputValvesCfg0\n
        /// FC ActionID::MeasureFlow
        /// </summary>
        MeasureFlow = 0x2,


        /// <summary>Attributes in cfg0 - ControlBoard::Cmnd::AttrsOutputValvesCfg0\n
        /// FC ActionID::SetFlow
        /// </summary>
        SetFlow = 0x4,

        /// <summary>Attributes in cfg0 - ControlBoard::Cmnd::AttrsOutputValvesCfg0\n
        /// FC ActionID::StartTest
        /// </summary>
        StartTest = 0x8,

        /// <summary>Attributes in flags - ControlBoard::Cmnd::AttrsOutputValvesRest\n
        /// This action goes beyond SetFlow and StartTest\n
        /// FC actionID::Stop
        /// </summary>
        Stop = 0x10,

        /// <summary>Attributes in flags - ControlBoard::Cmnd::Flags
        /// written to Flags as a byte of RIPdi_DO.ChSet[0..3]\n
        /// </summary> FC ActionID::RegVlvIncrMove
        RegVlvIncrMove = 0x20,


        /// <summary>Change current regulation valve and wait for it to reach set position.\n
        /// Before new change, available delta position are [-800, 0, 800].\n
        /// It is reset when mloStop_StopDevs.All is sent or a new session starts.
        /// </summary>  FC ActionID::RegVlvMoveToPos
        RegVlvMoveToPos = 0x40,

        /// <summary>FC ActionID::RegVlvStop</summary>
        RegVlvStop = 0x80,

        /// <summary>Switch diverter in two flowmeters method.
        /// FC ActionID::SwitchDiverter</summary>
        SwitchDiverter = 0x100,

        /// <summary>Place a "marker"/"counter" token to the event clock queue
        /// when driver arrives on the indicated position [0, 16386].\n
        /// UDPateCnfgParam_ByteArray flag ByteArrayId::DelayCounter must be sent in cfg1 as well.\n
        /// FC ActionID::DelayStartOrStop
        /// </summary>
        DelayStartOrStop = 0x200,

        /// <summary>Ask driver to read Diverter Transition Buffer\n
        /// ControlBoard::Cmnd::NumOfRecords\n
        /// Driver has 30 ms to copy answer buffer, replace Command.None and trigger ECLK1\n
        /// FC ActionID::GetDiverterTransitionData
        /// </summary>
        GetDiverterTransitionData = 0x400,

        /// <summary>AD card measurement of pressure/temperature\n
        /// FC ActionID::GetScopeAnalyzerData
        /// </summary>
        GetScopeAnalyzerData = 0x800,

        /// <summary>FC ActionID::ResetScopeAnalyzer
        /// </summary>
        ResetScopeAnalyzer = 0x1000,

        /// <summary>Switch pulse count in two flowmeters method.\n
        /// Driver has 30 ms to copy answer buffer, replace Command.None and trigger ECLK1\n
        /// FC ActionID::GetSwitchCounterData</summary>
        GetSwitchCounterData = 0x2000,
    }

    /// <summary>
    /// Start params
    /// </summary>
    public enum StartParam : byte
    {
        /// <summary>
        /// The low three bits are a field with values 0 to 7, not one flag, so mask with EtalonMask
        /// before comparing.
        /// </summary>
        EtalonMask = 0x07,
        DiverterStart = 0x08,
        SynchroMethod = 0x10,
        DirectGateStart = 0x20,
        StartStopMethod = 0x40,
        CalibrationMode = 0x80
    }

    /// <summary>
    /// Stop devices
    /// </summary>
    public enum StopDevs : byte
    {
        None = 0,
        Reference = 1,
        Diverter = 2,
        GatePulse = 8,
        TimeMeasurement = 16,
        BypassDevCoupled2Div = 32,
        RegValveRegulation = 128,
        /// <summary>
        /// All is 155 = 1 + 2 + 8 + 16 + 128, the OR of every stop flag except BypassDevCoupled2Div
        /// (32).
        /// </summary>
        All = 155
    };

    /// <summary>
    /// ControlBoard state of status processing
    /// </summary>
    public enum Poz
    {
        /// <summary>
        /// These are byte offsets into the status reply, so their order and values must not change.
        /// </summary>
        State = 5,              // 5, ControlBoard::State = 0 (SB1: Driver is in reset state or control board system doesn't respond), port
        Vyst = 10,              // 10, pNowActions->pCnfg->pVstpn->Vyst, cached ControlBoard::Result::Vyst
        SDA2 = 18,              // 18, SDA_B0 | ((ControlBoard::Result::SDA2 & 0x0F) << 1 | SDA_B1)
        Vst = 20,               // 20, pNowActions->pCnfg->pVstpn->Vst, cached ControlBoard::Result::Vst
        Analogy = 25,           // 25, drvStat->AnalogCydaren, prog drivers, progRegulEllipse, progRegulFc
        Groch = 57,             // 57, value of digital input signal from diverter
        Et1 = 73,               // 73, event clock #0, RIPdi.CntVal_R.SwCnt[0]
        EtK = 76,               // 76, event clock #3, RIPdi.CntVal_R.SwCnt[3]
        spare1 = 79,            // 79, 3 CRC bytes maybe?
        Stat5 = 80,             // 80, 0
        Stat6 = 81,             // 81, 1
        spare2 = 82,            // 82, reserved, pNowActions->pCnfg->pVstpn->stat->... solved from coax mode -> cached ControlBoard::Result::ResultPackOfBits (Stat::Poz5FromFcStr)
        RVs = 83,               // 83, pNowActions->pCnfg->pVstpn->stat->RVBusy, SendWithTimestamp, coax values
        CT1 = 91,               // 91, RIPdi.CntVal_R.HWctrST1
        CTR1 = 211,             // 211, CntR1 value of pulses measured by counter #0
        Ttime = 251,            // 251, mloReadCounters_Tmeasure, port + 246 + 10 byte ASCII with time measurent progress (~ 20 + progress * 185)
        SDA = 255,              // 255, SDA + 254 -> A_Val_L/H, pNowActions->pCnfg->pVstpn->stat->SDA
        spare3 = 257,           // 257, reserved, dne574, product 179
        Per1 = 258,             // 258, RIPdi.CntVal_R.HworkPer1 solved as pNowActions->pCnfg->pVstpn->stat->Per1
        Per2 = 262,             // 262, RIPdi.CntVal_R.HworkPer2 solved as pNowActions->pCnfg->pVstpn->stat->Per2
        Per3 = 266,             // 266, RIPdi.CntVal_R.HworkPer3 solved as pNowActions->pCnfg->pVstpn->stat->Per3
        CasKl = 271,            // 271, length/4, RIPdi.DI_R.RetLen = timeout counter increment between ADC refresh, mloReadCounters_DigitsCheckSum
        spare4 = 272,           // 272, reserved, spare
        Chyb485 = 273,          // 273, RIPdi.DI_R.Err485
        Tim2 = 274,             // 274, timeout count counted during reading, HwTimeoutCnt
        CasKoh = 278,           // 278, summary timeout counter
        ETX2 = 294,             // 294, ETX3=2 (RIP has more it seems only devices.js accepts that they are used at least just to retrieve ETX at the last position number (ETX50 when RIP written to the end))
        ETX3 = 297              // 297
    };
}
