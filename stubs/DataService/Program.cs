// Stand-in for the store's web service, which can't be had here. It answers the program's five calls
// for real on a SQLite database file: api/Passthrough/GetSecureString and PutSecureString (AES-wrapped
// SqlScript requests, T-SQL adapted by TSql), api/eShopAPI/GetConnection, GetCardAmtDesOrEn and
// GetOperPwdDesOrEn. Usage: DataService.exe [listen address] [database file]
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using albeLix.Tools.Infrastructure;
using albeLix.Tools.Infrastructure.WebApi;
using Mono.Data.Sqlite;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DataService
{
    public class Program
    {
        public static void Main(string[] args)
        {
            string url = args.Length > 0 ? args[0] : "http://localhost:8588/albelix/";
            string db = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "albelix.db");
            using (var service = new Service(url, db))
            {
                service.Start();
                Console.WriteLine("DataService on {0}, database {1}", url, db);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }

    public class Service : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string connStr;
        private readonly object dbLock = new object();

        public Service(string url, string dbFile)
        {
            listener.Prefixes.Add(url.EndsWith("/") ? url : url + "/");
            bool isNew = !File.Exists(dbFile);
            connStr = "Data Source=" + dbFile;
            if (isNew)
            {
                using (var conn = Open())
                using (var cmd = new SqliteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")), conn))
                    cmd.ExecuteNonQuery();
            }
        }

        private SqliteConnection Open()
        {
            var conn = new SqliteConnection(connStr);
            conn.Open();
            return conn;
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); }
                    catch { return; }
                    ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Handle(HttpListenerContext ctx)
        {
            string reply;
            try
            {
                string body;
                using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                var path = ctx.Request.Url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                string call = path.Length >= 2 ? (path[path.Length - 2] + "/" + path[path.Length - 1]).ToLowerInvariant() : "";
                reply = Dispatch(call, body);
                if (reply == null)
                    ctx.Response.StatusCode = 404;
            }
            catch (Exception ex)
            {
                ctx.Response.StatusCode = 500;
                reply = ex.Message;
            }
            var data = Encoding.UTF8.GetBytes(reply ?? "not found");
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
        }

        private string Dispatch(string call, string body)
        {
            switch (call)
            {
                case "passthrough/getsecurestring":
                    return Passthrough(body, json => Query(JsonConvert.DeserializeObject<DataRequstGet>(json).request));
                case "passthrough/putsecurestring":
                    return Passthrough(body, json => Execute(JsonConvert.DeserializeObject<DataRequstPut>(json).request));
                case "eshopapi/getconnection":
                    lock (dbLock)
                        using (Open())
                            return JsonConvert.SerializeObject(new { success = true, message = "" });
                case "eshopapi/getcardamtdesoren":
                    return Cipher(body, s => Gfunc.DecryptMoney(s).ToString("0.00"), Gfunc.EncryptMoney);
                case "eshopapi/getoperpwddesoren":
                    return Cipher(body, Gfunc.Decrypt, Gfunc.Encrypt);
            }
            return null;
        }

        private static string Cipher(string body, Func<string, string> decrypt, Func<string, string> encrypt)
        {
            try
            {
                var req = JObject.Parse(body);
                string amount = (string)req["amount"] ?? "";
                string result = (string)req["stype"] == "1" ? decrypt(amount) : encrypt(amount);
                return JsonConvert.SerializeObject(new { Code = 0, message = result });
            }
            catch (Exception ex)
            {
                return JsonConvert.SerializeObject(new { Code = 1, message = ex.Message });
            }
        }

        private string Passthrough(string body, Func<string, DatabaseInvokeResult> run)
        {
            var response = new DataTransResponseDTO();
            try
            {
                string json = SIEntrypt.DecodeAES((string)JObject.Parse(body)["data"], SIEntrypt.GetSecretKey(), SIEntrypt.GetSecretIV());
                DatabaseInvokeResult result;
                lock (dbLock)
                    result = run(json);
                response.Data = SIEntrypt.EncodeAES(JsonConvert.SerializeObject(result), SIEntrypt.GetSecretKey(), SIEntrypt.GetSecretIV());
                response.Success = true;
            }
            catch (Exception ex)
            {
                response.Message = ex.Message;
            }
            return JsonConvert.SerializeObject(response);
        }

        private static SqliteCommand Command(SqlScript script, SqliteConnection conn)
        {
            var cmd = new SqliteCommand(TSql.ToSqlite(script.Sql), conn);
            foreach (var p in script.Parameters ?? new List<ScriptParameter>())
                cmd.Parameters.Add(new SqliteParameter(p.Name.StartsWith("@") ? p.Name : "@" + p.Name, p.Value ?? DBNull.Value));
            return cmd;
        }

        private DatabaseInvokeResult Query(SqlScript script)
        {
            using (var conn = Open())
            using (var cmd = Command(script, conn))
            {
                if (script.ResultType == typeof(DataTable).FullName)
                {
                    using (var reader = cmd.ExecuteReader())
                        return ReadTable(reader);
                }
                if (script.ResultType == typeof(long).FullName)
                    return new DatabaseInvokeResult { Data = (long)cmd.ExecuteNonQuery() };
                var value = cmd.ExecuteScalar();
                return new DatabaseInvokeResult { Data = value == DBNull.Value ? null : value };
            }
        }

        private static DatabaseInvokeResult ReadTable(SqliteDataReader reader)
        {
            var table = new DataTable("table1");
            var decimals = new bool[reader.FieldCount];
            for (int i = 0; i < reader.FieldCount; i++)
            {
                string name = reader.GetName(i);
                while (table.Columns.Contains(name)) name += "1";
                table.Columns.Add(name, typeof(object));
                string declared = (reader.GetDataTypeName(i) ?? "").ToLowerInvariant();
                decimals[i] = new[] { "numeric", "decimal", "money", "real", "float" }.Any(declared.Contains);
            }
            while (reader.Read())
            {
                var values = new object[reader.FieldCount];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = reader.IsDBNull(i) ? DBNull.Value : reader.GetValue(i);
                    if (values[i] is double || values[i] is decimal) decimals[i] = true;
                }
                table.Rows.Add(values);
            }
            foreach (DataRow row in table.Rows)
                for (int i = 0; i < decimals.Length; i++)
                    if (decimals[i] && row[i] != DBNull.Value)
                        row[i] = Convert.ToDecimal(row[i]);
            var info = new DataTableInfo
            {
                Name = table.TableName,
                IsEmpty = table.Rows.Count == 0,
                Columns = table.Columns.Cast<DataColumn>().Select((c, i) => new DataColumnInfo
                {
                    Name = c.ColumnName,
                    TypeName = decimals[i] ? typeof(decimal).FullName : typeof(string).FullName,
                    Nullable = true
                }).ToList()
            };
            return new DatabaseInvokeResult { Data = info.IsEmpty ? null : table, Info = info };
        }

        private DatabaseInvokeResult Execute(List<SqlScript> scripts)
        {
            using (var conn = Open())
            using (var tran = conn.BeginTransaction())
            {
                long rows = 0;
                foreach (var script in scripts.Where(s => !string.IsNullOrWhiteSpace(s.Sql)))
                    using (var cmd = Command(script, conn))
                    {
                        cmd.Transaction = tran;
                        rows += cmd.ExecuteNonQuery();
                    }
                tran.Commit();
                return new DatabaseInvokeResult { Data = rows };
            }
        }
    }
}
