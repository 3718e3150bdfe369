/*
 * Holds the settings for a serial-connected scale and exposes them to an editor as a fixed list of
 * 16 indexed parameters. ParamName, ParamValues, ToString(int), ValidateParam and UpdateParam all
 * use the same index order as paramNames, from 0 for the port number to 15 for the mass unit. The
 * expected flow is to validate a string, then apply it; every accepted change requests a reset.
 * Fields outside that list, such as calibration, buoyancy density and drawing positions, are
 * reached only through the properties themselves, for example during XML serialization with the
 * shared Serializer.
 */
using System;
using System.IO.Ports;
using System.Xml.Serialization;
using Common;
using SchematicDrawing;
using System.Collections.Generic;

namespace MELSAVIA.Rig.Scales.MettlerToledo
{
    public class ScaleCfg : ComponentCfgBase, MELSAVIA.Rig.GenericDevices.IScaleCfg, IDrawingItemWithMeasuredVal, IParamsProvider
    {
        /// <summary>
        /// Serial link settings, reached through indexes 0 to 6.
        /// </summary>
        public int                  ComPortNr;
        public int                  BaudRate;
        public Parity               Parity;
        public int                  DataBits;
        public StopBits             StopBits;
        public Handshake            Handshake;
        public Protocol             Protocol;

        /// <summary>
        /// Returns the one static Serializer, so every instance shares the same XmlSerializer.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        /// <summary>
        /// The entity list is not used; the control is built around this instance only.
        /// </summary>
        public Generic.IComponentCfgCtrl GetControl( IList<Config.Entities.Component> cmpntEntities )
        {
            return new Configs.ParamsProvider.ComponentCfgCtrl(this);
        }

        /// <summary>Maximal capacity of the scale</summary>
        public double               Capacity            { get; set; }

        /// <summary>The result of a measurement is Empty, if it is less than this.Empty</summary>
        public double               Empty               { get; set; }

        /// <summary>Valid when Scale is closed. It gives a some kind of hysteresis when scale is empty.</summary>
        public double               EmptyUp             { get; set; }

        /// <summary>Has no effect when the valve is off. Name of the valve that, when openend, can drain this scale.</summary>
        public string               DrainValve          { get; set; }

        /// <summary>How long the valve is open. And how long turbopump is on when valve turns off.</summary>
        public int                  DrainTimeSec        { get; set; }

        /// <summary>The scale size</summary>
        public Sz                   Sz                  { get; set; }

        /// <summary>What is the action after the 1st draining?</summary>
        public ActionA1D            ActionAfter1stDraining { get; set; }

        /// <summary>Gets a name of the evaporation component, it the component is not found you can't use Evaporation rate. Set it to string.Empty.</summary>
        public string               Evaporation        { get; set; }

        /// <summary>A display format of the measured value in the control. At file we keep it in Kg. Format should return a string in kg.</summary>
        public string               MsrdFormat          { get; set; }

        /// <summary>Unit of mass used to display the measured value.</summary>
        public Unit                 MsrdUnit            { get; set; }

        // --- Buoyancy
        /// <summary>Temperature of rig side where buoyancy params are measured.</summary>
        public float                BuoyancyTemp        { get; set; }

        /// <summary>Pressure of rig side where buoyancy params are measured.</summary>
        public float                BuoyancyPress       { get; set; }

        /// <summary>Humidity of rig side where buoyancy params are measured.</summary>
        public float                BuoyancyHumi        { get; set; }

        /// <summary>
        /// InitializeAll does not set this and no parameter index reaches it, so a new instance
        /// keeps 0 until the property is assigned directly, for example by XML deserialization.
        /// </summary>
        public float                WeightStandardDensity { get; set; }

        // --- Calibration
        public string               CalibCertificateNr  { get; set; }
        /// <summary>
        /// The calibration properties are not in the indexed parameter list and are not copied by
        /// Clone.
        /// </summary>
        public string               CertPath            { get; set; }
        public DateTime             CalibDate           { get; set; }
        public DateTime             CalibValidDate      { get; set; }

        // --- Drawing
        public Shape                Shape               { get; set; }
        /// <summary>
        /// The drawing positions and orientations are not copied by Clone, so a clone starts with
        /// zeros and default enum values here.
        /// </summary>
        public int                  X                   { get; set; }
        public int                  Y                   { get; set; }
        public Orient               Orient              { get; set; }
        public bool                 Flip                { get; set; }
        public int                  LblX                { get; set; }
        public int                  LblY                { get; set; }
        public Orient               LblOrient           { get; set; }
        public int                  MsrdX               { get; set; }
        public int                  MsrdY               { get; set; }
        public Orient               MsrdOrient          { get; set; }

