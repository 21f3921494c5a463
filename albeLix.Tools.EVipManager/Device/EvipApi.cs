/*
 * Declares a delegate that takes a message string and returns a WinForms DialogResult.
 */
using System.Windows.Forms;

namespace albeLix.Tools.EVipManager.Device
{
    public delegate DialogResult SetUserInfo(string MsgInfo);
}
