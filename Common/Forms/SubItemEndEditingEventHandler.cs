/*
 * Signature of handlers called when editing a ListViewEx cell ends, receiving the proposed text
 * and a cancel flag.
 */
namespace Common.Forms
{
    public delegate void SubItemEndEditingEventHandler(object sender, SubItemEndEditingEventArgs e);
}
