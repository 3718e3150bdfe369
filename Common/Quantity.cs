namespace Common
{
    /// <summary>
    /// The physical quantity (or kind of plain value) of a result item; it decides which units
    /// the item may be shown in. Several parts spell the same quantity differently; those names
    /// stand for the same value. Count stays last.
    /// </summary>
    public enum Quantity
    {
        [Description("Length")]
        Length = 0,
        [Description("Length [mm]")]
        LengthMM,
        [Description("Volume")]
        Volume,
        VOLUME = Volume,
        [Description("Flow")]
        VolumeFlow,
        Flow = VolumeFlow,
        Flowrate = VolumeFlow,
        [Description("Mass")]
        Mass,
        [Description("Time")]
        Time,
        TIME = Time,
        [Description("Temperature")]
        Temperature,
        Temp = Temperature,
        [Description("Pressure")]
        Pressure,
        Press = Pressure,
        [Description("Density")]
        Density,
        [Description("Humidity")]
        Humidity,
        [Description("Conductivity")]
        Conduct,
        [Description("Pulses per liter")]
        Pulse_Liter,
        [Description("Integer")]
        PlainInteger,
        [Description("Number")]
        PlainDouble,
        [Description("Number or 0")]
        PlainDoubleZero,
        [Description("State")]
        State,
        [Description("Three state")]
        Threestate,
        [Description("Passed/failed")]
        PassedFailBool,
        [Description("Date and time")]
        DateTime,
        [Description("Text")]
        None,
        [Description("Energy")]
        Energy,
        [Description("Electricity")]
        Electricity,
        [Description("Voltage")]
        Voltage,
        Count
    }
}
