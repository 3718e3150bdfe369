using System;
using System.Collections.Generic;
using System.Linq;
using log4net;

using Dirichlet.Numerics;

using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.ControlBoard;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.Danfoss.VLT2800;
using MELSAVIA.Rig.Modbus.PumpFM.DanfossVLT;

namespace MELSAVIA.Rig.BuiltIn
{
  /// <summary>
  /// Opens or closes a list of valves.
  /// </summary>
  public class SetValvesOp : IOperation
  {
    /// <summary>
    /// Make a list of switching points
    /// </summary>
    /// <param name="swPoints"></param>
    /// <param name="valvesOpen"></param>
    /// <param name="valvesClose"></param>
    /// <param name="time"></param>
    /// <returns></returns>
    private IList<SwitchPoint> AddSwitchPoints(IList<SwitchPoint> swPoints, IList<IValve> valvesOpen, IList<IValve> valvesClose, int time)
    {
      // Remember where the main point goes, so coupled valves with zero lag join that same point
      // instead of adding one more.
      int swPointIx = swPoints.Count;
      swPoints.Add(new SwitchPoint(time, new List<IValve>(valvesOpen), new List<IValve>(valvesClose)));

      // Only a valve whose CoupledTo is being switched here is added, and only one level deep; a
      // valve coupled to a coupled valve is not followed.
      foreach (IValve valve in StateMachine.CoupledValves)
        if ((valve.InvertCouple == false && valvesOpen.Contains(valve.CoupledTo)) ||
            (valve.InvertCouple == true && valvesClose.Contains(valve.CoupledTo)))
        {
          // With InvertCouple a valve opens when its master closes, so the opening lag is used
          // whichever way the master moves.
          int coupledTime = time + valve.LagOpening;
          if (coupledTime == time)
            swPoints[swPointIx].VOpen.Add(valve);
          else
            swPoints.Add(new SwitchPoint(coupledTime, ValveBase.MakeList(valve), null));
        }
        else if ((valve.InvertCouple == false && valvesClose.Contains(valve.CoupledTo)) ||
                 (valve.InvertCouple == true && valvesOpen.Contains(valve.CoupledTo)))
        {
          // Example: master closes at time 5 and LagClosing is 3, so this valve gets its own close
          // point at 8.
          int coupledTime = time + valve.LagClosing;
          if (coupledTime == time)
            swPoints[swPointIx].VClose.Add(valve);
          else
            swPoints.Add(new SwitchPoint(coupledTime, null, ValveBase.MakeList(valve)));
        }
      return swPoints;
    }

    /// <summary>
    /// Selection sort by TimeSec that empties the input list; points with equal times are folded
    /// into the first one found, so one control-board write covers them all.
    /// </summary>
    private IList<SwitchPoint> SortAndMergeSwitchPoints(IList<SwitchPoint> unsorted)
    {
      IList<SwitchPoint> sorted = new List<SwitchPoint>();
      SwitchPoint lastOne = null;

      while (unsorted.Count > 0)
      {
        // Find the lowest one
        SwitchPoint lowest = null;
        // The strict ">" keeps the earliest-added point among equal times, so the main point stays
        // first in its group.
        foreach (SwitchPoint swp in unsorted)
          if ((lowest == null) || (lowest.TimeSec > swp.TimeSec))
            lowest = swp;

        // if it is the same time as the prevous switch-point, just add its columns
        // to that, else add it as a separate switch-point
        if ((lastOne == null) || (lastOne.TimeSec != lowest.TimeSec))
        {
          sorted.Add(lowest);
          lastOne = lowest;
        }
        else
        {
          // Merge returns new lists, so the lists passed in by callers are left untouched.
          lastOne.VOpen = ValveBase.Merge(lastOne.VOpen, lowest.VOpen);
          lastOne.VClose = ValveBase.Merge(lastOne.VClose, lowest.VClose);
        }

        // Remove takes out this instance only; the raw list ends up empty once sorting is done.
        unsorted.Remove(lowest);
      }

      return sorted;
    }

