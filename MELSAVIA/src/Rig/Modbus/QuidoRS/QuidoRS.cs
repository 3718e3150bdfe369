/*
 * Drives a Modbus slave with coil outputs and digital inputs through a parent Modbus component.
 * Initialize finds that parent and, with ReadInputs on, registers for polling. RunDeviceAfter then
 * sends a Read Input Status request on this device's turn, and RunDeviceBefore dequeues one
 * received telegram per call and decodes it into Inputs or logs a slave ID report. SetOutputs,
 * SetBit and ResetBit change a 32-bit output image under a lock on this object and send it whole
 * as Write Multiple Coils. With a watchdog bit configured, each write toggles it, and
 * RunDeviceBefore toggles and resends it after more than 3 s without a write. In any debug mode no
 * frame is sent.
 */
using System;
using log4net;

using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Modbus.Common;
using MELSAVIA.UI.Bench;

namespace MELSAVIA.Rig.Modbus.QuidoRS
{
    public class QuidoRS : ComponentBase, IDevice, IParallelOutput
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(QuidoRS));

        private readonly QuidoRSCfg quidoRSCfg;

        private Modbus.Common.Modbus modbus;
        /// <summary>
        /// Filled from the single data byte of a read-inputs reply, so only the first eight inputs
        /// are ever stored here.
        /// </summary>
        public UInt32 Inputs = 0;          // Current state of Inputs
        /// <summary>
        /// Holds all 32 bits, so the QuidoRS_2_32 variant can drive every output it sends.
        /// </summary>
        private UInt32 currentOutputs = 0;    // Current state of Outputs, possibly including 2 Watchdog bits
        private DateTime lastOutputsChange;   // Timestamp of last change of current state of outputs
        private UInt32 watchdogBitMask;       // Derived from QuidoRSCfg.WatchdogBitNr (0 if no watchdog)
        /// <summary>
        /// Stays -1 unless Initialize registers for polling, which happens only with ReadInputs on;
        /// RunDeviceAfter uses it to ask the parent whether it may send.
        /// </summary>
        private int ticketNumber;         // To poll Modbus if needed

        public override string ToString() { return string.Format("{0}({1})", ClassName, Cfg.ToString(-1)); }

        //If other componets need a figure to choose a variant then this propertey returns that figure.
        public QuidoVariant Variant
        {
            get { return quidoRSCfg.Variant; }
        }

        public uint CurrentOutputs
        {
            get { return currentOutputs; }
        }

        public QuidoRS()
        { }

        public QuidoRS(IComponentCfg cfg, System.Collections.Generic.IList<IComponent> components):base(cfg)
        {
            // A cfg of any other type leaves quidoRSCfg null.
            quidoRSCfg = cfg as QuidoRSCfg;
            ticketNumber = -1;
        }

        public override void Initialize()
        {
            // Everything below runs only without debug mode. E.g. WatchdogBitNr 4 with the
            // watchdog enabled gives the mask 1 << 4 = 0x10; a disabled watchdog leaves 0, which
            // turns off every toggle in this class.
            if (DebugLevel == global::Common.DebugMode.NoDebug)
            {
                // Determine which bit is the watchdog bit
                watchdogBitMask = (quidoRSCfg.WatchdogEnabled ? (UInt32)(1 << quidoRSCfg.WatchdogBitNr) : (UInt32)0);

                modbus = MelsaviaComponents.FindComponent(quidoRSCfg.ParentName) as Modbus.Common.Modbus;
                if (modbus == null)
                    throw new Exception("Cannot find " + Name + " parent");

                // Records this component's name under its slave address in the parent.
                modbus.ComponentNames[quidoRSCfg.ModbusAddress] = Name;
                if (quidoRSCfg.ReadInputs)
                    ticketNumber = modbus.RegisterForPolling();

                log.FatalFormat("{0} initialized: {1}", Name, this);
            }
            else
                log.FatalFormat("{0} simulated: {1}", Name, this);
        }

        public void RunDeviceBefore()
        {
            if (DebugLevel == global::Common.DebugMode.NoDebug)
            {
                // Toggle the watchdog bit if the outputs have not changed for 3 seconds
                lock (this)
                {
                    // SendOutputs stamps lastOutputsChange, so while nothing else is written the
                    // bit flips and is resent roughly every 3 seconds, as often as this method is
                    // called.
                    if (watchdogBitMask != 0 && DateTime.Now - lastOutputsChange > new TimeSpan(0, 0, 0, 0, 3000))
                    {
                        currentOutputs = (UInt32)(currentOutputs ^ watchdogBitMask);
                        SendOutputs(currentOutputs);
                    }
                }

                // Check for error messages and capture received Inputs
                if (modbus.ReceivedTelegrams[quidoRSCfg.ModbusAddress].Count > 0)
                {
                    // Only one queued telegram is handled per call; the two checks below test it
                    // independently, and a telegram matching neither is dropped.
                    byte[] receivedTelegram = modbus.ReceivedTelegrams[quidoRSCfg.ModbusAddress].Dequeue();

                    // Response to a report slave ID command
                    if (receivedTelegram.Length >= 8 &&
                        receivedTelegram[1] == 0x11 // Report Slave ID
                        && receivedTelegram[2] == receivedTelegram.Length - 5 // Byte count
                        )
                    {
                        // Byte 2 must equal the length minus 5 (address, function, count and two
                        // trailing bytes). For a 12-byte reply, byte 3 is logged as the address,
                        // byte 4 is skipped and the 5 bytes at index 5 to 9 are read as ASCII.
                        int strLength = receivedTelegram.Length - 7;
                        byte deviceInfo = receivedTelegram[3];
                        string messageInfo = System.Text.Encoding.ASCII.GetString(receivedTelegram, 5, strLength);
                        string message = string.Format("Device detected: Address = {0}, Message = {1}", deviceInfo, messageInfo);
                        log.Warn(message);
                    }

                    // Response to a read inputs command
                    if (receivedTelegram.Length == 6 &&
                        receivedTelegram[1] == 0x02 // Read Input Status
                        && receivedTelegram[2] == receivedTelegram.Length - 5 // Byte count
                        )
                    {
                        // Only a 6-byte reply qualifies: address, 0x02, count 1, one data byte and
                        // two trailing bytes.
                        byte message = receivedTelegram[3];
                        this.Inputs = message;
                        string messageInfo = string.Format("Inputs = 0x{0}", message.ToString("X2"));
                        log.Warn(messageInfo);
                    }
                }
            }
        }

        public void RunDeviceAfter()
        {
            // The request reads from input 0: 4 inputs for the 4_4 variant, 8 for 8_8 and 2 for
            // any other variant.
            if (DebugLevel == global::Common.DebugMode.NoDebug)
            {
                // Poll(query) received Inputs
                if (quidoRSCfg.ReadInputs && modbus.IsMyTurn(ticketNumber))
                    modbus.SendMessage(quidoRSCfg.ModbusAddress, 0x02, 0, (UInt16)(quidoRSCfg.Variant == QuidoVariant.QuidoRS_4_4 ? 4 : quidoRSCfg.Variant == QuidoVariant.QuidoRS_8_8 ? 8 : 2), Name); // Read Input State
            }
        }

        public void StopDevice()
        {
            // Turns all outputs off, the watchdog bit included, without changing currentOutputs,
            // so a later SetBit starts again from the previous image.
            SendOutputs(0);
        }

        public void StopDevice2()
        {
        }

        public void SetOutputs(UInt32 outputs)
        {
            lock (this)
            {
                // The caller's bits replace the image, but the current watchdog bit is kept and
                // then toggled. With mask 0x10, current 0x10 and outputs 0x03, the result is 0x13
                // and then 0x03.
                currentOutputs = (UInt32)(outputs | (currentOutputs & watchdogBitMask));
                if (watchdogBitMask != 0)
                    currentOutputs = (UInt32)(currentOutputs ^ watchdogBitMask); // Toggle watchdog bit
                SendOutputs(currentOutputs);
            }
        }

        public void SetBit(UInt32 bitMask)
        {
            lock (this)
            {
                // Adds the given bits to the existing image; like every write, it also flips the
                // watchdog bit when one is configured.
                currentOutputs = (UInt32)(currentOutputs | bitMask);
                if (watchdogBitMask != 0)
                    currentOutputs = (UInt32)(currentOutputs ^ watchdogBitMask); // Toggle watchdog bit
                SendOutputs(currentOutputs);
            }
        }

        public void ResetBit(UInt32 bitMask)
        {
            lock (this)
            {
                // Clears the given bits and, like SetBit, flips the watchdog bit and sends the
                // whole image.
                currentOutputs = (UInt32)(currentOutputs & ~bitMask);
                if (watchdogBitMask != 0)
                    currentOutputs = (UInt32)(currentOutputs ^ watchdogBitMask); // Toggle watchdog bit
                SendOutputs(currentOutputs);
            }
        }

        private void SendOutputs(UInt32 outputs)
        {
            if (DebugLevel == global::Common.DebugMode.NoDebug)
            {
                byte addr = quidoRSCfg.ModbusAddress;
                byte funcCode = 0x0f;      // Write Multiple Coils
                // The image is split lowest byte first, e.g. 0x00012345 gives d0 0x45, d1 0x23, d2
                // 0x01, d3 0x00.
                byte d0 = (byte)(outputs & 0xff);
                byte d1 = (byte)(outputs >> 8);
                byte d2 = (byte)(outputs >> 16);
                byte d3 = (byte)(outputs >> 24);


                // Each frame writes coils from address 0 with the quantity and byte count of the
                // variant: 4_4 and 8_8 send only d0, 2_16 sends d0 and d1, and 2_32 sends all
                // four. The last two zero bytes sit where a Modbus RTU frame carries its CRC. Any
                // other variant sends nothing.
                if (quidoRSCfg.Variant == QuidoVariant.QuidoRS_4_4)
                    modbus.SendMessage(new byte[] { addr, funcCode, 0x00, 0x00, 0x00, 0x04, 0x01, d0, 0x00, 0x00 }, Name);
                else if (quidoRSCfg.Variant == QuidoVariant.QuidoRS_8_8)
                    modbus.SendMessage(new byte[] { addr, funcCode, 0x00, 0x00, 0x00, 0x08, 0x01, d0, 0x00, 0x00 }, Name);
                else if (quidoRSCfg.Variant == QuidoVariant.QuidoRS_2_16)
                    modbus.SendMessage(new byte[] { addr, funcCode, 0x00, 0x00, 0x00, 0x10, 0x02, d0, d1, 0x00, 0x00 }, Name);
                else if (quidoRSCfg.Variant == QuidoVariant.QuidoRS_2_32)
                    modbus.SendMessage(new byte[] { addr, funcCode, 0x00, 0x00, 0x00, 0x20, 0x04, d0, d1, d2, d3, 0x00, 0x00 }, Name);

                // Updated even when no variant matched, which also holds off the watchdog resend.
                lastOutputsChange = DateTime.Now;
            }
        }

        public IOperation SetOutputsOp(UInt32 outValue)
        {
            // Each call returns a new operation bound to this device.
            return new SetOutputsOp(this, outValue);
        }

        public IOperation ShowBenchWaitingOp()
        {
            return new ShowBenchWaitingOp(this);
        }

        public IOperation ShowBenchErrorOp()
        {
            return new ShowBenchErrorOp(this);
        }
    }
}
