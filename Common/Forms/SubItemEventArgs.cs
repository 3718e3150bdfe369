using System;
using System.Windows.Forms;

namespace Common.Forms
{
    /// <summary>
    /// A cell of a ListViewEx: the item (row) and the index of its sub-item (column).
    /// </summary>
    public class SubItemEventArgs : EventArgs
    {
        public ListViewItem Item { get; private set; }

        public int SubItem { get; private set; }

        public SubItemEventArgs(ListViewItem item, int subItem)
        {
            Item = item;
            SubItem = subItem;
        }
    }
}
