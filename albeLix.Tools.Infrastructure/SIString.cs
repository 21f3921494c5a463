using System;
using CaldeTro;

namespace albeLix.Tools.Infrastructure
{
    /// <summary>
    /// 值转换：null、DBNull和无法转换的值给出空串或0
    /// </summary>
    public static class SIString
    {
        /// <summary>
        /// This is an extension method, so value.TryStr() works on any object, including null.
        /// </summary>
        public static string TryStr(this object value)
        {
            return utility.CStr(value);
        }

        public static int TryInt(object value)
        {
            int result;
            // Surrounding spaces are trimmed, so " 7 " gives 7, but "7.0" or "1,000" gives 0.
            return int.TryParse(TryStr(value).Trim(), out result) ? result : 0;
        }

        public static decimal TryDec(object value)
        {
            decimal result;
            // This parses in the current culture, so "1.5" can give 0 where the decimal separator
            // is a comma.
            return decimal.TryParse(TryStr(value).Trim(), out result) ? result : 0m;
        }
    }
}
