using NHibernate.Cfg;

namespace MELSAVIA.UiBridge
{
    /// <summary>
    /// Commands from the UI to the bench; Drain and StopDraining each come in one value per tank.
    /// </summary>
    public enum UI2BenchCmd
    {
        None, ReloadBatch, ReloadAndFixBatch,
        StartTest, StartQ1, StartQ2, StartQ3, StartCycle, Stop,
        PurgeBegin, PurgeEnd, DrainTank1, DrainTank2, DrainTank3, StopDrainingTank1, StopDrainingTank2, StopDrainingTank3, Break, RestoreSession, ResetResults,
        AcceptResults, 
        Shutdown, SensitivityTest,
        CameraTest,
        B1, B2, B3, Custom,
        Next,
        /// <summary>
        /// A click on a highlighted (draining) drain button: the draining is ended.
        /// </summary>
        FullyDrainTank1 = StopDrainingTank1, FullyDrainTank2 = StopDrainingTank2, FullyDrainTank3 = StopDrainingTank3
    }
 
    /// <summary>
    /// Bit flags of UI element states, combined with OR; each value is a single bit.
    /// </summary>
    public enum ButtonsEtc {
            None                    =0x00000000, ProcedureCmbBoxEn      =0x00000001, TestCmbBoxEn       =0x00000002, StopBtnEn          =0x00000004, 
                                                                                                        StartTestBtnsEn     =0x00000008, StartCycleBtnEn        =0x00000010, PurgeBeginBtnEn    =0x00000020, 
            /// <summary>
            /// For each drain tank, En enables the button and Hi highlights it.
            /// </summary>
            PurgeEndBtnEn       =0x00000040, DrainTankBtn1En        =0x00000080, DrainTankBtn1Hi    =0x00000100, DrainTankBtn2En    =0x00000200, 
            DrainTankBtn2Hi     =0x00000400, DrainTankBtn3En        =0x00000800, DrainTankBtn3Hi    =0x00001000, Break              =0x00002000, 
            RestoreSession      =0x00004000, ResetResultsBtnEn      =0x00008000, AcceptResultsBtnEn =0x00010000, CalibrationBtnEn   =0x00020000,
            SensitivityTestBtnEn=0x00040000, CustomBtnEn            =0x00080000,
            /// <summary>
            /// Bench display states start at 0x01000000, leaving bits 20 to 23 unused.
            /// </summary>
            ShowBenchEmpty      =0x01000000, ShowBenchFilled        =0x02000000, Shutdown           =0x04000000,

            /// <summary>
            /// The names the bench's sequences use: a drain button that is only enabled starts the
            /// draining of its tank, an enabled and highlighted one ends it; Any is either.
            /// </summary>
            DrainTank1 = DrainTankBtn1En, StopDrainingTank1 = DrainTankBtn1En | DrainTankBtn1Hi, DrainTankBtn1Any = DrainTankBtn1En | DrainTankBtn1Hi,
            DrainTank2 = DrainTankBtn2En, StopDrainingTank2 = DrainTankBtn2En | DrainTankBtn2Hi, DrainTankBtn2Any = DrainTankBtn2En | DrainTankBtn2Hi,
            DrainTank3 = DrainTankBtn3En, StopDrainingTank3 = DrainTankBtn3En | DrainTankBtn3Hi, DrainTankBtn3Any = DrainTankBtn3En | DrainTankBtn3Hi,
            SelectProcedureBtn = ProcedureCmbBoxEn, StopMeasurementBtn = AcceptResultsBtnEn, RestoreMeasurementBtn = RestoreSession,
            PurgeBeginBtn = PurgeBeginBtnEn, PurgeEndBtn = PurgeEndBtnEn, BreakBtn = Break,
            /// <summary>
            /// Bits 20 to 22: reloading a batch (and fixing it) and closing the program are
            /// allowed. Shutdown (above) is the bench's answer to the Shutdown command.
            /// </summary>
            ReloadBatchBtn      =0x00100000, ReloadAndFixBatchBtn   =0x00200000, ShutdownBtn        =0x00400000
        }
}
