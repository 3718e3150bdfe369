/*
 * Single callback passing the selected item's position for button updates.
 */
namespace MELSAVIA.UI.Shared
{
    internal interface IParentOfListViewEx
    {
        void UpdateButtonStates(SharedButtons.SelectedItemPos selectedItemPos);
    }
}
