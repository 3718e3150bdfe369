/*
 * Lists test profiles from the database in an editable list view and stores the add, copy, import,
 * edit, remove and reorder actions made through the hosting dialog. Initialize opens a session,
 * builds the columns and loads the profiles ordered by ItemNr, and every later database step
 * reuses that one session. Add, copy and import each open a profile dialog and save the new
 * profile in its own transaction. Edit saves and then reloads the whole list, while removal and OK
 * delete queued profiles and renumber the rest. Export and compare write or read one profile
 * through a user-chosen UTF-8 file.
 */
using Common;
using Common.Forms;
using NHibernate;
using NHibernate.Criterion;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using MELSAVIA.Resources;
using MELSAVIA.UI.Shared;
using CurrentUser = Users.CurrentUser;

namespace MELSAVIA.UI.Bench.TestProfiles
{
	/// <summary>
	/// Rows are bound to Profile entities through each ListViewItem's Tag, which the edit, copy,
	/// export and compare handlers read back from SelectedItems[0].
	/// </summary>
	public class TestProfilesCtrl : BaseWithListViewEx<Config.Entities.Profile>, ITabWithListViewEx
	{
		private static readonly log4net.ILog log =
			log4net.LogManager.GetLogger(typeof(TestProfilesCtrl));

		/// <summary>
		/// Indexes match the order in which Initialize adds the columns, and ColumnsCount comes
		/// last, so it equals the column count (4) and sizes the editors array.
		/// </summary>
		private enum Column { ItemNr = 0, Name = 1, Description = 2, More = 3, ColumnsCount };
		private readonly int columnsCount = (int) Column.ColumnsCount;

		private TestProfilesDlg parent;
		private Control parentControl;
		private Control[] editors = null;
		/// <summary>
		/// Stays null until Initialize runs with a hosting parent, and ReloadAndRedrawAll does
		/// nothing while it is null.
		/// </summary>
		private ISession session;

		public TestProfilesCtrl()
		{
			session = null;
		}


		//- ITabWithListViewEx interface --------------------------------

		public void Initialize(TestProfilesDlg parent, Control parentControl)
		{
			// If this control has not been placed in a container yet, nothing is set up: no
			// session, no handlers and no columns.
			if (Parent == null)
			{
				return;
			}
			this.session = DB.CreateSession(DBKind.Miralor);
			this.parent = parent;
			this.parentControl = parentControl;

			SubItemClicked += new SubItemEventHandler(listViewEx_SubItemClicked);
			SubItemEndEditing += new SubItemEndEditingEventHandler(listViewEx_SubItemEndEditing);

			// Set up the column headers
			LocalSettings ls = Program.LocalSettings;
			// Each width comes from saved settings when enough widths were stored, otherwise from
			// a default scaled by the dialog DPI; with parent.Dpi twice Constants.Dpi100pct, the
			// number column gets 60.
			Columns.Add(Strings.Nr,
				ls.ProfilesColumnCount > 0 ?
					ls.ProfilesColumnWidths[0] :
					30 * parent.Dpi / Constants.Dpi100pct);
			Columns.Add(Strings.Name,
				ls.ProfilesColumnCount > 1 ?
					ls.ProfilesColumnWidths[1] :
					100 * parent.Dpi / Constants.Dpi100pct);
			Columns.Add(Strings.DescriptionColHdr,
				ls.ProfilesColumnCount > 2 ?
					ls.ProfilesColumnWidths[2] :
					300 * parent.Dpi / Constants.Dpi100pct);
			Columns.Add(Strings.More,
				ls.ProfilesColumnCount > 3 ?
					ls.ProfilesColumnWidths[3] :
					300 * parent.Dpi / Constants.Dpi100pct);
			editors = new Control[columnsCount];
			editors[(int) Column.ItemNr] = new TextBox();
			editors[(int)Column.Name] = new TextBox();
			editors[(int)Column.Description] = new TextBox();
			editors[(int) Column.More] = null;
			// Editors start hidden and are added to the dialog's controls, and the null slot for
			// the More column is skipped.
			for (int i = 0; i < editors.Length; ++i)
			{
				if (editors[i] != null)
				{
					editors[i].Visible = false;
					parent.Controls.Add(editors[i]);
				}
			}

			// Fill Profiles list
			ReloadAndRedrawAll();
		}

