/*
 * Drives a regulating valve into a percentage window and reports when it gets there. Start sends
 * the move to the board and sets an absolute deadline. Run is then polled: it returns Timeout once
 * the deadline has passed, Inconsistency when the board flags error code 2 for this valve, None
 * while the valve is idle or outside the window, and PositionReached once the valve is inside it.
 * After that success, every later call returns None.
 */
using log4net;
using System;
using System.Timers;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Boxes;

namespace MELSAVIA.Rig.Uni.RegValve {

  public class SetRegValvePositionOp : IOperation {
    static readonly ILog log = LogManager.GetLogger(typeof(SetRegValvePositionOp));
    readonly UniCB uniCB;
    readonly IRegValve regValve;
    readonly double pctLo;
    readonly double pctHi;
    readonly int timeout;
    readonly DateTime startTime = DateTime.MaxValue;
    readonly RegValve regValveUni;
    DateTime absoluteEndT;
    bool isFinished;

    public SetRegValvePositionOp(UniCB uniCB, IRegValve regValve, double pctLo, double pctHi, int timeout) {
      // Arguments
      this.uniCB = uniCB;
      if (this.uniCB == null) {
        throw new ArgumentNullException("ctrlBoard");
      }

      this.regValve = regValve;
      if (this.regValve == null) {
        throw new ArgumentNullException("regValve is null or not Uni");
      }

      regValveUni = regValve as RegValve;
      if (regValveUni == null) {
        throw new ArgumentNullException("regValve is null or not Uni");
      }

      if (pctLo < 0) { throw new ArgumentOutOfRangeException("pctLo", "requiredRegValvePos<0"); }
      // Any negative high limit becomes -1. MoveToPosition passes it on as -1, and Run treats it
      // as no upper bound.
      if (pctHi < 0) { pctHi = -1; }
      this.pctLo = pctLo;
      this.pctHi = pctHi;
      this.timeout = timeout;
      startTime = DateTime.Now;

      log.Debug("requiredRegValvePos=" + pctLo.ToString());
    }

    public void Start() {
      regValveUni.MoveToPosition(false, pctLo, pctHi);
      // Run must follow Start. Until Start runs, the deadline is DateTime.MinValue, so Run would
      // return Timeout at once.
      absoluteEndT = DateTime.Now.AddMilliseconds(timeout);
    }

    public Event Run() {
      if (isFinished) {
        return Event.None;
      }
      if (DateTime.Now >= absoluteEndT) {
        return Event.Timeout;
      } else {
        RegValveState regulValveState = regValveUni.RegValveState;
        int regulValveNr = regValveUni.Idx1;

        // Only the low two bits of each error word are checked, and only the word matching valve
        // number 1 or 2. For any other valve number this check is skipped.
        int error1 = uniCB.Data.ErrorRegVlv1 & 3;
        int error2 = uniCB.Data.ErrorRegVlv2 & 3;

        if (regulValveNr == 1 && error1 == 2) {
          return Event.Inconsistency;
        }
        if (regulValveNr == 2 && error2 == 2) {
          return Event.Inconsistency;
        }
        if (regulValveState == RegValveState.Idle) {
          return Event.None;
        }

        // Any other state is treated as an error, so the operation throws instead of returning an
        // event.
        if (regulValveState == RegValveState.PwOrFreqRegul) {
          throw new Exception("Reg.valve state: uniCB.Status.RegVStatus==2 => incorrect regulation mode initiated!!");
        }
        
        // regulValveState == RegValveState.DacValueRegul: the valve must also lie within the
        // limits (a negative high limit means no upper bound).
        double pos = regValveUni.Position;
        if (pos < pctLo || (pctHi >= 0 && pos > pctHi)) {
          return Event.None;
        }
        isFinished = true;
        return Event.PositionReached;
      }
    }

    public void Stop() {
      // nothing
    }
  }
}
