using System;
using System.Security.Cryptography;
using System.Text;

namespace albeLix.Tools.Infrastructure.WebApi
{
    /// <summary>
    /// 数据服务传输加密：AES-CBC，密文为Base64
    /// </summary>
    public static class SIEntrypt
    {
        /// <summary>
        /// PostData encrypts and GetResponseData decrypts with this key and IV, so both must change
        /// together.
        /// </summary>
        public static string GetSecretKey()
        {
            return "aLbeLiX.t00Ls#Ws";
        }

        public static string GetSecretIV()
        {
            return "sI3ntRyPt.iV#016";
        }

        /// <summary>
        /// Aes.Create defaults to CBC with PKCS7 padding. Key and IV are taken as UTF-8 bytes, so
        /// their byte counts must be valid AES key and block sizes.
        /// </summary>
        public static string EncodeAES(string text, string key, string iv)
        {
            using (var aes = Aes.Create())
            using (var enc = aes.CreateEncryptor(Encoding.UTF8.GetBytes(key), Encoding.UTF8.GetBytes(iv)))
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(enc.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string DecodeAES(string text, string key, string iv)
        {
            using (var aes = Aes.Create())
            using (var dec = aes.CreateDecryptor(Encoding.UTF8.GetBytes(key), Encoding.UTF8.GetBytes(iv)))
            {
                // Invalid Base64 throws FormatException here, and a mismatched key or IV can fail
                // in TransformFinalBlock.
                byte[] data = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(dec.TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}