		private void ReloadAndRedrawAll()
		{
			if (session == null)
			{
				return;
			}

			try
			{
				// Ordering by ItemNr shows the profiles in their saved order, which OkBtnClicked
				// and RemoveSelected rewrite as 0, 1, 2 and so on.
				MyItems = session.QueryOver<Config.Entities.Profile>()
					.OrderBy(x => x.ItemNr).Asc
					.List();
			}
			catch (Exception ex)
			{
				log.ErrorFormat("Loading Profiles from DB failed: {0}",
					ex.Message);
				// On a load failure the item list becomes empty and the view is not redrawn, so
				// any rows already on screen stay there.
				MyItems = new List<Config.Entities.Profile>();
				return;
			}
			RedrawAll();
		}

		private void listViewEx_SubItemClicked(object sender, SubItemEventArgs e)
		{
		}

		private void listViewEx_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
		{
		}

		/// <summary>
		/// Deletes every queued removal and renumbers the remaining profiles in one transaction, so
		/// a failure rolls back both and shows a warning. Column widths are saved and the main
		/// window's procedure combo box is reloaded even when this save fails.
		/// </summary>
		public void OkBtnClicked()
		{
			base.OkBtnClicked();

			using (ITransaction transaction = session.BeginTransaction())
			{
				try
				{
					/* Delete all removed profiles from DB */
					foreach (Config.Entities.Profile p in ToBeRemovedItems)
					{
						session.Delete(p);
					}
					ToBeRemovedItems.Clear();

					int i = 0;
					foreach (Config.Entities.Profile p in MyItems)
					{
						// ItemNr follows the current list order: if moves leave A, C, B, they are
						// stored as 0, 1, 2.
						p.ItemNr = i++;
						session.SaveOrUpdate(p);
					}

					transaction.Commit();
					session.Flush();
				}
				catch (Exception ex)
				{
					transaction.Rollback();
					log.ErrorFormat("Cannot save changes to DB: {0}", ex.Message);
					MessageBox.Show(Strings.Cannot_save_changes, Strings.Error,
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}

			SaveUISettings();

			Program.MainWnd.ReloadProcedureComboBoxItems();
		}

		private void SaveUISettings()
		{
			LocalSettings ls = Program.LocalSettings;
			bool changed = false;
			// A different column count counts as a change without comparing widths, which also
			// avoids indexing past the end of the stored widths array.
			if (Columns.Count != ls.ProfilesColumnCount)
			{
				changed = true;
			}
			else
			{
				for (int i = 0; i < Columns.Count; ++i)
				{
					if (Columns[i].Width != ls.ProfilesColumnWidths[i])
					{
						changed = true;
						break;
					}
				}
			}
			if (changed)
			{
				ls.ProfilesColumnWidths = new int[Columns.Count];
				for (int i = 0; i < Columns.Count; ++i)
				{
					ls.ProfilesColumnWidths[i] = Columns[i].Width;
				}
				// Settings are written only when the count or at least one width differs from what
				// is stored.
				ls.Save();
			}
		}


		//- BaseWith...EditAddDelChgMove interface --------------------------------

		public void AddOne()
		{
			// Tries New_profile_name followed by 1, 2, and so on until no profile has that name,
			// ignoring case; if suffixes 1 and 2 are taken, the name ends in 3. Here found is true
			// when no match exists.
			int count = 1;
			string newName;
			while (true)
			{
				newName = Strings.New_profile_name + count.ToString();

				bool found = true;
				foreach (Config.Entities.Profile p in MyItems)
				{
					if (p.Name.ToLower().Equals(newName.ToLower()))
					{
						found = false;
					}
				}
				if (found)
				{
					break;
				}
				else
				{
					count++;
				}
			}

			// Numbered MyItems.Count, so it is placed after the last profile.
			Config.Entities.Profile newProfile = new Config.Entities.Profile(newName, MyItems.Count);
			newProfile.CreationUser = CurrentUser.UserName();
			newProfile.CreationTime = DateTime.Now;

			TestProfileDlg dlg = new TestProfileDlg(
										newProfile,
										GetUsedNames(false),
										true,
										parent);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				parent.Unlock();
				using (ITransaction transaction = session.BeginTransaction())
				{
					try
					{
						newProfile.LastChgUser = CurrentUser.UserName();
						newProfile.LastChgTime = DateTime.Now;

						// The profile joins the list before it is saved, so the catch below can
						// take it out again and redraw the view.
						AddOne(newProfile);
						session.SaveOrUpdate(newProfile);
						transaction.Commit();

						MessageBox.Show(string.Format(Strings.Profile_0_added, newProfile.Name), Strings.Confirmation,
										MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					catch (Exception ex)
					{
						transaction.Rollback();
						log.ErrorFormat("Exception when saving Profile '{0}' : {1}",
							newProfile.Name, ex.Message);
						MyItems.Remove(newProfile);
						RedrawAll();
						MessageBox.Show(Strings.Cannot_save_changes, Strings.Error,
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
		}

		public void RemoveSelected()
		{
			// After confirmation the removal is written at once instead of waiting for OK: queued
			// deletions and the renumbering of the survivors share one transaction, as in
			// OkBtnClicked.
			if (MessageBox.Show(
					Strings.Do_you_want_to_delete_the_procedure,
					Strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question)
				== DialogResult.Yes)
			{
				// When the base removal reports success, the dialog disables Remove, Up and Down
				// through the None position.
				if (base.RemoveSelected())
				{
					if (parent != null)
					{
						parent.UpdateButtonStates(SharedButtons.SelectedItemPos.None);
					}
				}

				using (ITransaction transaction = session.BeginTransaction())
				{
					try
					{
						/* Delete all removed profiles from DB */
						foreach (Config.Entities.Profile p in ToBeRemovedItems)
						{
							session.Delete(p);
						}
						ToBeRemovedItems.Clear();

						int i = 0;
						foreach (Config.Entities.Profile p in MyItems)
						{
							p.ItemNr = i++;
							session.SaveOrUpdate(p);
						}

						transaction.Commit();
						session.Flush();
					}
					catch (Exception ex)
					{
						transaction.Rollback();
						log.ErrorFormat("Cannot save changes to DB: {0}", ex.Message);
						MessageBox.Show(Strings.Cannot_save_changes, Strings.Error,
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
		}

		public void editButton_Click(object sender, EventArgs e)
		{
			if (SelectedItems.Count != 1) return;

			Config.Entities.Profile profile = SelectedItems[0].Tag as Config.Entities.Profile;
			IList<string> usedNames = GetUsedNames(false);
			// The profile's own name, in lower case, is removed from the names passed to the
			// dialog, so keeping the current name is not listed as taken.
			usedNames.Remove(profile.Name.ToLower());
			TestProfileDlg dlg = new TestProfileDlg(profile, usedNames,
					false, parent);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				parent.Unlock();

				// Update Profile

				using (ITransaction transaction = session.BeginTransaction())
				{
					try
					{
						profile.LastChgUser = CurrentUser.UserName();
						profile.LastChgTime = DateTime.Now;
						session.SaveOrUpdate(profile);
						session.Flush();

						transaction.Commit();
						MessageBox.Show(string.Format(Strings.Profile_0_modified,
							string.Format(" {0}  '{1}' ", profile.ItemNr + 1, profile.Name)),
							Strings.Confirmation, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					catch (Exception    ex)
					{
						log.ErrorFormat("Exception when saving Profile '{0}' : {1}",
							profile.Name, ex.Message);
						transaction.Rollback();
						// Clearing the session drops everything it tracks, including the failed
						// changes, before the list is reloaded.
						session.Clear();
					}
				}
			}

			// Runs whether the dialog was confirmed or not and whether the save worked, replacing
			// the in-memory list with what is stored in the database.
			ReloadAndRedrawAll();
		}

		public void copyButton_Click(object sender, EventArgs e)
		{
			if (SelectedItems.Count != 1) return;

			Config.Entities.Profile oldProfile = (Config.Entities.Profile) SelectedItems[0].Tag;
			// The copy gets the original's name plus a copy suffix and is numbered to go after the
			// last profile.
			Config.Entities.Profile newProfile = oldProfile.Clone();
			newProfile.Name = oldProfile.Name + Strings.New_name_copy;
			newProfile.ItemNr = MyItems.Count;
			newProfile.CreationUser = CurrentUser.UserName();
			newProfile.CreationTime = DateTime.Now;

			TestProfileDlg dlg = new TestProfileDlg(
										newProfile,
										GetUsedNames(false),
										true,
										parent);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				parent.Unlock();
				using (ITransaction transaction = session.BeginTransaction())
				{
					try
					{
						newProfile.LastChgUser = CurrentUser.UserName();
						newProfile.LastChgTime = DateTime.Now;

						AddOne(newProfile);
						session.SaveOrUpdate(newProfile);
						transaction.Commit();

						MessageBox.Show(string.Format(Strings.Procedure_0_added, newProfile.Name), Strings.Confirmation,
										MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					catch (Exception ex)
					{
						transaction.Rollback();
						log.ErrorFormat("Exception when saving Profile '{0}' : {1}",
							newProfile.Name, ex.Message);
						MyItems.Remove(newProfile);
						RedrawAll();
						MessageBox.Show(Strings.Cannot_save_changes, Strings.Error,
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
		}

		public void exportButton_Click(object sender, EventArgs e)
		{
			if (SelectedItems.Count != 1 )
			{
				return;
			}

			Config.Entities.Profile selectedProfile = (Config.Entities.Profile) SelectedItems[0].Tag;
			SaveFileDialog dialog = new SaveFileDialog();
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				// The chosen file is overwritten, since append is false, and the profile's Export
				// writes to it as UTF-8.
				selectedProfile.Export(new StreamWriter(dialog.FileName, false, Encoding.UTF8));
			}

		}

		public void importButton_Click(object sender, EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			if (dialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			// The imported profile gets an " imported" suffix and is numbered after the last
			// profile before the user confirms it in the dialog.
			Config.Entities.Profile newProfile = Config.Entities.Profile.Import(new StreamReader(dialog.FileName, Encoding.UTF8));
			newProfile.Name = newProfile.Name + " imported";
			newProfile.ItemNr = MyItems.Count;
			newProfile.CreationUser = CurrentUser.UserName();
			newProfile.CreationTime = DateTime.Now;

			TestProfileDlg dlg = new TestProfileDlg(newProfile, GetUsedNames(false), true, parent);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				parent.Unlock();
				using (ITransaction transaction = session.BeginTransaction())
				{
					newProfile.LastChgUser = CurrentUser.UserName();
					newProfile.LastChgTime = DateTime.Now;

					AddOne(newProfile);
					session.SaveOrUpdate(newProfile);
					transaction.Commit();

					MessageBox.Show(string.Format(Strings.Procedure_0_added, newProfile.Name), Strings.Confirmation,
									MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}

		public void compareButton_Click(object sender, EventArgs e)
		{
			if (SelectedItems.Count != 1)
				return;

			Config.Entities.Profile selectedProfile = (Config.Entities.Profile)SelectedItems[0].Tag;
			OpenFileDialog dialog = new OpenFileDialog();
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				// A null or empty result from Compare means the file matches the profile.
				string difference = selectedProfile.Compare(new StreamReader(dialog.FileName, Encoding.UTF8));
				if (!string.IsNullOrEmpty(difference))
				{
					MessageBox.Show(difference, "Differences", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					MessageBox.Show("No differences found", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}

		}

		/// <summary>
		/// Profiles need no warnings before saving, so this always returns an empty string.
		/// </summary>
		public string GetWarningsBeforeSaving(ref Dictionary<string, string> renmInfo)
		{
			return string.Empty;
		}

		public void UpdateRelatedItems(Dictionary<string, string> renameInfo)
		{
		}

		#region BaseWithButtonLogic

		public override void DrawOne(object myItem)
		{
			Config.Entities.Profile profile = (Config.Entities.Profile)myItem;
			StringBuilder testBuilder = new StringBuilder();
			// ", " follows every test name, including the last: tests T1 and T2 give "T1, T2, ".
			foreach (Config.Entities.PTest ptest in profile.Tests)
			{
				testBuilder.Append(ptest.Name);
				testBuilder.Append(", ");
			}
			// The shown number is ItemNr + 1, so the first profile appears as 1.
			ListViewItem lvi = new ListViewItem((profile.ItemNr + 1).ToString());
			lvi.SubItems.Add(profile.Name);
			lvi.SubItems.Add(profile.Description);
			lvi.SubItems.Add(testBuilder.ToString());
			lvi.Tag = profile;
			Items.Add(lvi);
		}

		#endregion
	}
}
