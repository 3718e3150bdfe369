/*
 * Shows a modal login dialog that accepts a typed user name and password, or a card event that
 * supplies a tag. A password login is tried first through Entities.User.IsPowerUser and then
 * against each given session factory in array order. A card login looks the tag up in the same
 * factories. On success the form sets DialogResult to OK, closes, and exposes the accepted name
 * through UserName. On failure it shows an error and resets DialogResult to None so the dialog
 * stays open. Every constructor chains to the parameterless one, which builds the controls and
 * records the back color that card removal restores.
 */
using Common;
using GemCard;
using NHibernate;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Users.Forms
{
    public partial class PlainLoginDlg : Form
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(PlainLoginDlg));

        /// <summary>
        /// Databases tried in order, the first match winning; null or empty leaves only the
        /// power-user check for password logins.
        /// </summary>
        ISessionFactory[] sessionFactories;
        string user;
        string password;
        /// <summary>
        /// Passed to IsMemberOf for every database user; left null by the constructors that take no
        /// group list.
        /// </summary>
        GID[] requiredGroupMembership;
        /// <summary>
        /// Captured right after InitializeComponent so OnCardRemoved can undo the green that
        /// OnCardInserted sets.
        /// </summary>
        Color oriBackColor;
        string fullName;
        GemCard.CardNative card;
        /// <summary>
        /// Reset to null on Load; FormClosing stops card events only when this is non-empty.
        /// </summary>
        string smartCardReader;
        public LoginMethod Method;
        public string VersionString;
                
        /// <summary>
        /// Holds the predefined name until OK is pressed, then whatever was typed, even if that
        /// login fails; a card login replaces it with the matching user's stored name.
        /// </summary>
        public string UserName { get { return user; } }
        /// <summary>
        /// Set only by a password login: "Power user" on the power-user path, otherwise the
        /// database user's full name.
        /// </summary>
        public string FullName { get { return fullName; } }
        
        public PlainLoginDlg()
        {
            InitializeComponent();
            oriBackColor = BackColor;
        }

        public PlainLoginDlg(ISessionFactory[] sessionFactories, string predefinedUser, string prompt = null)
            : this()
        {
            this.sessionFactories = sessionFactories;
            user = predefinedUser;
            // With a predefined user, Load focuses the password box instead of the user name box.
            userNameTextBox.Text = predefinedUser;
            if (prompt != null) Text = prompt;
        }

        public PlainLoginDlg(ISessionFactory[] sessionFactories, string prompt = null)
            : this()
        {
            this.sessionFactories = sessionFactories;
            if (prompt != null) Text = prompt;
        }
        
        /// <summary>
        /// Checks the user against the users databases of the current user.
        /// </summary>
        public PlainLoginDlg(GID[] requiredGroupMembership, string prompt = null)
            : this(DB.GetCurrentUserSessionFactories(), requiredGroupMembership, prompt)
        {
        }

        public PlainLoginDlg(ISessionFactory[] sessionFactories, GID[] requiredGroupMembership, string prompt = null)
            : this()
        {
            this.sessionFactories = sessionFactories;
            this.requiredGroupMembership = requiredGroupMembership;
            if (prompt != null) Text = prompt;
        }

        public PlainLoginDlg(ISessionFactory[] sessionFactories, string predefinedUser, GID[] requiredGroupMembership, string prompt = null)
            : this()
        {
            this.sessionFactories = sessionFactories;
            user = predefinedUser;
            userNameTextBox.Text = predefinedUser;
            this.requiredGroupMembership = requiredGroupMembership;
            // Unlike the other constructors this one always sets a title: the prompt, or the
            // localized login title plus a space and VersionString when that is non-empty.
            Text = prompt != null ? prompt : Resources.Strings.User_Login + (string.IsNullOrEmpty(VersionString) ? "" : " " + VersionString);
        }

        private void PlainLoginDlg_Load(object sender, EventArgs e)
        {
            // Replaces the resource texts of the labels and buttons with the localized strings.
            Localize();
            if (user == null)
                userNameTextBox.Select();
            else
                passwordTextBox.Select();
            smartCardReader = null;
        }

        private void Localize()
        {
            userNameLabel.Text = Resources.Strings.User_name;
            passwordLabel.Text = Resources.Strings.Password;
            okButton.Text = Resources.Strings.OkBtnText;
            cancelButton.Text = Resources.Strings.CancelBtnText;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            user = userNameTextBox.Text;
            password = passwordTextBox.Text;
            // The power-user check runs first; when it succeeds no database is opened.
            bool success = Entities.User.IsPowerUser(user, password);
            if (success)
                fullName = "Power user";
            if (!success && sessionFactories != null && sessionFactories.Length > 0)
            {
                // Each factory gets its own session, closed in finally whatever happens. Any
                // exception while opening, loading or checking is swallowed, and the next factory
                // is tried.
                foreach (ISessionFactory sessionFactory in sessionFactories)
                {
                    ISession session = null;
                    try
                    {
                        session = sessionFactory.OpenSession();
                        Entities.User loadedUser = Entities.User.LoadUserByName(session, user);
                        // Group membership and password must both hold; a failure in one database
                        // does not stop the search in the next.
                        if (loadedUser.IsMemberOf(requiredGroupMembership) && loadedUser.IsCorrectPassword(password))
                        {
                            success = true;
                            fullName = loadedUser.FullName;
                            break;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        if (session != null && session.IsOpen)
                            session.Close();
                    }
                }
            }
            if (success)
            {
                DialogResult = DialogResult.OK;
                Close();
            }                
            else
            {
                MessageBox.Show(Resources.Strings.Invalid_username_or_password, Resources.Strings.Error, MessageBoxButtons.OK);
                // Clicking the OK button has already set the form's DialogResult to OK from the
                // button's designer value, so resetting it to None keeps the form open for another
                // try.
                DialogResult = DialogResult.None;
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private void userNameTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter (character code 13) in the name box only moves focus to the password box; it
            // does not submit.
            if (Convert.ToInt32(e.KeyChar) == 13)
            {
                passwordTextBox.Focus();
            }
        }

        private void passwordTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Convert.ToInt32(e.KeyChar) == 13)
            {
                // Enter in the password box runs the same check as OK. It is called directly, so
                // no button DialogResult has been applied first.
                okButton_Click(sender, e);
            }
        }

        /// <summary>
        /// Reads a tag from the inserted card and looks for a user with exactly that tag in the
        /// required groups. If any card step throws, the tag stays empty and the database lookup
        /// still runs with it, but an empty tag logs no one in.
        /// </summary>
        private void OnCardInserted(object sender, CardInsertedEventArgs args)
        {
            string tag = string.Empty;
            try
            {
                // Green marks a detected card until OnCardRemoved restores the original color; it
                // stays green even if reading the card fails.
                BackColor = Color.Green;
                card.Connect(smartCardReader, SHARE.Shared, PROTOCOL.Tx);
                APDUResponse response = card.Transmit(new APDUCommand(255, 0xCA, 0, 0, null, 7));
                tag = response.ToString();
                card.Disconnect(DISCONNECT.Leave);
            }
            catch
            {
                tag = string.Empty;
            }
            DBSettings[] settingsToTryInSequence = new DBSettings[] { CurrentUser.RemoteUsersDB, CurrentUser.LocalUsersDB };
            bool success = false;
            // Switched to LocalUsersDB after the first factory is tried without a match. A match
            // in the first factory is recorded as remote, and a match in any later one as local,
            // e.g. a match in the third factory records LocalUsersDB.
            AuthorizedAs authorizedAs = AuthorizedAs.RemoteUsersDB;
            if (sessionFactories != null)
            {
                foreach (ISessionFactory sessionFactory in sessionFactories)
                {
                    ISession session = null;
                    try
                    {
                        session = sessionFactory.OpenSession();
                        Entities.User user = Entities.User.LoadUserByTag(session, tag);
                        if (user != null)
                        {
                            // Besides the tag match, the user must belong to the required groups.
                            // this.user is overwritten only on success, so a failed card keeps the
                            // typed name.
                            success = !string.IsNullOrEmpty(tag) && tag == user.Tag && user.IsMemberOf(requiredGroupMembership);
                            if (success)
                            {
                                this.user = user.UserName;
                                break;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        if (session != null && session.IsOpen)
                            session.Close();
                    }
                    authorizedAs = AuthorizedAs.LocalUsersDB;
                }
            }            
            if (success)
            {
                // Only the card path sets CurrentUser.AuthorizedAs; a password login leaves it
                // unchanged.
                CurrentUser.AuthorizedAs = authorizedAs;
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                MessageBox.Show(Resources.Strings.Invalid_username_or_password, Resources.Strings.Error, MessageBoxButtons.OK);
                DialogResult = DialogResult.None;
            }
        }

        private void OnCardRemoved(object sender, CardRemovedEventArgs args)
        {
            // Restores the color captured at construction.
            BackColor = oriBackColor;
        }

        private void PlainLoginDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stopping card events may throw; the exception is ignored so the form still closes.
            if (!string.IsNullOrEmpty(smartCardReader))
            {
                try
                {
                    card.StopCardEvents();
                }
                catch
                {
                }
            }
            
        }
        
    }
}
