using System.Windows.Forms;

namespace Common.Forms
{
    /// <summary>
    /// The end of editing a ListViewEx cell. DisplayText is the text the cell gets; a handler may
    /// change it, and set Cancel to reject the edit.
    /// </summary>
    public class SubItemEndEditingEventArgs : SubItemEventArgs
    {
        public string DisplayText { get; set; }

        public bool Cancel { get; set; }

        public SubItemEndEditingEventArgs(ListViewItem item, int subItem, string displayText, bool cancel)
            : base(item, subItem)
        {
            DisplayText = displayText;
            Cancel = cancel;
        }
    }
}
