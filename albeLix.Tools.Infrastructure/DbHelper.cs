using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using albeLix.Tools.Infrastructure.WebApi;

namespace albeLix.Tools.Infrastructure
{
    /// <summary>
    /// 数据访问：SQL经WebApiHelper交给商户的数据服务执行
    /// </summary>
    public class DbHelper
    {
        private readonly WebApiHelper api;

        public DbHelper(string serverUrl)
        {
            api = new WebApiHelper { WebApiUrl = serverUrl };
        }

        /// <summary>
        /// 按本地配置的ServerUrl访问
        /// </summary>
        public static DbHelper Instance
        {
            // Each access builds a new helper and reads the config file again. The default URL
            // applies when the file or the ServerUrl entry is missing.
            get { return new DbHelper(Gfunc.GetConfigValue("ServerUrl", "http://localhost:8588/albelix/")); }
        }

        private static SqlScript Script(string sql, SqlParameter[] parameters)
        {
            return new SqlScript(sql, ScriptParameter.AsScriptParameter(parameters));
        }

        public DataTable GetData(string sql, params SqlParameter[] parameters)
        {
            return api.Get<DataTable>(Script(sql, parameters));
        }

        /// <summary>
        /// A string second argument binds to this overload rather than the params one, so this form
        /// never carries SQL parameters.
        /// </summary>
        public DataTable GetData(string sql, string tableName)
        {
            var table = GetData(sql);
            table.TableName = tableName;
            return table;
        }

        public object GetSingle(string sql, params SqlParameter[] parameters)
        {
            return api.Get<object>(Script(sql, parameters));
        }

        public int ExecuteSql(string sql, params SqlParameter[] parameters)
        {
            // A single statement is wrapped in a list so that it goes through the same Post call
            // as a batch.
            return api.Post(new List<SqlScript> { Script(sql, parameters) });
        }

        public int ExecuteSql(List<SqlScript> scripts)
        {
            return api.Post(scripts);
        }

        public bool Exists(string sql, params SqlParameter[] parameters)
        {
            // Null, DBNull and non-integer text such as "1.5" all give 0, so Exists returns false
            // for them.
            return SIString.TryInt(GetSingle(sql, parameters)) > 0;
        }
    }
}