    /// <summary>
    /// OR the bit masks of each point's valves together and move every time by timeShift so the
    /// first point falls at 0.
    /// </summary>
    private void MakeMasks(IList<SwitchPoint> switchPoints, int timeShift)
    {
      foreach (SwitchPoint sp in switchPoints)
      {
        sp.MasksOpen = 0;
        foreach (IValve v in sp.VOpen)
        {
          // Only these concrete types add a bit; any other IValve adds nothing to the mask and so
          // never switches on the board.
          if (v is Valve.Valve) sp.MasksOpen |= (v as Valve.Valve).Mask;
          if (v is Pump.Pump) sp.MasksOpen |= (v as Pump.Pump).Mask;
          if (v is PumpTandem.Pump) sp.MasksOpen |= (v as PumpTandem.Pump).Mask;
          if (v is Danfoss.VLT2800.Pump) sp.MasksOpen |= (v as Danfoss.VLT2800.Pump).Mask;
          if (v is Modbus.PumpFM.DanfossVLT.Pump) sp.MasksOpen |= (v as Modbus.PumpFM.DanfossVLT.Pump).Mask;
        }
        sp.MasksClose = 0;
        foreach (IValve v in sp.VClose)
        {
          if (v is Valve.Valve) sp.MasksClose |= (v as Valve.Valve).Mask;
          if (v is Pump.Pump) sp.MasksClose |= (v as Pump.Pump).Mask;
          if (v is PumpTandem.Pump) sp.MasksClose |= (v as PumpTandem.Pump).Mask;
          if (v is Danfoss.VLT2800.Pump) sp.MasksClose |= (v as Danfoss.VLT2800.Pump).Mask;
          if (v is Modbus.PumpFM.DanfossVLT.Pump) sp.MasksClose |= (v as Modbus.PumpFM.DanfossVLT.Pump).Mask;
        }
        // Example: points at -4, 0 and 3 with timeShift 4 become 0, 4 and 7.
        sp.TimeSec += timeShift;
      }
    }

    /// <summary>Construct an operation to open of close a list of valves.</summary>
    /// <param name="cb">Control Board with the bits for the solenoids that control the valves</param>
    /// <param name="valvesOpen">List of valves to open</param>
    /// <param name="valvesClose">List of valves to close</param>
    public SetValvesOp(IControlBoard cb, IList<IValve> valvesOpen, IList<IValve> valvesClose)
    {
      // Make sure the control board is not null
      this.cb = cb;
      // The board is stored before the check, but the exception still stops the object from being
      // built.
      if (this.cb == null) throw new ArgumentNullException("ctrlBoard");

      // Make sure that valuesOpen and valvesClose are not null
      if (valvesOpen == null) valvesOpen = new List<IValve>();
      // A null list becomes an empty one, so AddSwitchPoints can call Contains on both lists.
      if (valvesClose == null) valvesClose = new List<IValve>();

      // Make list of switch point with single valves open and close
      this.switchPointsRaw = new List<SwitchPoint>();
      // One raw point at time 0 is always added, so the sorted list is never empty and
      // switchPoints[0] below always exists.
      AddSwitchPoints(this.switchPointsRaw, valvesOpen, valvesClose, 0);
      this.switchPoints = SortAndMergeSwitchPoints(this.switchPointsRaw);

      // Coupled lags are added to the time, so a negative lag could put a point before 0; the
      // shift fixes that.
      int timeShift = -this.switchPoints[0].TimeSec;
      MakeMasks(this.switchPoints, timeShift);
    }

    /// <summary>Construct an operation to open of close a single valve.</summary>
    /// <param name="cb">Control Board with the bits for the solenoids that control the valves</param>
    /// <param name="valveOpen">Valve to open (can be null)</param>
    /// <param name="valveClose">Valve to close (can be null)</param>
    public SetValvesOp(IControlBoard cb, IValve valveOpen, IValve valveClose)
      : this(cb, ValveBase.MakeList(valveOpen), ValveBase.MakeList(valveClose))
    { }

    /// <summary>Construct an operation to open of close an aoutput path.</summary>
    /// <param name="cb">Control Board with the bits for the solenoids that control the valves</param>
    /// <param name="open">True to open them or false to close them</param>
    /// <param name="outPath">The Output path to either open or close</param>
    /// <param name="timeStamp">Optional timestamp to be activated when all ther valves are set</param>
    public SetValvesOp(IControlBoard cb, bool open, OutputPath outPath, DateTimeBox timeStamp)
      : this(cb, open, outPath, timeStamp, null)
    { }

