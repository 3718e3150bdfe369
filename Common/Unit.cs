namespace Common
{
    /// <summary>
    /// Engineering units of the values the program measures, enters and shows. The units of one
    /// quantity stay together, because the unit lists walk ranges of this enum and keep the units
    /// of one quantity: time from Second, pressure from BarG (and from Atm, up to C), current,
    /// voltage and pressure from AmpereFirstDecade to KPa, temperature from K to KToR, flow from
    /// g_h, Kg_per_h or Pascal and below the value 73, mass from Celsius, volume from uCubMt.
    /// None is 0, WPerMPerK is the last unit and Count (under all its names) ends the enum.
    /// Several parts spell the same unit differently; those names stand for the same value, and
    /// the first name carries the text shown for the unit.
    /// </summary>
    public enum Unit
    {
        // None, and the first value of every list of units
        [Description("-")]
        None = 0,
        NONE = None,
        none = None,
        UnitNone = None,
        undefined = None,
        UNDEFINED = None,
        Unknown = None,
        Byte = None,

        // Time
        [Description("s")]
        Second,
        SEC = Second,
        sec = Second,
        Seconds = Second,
        s = Second,
        [Description("ms")]
        ms,
        [Description("min")]
        min,
        [Description("h")]
        hour,

        // Electric current and voltage
        [Description("A (1st decade)")]
        AmpereFirstDecade,
        [Description("A")]
        A,
        Ampere = A,
        [Description("mA")]
        mA,
        ElAmpereMilli = mA,
        [Description("V")]
        V,
        [Description("mV")]
        mV,

        // Pressure: BarG first, kPa last
        [Description("bar(g)")]
        BarG,
        bar_gauge = BarG,
        [Description("atm")]
        Atm,
        [Description("Pa")]
        Pa,
        Pascal = Pa,
        [Description("hPa")]
        hPa,
        [Description("mbar")]
        mbar,
        mBar = mbar,
        milli_Bar = mbar,
        [Description("inHg")]
        inHg,
        Inch_Hg = inHg,
        [Description("psi")]
        psi,
        Psi = psi,
        [Description("bar")]
        bar,
        Bar = bar,
        bar_a = bar,
        PressMainBar = bar,
        [Description("MPa")]
        MPa,
        MPascal = MPa,
        [Description("kPa")]
        kPa,
        KPa = kPa,
        kPascal = kPa,

        // Temperature: from K to KToR, C after the pressure units
        [Description("K")]
        K,
        Kelvin = K,
        KelvinT = K,
        degK = K,
        degreeK = K,
        [Description("°F")]
        F,
        Fahrenheit = F,
        Farenheit = F,
        DegF = F,
        degF = F,
        Degree_F = F,
        degreeF = F,
        [Description("°C")]
        C,
        Celsius = C,
        Cel = C,
        CentGrade = C,
        CentiGrade = C,
        DegC = C,
        degC = C,
        Degree_C = C,
        DegreesCelcius = C,
        degreeC = C,
        oC = C,
        TemperatureMainC = C,
        [Description("R")]
        KToR,

        // Volume
        [Description("m3")]
        m3,
        uCubMt = m3,
        CubMt = m3,
        CubicMeter = m3,
        M3 = m3,
        [Description("ml")]
        ml,
        [Description("dl")]
        dl,
        [Description("l")]
        l,
        L = l,
        Liter = l,
        Litres = l,
        cu_l = l,
        VolumeMain = l,
        [Description("dm3")]
        dm3,
        [Description("US gal")]
        USgal,
        US_Gal = USgal,
        [Description("UK gal")]
        UKgal,
        UK_Gal = UKgal,
        [Description("cf")]
        cf,

        // Flow: from g_h to Nm3_nrnd_h, all below the value 73
        [Description("g/h")]
        g_h,
        [Description("kg/h")]
        Kg_per_h,
        kgh = Kg_per_h,
        FlowMainKg = Kg_per_h,
        [Description("l/h")]
        lph,
        Lh = lph,
        l_h = lph,
        LitersPerHour = lph,
        [Description("l/min")]
        lpm,
        [Description("l/s")]
        lps,
        [Description("m3/h")]
        m3ph,
        CubicMeterPerHour = m3ph,
        CubicMetersPerHour = m3ph,
        CubMtPerHour = m3ph,
        m3_h = m3ph,
        cu_m3ph = m3ph,
        FlowMainM3 = m3ph,
        m2ph = m3ph,
        mPower3_PERoslash_hxx = m3ph,
        [Description("m3/min")]
        m3pm,
        [Description("US gal/s")]
        USgalps,
        [Description("cf/s")]
        cfs,
        [Description("mbui/min")]
        mbui_per_min,
        [Description("Nm3/h")]
        Nm3_nrnd_h,

        // Mass
        [Description("g")]
        g,
        G = g,
        Gram = g,
        [Description("kg")]
        kg,
        Kg = kg,
        KG = kg,
        Kilogram = kg,
        KiloGram = kg,
        MassMainKg = kg,
        [Description("t")]
        t,
        T = t,
        Tonne = t,
        metrT = t,
        [Description("lb")]
        lb,
        LB = lb,
        Pound = lb,
        PoundF = lb,
        [Description("oz")]
        OZ,
        Ounce = OZ,
        OunceF = OZ,

        // Energy and power
        [Description("J")]
        J,
        [Description("kJ")]
        kJ,
        [Description("MJ")]
        MJ,
        [Description("Wh")]
        Wh,
        [Description("kWh")]
        kWh,
        KWh = kWh,
        [Description("MWh")]
        MWh,
        [Description("kW")]
        kW,

        // Length
        [Description("mm")]
        mm,
        LengthMainMm = mm,
        [Description("cm")]
        cm,
        [Description("dm")]
        dm,
        [Description("m")]
        m,
        mt = m,
        [Description("in")]
        inch,
        [Description("ft")]
        foot,
        ft = foot,
        [Description("yd")]
        yard,
        yd = yard,
        [Description("SI")]
        SI,

        // Density
        [Description("kg/m3")]
        kgpm3,
        kgm3 = kgpm3,
        [Description("kg/l")]
        kgpl,

        // Humidity
        [Description("%RH")]
        RPct,
        RH = RPct,
        Relative_Humi = RPct,
        [Description("RH (1 - factor)")]
        RelativeHumiFactorReverse,

        // Error and ratio
        [Description("%")]
        Pct,
        Percent = Pct,
        PctRng = Pct,
        [Description("‰")]
        Promile,

        // Conductivity
        [Description("µS/cm")]
        uSpcm,
        [Description("mS/m")]
        mSpm,

        // Pulses and pulse values
        [Description("pulse")]
        pulse,
        C_PULSES = pulse,
        [Description("°")]
        degree,
        [Description("rot")]
        RotWM,
        [Description("UINT/Ffd")]
        UINT_per_Ffd,
        [Description("pulse/l")]
        ppl,
        [Description("pulse/dm3")]
        ppdm3,
        [Description("°/l")]
        degpl,
        [Description("°/dm3")]
        degpdm3,
        [Description("l/pulse")]
        lpp,
        [Description("dm3/pulse")]
        dm3pp,
        [Description("l/°")]
        lpdeg,
        [Description("dm3/°")]
        dm3pdeg,
        [Description("pulse/kWh")]
        ppkWh,
        [Description("kWh/pulse")]
        kWhpp,

        // Force
        [Description("N")]
        N,

        // Thermal conductivity: the last unit
        [Description("W/(m·K)")]
        WPerMPerK,

        // The end of every list of units
        Count,
        CNT = Count,
        Lim = Count,
        LAST = Count,
        _Last = Count,
        LastUnit = Count,
        EndOfUnits = Count,
        Max = Count,
        NumOf = Count,
        DescriptorMax = Count,
        NotDefined = Count,
        DATA = Count
    }
}
