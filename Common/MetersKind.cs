namespace Common
{
    /// <summary>
    /// The kind of meters a procedure tests: single water meters, compound meters (a main and an
    /// auxiliary meter) or heat meters; CompoundDifferent is a compound meter whose two meters
    /// take the slots of single meters. Several parts spell the same kind differently; those names
    /// stand for the same value.
    /// </summary>
    public enum MetersKind
    {
        Single = 0,
        LocM = Single,
        Normal = Single,
        SingleMeter = Single,
        SingleMeters = Single,
        SingleWMeter = Single,
        WmSingle = Single,
        singleFlow = Single,
        simple = Single,
        Individual = Single,
        Meter = Single,
        IMeter = Single,
        Water = Single,
        WaterMeters = Single,
        Domestic = Single,
        Mechanical = Single,
        ElectricMeters = Single,
        IndustrialMeters = Single,
        BlueMeters = Single,
        Primary = Single,
        Master = Single,
        Total = Single,
        Sxnn = Single,
        Mixed = Single,
        Unknown = Single,
        None = Single,
        none = Single,
        Электроэнергии = Single,

        Compound = 1,
        NearM = Compound,
        compound = Compound,
        CompoundMeters = Compound,
        MetersCompound = Compound,
        CMeter = Compound,
        One = Compound,
        WaterMeter = Compound,
        WM1 = Compound,
        DualChannelRestrictedUse = Compound,
        КомбинированныеСчетчики = Compound,

        Heat = 2,
        LocMontN = Heat,
        heat = Heat,
        HeatMeter = Heat,
        HeatMeters = Heat,
        HMeter = Heat,
        DualChannelSplitOutput = Heat,
        Теплосчетчики = Heat,

        CompoundDifferent = 3
    }
}
