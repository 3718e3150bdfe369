using System;
using Common;
using log4net;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead
{
    public class OptoReceivedEventArgs : EventArgs
    {
        public string Data;

        public OptoReceivedEventArgs(string data)
        {
            Data = data;
        }
    }


    #region checking flow direction:

    /// <summary>This class keeps Fifo to check actual flow direction agains the one stored in WM </summary>
    public class FlowDirectionDetection
    {
        /// <summary>
        /// A fixed window of optical readings is kept, together with running sums for a
        /// least-squares line fit. The method adds and removes samples in constant time, and the
        /// sign of the slope tells the flow direction.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(IperlHead));

        private const int FIFO_SIZE = 64;
        /// <summary>
        /// Data older than this many seconds since the last write is treated as a dropout, which
        /// makes the window invalid.
        /// </summary>
        private const double MAX_OPTO_DROPOUT = 4.5; // seconds

        private long[] volumeRawFifo;
        private long[] timestampFifo;
        private int fifoCount;
        private int fifoIx;
        private DateTime lastFifoWriteTime;
        // fields for calculating best linear fit, for FIFO of 64 values the calculation requires avout 50 [us] total.
        decimal sumXX;
        decimal sumX;
        decimal sumXY;
        decimal sumY;
        decimal N;
        // The slopes to determin direction. They are based on the magintude (absolute value)
        private double minSlope, maxSlope;

        public FlowDirectionDetection()
        {
            volumeRawFifo = new long[FIFO_SIZE];
            timestampFifo = new long[FIFO_SIZE];
            ClearFifo();
        }

        public void ClearFifo()
        {
            fifoCount = 0;
            fifoIx = 0;
            lastFifoWriteTime = DateTime.MinValue;
            // these fields are used for calculation of least means squre, values are updated incrementally
            sumXX = 0;
            sumX = 0;
            sumXY = 0;
            sumY = 0;
            N = 0;
            minSlope = 0;
            maxSlope = 0;
        }

        public void WriteToFifo(long volumeRaw, long timestamp)
        {
            // When the buffer is full, fifoIx points at the oldest sample. That sample's terms are
            // taken out of the sums before it is overwritten.
            if (fifoCount == FIFO_SIZE)
            { 
                // remove oldest taken from FIFO
                sumXX += -(decimal)timestampFifo[fifoIx] * timestampFifo[fifoIx];
                sumX += -timestampFifo[fifoIx];
                sumXY += -(decimal)timestampFifo[fifoIx] * volumeRawFifo[fifoIx];
                sumY += -volumeRawFifo[fifoIx];
                N -= 1;
            }
            // add latest to summation
            sumXX += (decimal)timestamp * timestamp;
            sumX += timestamp;    
            sumXY += (decimal)timestamp * volumeRaw;
            sumY += volumeRaw;    
            N += 1;

            volumeRawFifo[fifoIx] = volumeRaw;
            timestampFifo[fifoIx] = timestamp;
            fifoIx = (fifoIx + 1) % FIFO_SIZE;
            fifoCount = Math.Min(fifoCount + 1, FIFO_SIZE);
            // The time of the last write, not the sample timestamps, decides whether the data is
            // stale.
            lastFifoWriteTime = DateTime.Now;
        }

        public bool AreFifoDataValid()
        {
            // The data is valid only when the window is completely full and was written to within
            // the dropout time.
            return (DateTime.Now.Subtract(lastFifoWriteTime).TotalSeconds <= MAX_OPTO_DROPOUT) &&
                (fifoCount == FIFO_SIZE);
        }

        // calculate best linear fit, then check against magnitude, compensating for x2 going to x4 
        public OptoHeadState CheckFlowDirection(Counting counting, string iPerlHeadName)
        {
            if (!AreFifoDataValid())
                return OptoHeadState.OptoDataInvalid;

            try
            {
                decimal slopeNumerator;
                decimal delta;

                // This is the least-squares slope: (N·ΣXY − ΣX·ΣY) / (N·ΣXX − (ΣX)²). For example,
                // the points (0,0), (1,2) and (2,4) give (3·10 − 3·6) / (3·5 − 9) = 12/6 = 2.
                slopeNumerator = (N * sumXY - sumX * sumY); // B
                delta = (N * sumXX - sumX * sumX); // D
                // A zero denominator means all timestamps are equal, so no slope exists; this is
                // reported as the wrong direction.
                if (delta == 0)
                    return OptoHeadState.WrongFlowDirection;

                double optoSlope = (double)(slopeNumerator / delta);
                if (optoSlope > maxSlope)
                    maxSlope = optoSlope;
                if (optoSlope < minSlope)
                    minSlope = optoSlope;

                // A one-way setting needs the extreme slope in that direction to be more than
                // twice the opposite one. For example, maxSlope 5 with minSlope −2 passes
                // IncreaseFlowOnly, since 5 > 4.
                if (counting == Counting.Both ||
                    (counting == Counting.IncreaseFlowOnly && maxSlope > Math.Abs(2 * minSlope)) ||
                    (counting == Counting.DecreaseFlowOnly && minSlope < -Math.Abs(2 * maxSlope)))
                    return OptoHeadState.OptoAvailable;
                else
                    return OptoHeadState.WrongFlowDirection;
            }
            catch (Exception)
            {
                // Any failure in the calculation, such as a decimal overflow, is logged and
                // reported as the wrong direction.
                log.ErrorFormat("{0} : CheckFlowDirection() failed", iPerlHeadName);
                return OptoHeadState.WrongFlowDirection;
            }
        }
    }

    #endregion
}
