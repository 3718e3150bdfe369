/*
 * Wraps an analog regulating valve driven through a Uni control board and exposes it to the rig as
 * an IRegValve with an editable setpoint. The constructor finds the parent board by the configured
 * parent name. Position readings and step moves use raw board values scaled by CalibDA, while
 * MoveToPosition maps a percentage onto a 0–1023 range instead. Initialize must run before UI
 * setpoint clicks reach the valve, because that is where the handler is attached.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using log4net;

using MELSAVIA.Boxes;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Uni;
using MELSAVIA.UiBridge;


namespace MELSAVIA.Rig.Uni.RegValveAnalog
{
  public class RegValve : ComponentBase, IRegValve, SchematicDrawing.IDrawingItCmpntWithSetpoint
  {
    /// <summary>
    /// Channel index sent with every move command to the board.
    /// </summary>
    public const int RVAnalogIdx = 9;

    /// <summary>
    /// Raw counts per percent: a raw StavDA[0] of 27500 reads as Position 50.0, and a SetpointVal
    /// of 40 is sent as 22000.
    /// </summary>
    public const double CalibDA = 550.0;

    private readonly RegValveCfg regValveCfg;
    private IDictionary< double, double> dict;
    private readonly MELSAVIA.Rig.ControlBoard.Uni.UniCB uniCB;

    #region Public properties

    public override string ToString()
    { return string.Format( "{0}({1})", ClassName, Cfg.ToString(-1)); }

    public SchematicDrawing.IDrawingItem DrawingItem { get { return regValveCfg; } }

    public ValveCategory Category { get { return regValveCfg.Category; } }
    public int Idx1 { get { return RVAnalogIdx; } }

    public int StableTime { get { return regValveCfg.StableTime; } }
    public int FlowStableSec { get { return regValveCfg.FlowStableSec; } }
    public bool StoredPositionReuse { get { return regValveCfg.StoredPositionReuse; } }

    public IDictionary< double, double> Dict { get { return dict; } }
    public bool IsCoax { get { return true; } }

    public double Position { get { return ( 1.0/CalibDA)*uniCB.Data.StavDA[ 0]; } }
    public double SetpointVal
    {
      get { return Position; }
      // Reaches the board through StateMachine.ControlBoardMain rather than the uniCB field found
      // in the constructor.
      set { ( StateMachine.ControlBoardMain as MELSAVIA.Rig.ControlBoard.Uni.UniCB).RegVlvMoveToPos( true, RVAnalogIdx, Convert.ToInt32( CalibDA*value)); }
    }

    public void IncreaseSetpoint()
    {
      // Steps by 1500 raw counts and caps at 55000, which is 100 × CalibDA; a raw value of 54000
      // goes to 55000, not 55500.
      int pos = Math.Min( uniCB.Data.StavDA[ 0] + 1500, 55000);
      ( StateMachine.ControlBoardMain as MELSAVIA.Rig.ControlBoard.Uni.UniCB).RegVlvMoveToPos( true, RVAnalogIdx, pos);
    }
    public void DecreaseSetpoint()
    {
      int pos = uniCB.Data.StavDA[ 0];
      // Floors at zero, so a raw value of 900 goes to 0.
      int pos0 = Math.Max( 0, pos - 1500);
      ( StateMachine.ControlBoardMain as MELSAVIA.Rig.ControlBoard.Uni.UniCB).RegVlvMoveToPos( true, RVAnalogIdx, pos0);
    }

    public void MoveToPosition( bool isFromUI, double posPct)
    {
      // Maps 0–100 % linearly onto 204–1023 and clamps to 0–1023; 50 % gives 613.5, which
      // Math.Round rounds to even, 614.
      int pv = Math.Max( 0, Math.Min( 1023, Convert.ToInt32( Math.Round( 8.19*posPct + 204.0))));
      uniCB.RegVlvMoveToPos( isFromUI, Idx1, pv, pv);
    }
    #endregion Public properties

    #region Constructor

    public RegValve() : base() { }

    public RegValve( IComponentCfg cfg, IList< IComponent> components)
      : base( cfg)
    {
      regValveCfg = cfg as RegValveCfg;

      // Fails construction when no component of that name exists or it is not a Uni control board.
      uniCB = MelsaviaComponents.FindComponent( cfg.ParentName, components) as MELSAVIA.Rig.ControlBoard.Uni.UniCB;
      if( uniCB == null) { throw new Exception( string.Format( "Cannot find {0} parent", Name)); }
    }

    #endregion Constructor

    #region Public methods

    public override void Initialize()
    {
      // Each Initialize starts with an empty dictionary.
      dict = new Dictionary< double, double>();

      Bridge.SetpointChangeHandler +=
        ( sndr, args) =>
        {
          // All valves share the bridge event, so each one ignores clicks meant for another name.
          if( args.Name != Name) { return; }

          if( args.Increase) { IncreaseSetpoint(); }
          else { DecreaseSetpoint(); }
        };

      log.FatalFormat( "{0} initialized: {1}", Name, this);
    }

    public IOperation SetFlowOp( IFlowMeter flowMeter, double qFrom, double qTo, DoubleBox measuredFlow, int timeout, int delay) { return new SetFlowOp( uniCB, this, flowMeter, qFrom, qTo, measuredFlow, timeout, delay); }
    /// <summary>
    /// Builds the same operation as SetFlowOp, but with a zero delay and the trailing flag set.
    /// </summary>
    public IOperation SetFlowAndMeasureOp( IFlowMeter flowMeter, double qFrom, double qTo, DoubleBox measuredFlow, int timeout, float filterConstant) { return new SetFlowOp( uniCB, this, flowMeter, qFrom, qTo, measuredFlow, timeout, 0, true); }

    public IOperation SetRegValvePositionOp( double pctLo, double pctHi, int timeoutMs)
    { return new SetRegValvePositionOp( uniCB, this, pctLo, pctHi, timeoutMs); }

    public IOperation ChangeRegValvePositionOp( double timePulseSec)
    { return new ChangeRegValvePositionOp( uniCB, this, timePulseSec); }

    #endregion Public methods

    #region Private methods

    static readonly log4net.ILog log = LogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType);

    #endregion Private methods
  }
}
