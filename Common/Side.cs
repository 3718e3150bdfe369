namespace Common
{
    /// <summary>
    /// Side of a bench with two operator places (left and right). The bench dialogs list the values
    /// up to Max.
    /// </summary>
    public enum Side
    {
        [Description("Left")]
        Left,
        [Description("Right")]
        Right,

        Max
    }
}
