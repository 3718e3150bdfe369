using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using NHibernate;

using log4net;

using Common;

using Users.Entities;

using GemCard;

namespace Users.Forms
{
  /// <summary>
  /// Changes a user's password after checking the old one. Works either with a set of session
  /// factories, opening and closing its own sessions, or with one open session supplied by the
  /// caller.
  /// </summary>
  public class PasswordChangeDlg : System.Windows.Forms.Form
  {
    #region Private instance data

    private static readonly ILog log = LogManager.GetLogger(typeof(PasswordChangeDlg));

    private ISessionFactory[] sessionFactories;

    private ISession session;

    private Label userNameLabel;
    private Label oldPasswLabel;
    private TextBox userNameTextBox;
    private TextBox oldPasswTextBox;
    private Button cancelButton;
    private Button okButton;
    private TextBox newPasswTextBox;
    private TextBox newPasswVerifTextBox;
    private Label newPasswLabel;
    private Label newPasswVerifLabel;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #endregion Private instance data

    /// <summary>
    /// Explicit default constructor, not to be used; private constructor
    /// with the same signature as the public, explicit one
    /// </summary>
    private PasswordChangeDlg()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Constructor for new users to add
    /// </summary>
    /// <param name="sessionFactories">NHibernate session factories for database access</param>
    /// <param name="predefinedUser">Name of user whose password should be changed</param>
    public PasswordChangeDlg(ISessionFactory[] sessionFactories, string predefinedUser = null)
    {
      InitializeComponent();
      this.sessionFactories = sessionFactories;
      this.session = null;
      if (predefinedUser != null)
        userNameTextBox.Text = predefinedUser;
    }

    /// <summary>
    /// Constructor for new users to add
    /// </summary>
    /// <param name="session">NHibernate Session for database access</param>
    /// <param name="predefinedUser">Name of user whose password should be changed</param>
    public PasswordChangeDlg(ISession session, string predefinedUser = null)
    {
      InitializeComponent();
      this.sessionFactories = null;
      this.session = session;
      if (predefinedUser != null)
        userNameTextBox.Text = predefinedUser;
    }

    /// <summary>
    /// Password change of a user of the current user's databases (CurrentUser.RemoteUsersDB,
    /// then CurrentUser.LocalUsersDB)
    /// </summary>
    /// <param name="predefinedUser">Name of user whose password should be changed</param>
    public PasswordChangeDlg(string predefinedUser)
      : this(DB.GetCurrentUserSessionFactories(), predefinedUser)
    {
    }

    /// <summary>
    /// Initializes the form and its controls, as soon as it is loaded
    /// </summary>
    /// <param name="sender">The object that generated the event</param>
    /// <param name="e">Arguments associated with the event</param>
    private void PasswordChangeDlg_Load(object sender, System.EventArgs e)
    {
      Localize();
      // Without a preset name the name box is enabled and focused; with one, input starts at the
      // old password.
      if (string.IsNullOrEmpty(userNameTextBox.Text))
      {
        userNameTextBox.Enabled = true;
        userNameTextBox.Select();
      }
      else
      {
        oldPasswTextBox.Select();
      }
    }

