namespace Common
{
    /// <summary>
    /// Orientation of a printed page. Several parts spell the same orientation differently; those
    /// names stand for the same value.
    /// </summary>
    public enum PageOrientation
    {
        Portrait = 0,
        portrait = Portrait,
        PORTRAIT = Portrait,
        Landscape = 1,
        landscape = Landscape,
        LANDSCAPE = Landscape
    }
}
