/*
 * Tests the users module on a fresh MariaDB database: authorization by password and group, salted
 * password storage with a fallback for an older unsalted hash, and the user editing dialog
 * refusing a short password without storing the rename. The two database tests point the static
 * Users.DB at the same database name, which TestDatabase.Create drops and recreates, so each
 * starts from an empty schema. Users.CurrentUser is static too, so a test that changes it restores
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Common;
using NHibernate;
using Users.Entities;
using Users.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one at a time, so these never overlap the other
    /// database tests on the shared static settings.
    /// </summary>
    [Collection("Database")]
    public class UsersTests
    {
        [Fact]
        public void UserAuthorizesWithItsPasswordAndIsRefusedWithAWrongOne()
        {
            Users.DB.DbType = DBType.MySQL;
            // Drops and recreates the database, so rows from an earlier run are gone before
            // CreateEmptyDB builds the schema.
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
                // The right password still fails when the user lacks the required group: alice is
                // only an administrator, not a tester.
                Assert.False(user.Authorize(session, "alice", "secret1", new[] { GID.TESTER }, null));
                Assert.True(user.Authorize(session, "alice", "secret1", new[] { GID.ADMINISTRATOR }, null));
                // A successful Authorize leaves this user as the current one.
                Assert.Equal("alice", Users.CurrentUser.UserName());
            }
        }

        [Fact]
        public void OnePasswordIsStoredSaltedPerUserAndAnOlderUnsaltedRowStillMatches()
        {
            var alice = new User { UserName = "alice" };
            var bob = new User { UserName = "bob" };
            alice.SetPassword("secret1");
            bob.SetPassword("secret1");
            // The same password gives two different stored values, so each user's hash has its own
            // salt.
            Assert.NotEqual(alice.Password, bob.Password);
            Assert.True(alice.IsCorrectPassword("secret1"));
            Assert.False(alice.IsCorrectPassword("secret2"));
            alice.SetPassword("secret2");
            // After the change to secret2, the earlier password is still recognised as used in the
            // past.
            Assert.True(alice.IsPasswordUsedInPast("secret1"));

            // A row stored before the salted hash holds the hex SHA-512 of the password.
            var carol = new User { UserName = "carol", Password = User.getHash("secret1") };
            Assert.True(carol.IsCorrectPassword("secret1"));
            Assert.False(carol.IsCorrectPassword("secret2"));
        }

        [Fact]
        public void EditRefusedForAShortPasswordStoresNothingWhenAnotherUserIsSaved()
        {
            Users.DB.DbType = DBType.MySQL;
            Users.DB.ConnectionString = TestDatabase.Create("melsavia_test_users");
            Assert.True(Users.DB.CreateEmptyDB());
            using (ISession session = Users.DB.CreateSession())
            using (ITransaction tx = session.BeginTransaction())
            {
                string[] names = { "alice", "carol" };
                for (int i = 0; i < names.Length; i++)
                {
                    var user = new User { UserName = names[i], FullName = names[i], Number = i + 1 };
                    user.SetPassword("secret1");
                    session.Save(user);
                }
                tx.Commit();
            }

            // In one user management session, as its Edit button opens the dialog: alice renamed
            // with a too short password (its error box answered OK), then cancelled; carol saved.
            int minLength = Users.CurrentUser.MinPasswdLength;
            // With a minimum of 6, the three-character "abc" is too short. The old value is
            // restored in the finally block.
            Users.CurrentUser.MinPasswdLength = 6;
            // Save shows a modal error box that would block this thread. This timer ticks on the
            // UI message loop that the box runs, and answers every modal form with OK.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    form.DialogResult = DialogResult.OK;
            };
            try
            {
                using (ISession session = Users.DB.CreateSession())
                {
                    IList<User> users = session.QueryOver<User>().List();
                    using (var dlg = new EditSelectedUser(session, users.Single(u => u.UserName == "alice"), new List<Group>()))
                    {
                        dlg.Show();
                        dlg.Controls.Find("txtName", true).Single().Text = "bob";
                        dlg.Controls.Find("txtPassword", true).Single().Text = "abc";
                        dlg.Controls.Find("txtRepeatPassword", true).Single().Text = "abc";
                        timer.Start();
                        // Save is refused and returns false. The rename to bob is still pending in
                        // the shared session.
                        Assert.False(dlg.Save());
                        timer.Stop();
                    }
                    using (var dlg = new EditSelectedUser(session, users.Single(u => u.UserName == "carol"), new List<Group>()))
                    {
                        dlg.Show();
                        // Saving carol through the same session is what could flush alice's
                        // pending rename. The checks below show that it did not.
                        Assert.True(dlg.Save());
                    }
                }
            }
            finally
            {
                timer.Dispose();
                Users.CurrentUser.MinPasswdLength = minLength;
            }

            using (ISession session = Users.DB.CreateSession())
            {
                // A new session reads what was stored: alice is unchanged and no user named bob
                // exists.
                Assert.NotNull(User.LoadUserByName(session, "alice"));
                Assert.Null(User.LoadUserByName(session, "bob"));
            }
        }
    }
}
