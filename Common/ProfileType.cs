namespace Common
{
    /// <summary>
    /// Kind of a test profile (exported as a signed byte). The test profile dialog offers Default
    /// to UncMultiComparisonAbort; the procedure wizard uses the Type_ values. The values after
    /// LowFlow up to LowFlowAux are profiles for compound meters (main and auxiliary meter), so
    /// they stay in one block between those two.
    /// </summary>
    public enum ProfileType : sbyte
    {
        Undefined,
        Default,
        UacComparison,
        UacMultiComparison,
        PermMaxError,
        SingleComparison,
        MultiComparison,
        SeriesMaxError,
        AvgQcr,
        UncMultiComparisonStart,
        UncMultiComparisonAbort,
        Type_Qn,
        Type_Q3,
        Type_Qmax,
        Type_COZIF,
        Hot,
        Error,
        LowFlow,
        Type_HybridSimq3meter_Q3,
        Type_HybridSimqnmeter_Qn,
        Type_HybridSimq3meter_Qn,
        Type_HybridSimqnmeter_Q3,
        Type_HybridSimcomposite_Qp,
        LowFlowAux
    }
}
