/*
 * Hosts the profile list control next to a shared button panel and routes the panel's events to
 * it. The constructor reads the screen DPI before the designer builds the controls. Load restores
 * the saved window geometry and then initializes the list control, whose default column widths
 * depend on that DPI. On closing, DialogResult decides whether the list control's changes are
 * committed or discarded, and each close path stores the window geometry.
 */
using Common;
using Common.Forms;
using System;
using System.Drawing;
using System.Windows.Forms;
using MELSAVIA.Resources;
using MELSAVIA.UI.Shared;
using CurrentUser = Users.CurrentUser;

namespace MELSAVIA.UI.Bench.TestProfiles
{
	public partial class TestProfilesDlg : Form
	{
		private static readonly log4net.ILog log =
			log4net.LogManager.GetLogger(typeof(TestProfilesDlg));

		/// <summary>
		/// Horizontal DPI of this form's graphics, which the list control uses to scale its default
		/// column widths.
		/// </summary>
		public readonly int Dpi;

		public TestProfilesDlg()
		{
			Dpi= (int) CreateGraphics().DpiX;
			InitializeComponent();

			sharedButtons.ParentForm = this;
			sharedButtons.RequiredGroupMembership = new GID[] { GID.Admin };
			sharedButtons.OptionalButtons = SharedButtons.Buttons.Add    |
											SharedButtons.Buttons.Remove |
			                                SharedButtons.Buttons.Up     |
			                                SharedButtons.Buttons.Down   |
			                                SharedButtons.Buttons.Edit   |
			                                SharedButtons.Buttons.Copy   |
			                                SharedButtons.Buttons.Export |
			                                SharedButtons.Buttons.Import |
			                                SharedButtons.Buttons.Compare;

			sharedButtons.Unlocked      += new EventHandler(Unlocked);
			sharedButtons.OKClicked     += new EventHandler(okButton_Click);
			sharedButtons.CancelClicked += new EventHandler(cancelButton_Click);
			sharedButtons.AddClicked    += new EventHandler(addButton_Click);
			sharedButtons.RemoveClicked += new EventHandler(removeButton_Click);
			sharedButtons.UpClicked     += new EventHandler(upButton_Click);
			sharedButtons.DownClicked   += new EventHandler(downButton_Click);
			// Edit, copy, export, import and compare go straight to the list control, while add,
			// remove, up and down pass through handlers in this form.
			sharedButtons.EditClicked   += new EventHandler(testProfilesCtrl.editButton_Click);
			sharedButtons.CopyClicked   += new EventHandler(testProfilesCtrl.copyButton_Click);
			sharedButtons.ExportClicked += new EventHandler(testProfilesCtrl.exportButton_Click);
			sharedButtons.ImportClicked += new EventHandler(testProfilesCtrl.importButton_Click);
			sharedButtons.CompareClicked += new EventHandler(testProfilesCtrl.compareButton_Click);
		}

		#region General Dialog handling

		private void TestProfilesDlg_Load(object sender, EventArgs e)
		{
			LoadUISettings();
			Text = Strings.Test_profiles;
			// Initialize needs this form, so it runs on Load, after the constructor has set Dpi.
			testProfilesCtrl.Initialize(this, splitContainer.Panel1);
		}

		/// <summary>
		/// Called by the list control after a profile dialog is confirmed, and unlocks both the
		/// buttons and the list.
		/// </summary>
		public void Unlock()
		{
			sharedButtons.UnlockButtons();
			testProfilesCtrl.Unlock();
		}

		#endregion


		#region SharedButtons Event Handler

		private void Unlocked(object sender, EventArgs e)
		{
			testProfilesCtrl.Unlock();
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			// Null event args make the closed handler take its OK branch whatever DialogResult
			// holds, so changes are committed before closing. DialogResult is then set to OK, so
			// the FormClosed raised by Close takes the OK branch as well.
			TestProfilesDlg_FormClosed(sender, null);
			this.DialogResult = DialogResult.OK;
			Close();
		}

		private void TestProfilesDlg_FormClosed(object sender, FormClosedEventArgs e)
		{
			// A close with any DialogResult other than OK, such as one from the window's close
			// box, cancels pending list changes, and both branches then store the window geometry.
			if (e != null && DialogResult != DialogResult.OK)
				testProfilesCtrl.CancelBtnClicked();
			else
				testProfilesCtrl.OkBtnClicked();
			SaveUISettings();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			testProfilesCtrl.CancelBtnClicked();
			SaveUISettings();
			this.DialogResult = DialogResult.Cancel;
			Close();
		}

