namespace Common
{
    /// <summary>
    /// What the login dialog's alias box holds: the user name, the full name or the user's code
    /// (number). The values before ErrorNoOneLoggedIn are the ones the dialog steps through.
    /// </summary>
    public enum LoginMethod
    {
        None,
        FullName,
        UserCode,
        Number = UserCode,
        ErrorNoOneLoggedIn
    }
}
