/*
 * Sends requests to a data API service over HTTP. PostData is the shared transport: it builds an
 * address under WebApiUrl's api path, serializes the body to JSON, encodes it with SIEntrypt,
 * posts it and deserializes the JSON reply. Get and Post send SQL scripts through it to the
 * passthrough endpoints and check the Success flag. Get also restores output parameters and
 * converts the returned data into a DataTable, a DataSet or another System type. PostHttp is
 * separate and static: it sends a dictionary as a URL-encoded form and reports failures in its
 * result instead of throwing.
 */
using albeLix.Tools.Infrastructure;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

namespace albeLix.Tools.Infrastructure.WebApi
{
    /// <summary>
    /// WebAPI请求。
    /// </summary>
    public class WebApiHelper
    {
        /// <summary>
        /// 数据API服务地址。
        /// </summary>
        public string WebApiUrl { get; set; }

        public T PostData<T>(string url, object postData, int requestTimeout = 100000)
        {
            var result = default(T);
            HttpWebRequest webRequest = null;

            // WebApiUrl must be set before any call; a null value throws at the EndsWith check.
            string uri = this.WebApiUrl;
            if (uri.EndsWith("/"))
            {
                uri = uri.Substring(0, uri.LastIndexOf("/"));
            }
            // A base of X/ or X with a url of a/b or /a/b gives X/api/a/b in each case.
            url = string.Format("{0}/api{1}", uri, url.StartsWith("/") ? url : ("/" + url));

            try
            {
                // A zero or negative timeout falls back to 100000 ms, the same as the default.
                if (requestTimeout <= 0)
                {
                    requestTimeout = 100000;
                }

                webRequest = WebRequest.Create(url) as HttpWebRequest;

                webRequest.Timeout = requestTimeout;
                webRequest.Method = "post";
                webRequest.ContentType = "application/json";
                webRequest.Accept = "text/json";
                webRequest.KeepAlive = true;

                // A null body is replaced by an object holding the current time, so the service
                // always receives a non-empty payload.
                if(postData == null)
                {
                    postData = new { dt = DateTimeOffset.Now };
                }

                var jsonStr = JsonConvert.SerializeObject(postData);

                // The JSON is passed through SIEntrypt.EncodeAES with the key and IV from
                // SIEntrypt, and the result is sent as the string value of a data property.
                jsonStr = SIEntrypt.EncodeAES(jsonStr, SIEntrypt.GetSecretKey(), SIEntrypt.GetSecretIV());
                jsonStr = "{\"data\":\"" + jsonStr + "\"}";

                using (var writeStream = webRequest.GetRequestStream())
                {
                    using (var writer = new StreamWriter(writeStream, System.Text.Encoding.UTF8))
                    {
                        writer.Write(jsonStr);
                        writer.Flush();
                        // The response is requested only after Flush, so the whole body is written
                        // first; the reply text is deserialized directly into T.
                        using (var response = webRequest.GetResponse() as HttpWebResponse)
                        {
                            using (var responseStream = response.GetResponseStream())
                            {
                                using (var reader = new StreamReader(responseStream, System.Text.Encoding.UTF8))
                                {
                                    var jsonString = reader.ReadToEnd();
                                    result = JsonConvert.DeserializeObject<T>(jsonString);
                                    responseStream.Close();
                                }
                            }
                        }
                    }
                }

                return result;
            }
            catch (System.Net.WebException ex)
            {
                LogHelper.Error(ex.ToString());

                string log = string.Format("url:{0},status:{1}, connections:{2},limit:{3},groupName:{4}",
                    url, ex.Status.ToString(),
                    webRequest == null || webRequest.ServicePoint == null ? "NULL" : webRequest.ServicePoint.CurrentConnections.ToString(),
                    webRequest == null || webRequest.ServicePoint == null ? "NULL" : webRequest.ServicePoint.ConnectionLimit.ToString(),
                    webRequest == null || string.IsNullOrEmpty(webRequest.ConnectionGroupName) ? string.Empty : webRequest.ConnectionGroupName);

                LogHelper.Log(log);
                LogHelper.Log(ex.Status.ToString());

                // Closing the request's connection group after a network failure drops its pooled
                // connections, so later requests in that group open new ones.
                if (webRequest != null && !string.IsNullOrEmpty(webRequest.ConnectionGroupName)
                    && webRequest.ServicePoint != null)
                {
                    webRequest.ServicePoint.CloseConnectionGroup(webRequest.ConnectionGroupName);
                }

                // The exception is rethrown after logging, so callers still see the failure.
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 查询SQLScript的内容。
        /// </summary>
        /// <typeparam name="T">类型。</typeparam>
        /// <param name="script">请求脚本内容。</param>
        /// <returns>返回结果。</returns>
        public T Get<T>(SqlScript script)
        {
            var result = default(T);
            if (script == null)
            {
                throw new ArgumentNullException("参数script不能为NULL");
            }

            // The requested type's full name is sent to the service, and only names starting with
            // System. pass: DataTable, DataSet and Int64 are accepted, while a type declared in
            // this program throws.
            script.ResultType = typeof(T).FullName;
            if (!script.ResultType.StartsWith("System."))
            {
                throw new InvalidOperationException("只支持.NET原生类型的SQL调用。");
            }

            var response = this.PostData<DataTransResponseDTO>(
                "Passthrough/GetSecureString"
                , new DataRequstGet { dt = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), request = script }
                , 100000);
            // A reply with Success false becomes an exception carrying the service's message.
            if (!response.Success)
            {
                throw new InvalidOperationException(string.Format("调用失败：{0}", response.Message));
            }

            var data = response.GetResponseData<DatabaseInvokeResult>();
            // Output parameter values are copied back into script before the result is built, so
            // callers read them from the script they passed in.
            RestoreOutputParameter(script, data.OutParameters);

            if (typeof(T) == typeof(DataTable))
            {
                var info = JsonConvert.DeserializeObject<DataTableInfo>(data.Info.ToString());
                // When the table is empty or no data came back, a table with the described columns
                // and no rows is built from the metadata.
                if (info.IsEmpty || data.Data == null)
                {
                    result = (T)EmptyDataTable(info);
                }
                else
                {
                    object rst = JsonConvert.DeserializeObject<DataTable>(data.Data.ToString());
                    result = (T)rst;
                }
            }
            else if (typeof(T) == typeof(DataSet))
            {
                var dbData = data.Data as JObject;
                var dbInfo = JsonConvert.DeserializeObject<DataSetInfo>(data.Info.ToString());
                var rst = new DataSet(dbInfo.Name);
                // Each table described in Info becomes either an empty schema table or, if it has
                // rows, the property of Data named after it converted to a DataTable; table order
                // follows Info.
                var tables = dbInfo.Tables.Select(
                    t => t.IsEmpty ? (DataTable)EmptyDataTable(t) : dbData.GetValue(t.Name).ToObject<DataTable>())
                    .ToArray();
                rst.Tables.AddRange(tables);
                object v = rst;
                result = (T)v;
            }
            else
            {
                // Int64 and object are returned by casting Data directly; any other type is read
                // by converting Data as a JSON object.
                if (typeof(T) == typeof(Int64))
                {
                    return (T)data.Data;
                }
                if (typeof(T) == typeof(object))
                {
                    return (T)data.Data;
                }

                var rst = data.Data as JObject;
                result = rst.ToObject<T>();
            }
            return result;
        }

        /// <summary>
        /// 执行命令。
        /// </summary>
        /// <param name="scripts">脚本列表。</param>
        /// <returns>返回影响的行数。</returns>
        public int Post(List<SqlScript> scripts)
        {
            if (scripts == null || scripts.Count == 0)
            {
                throw new ArgumentException("参数scripts不能为NULL");
            }

            // All scripts go in one request to the Put endpoint, and the reply's Data is converted
            // to Int32 as the affected row count.
            var response = this.PostData<DataTransResponseDTO>(
                "Passthrough/PutSecureString"
                , new DataRequstPut { dt = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), request = scripts }
                , 100000);
            if (!response.Success)
            {
                throw new InvalidOperationException(string.Format("调用失败：{0}", response.Message));
            }

            var data = response.GetResponseData<DatabaseInvokeResult>();
            return Convert.ToInt32(data.Data);
        }

