using System;
using System.Collections.Generic;
using log4net;
using Dirichlet.Numerics;

using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.BuiltIn.ValveEx
{
  /// <summary>
  /// A logical-function valve. Its bit in the control board route is not set by the paths but
  /// computed from the states of its input valves each time the control board changes the route
  /// (see IValveControl.SetValves, which calls UpdateRoute for every such valve).
  /// </summary>
  public class Valve : ValveBase, IValve
  {
    public override string ToString()
    {
      return string.Format("{0}({1})", this.ClassName, this.Cfg.ToString(-1));
    }

    /// <summary>Category of this valve.</summary>
    public ValveCategory Category { get { return ValveCategory.None; } }

    /// <summary>The output follows its inputs at once.</summary>
    public int Delay { get { return 0; } }

    public IValve CoupledTo { get { return null; } }

    public bool InvertCouple { get { return false; } }

    public int LagOpening { get { return 0; } }

    public int LagClosing { get { return 0; } }

    /// <summary>Bit-position (0..127) of the output in the 128-bit route of the control board.</summary>
    public int BitPosition { get { return valveCfg.BitPosition; } }

    /// <summary>Gets the state of the output as it is currently on the main control board.</summary>
    public bool State
    {
      get
      {
        return StateMachine.ControlBoardMain != null && (StateMachine.ControlBoardMain.Route & Mask) != 0;
      }
    }

    public readonly UInt128 Mask;

    /// <summary>The input valves, in the order of the configuration.</summary>
    public IList<IValve> Inputs { get { return inputs; } }

    #region Construction

    /// <summary>
    /// Default Constructor, for the factory's DummyComponent
    /// </summary>
    public Valve()
    {
    }

    /// <summary>
    /// The input valves must be in the list already, so they have to be built before this valve.
    /// </summary>
    public Valve(IComponentCfg cfg, IList<IComponent> components)
      : base(cfg)
    {
      this.valveCfg = cfg as ValveCfg;

      if (valveCfg.BitPosition < 0 || valveCfg.BitPosition > 127)
        throw new ArgumentOutOfRangeException("Invalid bit number");
      this.Mask = (UInt128)1 << valveCfg.BitPosition;

      if (valveCfg.InputValvesCount < 2 || valveCfg.InputValvesCount > 5)
        throw new ArgumentOutOfRangeException("Invalid inputs count");

      inputs = new List<IValve>();
      foreach (string inputName in valveCfg.InputNames())
      {
        IValve input = MelsaviaComponents.FindComponent(inputName, components) as IValve;
        if (input == null) throw new Exception(string.Format("Cannot find the input valve {0} of {1}", inputName, Name));
        inputs.Add(input);
      }

      log.Warn(this.ToString());
    }

    ///<summary>This component doesn't need initialization.</summary>
    public override void Initialize()
    { }

    #endregion //Construction

    /// <summary>
    /// Sets (or clears) the output bit in route from the inputs' states in the same route:
    /// AND - all inputs open, OR - at least one input open; negated when InvertOutput.
    /// </summary>
    public void UpdateRoute(ref UInt128 route)
    {
      bool output = valveCfg.LogicalOp == ValveExOperation.And;
      foreach (IValve input in inputs)
      {
        bool inputState = InputState(input, route);
        if (valveCfg.LogicalOp == ValveExOperation.And)
          output = output && inputState;
        else
          output = output || inputState;
      }
      if (valveCfg.InvertOutput)
        output = !output;

      route = output ? (route | Mask) : (route & ~Mask);
    }

    /// <summary>
    /// State of an input within the given route; an input that is not a bit of the route gives its
    /// own State.
    /// </summary>
    private static bool InputState(IValve input, UInt128 route)
    {
      UInt128 mask = 0;
      if (input is BuiltIn.Valve.Valve) mask = (input as BuiltIn.Valve.Valve).Mask;
      else if (input is Valve) mask = (input as Valve).Mask;
      else if (input is Pump.Pump) mask = (input as Pump.Pump).Mask;
      else if (input is Danfoss.VLT2800.Pump) mask = (input as Danfoss.VLT2800.Pump).Mask;
      return mask != 0 ? (route & mask) != 0 : input.State;
    }

    /// <summary>
    /// The configuration of this valve
    /// </summary>
    private readonly ValveCfg valveCfg;

    private readonly IList<IValve> inputs;

    private static readonly ILog log = LogManager.GetLogger(typeof(Valve));
  }
}
