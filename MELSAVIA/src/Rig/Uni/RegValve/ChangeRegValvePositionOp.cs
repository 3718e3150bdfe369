/*
 * Wraps one timed pulse of a regulating valve as an operation. The constructor captures the board,
 * the valve's number and the pulse length. Start sends the pulse to the board without waiting for
 * the valve to move. Run returns PositionReached on its first call, so the operation ends right
 * after it starts.
 */
using log4net;
using System;
using System.Timers;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Uni.RegValve {

  public class ChangeRegValvePositionOp : IOperation {
    static readonly ILog log = LogManager.GetLogger(typeof(ChangeRegValvePositionOp));
    readonly UniCB uniCB;
    readonly int regulValveNr;
    readonly double timePulseSec;
    readonly RegValve regV;

    public override string ToString() {
      return $"ChangeRegValvePositionOp({regV.Name},{timePulseSec.ToString("F2")}s)";
    }

    public ChangeRegValvePositionOp(UniCB uniCB, RegValve regV, double timePulseSec) {
      // Arguments
      this.uniCB = uniCB;
      if (this.uniCB == null) {
        throw new ArgumentNullException("ctrlBoard");
      }
      this.regV = regV;
      if (this.regV == null) {
        throw new ArgumentNullException("regValve is null or not Uni");
      }
      // Idx1 is the valve's 1-based number on the board and is passed unchanged to RegVlvIncrMove.
      regulValveNr = this.regV.Idx1;
      this.timePulseSec = timePulseSec;

      log.Debug(ToString());
    }

    public void Start() {
      uniCB.RegVlvIncrMove(false, regulValveNr, timePulseSec);
    }

    public Event Run() {
      return Event.PositionReached;
    }

    public void Stop() {

    }
  }
}
