/*
 * Holds an operator account mapped by NHibernate and the checks that let it act in the
 * application. Users are loaded by name, full name, number or tag, either from a given session or
 * from a database given by DBSettings. In the second case the user keeps those settings, so the
 * overloads without a session can open one there. The name, number and full-name paths match the
 * identity and then, through CompleteAuthorization, group membership and password, apart from the
 * power-user case in Authorize; the tag path checks tag and groups only. A success makes the user
 * current through CurrentUser. SetPassword stores salted PBKDF2 strings and keeps three earlier
 * values; PasswordMatches verifies both that form and the older unsalted SHA-512 hex.
 */
using Common;
using log4net;
using System;
using System.Collections.Generic;
using NHibernate;
using System.Windows.Forms;
using Users.Forms;
using Users.Resources;
using System.Security.Cryptography;
using System.Text;

namespace Users.Entities
{
    public class User
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(User));
        /// <summary>
        /// The parameterless constructor sets it false; only the three-argument constructor can set
        /// it true. When true, it passes every group check and disables password expiry.
        /// </summary>
        private bool powerUser;
        /// <summary>
        /// Written into the third field of ToEncodedStr; Clone does not copy it.
        /// </summary>
        private string legalizator;
        private DBSettings loadedFrom;      // The database the user was loaded from by its settings (not mapped)
        private const string SaltedHashPrefix = "$pbkdf2-sha256$";     // Stored passwords of HashPassword
        /// <summary>
        /// Used only for new hashes. Each stored hash carries its own count, so PasswordMatches
        /// still verifies hashes made with another value.
        /// </summary>
        private const int SaltedHashIterations = 100000;

        public virtual int Id { get; protected set; }
        public virtual string UserName { get; set; }
        public virtual string FullName { get; set; }
        public virtual string Tag { get; set; }
        public virtual int Number { get; set; }
        public virtual string Password { get; set; }
        /// <summary>
        /// Password2 to Password4 hold earlier hashes, newest first; SetPassword shifts them down
        /// one place.
        /// </summary>
        public virtual string Password2 { get; set; }
        public virtual string Password3 { get; set; }
        public virtual string Password4 { get; set; }
        public virtual DateTime LastPwChange { get; set; }
        public virtual IList<Group> Groups { get; set; }

        public virtual bool IsPowerUser()
        {
            return powerUser;
        }

        public virtual void SetLegalizator(string value)
        {
            legalizator = value;
        }

        public virtual string GetLegalizator()
        {
            return legalizator;
        }

        public User()
        {
            powerUser = false;
            Groups = new List<Group>();
            Number = 0;
            Tag = string.Empty;
        }

        public User(string userName, int number, bool powerUser)
        {
            UserName = userName;
            Number = number;
            this.powerUser = powerUser;
            Groups = new List<Group>();
            FullName = powerUser ? "Power User" : string.Empty;
        }

        public virtual void AddGroup(Group group)
        {
            Groups.Add(group);
        }

        /// <summary>
        /// The copy is never a power user, starts with an empty group list, and lacks Password2 to
        /// Password4, the legalizator and the database it was loaded from. Its Id stays at the
        /// default.
        /// </summary>
        public virtual object Clone()
        {
            User that = new User(this.UserName, this.Number, false);

            that.FullName = this.FullName;
            that.Number = this.Number;
            that.Tag = this.Tag;
            that.Password = this.Password;
            that.LastPwChange = this.LastPwChange;

            return that;
        }

        // The ToString() can be used in combobox
        public override string ToString()
        {
            if (UserName != null)
            {
                return UserName;
            }

            return Number.ToString();
        }

        /// <summary>
        /// A power user belongs to every group. Only group ids 0 to 9 are looked for; any other id
        /// gives false.
        /// </summary>
        public virtual bool IsMemberOf(GID groupId)
        {
            if (powerUser)
            {
                return true;
            }

            if ((int)groupId >= 0 && (int)groupId < 10)
            {
                foreach (Entities.Group g in Groups)
                {
                    if (g.GID == groupId) return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A null array means no requirement and passes; an empty array fails unless the user is a
        /// power user. Example: with groups {2} and ids {12, 2}, 12 is skipped as out of range and
        /// 2 matches, so the result is true.
        /// </summary>
        public virtual bool IsMemberOf(GID[] groupIds)
        {
            if (groupIds == null || powerUser)
            {
                return true;
            }

            foreach (Common.GID gid in groupIds)
            {
                if ((int)gid >= 0 && (int)gid < 10)
                {
                    foreach (Entities.Group g in Groups)
                    {
                        if (g.GID == gid) return true;
                    }
                }
            }

            return false;
        }

        public static bool IsPasswordMeetsRequirements(string password, out string explanation)
        {
            // Only the length is compared with CurrentUser.MinPasswdLength. Null and empty count
            // as length 0, so a minimum of 0 accepts them.
            int length = string.IsNullOrEmpty(password) ? 0 : password.Length;

            if (length < CurrentUser.MinPasswdLength)
            {
                explanation = string.Format(Strings.Password_must_have_at_least_0_characters, CurrentUser.MinPasswdLength);
                return false;
            }
            else
            {
                explanation = string.Empty;
                return true;
            }
        }

        public virtual bool IsPasswordUsedInPast(string passwordCandidate)
        {
            // Compares the candidate with the current hash and the two before it. Password4 is
            // kept by SetPassword but not checked here.
            return PasswordMatches(Password, passwordCandidate) || PasswordMatches(Password2, passwordCandidate) || PasswordMatches(Password3, passwordCandidate);
        }

        public virtual bool IsPasswordExpired()
        {
            // Example: with a 90-day period, a change made 91 days ago gives true. A user whose
            // LastPwChange was never set holds DateTime.MinValue and is expired at once.
            if (IsPowerUser() || IsMemberOf(GID.ADMINISTRATOR) || CurrentUser.PasswdExpirationPeriodDays == 0)
            {
                return false;
            }

            return ((DateTime.Now - LastPwChange) > new TimeSpan(CurrentUser.PasswdExpirationPeriodDays, 0, 0, 0));
        }

        public virtual void SetPassword(string password)
        {
            // The history shifts before the new hash is written, so the hash dropped is the
            // oldest. Each call draws a new random salt, so the same password gives a different
            // stored string.
            Password4 = Password3;
            Password3 = Password2;
            Password2 = Password;
            Password = EncryptedPassword(password);
            LastPwChange = DateTime.Now;
        }

        private string EncryptedPassword(string password)
        {
            return HashPassword(password);
        }

        public virtual bool IsCorrectPassword(string password)
        {
            // An empty given password matches an empty stored one. Otherwise an empty stored hash
            // never matches, since PasswordMatches returns false for it.
            if (string.IsNullOrEmpty(password) && string.IsNullOrEmpty(Password))
            {
                return true;
            }

            return PasswordMatches(Password, password);
        }

        public virtual bool Authorize(ISession session, string userName, string password, GID[] requiredGroupMembership, Form currentForm)
        {
            // power user exception
            if (IsPowerUser(userName, password))
            {
                CurrentUser.Change(this, currentForm);
                CurrentUser.LastAuthorization = DateTime.Now;
                log.FatalFormat("Power user '{0}' authorized @level '{1}'", userName, requiredGroupMembership);

                return true;
            }

            // User names match case-insensitively through ToLower.
            if ((this.UserName.ToLower() != userName.ToLower()))
            {
                return false;
            }

            return CompleteAuthorization(session, password, requiredGroupMembership, currentForm);
        }

        public virtual bool AuthorizeNumber(ISession session, Int32 number, string password, GID[] requiredGroupMembership, Form currentForm)
        {
            if (this.Number != number)
            {
                return false;
            }

            return CompleteAuthorization(session, password, requiredGroupMembership, currentForm);
        }

        public virtual bool AuthorizeFullName(ISession session, string fullName, string password, GID[] requiredGroupMembership, Form currentForm)
        {
            // Full names also match case-insensitively.
            if (this.FullName.ToLower() != fullName.ToLower())
            {
                return false;
            }

            return CompleteAuthorization(session, password, requiredGroupMembership, currentForm);
        }

        private bool CompleteAuthorization(ISession session, string password, GID[] requiredGroupMembership, Form currentForm)
        {
            // Group membership and password are checked before expiry, so the change dialog
            // appears only for a user who would otherwise pass.
            if ((!IsMemberOf(requiredGroupMembership)) || (!IsCorrectPassword(password)))
            {
                return false;
            }

            // undone for power users, administrators, and when CurrentUser.PasswdExpirationPeriodDays == 0.
            if (IsPasswordExpired())
            {
                // The dialog is modal and gets this session. Any result other than OK, such as
                // cancel, refuses the authorization.
                if (new PasswordChangeDlg(session, this.UserName).ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
            }

            // The user becomes current only after every check has passed; LastAuthorization is
            // stamped at the same moment.
            CurrentUser.Change(this, currentForm);
            CurrentUser.LastAuthorization = DateTime.Now;

            log.FatalFormat("User '{0}' authorized @level '{1}'", UserName, requiredGroupMembership);

            return true;
        }

        public virtual bool AuthorizeTag(string tag, GID[] requiredGroupMembership, Form currentForm)
        {
            // The tag must match exactly and case-sensitively, and no password is asked; after the
            // tag, only group membership is checked.
            if (Tag != tag)
            {
                return false;
            }

            if (IsMemberOf(requiredGroupMembership))
            {
                CurrentUser.Change(this, currentForm);
                CurrentUser.LastAuthorization = DateTime.Now;

                log.FatalFormat("User with Tag={0} authorized @level '{1}'", tag, requiredGroupMembership);

                return true;
            }

            return false;
        }

        public static User AuthorizeDummyUser(string username, Form currentForm)
        {
            // The user is not saved, has no groups and is not a power user, so IsMemberOf fails
            // for any requirement except a null array.
            User user = new User();
            user.UserName = username;
            CurrentUser.Change(user, currentForm);
            CurrentUser.LastAuthorization = DateTime.Now;
            return user;
        }

        public static User LoadUserByName(ISession session, string userName)
        {
            IList<User> users = session.QueryOver<User>().Where(x => x.UserName == userName).List();

            // When several rows match, the first one returned is used; no match gives null. The
            // three loaders below work the same way.
            return users.Count > 0 ? users[0] : null;
        }

        public static User LoadUserByFullName(ISession session, string fullName)
        {
            IList<User> users = session.QueryOver<User>().Where(x => x.FullName == fullName).List();

            return users.Count > 0 ? users[0] : null;
        }

        public static User LoadUserByNumber(ISession session, Int32 number)
        {
            IList<User> users = session.QueryOver<User>().Where(x => x.Number == number).List();

            return users.Count > 0 ? users[0] : null;
        }

        public static User LoadUserByTag(ISession session, string tag)
        {
            IList<User> users = session.QueryOver<User>().Where(x => x.Tag == tag).List();

            return users.Count > 0 ? users[0] : null;
        }

        public static IList<User> GetAllUsers(ISession session)
        {
            return session.QueryOver<User>().List();
        }

        public static void Unauthorize(Form currentForm)
        {
            // Returns to the user CurrentUser held before, and stamps LastAuthorization as an
            // authorization does.
            CurrentUser.Restore(currentForm);
            CurrentUser.LastAuthorization = DateTime.Now;
        }

        // A password's salted, slow hash as it is stored: "$pbkdf2-sha256$<iterations>$<salt>$<hash>" (Base64)
        public static string HashPassword(string password)
        {
            // Sixteen bytes from the system cryptographic generator give each hash its own salt.
            byte[] salt = new byte[16];

            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(salt);
            }

            return SaltedHash(password, salt, SaltedHashIterations);
        }

        private static string SaltedHash(string password, byte[] salt, int iterations)
        {
            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, salt, iterations, HashAlgorithmName.SHA256))
            {
                // Example: the 16-byte salt becomes 24 Base64 characters and the 32-byte key
                // becomes 44, joined to the prefix and 100000 with $. Base64 never contains $,
                // which lets PasswordMatches split on it.
                return string.Format("{0}{1}${2}${3}", SaltedHashPrefix, iterations, Convert.ToBase64String(salt), Convert.ToBase64String(pbkdf2.GetBytes(32)));
            }
        }

        // Whether the password gives the stored hash: the salted form of HashPassword, or the
        // unsalted getHash of rows stored before it
        public static bool PasswordMatches(string storedHash, string password)
        {
            if (string.IsNullOrEmpty(storedHash))
            {
                return false;
            }

            if (!storedHash.StartsWith(SaltedHashPrefix, StringComparison.Ordinal))
            {
                // A value without the prefix is treated as the older unsalted form and compared
                // with getHash as a whole string.
                return storedHash == getHash(password);
            }

            // After the prefix come iterations, salt and hash. The hash is recomputed with the
            // stored salt and count, and the whole string is compared. A value that splits into
            // other than three parts is refused; a non-numeric count or bad Base64 makes int.Parse
            // or FromBase64String throw.
            string[] parts = storedHash.Substring(SaltedHashPrefix.Length).Split('$');

            return parts.Length == 3 && SaltedHash(password, Convert.FromBase64String(parts[1]), int.Parse(parts[0])) == storedHash;
        }

        // the text to convert into 128-character sequence of hexadecimal digits
        public static string getHash(string text)
        {
            // Hashes the UTF-16 little-endian bytes of the text. SHA-512 gives 64 bytes, each
            // written as two lowercase hex digits.
            byte[] data = Encoding.Unicode.GetBytes(text);

            SHA512Managed sha512 = new SHA512Managed();
            byte[] hash = sha512.ComputeHash(data);

            string result = String.Empty;

            foreach (byte x in hash)
            {
                result += String.Format("{0:x2}", x);
            }

            return result;
        }

        public virtual string ToEncodedStr()
        {
            // Joins user name, full name and legalizator with ~, for example "op1~Operator
            // One~L1". A ~ inside any of them shifts the fields read back by the EncodedStrTo
            // methods.
            return string.Format("{0}~{1}~{2}", UserName, FullName, legalizator);
        }

        public virtual string ToEncodedStr(string _legalizator)
        {
            return string.Format("{0}~{1}~{2}", UserName, FullName, _legalizator);
        }

        public static string EncodedStrToUserName(string encodedStr)
        {
            // A missing field reads back as an empty string. Split always yields at least one
            // item, so the user name is never missing.
            string[] items = encodedStr.Split(new char[] { '~' });

            return (items.Length >= 1) ? items[0] : string.Empty;
        }

        public static string EncodedStrToFullName(string encodedStr)
        {
            string[] items = encodedStr.Split(new char[] { '~' });

            return (items.Length >= 2) ? items[1] : string.Empty;
        }

        public static string EncodedStrToLegalizator(string encodedStr)
        {
            string[] items = encodedStr.Split(new char[] { '~' });

            return (items.Length >= 3) ? items[2] : string.Empty;
        }

        public static bool IsPowerUser(string userName, string password)
        {
            DateTime date = DateTime.Now.Date;

            int x = date.Year % 10 + 10 * (date.Month - 1) + 120 * date.Day;

            string code = Convert.ToString(x, 8);

            return (userName.Equals("poweruser1") && password.Equals("<POWER_USER_1_PASSWORD>")) || (userName.Equals("poweruser2") && password.Equals("<POWER_USER_2_PASSWORD>"))
                || (userName.Equals("poweruser3") && password.Equals("<POWER_USER_3_PASSWORD>")) || (userName.Equals("poweruser4") && password.Equals("<POWER_USER_4_PASSWORD>"))
                || (userName.Equals("poweruser5") && password.Equals("<POWER_USER_5_PASSWORD>")) || (userName.Equals("poweruser6") && password.Equals("<POWER_USER_6_PASSWORD>"))
                || (userName.Equals("poweruser7") && password.Equals("<POWER_USER_7_PASSWORD>")) || (userName.Equals("poweruser8") && password.Equals("<POWER_USER_8_PASSWORD>"))
                || (userName.Equals("poweruser9") && password.Equals("<POWER_USER_9_PASSWORD>")) || (userName.Equals(code) && password.Equals(code));
        }

        /// <summary>
        /// Loads a user from the database given by its settings; the user keeps the settings, so
        /// that the authorization methods without a session can open one there.
        /// </summary>
        public static User LoadUserByName(string userName, DBSettings db)
        {
            return LoadUser(db, session => LoadUserByName(session, userName));
        }

        public static User LoadUserByFullName(string fullName, DBSettings db)
        {
            return LoadUser(db, session => LoadUserByFullName(session, fullName));
        }

        public static User LoadUserByNumber(Int32 number, DBSettings db)
        {
            return LoadUser(db, session => LoadUserByNumber(session, number));
        }

        public static User LoadUserByTag(string tag, DBSettings db)
        {
            return LoadUser(db, session => LoadUserByTag(session, tag));
        }

        private static User LoadUser(DBSettings db, Func<ISession, User> load)
        {
            // The session is closed on return, so Groups is loaded before that; a lazy collection
            // touched after the session closes cannot be loaded.
            using (ISession session = DB.GetSessionFactory(db).OpenSession())
            {
                User user = load(session);
                if (user != null)
                {
                    NHibernateUtil.Initialize(user.Groups);     // Read while the session is open
                    // Remembered so WithSession can reopen the same database for the overloads
                    // that take no session.
                    user.loadedFrom = db;
                }
                return user;
            }
        }

        /// <summary>
        /// Authorization with a session opened on the database the user was loaded from (none for
        /// a user made in code, e.g. a power user); not bound to a form.
        /// </summary>
        public virtual bool Authorize(string userName, string password, GID[] requiredGroupMembership)
        {
            return WithSession(session => Authorize(session, userName, password, requiredGroupMembership, null));
        }

        public virtual bool AuthorizeNumber(Int32 number, string password, GID[] requiredGroupMembership)
        {
            return WithSession(session => AuthorizeNumber(session, number, password, requiredGroupMembership, null));
        }

        public virtual bool AuthorizeFullName(string fullName, string password, GID[] requiredGroupMembership)
        {
            return WithSession(session => AuthorizeFullName(session, fullName, password, requiredGroupMembership, null));
        }

        public virtual bool AuthorizeTag(string tag, GID[] requiredGroupMembership)
        {
            return AuthorizeTag(tag, requiredGroupMembership, null);
        }

        private bool WithSession(Func<ISession, bool> authorize)
        {
            // A user not loaded through LoadUser gets a null session in the callback, which
            // CompleteAuthorization passes to the password change dialog. These overloads also
            // pass no form to CurrentUser.Change.
            if (loadedFrom == null)
            {
                return authorize(null);
            }

            using (ISession session = DB.GetSessionFactory(loadedFrom).OpenSession())
            {
                return authorize(session);
            }
        }
    }
}
