namespace SharedDatabase
{
    /// <summary>
    /// The form of a part's code; a part with no form given shows the barcode picture.
    /// </summary>
    public enum CodeForm
    {
        Unspecified
    }
}
