using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace albeLix.Tools.Infrastructure
{
    /// <summary>
    /// 公共函数：本地配置、卡数据加解密、会员余额加解密
    /// </summary>
    public static class Gfunc
    {
        private const string CardKey = "albeLix#Card@Key";
        /// <summary>
        /// The key and IV are derived once, when the type loads. SHA256 gives 32 bytes, the size of
        /// an AES-256 key, and MD5 gives 16 bytes, one AES block, as the IV.
        /// </summary>
        private static readonly byte[] MoneyKey = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("albeLix.Tools.Money"));
        private static readonly byte[] MoneyIV = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("albeLix.Tools.IV"));
        /// <summary>
        /// DES needs exactly 8 key bytes. DESDecrypt uses the same bytes as the IV.
        /// </summary>
        private static readonly byte[] DesKey = Encoding.ASCII.GetBytes("albeLix8");

        private static string ConfigPath
        {
            get { return Application.StartupPath + @"\" + AppInfo.ConfigFile; }
        }

        public static string GetConfigValue(string key, string defaultValue)
        {
            return SIXmlEditor.GetXmlNode(ConfigPath, "AppSettings", key, defaultValue);
        }

        public static void SaveConfigValue(string key, string value)
        {
            SIXmlEditor.SetXmlNode(ConfigPath, "AppSettings", key, value);
        }

        /// <summary>
        /// 卡数据加密：可见ASCII字符按位置移位，长度不变，其它字符原样保留
        /// </summary>
        public static string Encrypt(string text)
        {
            return Shift(text, 1);
        }

        public static string Decrypt(string text)
        {
            return Shift(text, -1);
        }

        private static string Shift(string text, int sign)
        {
            if (string.IsNullOrEmpty(text))
                return text ?? "";
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Only the 95 printable ASCII codes are shifted, so the output stays in that range
                // and the length never changes; Decrypt depends on each character keeping its
                // position.
                if (chars[i] < 0x20 || chars[i] > 0x7E)
                    continue;
                // The shift depends on the key character and on the position, so repeated letters
                // encrypt differently.
                int k = CardKey[i % CardKey.Length] + i;
                // The inner % can go negative when decrypting; adding 95 and taking % again keeps
                // the result in 0..94. With offset 33 and k = 100, encrypting gives (33+100)%95 =
                // 38, and decrypting gives (38-100)%95 = -62, then +95 = 33.
                chars[i] = (char)(0x20 + (((chars[i] - 0x20 + sign * k) % 95 + 95) % 95));
            }
            return new string(chars);
        }

        /// <summary>
        /// 会员余额加密，密文为Base64
        /// </summary>
        public static string EncryptMoney(string amount)
        {
            // The invariant culture makes '.' the decimal point whatever the machine culture is.
            // Null or non-numeric input throws.
            decimal value = decimal.Parse(amount.Trim(), CultureInfo.InvariantCulture);
            using (var aes = Aes.Create())
            using (var enc = aes.CreateEncryptor(MoneyKey, MoneyIV))
            {
                // The value is re-written in invariant form before encryption, so "1,000.50" is
                // stored as "1000.50"; trailing zeros survive.
                byte[] data = Encoding.UTF8.GetBytes(value.ToString(CultureInfo.InvariantCulture));
                return Convert.ToBase64String(enc.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>
        /// 会员余额解密，密文无效时抛出异常
        /// </summary>
        public static decimal DecryptMoney(string cipher)
        {
            using (var aes = Aes.Create())
            using (var dec = aes.CreateDecryptor(MoneyKey, MoneyIV))
            {
                // Bad Base64 throws FormatException. A wrong key or altered data fails in
                // TransformFinalBlock.
                byte[] data = Convert.FromBase64String(cipher.Trim());
                string text = Encoding.UTF8.GetString(dec.TransformFinalBlock(data, 0, data.Length));
                return decimal.Parse(text, NumberStyles.Number, CultureInfo.InvariantCulture);
            }
        }

        public static string DESDecrypt(string cipher)
        {
            using (var des = DES.Create())
            using (var dec = des.CreateDecryptor(DesKey, DesKey))
            {
                // Unlike DecryptMoney, the input is not trimmed, so surrounding spaces or newlines
                // make the Base64 invalid.
                byte[] data = Convert.FromBase64String(cipher);
                return Encoding.UTF8.GetString(dec.TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}
