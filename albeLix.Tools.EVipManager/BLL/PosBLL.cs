/*
 * Reads payment methods from t_bd_payment_info and maps each row to a t_bd_payment_info object.
 * Text fields are trimmed, and the rate always comes out positive.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using albeLix.Tools.EVipManager.MOD;
using System.IO.Ports;
using System.Linq;
using albeLix.Tools.Infrastructure;

namespace albeLix.Tools.EVipManager.BLL
{
    public class PosBLL
    {
        /// <summary>
        /// The caller's where text is appended as-is after "where 1=1", so it must be a valid SQL
        /// condition. A null or empty filter returns every row.
        /// </summary>
        public List<t_bd_payment_info> GetPaymentInfo(string where)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select pay_way,pay_name,pay_flag,rate from t_bd_payment_info where 1=1 ");
            if (!string.IsNullOrEmpty(where))
            {
                sbSql.AppendFormat(" and {0} ", where);
            }

            DataTable info = DbHelper.Instance.GetData(sbSql.ToString(), "table1");

            List<t_bd_payment_info> list = new List<t_bd_payment_info>();

            object tmp = null;
            if (info != null && info.Rows.Count > 0)
            {
                foreach (DataRow dr in info.Rows)
                {
                    t_bd_payment_info v = new t_bd_payment_info();
                    v.pay_way = dr["pay_way"].ToString().Trim();
                    // pay_flag must trim to exactly one character, because Convert.ToChar on a
                    // string throws for an empty or longer value.
                    v.pay_flag = Convert.ToChar(dr["pay_flag"].ToString().Trim());
                    v.pay_name = dr["pay_name"].ToString().Trim();

                    tmp = dr["rate"];
                    // A missing rate, whether null or DBNull, defaults to 1.00.
                    if (object.Equals(tmp, null) || object.Equals(tmp, DBNull.Value))
                    {
                        v.rate = 1.00M;
                    }
                    else
                    {
                        v.rate = Convert.ToDecimal(tmp);
                    }

                    // Non-positive rates are also forced to 1.00. For example, a stored 0 or -0.5
                    // becomes 1.00, while 0.95 is kept.
                    if (v.rate <= 0.00M)
                    {
                        v.rate = 1.00M;
                    }

                    list.Add(v);
                }
            }

            // When the query yields no table or no rows, the result is an empty list, not null.
            return list;
        }
    }
}
