using albeLix.Tools.Infrastructure.WebApi;
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace VipDecrypt
{
    /// <summary>
    /// Static wrappers over HttpWebRequest that return the raw response text.
    /// </summary>
    public class HttpHelper
    {
        /// <summary>
        /// Get请求
        /// </summary>
        /// <param name="url"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        public static string HttpGet(string url, Encoding encoding)
        {
            var result = string.Empty;
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            httpWebRequest.Method = "GET";
            httpWebRequest.ContentType = "text/html";
            // 3000 ms covers both the connection and the response, which is much shorter than
            // HttpPost's default of 10000.
            httpWebRequest.Timeout = 3000;
            using (var httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
            {
                var stream = httpWebResponse.GetResponseStream();
                if (stream != null)
                {
                    using (var streamReader = new StreamReader(stream, encoding))
                    {
                        result = streamReader.ReadToEnd();
                    }
                    return result;
                }
            }
            return result;
        }

        /// <summary>
        /// POST 请求(json格式)
        /// </summary>
        /// <param name="url"></param>
        /// <param name="body"></param>
        /// <param name="cookie"></param>
        /// <param name="timeout">默认10秒</param>
        /// <returns></returns>
        public static string HttpPost(string url, string body, ref string cookie, int timeout = 10000)
        {
            // The validation handler is set on every call, once. It rejects any certificate with a
            // policy error, so HTTPS hosts must present a valid chain.
            SetCertificatePolicy();
            try
            {
                // The cookie is cleared here and never filled later, so callers always get an
                // empty string.
                cookie = string.Empty;
                Encoding encoding = Encoding.UTF8;
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.Timeout = timeout; //请求超时时间
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";
                byte[] bytes = encoding.GetBytes(body);
                // ContentLength must count UTF-8 bytes, not characters. "中" is one char but three
                // bytes, so body.Length would undercount.
                httpWebRequest.ContentLength = bytes.Length;
                using (Stream requestStream = httpWebRequest.GetRequestStream())
                {
                    requestStream.Write(bytes, 0, bytes.Length);
                }

                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                using (StreamReader reader = new StreamReader(httpWebResponse.GetResponseStream(), encoding))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (WebException ex)
            {

                // The server's error body becomes the exception message, letting callers show the
                // service's own text instead of a generic HTTP status.
                HttpWebResponse errRes = (HttpWebResponse)ex.Response;
                if (errRes != null)
                {
                    StringBuilder sb = new StringBuilder();
                    using (StreamReader reader = new StreamReader(errRes.GetResponseStream(), Encoding.UTF8))
                    {
                        sb.Append(reader.ReadToEnd());
                    }
                    throw new Exception(sb.ToString());
                }
                else
                {
                    // There is no response on a timeout or DNS failure, so only the transport
                    // message survives.
                    throw new Exception(ex.Message);
                }
            }

        }
        /// <summary>
        /// 设置证书校验回调
        /// </summary>
        public static void SetCertificatePolicy()
        {
            ServicePointManager.ServerCertificateValidationCallback
                       -= RemoteCertificateValidate;
            ServicePointManager.ServerCertificateValidationCallback
                       += RemoteCertificateValidate;
        }
        /// <summary>
        /// 校验服务器证书
        /// </summary>
        private static bool RemoteCertificateValidate(
           object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors error)
        {
            return error == SslPolicyErrors.None;
        }

    }
}
