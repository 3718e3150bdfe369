/*
 * Read-only description of a test bench: its name and id, five address lines, counts of water
 * meters, lines and compound meters, the procedure sources, and the units for volume, flow, mass,
 * temperature, pressure, length and electric values.
 */
using System.Collections.Generic;
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface IBenchInfo : IComponent
    {
        string TestBenchName { get; }
        int TestBenchId { get; }
        string Address1 { get; }
        string Address2 { get; }
        string Address3 { get; }
        string Address4 { get; }
        string Address5 { get; }
        int WaterMetersCount { get; }
        int LinesCount { get; }
        int CompoundMetersCount { get; }
        ICollection<ProcedureSelection> Sources { get; }
        Unit VolumeUnit { get; }
        Unit FlowUnit { get; }
        bool IsFromToInPct { get; }
        Unit MassUnit { get; }
        Unit TempUnit { get; }
        Unit PressUnit { get; }
        Unit LengthUnit { get; }
        Unit ElectricUnit { get; }
    }
}
