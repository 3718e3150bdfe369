namespace MELSAVIA.Rig.DataContainer
{
    /// <summary>
    /// Parameter indexes of the data container components' params providers (ParamName, ToString,
    /// UpdateParam, ValidateParam). Each component counts its own parameters from 0, in the order
    /// of its paramNames, so the values of different components overlap.
    /// </summary>
    public enum ParameterCode
    {
        // BenchInfo.ComponentCfg
        ScndrCmpnBenchTestBenchName = 0,
        ScndrCmpnBenchTestBenchId = 1,
        ScndrCmpnBenchAddress1 = 2,
        ScndrCmpnBenchAddress2 = 3,
        ScndrCmpnBenchAddress3 = 4,
        ScndrCmpnBenchAddress4 = 5,
        ScndrCmpnBenchAddress5 = 6,
        ScndrCmpnBenchApprovalId = 7,
        ScndrCmpnBenchApprovalDate = 8,
        ScndrCmpnBenchApprovedBy = 9,
        ScndrCmpnBenchWaterMtrsCount = 10,
        ScndrCmpnBenchLinesCount = 11,
        ScndrCmpnBenchCompMtrsCount = 12,
        ScndrCmpnBenchVolumeUnitPreference = 13,
        ScndrCmpnBenchFlowUnitPreference = 14,
        ScndrCmpnBenchFlowFromToPct = 15,
        ScndrCmpnBenchMassUnitPreference = 16,
        ScndrCmpnBenchTempUnitPreference = 17,
        ScndrCmpnBenchPressUnitPreference = 18,
        ScndrCmpnBenchLengthUnitPreference = 19,
        ScndrCmpnBenchProcedureSelectionSource1 = 20,
        ScndrCmpnBenchProcedureSelectionSource2 = 21,
        ScndrCmpnBenchProcedureSelectionSource3 = 22,
        ScndrCmpnBenchProcedureSelectionSource4 = 23,

        // Buoyancy.ComponentCfg
        BuoyancyBuoyancy = 0,

        // Density.ComponentCfg
        ScndrCmpnDensitySmplDens = 0,
        ScndrCmpnDensitySmplTemp = 1,
    }
}
