/*
 * Editable item: name, embedded control and printed text; Validate returns its message through
 * out.
 */
using System.Windows.Forms;

namespace MELSAVIA.UI.Item
{
    public interface IEditItem
    {
        string Name();
        Control EmbeddedControl();
        string Print();
        void Update(string strValue);
        bool Validate(string strValue, out string message);
    }
}