        /// <summary>
        /// Not serialized; both constructors start it as an empty list through the private
        /// constructor.
        /// </summary>
        [XmlIgnore]
        public IList<GNode>         GNodes              { get; set; }

        /// <summary>
        /// The lower limit is fixed at 0.0 and assignments are discarded, so it is not written to
        /// XML.
        /// </summary>
        [XmlIgnore]
        public double               MsrdValLimLo
        {
            get { return 0.0; }
            set { }
        }

        /// <summary>
        /// The upper limit follows Capacity. With the default Capacity of 200, the measured-value
        /// range is 0 to 200. Assignments are discarded.
        /// </summary>
        [XmlIgnore]
        public double               MsrdValLimHi
        {
            get { return Capacity; }
            set { }
        }


        /// <summary>
        /// The array position is the parameter index used by every indexed method below. Inserting
        /// or reordering an entry means shifting the matching cases in ParamValues, ToString,
        /// UpdateParam and ValidateParam.
        /// </summary>
        private string[] paramNames = { "Serial port number", "Baud rate", "Parity", "Data bits", "Stop bits", "Handshake", "Protocol",
            "Capacity [kg]", "Is empty threshold when draining [kg]", "Is empty threshold when closed [kg]",
            "Drain valve", "Drain time [s]", "Action after the 1st draining", "Evaporation", "Display format", "Unit of mass" };

        /// <summary>
        /// Used by Clone and by the public constructor. It only creates GNodes, so every other
        /// member keeps its type default until it is assigned.
        /// </summary>
        private ScaleCfg()
        {
            GNodes = new List<GNode>();
        }

        public ScaleCfg(string name, Generic.IComponentFactory factory)
            : this()
        {
            Name        = name;                         
            Factory     = factory;
            // An empty ParentName is set before the defaults are applied.
            ParentName  = string.Empty;

            InitializeAll();
        }

        /// <summary>
        /// Resets the serial, scale, display and buoyancy settings to defaults. It leaves
        /// calibration, drawing positions other than Shape, and WeightStandardDensity untouched.
        /// </summary>
        public void InitializeAll()
        {
            Shape       = Shape.Scale;
            Sz          = Sz.M;

            // Default link: COM3 at 2400 baud, 7 data bits, even parity, one stop bit, no
            // handshake, SICS protocol.
            ComPortNr   = 3;
            BaudRate    = 2400;
            Parity      = Parity.Even;
            DataBits    = 7;
            StopBits    = StopBits.One;
            Handshake   = Handshake.None;
            Protocol    = Protocol.SICS;

            Capacity    = 200;
            // Defaults of 20 kg as the empty threshold while draining and 2 kg while closed,
            // matching parameter names 8 and 9.
            Empty       = 20;
            EmptyUp     = 2;
            DrainValve  = "VB1";
            DrainTimeSec= 180;
            ActionAfter1stDraining = ActionA1D.Zero;
            Evaporation = string.Empty;
            // A composite format with {0} for the value. For 1.5 it gives "1.500 kg", with the
            // decimal separator taken from the current culture.
            MsrdFormat  = "{0:F3} kg";
            MsrdUnit    = Unit.Kilogram;
            
            BuoyancyTemp    = 20;
            BuoyancyPress   = 1;
            BuoyancyHumi    = 40;
        }

        // --- Accessors ----------------------------------------------------------

        public string ComponentName
        {
            get { return Name; }
        }

        // --- IParameterListProvider implementation ----------------------------------------

        public string ParamName( int i )
        {
            // There is no bounds check; an index outside 0 to 15 throws IndexOutOfRangeException.
            return paramNames[ i ];
        }

        public int ParamsCount()
        {
            return paramNames.Length;
        }
        
