/*
 * Holds the serial settings of a HART line and exposes them as six indexed parameters for a
 * generic editor. Index 0 is the COM port number, and 1 to 5 are baud rate, data bits, parity,
 * stop bits and handshake. ParamValues lists the allowed strings from fixed tables, ValidateParam
 * checks text against them, UpdateParam applies text and reports whether a value changed, and
 * ToString formats one or all parameters. Clone copies the serial settings into a new instance.
 */
using System.IO.Ports;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;
using Common;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Hart.Common
{
    public class HartCfg : ComponentCfgBase, IComponentCfg, IParamsProvider
    {
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(HartCfg) })[0];

        /// <summary>
        /// The order here is the parameter index used by every indexed method; ParamsCount returns
        /// 6.
        /// </summary>
        private readonly string[] paramNames = {
            "Com port number", "Baud rate", "Data bits", "Parity", "Stop bits", "Handshake"
        };

        /// <summary>
        /// These tables bound ParamValues and the text that UpdateParam and ValidateParam accept,
        /// so an entry added here becomes selectable and valid.
        /// </summary>
        private static readonly int[] AllBaudRates =
            { 300, 600, 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 };

        private static readonly Parity[] AllParities =
            { Parity.None, Parity.Even, Parity.Odd };

        private static readonly int[] AllDataBits =
            { 7, 8 };

        /// <summary>
        /// StopBits.None is not offered, because SerialPort rejects it when set and Initialize
        /// would throw.
        /// </summary>
        private static readonly StopBits[] AllStopBits =
            { StopBits.One, StopBits.OnePointFive, StopBits.Two };

        private static readonly Handshake[] AllHandshakes =
            { Handshake.None, Handshake.XOnXOff, Handshake.RequestToSend, Handshake.RequestToSendXOnXOff };

        /// <summary>
        /// Public fields, which XmlSerializer stores; Hart.Initialize builds "COM" plus ComPortNr
        /// and passes the others to SerialPort.
        /// </summary>
        public int ComPortNr;
        public int BaudRate;
        public int DataBits;
        public Parity Parity;
        public StopBits StopBits;
        public Handshake Handshake;

        public override XmlSerializer GetSerializer()
        {
            return HartCfg.Serializer;
        }

        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
        {
            return new ComponentCfgCtrl(this, null);
        }

        /// <summary>
        /// The fields keep their type defaults (0, Parity.None, StopBits.None, Handshake.None)
        /// until deserialization or CopyContentTo fills them.
        /// </summary>
        private HartCfg()
        {
        }

        public HartCfg(string name, IComponentFactory factory)
            : this()
        {
            Name = name;
            Factory = factory;
            ParentName = string.Empty;
            // Runs after the name and factory are set, so a new configuration starts at the
            // InitializeAll defaults.
            InitializeAll();
        }

        public string ComponentName
        {
            get { return Name; }
        }

        // initialize all parameters to default values
        public void InitializeAll()
        {
            ComPortNr = 3;
            BaudRate = 1200;
            DataBits = 8;
            Parity = Parity.Odd;
            StopBits = StopBits.One;
            Handshake = Handshake.None;
        }

        // get parameter name
        public string ParamName(int i)
        {
            // Throws IndexOutOfRangeException for an index outside 0 to 5.
            return paramNames[i];
        }

        // get number of parameters
        public int ParamsCount()
        {
            return paramNames.Length;
        }

        // Get allowed string values of parameter i, returns null if the parameter has no fixed set of values
        public ICollection<string> ParamValues(int i)
        {
            // Index 0 and unknown indices return null, because the port number is typed freely and
            // checked only by ValidateParam. Baud rates come out as "300" to "115200", and the
            // enum parameters as their names, such as "RequestToSendXOnXOff".
            ICollection<string> list = new List<string>();
            switch (i)
            {
                case 1:
                    foreach (int value in AllBaudRates)
                        list.Add(value.ToString());
                    break;
                case 2:
                    foreach (int value in AllDataBits)
                        list.Add(value.ToString());
                    break;
                case 3:
                    foreach (Parity value in AllParities)
                        list.Add(value.ToString());
                    break;
                case 4:
                    foreach (StopBits value in AllStopBits)
                        list.Add(value.ToString());
                    break;
                case 5:
                    foreach (Handshake value in AllHandshakes)
                        list.Add(value.ToString());
                    break;
                default:
                    return null;
            }
            return list;
        }

        // Get string representation of component parameters
        // i == -1: the whole configuration
        public string ToString(int i)
        {
            // -1 selects the full summary; with the InitializeAll defaults it reads "Com3, 1200Bd,
            // 8-bits, parity=Odd, stopBits=One, None".
            if (i == -1)
            {
                return string.Format("Com{0}, {1}Bd, {2}-bits, parity={3}, stopBits={4}, {5}",
                    ComPortNr, BaudRate, DataBits, Parity, StopBits, Handshake);
            }
            switch (i)
            {
                case 0: return ComPortNr.ToString();
                case 1: return BaudRate.ToString();
                case 2: return DataBits.ToString();
                case 3: return Parity.ToString();
                case 4: return StopBits.ToString();
                case 5: return Handshake.ToString();
                // Other indices return an empty string rather than throwing.
                default: return string.Empty;
            }
        }

        // Update component parameter i from its string representation
        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            switch (i)
            {
                case 0: // port number
                    {
                        // Text that is not an integer throws FormatException, and too large a
                        // number throws OverflowException; ValidateParam returns false for both.
                        // Any integer is stored here, since the 1 to 999 range is checked only in
                        // ValidateParam.
                        if (ComPortNr != Int32.Parse(strValue))
                        {
                            ComPortNr = Int32.Parse(strValue);
                            return CfgUpdateFlags.ParamChanged;
                        }
                        return CfgUpdateFlags.NoAction;
                    }
                case 1: // baud rate
                    {
                        // Only an exact match to a table entry that differs from the current value
                        // changes it; unknown text and the current value both give NoAction, so
                        // unknown text is reported only by ValidateParam.
                        foreach (int value in AllBaudRates)
                            if (strValue == value.ToString() && BaudRate != value)
                            {
                                BaudRate = value;
                                return CfgUpdateFlags.ParamChanged;
                            }
                        return CfgUpdateFlags.NoAction;
                    }
                case 2: // data bits
                    {
                        foreach (int value in AllDataBits)
                            if (strValue == value.ToString() && DataBits != value)
                            {
                                DataBits = value;
                                return CfgUpdateFlags.ParamChanged;
                            }
                        return CfgUpdateFlags.NoAction;
                    }
                case 3: // parity
                    {
                        // Enum names compare case-sensitively, so "odd" matches nothing and gives
                        // NoAction, while "Odd" changes Parity only if it differs.
                        foreach (Parity value in AllParities)
                            if (strValue == value.ToString() && Parity != value)
                            {
                                Parity = value;
                                return CfgUpdateFlags.ParamChanged;
                            }
                        return CfgUpdateFlags.NoAction;
                    }
                case 4: // stop bits
                    {
                        foreach (StopBits value in AllStopBits)
                            if (strValue == value.ToString() && StopBits != value)
                            {
                                StopBits = value;
                                return CfgUpdateFlags.ParamChanged;
                            }
                        return CfgUpdateFlags.NoAction;
                    }
                case 5: // handshake
                    {
                        foreach (Handshake value in AllHandshakes)
                            if (strValue == value.ToString() && Handshake != value)
                            {
                                Handshake = value;
                                return CfgUpdateFlags.ParamChanged;
                            }
                        return CfgUpdateFlags.NoAction;
                    }
                default:
                    // Unknown indices change nothing.
                    return CfgUpdateFlags.NoAction;
            }
        }

        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = string.Empty;
            switch (i)
            {
                case 0: // com port number
                    // expects numbers 1 to 999 (COM1 to COM999)
                    int num;
                    // TryParse keeps non-numeric text from throwing; "0" or "1000" fail the range
                    // and fall through to the message.
                    if (int.TryParse(strValue, out num) && num > 0 && num <= 999)
                        return true;
                    break;
                case 1: // baud rate
                    foreach (int value in AllBaudRates)
                        if (strValue == value.ToString())
                            return true;
                    break;
                case 2: // data bits
                    foreach (int value in AllDataBits)
                        if (strValue == value.ToString())
                            return true;
                    break;
                case 3: // parity
                    foreach (Parity value in AllParities)
                        if (strValue == value.ToString())
                            return true;
                    break;
                case 4: // stop bits
                    foreach (StopBits value in AllStopBits)
                        if (strValue == value.ToString())
                            return true;
                    break;
                case 5: // handshake
                    foreach (Handshake value in AllHandshakes)
                        if (strValue == value.ToString())
                            return true;
                    break;
                default:
                    // Unknown indices return early, because ParamName would throw for them.
                    message = "Invalid index";
                    return false;
            }
            // Reached for every known index whose text failed; for example, index 1 with "1000"
            // gives "Baud rate is invalid".
            message = ParamName(i) + " is invalid";
            return false;
        }

        // copies all members of the instance to prms
        private void CopyContentTo(HartCfg prms)
        {
            // Only ParentName and the six serial settings are copied; Name, Factory and other base
            // members keep the private constructor's defaults in a clone.
            prms.ParentName = this.ParentName;
            prms.ComPortNr = this.ComPortNr;
            prms.BaudRate = this.BaudRate;
            prms.DataBits = this.DataBits;
            prms.Parity = this.Parity;
            prms.StopBits = this.StopBits;
            prms.Handshake = this.Handshake;
        }

        public IParamsProvider Clone()
        {
            // Uses the private constructor, so InitializeAll does not run and the serial settings
            // come only from CopyContentTo.
            var clone = new HartCfg();
            CopyContentTo(clone);
            return clone;
        }

        // Update the embedded database
        public bool UpdateEmbeddedDbEntity()
        {
            // Does no work and always reports success.
            return true;
        }
    }
}