        /// <summary>
        /// 空表实例。
        /// </summary>
        /// <param name="info">表元数据信息。</param>
        /// <returns>返回DataTable实例。</returns>
        private object EmptyDataTable(DataTableInfo info)
        {
            var tb = new DataTable();
            // Each column takes its type from Type.GetType on the metadata's type name and its
            // nullability from Nullable; no rows are added.
            var types = info.Columns.Select(
                c => new DataColumn(c.Name) { DataType = Type.GetType(c.TypeName), AllowDBNull = c.Nullable })
                .ToArray();
            tb.Columns.AddRange(types);
            return tb;
        }

        /// <summary>
        /// 还原参数中的输出参数。
        /// </summary>
        /// <param name="script">原脚本。</param>
        /// <param name="parameters">输出参数。</param>
        private void RestoreOutputParameter(SqlScript script,List<ScriptParameter> parameters)
        {
            if(parameters == null || parameters.Count <= 0)
            {
                return;
            }

            foreach (var item in parameters)
            {
                // Names are matched with an ordinal, case-sensitive comparison. The first script
                // parameter with that name receives the value, and returned parameters with no
                // match are ignored.
                var p = script.Parameters.FirstOrDefault((s) => { return string.Equals(s.Name, item.Name); });
                if(p != null)
                {
                    p.Value = item.Value;
                }
            }
        }

