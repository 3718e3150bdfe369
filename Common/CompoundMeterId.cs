namespace Common
{
    /// <summary>
    /// Which of the results of one meter position a meter result is (stored with each result as
    /// a byte). A single meter has one result per test; a compound meter has three: its main
    /// (large) meter A, its auxiliary (small) meter B and the combination M; a heat meter has
    /// two: the hot side (its heat meter result) and the cold side. Several parts name the same
    /// result differently; those names stand for the same value.
    /// </summary>
    public enum CompoundMeterId : byte
    {
        /// <summary>
        /// The single result of a meter that is not compound, which is also the cold side of a
        /// heat meter. As a search key, Any finds it or the first result of a compound meter.
        /// </summary>
        NotCompound = 0,
        NonCompound = NotCompound,
        Any = NotCompound,
        HcNc = NotCompound,
        CmTcold = NotCompound,
        None = NotCompound,
        /// <summary>The water meter (volume) result of a heat meter.</summary>
        WM = NotCompound,
        Unspecified = WM,
        Primary = WM,
        NoCompound = WM,
        Unknown = WM,
        NOT_COMPOUND = WM,
        NA = WM,
        Single = WM,
        SingleMeter = WM,
        Individual = WM,
        no = WM,
        FlowMeter = WM,
        Volume = WM,
        HeatVolume = WM,
        heatVol = WM,
        MtrNom = WM,
        WMeter = WM,
        HeatMeterComputerV3 = WM,
        CompoundWMType3 = WM,
        CMConsEnergy = WM,

        /// <summary>The main (large) meter of a compound meter, its first result.</summary>
        CmA = 1,
        Main = CmA,
        First = CmA,
        A = First,
        A_STANDARD_METER_OF_COMPOUND = First,
        Forward = First,
        PrimaryModule = First,
        X1 = First,
        E2 = First,
        Meter1 = First,
        ind = First,
        Large = First,
        WMA = First,
        Cold = First,
        CompoundWMType1 = First,
        Main1st = CmA,
        CMTest1 = CmA,

        /// <summary>The auxiliary (small) meter of a compound meter.</summary>
        CmB = 2,
        Aux = CmB,
        Second = CmB,
        Secondary = Second,
        B = Second,
        B_VERIFYING_METER_OF_COMPOUND = Second,
        Reverse = Second,
        SecondaryModule = Second,
        X2 = Second,
        E3 = Second,
        Meter2 = Second,
        mech = Second,
        Small = Second,
        WMB = Second,
        Warm = Second,
        CompoundWMType2 = Second,
        CMTest2 = CmB,

        /// <summary>The compound meter as a whole.</summary>
        CmM = 3,
        Pilot = CmM,
        Compound = CmM,
        COMPOUND = Compound,
        AB = Compound,
        WholeMeter = Compound,
        XX = Compound,
        E = Compound,
        Calculated = Compound,
        sum = Compound,
        Combined = Compound,
        WMComp = Compound,
        Total = Compound,
        CompoundWMVirtual = Compound,
        CMMain = CmM,

        /// <summary>The hot side of a heat meter: its heat meter result.</summary>
        CmThot = 4,
        HeatMeter = CmThot,
        HM = CmThot,
        Energy = HM,
        HeatEnergy = HM,
        heatEnerg = HM,
        MtrNomEng = HM,
        HeatMtr = HM,
        HeatMeterComputerEnergy = HM,
        CompoundWMType4 = HM,
        CMInst = HM,

        /// <summary>The first result listed of each test (with Main1st): the pilot results, that of
        /// the compound meter as a whole and that of a single meter.</summary>
        Mid1st = Pilot,
        Small1st = HcNc
    }
}