        /// <summary>
        /// Returns the allowed choices for enumerated parameters. For free-text indexes (0, 7, 8,
        /// 9, 11, 13, 14) and any unknown index it returns null, so callers must not enumerate the
        /// result blindly.
        /// </summary>
        public ICollection<string> ParamValues( int i )
        {
            switch ( i )
            {
                case 1: return new string[] { "150", "300", "600", "1200", "2400", "4800", "9600", "19200", "38400", "57600", "76800", "115200" };
                case 2: return new string[] { Parity.None.ToString(), Parity.Odd.ToString(), Parity.Even.ToString() };
                case 3: return new string[] { "7", "8" };
                case 4: return new string[] { StopBits.One.ToString(), StopBits.OnePointFive.ToString(), StopBits.Two.ToString() };
                case 5: return new string[] { Handshake.None.ToString(), Handshake.XOnXOff.ToString(), Handshake.RequestToSend.ToString(), Handshake.RequestToSendXOnXOff.ToString() };
                case 6: return new string[] { Protocol.SICS.ToString(), Protocol.ID1.ToString() };
                
                case 10: // DrainValve
                    IList<string> valves = new List<string>();
                    // The drain valve choices are the names of StateMachine.MasterValves at call
                    // time. When that collection is empty, three fixed names are offered instead.
                    foreach (var mv in StateMachine.MasterValves)
                        valves.Add(mv.Name);
                    if (valves.Count > 0) return valves;
                    else                  return new string[] { "VB1", "VB2", "VB3" };
                    
                case 12: // ActionAfter1stDraining:
                    return new string[] { ActionA1D.Zero.ToString(), ActionA1D.Tara.ToString(), ActionA1D.None.ToString() };

                case 15: // MsrdUnit
                    // These strings are what ValidateParam accepts for index 15. UpdateParam
                    // instead matches against GetDescription.ToDescription of each Unit.
                    return new string[] { "g", "oz", "lb", "kg", "t" };
            }
            return null;
        }

        /// <summary>
        /// Gives the current value of parameter i as text. Index 15 uses the unit's description
        /// rather than the enum name.
        /// </summary>
        public string ToString( int i )
        {
            switch ( i )
            {
                case 0: return ComPortNr.ToString();
                case 1: return BaudRate.ToString();
                case 2: return Parity.ToString();
                case 3: return DataBits.ToString();
                case 4: return StopBits.ToString();
                case 5: return Handshake.ToString();
                case 6: return Protocol.ToString();

                case 7:  return Capacity.ToString();
                case 8:  return Empty.ToString();
                case 9:  return EmptyUp.ToString();
                case 10: return DrainValve;
                case 11: return DrainTimeSec.ToString();
                case 12: return ActionAfter1stDraining.ToString();
                case 13: return Evaporation;
                case 14: return MsrdFormat;
                case 15: return GetDescription.ToDescription(MsrdUnit);
            }
            // For any index outside 0 to 15, returns a one-line summary. For example: "Name=S1,
            // 200kg, empty=20kg, emptyUp=2kg, drainVlv=VB1, drainTm=180s, Com3, 2400Bd, 7-bits,
            // parity=Even, stopBits=One, None".
            return string.Format("Name={0}, {1}kg, empty={2}kg, emptyUp={3}kg, drainVlv={4}, drainTm={5}s, Com{6}, {7}Bd, {8}-bits, parity={9}, stopBits={10}, {11}"
                , Name, Capacity, Empty, EmptyUp, DrainValve, DrainTimeSec
                , ComPortNr, BaudRate, DataBits, Parity, StopBits, Handshake);
        }

        /// <summary>
        /// Assumes str has passed ValidateParam. int.Parse throws on non-numeric or out-of-range
        /// text instead of returning a flag. Each applied change returns ResetRequested.
        /// </summary>
        public CfgUpdateFlags UpdateParam( int i, string str )
        {
            switch ( i )
            {
                case 0: ComPortNr       = int.Parse(str);                           return CfgUpdateFlags.ResetRequested;
                case 1: BaudRate        = int.Parse(str);                           return CfgUpdateFlags.ResetRequested;
                case 2: Parity          = Utils.GetParity(str, Parity.None);        return CfgUpdateFlags.ResetRequested;
                case 3: DataBits        = int.Parse(str);                           return CfgUpdateFlags.ResetRequested;
                case 4: StopBits        = Utils.GetStopBits(str, StopBits.One);     return CfgUpdateFlags.ResetRequested;
                case 5: Handshake       = Utils.GetHandshake(str, Handshake.None);  return CfgUpdateFlags.ResetRequested;
                // Any text other than the SICS name selects ID1, including unrelated text.
                case 6: Protocol        = str == Protocol.SICS.ToString() ? Protocol.SICS : Protocol.ID1; return CfgUpdateFlags.ResetRequested;

                case 7:  Capacity       = Utils.ParseUDouble(str); return CfgUpdateFlags.ResetRequested;
                case 8:  Empty          = Utils.ParseUDouble(str); return CfgUpdateFlags.ResetRequested;
                case 9:  EmptyUp        = Utils.ParseUDouble(str); return CfgUpdateFlags.ResetRequested;
                case 10: DrainValve     = str;                     return CfgUpdateFlags.ResetRequested;
                case 11: DrainTimeSec   = int.Parse(str);          return CfgUpdateFlags.ResetRequested;
                case 12: 
                    // Text matching neither Zero nor Tara falls through to None.
                    if      (str == ActionA1D.Zero.ToString())   ActionAfter1stDraining = ActionA1D.Zero; 
                    else if (str == ActionA1D.Tara.ToString())   ActionAfter1stDraining = ActionA1D.Tara; 
                    else                                         ActionAfter1stDraining = ActionA1D.None;
                    return CfgUpdateFlags.ResetRequested; 

                case 13: Evaporation = str;  return CfgUpdateFlags.ResetRequested;
                case 14: MsrdFormat  = str;  return CfgUpdateFlags.ResetRequested;
                case 15:
                    // Only a text equal to a unit's description changes MsrdUnit. With no match,
                    // the unit stays as it was and None is returned, so no reset is requested.
                    foreach (Unit unit in new Unit[] { Unit.Gram, Unit.Ounce, Unit.Pound, Unit.Kilogram, Unit.Tonne })
                    {
                        if (str == GetDescription.ToDescription(unit))
                        {
                            MsrdUnit = unit;
                            return CfgUpdateFlags.ResetRequested;
                        }
                    }
                    return CfgUpdateFlags.None;
            }
            // An unknown index changes nothing.
            return CfgUpdateFlags.None;
        }