    private void Localize()
    {
      this.Text = Resources.Strings.Change_your_password_please;
      userNameLabel.Text = Resources.Strings.User_name;
      oldPasswLabel.Text = Resources.Strings.Old_password;
      newPasswLabel.Text = Resources.Strings.New_password;
      newPasswVerifLabel.Text = Resources.Strings.New_password_verification;
      okButton.Text = Resources.Strings.OkBtnText;
      cancelButton.Text = Resources.Strings.CancelBtnText;
    }

    
    private void okButton_Click(object sender, System.EventArgs e)
    {
      string enteredName = userNameTextBox.Text;
      string pswd = oldPasswTextBox.Text;
      // This check comes first and uses the old password field. A power user gets only a warning
      // and the dialog closes with OK, without any change being stored.
      if (User.IsPowerUser(enteredName, pswd) == true)
      { //power user
        MessageBox.Show(Resources.Strings.Power_user_cannot_change_its_password,
                        Resources.Strings.Warning,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
        this.DialogResult = DialogResult.OK;
        Close();
        return;
      }

      if (newPasswTextBox.Text != newPasswVerifTextBox.Text)
      {
        MessageBox.Show(Resources.Strings.New_password_and_its_verification_are_different,
                        Resources.Strings.Error,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
        // The OK button's designer DialogResult would otherwise close the form after this handler;
        // None keeps the dialog open so the user can correct the input.
        this.DialogResult = DialogResult.None;
        return;
      }

      string reason;
      // The strength rules and the confirmation are checked before any database access, so a
      // rejected password never opens a session.
      if (User.IsPasswordMeetsRequirements(newPasswTextBox.Text, out reason) == false)
      {
        MessageBox.Show(Resources.Strings.Password_does_not_meet_requirements + Environment.NewLine + reason,
                        Resources.Strings.Error,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
        this.DialogResult = DialogResult.None;
        return;
      }

      AuthorizedAs authorizedAs = AuthorizedAs.Unknown;
      User user = null;
      bool success = false;
      if (success == false)
      {
        if (sessionFactories != null)
        {
          // Each factory is tried in array order, and the password is changed only in the first
          // database where the name exists and the old password matches. A load error is logged
          // and the next factory is still tried.
          foreach (ISessionFactory sf in sessionFactories)
          {
            ISession localSession = null;
            try
            {
              localSession = sf.OpenSession();
              user = User.LoadUserByName(localSession, enteredName);
              if (user != null)
              {
                // The name must match exactly, including case, besides the old password.
                success = (enteredName == user.UserName && user.IsCorrectPassword(pswd));
              }
              if (success == true)
              {
                if (user.IsPasswordUsedInPast(newPasswTextBox.Text) == true)
                {
                  // Closed before returning; the finally block below checks IsOpen, so it does not
                  // close the session twice.
                  localSession.Close();
                  MessageBox.Show(Resources.Strings.Password_has_been_used_in_past,
                                  Resources.Strings.Error,
                                  MessageBoxButtons.OK,
                                  MessageBoxIcon.Error);
                  this.DialogResult = DialogResult.None;
                  return;
                }
                user.SetPassword(newPasswTextBox.Text);
                localSession.SaveOrUpdate(user);
                localSession.Flush();
                localSession.Close();
                this.DialogResult = DialogResult.OK;
                Close();
                return;
              }
            }
            catch (Exception)
            {
              log.ErrorFormat("Cannot load a list of users from a database", new string[] { });
            }
            finally
            {
              // Runs on every path out of the try, including the early returns, so no per-factory
              // session is left open.
              if ((localSession != null) && localSession.IsOpen)
                localSession.Close();
            }
            if (success == true)
            {
              break;
            }
            else
            {
              authorizedAs = AuthorizedAs.NotExisting;
            }
          }
        }
        else if (session != null)
        {
          // In this mode the session belongs to the caller and is never closed here.
          try
          {
            user = User.LoadUserByName(session, enteredName);
            if (user != null)
            {
              success = (enteredName == user.UserName && user.IsCorrectPassword(pswd));
            }
          }
          catch (Exception)
          {
            log.ErrorFormat("Cannot load a list of users from a database", new string[] { });
          }
          authorizedAs = AuthorizedAs.NotExisting;
          if ((success == true) && (session != null) && session.IsOpen)
          {
            if (user.IsPasswordUsedInPast(newPasswTextBox.Text) == true)
            {
              MessageBox.Show(Resources.Strings.Password_has_been_used_in_past,
                              Resources.Strings.Error,
                              MessageBoxButtons.OK,
                              MessageBoxIcon.Error);
              this.DialogResult = DialogResult.None;
              return;
            }
            user.SetPassword(newPasswTextBox.Text);
            session.SaveOrUpdate(user);
            session.Flush();
            this.DialogResult = DialogResult.OK;
            Close();
            return;
          }
        }
      }

      MessageBox.Show(Resources.Strings.Invalid_username_or_password,
                      Resources.Strings.Error,
                      MessageBoxButtons.OK,
                      MessageBoxIcon.Error);
      this.DialogResult = DialogResult.None;
    }

    private void cancelButton_Click(object sender, System.EventArgs e)
    {
      this.DialogResult = DialogResult.Cancel;
      Close();
    }

    private void userNameTextBox_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Enter moves focus along the fields; in the last field it submits the form.
      if (Convert.ToInt32(e.KeyChar) == 13) // enter_key
      {
        oldPasswTextBox.Focus();
      }
    }

    private void passwordTextBox_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (Convert.ToInt32(e.KeyChar) == 13) // enter_key
      {
        newPasswTextBox.Focus();
      }
    }

    private void newPasswTextBox_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (Convert.ToInt32(e.KeyChar) == 13) // enter_key
      {
        newPasswVerifTextBox.Focus();
      }
    }

