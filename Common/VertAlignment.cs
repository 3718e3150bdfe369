namespace Common
{
    /// <summary>
    /// Vertical alignment of a text in its cell.
    /// </summary>
    public enum VertAlignment
    {
        Top,
        Center,
        Bottom
    }
}
