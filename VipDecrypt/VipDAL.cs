using albeLix.Tools.Infrastructure;
using albeLix.Tools.Infrastructure.WebApi;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace VipDecrypt
{
    /// <summary>
    /// Data access to the member tables. Every method swallows exceptions and signals failure
    /// through null or false instead.
    /// </summary>
    public class VipDAL
    {
        /// <summary>
        /// 获取会员原存储方式
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="sqlParams"></param>
        /// <returns></returns>
        public static DataTable GetVipData(string sql, SqlParameter[] sqlParams)
        {
            try
            {
                return DbHelper.Instance.GetData(sql, sqlParams);
            }
            catch
            {
            }
            // A null return means the query failed, which callers must tell apart from an empty
            // table.
            return null;
        }

        /// <summary>
        /// 根据会员ID从流水表中获取最新充值余额
        /// </summary>
        /// <param name="card_id"></param>
        /// <returns></returns>
        public static decimal? GetVipRemainAmtBySaveList(string card_id)
        {
            // top 1 with ope_date DESC picks the most recent ledger row. A card with no rows gives
            // a null scalar.
            string sql = string.Format("select top 1 remain_amt from t_rm_vip_savelist where card_id= '{0}'  ORDER by ope_date DESC", SqlQuote(card_id));
            try
            {
                var remainAmt = DbHelper.Instance.GetSingle(sql);
                // A value that does not parse as a decimal goes through TryDec instead of throwing
                // here.
                return SIString.TryDec(remainAmt);
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// 重置充值余额
        /// </summary>
        /// <param name="card_id"></param>
        /// <param name="old_residual_amt"></param>
        /// <param name="residual_amt"></param>
        /// <returns></returns>
        public static bool ResetVipResidualAmt(string card_id, string old_residual_amt, string residual_amt)
        {
            // old_residual_amt is not written to the database; it only appears in the log line.
            string sql = string.Format("UPDATE t_rm_vip_info set residual_amt='{0}' where card_id='{1}'", SqlQuote(residual_amt), SqlQuote(card_id));
            try
            {
                var row = DbHelper.Instance.ExecuteSql(sql);
                // Zero rows means no member has that card_id, and the method returns false.
                if (row > 0)
                {
                    try
                    {
                        // A failure in logging is swallowed, so a committed update still reports
                        // true.
                        LogHelper.Log(string.Format("会员[{0}]余额修复：[{1}]=>[{2}]", card_id, old_residual_amt, residual_amt));
                    }
                    catch { }
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// 获取会员类型
        /// </summary>
        /// <returns></returns>
        public static List<t_rm_vip_type> GetVipTypes()
        {
            var typeList = new List<t_rm_vip_type>();
            string sql = "select type_id,type_name from t_rm_vip_type";
            try
            {
                var tb = DbHelper.Instance.GetData(sql);
                foreach (DataRow r in tb.Rows)
                {
                    typeList.Add(new t_rm_vip_type
                    {
                        type_id = r["type_id"].ToString(),
                        type_name = r["type_name"].ToString()
                    });
                }
                return typeList;
            }
            catch
            {

            }
            // Null signals a query failure, while an empty list means the table has no types.
            return null;
        }

        private static string SqlQuote(string value)
        {
            // Doubling quotes keeps a value inside the SQL literal: O'Brien becomes O''Brien. Null
            // passes through and formats as empty.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
