/*
 * Drives a weighing balance over a serial port as a tank-draining scale that a cyclic state
 * machine polls. Each Send...Cmd method refuses to start while msrmntState is Busy. Otherwise it
 * marks the state Busy, clears the reply buffer and writes a short command ending in CR LF.
 * RunDeviceBefore collects the bytes that have arrived, and once the buffer ends in CR LF it
 * parses the reply into mass and a new msrmntState, which releases the busy lock. RunDeviceAfter
 * starts an immediate reading whenever Activity is Idle, so the balance is polled cycle after
 * cycle. Initialize must run first, because it creates the buffer and opens the port.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;

using Common;

using Config.CalendarEvent;
using Config.Entities;

using log4net;

using SchematicDrawing;

using MELSAVIA.Boxes;
using MELSAVIA.Resources;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Scales;
using MELSAVIA.UI.Calendar;

namespace MELSAVIA.Rig.MettlerToledo.Standard
{
  /// <summary>
  /// Reads all its settings from balanceCfg. In any non-default debug mode no port is opened, and
  /// in NoHardware mode the commands do nothing and each cycle reports a fixed mass as Valid.
  /// </summary>
  public class BalanceDev : TankDraining, IDevice, IScale, IHasCalendarEvents, IDrawingItCmpntWithMeasuredVal
  {
    private static readonly ILog log = LogManager.GetLogger( typeof(BalanceDev) );
    /// <summary>
    /// Typed view of the configuration passed to the constructor; it is null when that
    /// configuration is not a BalanceCfg or when the parameterless constructor was used.
    /// </summary>
    protected readonly BalanceCfg balanceCfg;
    /// <summary>
    /// Null until Initialize opens it and again after StopDevice; RunDeviceBefore then logs an
    /// error and reads nothing.
    /// </summary>
    protected SerialPort serialPort;
    /// <summary>
    /// Accumulates reply text across cycles until it ends in CR LF. Each command clears it before
    /// writing, so a new reply is never appended to an old one.
    /// </summary>
    protected StringBuilder stringBuilder;

    public override String ToString()                               {return String.Format( "{0}({1})", ClassName, Cfg.ToString( -1 ) );}


    // IScale\IScaleOrTank

    public Double Capacity                                          {get {return balanceCfg.Capacity;}}
    public Int32  EmptyTimeSec                                      {get {return balanceCfg.DrainTimeSec;}}
    public   IValve DrainValve2                                     {get {return null;} }
    public float BuoyancyTemp                                       {get {return balanceCfg.BuoyancyTemp;} }
    public float BuoyancyPress                                      {get {return balanceCfg.BuoyancyPress;} }
    public float BuoyancyHumi                                       {get {return balanceCfg.BuoyancyHumi;} }
    public Double WeightStandardDensity                             {get {return balanceCfg.WeightStandardDensity;} }


    // IDrawItCmpntWithMeasuredVal

    public IDrawingItem   DrawingItem                               {get {return balanceCfg;}}


    // Other

    public  Activity                Activity;
    /// <summary>
    /// Doubles as the busy lock: it is Busy from the moment a command is written until a complete
    /// reply has been parsed.
    /// </summary>
    protected MsrmntState           msrmntState;
    public  Int32                   MsrmntTime;
    public  MsrmntState             MsrmntState                     {get {return msrmntState;} set {msrmntState = value;}  }
    protected Double                mass;
    public Double                    Mass                           {get {return mass;}}
    /// <summary>
    /// Always true, so callers must go by MsrmntState to judge whether mass is usable.
    /// </summary>
    public Boolean                   MsrmntAvailable                {get {return true;}}
    public Double                    MeasuredVal                    {get {return mass;}}
    public String                    AltString                      {get {return String.Empty;}}
    public Int32                     MsrmntTimeStamp                {get {return msrmntTimeStamp;}}
    public String                    Format                         {get {return balanceCfg.MsrdFormat;}}

    /// <summary>
    /// State-machine time of the last complete reply or simulated reading.
    /// </summary>
    protected Int32                 msrmntTimeStamp;

    #region constructors

    /// <summary>
    /// Leaves balanceCfg null; BalanceFactory uses this form for DummyComponent.
    /// </summary>
    public BalanceDev()
    {
    }

    public BalanceDev( IComponentCfg cfg ) : base( cfg )
    {
      // The as cast yields null for any other configuration type instead of throwing.
      balanceCfg = cfg as BalanceCfg;
    }

    #endregion constructors


    // IComponent

    public override void Initialize()
    {
      base.Initialize();
      Activity    = Activity.Idle;
      msrmntState = MsrmntState.Failed;
      MsrmntTime  = 0;
      stringBuilder = new StringBuilder( 40 );
      // DateTime.MinValue means no calibration date is configured, so the expiry check is skipped.
      if( balanceCfg.CalibValidDate != DateTime.MinValue )
      {
        // Compares whole dates only, so a certificate valid through today still passes. From the
        // next day on, Initialize throws and the device does not start.
        if( balanceCfg.CalibValidDate.Date < DateTime.Now.Date )
          throw new Exception( String.Format( "{0}: {1}", Name, Strings.Calibration_certificate_validity_expired ) );
      }

      // Any non-default debug mode leaves the port unopened; the command and polling methods test
      // NoHardware separately.
      if( balanceCfg.DebugLevel != default( DebugMode ) )
      {
        serialPort = null;
        log.FatalFormat( "{0} - Device simulated", Name );
      }
      else
      {
        // The port name is built from the configured number, e.g. ComPortNr 3 gives COM3.
        String portName = "COM" + balanceCfg.ComPortNr;
        serialPort = new SerialPort( portName, balanceCfg.BaudRate, balanceCfg.Parity, balanceCfg.DataBits, balanceCfg.StopBits );
        serialPort.Handshake = balanceCfg.Handshake;
        // Open throws if the port is missing or in use, which aborts Initialize.
        serialPort.Open();
        log.FatalFormat( "{0} - Device successfully initialized", Name );
      }
    }


    /// <summary>
    /// Builds calendar entries from the calibration expiry date: a due-date event plus up to two
    /// reminders, depending on how far today is from that date.
    /// </summary>
    public IList<ICalendarEvent> GetCalendarEvents()
    {
      DateTime certDate = balanceCfg.CalibValidDate;
      IList<ICalendarEvent> list = new List<ICalendarEvent>();
      // A date at or before the UI minimum date counts as unset and yields an empty list.
      if( certDate > MELSAVIA.UI.Constants.MinDate )
      {
        list.Add( new CalibrationDueDateEvent( certDate.Date, Name, String.Format( Strings.Calibration_due_date_is_0, certDate.Date.ToString( "dd.MM.yyyy" ) ) ) );
        // The early reminder, dated 35 days before expiry, is added only while today is at least 7
        // days before the expiry date. For example, with 10 days left it is added, and with 6 days
        // left it is not.
        if( DateTime.Now.Date <= certDate.AddDays( -7 ) )
          list.Add( new CalibrationReminderEvent( certDate.Date.AddDays( -35 ), Name, String.Format( Strings.Calibration_due_date_is_0, certDate.Date.ToString( "dd.MM.yyyy" ) ), false ) );
        // The second reminder is flagged true and is listed through the expiry day itself. Its
        // date, 5 days before expiry, keeps certDate's time of day, unlike the other entries.
        if( DateTime.Now.Date <= certDate.Date )
          list.Add( new CalibrationReminderEvent( certDate.AddDays( -5 ), Name, String.Format( Strings.Calibration_due_date_is_0, certDate.Date.ToString( "dd.MM.yyyy" ) ), true ) );
      }
      return list;
    }

    public override   Boolean IsEmpty()
    {
      // When the drain valve's State is false the EmptyUp threshold applies, otherwise Empty; a
      // mass equal to the threshold counts as empty.
      if( !DrainValve.State ) // there are a lot of cases just before emptiness
        return mass <= balanceCfg.EmptyUp;
      return mass <= balanceCfg.Empty;
    }

    public override Boolean ContainsMoreThen( float thld )
    {
      // Inclusive comparison, so a mass exactly at thld counts as more.
      return mass >= thld;
    }
    // IScale

    public virtual void SendZeroWhenStableCmd()
    {
      // Every command method follows this pattern: skip in NoHardware mode, refuse while Busy,
      // then mark Busy, clear the buffer and write. The reply is picked up later by
      // RunDeviceBefore.
      if( balanceCfg.DebugLevel == DebugMode.NoHardware )
        return;

      // Without this check, a new command would clear the buffer that still holds the pending
      // reply.
      if( msrmntState == MsrmntState.Busy )
      {
        log.WarnFormat( "{0} - ZeroWhenStable() returns without starting zeroing the scale because measurementState == MeasurementState.Busy", Name );
        return;
      }

      log.InfoFormat( "{0} - SendZeroWhenStableCmd() - \"Z\\r\\n\"", Name );
      msrmntState = MsrmntState.Busy;
      MsrmntTime = 0;
      stringBuilder.Clear();
      serialPort.Write( "Z\r\n" );
    }


    public virtual void SendTaraCmd()
    {
      if( balanceCfg.DebugLevel == DebugMode.NoHardware )
        return;

      if( msrmntState == MsrmntState.Busy )
      {
        log.WarnFormat( "{0} - Taring() returns without starting taring the scale because measurementState == MeasurementState.Busy", Name );
        return;
      }

      log.InfoFormat( "{0} - SendTaraCmd() -  - \"T\\r\\n\"", Name );
      msrmntState = MsrmntState.Busy;
      MsrmntTime = 0;
      stringBuilder.Clear();
      serialPort.Write( "T\r\n" );
    }


    /// <summary>
    /// The balance answers only once the reading is stable, so RunDeviceBefore may see the reply
    /// arrive over several cycles.
    /// </summary>
    public void SendStableMeasurementCmd()
    {
      if( balanceCfg.DebugLevel == DebugMode.NoHardware )
        return;

      if( msrmntState == MsrmntState.Busy )
      {
        log.WarnFormat( "{0} - GetStableMassMeasurement() returns without starting a measurement because measurementState == MeasurementState.Busy", Name );
        return;
      }

      log.InfoFormat( "{0} - SendStableMeasurementCmd() - \"S\\r\\n\"", Name );
      msrmntState = MsrmntState.Busy;
      MsrmntTime = 0;
      stringBuilder.Clear();
      serialPort.Write( "S\r\n" );
    }


    public void SendImmediateMeasurementCmd()
    {
      // Unlike the other commands, this one also checks for a missing port. That matters because
      // RunDeviceAfter calls it every idle cycle, including in simulated modes where no port
      // exists.
      if( balanceCfg.DebugLevel == DebugMode.NoHardware || serialPort == null )
        return;

      if( msrmntState == MsrmntState.Busy )
      {
        log.WarnFormat( "{0} - GetImmediateMassMeasurement() returns without starting a measurement because measurementState == MeasurementState.Busy", Name );
        return;
      }

      log.InfoFormat( "{0} - SendImmediateMeasurementCmd() - \"SI\\r\\n\"", Name );
      msrmntState = MsrmntState.Busy;
      MsrmntTime = 0;
      stringBuilder.Clear();
      serialPort.Write( "SI\r\n" );
    }


    public void SendSetUnitsCmd( Unit unit )
    {
      if( balanceCfg.DebugLevel == DebugMode.NoHardware )
        return;

      if( msrmntState == MsrmntState.Busy )
      {
        log.WarnFormat( "{0} - SetUnits() returns without setting the units because measurementState == MeasurementState.Busy", Name );
        return;
      }

      msrmntState = MsrmntState.Busy;
      stringBuilder.Clear();
      switch( unit )
      {
      case Unit.g:
        log.InfoFormat( "{0} - SetUnits({1}) - \"U g\\r\\n\"", Name, unit );
        serialPort.Write( "U g\r\n" );
        break;
      case Unit.metrT:
        log.InfoFormat( "{0} - SetUnits({1}) - \"U t\\r\\n\"", Name, unit );
        serialPort.Write( "U t\r\n" );
        break;
      case Unit.PoundF:
        log.InfoFormat( "{0} - SetUnits({1}) - \"U lb\\r\\n\"", Name, unit );
        serialPort.Write( "U lb\r\n" );
        break;
      case Unit.OunceF:
        log.InfoFormat( "{0} - SetUnits({1}) - \"U oz\\r\\n\"", Name, unit );
        serialPort.Write( "U oz\r\n" );
        break;
      // Unit.kg and any unit not listed above both send kilograms.
      default: // kg
        log.InfoFormat( "{0} - SetUnits({1}) - \"U kg\\r\\n\"", Name, unit );
        serialPort.Write( "U kg\r\n" );
        break;
      }
    }




    #region IDevice

    /// <summary>
    /// Runs at the start of each cycle. After the base RunBefore, it either fakes a reading or
    /// collects and parses the balance's reply.
    /// </summary>
    public virtual void RunDeviceBefore()
    {
      RunBefore();

      if( balanceCfg.DebugLevel == DebugMode.NoHardware )
      {
        // NoHardware mode reports a fixed mass as a fresh Valid reading every cycle without
        // touching the port.
        mass = 123.456;
        msrmntState = MsrmntState.Valid;
        msrmntTimeStamp = StateMachine.Time;
        return;
      }

      if( serialPort == null )
      {
        log.ErrorFormat( "{0} - RunDevice() - serial port closed", Name );
        return;
      }

      log.DebugFormat( "{0} - RunDeviceBefore()", Name );

      // No reply is expected when no command is pending, so the port is not read.
      if( msrmntState != MsrmntState.Busy )
        return;

      // Resetting Activity lets RunDeviceAfter in this cycle try the next poll; that attempt
      // writes nothing while this reply is still pending.
      if( Activity == Activity.ImmediateMeasurement )
        Activity = Activity.Idle;

      // ReadExisting returns whatever has arrived without blocking, so one reply may span several
      // cycles.
      string responseStr = serialPort.ReadExisting();
      if( responseStr != null && responseStr.Length > 0 )
      {
        log.DebugFormat( "{0} - RunDeviceBefore() received {1}", Name, responseStr );
        stringBuilder.Append( responseStr );
        if( stringBuilder.ToString().EndsWith( "\r\n" ) ) // balance have finished the operation or failed its operation
        {
          msrmntTimeStamp = StateMachine.Time;
          string str = stringBuilder.ToString();
          // Collapses runs of spaces so that Split yields one token per field, e.g. "S   12.5 g"
          // becomes "S 12.5 g".
          while( true )
          {
            string s = str.Replace( "  ", " " );
            if( s.Length == str.Length )
              break;
            str = s;
          }
          // The trailing CR LF is cut off before splitting. A reply that matches none of the
          // patterns below sets the state to Failed, so later commands are accepted again.
          String[] strings = str.Substring( 0, str.Length - 2 ).Split( ' ' );
          // Single-token replies carry only a status. A trailing "-" maps to Failed and "+" to
          // Overload, with mass set to 0.
          if( strings.Length == 1 && strings[0] == "ZB" )
          {
            mass = 0;
            msrmntState = MsrmntState.Valid;
          }
          else if( strings.Length == 1 && strings[0] == "Z-" )
          {
            mass = 0;
            msrmntState = MsrmntState.Failed;
          }
          else if( strings.Length == 1 && strings[0] == "Z+" )
          {
            mass = 0;
            msrmntState = MsrmntState.Overload;
          }
          else if( strings.Length >= 3 && strings[0] == "TB" )
          {
            double val;
            if( Double.TryParse( strings[1], NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out val ) )
            {
              mass = Units.ConvertFrom( ParseUnit( strings[2] ), val );
              msrmntState = MsrmntState.Valid;
            }
            else
              msrmntState = MsrmntState.Failed;
          }
          else if( strings.Length == 1 && strings[0] == "T-" )
          {
            mass = 0;
            msrmntState = MsrmntState.Failed;
          }
          else if( strings.Length == 1 && strings[0] == "T+" )
          {
            mass = 0;
            msrmntState = MsrmntState.Overload;
          }
          else if( strings.Length >= 3 && (strings[0] == "S" || strings[0] == "SD") )
          {
            double val;
            if( Double.TryParse( strings[1], NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out val ) )
            {
              mass = Units.ConvertFrom( ParseUnit( strings[2] ), val );
              msrmntState = MsrmntState.Valid;
            }
            else
              msrmntState = MsrmntState.Failed;
          }
          else if( strings.Length == 1 && strings[0] == "SI" )
          {
            // A bare SI reply sets mass to 0 and counts as a Valid reading.
            mass = 0;
            msrmntState = MsrmntState.Valid;
          }
          else if( strings.Length == 1 && strings[0] == "SI-" )
          {
            mass = 0;
            msrmntState = MsrmntState.Failed;
          }
          else if( strings.Length == 1 && strings[0] == "SI+" )
          {
            mass = 0;
            msrmntState = MsrmntState.Overload;
          }
          else
            msrmntState = MsrmntState.Failed;
          if( strings.Length > 0 )
          {
            // An unrecognised reply shows as Failed here.
            if( msrmntState == MsrmntState.Valid || msrmntState == MsrmntState.Busy )
              log.InfoFormat( "{0} - Received \"{1}<cr><lf>\", Mass = {2}, MsrmntState = {3}", Name, str, mass, msrmntState );
            else
              log.ErrorFormat( "{0} - Received \"{1}<cr><lf>\", Mass = {2}, MsrmntState = {3}", Name, str, mass, msrmntState );
          }
        }
      }
    }

    /// <summary>
    /// Runs at the end of each cycle. When Activity is Idle, it requests an immediate reading and
    /// marks Activity so that RunDeviceBefore can reset it.
    /// </summary>
    public void RunDeviceAfter()
    {
      if( Activity == Activity.Idle )
      {
        SendImmediateMeasurementCmd();
        // Activity is set even when the send was skipped because a command was pending or the
        // device is simulated.
        Activity = Activity.ImmediateMeasurement;
      }

      RunAfter();
    }


    public void StopDevice()
    {
      // Nulling the port after closing it makes later RunDeviceBefore calls log an error instead
      // of reading, and a second StopDevice call does nothing.
      if( balanceCfg.DebugLevel != DebugMode.NoHardware && serialPort != null )
      {
        serialPort.Close();
        serialPort = null;
      }
    }


    public void StopDevice2() {}

    #endregion IDevice


    #region Operations

    /// <summary>
    /// Picks the operation that runs after the first draining from the configuration: zeroing,
    /// taring into a local box whose result is not kept here, or null when neither is configured.
    /// </summary>
    public IOperation ZeroOp()
    {
      switch( balanceCfg.ActionAfter1stDraining )
      {
      case ActionA1D.Zero:
        return new ZeroOp( this );
      case ActionA1D.Tara:
        DoubleBox dummy = new DoubleBox();
        return new TaringOp( this, ref dummy );
      default:
        return null;
      }
    }


    public IOperation TaringOp( ref DoubleBox tara )
    {
      return new TaringOp( this, ref tara );
    }


    public IOperation ReadStableMassOp( ref DoubleBox mass, Int32 delayBefore, MassMethod method, Int32 readingsCount, Double maxSpread )
    {
      return new ReadStableMassOp( this, ref mass, delayBefore, method, readingsCount, maxSpread );
    }


    #endregion Operations

    #region private

    /// <summary>
    /// Returns null here because this balance has no serial-number operation; BalanceNewDev
    /// overrides it.
    /// </summary>
    public virtual IOperation GetSerNumOp( ref string serialNumber )
    {
      return null;
    }

    /// <summary>
    /// Maps a reply's unit token; "kg" and any unrecognised token both give Unit.kg.
    /// </summary>
    protected Unit ParseUnit( String unitStr )
    {
      if( unitStr == "g" )
        return Unit.g;
      if( unitStr == "t" )
        return Unit.metrT;
      if( unitStr == "lb" )
        return Unit.PoundF;
      if( unitStr == "oz" )
        return Unit.OunceF;
      return Unit.kg;
    }

    #endregion private
  }
}
