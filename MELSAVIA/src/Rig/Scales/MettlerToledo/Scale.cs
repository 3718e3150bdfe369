/*
 * Drives a scale over a serial port with short text commands, parsing replies in one of two
 * protocols, ID1 or Continuous, and exposes the last mass to the rig and to the operation classes.
 * Each Send*Cmd method refuses while a reply is pending; otherwise it sets MsrmntState to Busy,
 * clears the reply buffer and writes its command. RunDeviceBefore reads what has arrived while
 * Busy and, once a reply ends in CR LF, parses it into mass and a new MsrmntState. The public
 * Activity field is the shared claim: operations set RunningOperation, and RunDeviceAfter uses
 * idle cycles for immediate readings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Reflection;
using System.Text;
using Common;
using Config.CalendarEvent;
using log4net;
using SchematicDrawing;
using MELSAVIA.Boxes;
using MELSAVIA.Rig;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Resources;
using MELSAVIA.UI;
using MELSAVIA.UI.Calendar;

namespace MELSAVIA.Rig.Scales.MettlerToledo
{
   public class Scale : TankDraining, IScale, IHasCalendarEvents
   {
      // -----------------------------------------------------------------------

      private static readonly ILog log =
         LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

      protected readonly ScaleCfg scaleCfg;

      /// <summary>
      /// Null until Initialize opens it with DebugLevel Off, and again after StopDevice.
      /// </summary>
      protected SerialPort serialPort = null;

      /// <summary>
      /// Collects reply fragments across RunDeviceBefore calls until CR LF arrives; every command
      /// clears it, and Initialize creates it.
      /// </summary>
      protected StringBuilder stringBuilder;

      /// <summary>
      /// Idle means free, RunningOperation means held by an operation, ImmediateMeasurement means
      /// RunDeviceAfter has requested a background reading.
      /// </summary>
      public Activity Activity = Activity.Idle;

      /// <summary>
      /// Busy from the moment a command is written until its reply is parsed; the Send*Cmd methods
      /// refuse new commands while it is Busy.
      /// </summary>
      protected MsrmntState msrmntState;

      /// <summary>
      /// Reset to 0 by the zero, tare and measurement commands, and incremented by
      /// ReadStableMassOp.Run to time out a reply.
      /// </summary>
      public int MsrmntTime = 0;

      protected double mass;

      /// <summary>
      /// StateMachine.Time of the last complete reply, or of the last simulated reading.
      /// </summary>
      protected int msrmntTimeStamp;

      // SerialNumber comes from sniffing the response to CmdGetSerialNumber
      private string serialNumber;

      // -----------------------------------------------------------------------

      public override string ToString()
      {
         return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
      }

      // implementation of the laboratory scale interface ......................

      public double Capacity { get { return scaleCfg.Capacity; } }

      public int EmptyTimeSec { get { return scaleCfg.DrainTimeSec; } }

      /// <summary>
      /// This device has no second drain valve.
      /// </summary>
      public IValve DrainValve2 { get { return null; } }


      // Buoyancy Environment

      public float BuoyancyTemp
      {
         get { return scaleCfg.BuoyancyTemp; }
      }

      public float BuoyancyPress
      {
         get { return scaleCfg.BuoyancyPress; }
      }

      public float BuoyancyHumi
      {
         get { return scaleCfg.BuoyancyHumi; }
      }

      public double WeightStandardDensity
      {
         get { return scaleCfg.WeightStandardDensity; }
      }

      /// <summary>
      /// Selects the reply grammar in RunDeviceBefore, and decides whether units and serial number
      /// can be handled at all.
      /// </summary>
      private Protocol proto { get { return scaleCfg.Protocol; } }


      // IScaleOrTank interface ................................................

      public IDrawingItem DrawingItem { get { return scaleCfg; } }

      public MsrmntState MsrmntState
      {
         get { return msrmntState; }
         set { msrmntState = value; }
      }


      // the measured value
      public double Mass { get { return mass; } }


      // IScaleOrTankBase interface ............................................

      // true if a a measurement value is available throughout the rig
      public bool MsrmntAvailable { get { return true; } }


      // the measured value
      public double MeasuredVal { get { return mass; } }


      // alternative display value as string
      public string AltString { get { return string.Empty; } }


      // time stamp indicating when the last measurement was performed
      public int MsrmntTimeStamp { get { return msrmntTimeStamp; } }


      // the display format of the measured MeasuredVal
      public string Format { get { return scaleCfg.MsrdFormat; } }


      // -----------------------------------------------------------------------
      // SerialNumber comes from sniffing the response to CmdGetSerialNumber
      public string SerialNumber { get { return serialNumber; } }


      // ...........................................................................
      // constructors

      public Scale() { }

      public Scale(Rig.Generic.IComponentCfg cfg) : base(cfg)
      {
         // The as cast leaves scaleCfg null for any other configuration type.
         scaleCfg = cfg as ScaleCfg;
      }


      // -----------------------------------------------------------------------
      public override void Initialize()
      {
         base.Initialize();

         Activity = Activity.Idle;

         // Starts as Failed rather than Valid, so no operation takes a reading before the first
         // reply, and not Busy, so the first command is accepted.
         msrmntState = MsrmntState.Failed;
         MsrmntTime = 0;

         stringBuilder = new StringBuilder(40);

         // DateTime.MinValue means no calibration date is set; a date before today stops
         // initialization with an exception, while a date of today still passes.
         if (scaleCfg.CalibValidDate != DateTime.MinValue)
         {
            if (scaleCfg.CalibValidDate.Date < DateTime.Now.Date)
            {
               throw new System.Exception(Name + ": " + Strings.Calibration_certificate_validity_expired);
            }
         }

         // The port is opened only with debugging off. Any other debug level leaves serialPort
         // null, and the Send*Cmd methods then return early.
         if (scaleCfg.DebugLevel == DebugMode.Off)
         {
            // E.g. ComPortNr 3 gives COM3.
            string com = @"COM" + scaleCfg.ComPortNr.ToString();

            serialPort = new SerialPort(com,
                                       scaleCfg.BaudRate,
                                       scaleCfg.Parity,
                                       scaleCfg.DataBits,
                                       scaleCfg.StopBits);

            serialPort.Handshake = scaleCfg.Handshake;

            // SerialPort.Open throws if the port does not exist or is in use, so Initialize fails
            // instead of running without the device.
            serialPort.Open();

            log.FatalFormat(@"{0} - Device successfully initialized", Name);
         }
         else
         {
            serialPort = null;

            log.FatalFormat(@"{0} - Device simulated", Name);
         }
      }

      public IList<ICalendarEvent> GetCalendarEvents()
      {
         DateTime cvDate = scaleCfg.CalibValidDate;

         IList<ICalendarEvent> ces = new List<ICalendarEvent>();

         // With due day D, the due-date event is added whenever a date is set. A reminder dated
         // D-35 is added while today is at most D-7, and a reminder dated D-5 with the flag true
         // while today is at most D. Ten days before D both reminders appear, three days before
         // only the D-5 one, and after D only the due-date event.
         if (cvDate > MELSAVIA.UI.Constants.MinDate)
         {
            ces.Add(new CalibrationDueDateEvent(cvDate.Date,
                                                Name,
                                                string.Format(Strings.Calibration_due_date_is_0, cvDate.Date.ToString(@"dd.MM.yyyy"))));

            if (DateTime.Now.Date <= cvDate.AddDays(-7))
            {
               ces.Add(new CalibrationReminderEvent(cvDate.Date.AddDays(-35),
                                                    Name,
                                                    string.Format(Strings.Calibration_due_date_is_0, cvDate.Date.ToString(@"dd.MM.yyyy")),
                                                    false));
            }

            if (DateTime.Now.Date <= (cvDate.Date))
            {
               ces.Add(new CalibrationReminderEvent(cvDate.AddDays(-5),
                                                    Name,
                                                    string.Format(Strings.Calibration_due_date_is_0, cvDate.Date.ToString(@"dd.MM.yyyy")),
                                                    true));
            }
         }

         return ces;
      }
      // -----------------------------------------------------------------------

      public override bool IsEmpty()
      {
         // While DrainValve.State is false the EmptyUp threshold applies, otherwise Empty; both
         // compare the last parsed mass inclusively.
         if (!DrainValve.State)
         {
            return mass <= scaleCfg.EmptyUp;
         }

         return mass <= scaleCfg.Empty;
      }

      public override bool ContainsMoreThen(float thld)
      {
         // Inclusive: a mass equal to thld counts as more.
         return mass >= thld;
      }

      #region INTERNAL FUNCTIONS FOR COMMUNICATION WITH THE SCALE

      // ..Scale command: send zero when stable..................................
      public virtual void SendZeroWhenStableCmd()
      {
         // In simulation or with no open port nothing is written and MsrmntState stays as it is.
         if (scaleCfg.DebugLevel == DebugMode.Simulation || serialPort == null)
         {
            return;
         }

         // Only one command may be outstanding, since every reply lands in the same buffer and is
         // matched by its content alone.
         if (msrmntState == MsrmntState.Busy)
         {
            log.WarnFormat("{0} - ZeroWhenStable() returns without starting zeroing the scale because measurementState == MeasurementState.Busy",
                       Name);
            return;
         }

         log.InfoFormat("{0} - SendZeroWhenStableCmd() - 'Z<cr><lf>'", Name);

         // Busy makes RunDeviceBefore read the reply, and resetting MsrmntTime restarts the reply
         // timeout.
         msrmntState = MsrmntState.Busy;
         MsrmntTime = 0;

         // Discards any partial earlier reply so it cannot merge with this one.
         stringBuilder.Clear();

         // Commands end in CR LF, the same terminator RunDeviceBefore waits for.
         serialPort.Write("Z\r\n");
      }


      // ..Scale command: autotare when stable....................................
      public virtual void SendTaraCmd()
      {
         if (scaleCfg.DebugLevel == DebugMode.Simulation || serialPort == null)
         {
            return;
         }

         if (msrmntState == MsrmntState.Busy)
         {
            log.WarnFormat("{0} - Taring() returns without starting taring the scale because measurementState == MeasurementState.Busy",
                           Name);
            return;
         }

         log.InfoFormat("{0} - SendTaraCmd() - 'T<cr><lf>'", Name);

         // The reply carries the tared value, which RunDeviceBefore puts into Mass for TaringOp to
         // read.
         msrmntState = MsrmntState.Busy;
         MsrmntTime = 0;

         stringBuilder.Clear();

         serialPort.Write("T\r\n");
      }


      // ..Scale command: measure stable . . . . . . . . . . . . . . . . . . . . .
      public void SendStableMeasurementCmd()
      {
         if (scaleCfg.DebugLevel == DebugMode.Simulation || serialPort == null)
         {
            return;
         }

         if (msrmntState == MsrmntState.Busy)
         {
            log.WarnFormat("{0} - GetStableMassMeasurement() returns without starting a measurement because measurementState == MeasurementState.Busy", Name);
            return;
         }

         log.InfoFormat("{0} - SendStableMeasurementCmd() - 'S<cr><lf>'", Name);

         msrmntState = MsrmntState.Busy;
         MsrmntTime = 0;

         stringBuilder.Clear();

         // The reply is S S value unit in Continuous, or S value unit in ID1.
         serialPort.Write("S\r\n");
      }


      // ..Scale command: measure immediate . . . . . . . . . . . . . . . . . . .
      public void SendImmediateMeasurementCmd()
      {
         if (scaleCfg.DebugLevel == DebugMode.Simulation || serialPort == null)
         {
            return;
         }

         if (msrmntState == MsrmntState.Busy)
         {
            log.WarnFormat("{0} - GetImmediateMassMeasurement() returns without starting a measurement because measurementState == MeasurementState.Busy", Name);
            return;
         }

         log.InfoFormat("{0} - SendImmediateMeasurementCmd() - 'SI<cr><lf>'", Name);

         msrmntState = MsrmntState.Busy;
         MsrmntTime = 0;

         stringBuilder.Clear();

         // The immediate reply is parsed by the same branches, which also accept D in the second
         // field, or SD in ID1.
         serialPort.Write("SI\r\n");
      }


      // ..Scale command: set measurement units . . . . . . . . . . . . . . . . .
      public void SendSetUnitsCmd(Unit unit)
      {
         if (scaleCfg.DebugLevel == DebugMode.Simulation || serialPort == null)
         {
            return;
         }

         // Only Continuous supports setting units; for other protocols the call does nothing and
         // MsrmntState stays unchanged. Unlike the measurement commands, MsrmntTime is not reset
         // here.
         if (proto == Protocol.Continuous)
         {
            if (msrmntState == MsrmntState.Busy)
            {
               log.WarnFormat("{0} - SetUnits() returns without setting the units because measurementState == MeasurementState.Busy",
                              Name);
               return;
            }

            msrmntState = MsrmntState.Busy;

            stringBuilder.Clear();

            switch (unit)
            {
               case Unit.G:
                  log.InfoFormat("{0} - SetUnits({1}) - 'U g<cr><lf>'", Name, unit);
                  serialPort.Write("U g\r\n");
                  break;
               case Unit.T:
                  log.InfoFormat("{0} - SetUnits({1}) - 'U t<cr><lf>'", Name, unit);
                  serialPort.Write("U t\r\n");
                  break;
               case Unit.LB:
                  log.InfoFormat("{0} - SetUnits({1}) - 'U lb<cr><lf>'", Name, unit);
                  serialPort.Write("U lb\r\n");
                  break;
               case Unit.OZ:
                  log.InfoFormat("{0} - SetUnits({1}) - 'U oz<cr><lf>'", Name, unit);
                  serialPort.Write("U oz\r\n");
                  break;
               // Unit.KG and any other value send kg.
               default:
                  log.InfoFormat("{0} - SetUnits({1}) - 'U kg<cr><lf>'", Name, unit);
                  serialPort.Write("U kg\r\n");
                  break;
            }
         }
      }


      // ..Scale command: get the unit's serial number ...........................
      public void SendGetSerialNumberCmd()
      {
         if (scaleCfg.DebugLevel == DebugMode.Simulation || serialPort == null)
         {
            return;
         }

         // Only Continuous answers with a serial number; its I4 reply is parsed in
         // RunDeviceBefore.
         if (proto == Protocol.Continuous)
         {
            if (msrmntState == MsrmntState.Busy)
            {
               log.WarnFormat("{0} - SendGetSerialNumberCmd() returns without getting the s/n because measurementState == MeasurementState.Busy",
                              Name);
               return;
            }

            log.WarnFormat("{0} - SendGetSerialNumberCmd() - 'I4<cr><lf>'", Name);

            msrmntState = MsrmntState.Busy;

            stringBuilder.Clear();

            serialPort.Write("I4\r\n");
         }
      }


      public virtual void RunDeviceBefore()
      {
         RunBefore();   // for the MeasurementAborted message

         // Simulation reports a fixed Valid mass on every call, so operations waiting for Valid
         // see it on their next Run.
         if (scaleCfg.DebugLevel == DebugMode.Simulation)
         {
            mass = 123.456;
            msrmntState = MsrmntState.Valid;
            msrmntTimeStamp = StateMachine.Time;
            return;
         }

         // Reached when no port is open, e.g. after StopDevice or with a debug level other than
         // Off and Simulation.
         if (serialPort == null)
         {
            log.ErrorFormat("{0} - RunDevice() - serial port closed", Name);
            return;
         }

         log.DebugFormat("{0} - RunDeviceBefore()", Name);

         // Nothing is read unless a reply is awaited.
         if (msrmntState != MsrmntState.Busy)
         {
            return;
         }

         // A pending background reading no longer holds the scale, so an operation may claim it;
         // its commands still wait until the reply clears Busy.
         if (Activity == Activity.ImmediateMeasurement)
         {
            Activity = Activity.Idle;
         }

         // ReadExisting returns only what has arrived so far, so a reply may span several calls
         // and is assembled in stringBuilder.
         string command = serialPort.ReadExisting();

         if (command != null && command.Length > 0)
         {
            log.DebugFormat("{0} - RunDeviceBefore() received '{1}'", Name, command.Replace("\r", "<cr>").Replace("\n", "<lf>"));
            stringBuilder.Append(command);

            // Parsing starts only once the buffer ends in CR LF; until then MsrmntState stays
            // Busy.
            if (stringBuilder.ToString().EndsWith("\r\n"))
            {
               msrmntTimeStamp = StateMachine.Time;

               string rc = stringBuilder.ToString();

               // shorten ' ' to have at most one
               for (string previous = rc;
                   (rc = previous.Replace("  ", " ")).Length != previous.Length;
                   previous = rc) ;

               // Runs of spaces are collapsed first so padded fields split cleanly: S S followed
               // by several spaces, 12.345 g and CR LF becomes S S 12.345 g, giving parts S, S,
               // 12.345 and g once CR LF is cut off.
               string[] parts = rc.Substring(0, rc.Length - 2).Split(' ');

               double reading;

               // Continuous measurement reply: four fields, with the value third and the unit
               // fourth, passed with the parsed unit to Common.Units.ConvertFrom. The number
               // styles allow only a sign and a decimal point in invariant culture, so a comma
               // decimal or an exponent fails and the reply falls through to the later branches.
               if (proto == Protocol.Continuous && parts.Length == 4 && parts[0] == "S"
                   && (parts[1] == "S" || parts[1] == "D")
                   && double.TryParse(parts[2],
                                      NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                                      CultureInfo.InvariantCulture, out reading))
               {
                  mass = Common.Units.ConvertFrom(ParseUnit(parts[3]), reading);

                  msrmntState = MsrmntState.Valid;
               }
               else if (proto == Protocol.ID1 && parts.Length >= 3
                        && (parts[0] == "S" || parts[0] == "SD")
                        && double.TryParse(parts[1],
                                           NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                                           CultureInfo.InvariantCulture, out reading))
               {
                  // ID1 measurement reply: S or SD, then value and unit; any extra fields are
                  // ignored.
                  mass = Common.Units.ConvertFrom(ParseUnit(parts[2]), reading);

                  msrmntState = MsrmntState.Valid;
               }
               else if ((proto == Protocol.ID1 && parts.Length == 1 && parts[0] == @"SI-") ||
                        (proto == Protocol.Continuous && parts.Length == 2 && parts[0] == "S" && parts[1] == "-"))
               {
                  // Underload, SI- in ID1 or S - in Continuous, sets mass to 0.
                  mass = 0;

                  msrmntState = MsrmntState.Failed;
               }
               else if ((proto == Protocol.ID1 && parts.Length == 1 && parts[0] == @"SI+") ||
                        ((proto == Protocol.Continuous && parts.Length == 2 && parts[0] == "S" && parts[1] == "+") ||
                         (proto == Protocol.Continuous && parts.Length >= 2 && parts[0] == "SI" && parts[1] == "I")))
               {
                  // Overload, SI+, S + or SI I, sets mass to the capacity.
                  mass = scaleCfg.Capacity;

                  msrmntState = MsrmntState.Overload;
               }
               else if ((proto == Protocol.ID1 && parts.Length == 1 && parts[0] == @"SI") ||
                        (proto == Protocol.Continuous && parts.Length >= 2 && parts[0] == "S" && parts[1] == "I"))
               {
                  msrmntState = MsrmntState.Failed;
               }
               else if (
                  (proto == Protocol.ID1 && parts.Length == 1 && parts[0] == @"ZB") ||
                  (proto == Protocol.Continuous && parts.Length == 2 && parts[0] == "Z" && parts[1] == "A"))
               {
                  // Zeroing acknowledged with ZB or Z A: mass reads 0 until the next reading.
                  mass = 0;
                  msrmntState = MsrmntState.Valid;
               }
               else if (proto == Protocol.ID1 && parts.Length == 1 && parts[0] == @"Z-")
               {
                  mass = 0;
                  msrmntState = MsrmntState.Failed;
               }
               else if (proto == Protocol.ID1 && parts.Length == 1 && parts[0] == @"Z+")
               {
                  mass = 0;
                  msrmntState = MsrmntState.Overload;
               }
               else if (proto == Protocol.ID1 && parts.Length >= 3 && parts[0] == @"TB"
                        && double.TryParse(parts[1],
                                           NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                                           CultureInfo.InvariantCulture, out reading))
               {
                  // A tare reply carries the tared value, which becomes mass: TB value unit in
                  // ID1, T S value unit in Continuous.
                  mass = Common.Units.ConvertFrom(ParseUnit(parts[2]), reading);
                  msrmntState = MsrmntState.Valid;
               }
               else if (proto == Protocol.Continuous && parts.Length == 4 && parts[0] == "T" && parts[1] == "S"
                        && double.TryParse(parts[2],
                                           NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                                           CultureInfo.InvariantCulture, out reading))
               {

                  mass = Common.Units.ConvertFrom(ParseUnit(parts[3]), reading);
                  msrmntState = MsrmntState.Valid;
               }
               else if (proto == Protocol.ID1 && parts.Length == 1 && parts[0] == @"T-")
               {
                  msrmntState = MsrmntState.Failed;
               }
               else if ((proto == Protocol.ID1 && parts.Length == 1 && parts[0] == @"T+") ||
                        (proto == Protocol.Continuous && parts.Length >= 2 && parts[1] == "I"))
               {
                  msrmntState = MsrmntState.Overload;
               }
               else if (proto == Protocol.Continuous && parts.Length == 3 && (parts[0] == "I4" || parts[0] == "IA")
                        && parts[1] == "A" && parts[2].Length >= 2)
               {
                  // Drops the first and last characters of the third field, so a six-character
                  // field keeps its middle four; a number containing a space gives more than three
                  // parts and ends as Failed instead.
                  serialNumber = parts[2].Substring(1, parts[2].Length - 2);
                  msrmntState = MsrmntState.Valid;
               }
               else if (proto == Protocol.Continuous && parts.Length == 2 && parts[0] == "U" && parts[1] == "A")
               {  // ack for a request to set the units just done successfully
                  msrmntState = MsrmntState.Valid;
               }
               else
               {
                  // Any reply matching no rule for the configured protocol, including a complete
                  // reply in the other protocol, counts as Failed.
                  msrmntState = MsrmntState.Failed;
               }

               if (parts.Length > 0)
               {
                  // Valid replies are logged as info, Failed or Overload as errors.
                  if (msrmntState == MsrmntState.Valid || msrmntState == MsrmntState.Busy)
                  {
                     log.InfoFormat("{0} - Received '{1}', Mass={2}, MsrmntState={3}",
                                    Name,
                                    rc.Replace("\r", "<cr>").Replace("\n", "<lf>"),
                                    mass,
                                    msrmntState);
                  }
                  else
                  {
                     log.ErrorFormat("{0} - Received '{1}', Mass={2}, MsrmntState={3}",
                                     Name,
                                     rc.Replace("\r", "<cr>").Replace("\n", "<lf>"),
                                     mass,
                                     msrmntState);
                  }
               }
            }
         }
      }


      public void RunDeviceAfter()
      {
         // Between operations the scale is polled with immediate readings so Mass stays current;
         // Activity is set even when the send is refused, and the next RunDeviceBefore with a
         // reply pending resets it to Idle.
         if (Activity == Activity.Idle)
         {
            SendImmediateMeasurementCmd();
            Activity = Activity.ImmediateMeasurement;
         }

         RunAfter();  // for the alarm log
      }


      public void StopDevice()
      {
         // Closes only an open port; afterwards the Send*Cmd methods do nothing and
         // RunDeviceBefore logs an error until Initialize runs again.
         if (scaleCfg.DebugLevel != DebugMode.Simulation && serialPort != null)
         {
            serialPort.Close();
            serialPort = null;
         }
      }


      public void StopDevice2() { }

      #endregion

      #region IScale FUNCTIONS INTERFACE
      // ..ZeroOp()...............................................................
      //  
      public IOperation ZeroOp()
      {
         // ActionAfter1stDraining picks the operation; any other setting returns null, so callers
         // get no operation.
         switch (scaleCfg.ActionAfter1stDraining)
         {
            case ActionA1D.Zero: return new ZeroOp(this);
            case ActionA1D.Tara:
               // The tare value goes into a local box the caller never sees, so only the taring
               // itself takes effect.
               DoubleBox tara = new DoubleBox();

               return new TaringOp(this, ref tara);
            default: return null;
         }
      }

      // ..TaringOp(ref DoubleBox tara)...........................................
      public IOperation TaringOp(ref DoubleBox tara)
      {
         return new TaringOp(this, ref tara);
      }


      // ..ReadStableMassOp(ref DoubleBox mass,
      //                           int delayBefore,
      //                           MassMethod method,
      //                           int readingsCount,
      //                           double maxSpread)
      public IOperation ReadStableMassOp(ref DoubleBox mass,
                                 int delayBefore,
                                 MassMethod method,
                                 int readingsCount,
                                 double maxSpread)
      {
         // The parameter rules, the minimum count and the default spread, are applied in the
         // ReadStableMassOp constructor.
         return new ReadStableMassOp(this, ref mass,
                                     delayBefore, method, readingsCount, maxSpread);
      }
      // -----------------------------------------------------------------------


      // ..GetSerNumOp(ref string serialNumber....................................
      public virtual IOperation GetSerNumOp(ref string serialNumber)
      {
         // Returns null for ID1, matching SendGetSerialNumberCmd, which writes only in Continuous.
         if (proto != Protocol.Continuous)
         {
            return null;
         }

         return new GetSerNumOp(this, ref serialNumber);
      }

      // ..SetUnitsOp(Unit units).................................................
      public IOperation SetUnitsOp(Unit units)
      {
         // Returns null for ID1, matching SendSetUnitsCmd, which writes only in Continuous.
         if (proto != Protocol.Continuous)
         {
            return null;
         }

         return new SetUnitsOp(this, units);
      }
      #endregion

      #region Parsing functions
      protected Unit ParseUnit(string unitStr)
      {
         // Exact, case-sensitive match; kg and any other text, such as G or mg, give Unit.KG.
         if (unitStr == "g")
         {
            return Unit.G;
         }
         else if (unitStr == "t")
         {
            return Unit.T;
         }
         else if (unitStr == "lb")
         {
            return Unit.LB;
         }
         else if (unitStr == "oz")
         {
            return Unit.OZ;
         }

         return Unit.KG;
      }
      #endregion
   }
}
