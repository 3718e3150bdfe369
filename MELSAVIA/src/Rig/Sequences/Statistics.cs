/*
 * Collects first, last, min, max, sum and count over a run of samples. Each sample can first be
 * smoothed through a fixed-size window, and a least-squares slope against time can be estimated
 * from it. Start resets the state and opens a graph through the plotter. Update skips a set number
 * of leading samples and sends the rest through ApplyFilter; only samples the filter accepts reach
 * the totals and the graph. Stop closes the graph with the range that was seen. Updates outside a
 * Start/Stop pair are ignored.
 */
using System;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Sequences
{
	public class Statistics
	{
		public readonly int DefaultSkippedSamplesCount;

		
		public readonly int FilterSize;

		
		public readonly bool MedianFilter;

		private bool recordingInProgress;

		private double[] fifo;

		private double[] sorted;

		private double[] timeStamps;

		
		public readonly IPlotter plotter;

		private double first;

		private double last;

		private double min;

		private double max;

		private double sum;

		private int skippedSamplesCount;

		private int totalCount;

		private int count;

		private int fifoCount;

		private int graphId;

		
		public bool RecordingIProgress { get { return recordingInProgress; } }

		
		public double First { get { return first; } }

		
		public double Last { get { return last; } }

		
		/// <summary>
		/// min and max start at the extreme double values, so Min, Max and Average report 0 until
		/// at least one filtered sample has been counted.
		/// </summary>
		public double Min { get { return count <= 0 ? 0 : min; } }

		
		public double Max { get { return count <= 0 ? 0 : max; } }

		
		public double Average { get { return count <= 0 ? 0 : sum / count; } }

		
		public int Count { get { return count; } }

		
		public double Sum { get { return sum; } }

		
		public Statistics(int defaultSkippedSamplesCount, int filterSize, bool medianFilter, IPlotter plotter)
		{
			this.DefaultSkippedSamplesCount = defaultSkippedSamplesCount;
			this.FilterSize = filterSize;
			this.MedianFilter = medianFilter;
			this.plotter = plotter;
			if (filterSize > 0)
			{
				fifo = new double[FilterSize];
				sorted = new double[FilterSize];
				timeStamps = new double[FilterSize];
			}
			recordingInProgress = false;
		}

		
		public Statistics(int defaultSkippedSamplesCount, int filterSize, bool medianFilter) :
			this(defaultSkippedSamplesCount, filterSize, medianFilter, new DummyPlotter())
		{
		}

		
		public Statistics(IPlotter plotter) : this(0, 0, false, plotter)
		{
		}

		
		public Statistics() : this(0, 0, false, new DummyPlotter())
		{
		}

		
		public void Start(int batchNr, string testName, int repetition)
		{
			Start(batchNr, testName, repetition, DefaultSkippedSamplesCount);
		}

		
		public void Start(int batchNr, string testName, int repetition, int skippedSamplesCount)
		{
			this.skippedSamplesCount = skippedSamplesCount;
			sum = 0;
			min = double.MaxValue;
			max = double.MinValue;

			first = 0;
			last = 0;

			totalCount = 0;
			count = 0;
			fifoCount = 0;
			recordingInProgress = true;
			graphId = plotter.StartGraph(batchNr, testName, repetition);
		}

		
		public void Stop()
		{
			if (recordingInProgress)
			{
				recordingInProgress = false;
				// The flag is cleared first, so a second Stop does not close the same graph id
				// again.
				plotter.StopGraph(graphId, (float)min, (float)max);
			}
		}

		
		public void Update(DoubleBox box)
		{
			Update(box.Val);
		}

		
		public void Update(DoubleBox box, out double increasePerSecond)
		{
			Update(box.Val, out increasePerSecond);
		}

		
		public void Update(FloatBox box)
		{
			Update(box.Val);
		}

		
		public void Update(FloatBox box, out double increasePerSecond)
		{
			Update(box.Val, out increasePerSecond);
		}

		
		public void Update(double value)
		{
			if (recordingInProgress)
			{
				// totalCount counts every sample since Start, skipped ones included; with
				// skippedSamplesCount 3, the fourth call is the first one processed.
				if (totalCount >= skippedSamplesCount)
				{
					double dummy;
					Process(value, out dummy);
				}

				totalCount++;
			}
		}

		
		public void Update(double value, out double increasePerSecond)
		{
			increasePerSecond = 0;
			if (recordingInProgress)
			{
				if (totalCount >= skippedSamplesCount)
				{
					Process(value, out increasePerSecond, true);
				}

				totalCount++;
			}
		}

		
		private void Process(double value, out double increasePerSecond, bool calculateIncrease = false)
		{
			double filteredValue;
			if (ApplyFilter(value, out filteredValue, out increasePerSecond, calculateIncrease))
			{
				sum += filteredValue;
				if (count == 0)
				{
					first = filteredValue;
				}
				last = filteredValue;

				if (filteredValue < min)
				{
					min = filteredValue;
				}
				if (filteredValue > max)
				{
					max = filteredValue;
				}

				// x is the sample's position in the input stream: counted outputs plus skipped
				// samples plus half the window, which puts each smoothed value at the middle of
				// its window. With 3 skipped and FilterSize 5, the first output is plotted at
				// 0+3+2=5.
				plotter.UpdateGraph(graphId, (float)(count + skippedSamplesCount + (FilterSize / 2)), (float)filteredValue);

				count++;
			}
		}

		
		private bool ApplyFilter(double value, out double filteredValue, out double increasePerSecond, bool calculateIncrease = false)
		{
			increasePerSecond = 0;
			if (FilterSize == 0)
			{
				filteredValue = value;
				return true;
			}

			double sumX = 0;
			double sumY = 0;
			double sumXY = 0;
			double sumXX = 0;

			// Each slot moves one place toward the end, and the oldest value falls off. The older
			// entries that are kept are summed for the slope fit, and then slot 0 takes the new
			// sample and its timestamp.
			for (int idx = FilterSize - 1; idx > 0; idx--)
			{
				fifo[idx] = fifo[idx - 1];
				timeStamps[idx] = timeStamps[idx - 1];

				sumX += timeStamps[idx];
				sumY += fifo[idx];
				sumXX += timeStamps[idx] * timeStamps[idx];
				sumXY += timeStamps[idx] * fifo[idx];
			}
			fifo[0] = value;
			timeStamps[0] = Convert.ToDouble(StateMachine.Time);

			sumX += timeStamps[0];
			sumY += fifo[0];
			sumXX += timeStamps[0] * timeStamps[0];
			sumXY += timeStamps[0] * fifo[0];

			fifoCount++;
			// The sample is rejected until the window has been filled once, so the totals never
			// see a partly filled window; with FilterSize 5, the first four samples return false.
			if (fifoCount >= FilterSize)
			{
				if (MedianFilter)
				{
					// Median filter
					for (int idx = 0; idx < FilterSize; idx++)
					{
						sorted[idx] = fifo[idx];
					}
					Array.Sort(sorted);
					double averageCore = 0;
					// Drops the smallest and largest values and averages the rest. For example,
					// the window 1,9,3,4,2 sorts to 1,2,3,4,9, and the result is (2+3+4)/3=3.
					for (int idx = 1; idx < FilterSize - 1; idx++)
					{
						averageCore += sorted[idx];
					}
					filteredValue = averageCore / (FilterSize - 2);
				}
				else
				{
					// Average filter
					filteredValue = sumY / FilterSize;
				}

				if (calculateIncrease)
				{
					// This is the least-squares slope of value against timestamp, (n·Σxy −
					// Σx·Σy)/(n·Σxx − (Σx)²), in value units per StateMachine.Time unit. When
					// every timestamp is equal, the denominator is zero and the increase stays 0.
					double Denominator = FilterSize * sumXX - sumX * sumX;
					if (Denominator != 0)
					{
						increasePerSecond = (FilterSize * sumXY - sumX * sumY) / Denominator;
					}
				}
				return true;
			}
			filteredValue = value;
			return false;
		}
	}

	/// <summary>
	/// A plotter that writes nothing. Its StartGraph returns 1, so Statistics can run with no graph
	/// files.
	/// </summary>
	internal class DummyPlotter : IPlotter
	{
		public DummyPlotter()
		{
		}

		
		public int StartGraph(int batchNr, string testName, int repetition)
		{
			return 1;
		}

		
		public void UpdateGraph(int graphId, float x, float y)
		{
		}

		
		public void StopGraph(int graphId, float ymin, float ymax)
		{
		}
	}
}