    private void newPasswVerifTextBox_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (Convert.ToInt32(e.KeyChar) == 13) // enter_key
      {
        // Enter in the verification box runs the same checks as the OK button.
        okButton_Click(sender, e);
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Designer support - do not modify the contents of this method with the code editor
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PasswordChangeDlg));
      this.userNameLabel = new System.Windows.Forms.Label();
      this.oldPasswLabel = new System.Windows.Forms.Label();
      this.oldPasswTextBox = new System.Windows.Forms.TextBox();
      this.cancelButton = new System.Windows.Forms.Button();
      this.okButton = new System.Windows.Forms.Button();
      this.userNameTextBox = new System.Windows.Forms.TextBox();
      this.newPasswTextBox = new System.Windows.Forms.TextBox();
      this.newPasswVerifTextBox = new System.Windows.Forms.TextBox();
      this.newPasswLabel = new System.Windows.Forms.Label();
      this.newPasswVerifLabel = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // userNameLabel
      // 
      resources.ApplyResources(this.userNameLabel, "userNameLabel");
      this.userNameLabel.Name = "userNameLabel";
      // 
      // oldPasswLabel
      // 
      resources.ApplyResources(this.oldPasswLabel, "oldPasswLabel");
      this.oldPasswLabel.Name = "oldPasswLabel";
      // 
      // oldPasswTextBox
      // 
      resources.ApplyResources(this.oldPasswTextBox, "oldPasswTextBox");
      this.oldPasswTextBox.Name = "oldPasswTextBox";
      this.oldPasswTextBox.UseSystemPasswordChar = true;
      this.oldPasswTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.passwordTextBox_KeyPress);
      // 
      // cancelButton
      // 
      resources.ApplyResources(this.cancelButton, "cancelButton");
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.UseVisualStyleBackColor = true;
      this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
      // 
      // okButton
      // 
      resources.ApplyResources(this.okButton, "okButton");
      this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.okButton.Name = "okButton";
      this.okButton.UseVisualStyleBackColor = true;
      this.okButton.Click += new System.EventHandler(this.okButton_Click);
      // 
      // userNameTextBox
      // 
      resources.ApplyResources(this.userNameTextBox, "userNameTextBox");
      this.userNameTextBox.Name = "userNameTextBox";
      this.userNameTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.userNameTextBox_KeyPress);
      // 
      // newPasswTextBox
      // 
      resources.ApplyResources(this.newPasswTextBox, "newPasswTextBox");
      this.newPasswTextBox.Name = "newPasswTextBox";
      this.newPasswTextBox.UseSystemPasswordChar = true;
      this.newPasswTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.newPasswTextBox_KeyPress);
      // 
      // newPasswVerifTextBox
      // 
      resources.ApplyResources(this.newPasswVerifTextBox, "newPasswVerifTextBox");
      this.newPasswVerifTextBox.Name = "newPasswVerifTextBox";
      this.newPasswVerifTextBox.UseSystemPasswordChar = true;
      this.newPasswVerifTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.newPasswVerifTextBox_KeyPress);
      // 
      // newPasswLabel
      // 
      resources.ApplyResources(this.newPasswLabel, "newPasswLabel");
      this.newPasswLabel.Name = "newPasswLabel";
      // 
      // newPasswVerifLabel
      // 
      resources.ApplyResources(this.newPasswVerifLabel, "newPasswVerifLabel");
      this.newPasswVerifLabel.Name = "newPasswVerifLabel";
      // 
      // $this
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.cancelButton;
      this.Controls.Add(this.newPasswVerifLabel);
      this.Controls.Add(this.newPasswLabel);
      this.Controls.Add(this.newPasswVerifTextBox);
      this.Controls.Add(this.newPasswTextBox);
      this.Controls.Add(this.userNameTextBox);
      this.Controls.Add(this.okButton);
      this.Controls.Add(this.cancelButton);
      this.Controls.Add(this.oldPasswTextBox);
      this.Controls.Add(this.oldPasswLabel);
      this.Controls.Add(this.userNameLabel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Name = "PasswordChangeDlg";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.Load += new System.EventHandler(this.PasswordChangeDlg_Load);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
  }

  /// <summary>
  /// Edits one user's name, code, description, password, groups and tag, and saves them in one
  /// transaction on the given session. The tag can also be read from an NFC card.
  /// </summary>
  public class EditSelectedUser : Form
  {
    #region Private instance data

    /// <summary>
    /// NHibernate session for the database connection
    /// </summary>
    private ISession session;

    /// <summary>
    /// User being edited
    /// </summary>
    private User user;

    /// <summary>
    /// All the displayed groups
    /// </summary>
    private IList<Group> displayedGroups;
    /// <summary>
    /// Parallel to displayedGroups and the list box items: index i holds whether the user was in
    /// group i when ShowGroups ran. Save compares against it to add or remove only changed
    /// memberships.
    /// </summary>
    private bool[] oriGroupMember;

    private CardNative card;
    private string smartCardReader;

    private TextBox txtName;
    private Label nameLabel;
    private Button okBtn;
    private Button cancelBtn;
    private TextBox txtPassword;
    private Label passwordLabel;
    private TextBox txtDescription;
    private Label descriptionLabel;
    private CheckedListBox checkedListBoxGroups;
    private Label groupsLabel;
    private ToolTip toolTip1;
    private Label repeatPasswordLabel;
    private TextBox txtRepeatPassword;
    private Label codeLabel;
    private TextBox txtCode;
    private Label tagLabel;
    private TextBox txtTag;
    private CheckBox userHasToChangePasswdCheckBox;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #endregion

    #region Construction

    /// <summary>
    /// Constructor used by the designer only
    /// </summary>
    public EditSelectedUser()
    {
      InitializeComponent();
      this.toolTip1.SetToolTip(txtName, string.Format(Resources.Strings.max_0_alphanum_chars, 20));

      // displayedGroups is still null here, so this gives an empty array; the chaining constructor
      // sizes it again once the groups are known.
      oriGroupMember = new bool[(displayedGroups != null) ? displayedGroups.Count : 0];
      okBtn.Enabled = false;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="session">NHibernate session for database access</param>
    /// <param name="user">User being edited</param>
    /// <param name="displayedGroups">All the displayed groups</param>
    public EditSelectedUser(ISession session, User user, IList<Group> displayedGroups)
      : this()
    {
      this.session = session;
      this.user = user;
      this.displayedGroups = displayedGroups;
      oriGroupMember = new bool[(displayedGroups != null) ? displayedGroups.Count : 0];

    }

    /// <summary>
    /// Prepares the form's controls to have their events handled and have their values filled up.
    /// </summary>
    /// <param name="sender">The object that raised this event</param>
    /// <param name="e">Event arguments</param>
    private void EditSelectedUser_Load(object sender, EventArgs e)
    {
      Localize();

      // Copy from User to GUI
      txtName.Text = user.UserName;
      txtCode.Text = user.Number.ToString();
      txtTag.Text = string.IsNullOrEmpty(user.Tag) ? string.Empty : user.Tag;
      txtDescription.Text = user.FullName;
      txtPassword.Text = string.Empty;
      txtRepeatPassword.Text = string.Empty;
      ShowGroups();
      smartCardReader = null;
      try
      {
        card = new CardNative();
        var readers = card.ListReaders();
        if (readers != null)
        {
          foreach (var reader in readers)
          {
            // The first reader whose name contains "NFC" (case-sensitive) is used. With none, card
            // events are never started and the title and tag box stay unchanged.
            if (reader.Contains("NFC"))
            {
              smartCardReader = reader;
              break;
            }
          }
        }
        if (!string.IsNullOrEmpty(smartCardReader))
        {
          // Card events can arrive on a thread other than the one that created the form, so they
          // are passed to the UI thread with Invoke before any control is touched.
          card.OnCardInserted += (sndr, args) =>
          {
            if (InvokeRequired)
            {
              Invoke(new EventHandler<CardInsertedEventArgs>(OnCardInserted), sndr, args);
            }
            else
              this.OnCardInserted(sndr, args);
          };
          card.OnCardRemoved += (sndr, args) =>
          {
            if (InvokeRequired)
            {
              Invoke(new EventHandler<CardRemovedEventArgs>(OnCardRemoved), sndr, args);
            }
            else
              this.OnCardRemoved(sndr, args);
          };
          card.StartCardEvents(smartCardReader);
          Text += " (NFC)";
          txtTag.Enabled = true;
        }
      }
      catch (Exception)
      {
        // Leaves no reader selected, so FormClosing does not try to stop card events that may
        // never have started.
        smartCardReader = null;
      }
    }

    /// <summary>
    /// Fills the GUI items with language-dependent texts
    /// </summary>
    private void Localize()
    {
      this.Text = Resources.Strings.Edit_User;
      nameLabel.Text = Resources.Strings.Name;
      passwordLabel.Text = Resources.Strings.Password;
      repeatPasswordLabel.Text = Resources.Strings.Repeat_password;
      codeLabel.Text = Resources.Strings.User_code;
      tagLabel.Text = Resources.Strings.Tag;
      descriptionLabel.Text = Resources.Strings.DescriptionColHdr;
      groupsLabel.Text = Resources.Strings.Groups;
      okBtn.Text = Resources.Strings.OkBtnText;
      cancelBtn.Text = Resources.Strings.CancelBtnText;
    }


    /// <summary>
    /// Shows and checks all the selected user's groups
    /// </summary>
    public void ShowGroups()
    {
      // Clearing first keeps item index i equal to the group index i used by SetItemCheckState and
      // by Save. Needs non-null user and displayedGroups.
      this.checkedListBoxGroups.Items.Clear();
      for (int i = 0; i < displayedGroups.Count; i++)
      {
        Group group = displayedGroups[i];
        bool isMember = oriGroupMember[i] = user.IsMemberOf(group.GID);
        this.checkedListBoxGroups.Items.Add(group.Gid2Str());
        this.checkedListBoxGroups.SetItemCheckState(i, (isMember ? CheckState.Checked : CheckState.Unchecked));
      }
    }

    /// <summary>
    /// Focus the user name, as soon as the form becomes visible
    /// </summary>
    /// <param name="sender">The object that raised this event</param>
    /// <param name="e">Event arguments</param>
    private void EditSelectedUser_Shown(object sender, EventArgs e)
    {
      this.txtName.Focus();
    }

    /// <summary>
    /// Copies all modifications made in the GUI to the User instance and saves it to the database.
    /// </summary>
    /// <returns>true after successfull saving, false in case of error</returns>
    public bool Save()
    {
      // The uniqueness checks and the password check run before the transaction begins, so a
      // rejected name, tag or password leaves nothing to roll back and the user unchanged.
      if (IsUserNameAlreadyTaken(txtName.Text) == true)
      {
        MessageBox.Show(Resources.Strings.Username_taken);
        return false;
      }
      if (IsTagAlreadyTaken(txtTag.Text) == true)
      {
        MessageBox.Show(Resources.Strings.Tag_taken);
        return false;
      }
      // An empty password box keeps the stored password; with the checkbox set, the new password
      // is stored without the strength check.
      string reason;
      if (txtPassword.Text != string.Empty && !userHasToChangePasswdCheckBox.Checked &&
          User.IsPasswordMeetsRequirements(txtPassword.Text, out reason) == false)
      {
        MessageBox.Show(Resources.Strings.Password_does_not_meet_requirements + Environment.NewLine + reason,
                        Resources.Strings.Error,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
        return false;
      }
      ITransaction transaction = session.BeginTransaction();
      try
      {
        Cursor.Current = Cursors.WaitCursor;
        // Copy from GUI to User
        user.UserName = txtName.Text;
        user.FullName = txtDescription.Text;
        // Cannot fail for text that enabled the OK button, since UpdateOKButton requires the same
        // text to pass int.TryParse.
        user.Number = int.Parse(txtCode.Text);
        // An empty box stores null, and IsTagAlreadyTaken treats an empty tag as free, so any
        // number of users may have no tag.
        user.Tag = string.IsNullOrEmpty(txtTag.Text) ? null : txtTag.Text;
        if (txtPassword.Text != string.Empty)
        {
          user.SetPassword(txtPassword.Text);
        }
        if (userHasToChangePasswdCheckBox.Checked)
        {
          // The earliest possible date makes the last password change as old as it can be.
          user.LastPwChange = DateTime.MinValue;
        }

        // Copy the group's assignment
        // Groups that are not displayed are never touched, and a box left in its original state
        // causes no change.
        for (int i = 0; i < displayedGroups.Count; i++)
        {
          Group group = displayedGroups[i];
          bool isChecked = checkedListBoxGroups.GetItemChecked(i);
          if (isChecked == false)
          { // unchecked
            if (oriGroupMember[i] == true)
            { // was previously in a group
              user.Groups.Remove(group); // remove from the group
            }
          }
          else
          { // checked
            if (oriGroupMember[i] == false)
            { // was not in this group
              user.Groups.Add(group); // add to this group
            }
          }
        }

        //persist the changes
        session.SaveOrUpdate(user);
        transaction.Commit();
        session.Flush();
        Cursor.Current = Cursors.Default;
        return true;
      }
      catch (Exception ex)
      {
        // Undoes every change made to the user in this transaction when saving throws.
        transaction.Rollback();
        MessageBox.Show(Resources.Strings.Save_or_update_user_failed +
                        Environment.NewLine +
                        ex.Message,
                        Resources.Strings.Error,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
        Cursor.Current = Cursors.Default;
        return false;
      }
    }

    /// <summary>
    /// Checks whether the user name is already used by another usr user.
    /// </summary>
    /// <param name="userName">User name to be checked</param>
    /// <returns>true if the user name is already used, false if not</returns>
    private bool IsUserNameAlreadyTaken(string userName)
    {
      IList<User> users = User.GetAllUsers(session);
      foreach (User usr in users)
      {
        if (usr.Id == user.Id) // same user
          continue;
        // Names are unique regardless of case, e.g. "Admin" clashes with "admin". The user being
        // edited is skipped, so keeping its own name is allowed.
        if (usr.UserName.ToLower() == userName.ToLower()) // case insensitive comparison
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Checks whether the tag is already used by another usr user.
    /// </summary>
    /// <param name="tag">Tag to be checked</param>
    /// <returns>true if the tag is already used, false if not</returns>
    private bool IsTagAlreadyTaken(string tag)
    {
      if (string.IsNullOrEmpty(tag))
        return false;

      IList<User> users = User.GetAllUsers(session);
      foreach (User usr in users)
      {
        if (usr.Id == user.Id) // same user
          continue;
        // Tags are compared exactly, case included, unlike user names.
        if (usr.Tag == tag)
        {
          return true;
        }
      }
      return false;
    }

    #endregion

    #region Events handling

    /// <summary>
    /// Copies all inputs back to the User instance and closes the window with
    /// a dialog OK code.
    /// </summary>
    /// <param name="sender">The object that fired this event</param>
    /// <param name="e">Event arguments</param>
    private void okBtn_Click(object sender, EventArgs e)
    {
      if (Save() == true)
      {
        // okBtn has no designer DialogResult, so OK is set only after a successful save; a failed
        // save keeps the dialog open.
        this.DialogResult = DialogResult.OK;
        Close();
      }
    }

    /// <summary>
    /// Cancels all input changes and closes the window with a dialog Cancel code.
    /// </summary>
    /// <param name="sender">The object that fired this event</param>
    /// <param name="e">Event arguments</param>
    private void cancelBtn_Click(object sender, EventArgs e)
    {
      this.DialogResult = DialogResult.Cancel;
      Close();
    }

    /// <summary>
    /// Event handling after the user name has been changed
    /// </summary>
    /// <param name="sender">The object that fired this event</param>
    /// <param name="e">Event arguments</param>
    private void txtName_Validated(object sender, EventArgs e)
    {
      this.UpdateOKButton();
    }

    /// <summary>
    /// Event handling after a key has been pressed in the name box
    /// </summary>
    /// <param name="sender">The object that fired this event</param>
    /// <param name="e">Event arguments</param>
    private void txtName_KeyPress(object sender, KeyPressEventArgs e)
    {
      UpdateOKButton();
    }

    /// <summary>
    /// Event handling after the user name has been changed
    /// </summary>
    /// <param name="sender">The object that fired this event</param>
    /// <param name="e">Event arguments</param>
    private void txtName_TextChanged(object sender, EventArgs e)
    {
      this.UpdateOKButton();
    }

    /// <summary>
    /// Event handling after the password has been changed
    /// </summary>
    /// <param name="sender">The object that fired this event</param>
    /// <param name="e">Event arguments</param>
    private void txtPassword_TextChanged(object sender, EventArgs e)
    {
      this.UpdateOKButton();
    }

    /// <summary>
    /// Event handling after the repeated password has been changed
    /// </summary>
    /// <param name="sender">The object that fired this event</param>
    /// <param name="e">Event arguments</param>
    private void txtRepeatPassword_TextChanged(object sender, EventArgs e)
    {
      this.UpdateOKButton();
    }

    /// <summary>
    /// Event handling after the description has been changed
    /// </summary>
    /// <param name="sender">The object that fired this event</param>
    /// <param name="e">Event arguments</param>
    private void txtDescription_TextChanged(object sender, EventArgs e)
    {
      this.UpdateOKButton();
    }

    /// <summary>
    /// Event handling after a key has been pressed in the description box
    /// </summary>
    /// <param name="sender">The object that fired this event</param>
    /// <param name="e">Event arguments</param>
    private void txtDescription_KeyPress(object sender, KeyPressEventArgs e)
    {
      UpdateOKButton();
    }

    /// <summary>
    /// Event handling after clicking the checked list box control.
    /// </summary>
    /// <param name="sender">The object that fired this event</param>
    /// <param name="e">Event arguments</param>
    private void checkedListBoxGroups_Click(object sender, EventArgs e)
    {
      this.UpdateOKButton();
    }

    private void txtCode_TextChanged(object sender, EventArgs e)
    {
      UpdateOKButton();
    }

    private void UpdateOKButton()
    {
      int number;
      // OK needs a non-empty name, a code that parses as an int (e.g. "42" passes; "4.2", "" or a
      // value past int.MaxValue fail) and matching password boxes. Two empty password boxes count
      // as a match and mean no password change.
      okBtn.Enabled =
        (this.txtName.Text != string.Empty) &&
        int.TryParse(txtCode.Text, out number) &&
        (txtPassword.Text == txtRepeatPassword.Text);
    }
    #endregion

    #region Smart card events handling

    private void OnCardInserted(object sender, CardInsertedEventArgs args)
    {
      var tag = string.Empty;
      try
      {
        BackColor = Color.Green;
        // The background turns green while a card is present; OnCardRemoved restores the system
        // color.
        card.Connect(smartCardReader, SHARE.Shared, PROTOCOL.T0orT1);
        GemCard.APDUResponse response = card.Transmit(new APDUCommand(0xff, // instruction class: vendor specific
                                                                      0xca, // instruction code: get data
                                                                      0x00, // instruction parameter 1
                                                                      0x00, // instruction parameter 2
                                                                      null, // null = no input data
                                                                      0x07)); // length of the expected return data
        txtTag.Text = response.ToString();
        // Leave disconnects without resetting or ejecting the card.
        card.Disconnect(DISCONNECT.Leave); // we don't need the card anymore
      }
      catch
      {
        // Any failure while reading leaves the tag box empty rather than holding a partial value.
        txtTag.Text = string.Empty;
      }
    }

    private void OnCardRemoved(object sender, CardRemovedEventArgs args)
    {
      BackColor = SystemColors.Control;
    }

    private void EditSelectedUser_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (!string.IsNullOrEmpty(smartCardReader))
      {
        try
        {
          // Errors are ignored so that the form still closes.
          card.StopCardEvents();
        }
        catch
        {
        }
      }
    }
    #endregion

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Designer support - do not modify the contents of this method with the code editor
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSelectedUser));
      this.txtName = new System.Windows.Forms.TextBox();
      this.nameLabel = new System.Windows.Forms.Label();
      this.okBtn = new System.Windows.Forms.Button();
      this.cancelBtn = new System.Windows.Forms.Button();
      this.txtPassword = new System.Windows.Forms.TextBox();
      this.passwordLabel = new System.Windows.Forms.Label();
      this.txtDescription = new System.Windows.Forms.TextBox();
      this.descriptionLabel = new System.Windows.Forms.Label();
      this.checkedListBoxGroups = new System.Windows.Forms.CheckedListBox();
      this.groupsLabel = new System.Windows.Forms.Label();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.repeatPasswordLabel = new System.Windows.Forms.Label();
      this.txtRepeatPassword = new System.Windows.Forms.TextBox();
      this.codeLabel = new System.Windows.Forms.Label();
      this.txtCode = new System.Windows.Forms.TextBox();
      this.tagLabel = new System.Windows.Forms.Label();
      this.txtTag = new System.Windows.Forms.TextBox();
      this.userHasToChangePasswdCheckBox = new System.Windows.Forms.CheckBox();
      this.SuspendLayout();
      // 
      // txtName
      // 
      resources.ApplyResources(this.txtName, "txtName");
      this.txtName.Name = "txtName";
      this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
      this.txtName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtName_KeyPress);
      this.txtName.Validated += new System.EventHandler(this.txtName_Validated);
      // 
      // nameLabel
      // 
      resources.ApplyResources(this.nameLabel, "nameLabel");
      this.nameLabel.Name = "nameLabel";
      // 
      // okBtn
      // 
      resources.ApplyResources(this.okBtn, "okBtn");
      this.okBtn.Name = "okBtn";
      this.okBtn.UseVisualStyleBackColor = true;
      this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
      // 
      // cancelBtn
      // 
      resources.ApplyResources(this.cancelBtn, "cancelBtn");
      this.cancelBtn.Name = "cancelBtn";
      this.cancelBtn.UseVisualStyleBackColor = true;
      this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
      // 
      // txtPassword
      // 
      resources.ApplyResources(this.txtPassword, "txtPassword");
      this.txtPassword.Name = "txtPassword";
      this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
      // 
      // passwordLabel
      // 
      resources.ApplyResources(this.passwordLabel, "passwordLabel");
      this.passwordLabel.Name = "passwordLabel";
      // 
      // txtDescription
      // 
      resources.ApplyResources(this.txtDescription, "txtDescription");
      this.txtDescription.Name = "txtDescription";
      this.txtDescription.TextChanged += new System.EventHandler(this.txtDescription_TextChanged);
      this.txtDescription.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDescription_KeyPress);
      // 
      // descriptionLabel
      // 
      resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
      this.descriptionLabel.Name = "descriptionLabel";
      // 
      // checkedListBoxGroups
      // 
      this.checkedListBoxGroups.CheckOnClick = true;
      this.checkedListBoxGroups.FormattingEnabled = true;
      resources.ApplyResources(this.checkedListBoxGroups, "checkedListBoxGroups");
      this.checkedListBoxGroups.Name = "checkedListBoxGroups";
      this.checkedListBoxGroups.Click += new System.EventHandler(this.checkedListBoxGroups_Click);
      // 
      // groupsLabel
      // 
      resources.ApplyResources(this.groupsLabel, "groupsLabel");
      this.groupsLabel.Name = "groupsLabel";
      // 
      // repeatPasswordLabel
      // 
      resources.ApplyResources(this.repeatPasswordLabel, "repeatPasswordLabel");
      this.repeatPasswordLabel.Name = "repeatPasswordLabel";
      // 
      // txtRepeatPassword
      // 
      resources.ApplyResources(this.txtRepeatPassword, "txtRepeatPassword");
      this.txtRepeatPassword.Name = "txtRepeatPassword";
      this.txtRepeatPassword.TextChanged += new System.EventHandler(this.txtRepeatPassword_TextChanged);
      // 
      // codeLabel
      // 
      resources.ApplyResources(this.codeLabel, "codeLabel");
      this.codeLabel.Name = "codeLabel";
      // 
      // txtCode
      // 
      resources.ApplyResources(this.txtCode, "txtCode");
      this.txtCode.Name = "txtCode";
      this.txtCode.TextChanged += new System.EventHandler(this.txtCode_TextChanged);
      // 
      // tagLabel
      // 
      resources.ApplyResources(this.tagLabel, "tagLabel");
      this.tagLabel.Name = "tagLabel";
      // 
      // txtTag
      // 
      resources.ApplyResources(this.txtTag, "txtTag");
      this.txtTag.Name = "txtTag";
      // 
      // userHasToChangePasswdCheckBox
      // 
      resources.ApplyResources(this.userHasToChangePasswdCheckBox, "userHasToChangePasswdCheckBox");
      this.userHasToChangePasswdCheckBox.Name = "userHasToChangePasswdCheckBox";
      this.userHasToChangePasswdCheckBox.UseVisualStyleBackColor = true;
      // 
      // $this
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.userHasToChangePasswdCheckBox);
      this.Controls.Add(this.tagLabel);
      this.Controls.Add(this.txtTag);
      this.Controls.Add(this.codeLabel);
      this.Controls.Add(this.txtCode);
      this.Controls.Add(this.repeatPasswordLabel);
      this.Controls.Add(this.txtRepeatPassword);
      this.Controls.Add(this.groupsLabel);
      this.Controls.Add(this.checkedListBoxGroups);
      this.Controls.Add(this.cancelBtn);
      this.Controls.Add(this.okBtn);
      this.Controls.Add(this.descriptionLabel);
      this.Controls.Add(this.passwordLabel);
      this.Controls.Add(this.nameLabel);
      this.Controls.Add(this.txtDescription);
      this.Controls.Add(this.txtPassword);
      this.Controls.Add(this.txtName);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.Name = "EditSelectedUser";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditSelectedUser_FormClosing);
      this.Load += new System.EventHandler(this.EditSelectedUser_Load);
      this.Shown += new System.EventHandler(this.EditSelectedUser_Shown);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
  }
}
