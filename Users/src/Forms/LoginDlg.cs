/*
 * Shows a login form and authorizes the entered credentials, first through the built-in power user
 * check and then against each session factory in array order, stopping at the first database that
 * accepts them. The entry field is read as a user name, a full name or a numeric user code, as
 * chosen by Method, and clicking its label cycles through these. Full-name and code logins replace
 * user with the account's real user name, which callers read through UserName. On success the
 * handler records in CurrentUser.AuthorizedAs which database matched, sets DialogResult to OK and
 * closes; on failure it shows an error and keeps the form open. A smart-card handler runs the same
 * database search using a tag read from an inserted card.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Common;
using Users.Entities;

using NHibernate;
using Users.Resources;
using GemCard;
using System.IO.Ports;
using System.Linq;

namespace Users.Forms
{
    using JetBrains.Annotations;

    public partial class LoginDlg : Form
    {
        [NonSerialized]
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(LoginDlg));
        /// <summary>
        /// Databases searched in array order; when null, only the power user check in
        /// okButton_Click can succeed.
        /// </summary>
        [NonSerialized]
        private ISessionFactory[] sessionFactories;

        /// <summary>
        /// user starts as the predefined name, becomes the typed text on OK, and after a full-name,
        /// user-code or card login is replaced by the matched account's UserName.
        /// </summary>
        string user, password;
        /// <summary>
        /// Passed unchanged to every Authorize call; a null value here also makes Cancel call
        /// User.Unauthorize.
        /// </summary>
        GID[] requiredGroupMembership = null;
        Form parentForm;
        /// <summary>
        /// Captured in the constructor after InitializeComponent so that OnCardRemoved can restore
        /// it after the green card-inserted colour.
        /// </summary>
        Color oriBackColor;

        CardNative card;
        /// <summary>
        /// Reset to null in LoginDlg_Load; FormClosing stops card events only when this holds a
        /// non-empty name.
        /// </summary>
        string smartCardReader;

        /// <summary>
        /// Read by both GetAliasLabel and okButton_Click, so setting it before the form loads
        /// selects both the label and the lookup used.
        /// </summary>
        [UsedImplicitly]
        public LoginMethod Method;

        /// <summary>
        /// Appended to the window title in Localize, after a space, only when non-empty.
        /// </summary>
        public string VersionString;

        /// <summary>
        /// Holds the entered name until OK is pressed, and after a full-name or user-code login it
        /// holds the resolved user name instead.
        /// </summary>
        public string UserName
        {
            get { return user; }
        }

        #region Class Construction and Localization
        /// <summary>
        /// Every other constructor chains here first, so the controls exist before they assign text
        /// boxes or factories.
        /// </summary>
        public LoginDlg()
        {
            InitializeComponent();

            sessionFactories = null;

            oriBackColor = BackColor;
        }
        /// <summary>
        /// Login method provided for regular Users.dll
        /// </summary>
        public LoginDlg(ISessionFactory[] sessionFactories, string predefinedUser, Form parentForm)
            : this()
        {
            this.sessionFactories = sessionFactories;

            this.user = predefinedUser;

            userNameTextBox.Text = predefinedUser;

            this.parentForm = parentForm;
        }
        /// <summary>
        /// Login method provided for Clinical.dll
        /// Used only if the onlyFullName is true for the Users.Manage(.)
        /// </summary>
        public LoginDlg(ISessionFactory[] sessionFactories)
            : this()
        {
            this.sessionFactories = sessionFactories;

        }
        /// <summary>
        /// Login method provided for PharmaSOLDENEX Split tablet printing.
        /// Test function only
        /// </summary>
        public LoginDlg(ISessionFactory[] sessionFactories, GID[] requiredGroupMembership, Form parentForm)
            : this()
        {
            this.sessionFactories = sessionFactories;
            this.requiredGroupMembership = requiredGroupMembership;
            this.parentForm = parentForm;

            // Pre-fills both text boxes, so pressing OK or Enter submits these fixed credentials
            // straight away.
            user = "testuser";
            userNameTextBox.Text = "testuser";
            passwordTextBox.Text = "PASSWORD_PLACEHOLDER";
        }
        /// <summary>
        /// Login method provided for Users' authorization methods that specify required group membership.
        /// This method also places the specified predefined user name in userNameTextBox.
        /// </summary>
        public LoginDlg(ISessionFactory[] sessionFactories, string predefinedUser, GID[] requiredGroupMembership, Form parentForm)
            : this()
        {
            this.sessionFactories = sessionFactories;

            this.user = predefinedUser;
            userNameTextBox.Text = predefinedUser;

            this.requiredGroupMembership = requiredGroupMembership;
            this.parentForm = parentForm;
        }

        /// <summary>
        /// Login before any database is known (the first start of a program): with
        /// withoutDatabase, only a power user is authorized; otherwise the current user's
        /// databases are searched.
        /// </summary>
        public LoginDlg(bool withoutDatabase)
            : this()
        {
            // With withoutDatabase true the factories stay null, so only a power user can
            // authorize.
            if (!withoutDatabase)
            {
                this.sessionFactories = DB.GetCurrentUserSessionFactories();
            }
        }
        /// <summary>
        /// Login searching the current user's databases (CurrentUser.RemoteUsersDB, then
        /// CurrentUser.LocalUsersDB), for the required group membership.
        /// </summary>
        public LoginDlg(GID[] requiredGroupMembership, Form parentForm)
            : this(DB.GetCurrentUserSessionFactories(), null, requiredGroupMembership, parentForm)
        {
        }
        /// <summary>
        /// As above, with the user name given (a confirmation of the password).
        /// </summary>
        public LoginDlg(string predefinedUser, GID[] requiredGroupMembership, Form parentForm)
            : this(DB.GetCurrentUserSessionFactories(), predefinedUser, requiredGroupMembership, parentForm)
        {
        }

        private void LoginDlg_Load(object sender, EventArgs e)
        {
            // Localizing at Load rather than in the constructor picks up Method and VersionString
            // set after construction.
            Localize();
            // Focus goes to the password box when a name was predefined, so the user only has to
            // type the password.
            if (user == null)
                userNameTextBox.Select();
            else
                passwordTextBox.Select();

            smartCardReader = null;
        }

        void Localize()
        {
            this.Text = Strings.User_Login + (string.IsNullOrEmpty(VersionString) ? "" : (" " + VersionString));
            aliasLabel.Text = GetAliasLabel();
            passwordLabel.Text = Strings.Password;
            okButton.Text = Strings.OkBtnText;
            cancelButton.Text = Strings.CancelBtnText;
        }

        /// <summary>
        /// Any Method value without its own case, including out-of-range ones, falls back to the
        /// user name label.
        /// </summary>
        string GetAliasLabel()
        {
            switch (Method)
            {
                case LoginMethod.None:
                    return Strings.User_name;
                case LoginMethod.FullName:
                    return Strings.Full_name;
                case LoginMethod.UserCode:
                    return Strings.User_code;
            }
            return Strings.User_name;
        }
        #endregion

        /// <summary>
        /// A successful power user check skips the database search entirely. Otherwise each factory
        /// gets its own session, and the first database that authorizes the user ends the loop.
        /// </summary>
        void okButton_Click(object sender, System.EventArgs e)
        {
            user = userNameTextBox.Text;
            password = passwordTextBox.Text;

            // Stays NoOne for a power user login, and that value is what gets written to
            // CurrentUser.AuthorizedAs.
            AuthorizedAs authorizedAs = AuthorizedAs.NoOne;

            bool authorized = User.IsPowerUser(user, password);
            if (authorized)
            {
                CurrentUser.Change(new User(user, 6, true), this.parentForm);
            }

            // Example with two factories: if the user is authorized only by the second one, the
            // first pass sets AdditionalUsersDB and the second pass breaks, so AdditionalUsersDB
            // is recorded; if the first factory authorizes, DefaultUsersDB is kept.
            if (sessionFactories != null && !authorized)
            {
                //Attempt to search and authorize the user in the available databases in a specific order.
                DBSettings[] databases = new DBSettings[] { CurrentUser.RemoteUsersDB, CurrentUser.LocalUsersDB };
                authorizedAs = AuthorizedAs.DefaultUsersDB;

                foreach (var factory in sessionFactories)
                {
                    ISession session = null;
                    try
                    {
                        session = factory.OpenSession();

                        // Each case looks up a user entity and calls Authorize only when one is
                        // found, so an unknown name leaves authorized false and the loop moves on.
                        switch (Method)
                        {
                            case LoginMethod.None:
                                #region Regular login method
                                User userEntity = User.LoadUserByName(session, user);
                                if (userEntity != null)
                                {
                                    authorized = userEntity.Authorize(session, user, password, requiredGroupMembership, this.parentForm);
                                }
                                #endregion
                                break;
                            case LoginMethod.FullName:
                                #region FullName login method
                                User userEntityByFullName = User.LoadUserByFullName(session, user);
                                if (userEntityByFullName != null)
                                {
                                    authorized = userEntityByFullName.AuthorizeFullName(session, user, password, requiredGroupMembership, this.parentForm);
                                }

                                // The check sits outside the null test, but authorized can only be
                                // true here if the entity was found and authorized.
                                if (authorized)
                                {
                                    // Store the user name of the user with the full name given,
                                    // so that the Manage method can fetch it from the CurrentUser.UserName
                                    user = userEntityByFullName.UserName;
                                }
                                #endregion
                                break;
                            case LoginMethod.UserCode:
                                #region UserCode login method
                                // Non-numeric input leaves the switch without a lookup; the
                                // foreach still goes on, and every later database fails the same
                                // parse.
                                if (!int.TryParse(user, out int number))
                                    break;

                                User userEntityByNumber = User.LoadUserByNumber(session, number);
                                if (userEntityByNumber != null)
                                {
                                    authorized = userEntityByNumber.AuthorizeNumber(session, number, password, requiredGroupMembership, this.parentForm);
                                }

                                if (authorized)
                                {
                                    // Store the user name of the user with the user code given,
                                    // so that the Manage method can fetch it from the CurrentUser.UserName
                                    user = userEntityByNumber.UserName;
                                }
                                #endregion
                                break;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        // Runs after success, failure or a swallowed exception, so every session
                        // opened in the loop is closed before the next factory is tried.
                        if (session != null && session.IsOpen) session.Close();
                    }


                    // Stop at the first database that authorizes the user
                    if (authorized)
                    {
                        break;
                    }

                    // Document that the current user is not the default but is authorized and is
                    // from one of the additional databases configured
                    if (!authorized)
                        authorizedAs = AuthorizedAs.AdditionalUsersDB;
                }
            }

            // Only the success path closes the form; on failure it stays open with the typed text
            // intact for another try.
            if (authorized)
            {
                CurrentUser.AuthorizedAs = authorizedAs;
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
            else
            {
                MessageBox.Show(Strings.Invalid_username_or_password, Strings.Error, MessageBoxButtons.OK);

                DialogResult = this.DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// Only a dialog opened without required group membership calls User.Unauthorize with the
        /// parent form before cancelling.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            if (requiredGroupMembership == null)
            {
                User.Unauthorize(this.parentForm);
            }

            DialogResult = System.Windows.Forms.DialogResult.Cancel;

            Close();
        }

        private void aliasLabel_Click(object sender, EventArgs e)
        {
            // Increments the enum in place and wraps to None on reaching ErrorNoOneLoggedIn, so
            // each click steps through the numeric values below it.
            if ((++(Method)) == LoginMethod.ErrorNoOneLoggedIn)
                Method = LoginMethod.None;

            aliasLabel.Text = GetAliasLabel();
        }

        private void userNameTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character code 13 is Enter: it moves focus to the password box and does not submit.
            if (Convert.ToInt32(e.KeyChar) == 13)
            {
                passwordTextBox.Focus();
            }
        }

        private void passwordTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the password box submits the same way as clicking OK.
            if (Convert.ToInt32(e.KeyChar) == 13)
            {
                okButton_Click(sender, e);
            }
        }

        /// <summary>
        /// Card read failures leave the tag empty; the search still runs, but the IsNullOrEmpty
        /// test means an empty tag never authorizes.
        /// </summary>
        private void OnCardInserted(object sender, CardInsertedEventArgs args)
        {
            string tag = string.Empty;
            try
            {
                BackColor = Color.Green;
                card.Connect(smartCardReader, SHARE.Shared, PROTOCOL.T0orT1);
                // Sends the command marked as a read APDU and stores the response's string form as
                // the tag used for the lookup.
                APDUResponse rsp = card.Transmit(new APDUCommand(0xFF, 0xCA, 0, 0, null, 7)); // read APDU
                tag = rsp.ToString();
                card.Disconnect(DISCONNECT.Leave);
            }
            catch
            {
                // Any failure to connect to or read the card leaves the tag empty; the database
                // lookup still runs with it, but an empty tag authorizes no one.
                tag = string.Empty;
            }

            // now try authorize...
            bool authorized = false;
            // Starts as DefaultUsersDB and becomes AdditionalUsersDB after the first factory that
            // does not authorize, as in okButton_Click.
            AuthorizedAs authorizedAs = AuthorizedAs.DefaultUsersDB;
            if (sessionFactories != null)
            {
                foreach (var factory in sessionFactories)
                {
                    // The using block closes the session even when the break leaves the loop from
                    // inside it.
                    using (ISession session = factory.OpenSession())
                    {
                        User userEntity = User.LoadUserByTag(session, tag);
                        if (userEntity != null)
                        {
                            authorized = !string.IsNullOrEmpty(tag) && userEntity.AuthorizeTag(tag, requiredGroupMembership, this.parentForm);
                            if (authorized)
                            {
                                user = userEntity.UserName;
                                break;
                            }
                        }
                    }

                    // The break above skips this line, so a match in the first factory keeps
                    // DefaultUsersDB.
                    authorizedAs = AuthorizedAs.AdditionalUsersDB;
                }
            }

            if (authorized)
            {
                CurrentUser.AuthorizedAs = authorizedAs;
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(Strings.Invalid_username_or_password, Strings.Error, System.Windows.Forms.MessageBoxButtons.OK);
                DialogResult = System.Windows.Forms.DialogResult.None;
            }
        }

        private void OnCardRemoved(object sender, CardRemovedEventArgs args)
        {
            // Puts back the colour captured at construction, undoing the green set in
            // OnCardInserted.
            BackColor = oriBackColor;
        }

        private void LoginDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Exceptions from stopping card events are ignored so that they cannot block the form
            // from closing.
            if (!string.IsNullOrEmpty(smartCardReader))
            {
                try
                {
                    this.card.StopCardEvents();
                }
                catch
                {
                }
            }
        }
    }
}
