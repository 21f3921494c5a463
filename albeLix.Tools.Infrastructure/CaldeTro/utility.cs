/*
 * Converts loosely typed values, such as database fields where DBNull marks a missing value, into
 * strings or into a requested primitive type. CStr and Trim turn null and DBNull into an empty
 * string. GetValidateData builds on CStr to parse a value by TypeCode. When parsing fails it falls
 * back to a default or zero, and for types it does not convert it returns the value's string form.
 */
using System;
namespace CaldeTro
{
    public class utility
    {
        static public string CStr(object objValue)
        {
            if (objValue == null || objValue == DBNull.Value)
            {
                objValue = "";
            }
            return (objValue.ToString());
        }
        static public string Trim(object objValue)
        {
            if (objValue == null || objValue == DBNull.Value)
            {
                objValue = "";
            }
            return (objValue.ToString().Trim());
        }
        static public object GetValidateData(TypeCode ptTypeCode, object objValue, object defaultValue)
        {
            String strValue = CStr(objValue);
            String strTrimmed = "";
            object objRtn = null;

            switch (ptTypeCode)
            {
                case TypeCode.Char:
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Decimal:
                    try
                    {
                        // A value already of the requested type is returned unchanged; a null
                        // value throws here and ends in the catch below, which gives the default.
                        if (ptTypeCode == Type.GetTypeCode(objValue.GetType()))
                        {
                            return objValue;
                        }
                        strTrimmed = Trim(strValue);
                        // Blank text also makes Decimal.Parse below throw, so the result comes
                        // from the catch: the default if one is given, otherwise zero.
                        if (strTrimmed == "")
                            objRtn = Convert.ChangeType(0, ptTypeCode);
                        decimal decValue = Decimal.Parse(strValue, System.Globalization.NumberStyles.Any);
                        // Text is parsed to decimal first and then converted, and Convert rounds,
                        // so "12.7" requested as Int32 gives 13. Char goes through Int32, so "65"
                        // gives the character with code 65.
                        objRtn = Convert.ChangeType(ptTypeCode == TypeCode.Char ? (object)Convert.ToInt32(decValue) : decValue, ptTypeCode);
                    }
                    catch
                    {
                        if (defaultValue == null)
                        {
                            objRtn = Convert.ChangeType(0, ptTypeCode);
                        }
                        else
                        {
                            objRtn = defaultValue;
                        }
                    }
                    break;
                case TypeCode.DateTime:
                    try
                    {
                        // Blank text returns 1900-01-01 directly, ignoring defaultValue.
                        if (Trim(strValue) == "")
                            return new DateTime(1900, 1, 1);
                        else
                            objRtn = DateTime.Parse(strValue);
                    }
                    catch
                    {
                        if (defaultValue == null)
                        {
                            objRtn = new DateTime(1900, 1, 1);
                        }
                        else
                        {
                            objRtn = defaultValue;
                        }
                    }
                    break;
                case TypeCode.Boolean:
                    break;
                default:
                    objRtn = null;
                    break;
            }
            // Boolean, Double, String and other codes not listed above leave this null, so the
            // caller gets the value's text, which is empty for null or DBNull.
            if (objRtn == null)
            {
                objRtn = CStr(objValue);
            }
            return objRtn;
        }
    }
}
