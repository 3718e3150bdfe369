using System;
using System.Drawing;
using System.Windows.Forms;

namespace Common.Forms
{
    /// <summary>
    /// The list view that the parts' dialogs use. Its cells can be edited in place: a click (or a
    /// double click, with DoubleClickActivation) on a cell raises SubItemClicked, whose handler
    /// may call StartEditing to lay an editor control over the cell. Enter or leaving the editor
    /// ends the edit and keeps the text, Escape ends it and keeps the old text; SubItemEndEditing
    /// is raised before the cell gets the text.
    /// </summary>
    public class ListViewEx : ListView
    {
        public event SubItemEventHandler SubItemClicked;

        /// <summary>
        /// A right click on a cell (it starts no editing).
        /// </summary>
        public event SubItemEventHandler SubItemRightClicked;

        public event SubItemEndEditingEventHandler SubItemEndEditing;

        /// <summary>
        /// When true, a double click starts editing a cell; otherwise a single click does.
        /// </summary>
        public bool DoubleClickActivation { get; set; }

        private Control editingControl;
        private ListViewItem editItem;
        private int editSubItem = -1;

        public ListViewEx()
        {
            FullRowSelect = true;
            View = View.Details;
        }

        /// <summary>
        /// Puts the control over the cell, gives it the cell's text and the focus.
        /// </summary>
        public void StartEditing(Control c, ListViewItem item, int subItem)
        {
            if (c == null || item == null || subItem < 0 || subItem >= item.SubItems.Count)
                return;
            if (editingControl != null)
                EndEditing(true);

            Rectangle bounds = GetSubItemBounds(item, subItem);
            if (bounds.X < 0)
            {
                bounds.Width += bounds.X;
                bounds.X = 0;
            }
            if (bounds.Right > ClientSize.Width)
                bounds.Width = ClientSize.Width - bounds.X;

            // The cell is in this list view's client coordinates; the editor is placed in its
            // own parent's.
            Point screen = PointToScreen(bounds.Location);
            Point location = c.Parent != null ? c.Parent.PointToClient(screen) : screen;
            c.Bounds = new Rectangle(location, bounds.Size);
            c.Text = item.SubItems[subItem].Text;
            c.Visible = true;
            c.BringToFront();
            c.Focus();

            editingControl = c;
            editItem = item;
            editSubItem = subItem;
            editingControl.Leave += EditingControl_Leave;
            editingControl.KeyPress += EditingControl_KeyPress;
        }

        private void EndEditing(bool acceptChanges)
        {
            if (editingControl == null)
                return;

            Control c = editingControl;
            ListViewItem item = editItem;
            int subItem = editSubItem;
            editingControl = null;
            editItem = null;
            editSubItem = -1;
            c.Leave -= EditingControl_Leave;
            c.KeyPress -= EditingControl_KeyPress;

            SubItemEndEditingEventArgs e = new SubItemEndEditingEventArgs(item, subItem,
                acceptChanges ? c.Text : item.SubItems[subItem].Text, !acceptChanges);
            SubItemEndEditing?.Invoke(this, e);
            if (subItem < item.SubItems.Count)
                item.SubItems[subItem].Text = e.DisplayText;

            c.Visible = false;
        }

        private void EditingControl_Leave(object sender, EventArgs e)
        {
            EndEditing(true);
        }

        private void EditingControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case (char)(int)Keys.Escape:
                    EndEditing(false);
                    e.Handled = true;
                    break;
                case (char)(int)Keys.Enter:
                    EndEditing(true);
                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// Mono lays the header strip out anew whenever columns or rows are added and, while the
        /// list is hidden (in a tab page not shown), leaves the strip blank and deaf to clicks: it
        /// is laid out again once the list shows.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                BeginUpdate();
                EndUpdate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Right && SubItemRightClicked != null)
            {
                ListViewItem item;
                int subItem = GetSubItemAt(e.Location, out item);
                if (subItem >= 0)
                    SubItemRightClicked(this, new SubItemEventArgs(item, subItem));
                return;
            }
            if (!DoubleClickActivation)
                OnCellClicked(e.Location);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (DoubleClickActivation)
                OnCellClicked(PointToClient(Cursor.Position));
        }

        private void OnCellClicked(Point p)
        {
            ListViewItem item;
            int subItem = GetSubItemAt(p, out item);
            if (subItem >= 0)
                SubItemClicked?.Invoke(this, new SubItemEventArgs(item, subItem));
        }

        /// <summary>
        /// The index of the cell's column within its item, or -1 when the point is on no cell.
        /// </summary>
        private int GetSubItemAt(Point p, out ListViewItem item)
        {
            item = GetItemAt(p.X, p.Y);
            if (item == null)
            {
                // With full row selection off only the first column hits the item.
                foreach (ListViewItem x in Items)
                {
                    if (x.Bounds.Top <= p.Y && p.Y < x.Bounds.Bottom)
                    {
                        item = x;
                        break;
                    }
                }
            }
            if (item == null)
                return -1;
            for (int i = 0; i < item.SubItems.Count && i < Columns.Count; i++)
            {
                Rectangle r = GetSubItemBounds(item, i);
                if (r.Left <= p.X && p.X < r.Right)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// The cell's rectangle, from the columns' widths in their display order.
        /// </summary>
        private Rectangle GetSubItemBounds(ListViewItem item, int subItem)
        {
            Rectangle row = item.GetBounds(ItemBoundsPortion.Entire);
            int x = row.Left;
            int width = 0;
            for (int order = 0; order < Columns.Count; order++)
            {
                ColumnHeader column = null;
                foreach (ColumnHeader h in Columns)
                {
                    if (h.DisplayIndex == order)
                    {
                        column = h;
                        break;
                    }
                }
                if (column == null)
                    break;
                if (column.Index == subItem)
                {
                    width = column.Width;
                    break;
                }
                x += column.Width;
            }
            return new Rectangle(x, row.Top, width, row.Height);
        }
    }
}
