using System.Collections.Generic;
using Newtonsoft.Json;

namespace albeLix.Tools.Infrastructure.WebApi
{
    /// <summary>
    /// 数据服务的应答，Data为加密后的结果JSON
    /// </summary>
    public class DataTransResponseDTO
    {
        public bool Success { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// Only Data is encrypted; Success and Message arrive as plain fields and are checked
        /// before Data is decoded.
        /// </summary>
        public string Data { get; set; }

        public T GetResponseData<T>()
        {
            // Data must be Base64 ciphertext made with the same key and IV; a null Data throws
            // here.
            var json = SIEntrypt.DecodeAES(Data, SIEntrypt.GetSecretKey(), SIEntrypt.GetSecretIV());
            // DateParseHandling.None keeps date text as strings, so Data and Info keep the
            // service's original text when later re-read through ToString().
            return JsonConvert.DeserializeObject<T>(json, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
        }
    }

    /// <summary>
    /// The lowercase property names are the JSON keys the service reads, so renaming them changes
    /// the request body.
    /// </summary>
    public class DataRequstGet
    {
        public string dt { get; set; }

        public SqlScript request { get; set; }
    }

    public class DataRequstPut
    {
        public string dt { get; set; }

        public List<SqlScript> request { get; set; }
    }

    /// <summary>
    /// 脚本执行结果：Data为表、标量或行数，Info为表结构
    /// </summary>
    public class DatabaseInvokeResult
    {
        /// <summary>
        /// After deserialization these hold Json.NET tokens or primitives, and a JSON integer
        /// becomes a long.
        /// </summary>
        public object Data { get; set; }

        public object Info { get; set; }

        public List<ScriptParameter> OutParameters { get; set; }
    }

    public class DataColumnInfo
    {
        public string Name { get; set; }

        public string TypeName { get; set; }

        public bool Nullable { get; set; }
    }

    public class DataTableInfo
    {
        public string Name { get; set; }

        public bool IsEmpty { get; set; }

        public List<DataColumnInfo> Columns { get; set; }
    }

    public class DataSetInfo
    {
        public string Name { get; set; }

        public List<DataTableInfo> Tables { get; set; }
    }
}
