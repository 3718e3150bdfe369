/*
 * A generic details-view list control that shows the list MyItems one row per item and lets the
 * user add, remove and reorder rows. Subclasses fill in DrawOne, which appends the row for an
 * item, and UpdateOne, which copies row edits back into the item. Each row's Tag must hold its
 * item, and row i must show MyItems[i], because selection indices are used directly on MyItems.
 * Items that implement IHasItemNr are renumbered on removal and on moves, and removed items that
 * already have an Id are kept in ToBeRemovedItems. The first FixedRowsCount rows cannot be
 * removed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common;
using Common.Forms;
using MELSAVIA.Rig;
using System.Collections;
using Config.Entities;
using System.Net.NetworkInformation;
using Dirichlet.Numerics;
using System.Timers;
using MELSAVIA.UiBridge;
using Config;
using NHibernate.Util;

namespace MELSAVIA.UI.Shared
{
    public class BaseWithListViewEx<MyItem>: ListViewEx
    {
        /// <summary>
        /// Not created here; it must be assigned before RedrawAll, AddOne, RemoveSelected or the
        /// move methods are called.
        /// </summary>
        public IList<MyItem> MyItems; // the source
        /// <summary>
        /// Rows with index 0 to FixedRowsCount-1 are the protected ones; with a count of 1, only
        /// row 0 is protected.
        /// </summary>
        public int FixedRowsCount; // rows above this count are fixed and cannot be deleted
        public IList<MyItem> ToBeRemovedItems; // to be removed on Save to DB

        private bool unlocked; // unlocked for Edit

        public bool Unlocked { get { return unlocked; } }

        public BaseWithListViewEx()
            : base()
        {
            ToBeRemovedItems = new List<MyItem>();

            this.SuspendLayout();
            // 
            // baseWithListViewEx
            // 
            this.AllowColumnReorder = false;
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DoubleClickActivation = false;
            this.FullRowSelect = true;
            this.GridLines = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "baseWithListViewEx";
            this.Size = new System.Drawing.Size(150, 150);
            this.TabIndex = 0;
            this.UseCompatibleStateImageBehavior = false;
            this.View = System.Windows.Forms.View.Details;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Sets the edit flag and, if exactly one row is selected, gives the list focus and scrolls
        /// that row into view.
        /// </summary>
        public void Unlock()
        {
            this.unlocked = true;
            if (this.SelectedItems.Count == 1)
            {
                int idx = this.SelectedIndices[0];
                this.Focus();
                this.Items[idx].Selected = true;
                this.Items[idx].EnsureVisible();
            }
        }

        /// <summary>
        /// Rebuilds every row from MyItems in list order so that row indices match list indices
        /// again; selection is lost, so callers select a row again afterwards.
        /// </summary>
        protected void RedrawAll()
        {
            this.Items.Clear();
            foreach (MyItem procInfo in MyItems)
            {
                DrawOne(procInfo);
            }
        }

        public virtual void DrawOne(object myItem)
        {
        }

        /// <summary>
        /// Writes row edits back only when the row count equals the item count; otherwise it
        /// silently does nothing. Each row's Tag is cast to MyItem.
        /// </summary>
        private void UpdateAll()
        {
            if (MyItems == null || MyItems.Count != this.Items.Count)
            {
                return;
            }

            foreach (ListViewItem lvi in this.Items)
            {
                UpdateOne(lvi, (MyItem)lvi.Tag);
            }
        }

        public virtual void UpdateOne(ListViewItem lvi, object myItem)
        {
        }

        public void OkBtnClicked()
        {
            UpdateAll();
        }

        public void CancelBtnClicked()
        {
        }

        /// <summary>
        /// Assumes DrawOne appends exactly one row at the end, since the last row is then selected
        /// as the new item.
        /// </summary>
        public void AddOne(MyItem myItem)
        {
            MyItems.Add(myItem);
            DrawOne(myItem);
            this.Focus();
            this.SelectedItems.Clear();
            this.Items[this.Items.Count - 1].Selected = true;
            this.Items[this.Items.Count - 1].EnsureVisible();
        }

        /// <summary>
        /// Returns false without changes unless exactly one row is selected.
        /// </summary>
        public bool RemoveSelected()// returns true if the removed item was the last one in the listview
        {
            if (this.SelectedItems.Count != 1)
            {
                return false;
            }

            // Pending row edits are saved into the items first, because RedrawAll below rebuilds
            // every row from MyItems.
            UpdateAll();

            int idx = this.SelectedIndices[0];
            if (idx < FixedRowsCount)
            {
                return false;
            }

            MyItem procInfo = (MyItem)this.SelectedItems[0].Tag;
            // Items with Id 0 are dropped only in memory; the rest are queued so they can be
            // deleted when saved.
            if (procInfo is IHasItemNr && (((IHasItemNr)procInfo).Id != 0))
            {
                ToBeRemovedItems.Add(procInfo);
            }

            MyItems.RemoveAt(idx);

            // Later items each move up one number. For example, removing index 2 from items
            // numbered 1 to 5 turns the old 4 and 5 into 3 and 4.
            if (procInfo is IHasItemNr)
            {
                for (int i = idx; i < MyItems.Count; i++)
                {
                    ((MyItems[i] as IHasItemNr)).ItemNr -= 1;
                }
            }
            RedrawAll();

            // If a row now sits at the old index, it is selected; true means the removed row was
            // the last one.
            if (idx < this.Items.Count)
            {
                this.Focus();
                this.Items[idx].Selected = true;
                this.Items[idx].EnsureVisible();
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Swaps the selected item with the one above, exchanging their ItemNr values; the items
        /// are expected to implement IHasItemNr.
        /// </summary>
        public void MoveUpSelected()
        {
            if (this.SelectedItems.Count != 1)
            {
                return;
            }

            int idx = this.SelectedIndices[0];
            // With FixedRowsCount 1, row 1 cannot move up, so no movable row ever swaps into the
            // fixed area.
            if (idx <= FixedRowsCount || idx >= this.MyItems.Count) // because of the first fixed line
            {
                return;
            }

            UpdateAll();

            MyItem p1 = (MyItem)this.Items[idx - 1].Tag;
            MyItem p2 = (MyItem)this.Items[idx].Tag;
            ((p1 as IHasItemNr)).ItemNr += 1;
            ((p2 as IHasItemNr)).ItemNr -= 1;

            // Taking the selected item out and putting it back one place earlier swaps it with its
            // upper neighbour.
            this.MyItems.RemoveAt(idx);
            this.MyItems.Insert(idx - 1, p2);

            this.RedrawAll();
            this.Focus();
            this.Items[idx - 1].Selected = true;
            this.Items[idx - 1].EnsureVisible();
        }

        /// <summary>
        /// Swaps the selected item with the one below, so the last item never moves down. Unlike
        /// MoveUpSelected, the row at index FixedRowsCount may move here.
        /// </summary>
        public void MoveDownSelected()
        {
            if (this.SelectedItems.Count != 1)
            {
                return;
            }

            int idx = this.SelectedIndices[0];
            if (idx < FixedRowsCount || idx >= this.MyItems.Count - 1) // because of the exit line
            {
                return;
            }

            UpdateAll();

            MyItem p1 = (MyItem)this.Items[idx].Tag;
            MyItem p2 = (MyItem)this.Items[idx + 1].Tag;
            ((p1 as IHasItemNr)).ItemNr += 1;
            ((p2 as IHasItemNr)).ItemNr -= 1;

            // Taking the lower neighbour out and inserting it at idx performs the same swap; the
            // selection then follows the moved item to idx + 1.
            this.MyItems.RemoveAt(idx + 1);
            this.MyItems.Insert(idx, p2);

            this.RedrawAll();
            this.Focus();
            this.Items[idx + 1].Selected = true;
            this.Items[idx + 1].EnsureVisible();
        }

        /// <summary>
        /// Collects the names of the items that implement IHasName, lowercased when caseSensitive
        /// is false. Duplicates are kept, and the list is empty when MyItems is null.
        /// </summary>
        public IList<string> GetUsedNames(bool caseSensitive = true)
        {
            IList<string> usedNames = new List<string>();
            if (this.MyItems != null)
            {
                if (caseSensitive)
                {
                    foreach (MyItem curItem in this.MyItems)
                    {
                        if (curItem is IHasName)
                        {
                            usedNames.Add((curItem as IHasName).Name);
                        }
                    }
                }
                else
                {
                    foreach (MyItem curItem in this.MyItems)
                    {
                        if (curItem is IHasName)
                        {
                            usedNames.Add((curItem as IHasName).Name.ToLower());
                        }
                    }
                }
            }
            return usedNames;
        }
    }
}
