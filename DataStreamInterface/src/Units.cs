/*
 * Classifies measurement units by physical dimension and converts values between each dimension's
 * default unit and the other units of that dimension. Within Units, IsDefaultUnit names the
 * default units (l, m3ph, kg, s, C, bar, RPct, Pct, mm, kgpm3, J, uSpcm, ppl, ppkWh), and
 * GetQuantity maps a Unit to its Quantity. ConvertTo and ConvertFrom apply paired factors, so a
 * value held in the default unit can be shown in another unit and read back. Units absent from a
 * conversion switch pass through unchanged, which covers the default units themselves and
 * equal-sized aliases such as dm3.
 */
namespace DataStreamInterface
{
    /// <summary>
    /// List of quantities used by data stream interface.
    /// </summary>
    public enum Quantity
    {
        Volume,
        Flow,
        Mass,
        Time,
        Temperature,
        Pressure,
        Humidity,
        Error,
        Length,
        Density,
        Energy,
        Pulses,
        PulsePerLtr,
        PulsePerKWh,
        Conductivity,
        Number,
        String,
        Boolean,
        DateTime,
        Enumerated,
    }
    /// <summary>
    /// List of units used by data stream interface.
    /// </summary>
    public enum Unit
    {
        /// <summary>
        /// For setting number or text types.
        /// </summary>
        None,
        /// <summary>
        /// Volume measurement number.
        /// </summary>
        pulse, degree,
        /// <summary>
        /// Volume test data.
        /// </summary>
        ml,
        /// <summary>
        /// dm3 has no case in ConvertTo or ConvertFrom, so it converts with factor 1 like l, yet
        /// IsDefaultUnit returns false for it.
        /// </summary>
        l, dm3,
        USgal,
        UKgal,
        cf,
        m3,
        /// <summary>
        /// Flow test data.
        /// </summary>
        lph,
        /// <summary>
        /// Flow conversions take m3ph as the default, not lph; for example 1 m3ph is 1000 lph or
        /// about 16.67 lpm.
        /// </summary>
        lpm,
        m3ph,
        lps,
        USgalps,
        m3pm,
        cfs,
        /// <summary>
        /// Mass test data.
        /// </summary>
        g,
        lb,
        kg,
        t,
        /// <summary>
        /// Time test data.
        /// </summary>
        ms,
        s,
        min,
        hour,
        /// <summary>
        /// Temperature test data.
        /// </summary>
        C,
        F,
        K,
        /// <summary>
        /// Pressure test data.
        /// </summary>
        Pa,
        /// <summary>
        /// hPa and mbar share the same factor against the default bar: 1 bar is 1000 of either.
        /// </summary>
        hPa, mbar, kPa,
        inHg,
        psi,
        bar,
        MPa,
        /// <summary>
        /// Humidity test data.
        /// </summary>
        RPct,
        /// <summary>
        /// Error test data.
        /// </summary>
        Promile, Pct,
        /// <summary>
        /// Length test data.
        /// </summary>
        mm,
        cm,
        inch,
        dm,
        foot,
        yard,
        m,
        /// <summary>
        /// Density test data.
        /// </summary>
        kgpm3, kgpl,
        /// <summary>
        /// Energy test data.
        /// </summary>
        J, kJ, MJ, Wh, kWh, MWh,
        /// <summary>
        /// Conductivity test data.
        /// </summary>
        uSpcm, mSpm,
        /// <summary>
        /// Pulses per liter data.
        /// </summary>
        ppl, ppdm3, degpl, degpdm3, lpp, dm3pp, lpdeg, dm3pdeg,
        /// <summary>
        /// Pulses per kWh data.
        /// </summary>
        ppkWh, kWhpp,
    }
    /// <summary>
    /// Conversions for measurement units.
    /// </summary>
    public static class Units
    {
        /// <summary>
        /// Check if the unit is a Default Unit (conversion value = 1).
        /// </summary>
        /// <param name="unit">Unit text identifier.</param>
        /// <returns>Returns true when there is no multiplication factor for this unit.</returns>
        public static bool IsDefaultUnit(Unit unit)
        {
            // Only the listed units return true; pulse, degree, dm3, ppdm3 and None return false
            // even though ConvertTo and ConvertFrom leave their values unchanged.
            switch (unit)
            {
                case Unit.l:
                case Unit.m3ph:
                case Unit.kg:
                case Unit.s:
                case Unit.C:
                case Unit.bar:
                case Unit.RPct:
                case Unit.Pct:
                case Unit.mm:
                case Unit.kgpm3:
                case Unit.J:
                case Unit.uSpcm:
                case Unit.ppl:
                case Unit.ppkWh:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Get quantity (physical dimension) for this unit type (e.g. "Volume")
        /// </summary>
        /// <param name="units">Unit text identifier.</param>
        /// <returns>Quantity (physical dimension) for this unit type (e.g. "Volume").</returns>
        public static Quantity GetQuantity(Unit units)
        {
            // Each Unit is grouped under the Quantity it measures, and the result decides which
            // default unit the conversion factors refer to.
            switch (units)
            {
                // pulse and degree share one dimension, Pulses, and neither has a conversion case.
                case Unit.pulse:
                case Unit.degree:
                    return Quantity.Pulses;
                case Unit.ml:
                case Unit.l:
                case Unit.dm3:
                case Unit.USgal:
                case Unit.UKgal:
                case Unit.cf:
                case Unit.m3:
                    return Quantity.Volume;
                case Unit.lph:
                case Unit.lpm:
                case Unit.m3ph:
                case Unit.lps:
                case Unit.USgalps:
                case Unit.m3pm:
                case Unit.cfs:
                    return Quantity.Flow;
                case Unit.g:
                case Unit.lb:
                case Unit.kg:
                case Unit.t:
                    return Quantity.Mass;
                case Unit.ms:
                case Unit.s:
                case Unit.min:
                case Unit.hour:
                    return Quantity.Time;
                case Unit.C:
                case Unit.F:
                case Unit.K:
                    return Quantity.Temperature;
                case Unit.Pa:
                case Unit.hPa:
                case Unit.mbar:
                case Unit.kPa:
                case Unit.inHg:
                case Unit.psi:
                case Unit.bar:
                case Unit.MPa:
                    return Quantity.Pressure;
                case Unit.RPct:
                    return Quantity.Humidity;
                case Unit.Promile:
                case Unit.Pct:
                    return Quantity.Error;
                case Unit.mm:
                case Unit.cm:
                case Unit.inch:
                case Unit.dm:
                case Unit.foot:
                case Unit.yard:
                case Unit.m:
                    return Quantity.Length;
                case Unit.kgpm3:
                case Unit.kgpl:
                    return Quantity.Density;
                case Unit.J:
                case Unit.kJ:
                case Unit.MJ:
                case Unit.Wh:
                case Unit.kWh:
                case Unit.MWh:
                    return Quantity.Energy;
                case Unit.uSpcm:
                case Unit.mSpm:
                    return Quantity.Conductivity;
                // Pulses-per-volume and volume-per-pulse units share one dimension; the
                // conversions invert the per-pulse forms, while ppdm3, degpl and degpdm3 pass
                // through unchanged.
                case Unit.ppl:
                case Unit.ppdm3:
                case Unit.degpl:
                case Unit.degpdm3:
                case Unit.lpp:
                case Unit.dm3pp:
                case Unit.lpdeg:
                case Unit.dm3pdeg:
                    return Quantity.PulsePerLtr;
                case Unit.ppkWh:
                case Unit.kWhpp:
                    return Quantity.PulsePerKWh;
                // None and any Unit value not listed above fall back to Number.
                default:
                    return Quantity.Number;
            }
        }

        /// <summary>
        /// Converts from the default unit to the desired unit.
        /// </summary>
        /// <param name="units">Unit text identifier.</param>
        /// <param name="v">Value in the default unit.</param>
        /// <returns>Value in the desired unit.</returns>
        public static double ConvertTo(Unit units, double v)
        {
            // Each case scales the default-unit value by a fixed factor or offset; ConvertFrom
            // holds the inverse operation for each case, so a round trip returns the input up to
            // the rounding of the factors.
            switch (units)
            {
                case Unit.ml: return 1000.0 * v;
                case Unit.USgal: return 0.26417205 * v;
                case Unit.UKgal: return 0.21996925 * v;
                case Unit.cf: return 0.0353146667215 * v;
                case Unit.m3: return 0.001 * v;

                case Unit.lph: return 1000.0 * v;
                // The flow default is m3ph, and 1 m3ph is 1000 l per 60 min, so dividing by 0.06
                // gives l/min; for example 3 m3ph becomes 50 lpm.
                case Unit.lpm: return v / 0.06;
                case Unit.lps: return v / 3.6;
                case Unit.USgalps: return 0.0733811257326 * v;
                case Unit.m3pm: return v / 60.0;
                case Unit.cfs: return 0.009809629644858 * v;

                case Unit.g: return 1000.0 * v;
                case Unit.lb: return 2.2046226 * v;
                case Unit.t: return 0.001 * v;

                case Unit.ms: return 1000.0 * v;
                case Unit.min: return v / 60.0;
                case Unit.hour: return v / 3600.0;

                // Temperature needs an offset, not just a factor: 20 C becomes 1.8*20+32 = 68 F
                // and 20+273.15 = 293.15 K.
                case Unit.F: return 1.8 * v + 32.0;
                case Unit.K: return v + 273.15;

                // The pressure default is bar, so 1 bar gives 100000 Pa, 100 kPa or 0.1 MPa.
                case Unit.Pa: return 100000.0 * v;
                case Unit.hPa: return 1000.0 * v;
                case Unit.mbar: return 1000.0 * v;
                case Unit.kPa: return 100.0 * v;
                case Unit.inHg: return 29.53 * v;
                case Unit.psi: return 14.5037738 * v;
                case Unit.MPa: return 0.1 * v;

                // Pct is the default error unit, so 2.5 Pct becomes 25 Promile.
                case Unit.Promile: return 10.0 * v;

                case Unit.cm: return 0.1 * v;
                // The length default is mm, so imperial lengths divide by their size in mm; for
                // example 609.6 mm / 304.8 = 2 foot.
                case Unit.inch: return v / 25.4;
                case Unit.dm: return 0.01 * v;
                case Unit.foot: return v / 304.8;
                case Unit.yard: return v / 914.4;
                case Unit.m: return 0.001 * v;

                case Unit.kgpl: return 0.001 * v;

                case Unit.kJ: return 0.001 * v;
                case Unit.MJ: return 0.000001 * v;
                // The energy default is J, so 7200 J / 3600 = 2 Wh.
                case Unit.Wh: return v / 3600.0;
                case Unit.kWh: return v / 3600000.0;
                case Unit.MWh: return v / 3600000000.0;

                // The conductivity default is uSpcm, and 1 mSpm equals 10 uSpcm, so 150 uSpcm
                // becomes 15 mSpm.
                case Unit.mSpm: return 0.1 * v;

                case Unit.lpp:
                case Unit.dm3pp:
                case Unit.lpdeg:
                case Unit.dm3pdeg:
                case Unit.kWhpp:
                    // Volume- or energy-per-pulse units are reciprocals of the defaults ppl and
                    // ppkWh; for example 200 ppl becomes 0.005 lpp. The guard returns 0 instead of
                    // dividing when v is zero, negative or no larger than float.Epsilon.
                    return v <= float.Epsilon ? 0 : 1.0 / v;

                // Default units and every unit without a case, including None, pulse, degree, dm3,
                // ppdm3, degpl and degpdm3, return v unchanged.
                default:
                    return v;
            }
        }

        /// <summary>
        /// Converts from the selected unit to the default unit.
        /// </summary>
        /// <param name="units">Unit text identifier.</param>
        /// <param name="v">Value in the selected unit.</param>
        /// <returns>Value in the default unit.</returns>
        public static double ConvertFrom(Unit units, double v)
        {
            // Each case mirrors its ConvertTo counterpart with the inverse factor, bringing a
            // value back to the default unit of its dimension.
            switch (units)
            {
                case Unit.ml: return 0.001 * v;
                // One US gallon is 3.78541178 l, the inverse of the 0.26417205 used in ConvertTo.
                case Unit.USgal: return 3.78541178 * v;
                case Unit.UKgal: return 4.54609 * v;
                case Unit.cf: return 28.316846592 * v;
                case Unit.m3: return 1000.0 * v;

                case Unit.lph: return 0.001 * v;
                case Unit.lpm: return 0.06 * v;
                case Unit.lps: return 3.6 * v;
                case Unit.USgalps: return 13.627482408 * v;
                case Unit.m3pm: return 60.0 * v;
                case Unit.cfs: return 101.9406477312 * v;

                case Unit.g: return 0.001 * v;
                case Unit.lb: return 0.45359237 * v;
                case Unit.t: return 1000.0 * v;

                case Unit.ms: return 0.001 * v;
                case Unit.min: return 60.0 * v;
                case Unit.hour: return 3600.0 * v;

                // These undo the ConvertTo formulas: 68 F gives 5*(68-32)/9 = 20 C, and 293.15 K
                // gives 20 C.
                case Unit.F: return 5.0 * (v - 32) / 9.0;
                case Unit.K: return v - 273.15;

                case Unit.Pa: return 0.00001 * v;
                case Unit.hPa: return 0.001 * v;
                case Unit.mbar: return 0.001 * v;
                case Unit.kPa: return 0.01 * v;
                case Unit.inHg: return 0.033864 * v;
                case Unit.psi: return 0.0689475729 * v;
                case Unit.MPa: return 10.0 * v;

                case Unit.Promile: return 0.1 * v;

                case Unit.cm: return 10.0 * v;
                case Unit.inch: return 25.4 * v;
                case Unit.dm: return 100.0 * v;
                case Unit.foot: return 304.8 * v;
                case Unit.yard: return 914.4 * v;
                case Unit.m: return 1000.0 * v;

                case Unit.kgpl: return 1000.0 * v;

                case Unit.kJ: return 1000.0 * v;
                case Unit.MJ: return 1000000.0 * v;
                case Unit.Wh: return 3600.0 * v;
                case Unit.kWh: return 3600000.0 * v;
                case Unit.MWh: return 3600000000.0 * v;

                case Unit.mSpm: return 10.0 * v;

                case Unit.lpp:
                case Unit.dm3pp:
                case Unit.lpdeg:
                case Unit.dm3pdeg:
                case Unit.kWhpp:
                    // A reciprocal is its own inverse, so this matches ConvertTo: 0.005 lpp gives
                    // 200 ppl, and zero or negative input again yields 0 rather than a division.
                    return v <= float.Epsilon ? 0 : 1.0 / v;

                // Values already in the default unit, and units without a case, pass through
                // unchanged.
                default:
                    return v;
            }
        }
    }
}
