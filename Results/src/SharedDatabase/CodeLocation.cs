namespace SharedDatabase
{
    /// <summary>
    /// Where a scanned code of a part is kept in the product's ReferenceRecord.
    /// </summary>
    public enum CodeLocation
    {
        None,
        Code1,
        Code2,
        Code3,
        Code4
    }
}
