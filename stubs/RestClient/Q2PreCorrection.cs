// Stands in for RestClient.Q2PreCorrection (RestClient library), which no registry serves here:
// the body the web service returns for the Q2 pre-corrections of a meter type.

namespace RestClient
{
    /// <summary>
    /// The Q2 pre-corrections of a meter type, for the two flow directions (left to right and
    /// right to left); they are valid only when AreDataCalculated.
    /// </summary>
    public class Q2PreCorrection
    {
        public bool AreDataCalculated { get; set; }

        public int CorrLR { get; set; }

        public int CorrRL { get; set; }
    }
}
