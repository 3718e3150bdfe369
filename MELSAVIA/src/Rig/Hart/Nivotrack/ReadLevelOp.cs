/*
 * Two operations that copy the LevelMeter's cached level into the DoubleBox passed by the caller.
 * Neither talks to the device: ReadLevel only returns the value the meter stores when it parses a
 * HART reply in RunDeviceBefore, so a Run sees a new number only after such a reply. ReadLevelOp
 * finishes on its first Run. ReadStableLevelOp keeps a sliding window of readings and finishes
 * when they agree closely enough. Both signal completion with Event.LevelDone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using MELSAVIA.Boxes;

namespace MELSAVIA.Rig.Hart.Nivotrack
{
    /// <summary>
    /// Copies the meter's last level into the box on Start and on each Run, and completes at once.
    /// </summary>
    public class ReadLevelOp : IOperation
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ReadLevelOp));

        private readonly LevelMeter levelMeter;
        private readonly DoubleBox level;

        public override string ToString()
        {
            return string.Format("ReadLevelOp({0})", levelMeter.Name);
        }

        public ReadLevelOp(LevelMeter levelMeter, ref DoubleBox level)
        {
            if (levelMeter == null) throw new ArgumentNullException("levelMeter");
            this.levelMeter = levelMeter;
            this.level = level;
            log.Debug(ToString());
        }

        public void Start()
        {
            // Filling the box in Start means it holds the current level before the first Run.
            level.Val = levelMeter.ReadLevel();
        }

        public Event Run()
        {
            level.Val = levelMeter.ReadLevel();
            return Event.LevelDone;
        }

        public void Stop() { }
    }

    /// <summary>
    /// Reads the level on each Run and completes once the standard deviation of the last
    /// SamplesCount readings is at most sdev; the box holds their mean.
    /// </summary>
    public class ReadStableLevelOp : IOperation
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ReadStableLevelOp));

        public const int SamplesCount = 5;

        private readonly LevelMeter levelMeter;
        private readonly DoubleBox level;
        private readonly double sdev;
        private readonly Queue<double> samples = new Queue<double>();

        public override string ToString()
        {
            return string.Format("ReadStableLevelOp({0},{1})", levelMeter.Name, sdev);
        }

        public ReadStableLevelOp(LevelMeter levelMeter, ref DoubleBox level, double sdev)
        {
            if (levelMeter == null) throw new ArgumentNullException("levelMeter");
            this.levelMeter = levelMeter;
            this.level = level;
            this.sdev = sdev;
            log.Debug(ToString());
        }

        public void Start()
        {
            // Clearing the window lets a restarted operation count afresh; otherwise readings from
            // an earlier use would count toward stability.
            samples.Clear();
            level.Val = levelMeter.ReadLevel();
        }

        public Event Run()
        {
            samples.Enqueue(levelMeter.ReadLevel());
            // The window slides: with SamplesCount 5, the sixth reading drops the oldest, so at
            // most five samples are kept.
            if (samples.Count > SamplesCount)
                samples.Dequeue();

            double mean = samples.Average();
            level.Val = mean;
            // Until five readings are in, the box holds the running mean but the operation keeps
            // waiting. This guard also keeps the divisor below from being zero.
            if (samples.Count < SamplesCount)
                return Event.None;

            // Sample variance with divisor n-1 = 4. Example: readings 100, 100, 100, 100, 102 mm
            // give a mean of 100.4, squared deviations summing to 3.2, a variance of 0.8 and a
            // deviation of about 0.894, so this completes only if sdev is at least 0.894. Repeated
            // identical readings give 0.
            double variance = samples.Sum(x => (x - mean) * (x - mean)) / (samples.Count - 1);
            return Math.Sqrt(variance) <= sdev ? Event.LevelDone : Event.None;
        }

        public void Stop() { }
    }
}
