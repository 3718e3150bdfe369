namespace Common
{
    /// <summary>
    /// Horizontal alignment of a text in its column or cell. Count stays last.
    /// </summary>
    public enum Alignment
    {
        [Description("Left")]
        Left,
        [Description("Center")]
        Center,
        [Description("Right")]
        Right,
        Count
    }
}
