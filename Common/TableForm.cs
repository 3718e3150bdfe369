namespace Common
{
    /// <summary>
    /// Form of a printed results table.
    /// </summary>
    public enum TableForm
    {
        one_row = 0
    }
}
