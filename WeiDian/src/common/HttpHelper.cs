/*
 * Sends HTTP requests with HttpWebRequest and returns the response body as UTF-8 text. HttpGet and
 * both POST helpers only build the URL or form body and pass it to Request, which sends any
 * non-null body as UTF-8 url-encoded form data. An error status that carries a response body is
 * returned as text rather than thrown, so callers must check the content themselves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace WeiDian.common
{
    /// <summary>
    /// 网络请求
    /// </summary>
    public class HttpHelper
    {
        /// <summary>
        /// POST 表单字符串（调用方已拼好 a=b&amp;c=d），返回响应文本
        /// </summary>
        public static string HttpPost(string url, string body)
        {
            return Request(url, "POST", body);
        }

        /// <summary>
        /// GET 请求，query 拼在网址的 ? 之后
        /// </summary>
        public static string HttpGet(string url, string query)
        {
            // The query is appended as given, without escaping; a null or empty query leaves the
            // URL unchanged.
            return Request(string.IsNullOrEmpty(query) ? url : url + "?" + query, "GET", null);
        }

        /// <summary>
        /// POST 表单，各值做 UrlEncode
        /// </summary>
        public static string Post(string url, Dictionary<string, string> dic)
        {
            List<string> list = new List<string>();
            foreach (KeyValuePair<string, string> kv in dic)
            {
                // Only values are encoded and keys go as they are; a null value is sent as empty,
                // so key a with null gives a=.
                list.Add(kv.Key + "=" + HttpUtility.UrlEncode(kv.Value ?? ""));
            }
            return Request(url, "POST", string.Join("&", list.ToArray()));
        }

        static string Request(string url, string method, string body)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Timeout = 30000;
            if (body != null)
            {
                byte[] data = Encoding.UTF8.GetBytes(body);
                request.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                // ContentLength counts UTF-8 bytes, not characters: a=中 is 3 characters but 5
                // bytes.
                request.ContentLength = data.Length;
                using (Stream s = request.GetRequestStream())
                {
                    s.Write(data, 0, data.Length);
                }
            }
            try
            {
                using (WebResponse response = request.GetResponse())
                using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    return sr.ReadToEnd();
                }
            }
            catch (WebException ex)
            {
                // 服务端返回错误码时仍把返回内容交给调用方判断
                if (ex.Response == null)
                {
                    // A failure with no response at all, such as a timeout or a refused
                    // connection, rethrows the original exception.
                    throw;
                }
                using (StreamReader sr = new StreamReader(ex.Response.GetResponseStream(), Encoding.UTF8))
                {
                    return sr.ReadToEnd();
                }
            }
        }
    }
}
