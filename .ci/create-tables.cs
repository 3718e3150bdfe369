// Run by .ci/start (csharp, mono's C# script runner) when the sample bench's databases have no
// tables yet: creates them through the program's own create paths, and the operator's user row
// in the users database (user "operator", password "operator1", in every group).
using Common;
using NHibernate;
using Users.Entities;

string server = "Server=127.0.0.1;Port=3306;Uid=melsavia;Pwd=melsavia;SslMode=None;AllowPublicKeyRetrieval=true;CharSet=utf8;Database=";
Config.FluentCommon.CreateEmptyConfigDB(DBType.MySQL, server + "melsavia_config");
Results.DB.DbType = DBType.MySQL;
Results.DB.ConnectionString = server + "melsavia_results";
Results.DB.CreateEmptyDB();
Events.DB.DbType = DBType.MySQL;
Events.DB.ConnectionString = server + "melsavia_events";
Events.DB.CreateEmptyDB();
Users.DB.DbType = DBType.MySQL;
Users.DB.ConnectionString = server + "melsavia_users";
Users.DB.CreateEmptyDB();
using (ISession session = Users.DB.CreateSession())
using (ITransaction tx = session.BeginTransaction())
{
    var user = new User { UserName = "operator", FullName = "Operator", Number = 1, LastPwChange = DateTime.Now };
    user.SetPassword("operator1");
    for (GID g = GID.TESTER; g < GID.Count; g++)
    {
        var group = new Group(g);
        session.Save(group);
        user.AddGroup(group);
    }
    session.Save(user);
    tx.Commit();
}
