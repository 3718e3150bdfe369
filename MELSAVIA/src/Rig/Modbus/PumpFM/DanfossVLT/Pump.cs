using System;
using System.Collections.Generic;
using log4net;
using SchematicDrawing;
using Dirichlet.Numerics;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UiBridge;
using DebugMode = global::Common.DebugMode;
using Telegram = global::Common.Telegram;

namespace MELSAVIA.Rig.Modbus.PumpFM.DanfossVLT
{
    /// <summary>
    /// Danfoss VLT frequency converter on a Modbus line. The drive takes its control word in coils
    /// 1 to 16 and its speed reference in coils 17 to 32 (0x4000 = 100 %), so one Force Multiple
    /// Coils telegram starts or stops the pump at a given power. The pump is also a valve of the
    /// feeding route: its state is its bit in the control board route.
    /// </summary>
    public class Pump : ComponentBase, IDevice, IOperation, IPumpFM, IValve, IDrawingItCmpntWithSetpoint
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Pump));

        /// <summary>
        /// Control word that runs the drive: data valid, start, and the "no" bits (no freeze, no
        /// quick stop, no coasting, no DC braking) that must stay set.
        /// </summary>
        public const ushort RunControlWord = (ushort)(CW.DataValid | CW.Start_NotRampStop | CW.Not_FreezeFreq | CW.Not_QuickStop | CW.Not_CoastingStop | CW.Not_DcBraking);
        /// <summary>
        /// Control word that ramps the drive down: the run word without the start bit.
        /// </summary>
        public const ushort StopControlWord = (ushort)(CW.DataValid | CW.Not_FreezeFreq | CW.Not_QuickStop | CW.Not_CoastingStop | CW.Not_DcBraking);
        /// <summary>
        /// Reference that stands for 100 % of the speed.
        /// </summary>
        public const int FullReference = 0x4000;

        private readonly PumpCfg pumpCfg;
        private Common.Modbus modbus; // parent
        private double power;
        private CurrentOp currentOp;
        private double powerForOp;

        public UInt128 Mask;

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        #region Properties from IValve
        public IDrawingItem DrawingItem { get { return pumpCfg; } }
        public int Delay { get { return pumpCfg.Delay; } }
        public ValveCategory Category { get { return ValveCategory.Feeding; } }
        public IValve CoupledTo { get { return null; } }
        public bool InvertCouple { get { return false; } }
        public int LagOpening { get { return 0; } }
        public int LagClosing { get { return 0; } }
        public bool State { get { return (StateMachine.ControlBoardMain.Route & Mask) != 0; } }
        #endregion

        #region Properties from IPump
        public double Power { get { return power; } }
        #endregion

        #region Setpoint from the drawing
        public double SetpointVal
        {
            get { return power; }
            set
            {
                if (value > 0) TurnOn(Math.Min(value, 100));
                else TurnOff();
            }
        }

        public void IncreaseSetpoint()
        {
            // Steps of 2 percent, up to 100.
            TurnOn(Math.Min(power + 2, 100));
        }

        public void DecreaseSetpoint()
        {
            // Reaching zero turns the pump off instead of running it at zero speed.
            if (power - 2 <= 0) TurnOff();
            else TurnOn(power - 2);
        }
        #endregion

        public Pump()
        {
        }

        public Pump(IComponentCfg cfg, IList<IComponent> components) : base(cfg)
        {
            pumpCfg = cfg as PumpCfg;
        }

        public override void Initialize()
        {
            // One bit per pump in the control board route; BitNr must stay below 128.
            Mask = (UInt128)1 << pumpCfg.BitNr;

            // UI requests for this pump's setpoint arrive through the bridge, filtered by name.
            Bridge.SetpointChangeHandler += (object sndr, SetpointChangeArgs args) =>
            {
                if (args.Name == Name)
                {
                    if (args.Increase) IncreaseSetpoint();
                    else DecreaseSetpoint();
                }
            };

            if (DebugLevel == DebugMode.None)
            {
                modbus = MelsaviaComponents.FindComponent(pumpCfg.ParentName) as Common.Modbus;
                if (modbus == null)
                    throw new Exception("Cannot find " + Name + " parent");
                // The address ties the replies of the drive to this pump's queue.
                modbus.ComponentNames[pumpCfg.ModbusAddress] = Name;
                log.FatalFormat("{0} initialized: {1}", Name, this);
            }
            else
            {
                modbus = null;
                log.FatalFormat("{0} simulated: {1}", Name, this);
            }
        }

        /// <summary>
        /// The telegram that writes the control word and the speed reference for a power in
        /// percent: address, Force Multiple Coils, coils 0 to 31 (4 data bytes, low byte first),
        /// CRC. E.g. address 1, run at 50 %: 01 0F 00 00 00 20 04 7C 04 00 20 + CRC.
        /// </summary>
        public static byte[] ControlTelegram(byte modbusAddress, ushort controlWord, double powerPct)
        {
            int reference = (int)(powerPct * FullReference / 100.0 + 0.5);
            if (reference < 0) reference = 0;
            if (reference > 0xFFFF) reference = 0xFFFF;
            byte[] telegram = new byte[]
            {
                modbusAddress,
                (byte)Function.ForceMultipleCoils,
                0x00, 0x00,                      // first coil
                0x00, 0x20,                      // 32 coils
                0x04,                            // 4 data bytes
                (byte)(controlWord & 0xFF), (byte)(controlWord >> 8),
                (byte)(reference & 0xFF), (byte)(reference >> 8),
                0x00, 0x00                       // CRC
            };
            Telegram.UpdateTelegramCRC(telegram);
            return telegram;
        }

        private void SendControl(ushort controlWord, double powerPct)
        {
            byte[] telegram = ControlTelegram(pumpCfg.ModbusAddress, controlWord, powerPct);
            if (modbus != null)
                modbus.SendMessage(telegram, Name);
            else
                log.Debug(Telegram.LogTelegram(string.Format("{0} simulated, not sent ", Name), telegram));
        }

        #region IDevice

        public void RunDeviceBefore()
        {
            // The drive echoes each write; replies are only logged, one per cycle.
            if (modbus != null && modbus.ReceivedTelegrams[pumpCfg.ModbusAddress].Count > 0)
            {
                byte[] reply = modbus.ReceivedTelegrams[pumpCfg.ModbusAddress].Dequeue();
                if (reply.Length >= 2 && (reply[1] & 0x80) != 0)
                    log.WarnFormat("{0} exception reply {1}", Name, Telegram.LogTelegram("", reply));
                else
                    log.Debug(Telegram.LogTelegram(string.Format("{0} reply ", Name), reply));
            }
        }

        public void RunDeviceAfter()
        {
        }

        public void StopDevice()
        {
            if (power > 0) TurnOff();
        }

        public void StopDevice2()
        {
        }

        #endregion

        #region IPumpFM

        public void TurnOn(double powerArg)
        {
            log.DebugFormat("{0}.TurnOn({1})", Name, powerArg);
            power = powerArg;
            SendControl(RunControlWord, powerArg);
        }

        public void TurnOff()
        {
            log.DebugFormat("{0}.TurnOff()", Name);
            power = 0;
            SendControl(StopControlWord, 0);
        }

        public enum CurrentOp
        {
            None,
            TurnOn,
            TurnOff
        }

        public IOperation TurnOnOp(double powerArg)
        {
            // One queued operation at a time; Stop resets it.
            if (currentOp != CurrentOp.None) throw new Exception("Sequence error");
            currentOp = CurrentOp.TurnOn;
            powerForOp = powerArg;
            return this;
        }

        public IOperation TurnOffOp()
        {
            if (currentOp != CurrentOp.None) throw new Exception("Sequence error");
            currentOp = CurrentOp.TurnOff;
            return this;
        }

        #endregion

        #region IOperation

        public void Start()
        {
            if (currentOp == CurrentOp.TurnOn)
                TurnOn(powerForOp);
            else
                TurnOff();
        }

        public Event Run()
        {
            // Done as soon as the telegram is queued; the drive ramps by itself.
            return Event.TurnPumpOnOffDone;
        }

        public void Stop()
        {
            currentOp = CurrentOp.None;
        }

        #endregion
    }
}
