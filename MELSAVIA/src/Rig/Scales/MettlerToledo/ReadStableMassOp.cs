/*
 * Takes a mass from the scale by collecting several readings and accepting them only by the rule
 * of the chosen MassMethod. Start records the start time and either requests the first reading at
 * once or waits delayBefore time units. Each Run then checks the MsrmntState that
 * Scale.RunDeviceBefore sets from the reply, stores each Valid mass in a sliding window of
 * totalReadingsCount values and requests the next reading. Once the window is full and accepted,
 * the mean goes to result.Val and ScaleDone is returned on this and every later call. Stop frees
 * the scale.
 */
using System;
using System.Reflection;
using Common;
using log4net;
using MELSAVIA.Rig;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Scales.MettlerToledo
{
   public class ReadStableMassOp : IOperation
   {
      private static readonly ILog log =
         LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

      private readonly Scale scale;

      private readonly Boxes.DoubleBox result;

      private readonly int delayBefore;

      private readonly MassMethod method;

      /// <summary>
      /// At least 4, because the evaluations drop two readings and divide by this count minus 2.
      /// </summary>
      private readonly int totalReadingsCount;

      private readonly double maxSpread;

      /// <summary>
      /// Readings in arrival order, oldest first; once full it acts as a sliding window.
      /// </summary>
      private double[] massReadings;

      private double[] sortedMassReadings;

      private int currentReadingsCount;

      /// <summary>
      /// StateMachine.Time at Start; the delay before the first reading is counted from here.
      /// </summary>
      private int startTime;

      private bool measurementCompleted;

      /// <summary>
      /// Number of Run calls a reading may stay Busy before it is requested again, counted by
      /// Scale.MsrmntTime, which each measurement command resets to 0.
      /// </summary>
      private int timeout;

      private enum OpState { WaitingBeforeMeasurment, MassMeasurement };

      private OpState opState;
      // -----------------------------------------------------------------------
      public override string ToString()
      {
         return string.Format("ReadStableMassOp(.,{0},.)",
                              totalReadingsCount);
      }

      // ........................................................................
      public ReadStableMassOp(IScale scale, ref Boxes.DoubleBox result,
                               int delayBefore,
                               MassMethod method,
                               int readingsCount,
                               double maxSpread)
      {
         this.scale = scale as Scale;

         if (this.scale == null)
         {
            throw new ArgumentNullException("balanceDev");
         }

         this.result = result;

         this.delayBefore = delayBefore;

         this.method = method;

         // Counts below 4 are raised to 5, so 3 gives 5 while 4 stays 4; with 4 readings the
         // trimmed mean uses the middle 2.
         totalReadingsCount = (readingsCount < 4) ? 5 : readingsCount;

         // A zero spread defaults to a twenty-thousandth of the capacity, e.g. capacity 200 gives
         // 0.01.
         this.maxSpread = maxSpread == 0 ? scale.Capacity / 20000 : maxSpread;

         massReadings = new double[totalReadingsCount];
         sortedMassReadings = new double[totalReadingsCount];

         currentReadingsCount = 0;

         measurementCompleted = false;

         timeout = (method == MassMethod.Stable) ? 60 : 2;

         log.Debug(ToString());
      }

      // ........................................................................
      private void StartMeasurement()
      {
         // Only MassMethod.Stable sends the stable command; every other method requests immediate
         // readings and filters them below.
         if (method == MassMethod.Stable)
         {
            scale.SendStableMeasurementCmd();
         }
         else
         {
            scale.SendImmediateMeasurementCmd();
         }
      }
      // . . . . . . . . . . . . . . . . . . = = = = = - - - - - . . . . . . . . .
      public void Start()
      {
         startTime = StateMachine.Time;
         currentReadingsCount = 0;  // pend cmds are deleted, so the new one will always be performed
         measurementCompleted = false;

         // Without delay and with the scale idle the first reading is requested here; otherwise
         // Run starts it once the delay has passed and the scale is idle.
         if (delayBefore == 0 && scale.Activity == Activity.Idle)
         {
            StartMeasurement();
            scale.Activity = Activity.RunningOperation;
            opState = OpState.MassMeasurement; // immediately start measurment
         }
         else
         {
            opState = OpState.WaitingBeforeMeasurment;  // delayed start measurement
         }
      }


      // . . . . . . . . . . . . . . . . . . = = = = = - - - - - . . . . . . . . .
      public Event Run()
      {
         // don't do anything in the first seconds
         if (opState == OpState.WaitingBeforeMeasurment)
         {
            // E.g. Start at time 100 with delayBefore 5 requests the first reading on the first
            // Run at time 105 or later that finds the scale idle.
            if (StateMachine.Time >= startTime + delayBefore && scale.Activity == Activity.Idle)
            {
               StartMeasurement();
               scale.Activity = Activity.RunningOperation;
               opState = OpState.MassMeasurement;
            }

            // In simulation the delay and the idle check are skipped, and the next Run returns
            // ScaleDone at once without writing result.
            if (scale.DebugLevel == DebugMode.Simulation)
            {
               scale.Activity = Activity.RunningOperation;
               opState = OpState.MassMeasurement;
            }

            return Event.None;
         }

         // Counts Run calls since the last measurement command, for the timeout check below.
         scale.MsrmntTime++;

         if (scale.DebugLevel == DebugMode.Simulation
            && scale.Activity == Activity.RunningOperation && opState == OpState.MassMeasurement)
         {
            return Event.ScaleDone;
         }

         if (measurementCompleted)
         {
            return Event.ScaleDone;
         }

         if (scale.MsrmntState == MsrmntState.Busy)
         {
            if (scale.MsrmntTime >= timeout)
            {
               StartMeasurement();   // start new measurement ... gives device a chance to recover
            }

            return Event.None;
         }
         else
         {
            // Failed or Overload replies add no reading; a new one is requested further down.
            if (scale.MsrmntState == MsrmntState.Valid)
            {
               // Fills the window until full, then shifts out the oldest reading: with 5 slots a
               // sixth reading drops the first one and becomes the last.
               if (currentReadingsCount < totalReadingsCount)
               {
                  massReadings[currentReadingsCount++] = scale.Mass;
               }
               else
               {
                  for (int i = 1; i < totalReadingsCount; ++i)
                  {
                     massReadings[i - 1] = massReadings[i];
                  }

                  massReadings[totalReadingsCount - 1] = scale.Mass;
               }
            }

            if (currentReadingsCount >= totalReadingsCount)
            {
               // Sorts a copy so the window keeps its arrival order for the next shift.
               Array.Copy(massReadings, sortedMassReadings, totalReadingsCount);
               Array.Sort(sortedMassReadings);

               if (method == MassMethod.DelayedStable)
               {
                  // The spread ignores the lowest and highest reading: sorted 9.50, 10.00, 10.01,
                  // 10.02, 10.03 gives 10.02 - 10.00 = 0.02, and with maxSpread 0.05 the result is
                  // (10.00 + 10.01 + 10.02) / 3 = 10.01. A wider spread lets the window slide on
                  // with the next reading.
                  if (sortedMassReadings[totalReadingsCount - 2] - sortedMassReadings[1] <= maxSpread)
                  {
                     double mass = 0;

                     for (int i = 1; i < totalReadingsCount - 1; ++i)
                     {
                        mass += sortedMassReadings[i];
                     }

                     result.Val = mass / (totalReadingsCount - 2);

                     log.InfoFormat("ReadStableMassOp.Run() ... valid mass={0} ... returning Event.BalanceDone", result.Val);

                     measurementCompleted = true;

                     return Event.ScaleDone;
                  }
               }
               else
               if (method == MassMethod.DelayedAverage)
               {
                  double mass = 0;

                  for (int i = 1; i < totalReadingsCount - 1; ++i)
                  {
                     mass += sortedMassReadings[i];
                  }

                  double mean = mass / (totalReadingsCount - 2);

                  double variance = 0;
                  // Population standard deviation of the trimmed readings: 10.00, 10.01 and 10.02
                  // give mean 10.01 and a deviation of about 0.008, which is then compared with
                  // maxSpread.
                  for (int i = 1; i < totalReadingsCount - 1; ++i)
                  {
                     variance += (sortedMassReadings[i] - mean) * (sortedMassReadings[i] - mean);
                  }

                  if (Math.Sqrt(variance / (totalReadingsCount - 2)) <= maxSpread)
                  {
                     result.Val = mean;

                     log.InfoFormat("ReadStableMassOp.Run() ... valid mass={0} ... returning Event.BalanceDone", result.Val);

                     measurementCompleted = true;

                     return Event.ScaleDone;
                  }
               }
               else
               {
                  // Every other method accepts the first full window without a spread check,
                  // averaging the unsorted window without its oldest and newest reading, e.g.
                  // slots 2 to 4 of 5.
                  double mass = 0;

                  for (int i = 1; i < totalReadingsCount - 1; ++i)
                  {
                     mass += massReadings[i];
                  }

                  result.Val = mass / (totalReadingsCount - 2);

                  log.InfoFormat("ReadStableMassOp.Run() ... valid mass={0} ... returning Event.BalanceDone", result.Val);

                  measurementCompleted = true;

                  return Event.ScaleDone;
               }
            }

            if (measurementCompleted)
            {
               return Event.ScaleDone;
            }

            StartMeasurement();   // need another reading

            return Event.None;
         }
      }


      // . . . . . . . . . . . . . . . . . . = = = = = - - - - - . . . . . . . . .
      public void Stop()
      {
         // The same release as the other operations: a pending reply is marked Failed so the next
         // command is not refused.
         if (scale.MsrmntState == MsrmntState.Busy)
         {
            scale.MsrmntState = MsrmntState.Failed;
         }

         scale.Activity = Activity.Idle;
      }
   }
}
