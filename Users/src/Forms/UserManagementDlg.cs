/*
 * Lists the users of one NHibernate session with their groups and lets the operator add, edit and
 * delete them, and optionally replace the local user database with a copy of the remote one. The
 * constructor loads groups and users once into fields. ListUsers rebuilds the list view from those
 * in-memory lists, so each change path updates listOfUsers, or edits the shared entity, before
 * calling it. Adding and editing go through EditSelectedUser with the same session and group list,
 * while deletion goes straight to the session. Column clicks choose a comparer by column and cycle
 * the sort order.
 */
using Common;
using Common.Forms;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Users.Forms
{
    public partial class UserManagementDlg : Form
    {
        /// <summary>
        /// Sub-item indexes as built in ListUsers: 0 name, 1 number, 2 full name, 3 tag, 4 groups.
        /// </summary>
        const int UserNumberColumn = 1, NameSurnameColumn = 2;

        /// <summary>
        /// At most one group per GID value, ordered by GID; filled in the constructor and shown in
        /// the groups column.
        /// </summary>
        IList<Entities.Group> displayedGroups;
        MySortOrder sortOrder = MySortOrder.Ascending;
        public string TitleExtension;
        /// <summary>
        /// Starting at -1 makes the first click on any column count as a new column, sorted
        /// ascending.
        /// </summary>
        int sortColumn = -1;        
        ISession session;
        bool showExtensions;
        IList<Entities.User> listOfUsers;
        int lastSelectedIndex;
        
        public UserManagementDlg(ISession session, bool showLocalExtensions)
        {
            InitializeComponent();            
            this.session = session;
            showExtensions = showLocalExtensions;
            // The copy-from-remote button is shown only when local extensions are requested.
            if (showLocalExtensions)
                copyFromRemoteButton.Visible = true;
            try
            {
                IList<Entities.Group> allGroups =  session.QueryOver<Entities.Group>().List();
                // One slot per GID value from 0 to GID.Count - 1. Rows outside that range are
                // dropped, and for a duplicate GID the first row listed keeps the slot. E.g. rows
                // A (GID 2), B (GID 0), C (GID 2) give displayedGroups B, A.
                Entities.Group[] allGroupsArray = new Entities.Group[(int)GID.Count];

                foreach (Entities.Group group in allGroups)
                {
                    if ((int)group.GID >= 0 && (int)group.GID < (int)GID.Count && allGroupsArray[(int)group.GID] == null)
                    {
                        allGroupsArray[(int)group.GID] = group;
                    }
                }
                displayedGroups = new List<Entities.Group>();

                foreach (Entities.Group group in allGroupsArray)
                {
                    if (group != null)
                    {
                        displayedGroups.Add(group);
                    }
                }
                // Users are loaded after groups, so a failing group query leaves the user list
                // empty.
                listOfUsers = session.QueryOver<Entities.User>().List();   
            }
            catch (Exception)
            {
                // If a query throws, whichever list is still null becomes empty so the dialog
                // still opens; groups already built are kept.
                if (displayedGroups == null)
                    displayedGroups = new List<Entities.Group>();
                if (listOfUsers == null)
                    listOfUsers = new List<Entities.User>();
            }
        }

        private void UserManagementDlg_Load(object sender, EventArgs e)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            Version version = assembly.GetName().Version;
            // Only major, minor and build of the executing assembly are shown, e.g. 1.2.3.
            string versionString = string.Format("{0}.{1}.{2}", version.Major, version.Minor, version.Build);

            // With TitleExtension "Local" the title becomes the localized caption followed by "
            // ver.1.2.3 : Local"; without it the part after the version is left out.
            Text = string.Format(string.IsNullOrEmpty(TitleExtension) ? "{0} ver.{1}" : "{0} ver.{1} : {2}", Resources.Strings.User_Management, versionString, TitleExtension);
            addButton.Text = Resources.Strings.AddBtnText;
            editButton.Text = Resources.Strings.EditBtnText;
            deleteButton.Text = Resources.Strings.RemoveBtnText;
            closeButton.Text = Resources.Strings.CloseBtnText;
                        
            // Column order must match the sub-item order in ListUsers and the column constants
            // used for sorting.
            listViewUsers.Columns.Add(Resources.Strings.User_name, 100);
            listViewUsers.Columns.Add(Resources.Strings.User_code, 70);
            listViewUsers.Columns.Add(Resources.Strings.Full_name, 150);
            listViewUsers.Columns.Add(Resources.Strings.Tag, 110);
            listViewUsers.Columns.Add(Resources.Strings.Groups, 370);
            ListUsers();
        }
        
        public void ListUsers()
        {
            // Rebuilt from listOfUsers on every call, so a change made only in the database shows
            // up only after the list is updated.
            listViewUsers.Items.Clear();
            foreach (Entities.User user in listOfUsers)
            {
                ListViewItem item = new ListViewItem(user.UserName);
                // The entity is stored on the item; edit and delete read it back from Tag.
                item.Tag = user;
                item.SubItems.Add(user.Number.ToString());
                item.SubItems.Add(user.FullName);
                item.SubItems.Add(String.IsNullOrEmpty(user.Tag) ? string.Empty : user.Tag);
                
                string groupsString = string.Empty; 
                // Groups appear in displayedGroups order joined by ", ". A member of GID 0 and GID
                // 2 shows group 0's Gid2Str, then ", ", then group 2's. Memberships in groups not
                // displayed are not shown.
                foreach (Entities.Group group in displayedGroups)
                {
                    if (user.IsMemberOf(group.GID))
                    {
                        if (!string.IsNullOrEmpty(groupsString))
                            groupsString += ", ";
                        groupsString += group.Gid2Str();
                    }
                }
                item.SubItems.Add(groupsString);
                listViewUsers.Items.Add(item); 
            }
            listViewUsers.Refresh();
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void RefreshButtonStates()
        {
            // Edit and delete need a selection; with MultiSelect off there is at most one.
            editButton.Enabled = listViewUsers.SelectedItems.Count > 0;
            deleteButton.Enabled = listViewUsers.SelectedItems.Count > 0;
        }

        private void listViewUsers_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshButtonStates();
            if (listViewUsers.SelectedItems.Count > 0)
            {
                // Set to -1 when the selection is cleared.
                lastSelectedIndex = listViewUsers.SelectedItems[0].Index;
            } else
            {
                lastSelectedIndex = -1;
            }
        }

        private void listViewUsers_ColumnClick(object sender, ColumnClickEventArgs e)
        {           
            // Determine if clicked column is already the column that is being sorted.
            if (e.Column == sortColumn)
            {
                // The name column has more than two orders: each click steps to the next
                // MySortOrder value and wraps to Ascending after SurnameDescending.
                if (e.Column == NameSurnameColumn)                
                {
                    sortOrder = (MySortOrder)((int)sortOrder + 1);
                    if ((int)sortOrder > (int)MySortOrder.SurnameDescending)
                        sortOrder = MySortOrder.Ascending;
                }
                else 
                {
                    // Reverse the current sort direction for this column.
                    sortOrder = (sortOrder == MySortOrder.Ascending)
                       ? MySortOrder.Descending : MySortOrder.Ascending;
                }                
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                sortColumn = e.Column;
                sortOrder = MySortOrder.Ascending;
            }

            // The number column compares as integers and the name column has its own comparer;
            // every other column compares as text.
            if (sortColumn == UserNumberColumn)
            {
                listViewUsers.ListViewItemSorter = new LviIntColumnComparer(sortColumn, sortOrder);
            } else if (sortColumn == NameSurnameColumn)
            {
                listViewUsers.ListViewItemSorter = new LviNameSurnameColumnComparer(sortColumn, sortOrder);
            }
            else
            {
                listViewUsers.ListViewItemSorter = new LviTextColumnComparer(sortColumn, sortOrder);
            }
            // The header icon is set from the same column and order as the comparer.
            listViewUsers.SetSortIcon(sortColumn, sortOrder);
            // Call the sort method to manually sort.
            listViewUsers.Sort();
        }

        private void editButton_Click(object sender, EventArgs e)
        {
            // Runs only for exactly one selected item whose Tag holds a user.
            if (listViewUsers.SelectedItems.Count == 1 && (listViewUsers.SelectedItems[0].Tag is Entities.User))
            {                
                new EditSelectedUser(session, 
                    (Entities.User)listViewUsers.SelectedItems[0].Tag,
                    displayedGroups).ShowDialog();
                // Relisted whatever the dialog returns, because the dialog worked on the very
                // entity that the list shows.
                ListUsers(); 
            }
        }

        private void listViewUsers_DoubleClick(object sender, EventArgs e)
        {
            editButton_Click(sender, e);
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            Entities.User newUser = new Entities.User();
            // The new entity joins the in-memory list only when the dialog returns OK.
            if (new EditSelectedUser(session, newUser, displayedGroups).ShowDialog() == DialogResult.OK)            
            {                
                listOfUsers.Add(newUser);
            }
            ListUsers();
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            if (listViewUsers.SelectedItems.Count == 1 && (listViewUsers.SelectedItems[0].Tag is Entities.User))
            {                
                // The user is reloaded by Id through the session before deletion. The flush sends
                // the delete at once, and the list entry is then removed by reference.
                Entities.User user = session.Get<Entities.User>((listViewUsers.SelectedItems[0].Tag as Entities.User).Id);
                session.Delete(user);
                session.Flush();
                listOfUsers.Remove(listViewUsers.SelectedItems[0].Tag as Entities.User);
                ListUsers();
            }
        }

        private void copyFromRemoteButton_Click(object sender, EventArgs e)
        {
            // Both the remote and the local settings must exist with a connection string before
            // anything is touched.
            if (CurrentUser.RemoteUsersDB == null || string.IsNullOrEmpty(CurrentUser.RemoteUsersDB.ConnectionString) || CurrentUser.LocalUsersDB == null
                || string.IsNullOrEmpty(CurrentUser.LocalUsersDB.ConnectionString))
            {
                MessageBox.Show(Resources.Strings.No_remote_database_of_users, Resources.Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Anything but Yes cancels before any database work.
            if (MessageBox.Show(Resources.Strings.Are_you_sure, Resources.Strings.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
            {
                return;
            }
            ITransaction transaction = null;            
            ISession remoteSession = null, localSession = null;
            try
            {
                // Remote users and groups are read first because the DB settings are switched to
                // the local database afterwards. DB ends pointed at the local database, also when
                // the copy fails.
                DB.DbType = CurrentUser.RemoteUsersDB.DbType;
                DB.ConnectionString = CurrentUser.RemoteUsersDB.ConnectionString;
                remoteSession = DB.CreateSession();
                IList<Entities.User> remoteUsers = remoteSession.QueryOver<Entities.User>().List();
                IList<Entities.Group> remoteGroups = remoteSession.QueryOver<Entities.Group>().List();

                DB.DbType = CurrentUser.LocalUsersDB.DbType;
                DB.ConnectionString = CurrentUser.LocalUsersDB.ConnectionString;
                localSession = DB.CreateSession();
                // The transaction starts before the deletes, so the deletes and the inserts are
                // committed or rolled back together.
                transaction = localSession.BeginTransaction();

                IList<Entities.User> allLocalUSers = localSession.QueryOver<Entities.User>().List();
                
                // Local users are deleted before local groups.
                foreach (Entities.User user in allLocalUSers)
                    localSession.Delete(user);

                IList<Entities.Group> allLocalGroups = localSession.QueryOver<Entities.Group>().List();
                
                foreach (Entities.Group group in allLocalGroups)
                    localSession.Delete(group);

                IList<Entities.User> newLocalUsers = new List<Entities.User>();
                IList<Entities.Group> newLocalGroups = new List<Entities.Group>();

                foreach (Entities.User remoteUser in remoteUsers)
                {
                    // Each remote user is cloned and given new Group objects built only from the
                    // GID of each remote group, so the saved rows hold no entities of the remote
                    // session.
                    Entities.User newLocalUser = (Entities.User)remoteUser.Clone();
                    newLocalUsers.Add(newLocalUser);
                    foreach (Entities.Group remoteGroup in remoteUser.Groups)
                    {
                        Entities.Group newLocalGroup = new Entities.Group(remoteGroup.GID);
                        newLocalUser.AddGroup(newLocalGroup);
                    }
                    localSession.SaveOrUpdate(newLocalUser);
                }
                // After the commit, the local session is flushed and closed, and then the remote
                // session is closed.
                transaction.Commit();

                localSession.Flush();
                localSession.Close();
                remoteSession.Close();
                // The in-memory list is replaced by the copied users, and the message reports the
                // number of remote users read.
                listOfUsers = newLocalUsers;
                ListUsers();
                MessageBox.Show(string.Format(Resources.Strings.N_users_copied, remoteUsers.Count), Resources.Strings.Confirmation, MessageBoxButtons.OK, MessageBoxIcon.Information);               
            }
            catch (Exception)
            {
                // The DB settings are pointed back at the local database. The transaction is
                // rolled back if it was begun, and any open session is closed.
                DB.DbType = CurrentUser.LocalUsersDB.DbType;
                DB.ConnectionString = CurrentUser.LocalUsersDB.ConnectionString;
                if (transaction != null) transaction.Rollback(); 
                if (localSession != null && localSession.IsOpen) localSession.Close();
                if (remoteSession != null && remoteSession.IsOpen) remoteSession.Close();
                MessageBox.Show(Resources.Strings.Copying_remote_users_failed, Resources.Strings.Confirmation, MessageBoxButtons.OK, MessageBoxIcon.Information);               
            }
        }
        
    }
}
