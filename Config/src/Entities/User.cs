using System;
using System.Collections.Generic;
using System.Linq;

using log4net;

namespace Config.Entities
{
  using Common;

  /// <inheritdoc/>
  public class User : IUser
  {
    #region Static

    static readonly ILog log = LogManager.GetLogger(typeof(User));

    #endregion  // Static

    #region Properties

    public virtual int Id { get; protected set; }

    public virtual string UserName { get; set; }
    public virtual string FullName { get; set; }
    public virtual string Tag { get; set; }
    public virtual int Number { get; set; }
    public virtual string Password { get; set; }
    public virtual string Password2 { get; set; }
    public virtual string Password3 { get; set; }
    public virtual string Password4 { get; set; }
    public virtual DateTime LastPwChange { get; set; }
    public virtual IList<Group> Groups { get; set; }

    #endregion  // Properties

    #region Operations

    /// <summary>
    /// Power user status is set only by the three-argument constructor, is not a mapped property
    /// and is not copied by Clone.
    /// </summary>
    public virtual bool IsPowerUser() { return powerUser; }
    
    private bool powerUser;

    public virtual void SetLegalizator(string value)
    {
      legalizator = value;
    }

    public virtual string GetLegalizator()
    {
      return legalizator;
    }

    public User() { Groups = new List<Group>(); }

    public User(string userName, int number, bool powerUser)
    {
      UserName = userName;
      Number = number;
      this.powerUser = powerUser;
      Groups = new List<Group>();
      // A power user gets the full name "Power User"; any other user starts with an empty one.
      FullName = (powerUser) ? "Power User" : string.Empty;
    }

    public virtual void AddGroup(Group group)
    {
      Groups.Add(group);
    }

    public virtual object Clone()
    {
      // The clone is never a power user, gets no groups and keeps only the current password, not
      // the history.
      var theClone = new User(this.UserName, this.Number, false);

      theClone.FullName = this.FullName;
      theClone.Number = this.Number;
      theClone.Tag = this.Tag;
      theClone.Password = this.Password;
      theClone.LastPwChange = this.LastPwChange;

      return theClone;
    }

    public override string ToString()
    {
      return (UserName != null) ? UserName : Number.ToString();
    }

    ///<summary> Checks whether user is a member of the group</summary>
    public virtual bool IsMemberOf(GID groupId)
    {
      // A power user passes every group check.
      if (powerUser)
        return true;     // Power User always have id

      // Ids outside Undefined to below Count never match any group.
      if (GID.Undefined <= groupId &&  groupId < GID.Count)
      {
        foreach (Group grp in Groups)
        {
          if (grp.GID == groupId) return true;
        }
      }
    
      return false;
    }

    public virtual bool IsMemberOf(GID[] groupIds)
    {
      // A null list means no rights are required, so the check passes.
      if (groupIds == null || powerUser) 
        return true;

      foreach(GID grpId in groupIds)
      {
        if (GID.Undefined <= grpId && grpId < GID.Count)
        {
          foreach (Group grp in Groups)
          {
            if (grp.GID == grpId) return true;
          }
        }
      }
      
      return false;
    }

    /// <summary>Checks whether proposed password meets complexity requirements.</summary>
    /// <returns> True if it does, false otherwise. </returns>
    public static bool IsPasswordMeetsRequirements(string password, out string explanation)
    {
      return Users.Entities.User.IsPasswordMeetsRequirements(password, out explanation);
    }

    /// <summary>Checks whether proposed password was used in the past.</summary>    
    public virtual bool IsPasswordUsedInPast(string passwordCandidate)
    {
      // Only the current password and the two before it are checked; Password4 is not checked.
      return (Users.Entities.User.PasswordMatches(Password, passwordCandidate) ||
      Users.Entities.User.PasswordMatches(Password2, passwordCandidate) ||
      Users.Entities.User.PasswordMatches(Password3, passwordCandidate));
    }

    /// <summary>returns true if password is to be recycled per software settings 
    /// currently set (non-zero number of days is specified).
    /// </summary>
    public virtual bool IsPasswordExpired()
    {
      // No expiration if user is Power User or Administrator or password expiration not used (number of days = 0)
      if (IsPowerUser() || IsMemberOf(GID.Administrator) || 
        (Users.CurrentUser.PasswdExpirationPeriodDays == 0)) return false;

      // The period counts from the last change; for example, with 90 days a password set 91 days
      // ago is expired.
      return ((DateTime.Now - LastPwChange) > new TimeSpan(Users.CurrentUser.PasswdExpirationPeriodDays, 0, 0, 0));
    }

    /// <summary>Store hashed password; Establishes its validity and complexity</summary>
    public virtual void SetPassword(string password)
    {
      // Password history has previous password
      Password4 = Password3;

      // Second last password from history is kept
      Password3 = Password2;

      // Last password from history is kept
      Password2 = Password;

      // New password is hashed and kept
      Password = EncryptedPassword(password);

      // Reset the last password changed timestamp.
      LastPwChange = DateTime.Now;
    }

    private string EncryptedPassword(string password)
    {
      return Users.Entities.User.HashPassword(password);
    }

    private string legalizator;

    public virtual bool IsCorrectPassword(string password)
    {
      // A user with no stored password accepts only an empty or null input.
      if (String.IsNullOrEmpty(password) && String.IsNullOrEmpty(Password)) return true;

      return Users.Entities.User.PasswordMatches(Password, password);
    }

    // encoded string
    public virtual string ToEncodedStr()
    {
      // Fields are joined with '~'; a '~' inside a value makes the string ambiguous.
      return string.Format("{0}~{1}~{2}", UserName, FullName, legalizator);
    }

    #endregion    // Operations
  }
}
