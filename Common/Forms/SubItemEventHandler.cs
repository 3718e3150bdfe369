/*
 * Signature of handlers that receive a ListViewEx cell as its row item and sub-item index.
 */
namespace Common.Forms
{
    public delegate void SubItemEventHandler(object sender, SubItemEventArgs e);
}
