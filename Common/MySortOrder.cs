namespace Common
{
    /// <summary>
    /// Sort order of a list view column. A name column also sorts by the surname (the last word of
    /// the name), in the two orders after Descending.
    /// </summary>
    public enum MySortOrder
    {
        Ascending,
        ASC = Ascending,
        Descending,
        DESC = Descending,
        SurnameAscending,
        SurnameDescending
    }
}
