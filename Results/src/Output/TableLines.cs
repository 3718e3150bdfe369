/*
 * Chooses which table lines apply: none, first and last, also the second, or all.
 */
namespace Results.Output
{	
    public enum TableLines
    {
        None = 0,
        FirstAndLast = 1,
        FirstSecondAndLast = 2,
        All = 3
    }
}
