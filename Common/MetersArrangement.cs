namespace Common
{
    /// <summary>
    /// How the meters of a batch are laid out in the results view, in the order of their
    /// positions: side by side, or one below the other.
    /// </summary>
    public enum MetersArrangement
    {
        Horizontally = 0,
        HorizontalInFunctionOfWMPosition = Horizontally,
        Vertically = 1
    }
}
