/*
 * Models a pump as an on/off feeding valve driven by one bit of its parent control board's route
 * word. The constructor finds the parent board in the component list by ParentName and precomputes
 * a single-bit mask from the configured bit number. State tests that bit in the board's live Route
 * on every read, and Power is derived from State. The coupling and lag members return fixed
 * values, so the pump switches with its bit alone.
 */
using System;
using System.Collections.Generic;
using Dirichlet.Numerics;
using SchematicDrawing;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.ControlBoard;

namespace MELSAVIA.Rig.BuiltIn.Pump
{
  public class Pump :
    ComponentBase,
    IPump
  {
    private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Pump));

    private readonly PumpCfg      pumpCfg;
    private readonly IControlBoard controlBoard;
    private readonly int          bitPosition;
    /// <summary>
    /// Single-bit mask: BitNr 5, for example, gives 1 &lt;&lt; 5 = 0x20. The 128-bit type covers
    /// the 0..127 range the editor accepts.
    /// </summary>
    public readonly UInt128       Mask;
    
    
    #region ToString

    public override string ToString()
    {
      return string.Format(
        "{0}({1})",
        this.ClassName,
        this.Cfg.ToString(-1)
        );
    }

    #endregion
    

    #region DrawingItem

    public IDrawingItem DrawingItem
    {
      get
      {
        return this.pumpCfg;
      }
    }

    #endregion


    #region Pump delay

    public int Delay
    {
      get
      {
        return this.pumpCfg.Delay;
      }
    }

    #endregion

    #region IValve

    #region Category

    public ValveCategory Category
    {
      get
      {
        return ValveCategory.Feeding;
      }
    }

    #endregion

    #region CoupledTo

    public IValve CoupledTo
    {
      get
      {
        return null;
      }
    } 

    #endregion

    #region InvertCouple

    public bool InvertCouple
    {
      get
      {
        return false;
      }
    }

    #endregion

    #region LagOpening

    public int LagOpening
    {
      get
      {
        return 0;
      }
    }

    #endregion

    #region LagClosing

    public int LagClosing
    {
      get
      {
        return 0;
      }
    }

    #endregion

    #region Valve State

    public bool State
    {
      get
      {
        // The value is read from the board on every call rather than cached, so it follows Route
        // changes immediately.
        return (this.controlBoard.Route & Mask) != 0;
      }
    }

    #endregion

    #region Valve Power

    public double Power
    {
      get
      {
        // Pump power is all or nothing: 100 while its bit is set, 0 otherwise.
        if (!State) return 0.0;

        return 100.0;
      }
    }

    #endregion

    #endregion

    #region Constructors

    #region Pump

    // Default ctor: do nothing
    public Pump()
    {
    }

    public Pump(
      IComponentCfg       cfg,
      IList<IComponent>   components
      ):
      base(cfg)
    {
      // Parameters
      this.pumpCfg = cfg as PumpCfg;

      // Find ControlBoard
      this.controlBoard = MelsaviaComponents.FindComponent(cfg.ParentName, components) as IControlBoard;
      // Construction fails if no component named ParentName is in components, or if that component
      // is not an IControlBoard. The board therefore has to be created before its pumps.
      if (this.controlBoard == null)
        throw new Exception("Cannot find " + this.Name + " parent");

      // Local Parameters
      this.bitPosition = pumpCfg.BitNr;
      // Both reads go through pumpCfg, so cfg has to be a PumpCfg for construction to succeed.
      this.Mask = (UInt128) 1 << this.pumpCfg.BitNr;

      log.Warn(this.ToString());    
    }

    #endregion

    #endregion

    #region Initialize

    public override void Initialize()
    {
    }

    #endregion
  }
}
