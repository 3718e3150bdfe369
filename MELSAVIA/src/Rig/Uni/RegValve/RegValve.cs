/*
 * Represents a regulating valve driven by a UniCB board. Configuration values are read through
 * from regValveCfg, while state and position are read live from the board, and moves are sent to
 * it as commands. Position scales the ADC reading between the closed and open calibration values
 * into a percentage. MoveToPosition does the reverse, turning percentages into ADC limits.
 */
using System;
using System.Collections.Generic;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.ControlBoard.Uni;
using log4net;
using SchematicDrawing;
using System.Xml.Serialization;
using MELSAVIA.Rig.Generic;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.Uni.RegValve {

  public partial class RegValve : ComponentBase, IDevice, IRegValve, IDrawingItCmpntWithSetpoint {

    static readonly ILog log = LogManager.GetLogger(typeof(RegValve));

    public override string ToString() { return $"{ClassName}({Cfg.ToString(-1)})"; }
    public IDrawingItem DrawingItem { get { return regValveCfg; } }
    public IDictionary<double, double> Dict { get { return dict; } }
    public ValveCategory Category { get { return regValveCfg.Category; } }
    public int Idx1 { get { return regValveCfg.Idx1; } }
    public int DacValueClosed { get { return regValveCfg.AdcValueClosed; } }
    public int DacValueOpen { get { return regValveCfg.AdcValueOpen; } }
    public int StableTime { get { return regValveCfg.StableTime; } }
    public int FlowStableSec { get { return regValveCfg.FlowStableSec; } }
    public bool StoredPositionReuse { get { return regValveCfg.StoredPositionReuse; } }

    readonly public RegValveCfg regValveCfg;
    IDictionary<double, double> dict;
    public readonly UniCB UniCB;
    int adcChannel;

    public bool IsCoax { get { return false; } }

    public RegValveState RegValveState {
      get {
        // RegVStatus is indexed by the 0-based valve number. Codes 0 and 1, and any unknown code,
        // all read as Idle.
        switch (UniCB.Data.RegVStatus[Idx1 - 1]) {
          case 0: return RegValveState.Idle;
          case 1: return RegValveState.Idle;
          case 2: return RegValveState.PwOrFreqRegul;
          case 3: return RegValveState.DacValueRegul;
        }
        return RegValveState.Idle;
      }
    }

    public double Position {
      get {
        // Example: with closed at 100 and open at 500, a reading of 300 gives 100*200/400 = 50%.
        // Readings beyond the range clamp to 0 or 100, and a zero span is replaced by 1 so the
        // division cannot fail.
        var delta = (DacValueOpen - DacValueClosed);
        if (delta==0) { delta = 1; }
        return 100d * 
          Convert.ToDouble(Math.Max(0, Math.Min(delta, UniCB.AnalogInput(adcChannel) - DacValueClosed))) / 
          Convert.ToDouble(delta);
      }
    }

    public double SetpointVal { get { return Position; }
                                // Setting only stores the target and does not move the valve.
                                // Getting returns the measured position, not the stored target.
                                set { TargetRegValvePosition = value; } 
    }

    public double TargetRegValvePosition;

    public void IncreaseSetpoint() { IncrementalMovement(true, 0.5); }
    public void DecreaseSetpoint() { IncrementalMovement(true, -0.5); }

    public void IncrementalMovement(bool isFromUI, double time) {
      UniCB.RegVlvIncrMove(isFromUI, this.Idx1, time);
    }

    public void MoveToPosition(bool isFromUI, double posPctLo, double posPctHi = -1) {
      int dacValueDelta = Math.Abs(regValveCfg.AdcValueOpen - regValveCfg.AdcValueClosed);
      int dacValueMin = Math.Min(regValveCfg.AdcValueOpen, regValveCfg.AdcValueClosed);

      // Example: with closed at 100 and open at 500, 25% to 100% gives ADC 200 to 500. The low
      // limit is clamped at 0 and the high limit at 1023. A negative high percentage is sent as
      // -1.
      int dacValueLo = Math.Max(0, Convert.ToInt32(Math.Round(posPctLo * dacValueDelta / 100.0 + dacValueMin)));
      int dacValueHi = posPctHi<0 ? -1 : Math.Min(1023, Convert.ToInt32(Math.Round(posPctHi * dacValueDelta / 100.0 + dacValueMin)));

      UniCB.RegVlvMoveToPos(isFromUI, this.Idx1, dacValueLo, dacValueHi);
    }

  }
}
