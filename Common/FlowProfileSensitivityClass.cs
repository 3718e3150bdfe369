namespace Common
{
    /// <summary>
    /// Flow profile sensitivity class of a meter type (straight lengths needed upstream and
    /// downstream).
    /// </summary>
    public enum FlowProfileSensitivityClass
    {
        U0D0 = 0
    }
}
