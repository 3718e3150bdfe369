/*
 * Balance operations for the state machine, all following one protocol. Start sends its command
 * only if the balance is Idle and then marks it RunningOperation. Run sends the command at the
 * first idle cycle if Start could not, and otherwise reports progress from the balance's
 * measurement state. Stop fails any still-Busy measurement and returns the balance to Idle. The
 * Activity flag thus acts as a claim on the shared balance, so operations take turns issuing
 * commands, while the measurement state is set by the balance's reply parsing. ReadStableMassOp
 * repeats readings until they agree; the other operations complete on a single reply.
 */
using System;
using Common;
using log4net;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Boxes;

namespace MELSAVIA.Rig.MettlerToledo.Standard
{
    /// <summary>
    /// Requests the serial number and copies it from the balance once the reply is Valid; a Failed
    /// reply ends in Event.Error.
    /// </summary>
    public class GetSerNumOp : IOperation
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(GetSerNumOp));
        BalanceNewDev scale;
        string serialNumber;
        /// <summary>
        /// False when Start found the balance busy; Run then sends the request at the first idle
        /// cycle.
        /// </summary>
        bool activityStarted;

        public override string ToString()
        {
            return string.Format("GetSerNumOp(.,.)");
        }

        /// <summary>
        /// Used to constuct the operation
        /// </summary>
        public GetSerNumOp(BalanceNewDev scale, ref string serialNumber)
        {
            if (scale == null) { throw new ArgumentNullException("balanceDev"); }

            this.scale = scale;
            this.serialNumber = serialNumber;
            log.Debug(ToString());
        }

        public void Start()
        {
            if (scale.Activity == Activity.Idle)
            {//send serial number request when balance will be idle
                scale.SendGetSerialNumberCmd();
                activityStarted = true;
                scale.Activity = Activity.RunningOperation;
            }
            else
            {
                activityStarted = false;
            }
        }

        public Event Run()
        {
            // Returns Busy for the cycle in which the delayed request is sent, so the reply state
            // is checked only from the next call.
            if (!activityStarted && scale.Activity == Activity.Idle)
            {//send serial number request if start command was not successfully sent
                scale.SendGetSerialNumberCmd();
                activityStarted = true;
                scale.Activity = Activity.RunningOperation;
                return Event.Busy;
            }

            if (scale.MsrmntState == MsrmntState.Valid)
            {
                serialNumber = scale.SerialNumber;
                return Event.ScaleDone;
            }
            else if (scale.MsrmntState == MsrmntState.Failed)
            {
                return Event.Error;
            }
            return Event.Busy;
        }

        public void Stop()
        {
            if (scale.MsrmntState == MsrmntState.Busy)
            {//abort request
                scale.MsrmntState = MsrmntState.Failed;
            }

            scale.Activity = Activity.Idle;
        }
    }

    /// <summary>
    /// Reads the mass repeatedly until a window of the latest readings satisfies the chosen method,
    /// then writes the result to the box and returns Event.ScaleDone. Valid readings fill
    /// massReadings in arrival order. Once it is full, each new reading shifts the oldest out, so
    /// the check always runs on the newest totalReadingsCount values.
    /// </summary>
    public class ReadStableMassOp : IOperation
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ReadStableMassOp));

        private readonly BalanceDev scale;
        private readonly DoubleBox result;
        private readonly int totalReadingsCount;
        private readonly int delayBefore;
        private readonly MassMethod method;
        private readonly double maxSpread;

        /// <summary>
        /// Readings in arrival order, oldest first; sortedMassReadings is a sorted copy rebuilt for
        /// each check.
        /// </summary>
        double[] massReadings;   //readings array

        double[] sortedMassReadings;   //readings array

        int currentReadingsCount;      //count of readings in readings array

        OpState opState;

        int startTime;

        int timeout;

        bool measurementCompleted;

        public override string ToString()
        {
            return string.Format("ReadStableMassOp(.,{0},.)", totalReadingsCount); 
        }

        /// <summary>
        /// Used to constuct the operation
        /// </summary>
        public ReadStableMassOp(IScale scale, ref DoubleBox result, int delayBefore, MassMethod method, int readingsCount, double maxSpread)
        {
            this.scale = scale as BalanceDev;

            if(this.scale == null) { throw new ArgumentNullException("balanceDev"); }

            this.result = result;
            this.delayBefore = delayBefore;
            this.method = method;
            // Counts below 4 are raised to 5 because the checks drop two readings and average the
            // rest; e.g. 3 becomes 5, while 4 is kept and leaves two readings in the middle.
            this.totalReadingsCount = readingsCount < 4 ? 5 : readingsCount;

            // A zero spread limit defaults to capacity/20000, e.g. 0.01 for a capacity of 200 in
            // the balance's unit.
            this.maxSpread = maxSpread == 0.0 ? scale.Capacity / 20000 : maxSpread;

            this.massReadings = new double[totalReadingsCount];
            this.sortedMassReadings = new double[totalReadingsCount];
            this.currentReadingsCount = 0;
            this.measurementCompleted = false;

            // A Stable measurement may let MsrmntTime reach 60 before its command is resent, the
            // other methods only 2; Run raises MsrmntTime by one per call while measuring.
            this.timeout = method == MassMethod.Stable ? 60 : 2;

            log.Debug(ToString());
        }

        private void StartMeasurement()
        {
            if (method == MassMethod.Stable)
            {
                scale.SendStableMeasurementCmd();
            }
            else
            {
                scale.SendImmediateMeasurementCmd();
            }
        }

        public void Start()
        {
            this.startTime = StateMachine.Time;
            currentReadingsCount = 0;
            measurementCompleted = false;

            // With no delay and an idle balance the first command goes out at once; otherwise Run
            // waits for both the delay and an idle balance.
            if (delayBefore == 0 && scale.Activity == Activity.Idle)
            {//start reading immediatelly
                StartMeasurement();
                scale.Activity = Activity.RunningOperation;
                opState = OpState.MassMeasurement;
            }
            else
            {
                opState = OpState.WaitingBeforeMeasurment;
            }
        }

        public Event Run()
        {
            if (opState == OpState.WaitingBeforeMeasurment)
            {
                // delayBefore is measured in StateMachine.Time units from Start.
                if(StateMachine.Time >= startTime + delayBefore && scale.Activity == Activity.Idle)
                {//start reading
                    StartMeasurement();
                    scale.Activity = Activity.RunningOperation;
                    opState = OpState.MassMeasurement;
                }
            }
            else
            {
                // Raised once per Run while measuring; the timeout check below reads it.
                scale.MsrmntTime++;

                if (measurementCompleted)
                {
                    return Event.ScaleDone;
                }

                // While a reply is pending nothing is recorded; after the timeout the same command
                // is sent again.
                if (scale.MsrmntState == MsrmntState.Busy)
                {//reading is in progress
                    if (scale.MsrmntTime >= timeout)
                    {
                        StartMeasurement();//resend command
                    }
                    return Event.None;//continue state machine cycle
                }

                // A Failed or Overload state records no reading and falls through to a fresh
                // command below.
                if (scale.MsrmntState == MsrmntState.Valid)//reading is completed
                {
                    if (currentReadingsCount < totalReadingsCount)
                    {//readings array isn't completed yet
                        this.massReadings[currentReadingsCount++] = scale.Mass;
                    }
                    else
                    {//readings array is already full
                        // Shifts every reading one place left, dropping the oldest, then puts the
                        // newest last.
                        for (int j = 1; j < totalReadingsCount; j++)
                        {
                            this.massReadings[j - 1] = this.massReadings[j];
                        }
                        this.massReadings[totalReadingsCount - 1] = scale.Mass;
                    }
                }
                                
                // Checks run only with a full buffer, so at least totalReadingsCount valid
                // readings are needed before any result.
                if (currentReadingsCount >= totalReadingsCount)
                {//array is complete

                    //copy readings to array for sorting
                    Array.Copy(this.massReadings, this.sortedMassReadings, this.totalReadingsCount);

                    //sort readings
                    Array.Sort(this.sortedMassReadings);

                    // Immediate: the second-lowest and second-highest readings must lie within
                    // maxSpread, and the mean of the middle values becomes the result. E.g. the
                    // readings 10.01, 10.00, 10.02, 9.50, 10.01 sort to 9.50, 10.00, 10.01, 10.01,
                    // 10.02; the spread is 10.01 - 10.00 = 0.01, and the mean of 10.00, 10.01 and
                    // 10.01 is 10.0067. If the spread is too large, another reading is taken and
                    // the window moves on.
                    if (method == MassMethod.Immediate)
                    {//spread of readings method
                        if (this.sortedMassReadings[totalReadingsCount - 2] - this.sortedMassReadings[1] <= this.maxSpread)
                        {
                            double sum = 0;

                            for (int i = 1; i < totalReadingsCount - 1; i++)
                            {//add readings for averaging
                                sum += this.sortedMassReadings[i];
                            }

                            result.Val = sum / (totalReadingsCount - 2);
                            log.InfoFormat("ReadStableMassOp.Run() ... valid mass={0} ... returning Event.BalanceDone", result.Val);
                            this.measurementCompleted = true;
                            return Event.ScaleDone;
                        }
                    }
                    else if (method == MassMethod.StdDev)
                    {//standard deviation of readings method
                        // StdDev: the population standard deviation, dividing by n - 2, of the
                        // middle sorted readings, with the lowest and highest dropped, must not
                        // exceed maxSpread; their mean becomes the result.
                        double sum = 0;

                        for (int i = 1; i < totalReadingsCount - 1; i++)
                        {//add readings for averaging
                            sum += this.sortedMassReadings[i];
                        }

                        double average = sum / (totalReadingsCount - 2);

                        double squareSumma = 0;
                        for (int i = 1; i < totalReadingsCount - 1; i++)
                        {
                            squareSumma += (this.sortedMassReadings[i] - average) * (this.sortedMassReadings[i] - average);
                        }

                        if (System.Math.Sqrt(squareSumma / (totalReadingsCount - 2)) <= this.maxSpread)
                        {
                            result.Val = average;
                            log.InfoFormat("ReadStableMassOp.Run() ... valid mass={0} ... returning Event.BalanceDone", result.Val);
                            this.measurementCompleted = true;
                            return Event.ScaleDone;
                        }
                    }
                    else
                    {//averaging method
                        // Any other method, Stable included, averages massReadings[1..n-2] in
                        // arrival order as soon as the buffer is full, with no spread check, so
                        // the oldest and newest readings of the window are left out.
                        double sum = 0;

                        for (int i = 1; i < totalReadingsCount - 1; i++)
                        {//add readings for averaging
                            sum += this.massReadings[i];
                        }

                        result.Val = sum / (totalReadingsCount - 2);
                        log.InfoFormat("ReadStableMassOp.Run() ... valid mass={0} ... returning Event.BalanceDone", result.Val);
                        this.measurementCompleted = true;
                        return Event.ScaleDone;
                    }
                }

                if (measurementCompleted)
                {//measurment finished - stop ReadStableMassOp
                    return Event.ScaleDone;
                }

                // Each Run that gets here asks for another reading, whether the check failed, the
                // buffer is not yet full or the last reply was not Valid.
                StartMeasurement();//continue of measurements is requested
            }
            return Event.None;//continue state machine cycle
        }

        public void Stop()
        {
            // Releases the balance in every case; a measurement still pending is marked Failed, so
            // BalanceOld's reply parsing, which only runs while Busy, ignores a late reply.
            if (scale.MsrmntState == MsrmntState.Busy)
            {//abort mass measurment
                scale.MsrmntState = MsrmntState.Failed;
            }

            scale.Activity = Activity.Idle;
        }

        private enum OpState : int
        {
            WaitingBeforeMeasurment = 0,
            MassMeasurement = 1
        }
    }

    /// <summary>
    /// Sends a units command and finishes on the balance's Valid acknowledgement, or ends with
    /// Event.Error on a Failed reply; unlike the other operations it reports Event.None rather than
    /// Event.Busy while waiting.
    /// </summary>
    public class SetUnitsOp : IOperation
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(SetUnitsOp));

        BalanceDev scale;

        Unit units;

        bool activityStarted;

        public override string ToString()
        {
            return string.Format("SetUnitsOp({0})", units); 
        }

        /// <summary>
        /// Used to constuct the operation
        /// </summary>
        public SetUnitsOp(BalanceDev scale, Unit units)
        {
            if (scale == null) { throw new ArgumentNullException("balanceDev"); }

            this.scale = scale;
            this.units = units;
            log.Debug(ToString());
        }

        public void Start()
        {
            log.DebugFormat("{0} - SetUnitsOp - Start()", scale.Name);
            if (scale.Activity == Activity.Idle)
            {//send setting command when balance will be idle
                scale.SendSetUnitsCmd(this.units);
                activityStarted = true;
                scale.Activity = Activity.RunningOperation;
            }
            else
            {
                activityStarted = false;
            }
        }

        public Event Run()
        {
            if (!activityStarted && scale.Activity == Activity.Idle)
            {//send command if start command was not successfully sent
                scale.SendSetUnitsCmd(units);
                activityStarted = true;
                scale.Activity = Activity.RunningOperation;
                return Event.None;
            }

            if (scale.MsrmntState == MsrmntState.Valid)
            {
                return Event.ScaleDone;
            }
            else if (scale.MsrmntState == MsrmntState.Failed)
            {
                return Event.Error;
            }
            return Event.None;
        }

        public void Stop()
        {
            if (scale.MsrmntState == MsrmntState.Busy)
            {//abort Activity
                scale.MsrmntState = MsrmntState.Failed;
            }

            scale.Activity = Activity.Idle;
            log.DebugFormat("{0} - SetUnitsOp - Stop()", scale.Name);
        }
    }

    /// <summary>
    /// Tares the balance and writes the mass reported with the tare reply into the box; on overload
    /// it writes the capacity instead and returns Event.ScaleOverload.
    /// </summary>
    public class TaringOp : IOperation
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(TaringOp)); 

        bool done;
        private BalanceDev scale;
        private DoubleBox tara;
        bool activityStarted;

        public override string ToString()
        {
            return string.Format("TaringOp(.,.)");
        }

        public TaringOp( BalanceDev scale, ref DoubleBox tara)
        {
            if (scale == null) { throw new ArgumentNullException("balanceDev"); }

            this.scale = scale;
            this.tara = tara;
            log.Debug(ToString());
        }

        public void Start()
        {
            log.DebugFormat("{0} - TaringOp - tart()", scale.Name);
            done = false;
            if (scale.Activity == Activity.Idle)
            {//send taring command when balance will be idle
                scale.SendTaraCmd();
                activityStarted = true;
                scale.Activity = Activity.RunningOperation;
            }
            else
            {
                activityStarted = false;
            }
        }

        public Event Run()
        {
            if (!activityStarted && scale.Activity == Activity.Idle)
            {//send taring command if start command was not successfully sent
                scale.SendTaraCmd();
                activityStarted = true;
                scale.Activity = Activity.RunningOperation;
                return Event.Busy;
            }

            // Once a result is recorded, later Run calls keep returning ScaleDone, even after an
            // overload.
            if (done)
            {//stop operation
                return Event.ScaleDone;
            }

            if (scale.MsrmntState == MsrmntState.Busy)//taring is in progress
            {
                return Event.Busy;
            }
            
            if (scale.MsrmntState == MsrmntState.Overload)//balance overloaded
            {
                tara.Val = scale.Capacity;
                done = true;
                return Event.ScaleOverload;
            }

            if (scale.MsrmntState == MsrmntState.Valid)//taring in OK
            {
                // For BalanceOld, the tare reply T S value unit supplies this mass.
                tara.Val = scale.Mass;
                done = true;
                return Event.ScaleDone;
            }
            
            // Failed, or any state other than Busy, Overload and Valid, resends the tare command
            // and keeps waiting, so a balance that keeps failing holds the operation in Busy.
            scale.SendTaraCmd();//resend command
            return Event.Busy;
        }

        public void Stop()
        {
            if (scale.MsrmntState == MsrmntState.Busy)
            {//abort Activity
                scale.MsrmntState = MsrmntState.Failed;
            }

            scale.Activity = Activity.Idle;
            log.DebugFormat("{0} - TaringOp - Stop()", scale.Name);
        }
    }

    /// <summary>
    /// Same flow as TaringOp, but it uses SendZeroWhenStableCmd, which BalanceOld maps to the tare
    /// command, and it writes no value.
    /// </summary>
    public class ZeroOp : IOperation
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ZeroOp)); 

        bool done;
        private BalanceDev scale;
        bool activityStarted;

        public override string ToString()
        {
            return string.Format("ZeroOp(.,.)");
        }

        public ZeroOp(BalanceDev scale)
        {
            if (scale == null) { throw new ArgumentNullException("balanceDev"); }

            this.scale = scale;
            log.Debug(ToString());
        }

        public void Start()
        {
            log.DebugFormat("{0} - ZeroOp - Start()", scale.Name);
            done = false;
            if (scale.Activity == Activity.Idle)
            {//send zeroing command when balance will be idle
                scale.SendZeroWhenStableCmd();
                activityStarted = true;
                scale.Activity = Activity.RunningOperation;
            }
            else
            {
                activityStarted = false;
            }
        }

        public Event Run()
        {
            if (!activityStarted && scale.Activity == Activity.Idle)
            {//send zeroing command if start command was not successfully sent
                scale.SendZeroWhenStableCmd();
                activityStarted = true;
                scale.Activity = Activity.RunningOperation;
                return Event.Busy;
            }

            if (done)
            {//stop operation
                return Event.ScaleDone;
            }

            if (scale.MsrmntState == MsrmntState.Busy)//zeroing is in progress
            {
                return Event.Busy;
            }

            // Overload ends zeroing with ScaleOverload and, unlike TaringOp, records no capacity
            // value.
            if (scale.MsrmntState == MsrmntState.Overload)//balance overloaded
            {
                done = true;
                return Event.ScaleOverload;
            }

            if (scale.MsrmntState == MsrmntState.Valid)//zeroing in OK
            {
                done = true;
                return Event.ScaleDone;
            }

            // As in TaringOp, any failed reply triggers another zero command rather than an error
            // event.
            scale.SendZeroWhenStableCmd();//resend command
            return Event.Busy;
        }

        public void Stop()
        {
            if (scale.MsrmntState == MsrmntState.Busy)
            {//abort Activity
                scale.MsrmntState = MsrmntState.Failed;
            }

            scale.Activity = Activity.Idle;
            log.DebugFormat("{0} - ZeroOp - Stop()", scale.Name);
        }
    }
}
