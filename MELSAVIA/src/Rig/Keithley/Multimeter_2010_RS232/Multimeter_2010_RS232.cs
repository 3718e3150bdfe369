/*
 * Polls a multimeter over a serial port for resistance readings on channels 1 to 5, one channel at
 * a time, and keeps the latest value for each channel in Resistance. Callers register channels
 * with StartReadingMultimeter and release them with StopReadingMultimeter. The first registered
 * channel starts the scan cycle, and releasing the last one stops it. The cycle is a state
 * machine: RunDeviceAfter sends one command and moves to the next state, and RunDeviceBefore
 * gathers serial input and parses a pending reply, so after Initialize the host calls both
 * repeatedly. MultimeterCfg holds the serial settings, and Factory builds the device and its
 * configuration.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.UI.Bench.Components;
using Component = Config.Entities.Component;

namespace MELSAVIA.Rig.Keithley.Multimeter_2010_RS232
{
    public class Multimeter : ComponentBase, IDevice, IComponent
    {
        static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Multimeter));
        private readonly MultimeterCfg multimeterCfg;
        /// <summary>
        /// ChannelFrom and ChannelTo bound the valid channel numbers, both ends included; every
        /// public command rejects numbers outside them.
        /// </summary>
        public const int ChannelFrom = 1;
        public const int ChannelTo = 5;
        
        /// <summary>
        /// Indexed directly by channel number, so it has ChannelTo + 1 entries and index 0 is never
        /// written. It holds absolute values, is 0 until a reading arrives, and is cleared again
        /// whenever a new scan starts.
        /// </summary>
        public double[] Resistance;

        /// <summary>
        /// Each state name reads "done_next": the step just taken and the step RunDeviceAfter or
        /// RunDeviceBefore takes next. Off falls to the default branch of RunDeviceAfter, so
        /// nothing is sent.
        /// </summary>
        private enum ScanState { Off, Start_Reset, Reset_Reset2, Reset2_SwitchChnl, SwitchChnl_Read, Read_Receive, Receive_SwitchChnl };
        private SerialPort serialPort;
        private StringBuilder receivedData;
        /// <summary>
        /// Counts RunDeviceBefore calls made while a reply is still incomplete; at 5 the channel is
        /// given up.
        /// </summary>
        private int readAttemptsCount;

        /// <summary>
        /// Gets one entry per accepted start call, duplicates included, so it counts how many
        /// callers still want each channel.
        /// </summary>
        private IList<int> listOfReadOperations;
        /// <summary>
        /// Holds the distinct channels in the order they were first requested; the scan visits them
        /// round robin in this order.
        /// </summary>
        private IList<int> listOfChannels;
        private int nextChannelIx;
        /// <summary>
        /// Holds the channel whose reply is awaited. It is 0 until the first switch command, and
        /// RunDeviceBefore skips that value as out of range.
        /// </summary>
        private int currentChannel;

        private ScanState scanState;

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        #region constructor / destructor

        public Multimeter()
        {

        }

        public Multimeter(IComponentCfg cfg)
            : base(cfg)
        {
            multimeterCfg = cfg as MultimeterCfg;
            log.Warn(ToString());
        }

        #endregion

        #region Device interface

        /// <summary>
        /// Must run before any start or stop command, because it creates the lists. The port is
        /// opened only when DebugLevel is None. In every other mode serialPort stays null, both Run
        /// methods return at once, and every reading stays 0.
        /// </summary>
        public override void Initialize()
        {
            Resistance = new double[ChannelTo + 1];
            for (int i = 0; i < Resistance.Length; i++)
                Resistance[i] = 0;

            receivedData = new StringBuilder();
            readAttemptsCount = 0;

            listOfReadOperations = new List<int>();
            listOfChannels = new List<int>();
            nextChannelIx = 0;
            currentChannel = 0;
            scanState = ScanState.Off;

            if (multimeterCfg.DebugLevel == DebugMode.None)
            {
                // For example, ComPortNr 5 gives "COM5".
                string portName = "COM" + multimeterCfg.ComPortNr;
                serialPort = new SerialPort(portName, multimeterCfg.BaudRate, multimeterCfg.Parity, multimeterCfg.DataBits, multimeterCfg.StopBits);
                serialPort.Handshake = multimeterCfg.Handshake;
                serialPort.Open();

                log.FatalFormat("{0} - Device successfully initialized", Name);
            }
            else
            {
                serialPort = null;  // simulated device
                log.FatalFormat("{0} - Device simulated", Name);
            }
        }

        #endregion

        #region Commands
        /// <summary>
        /// Returns false only for an out-of-range channel. Example: start(3) twice leaves
        /// listOfReadOperations as [3,3] and listOfChannels as [3], and the scan starts on the
        /// first call only.
        /// </summary>
        public bool StartReadingMultimeter(int channel)
        {
            log.DebugFormat("StartReadingMultimeter({0})", channel);

            if ((channel < ChannelFrom) || (channel > ChannelTo))
                return false;

            listOfReadOperations.Add(channel);

            if (!listOfChannels.Contains(channel))
            {
                listOfChannels.Add(channel);
                // Count is 1 only when the list was empty before this call, so an ongoing scan is
                // never restarted.
                if (listOfChannels.Count == 1) // if the 1st reading operation on the list
                    StartScanning(); // start scanning cycle
            }

            return true;
        }

        /// <summary>
        /// Returns false for an out-of-range channel or one with no open start entry. The channel
        /// leaves the scan only when its last start entry is removed.
        /// </summary>
        public bool StopReadingMultimeter(int channel)
        {
            log.DebugFormat("StopReadingMultimeter({0})", channel);
            if ((channel < ChannelFrom) || (channel > ChannelTo))
                return false;

            if (!listOfReadOperations.Remove(channel))
                return false;

            // Another start entry for this channel is still open, so it stays in the scan.
            if (listOfReadOperations.Contains(channel))
                return true;

            for (int i = 0; i < listOfChannels.Count; i++)
            {
                if (listOfChannels[i] == channel)
                {
                    listOfChannels.RemoveAt(i);

                    if (listOfChannels.Count == 0) // if no reading operations left
                        StopScanning(); // stop scanning cycle
                    else
                    {
                        // Example: channels [1,2,4] with nextChannelIx 2, which points at 4.
                        // Removing 2 at i=1 leaves [1,4], and the index drops to 1, so it still
                        // points at 4.
                        if (nextChannelIx > i) // adjust the next channel index
                            nextChannelIx--;
                        // Example: channels [1,2] with nextChannelIx 1. Removing 2 at i=1 does not
                        // lower the index, but 1 >= Count 1, so it wraps to 0.
                        if (nextChannelIx >= listOfChannels.Count) // removed entry was the last one and next
                            nextChannelIx = 0;  // go back to the first item on the list
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns 0 both for an invalid channel and for a channel with no reading yet.
        /// </summary>
        public double ReadResistance(int channelNr)
        {
            if ((channelNr < ChannelFrom) || (channelNr > ChannelTo))
                return 0;

            return Resistance[channelNr];
        }
        #endregion
        
        #region Multimeter scanning
        /// <summary>
        /// Clears old readings and the index, then hands over to RunDeviceAfter, whose next call
        /// sends the reset command.
        /// </summary>
        private void StartScanning()
        {
            for (int i = 0; i < Resistance.Length; i++)
                Resistance[i] = 0;

            nextChannelIx = 0;
            currentChannel = 0;

            scanState = ScanState.Start_Reset;
        }

        /// <summary>
        /// Only halts the state machine: the port stays open and Resistance keeps its last values.
        /// </summary>
        private void StopScanning()
        {
            scanState = ScanState.Off;
        }

        #endregion

        #region communication methods
        /// <summary>
        /// Appends CR LF to the command. In SimulateAll mode nothing is written.
        /// </summary>
        public void SendMessage(string message)
        {
            if (multimeterCfg.DebugLevel == DebugMode.SimulateAll)
                return;

            serialPort.Write(message + "\r\n");
            log.DebugFormat("Sending message {0}", message);
        }

        #endregion

        #region IDevice interface

        /// <summary>
        /// Drains the port into receivedData on every call, whatever the state. Parsing happens
        /// only while a read reply is awaited.
        /// </summary>
        public void RunDeviceBefore()
        {
            if (serialPort == null) return;

            receivedData.Append(serialPort.ReadExisting());

            if (scanState == ScanState.Read_Receive)
                if ((currentChannel >= ChannelFrom) && (currentChannel <= ChannelTo))
                {
                    int receivedDataLength = receivedData.Length;
                    string recv;
                    double readValue;

                    // A reply counts as complete when the buffer ends in CR LF. The whole buffer,
                    // minus that terminator, is then parsed as one number; the buffer was cleared
                    // when the query was sent.
                    if ((receivedDataLength >= 2) && (receivedData[receivedDataLength - 2] == '\r') && (receivedData[receivedDataLength - 1] == '\n'))      // data received
                    {
                        recv = receivedData.ToString().Substring(0, receivedDataLength - 2);
                        log.DebugFormat("Received message {0}", recv);

                        if (Utils.TryParseEDouble(recv, out readValue))
                        {
                            // If parsing fails, the channel keeps its previous value, and the scan
                            // still moves on to the next channel.
                            Resistance[currentChannel] = Math.Abs(readValue);
                            log.DebugFormat("Resistance[{0}] = {1}", currentChannel, readValue);
                        }
                        scanState = ScanState.Receive_SwitchChnl; // process next channel
                    }
                    else // data not received yet
                    {
                        // After five calls without a terminated reply, the channel keeps its old
                        // value and the cycle moves on.
                        if (++readAttemptsCount >= 5) // if too many failed read attempts
                        {
                            scanState = ScanState.Receive_SwitchChnl; // process next channel
                            readAttemptsCount = 0;
                        }
                    }
                }
                else
                    scanState = ScanState.Receive_SwitchChnl;      // invalid channel number, do not process
        }

        /// <summary>
        /// Sends at most one command per call: a reset, then the resistance configure command, then
        /// a repeating loop of switching the channel, sending a read query, and waiting while
        /// RunDeviceBefore collects the reply.
        /// </summary>
        public void RunDeviceAfter()
        {
            if (serialPort == null) return;

            switch (scanState)
            {
                case ScanState.Start_Reset:
                    SendMessage("*RST");
                    scanState = ScanState.Reset_Reset2;
                    break;

                case ScanState.Reset_Reset2:
                    SendMessage(":conf:fres");
                    scanState = ScanState.Reset2_SwitchChnl;
                    break;

                case ScanState.Reset2_SwitchChnl:
                case ScanState.Receive_SwitchChnl:
                    // If the index is out of range, no switch is sent and currentChannel keeps its
                    // old value, but the state still moves on to the read.
                    if ((nextChannelIx >= 0) && (nextChannelIx < listOfChannels.Count))
                    {
                        currentChannel = listOfChannels[nextChannelIx];

                        SendMessage($":rout:clos (@{currentChannel})");

                        // Round robin: with channels [1,3,5], closing 5 wraps the index back to 0,
                        // so channel 1 comes next.
                        if (++nextChannelIx >= listOfChannels.Count) // if channel index wrapped around
                            nextChannelIx = 0;  // go back to the first item on the list
                    }
                    scanState = ScanState.SwitchChnl_Read;
                    break;

                case ScanState.SwitchChnl_Read:
                    SendMessage(":read?");
                    scanState = ScanState.Read_Receive; // wait for the result
                    // Clears buffered leftovers and the attempt count, so the next RunDeviceBefore
                    // parses only the reply to this query.
                    receivedData.Clear();
                    readAttemptsCount = 0;
                    break;

                case ScanState.Read_Receive:
                    break;

                default:
                    return;
            }
        }

        /// <summary>
        /// Closes the port and sets it to null, so later Run calls do nothing.
        /// </summary>
        public void StopDevice()
        {
            if (multimeterCfg.DebugLevel == DebugMode.SimulateAll)
                return;

            if (serialPort != null)
            {
                serialPort.Close();
                serialPort = null;
            }
        }

        public void StopDevice2()
        {
        }
        #endregion
    }

    /// <summary>
    /// Serial port settings for the multimeter, saved and loaded through the shared XmlSerializer.
    /// </summary>
    public class MultimeterCfg : ComponentCfgBase, IComponentCfg
    {
        /// <summary>
        /// Built once and shared by GetSerializer and CmpntCfgFromCmpntEntity.
        /// </summary>
        public static System.Xml.Serialization.XmlSerializer Serializer =
            System.Xml.Serialization.XmlSerializer.FromTypes(new[] { typeof(MultimeterCfg) })
                [0];

        public int ComPortNr;
        public int BaudRate;
        public System.IO.Ports.Parity Parity;
        public int DataBits;
        public System.IO.Ports.StopBits StopBits;
        public System.IO.Ports.Handshake Handshake;

        public override System.Xml.Serialization.XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            return new MultimeterCfgCtrl();
        }

        private MultimeterCfg()
        { }

        /// <summary>
        /// Defaults: COM5, 9600 baud, 8 data bits, no parity, one stop bit, no handshake, no
        /// parent.
        /// </summary>
        public MultimeterCfg(string name, IComponentFactory factory)
            : this()
        {
            Name = name;
            Factory = factory;
            ParentName = string.Empty;
            ComPortNr = 5;
            BaudRate = 9600;
            Parity = System.IO.Ports.Parity.None;
            DataBits = 8;
            StopBits = StopBits.One;
            Handshake = Handshake.None;
        }

        /// <summary>
        /// One-line summary, used by Multimeter.ToString for its log output.
        /// </summary>
        public string ToString(int i)
        {
            return $"Name={Name}, Com{ComPortNr}, {BaudRate}Bd, {DataBits}-bits, parity={Parity}, stopBits={StopBits}, {Handshake}";
        }
    }

    public class Factory : IComponentFactory
    {
        /// <summary>
        /// "MELSAVIA.Rig.Keithley.Multimeter_2010_RS232" gives
        /// "Keithley.Multimeter_2010_RS232", which DefaultConfig also uses as the default
        /// name.
        /// </summary>
        public string ClassName => GetType().Namespace.Substring("MELSAVIA.Rig.".Length);
        public override string ToString()
        {
            return ClassName;
        }

        #region IComponentType Members

        /// <summary>
        /// Returns a device without a configuration: multimeterCfg is null.
        /// </summary>
        public IComponent DummyComponent()
        {
            return new Multimeter();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new Multimeter(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            // The default component name is the same string as ClassName.
            return new MultimeterCfg(GetType().Namespace.Substring("MELSAVIA.Rig.".Length), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            // Rebuilds a configuration from a stored entity with the shared serializer, binding it
            // to this factory.
            return ComponentCfgBase.CreateFromDbEntity(MultimeterCfg.Serializer, component, this);
        }
        #endregion
    }
}
