namespace Common
{
    /// <summary>
    /// Clockwise rotation applied to a grabbed camera image. The configuration controls list
    /// the values from the first (0°) to the last (270°) in steps of one.
    /// </summary>
    public enum ImageRotation
    {
        [Description("0°")]
        rn0 = 0,
        Degrees_0 = rn0,
        Rotations_0 = rn0,

        [Description("90°")]
        rn90 = 1,
        Right = rn90,

        [Description("180°")]
        rn180 = 2,
        UpsideDown = rn180,

        [Description("270°")]
        rn270 = 3,
        Degrees_270 = rn270,
        Left = rn270,
        MinusNinety = rn270
    }
}
