/*
 * Factory methods that create the valve's operations, each bound to this valve and its UniCB
 * board.
 */
using log4net;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Boxes;

namespace MELSAVIA.Rig.Uni.RegValve {
  public partial class RegValve {
    public IOperation SetFlowOp(IFlowMeter flowMeter, double requiredFlowLo, double requiredFlowHi,
        DoubleBox measuredFlow, int timeout, int delay) {
      return new SetFlowOp(UniCB, this, flowMeter, requiredFlowLo, requiredFlowHi, measuredFlow, timeout, delay);
    }

    public IOperation SetFlowAndMeasureOp(IFlowMeter flowMeter, double requiredFlowLo, double requiredFlowHi,
        DoubleBox measuredFlow, int timeout, float filterConstant) {
      // filterConstant is not passed on. The delay is fixed at 0, and the extra true argument is
      // the only other difference from SetFlowOp above.
      return new SetFlowOp(UniCB, this, flowMeter, requiredFlowLo, requiredFlowHi, measuredFlow, timeout, 0, true);
    }

    public IOperation SetRegValvePositionOp(double pctLo, double pctHi, int timeoutMs) {
      return new SetRegValvePositionOp(UniCB, this, pctLo, pctHi, timeoutMs);
    }

    public IOperation ChangeRegValvePositionOp(double timePulseSec) {
      return new ChangeRegValvePositionOp(UniCB, this, timePulseSec);
    }
  }
}
