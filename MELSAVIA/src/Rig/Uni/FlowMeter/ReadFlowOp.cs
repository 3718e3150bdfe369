/*
 * Stores the flow meter's reading in a caller-supplied DoubleBox. Start reads once if a
 * measurement is available. Run reads again and returns eventDone, or Event.Error when no
 * measurement is available. Stop does nothing.
 */
using System;
using log4net;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Uni.FlowMeter 
{
    public class ReadFlowOp : IOperation
    {
        static readonly ILog log = LogManager.GetLogger(typeof(ReadFlowOp));

        readonly IFlowMeter flowMeter;
        readonly DoubleBox flowBox;
        readonly Event eventDone;

        public override string ToString()
        {
            return string.Format("ReadFlowOp({0},.,.,{1})", flowMeter.Idx1, eventDone);
        }
        /// <summary>
        /// Only the box reference is kept, so the caller's ref variable is never reassigned. A null
        /// flowBox just skips the store; a null flowMeter throws.
        /// </summary>
        public ReadFlowOp(IFlowMeter flowMeter, ref DoubleBox flowBox, Event eventDone)
        {
            if (flowMeter == null) throw new ArgumentNullException();
            
            this.flowMeter = flowMeter;
            this.eventDone = eventDone;
            this.flowBox = flowBox;
            
            log.Debug(ToString());
        }

        public ReadFlowOp(IFlowMeter flowMeter, ref DoubleBox flowBox)
            : this(flowMeter, ref flowBox, Event.FlowMeasurementDone)
        {}

        public void Start()
        {
            if (flowMeter.MsrmntAvailable && flowBox != null)
                flowBox.Val = flowMeter.ReadFlow();
        }

        public Event Run()
        {
            if (flowMeter.MsrmntAvailable)
            {
                if (flowBox != null)
                    flowBox.Val = flowMeter.ReadFlow();
                return eventDone;
            }
            else
            {
                return Event.Error;
            }
        }

        public void Stop() { }
    }
}