    /// <summary>Construct an operation to open of close an aoutput path.</summary>
    /// <param name="cb">Control Board with the bits for the solenoids that control the valves</param>
    /// <param name="open">True to open them or false to close them</param>
    /// <param name="outPath">The Output path to either open or close</param>
    /// <param name="timeStamp">Optional timestamp to be activated when all ther valves are set</param>
    /// <param name="switchTime">Optional float box to be set with valve open or closing time</param>
    public SetValvesOp(IControlBoard cb, bool open, OutputPath outPath, DateTimeBox timeStamp, FloatBox switchTime)
    {
      // Make sure the control board is not null
      this.cb = cb;
      // Same check as the list constructor; outPath is used with no null check.
      if (this.cb == null) throw new ArgumentNullException("ctrlBoard");

      // Copy the context
      this.timeStamp = timeStamp;
      this.switchTime = switchTime;
      // Only a plain Valve gives a bit number; for any other start valve this stays 0, so Stop
      // never reads a switch time.
      this.startStopValveBitNr = (outPath.StartValve1 is Valve.Valve ? (outPath.StartValve1 as Valve.Valve).BitPosition : 0);

      // Make sure the valves known
      IList<IValve> noValves = new List<IValve>();
      this.switchPointsRaw = new List<SwitchPoint>();
      // When opening, the later valves get negative lags, so they switch before the first valve;
      // when closing, they switch after it. The first valve is the last to open and the first to
      // close.
      if (open == true)
      {
        // Open them -> open the 1st valve immediately
        if (outPath.InvertSV1)
          AddSwitchPoints(this.switchPointsRaw, noValves, ValveBase.MakeList(outPath.StartValve1), 0);
        else
          AddSwitchPoints(this.switchPointsRaw, ValveBase.MakeList(outPath.StartValve1), noValves, 0);

        // 2nd valve after a lag
        if (outPath.StartValve2 != null)
        {
          // With InvertSV2 the valve is driven the opposite way, so opening the path closes this
          // valve.
          if (outPath.InvertSV2)
            AddSwitchPoints(this.switchPointsRaw, noValves, ValveBase.MakeList(outPath.StartValve2), -outPath.LagSV2);
          else
            AddSwitchPoints(this.switchPointsRaw, ValveBase.MakeList(outPath.StartValve2), noValves, -outPath.LagSV2);
        }

        // 3rd valve after a lag
        if (outPath.StartValve3 != null)
        {
          if (outPath.InvertSV3)
            AddSwitchPoints(this.switchPointsRaw, noValves, ValveBase.MakeList(outPath.StartValve3), -outPath.LagSV3);
          else
            AddSwitchPoints(this.switchPointsRaw, ValveBase.MakeList(outPath.StartValve3), noValves, -outPath.LagSV3);
        }

      }
      else
      {
        // Close them -> close the 1st valve immediately
        if (outPath.InvertSV1)
          AddSwitchPoints(this.switchPointsRaw, ValveBase.MakeList(outPath.StartValve1), noValves, 0);
        else
          AddSwitchPoints(this.switchPointsRaw, noValves, ValveBase.MakeList(outPath.StartValve1), 0);


        // 2nd valveafter a lag
        if (outPath.StartValve2 != null)
        {
          // When closing, a positive lag delays this valve behind the first valve.
          if (outPath.InvertSV2)
            AddSwitchPoints(this.switchPointsRaw, ValveBase.MakeList(outPath.StartValve2), noValves, outPath.LagSV2);
          else
            AddSwitchPoints(this.switchPointsRaw, noValves, ValveBase.MakeList(outPath.StartValve2), outPath.LagSV2);
        }

        // 3rd valve after a lag
        if (outPath.StartValve3 != null)
        {
          if (outPath.InvertSV3)
            AddSwitchPoints(this.switchPointsRaw, ValveBase.MakeList(outPath.StartValve3), noValves, outPath.LagSV3);
          else
            AddSwitchPoints(this.switchPointsRaw, noValves, ValveBase.MakeList(outPath.StartValve3), outPath.LagSV3);
        }
      }

      
      // The first valve was added at time 0, so after the shift its points sit at timeShift. Start
      // and Run compare against timeShift to stamp the moment that valve switches.
      this.switchPoints = SortAndMergeSwitchPoints(this.switchPointsRaw);
      timeShift = -this.switchPoints[0].TimeSec;
      MakeMasks(this.switchPoints, timeShift);
    }

    public void Start()
    {
      // The first point is sent at once; the returned mask says which bits really changed, and
      // only those count toward the wait.
      UInt128 changed = cb.SetValves(switchPoints[0].MasksOpen, switchPoints[0].MasksClose, StateMachine.LogicalFnValves);
      // The stamp is set only when the first start valve switches at this point, not when the
      // whole sequence ends.
      if ((timeStamp != null) && (switchPoints[0].TimeSec == timeShift))
        timeStamp.Val = DateTime.Now;
      // Every later point's time is measured from this start time.
      this.swStartTime = StateMachine.Time;
      // maxDelayTime is measured from swStartTime and covers the slowest valve that changed.
      this.maxDelayTime = switchPoints[0].MaxDelay(changed);
      this.nextIx = 1;
    }

