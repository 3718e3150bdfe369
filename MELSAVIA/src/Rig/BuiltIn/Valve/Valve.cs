using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using log4net;
using Dirichlet.Numerics;

using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.Generic;
using IComponent = MELSAVIA.Rig.Generic.IComponent;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.ControlBoard;
using SchematicDrawing;

namespace MELSAVIA.Rig.BuiltIn.Valve
{
  /// <summary>
  /// A valve driven by one bit of its parent control board; it may be coupled to another valve.
  /// </summary>
  public class Valve : ValveBase, IValve, IDrawingItCmpnt
  {
    public static event EventHandler<CfgChangeArgs> CfgChangeHandler;
    public override void StartChangeHandler()
    {
      // Each instance adds a handler to the shared static event and never removes it, so calling
      // this twice runs the update twice per change. Only timing values are copied; bit, coupling
      // and inversion stay as built.
      CfgChangeHandler += (sender, args) => {
        ValveCfg cfg = args.Cfg as ValveCfg;
        // Matching is by name, so every valve with this name picks up the change.
        if (cfg != null && cfg.Name.Equals(this.Name) && args.Command == CfgChangeCmd.CfgChange)
        {
          this.valveCfg.OpenCloseTime = cfg.OpenCloseTime;
          this.valveCfg.LagOpening = cfg.LagOpening;
          this.valveCfg.LagClosing = cfg.LagClosing;
        }
      };
    }

    public static void OnCfgChange(object sender, CfgChangeArgs args)
    {
      if (CfgChangeHandler == null) return;
      // One handler throwing stops the handlers after it from running, but the error is logged and
      // not passed on to the caller.
      try
      {
        CfgChangeHandler.Invoke(sender, args);
      }
      catch (Exception e)
      {
        log.Error("CfgChangeHandler(...) failed", e);
      }
    }


    /// <summary>
    /// For description...
    /// </summary>
    /// <returns>String with description</returns>
    public override string ToString()
    {
      return string.Format("{0}({1})", this.ClassName, this.Cfg.ToString(-1));
    }

    public IDrawingItem DrawingItem { get { return this.valveCfg; } }

    /// <summary>Category of this valve.</summary>
    public ValveCategory Category { get { return valveCfg.Category; } }

    /// <summary>Delay in opening and closing in seconds.</summary>
    public int Delay { get { return valveCfg.OpenCloseTime; } }

    /// <summary>True if this valve is inverted, i.e. open then it is logically closed and vice versa.</summary>
    public bool Inverted { get { return valveCfg.Inverted; } }

    /// <summary>Reference to valve that (optionally) is coupled to this one.</summary>
    public IValve CoupledTo { get { return coupledTo; } }

    /// <summary>Invert the coupling</summary>
    public bool InvertCouple { get { return valveCfg.InvertCouple; } }

    /// <summary>Time lag in seconds for opening this valve when the other one (optinally: CoupledTo) opens.</summary>
    public int LagOpening { get { return valveCfg.LagOpening; } }

    /// <summary>Time lag in seconds for closing this valve when the other one (optionally: CoupledTo) closes.</summary>
    public int LagClosing { get { return valveCfg.LagClosing; } }

    /// <summary>Bit-position (0..127) of the valve in the 128-bit data-word of the control board.</summary>
    public int BitPosition { get { return valveCfg.BitNr; } }

    /// <summary>Gets the open/close state of the valve as it is currently on the control board.</summary>
    public bool State { get { return (controlBoard.Route & Mask) != 0; } }

    public readonly UInt128 Mask;

    #region Construction
    /// <summary>
    /// Default Constructor just for serializer
    /// </summary>
    public Valve()
    {
    }

    /// <summary>
    /// Construct a new valve component.
    /// </summary>
    /// <param name="cfg">Configuration for this valve.</param>
    /// <param name="components">List of components to be searched for components this component refers to.</param>
    /// <remarks>Does the following:
    /// - Call base class constructor.
    /// - Find control board object in the component list.
    /// - If provided, find the valve (object) this on is coupled to.
    /// </remarks>
    public Valve(IComponentCfg cfg, IList<IComponent> components)
      : base(cfg)
    {
      // Store the CTB related configuration items
      this.valveCfg = cfg as ValveCfg;
      // The parent board must be in the list already, so it has to be built before this valve.
      this.controlBoard = MelsaviaComponents.FindComponent(cfg.ParentName, components) as IControlBoard;
      if (this.controlBoard == null) throw new Exception(string.Format("Cannot find the parent of {0}", Name));

      // Check coupling
      if (string.IsNullOrEmpty(valveCfg.CoupledToName) == false)
      {
        // The cast throws if the named component is not an IValve; a name that is not found gives
        // null and is reported as missing.
        coupledTo = (IValve) MelsaviaComponents.FindComponent(valveCfg.CoupledToName, components);
        if (coupledTo == null) throw new Exception(string.Format("Cannot find the coupled valve {0}", valveCfg.CoupledToName));
      }
      // BitNr is used to get the valve state from contrlboard.Route

      if (valveCfg.BitNr < 0 || valveCfg.BitNr > 127)
        throw new ArgumentOutOfRangeException("Invalid bit number");
      // Example: BitNr 5 gives a mask of 32. The 0 to 127 range check above keeps the shift within
      // 128 bits.
      this.Mask = (UInt128)1 << this.valveCfg.BitNr;

      log.Warn(this.ToString());
    }

    ///<summary>This component doesn't need initialization.</summary>
    public override void Initialize()
    { }
    #endregion //Construction

    /// <summary>
    /// The configuration of a valve component
    /// </summary>
    private readonly ValveCfg valveCfg;

    /// <summary>Reference to the control board that drives this valve.</summary>
    private readonly IControlBoard controlBoard;

    /// <summary>Reference to valve that (optionally) is coupled to this one.</summary>
    private readonly IValve coupledTo;

    private static readonly ILog log = LogManager.GetLogger(typeof(Valve));
  }
}