		private void SaveUISettings()
		{
			bool maxim = (WindowState == FormWindowState.Maximized);
			// When the form is maximized or minimized, RestoreBounds gives the normal-state
			// bounds, so the maximized size is not stored.
			int left = (WindowState == FormWindowState.Normal) ? Location.X : RestoreBounds.Left;
			int top = (WindowState == FormWindowState.Normal) ? Location.Y : RestoreBounds.Top;
			int width = (WindowState == FormWindowState.Normal) ? Size.Width : RestoreBounds.Width;
			int height = (WindowState == FormWindowState.Normal) ? Size.Height : RestoreBounds.Height;

			LocalSettings ls = Program.LocalSettings;
			if (ls != null)
			{
				// Settings are saved only when at least one value changed.
				if ((ls.ProceduresDlgMaximized != maxim) ||
					(ls.ProceduresDlgLeft != left) ||
					(ls.ProceduresDlgTop != top) ||
					(ls.ProceduresDlgWidth != width) ||
					(ls.ProceduresDlgHeight != height))
				{
					ls.ProceduresDlgMaximized = maxim;
					ls.ProceduresDlgLeft = left;
					ls.ProceduresDlgTop = top;
					ls.ProceduresDlgWidth = width;
					ls.ProceduresDlgHeight = height;
					ls.Save();
				}
			}
		}

		private void LoadUISettings()
		{
			LocalSettings ls = Program.LocalSettings;
			WindowState = ls.ProceduresDlgMaximized ? FormWindowState.Maximized : FormWindowState.Normal;
			// Stored zeros fall back to defaults, so a fresh setup opens at 600 by 500 at position
			// 200, 100.
			Width = ls.ProceduresDlgWidth > 0 ? ls.ProceduresDlgWidth : 600;
			Height = ls.ProceduresDlgHeight > 0 ? ls.ProceduresDlgHeight : 500;
			Left = ls.ProceduresDlgLeft != 0 ? ls.ProceduresDlgLeft : 200;
			Top = ls.ProceduresDlgTop != 0 ? ls.ProceduresDlgTop : 100;
		}


		private void addButton_Click(object sender, EventArgs e)
		{
			testProfilesCtrl.AddOne();
		}

		private void removeButton_Click(object sender, EventArgs e)
		{
			testProfilesCtrl.RemoveSelected();
		}

		private void upButton_Click(object sender, EventArgs e)
		{
			testProfilesCtrl.MoveUpSelected();
		}

		private void downButton_Click(object sender, EventArgs e)
		{
			testProfilesCtrl.MoveDownSelected();
		}

		private void testProfilesCtrl_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Pass on the 2-click to do a Edit.
			testProfilesCtrl.editButton_Click(sender, e);
		}

		/// <summary>
		/// Remove, Up and Down follow the selection. No item or several items selected disables all
		/// three, and a sole item allows only Remove. The first item disables Up, the last disables
		/// Down, and any other item allows all three.
		/// </summary>
		private void SelectedIndexChanged(object sender, EventArgs e)
		{
			ListViewEx proceduresCtrl = sender as ListViewEx;
			if (proceduresCtrl.SelectedItems.Count != 1)
			{
				sharedButtons.DisableButtons(
					  SharedButtons.Buttons.Remove
					| SharedButtons.Buttons.Up
					| SharedButtons.Buttons.Down);
			}
			else
			{
				if (proceduresCtrl.Items.Count == 1)
				{
					sharedButtons.EnableButtons(SharedButtons.Buttons.Remove);
					sharedButtons.DisableButtons(
						  SharedButtons.Buttons.Up
						| SharedButtons.Buttons.Down);
				}
				else
				{
					if (proceduresCtrl.SelectedIndices[0] == 0)
					{
						sharedButtons.EnableButtons(
							  SharedButtons.Buttons.Down
							| SharedButtons.Buttons.Remove);
						sharedButtons.DisableButtons(
							  SharedButtons.Buttons.Up);
					}
					else if (proceduresCtrl.SelectedIndices[0] == proceduresCtrl.Items.Count - 1)
					{
						sharedButtons.EnableButtons(
							  SharedButtons.Buttons.Up
							| SharedButtons.Buttons.Remove);
						sharedButtons.DisableButtons(
							  SharedButtons.Buttons.Down);
					}
					else
					{
						sharedButtons.EnableButtons(
							  SharedButtons.Buttons.Up
							| SharedButtons.Buttons.Down
							| SharedButtons.Buttons.Remove);
					}
				}
			}
		}

		public void UpdateButtonStates(SharedButtons.SelectedItemPos selectedItemPos)
		{
			// Only the None position is handled; any other value leaves the buttons unchanged.
			if (selectedItemPos == SharedButtons.SelectedItemPos.None)
			{
				sharedButtons.DisableButtons(
					  SharedButtons.Buttons.Remove
					| SharedButtons.Buttons.Up
					| SharedButtons.Buttons.Down);
			}
		}

		private void TestProfilesDlg_FormClosing(object sender, FormClosingEventArgs e)
		{
			// When CurrentUser.Restore returns true for this form, the main window is told to
			// update its user.
			if (CurrentUser.Restore(this))
			{
				Program.MainWnd.UpdateUser();
			}
		}

		#endregion
	}
}