    public Event Run()
    {
      // Once every point is sent, keep reporting busy until the slowest changed valve has had its
      // open/close time to move.
      if (this.nextIx >= switchPoints.Count)
      {
        // We are done, but we may have to wait for them to move (with a time-out)
        if (StateMachine.Time < this.swStartTime + this.maxDelayTime)
          return Event.ValvesBusy;
        else
          return Event.ValvesSet;
      }

      // At most one point is sent per call, so points with close times go out on calls that follow
      // each other.
      if (StateMachine.Time >= this.swStartTime + switchPoints[nextIx].TimeSec)
      {
        // Next switch to points that has to be switched now
        UInt128 changed = cb.SetValves(switchPoints[nextIx].MasksOpen, switchPoints[nextIx].MasksClose, StateMachine.LogicalFnValves);
        if ((timeStamp != null) && (switchPoints[nextIx].TimeSec == timeShift))
          timeStamp.Val = DateTime.Now;

        int delay2 = switchPoints[nextIx].MaxDelay(changed);
        // Example: a point at 5 with a delay of 3 makes the wait end 8 seconds after start, if
        // that is later than before.
        if (switchPoints[nextIx].TimeSec + delay2 > this.maxDelayTime)
          this.maxDelayTime = switchPoints[nextIx].TimeSec + delay2;
        this.nextIx++;
      }

      return Event.ValvesBusy;
    }

    public void Stop()
    {
      if ((this.switchTime != null) && 
          (this.startStopValveBitNr >= 16) && (this.startStopValveBitNr <= 23) && 
          (this.cb is UniCB))
      {
        // Only bits 16 to 23 on a UniCB have a switch time recorded; index 0 maps to bit 16.
        this.switchTime.Val = (this.cb as UniCB).Data.ValveSwitchTime[this.startStopValveBitNr - 16];
      }
    }

    private IControlBoard cb;
    /// <summary>Timestamp to be activated when all ther valves are set (can be null)</summary>
    private DateTimeBox timeStamp;
    /// <summary>Float box to be set with valve open or closing time (can be null)</summary>
    private FloatBox switchTime;
    /// <summary>Bit number related to start/stop valve (0..23)</summary>
    private int startStopValveBitNr;
    private IList<SwitchPoint> switchPointsRaw;       // Unchanged switchPoints
    private IList<SwitchPoint> switchPoints;          // Sorted switch points over time
    private int nextIx;                               // Current index in switchPoints
    private int swStartTime;                          // Start time of first switch point
    private int maxDelayTime;                         // Max delay after the valves were set

    /// <summary>Time shift of valvle oprnings (needed when starting at a negative time)</summary>
    private int timeShift;

    private static readonly ILog log = LogManager.GetLogger(typeof(SetValvesOp));
  }

  /// <summary>
  /// One moment in the sequence: what to open and close, and the board masks made from them.
  /// TimeSec is changed in place when the masks are made.
  /// </summary>
  public class SwitchPoint
  {
    public int TimeSec;
    public IList<IValve> VOpen;
    public IList<IValve> VClose;
    public UInt128 MasksOpen;
    public UInt128 MasksClose;

    public SwitchPoint(int time, IList<IValve> vOpen, IList<IValve> vClose)
    {
      this.TimeSec = time;
      // Null becomes an empty list, so merging and making masks never meet a null list.
      this.VOpen = (vOpen == null ? new List<IValve>() : vOpen);
      this.VClose = (vClose == null ? new List<IValve>() : vClose);
    }

    /// <summary>
    /// Find the maximum delay of the valves to be switched
    /// </summary>
    /// <param name="changed">Mask with valves to be switched</param>
    /// <returns>Max delay time</returns>
    public int MaxDelay(UInt128 changed)
    {
      int found = 0;
      // PumpTandem.Pump is not checked here, so its delay counts even when its bit did not change.
      foreach(IValve vlv in this.VOpen)
        if ((!(vlv is Valve.Valve) || ((vlv as Valve.Valve).Mask & changed) != 0) &&
            (!(vlv is Pump.Pump) || ((vlv as Pump.Pump).Mask & changed) != 0) &&
            (!(vlv is Danfoss.VLT2800.Pump) || ((vlv as Danfoss.VLT2800.Pump).Mask & changed) != 0) &&
            (!(vlv is Modbus.PumpFM.DanfossVLT.Pump) || ((vlv as Modbus.PumpFM.DanfossVLT.Pump).Mask & changed) != 0) &&
            vlv != null && vlv.Delay > found)
          found = vlv.Delay;
      foreach (IValve vlv in this.VClose)
        if ((!(vlv is Valve.Valve) || ((vlv as Valve.Valve).Mask & changed) != 0) &&
            (!(vlv is Pump.Pump) || ((vlv as Pump.Pump).Mask & changed) != 0) &&
            (!(vlv is Danfoss.VLT2800.Pump) || ((vlv as Danfoss.VLT2800.Pump).Mask & changed) != 0) &&
            (!(vlv is Modbus.PumpFM.DanfossVLT.Pump) || ((vlv as Modbus.PumpFM.DanfossVLT.Pump).Mask & changed) != 0) &&
            vlv != null && vlv.Delay > found)
          found = vlv.Delay;
      return found;
    }
  }

