/*
 * Popup contract: initialize, show hex text or bytes under a parent control, return a string.
 */
using System.Windows.Forms;

namespace LordaNix.popup
{
    public interface IPopup
    {
        void Initialize();

        void ShowThisHex(string hexData, Control parent);

        void ShowThisBinary(byte[] data, Control parent);

        string DoneThis();
    }
}
