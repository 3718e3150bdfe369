namespace Common
{
    /// <summary>
    /// A production (purchase) order as the bench receives it, from the Alreno Oracle database or
    /// from the production tracing database. POName is the order's name, which is what the
    /// operator picks and what is stored with the meters.
    /// </summary>
    public interface IOrderInfo
    {
        string POName { get; }
    }
}