  public abstract class ValveBase : ComponentBase
  {
    public ValveBase() { }
    public ValveBase(IComponentCfg cfg) : base(cfg)
    {  }

    /// <summary>
    /// Get al list of all the valves form a list of component (ignore other types of components)
    /// </summary>
    /// <param name="cmpnts">All the components of the rig</param>
    /// <returns>All the valves</returns>
    public static IList<IValve> AllValves(IList<IComponent> cmpnts)
    {
      IList<IValve> valves = new List<IValve>();
      foreach (IComponent cmpnt in cmpnts)
        if (cmpnt is IValve)
          valves.Add(cmpnt as IValve);
      return valves;
    }

    /// <summary>
    /// Get a list of all master valves from a list of components (components that are not coupled)
    /// </summary>
    /// <param name="cmpnts">All the components of the rig</param>
    /// <returns></returns>
    public static IList<IValve> GetMasterValves(IList<IComponent> cmpnts)
    {
      IList<IValve> valve = new List<IValve>();
      foreach (IComponent cmpnt in cmpnts)
        if ((cmpnt as IValve) is IValve && (cmpnt as IValve).CoupledTo == null && !((cmpnt as IValve) is PumpTandem.Pump))
          valve.Add(cmpnt as IValve);
      return valve;
    }

    /// <summary>
    /// Get a list of all coupled valves from a list of components
    /// </summary>
    /// <param name="cmpnts">All the components of the rig</param>
    /// <returns></returns>
    public static IList<IValve> CoupledValves(IList<IComponent> cmpnts)
    {
      IList<IValve> valve = new List<IValve>();
      foreach (IComponent cmpnt in cmpnts)
      {
        IValve vlv = cmpnt as IValve;
        if (vlv != null && vlv.CoupledTo != null)
          valve.Add(vlv);
      }
      return valve;
    }

    /// <summary>
    /// Get a list of all logical function valves from a list of components
    /// </summary>
    /// <param name="cmpnts">All the components of the rig</param>
    /// <returns></returns>
    public static IList<ValveEx.Valve> LogicalFnValves(IList<IComponent> cmpnts)
    {
      IList<ValveEx.Valve> valve = new List<ValveEx.Valve>();
      foreach (IComponent cmpnt in cmpnts)
        if (cmpnt is ValveEx.Valve)
          valve.Add(cmpnt as ValveEx.Valve);
      return valve;
    }

    /// <summary>
    /// Make a one-itemlist from an IValve object
    /// </summary>
    /// <param name="valve">Either an IValve object or null</param>
    /// <returns>An empty list (when valve is null) or a one itemlist</returns>
    public static IList<IValve> MakeList(IValve valve)
    {
      IList<IValve> vList = new List<IValve>();
      if (valve != null) vList.Add(valve);
      return vList;
    }

    /// <summary>
    /// Merge two lists of valves
    /// </summary>
    /// <param name="valves1">First list</param>
    /// <param name="valves2">Second list</param>
    /// <returns>Merged list</returns>
    public static IList<IValve> Merge(IList<IValve> valves1, IList<IValve> valves2)
    {
      IList<IValve> merged = new List<IValve>();
      if (valves1 != null)
        foreach (IValve vlv in valves1)
          merged.Add(vlv);
      if (valves2 != null)
        foreach (IValve vlv in valves2)
          merged.Add(vlv);
      return merged;
    }

    /// <summary>
    /// Merge three lists of valves
    /// </summary>
    /// <param name="valves1">First list</param>
    /// <param name="valves2">Second list</param>
    /// <param name="valves3">Third list</param>
    /// <returns>Merged list</returns>
    public static IList<IValve> Merge(IList<IValve> valves1, IList<IValve> valves2, IList<IValve> valves3)
    {
      IList<IValve> merged = new List<IValve>();
      if (valves1 != null)
        foreach (IValve vlv in valves1)
          merged.Add(vlv);
      if (valves2 != null)
        foreach (IValve vlv in valves2)
          merged.Add(vlv);
      if (valves3 != null)
        foreach (IValve vlv in valves3)
          merged.Add(vlv);
      return merged;
    }

  }
}
