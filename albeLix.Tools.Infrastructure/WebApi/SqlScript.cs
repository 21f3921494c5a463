using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace albeLix.Tools.Infrastructure.WebApi
{
    /// <summary>
    /// 一条带参数的SQL脚本，发往数据服务执行
    /// </summary>
    public class SqlScript
    {
        /// <summary>
        /// Both constructors leave Parameters non-null, so RestoreOutputParameter can search it
        /// without a null check.
        /// </summary>
        public SqlScript()
        {
            Parameters = new List<ScriptParameter>();
        }

        public SqlScript(string sql, List<ScriptParameter> parameters)
        {
            Sql = sql;
            Parameters = parameters ?? new List<ScriptParameter>();
        }

        public string Sql { get; set; }

        public List<ScriptParameter> Parameters { get; set; }

        /// <summary>
        /// 期望的结果类型全名，如System.Data.DataTable、System.Object
        /// </summary>
        public string ResultType { get; set; }
    }

    /// <summary>
    /// 脚本参数
    /// </summary>
    public class ScriptParameter
    {
        public string Name { get; set; }

        public object Value { get; set; }

        public ParameterDirection Direction { get; set; }

        /// <summary>
        /// A null array gives an empty list. Output values are later written into the returned
        /// ScriptParameters, not back into the SqlParameters.
        /// </summary>
        public static List<ScriptParameter> AsScriptParameter(params SqlParameter[] parameters)
        {
            return (parameters ?? new SqlParameter[0]).Select(p => new ScriptParameter
            {
                Name = p.ParameterName,
                Value = p.Value,
                Direction = p.Direction
            }).ToList();
        }
    }
}
