/*
 * Wraps a flow reading from an IFlowMeter as an operation. Run checks that a measurement is
 * available, writes the flow into the box if one was given and returns the completion event, or
 * returns Event.Error otherwise. Start and Stop do nothing.
 */
using System;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Operations;

namespace MELSAVIA.Rig.Uni
{
    namespace FlowMetersInParallel
    {
        public class ReadFlowOp : IOperation
        {
            private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(ReadFlowOp));
            private readonly IFlowMeter flowMeter;
            private readonly DoubleBox flowBox;
            private readonly Event eventDone;

            public override string ToString()
            {
                return string.Format("ReadFlowOp({0},.,.,{1})", flowMeter.Idx1, eventDone);
            }

            /// <summary>
            /// Only the box object held at construction is written; reassigning the caller's
            /// variable later does not redirect the writes.
            /// </summary>
            public ReadFlowOp(IFlowMeter flowMeter, ref DoubleBox flowBox, Event eventDone)
            {
                if (flowMeter == null)
                {
                    throw new ArgumentNullException();
                }
                this.flowMeter = flowMeter;
                this.eventDone = eventDone;
                this.flowBox = flowBox;
                log.Debug(ToString());
                return;
            }

            /// <summary>
            /// Defaults the completion event to FlowMeasurementDone.
            /// </summary>
            public ReadFlowOp(IFlowMeter flowMeter, ref DoubleBox flowBox) : this(flowMeter, ref flowBox, Event.FlowMeasurementDone)
            {
            }

            public void Start()
            {
            }

            public Event Run()
            {
                if (flowMeter.MsrmntAvailable)
                {
                    // A null box still yields the completion event, just without storing the
                    // value.
                    if (flowBox != null)
                    {
                        flowBox.Val = flowMeter.ReadFlow();
                    }
                    return eventDone;
                }
                return Event.Error;
            }

            public void Stop()
            {
            }
        }
    }
}
