/*
 * Presents two configured pumps as one IPumpFM. In hardware mode, Initialize looks up both pumps
 * by name and collects their masks. State reports whether either pump runs, Power is their
 * average, Delay is the longer of the two, and Mask is the union. TurnOnOp and TurnOffOp record a
 * pending command, Start executes it, Run finishes at once, and Stop clears it so the next command
 * is accepted.
 */
using System;
using System.Collections.Generic;
using Common;
using Dirichlet.Numerics;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Danfoss.VLT2800;

namespace MELSAVIA.Rig.BuiltIn.PumpTandem
{
    public class Pump : ComponentBase, IPumpFM, IOperation
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Pump));
        private readonly PumpCfg pumpCfg;
        private IPump pump1;
        private IPump pump2;
        private IPumpFM pumpFm1;
        private IPumpFM pumpFm2;
        private UInt128 mask1;
        private UInt128 mask2;
        public enum CurrentOp { None, TurnOn, TurnOff };
        private CurrentOp currentOp;
        private double powerForOp;
        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        #region IPumpFM Members
        /// <summary>
        /// pump1 is null in simulation. Once it is set, pump2 is set too, because Initialize throws
        /// otherwise, so pump2 needs no check here.
        /// </summary>
        public bool State { get { return pump1 != null && (pump1.State || pump2.State); } }
        /// <summary>
        /// This is the plain mean: pumps at 80 and 40 give 60.
        /// </summary>
        public double Power { get { return pump1 == null ? 0.0 : (pump1.Power + pump2.Power) / 2.0; } }
        public int Delay { get { return pump1 == null ? 0 : Math.Max(pump1.Delay, pump2.Delay); } }
        public ValveCategory Category { get { return ValveCategory.Feeding; } }
        public IValve CoupledTo { get { return null; } }
        public bool InvertCouple { get { return false; } }
        public int LagOpening { get { return 0; } }
        public int LagClosing { get { return 0; } }
        public UInt128 Mask
        {
            // Bits from both pumps are OR-ed together, so the tandem claims every bit either pump
            // uses.
            get { return this.mask1 | this.mask2; }
        }
        #endregion
        public Pump() { }
        public Pump(IComponentCfg cfg, IList<IComponent> components) : base(cfg)
        {
            pumpCfg = cfg as PumpCfg;
        }
        public override void Initialize()
        {
            if (pumpCfg.DebugLevel == DebugMode.Off)
            {
                // Components are matched by configured name. A missing component, or one that is
                // not an IPump, aborts initialization with its name; an empty name is reported as
                // is.
                pump1 = MelsaviaComponents.FindComponent(pumpCfg.Pump1, StateMachine.Components) as IPump;
                if (pump1 == null)
                    throw new Exception(string.Format("Cannot find component {0}", pumpCfg.Pump1 != null ? pumpCfg.Pump1 : "<null>"));
                pump2 = MelsaviaComponents.FindComponent(pumpCfg.Pump2, StateMachine.Components) as IPump;
                if (pump2 == null)
                    throw new Exception(string.Format("Cannot find component {0}", pumpCfg.Pump2 != null ? pumpCfg.Pump2 : "<null>"));
                // These casts can yield null; TurnOn and TurnOff then command only the first pump,
                // or nothing at all.
                pumpFm1 = pump1 as IPumpFM;
                pumpFm2 = pump2 as IPumpFM;

                // Masks are read only from the three known pump types; any other IPump contributes
                // 0 and so adds no bits to Mask.
                if ((pump1 as BuiltIn.Pump.Pump) != null)
                    this.mask1 = ((BuiltIn.Pump.Pump)pump1).Mask;
                else if ((pump1 as Danfoss.VLT2800.Pump) != null)
                    this.mask1 = ((Danfoss.VLT2800.Pump)pump1).Mask;
                else if ((pump1 as Modbus.PumpFM.DanfossVLT.Pump) != null)
                    this.mask1 = ((Modbus.PumpFM.DanfossVLT.Pump)pump1).Mask;
                else
                    this.mask1 = 0;

                if ((pump2 as BuiltIn.Pump.Pump) != null)
                    this.mask2 = ((BuiltIn.Pump.Pump)pump2).Mask;
                else if ((pump2 as Danfoss.VLT2800.Pump) != null)
                    this.mask2 = ((Danfoss.VLT2800.Pump)pump2).Mask;
                else if ((pump2 as Modbus.PumpFM.DanfossVLT.Pump) != null)
                    this.mask2 = ((Modbus.PumpFM.DanfossVLT.Pump)pump2).Mask;
                else
                    this.mask2 = 0;

                log.FatalFormat("{0} initialized: {1}", Name, this);
            }
            else
            {
                log.FatalFormat("{0} simulated: {1}", Name, this);
            }
        }
        public void TurnOn(double powerArg)
        {
            // With both pumps controllable, each receives the same requested power, not half of
            // it.
            if (pumpFm1 != null && pumpFm2 != null)
            {
                pumpFm1.TurnOn(powerArg);
                pumpFm2.TurnOn(powerArg);
            }
            else if (pumpFm1 != null && pumpFm2 == null)
            {
                // With only the first pump, the 0 to 100 request is scaled onto 0 to 100 for one
                // pump: 30 gives 60 and 75 gives 100.
                if (powerArg >= 50)
                    pumpFm1.TurnOn(100.0);
                else
                    pumpFm1.TurnOn(2.0d*powerArg);
            }
        }
        public void TurnOff()
        {
            // When only the first pump implements IPumpFM, only it is switched off.
            if (pumpFm1 != null && pumpFm2 != null)
            {
                pumpFm1.TurnOff();
                pumpFm2.TurnOff();
            }
            else if (pumpFm1 != null)
                pumpFm1.TurnOff();
        }
        public IOperation TurnOnOp(double powerArg)
        {
            // A second command before Stop throws, so every TurnOnOp or TurnOffOp must be followed
            // by Start and Stop.
            if (currentOp != CurrentOp.None)
            {
                throw new System.Exception("Sequence error");
            }
            currentOp = CurrentOp.TurnOn;
            powerForOp = powerArg;

            return this;
        }
        public IOperation TurnOffOp()
        {
            if (currentOp != CurrentOp.None)
            {
                throw new System.Exception("Sequence error");
            }
            currentOp = CurrentOp.TurnOff;

            return this;
        }
        public void Start()
        {
            switch (currentOp)
            {
                case CurrentOp.TurnOn:
                    TurnOn(powerForOp);
                    break;
                case CurrentOp.TurnOff:
                // A Start with no pending command (None) also falls through to TurnOff.
                default:
                    TurnOff();
                    break;
            }
        }
        /// <summary>
        /// Commands take effect in Start, so the operation completes on its first Run.
        /// </summary>
        public Event Run()
        {
            return Event.TurnPumpOnOffDone;
        }
        public void Stop()
        {
            // Resetting to None is what allows the next TurnOnOp or TurnOffOp.
            currentOp = CurrentOp.None;
        }
    }
}
