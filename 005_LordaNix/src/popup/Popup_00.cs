/*
 * Returns YArray.AtItem's value at index 2 of the buffer as the status.
 */
using static PC_Update.tools.YTool;

namespace LordaNix.popup
{
    public class Popup_00
    {
        public static int GetStatus(byte[] buffer)
        {
            return YArray.AtItem(buffer, 2);
        }
    }
}