        /// <summary>
        /// Checks text for parameter i before UpdateParam applies it. On failure, message names the
        /// parameter.
        /// </summary>
        public bool ValidateParam( int i, string str, out string message )
        {
            message = string.Empty;
            switch ( i )
            {
                case 0: case 11: 
                    {
                        int intVal;
                        // Port number and drain time must parse and be strictly positive, so "0"
                        // and "-5" are rejected.
                        if (int.TryParse(str, out intVal) && intVal > 0) return true;
                    }
                    break;

                case 1: case 2: case 3: case 4: case 5: case 6:
                case 10: // DrainValve
                case 12: // ActionAfter1stDraining
                    {
                        // Accepts only exact, case-sensitive members of ParamValues(i). For the
                        // drain valve, that list depends on the master valves present at the time
                        // of the call.
                        if (ParamValues(i).Contains(str)) return true;
                    }
                    break;

                // All three thresholds only need to parse through Utils.TryParseUDouble. No
                // relation between Empty, EmptyUp and Capacity is checked.
                case 7: case 8: case 9: // Capacity
                    {
                        double dblVal;
                        if (Utils.TryParseUDouble(str, out dblVal)) return true;
                    }
                    break;

                // Evaporation and display format accept any text, including an empty string.
                case 13:
                    {
                        return true;
                    }

                case 14:
                    {
                        return true;
                    }

                case 15: // MsrdUnit
                    {
                        if (ParamValues(i).Contains(str)) return true;
                    }
                    break;

                // Indexes outside 0 to 15 end here without reaching ParamName, which would throw
                // for them.
                default: message = "Invalid index"; return false;
            }

            // For example, a rejected index 11 gives "Drain time [s] is invalid".
            message = ParamName(i) + " is invalid";
            return false;
        }

        /// <summary>
        /// Copies the serial, scale, unit, format and buoyancy values. Name, Factory, calibration,
        /// drawing and GNodes are not copied.
        /// </summary>
        private void CopyContentTo(ScaleCfg prms)
        {
            prms.ComPortNr = ComPortNr;
            prms.BaudRate = BaudRate;
            prms.Parity = Parity;
            prms.DataBits = DataBits;
            prms.StopBits = StopBits;
            prms.Handshake = Handshake;
            prms.Protocol = Protocol;

            prms.Capacity = Capacity;
            prms.Empty = Empty;
            prms.EmptyUp = EmptyUp;
            prms.DrainValve = DrainValve;
            prms.DrainTimeSec = DrainTimeSec;
            prms.ActionAfter1stDraining = ActionAfter1stDraining;
            prms.Evaporation = Evaporation;

            prms.BuoyancyTemp = BuoyancyTemp;
            prms.MsrdUnit = MsrdUnit;
            prms.MsrdFormat = MsrdFormat;
            prms.BuoyancyPress = BuoyancyPress;
            prms.BuoyancyHumi = BuoyancyHumi;
            prms.WeightStandardDensity = WeightStandardDensity;
        }

        /// <summary>
        /// The clone comes from the private constructor, so it has no Name or Factory and an empty
        /// GNodes list. Only the fields in CopyContentTo carry over.
        /// </summary>
        public IParamsProvider Clone()
        {
            ScaleCfg prms = new ScaleCfg();
            CopyContentTo(prms);
            return prms;
        }

        // --- Entity implementation ----------------------------------------------

        public bool UpdateEmbeddedDbEntity()
        {
            // Returns true without doing any work.
            return true;
        }

        // --- Other members ------------------------------------------------------

        static public XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(ScaleCfg) })[ 0 ];
    }
}
