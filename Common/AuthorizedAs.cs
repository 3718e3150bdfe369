namespace Common
{
    /// <summary>
    /// Where the current user was authorized. The users' databases are tried in order, the remote
    /// (default) one first, then the local (additional) one, so the names for the first and for a
    /// later database stand for the same value.
    /// </summary>
    public enum AuthorizedAs
    {
        Unknown,
        NoOne,
        NotExisting,
        PowerUser,
        RemoteUsersDB,
        DefaultUsersDB = RemoteUsersDB,
        Supervisor = RemoteUsersDB,
        LocalUsersDB,
        AdditionalUsersDB = LocalUsersDB,
        Operator = LocalUsersDB,
        Scratcher,
        Ldpw
    }
}
