/*
 * List tab contract covering item editing, OK and Cancel; renameInfo passes by ref, so the
 * dictionary itself may be replaced.
 */
using System.Collections.Generic;

namespace MELSAVIA.UI.Shared
{
    internal interface ITabWithListViewEx
    {
        void Unlock();
        void OkBtnClicked();
        void CancelBtnClicked();
        void AddOne();
        void RemoveSelected();
        void MoveUpSelected();
        void MoveDownSelected();
        string GetWarningsBeforeSaving(ref Dictionary<string, string> renameInfo);
        void UpdateRelatedItems(Dictionary<string, string> renameInfo);
    }
}
