namespace Common
{
    /// <summary>
    /// A user of the program: an operator account with its password history and the groups it
    /// belongs to.
    /// </summary>
    public interface IUser
    {
    }
}
