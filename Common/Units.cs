namespace Common
{
    /// <summary>
    /// Conversions for measurement units. Values are kept in the default unit of their quantity
    /// (the Unit names ending in Main say which): l for volume, m3/h for flow (kg/h for mass
    /// flow), kg for mass, s for time, °C for temperature, bar for pressure, %RH for humidity, %
    /// for errors, mm for length, kg/m3 for density, J for energy, µS/cm for conductivity, A for
    /// current, V for voltage, pulse/l and pulse/kWh for pulse values. The factors are the ones
    /// the data stream interface uses for the same units.
    /// </summary>
    public static class Units
    {
        /// <summary>
        /// Converts from the default unit to the desired unit.
        /// </summary>
        /// <param name="units">Unit text identifier.</param>
        /// <param name="v">Value in the default unit.</param>
        /// <returns>Value in the desired unit.</returns>
        public static double ConvertTo(Unit units, double v)
        {
            switch (units)
            {
                case Unit.ml: return 1000.0 * v;
                case Unit.dl: return 10.0 * v;
                case Unit.USgal: return 0.26417205 * v;
                case Unit.UKgal: return 0.21996925 * v;
                case Unit.cf: return 0.0353146667215 * v;
                case Unit.m3: return 0.001 * v;

                case Unit.g_h: return 1000.0 * v;
                case Unit.lph: return 1000.0 * v;
                case Unit.lpm: return v / 0.06;
                case Unit.lps: return v / 3.6;
                case Unit.USgalps: return 0.0733811257326 * v;
                case Unit.m3pm: return v / 60.0;
                case Unit.cfs: return 0.009809629644858 * v;

                case Unit.g: return 1000.0 * v;
                case Unit.lb: return 2.2046226 * v;
                case Unit.OZ: return 35.27396195 * v;
                case Unit.t: return 0.001 * v;

                case Unit.ms: return 1000.0 * v;
                case Unit.min: return v / 60.0;
                case Unit.hour: return v / 3600.0;

                // Temperature uses an offset as well as a scale, e.g. 100 °C gives 212 °F.
                case Unit.F: return 1.8 * v + 32.0;
                case Unit.K: return v + 273.15;
                case Unit.KToR: return 1.8 * (v + 273.15);

                case Unit.Pa: return 100000.0 * v;
                case Unit.hPa: return 1000.0 * v;
                case Unit.mbar: return 1000.0 * v;
                case Unit.kPa: return 100.0 * v;
                case Unit.inHg: return 29.53 * v;
                case Unit.psi: return 14.5037738 * v;
                case Unit.MPa: return 0.1 * v;
                case Unit.Atm: return 0.986923267 * v;

                case Unit.mA: return 1000.0 * v;
                case Unit.mV: return 1000.0 * v;

                case Unit.Promile: return 10.0 * v;

                case Unit.cm: return 0.1 * v;
                case Unit.inch: return v / 25.4;
                case Unit.dm: return 0.01 * v;
                case Unit.foot: return v / 304.8;
                case Unit.yard: return v / 914.4;
                case Unit.m: return 0.001 * v;

                case Unit.kgpl: return 0.001 * v;

                case Unit.kJ: return 0.001 * v;
                case Unit.MJ: return 0.000001 * v;
                case Unit.Wh: return v / 3600.0;
                case Unit.kWh: return v / 3600000.0;
                case Unit.MWh: return v / 3600000000.0;

                case Unit.mSpm: return 0.1 * v;

                // Per-pulse units are the reciprocal of the per-liter or per-kWh value, e.g. 200
                // ppl gives 0.005 lpp; zero and negative values give 0.
                case Unit.lpp:
                case Unit.dm3pp:
                case Unit.lpdeg:
                case Unit.dm3pdeg:
                case Unit.kWhpp:
                    return v <= float.Epsilon ? 0 : 1.0 / v;

                default:
                    // Default units and units without a factor pass through unchanged.
                    return v;
            }
        }

        /// <summary>
        /// Converts from the selected unit to the default unit; the inverse of ConvertTo.
        /// </summary>
        /// <param name="units">Unit text identifier.</param>
        /// <param name="v">Value in the selected unit.</param>
        /// <returns>Value in the default unit.</returns>
        public static double ConvertFrom(Unit units, double v)
        {
            switch (units)
            {
                case Unit.ml: return 0.001 * v;
                case Unit.dl: return 0.1 * v;
                case Unit.USgal: return 3.78541178 * v;
                case Unit.UKgal: return 4.54609 * v;
                case Unit.cf: return 28.316846592 * v;
                case Unit.m3: return 1000.0 * v;

                case Unit.g_h: return 0.001 * v;
                case Unit.lph: return 0.001 * v;
                case Unit.lpm: return 0.06 * v;
                case Unit.lps: return 3.6 * v;
                case Unit.USgalps: return 13.627482408 * v;
                case Unit.m3pm: return 60.0 * v;
                case Unit.cfs: return 101.9406477312 * v;

                case Unit.g: return 0.001 * v;
                case Unit.lb: return 0.45359237 * v;
                case Unit.OZ: return 0.028349523125 * v;
                case Unit.t: return 1000.0 * v;

                case Unit.ms: return 0.001 * v;
                case Unit.min: return 60.0 * v;
                case Unit.hour: return 3600.0 * v;

                case Unit.F: return 5.0 * (v - 32) / 9.0;
                case Unit.K: return v - 273.15;
                case Unit.KToR: return v / 1.8 - 273.15;

                case Unit.Pa: return 0.00001 * v;
                case Unit.hPa: return 0.001 * v;
                case Unit.mbar: return 0.001 * v;
                case Unit.kPa: return 0.01 * v;
                case Unit.inHg: return 0.033864 * v;
                case Unit.psi: return 0.0689475729 * v;
                case Unit.MPa: return 10.0 * v;
                case Unit.Atm: return 1.01325 * v;

                case Unit.mA: return 0.001 * v;
                case Unit.mV: return 0.001 * v;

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

                // The reciprocal is its own inverse.
                case Unit.lpp:
                case Unit.dm3pp:
                case Unit.lpdeg:
                case Unit.dm3pdeg:
                case Unit.kWhpp:
                    return v <= float.Epsilon ? 0 : 1.0 / v;

                default:
                    return v;
            }
        }

        /// <summary>
        /// Whether the unit is one a value of the quantity may be shown in. Plain numbers may be
        /// shown as percent or per mille; texts, states, dates and integers have no unit.
        /// </summary>
        public static bool IsQuantity(this Unit unit, Quantity quantity)
        {
            switch (quantity)
            {
                case Quantity.Length:
                    return unit == Unit.mm || unit == Unit.cm || unit == Unit.dm || unit == Unit.m
                        || unit == Unit.inch || unit == Unit.foot || unit == Unit.yard;
                case Quantity.LengthMM:
                    return unit == Unit.mm;
                case Quantity.Volume:
                    return unit == Unit.m3 || unit == Unit.ml || unit == Unit.dl || unit == Unit.l || unit == Unit.dm3
                        || unit == Unit.USgal || unit == Unit.UKgal || unit == Unit.cf;
                case Quantity.VolumeFlow:
                    return unit == Unit.lph || unit == Unit.lpm || unit == Unit.lps || unit == Unit.m3ph || unit == Unit.m3pm
                        || unit == Unit.USgalps || unit == Unit.cfs;
                case Quantity.Mass:
                    return unit == Unit.g || unit == Unit.kg || unit == Unit.t || unit == Unit.lb || unit == Unit.OZ;
                case Quantity.Time:
                    return unit == Unit.Second || unit == Unit.ms || unit == Unit.min || unit == Unit.hour;
                case Quantity.Temperature:
                    return unit == Unit.C || unit == Unit.K || unit == Unit.F || unit == Unit.KToR;
                case Quantity.Pressure:
                    return unit == Unit.bar || unit == Unit.BarG || unit == Unit.Atm || unit == Unit.Pa || unit == Unit.hPa
                        || unit == Unit.mbar || unit == Unit.inHg || unit == Unit.psi || unit == Unit.MPa || unit == Unit.kPa;
                case Quantity.Density:
                    return unit == Unit.kgpm3 || unit == Unit.kgpl;
                case Quantity.Humidity:
                    return unit == Unit.RPct || unit == Unit.RelativeHumiFactorReverse;
                case Quantity.Conduct:
                    return unit == Unit.uSpcm || unit == Unit.mSpm;
                case Quantity.Pulse_Liter:
                    return unit == Unit.ppl || unit == Unit.ppdm3 || unit == Unit.degpl || unit == Unit.degpdm3
                        || unit == Unit.lpp || unit == Unit.dm3pp || unit == Unit.lpdeg || unit == Unit.dm3pdeg;
                case Quantity.PlainDouble:
                case Quantity.PlainDoubleZero:
                    return unit == Unit.Pct || unit == Unit.Promile;
                case Quantity.Energy:
                    return unit == Unit.J || unit == Unit.kJ || unit == Unit.MJ || unit == Unit.Wh || unit == Unit.kWh || unit == Unit.MWh;
                case Quantity.Electricity:
                    // Current, voltage and electric power.
                    return unit == Unit.AmpereFirstDecade || unit == Unit.A || unit == Unit.mA
                        || unit == Unit.V || unit == Unit.mV || unit == Unit.kW;
                case Quantity.Voltage:
                    return unit == Unit.V || unit == Unit.mV;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Whether the unit is a volume unit.
        /// </summary>
        public static bool IsVolume(this Unit unit)
        {
            return IsQuantity(unit, Quantity.Volume);
        }

        /// <summary>
        /// Whether the unit is a time unit.
        /// </summary>
        public static bool IsTime(this Unit unit)
        {
            return IsQuantity(unit, Quantity.Time);
        }

        /// <summary>
        /// Whether the unit is an energy unit (J to MWh); power (kW) is not.
        /// </summary>
        public static bool IsEnergy(Unit unit)
        {
            return unit == Unit.J || unit == Unit.kJ || unit == Unit.MJ || unit == Unit.Wh || unit == Unit.kWh || unit == Unit.MWh;
        }

        /// <summary>
        /// The unit whose display text (GetDescription.ToDescription) is the given text;
        /// Unit.NotDefined when no unit has it.
        /// </summary>
        public static Unit FromDescription(string description)
        {
            for (Unit u = 0; u < Unit.LAST; u++)
            {
                if (u.ToDescription() == description)
                    return u;
            }
            return Unit.NotDefined;
        }

        /// <summary>Flow units (volume and mass flow), g/h to Nm3/h.</summary>
        public static bool IsFlow(this Unit unit)
        {
            return unit >= Unit.g_h && unit <= Unit.Nm3_nrnd_h;
        }

        /// <summary>Pressure units, bar(g) to kPa.</summary>
        public static bool IsPressure(this Unit unit)
        {
            return unit >= Unit.BarG && unit <= Unit.kPa;
        }

        /// <summary>Temperature units, K to R.</summary>
        public static bool IsTemperature(this Unit unit)
        {
            return unit >= Unit.K && unit <= Unit.KToR;
        }


        /// <summary>Mass units, g to oz.</summary>
        public static bool IsMass(this Unit unit)
        {
            return unit >= Unit.g && unit <= Unit.OZ;
        }


        /// <summary>Electric current units.</summary>
        public static bool IsCurrent(this Unit unit)
        {
            return unit == Unit.AmpereFirstDecade || unit == Unit.A || unit == Unit.mA;
        }

        /// <summary>Electric voltage units.</summary>
        public static bool IsVoltage(this Unit unit)
        {
            return unit == Unit.V || unit == Unit.mV;
        }

        /// <summary>
        /// Whether the unit is the default unit of its quantity, the one values are kept in, so
        /// that no conversion is needed.
        /// </summary>
        public static bool IsDefaultUnit(this Unit unit)
        {
            switch (unit)
            {
                case Unit.l:
                case Unit.m3ph:
                case Unit.Kg_per_h:
                case Unit.kg:
                case Unit.Second:
                case Unit.C:
                case Unit.bar:
                case Unit.RPct:
                case Unit.Pct:
                case Unit.mm:
                case Unit.kgpm3:
                case Unit.J:
                case Unit.uSpcm:
                case Unit.A:
                case Unit.V:
                case Unit.ppl:
                case Unit.ppkWh:
                    return true;
                default:
                    return false;
            }
        }
    }
}
