using System.Windows.Forms;

namespace albeLix.Tools.Infrastructure.Com
{
    /// <summary>
    /// 文本框按键过滤，返回true表示拦截该键
    /// </summary>
    public static class KeyPressHelper
    {
        public static bool NumberDotTextbox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control keys such as Backspace always pass. char.IsDigit also admits non-ASCII
            // Unicode digits, unlike the '0'-'9' range below.
            if (char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar))
                return false;
            if (e.KeyChar == '.')
            {
                var box = sender as TextBox;
                // A second dot is blocked only when the sender is a TextBox; from any other sender
                // the dot passes.
                return box != null && box.Text.Contains(".");
            }
            return true;
        }

        public static bool OnlyInputNumberAndLetter_KeyPress(object sender, KeyPressEventArgs e)
        {
            char c = e.KeyChar;
            // Letters are limited to ASCII, so accented and CJK characters are blocked.
            return !(char.IsControl(c) || (c >= '0' && c <= '9') || (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z'));
        }
    }
}
