using System;
using System.Collections.Generic;
using Common;

namespace Config.Entities
{
    /// <summary>
    /// MeasurementCorrection
    /// pair measurement-correction stored for a chosen measurement
    /// </summary>
    public class MeasurementCorrection : IMeasurementCorrection,  IComparable<MeasurementCorrection>
    {

        #region Virtual Properties
        /// <summary>
        /// Id: a key
        /// <value>An id</value>
        /// </summary>
        public virtual int Id { get; protected set; }

        /// <summary>
        /// index ov range, 0 = lowest range
        /// </summary>
        public virtual int RangeIx { get; set; }

        /// <summary>
        /// measured value in the unit of the help
        /// </summary>
        public virtual double Measurement { get; set; }

        /// <summary>
        /// the value of correction in the unit of the help [unit]
        /// </summary>
        public virtual double Correction { get; set; }
        #endregion
        #region Constructor
        /// <summary>
        /// default constructor is necessary for OR persistence;
        /// </summary>
        public MeasurementCorrection()
        {
            // Range 0 is the lowest range, so an entry without an explicit range falls there.
            RangeIx = 0;
        }
        /// <summary>
        /// second constructor
        /// </summary>
        /// <param name="rangeIx">the range, the limit belongs to</param>
        public MeasurementCorrection(int rangeIx)
        {
            // This constructor does not chain to the default one; Measurement and Correction stay
            // at 0.
            this.RangeIx = rangeIx;
        }
        #endregion
        #region Methods
        /// <summary>
        /// compare 'this' with 'other'
        /// </summary>
        /// <param name="other">the object to compare</param>
        /// <returns> -1 if this &lt; other, 0 if this == other,  1 if this &gt; other</returns>
        /// <remarks>For IComparable implementation</remarks>
        public virtual int CompareTo(MeasurementCorrection other)
        {
            // Orders by Measurement only, so sorting with this gives the ascending table that
            // GetCorrection needs. RangeIx and Correction are ignored, so two entries with the
            // same measurement compare equal. A null other throws.
            return Measurement > other.Measurement ? 1 : Measurement == other.Measurement ? 0 : -1;
        }

        /// <summary>
        /// returns corrected value for rawValue using interpolation model given by 'corrections'
        /// </summary>
        /// <param name="rawValue">not corrected value</param>
        /// <param name="corrections">ordered correction table</param>
        /// <returns>correct value (=raw value + interpolated correction value)</returns>
        public static double CorrectedValue(double rawValue, IList<MeasurementCorrection> corrections)
        {
            // The correction is added to the raw value, in the same unit, never multiplied.
            return rawValue + GetCorrection(rawValue, corrections);
        }


        /// <summary>
        /// casovac interpoluje odchylku MS podle vstupnich bodu v rejstriku
        /// </summary>
        /// <param name="rawValue">raw value of counter (no corrections applied)</param>
        /// <returns>calculated correction in counter units (added to raw value when MS.EvalPy.Value is calculated)</returns>
        public static double GetCorrection(double rawValue, IList<MeasurementCorrection> corrections)
        {
            // With no table the raw value passes through unchanged.
            if (corrections == null || corrections.Count == 0) return 0;
            // Below the first point the first correction is held constant rather than
            // extrapolated. The table must be sorted ascending by Measurement, or the result is
            // not an interpolation.
            if (rawValue < corrections[0].Measurement)
            {
                return corrections[0].Correction;
            }

            // Finds the first point above rawValue; the point before it is then at or below
            // rawValue.
            for (int k = 1; k < corrections.Count; k++)
            {
                // odchylky zadany v registruSC, desetinna mista odevzdej
                if (rawValue < corrections[k].Measurement)
                {
                    double dif1 = rawValue - corrections[k - 1].Measurement;
                    double dif2 = corrections[k].Measurement - rawValue;
                    // Guards against dividing by a near-zero span when two points share a
                    // measurement; the average of their corrections is used instead.
                    if (dif1 + dif2 <= float.Epsilon)
                    {
                        return (corrections[k - 1].Correction + corrections[k].Correction) / 2.0;
                    }
                    else
                    {
                        // Linear interpolation weighted by distance. Example: points (10, 0.2) and
                        // (20, 0.4) with rawValue 15 give dif1 = 5, dif2 = 5, so (0.2*5 +
                        // 0.4*5)/10 = 0.3.
                        return (corrections[k - 1].Correction * dif2 + corrections[k].Correction * dif1) / (dif1 + dif2);
                    }
                }
            }
            // At or above the last point the last correction is held constant.
            return corrections[corrections.Count - 1].Correction;
        }

        /// <summary>
        /// Format is "measurement correction (range)", for example "15 0.3 (0)".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} {1} ({2})", Measurement, Correction,RangeIx);
        }
        #endregion // Methods

    }
}
