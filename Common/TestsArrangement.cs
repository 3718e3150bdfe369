namespace Common
{
    /// <summary>
    /// How the tests of one meter are laid out in the results view: as columns side by side, or
    /// as rows one below the other.
    /// </summary>
    public enum TestsArrangement
    {
        Horizontally = 0,
        HorizontalInFunctionOfWMPosition = Horizontally,
        Vertically = 1
    }
}
