using Common;
using NHibernate;
using Users.Entities;
using Xunit;

namespace Tests
{
    [Collection("Database")]
    public class UsersTests
    {
        [Fact]
        public void UserAuthorizesWithItsPasswordAndIsRefusedWithAWrongOne()
        {
            Users.DB.DbType = DBType.MySQL;
            Users.DB.ConnectionString = TestDatabase.Create("melsavia_test_users");
            Assert.True(Users.DB.CreateEmptyDB());

            using (ISession session = Users.DB.CreateSession())
            using (ITransaction tx = session.BeginTransaction())
            {
                var group = new Group(GID.ADMINISTRATOR);
                session.Save(group);
                var user = new User { UserName = "alice", FullName = "Alice Smith", Number = 42 };
                user.SetPassword("secret1");
                user.AddGroup(group);
                session.Save(user);
                tx.Commit();
            }

            using (ISession session = Users.DB.CreateSession())
            {
                User user = User.LoadUserByName(session, "alice");
                Assert.False(user.Authorize(session, "alice", "wrong", null, null));
                Assert.False(user.Authorize(session, "alice", "secret1", new[] { GID.TESTER }, null));
                Assert.True(user.Authorize(session, "alice", "secret1", new[] { GID.ADMINISTRATOR }, null));
                Assert.Equal("alice", Users.CurrentUser.UserName());
            }
        }
    }
}