        #region HTTP 请求


        /// <summary>
        /// 向服务器模拟表单提交（post 元素数据 包含调式）
        /// </summary>
        /// <param name="strUrl"></param>
        /// <param name="json"></param>
        /// <param name="isCallKmmp">kimm插件服务返回的http结果 成功是true</param>
        /// <returns></returns>
        public static Tuple<bool, string> PostHttp(string strUrl, Dictionary<object, object> json, bool isCallKmmp = true, string ecodingType = "UTF-8")
        {
            var strHTML = "";
            HttpWebRequest myReq = null;
            HttpWebResponse resp = null;
            try
            {
                // This sets the connection limit for the whole process, for every service point it
                // creates afterwards, not just this host.
                System.Net.ServicePointManager.DefaultConnectionLimit = 512;//修改并发连接数
                myReq = (HttpWebRequest)WebRequest.Create(strUrl);
                myReq.Method = "POST";
                // The timeout is fixed at 5000 ms whatever the caller needs.
                myReq.Timeout = 5000;
                myReq.Proxy = null;//如果部署的环境不是kimm插件服务器，该值一定不能为空 ，否则会超过10秒的timeout异常
                myReq.ContentType = "application/x-www-form-urlencoded;charset=UTF-8";
                //需要POST的数据   格式 name1=value1&name2=value2  
                string postData = DictionaryToPostData(json);
                // The body bytes use the encoding named by ecodingType, and ContentLength is set
                // to their count before writing.
                byte[] bt = Encoding.GetEncoding(ecodingType).GetBytes(postData);
                myReq.ContentLength = bt.Length;
                Stream stmReqStream = myReq.GetRequestStream();
                stmReqStream.Write(bt, 0, bt.Length);
                stmReqStream.Close();
                // GetResponse throws WebException for error status codes, so those end up as a
                // false result.
                resp = (HttpWebResponse)myReq.GetResponse();
                StreamReader stmReader = new StreamReader(resp.GetResponseStream(), Encoding.UTF8);
                strHTML = stmReader.ReadToEnd().Trim();
                stmReader.Close();
            }
            catch (System.Threading.ThreadAbortException err)
            {
                // ResetAbort cancels the pending thread abort, so the method can return a failure
                // result instead of letting the abort continue.
                System.Threading.Thread.ResetAbort();
                return new Tuple<bool, string>(false, "net error：" + err.Message);
            }
            catch (WebException ex)
            {
                return new Tuple<bool, string>(false, "net error：" + ex.Message);
            }
            catch (Exception ex)
            {
                return new Tuple<bool, string>(false, "net error：" + ex.Message);
            }
            finally
            {
                // The response is closed and the request aborted on every path, which frees the
                // connection even after a failure.
                if (resp != null)
                    resp.Close();
                if (myReq != null)
                    myReq.Abort();

            }

            // true is returned only when the request and the read completed without an exception;
            // strHTML holds the trimmed reply.
            return new Tuple<bool, string>(true, strHTML);
        }

        /// <summary>
        /// 将字典对象转化为URLENCODE数据
        /// </summary>
        private static string DictionaryToPostData(Dictionary<object, object> dic)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var key in dic)
            {
                if (sb.Length > 0) sb.Append("&");
                // Keys and values are converted with ToString and URL-encoded in the dictionary's
                // enumeration order, so { "a": "x y", "b": 1 } gives a=x+y&b=1.
                sb.Append(HttpUtility.UrlEncode(key.Key.ToString()) + "=" + HttpUtility.UrlEncode(key.Value.ToString()));
            }
            return sb.ToString();
        }

        #endregion
    }
}
