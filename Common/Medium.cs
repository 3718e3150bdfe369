namespace Common
{
    /// <summary>
    /// The medium a meter type measures, which decides its flow and limit tables. Several parts
    /// name the same medium differently; those names stand for the same value.
    /// </summary>
    public enum Medium
    {
        [Description("Cold water")]
        Cold = 0,
        forWaterType4 = Cold,
        air = Cold,
        [Description("Hot water")]
        Hot = 1,
        forWaterType5 = Hot,
        oil = Hot,
        [Description("Liquid")]
        Liquid = 2
    }
}
