namespace SharedDatabase
{
    /// <summary>
    /// How a scanned code is checked against its part's name: Exact and GemCardID take any code,
    /// LastThreeDigits wants the code to begin with the name's last three characters,
    /// StartsWithPartName and ContainsPartName want the name at the start or anywhere; a
    /// SessionPart keeps its code for the whole session.
    /// </summary>
    public enum CodeType
    {
        Exact,
        LastThreeDigits,
        StartsWithPartName,
        ContainsPartName,
        GemCardID,
        SessionPart
    }
}
