using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace CyviRo
{
    /// <summary>
    /// Base class for the page tools, holding the HTTP helpers and one cookie store shared by all
    /// of them.
    /// </summary>
    public class BaseToolsCls
    {
        /// <summary>
        /// Static, so every instance in the process shares these cookies.
        /// </summary>
        public static CookieContainer container = new CookieContainer();

        /// <summary>
        /// Returns false on any failure instead of throwing. An existing file at SavePath is
        /// overwritten, because FileMode.Create truncates it.
        /// </summary>
        public bool DownloadPicture(string PicPath, string SavePath)
        {
            HttpWebRequest request = null;
            HttpWebResponse response = null;
            try
            {
                request = (HttpWebRequest)HttpWebRequest.Create(PicPath);
                request.Method = "Get";
                request.ContentType = "image/jpeg";
                response = (HttpWebResponse)request.GetResponse();
                using (Stream responseStream = response.GetResponseStream())
                {
                    FileStream fs = new FileStream(SavePath, FileMode.Create, FileAccess.Write);
                    byte[] bArr = new byte[512];
                    int size = 0;
                    while ((size = responseStream.Read(bArr, 0, bArr.Length)) > 0)
                    {
                        fs.Write(bArr, 0, size);
                    }
                    fs.Close();
                    fs.Dispose();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// On any exception the message text is returned in place of the body, so a caller cannot
        /// tell an error from a page by its type.
        /// </summary>
        public string OpenUrl(string url, string Method, string postData, bool useCookie, Dictionary<string, string> Heards, Encoding encodeing)
        {
            HttpWebRequest request = null;
            HttpWebResponse response = null;
            try
            {
                request = (HttpWebRequest)HttpWebRequest.Create(url);
                request.Method = Method;
                if (Heards != null)
                {
                    foreach (string key in Heards.Keys)
                    {
                        if (key.ToLower() == "referer")
                        {
                            request.Referer = Heards[key];
                        }
                        else if (key.ToLower() == "host")
                        {
                            request.Host = Heards[key];
                        }
                        else if (key.ToLower() == "user-agent")
                        {
                            request.UserAgent = Heards[key];
                        }
                        else if (key.ToLower() == "accept")
                        {
                            request.Accept = Heards[key];
                        }
                        else if (key.ToLower() == "content-type")
                        {
                            request.ContentType = Heards[key];
                        }
                        else
                        {
                            // Keys not handled above go through Headers.Add. Restricted headers
                            // such as Connection make it throw, which ends in the catch.
                            request.Headers.Add(key, Heards[key]);
                        }
                    }
                }
                // Set after the header loop, so any Content-Type or User-Agent a caller passed is
                // always replaced.
                request.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                request.UserAgent = "Mozilla/5.0 (Windows NT 10.0; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/45.0.2454.101 Safari/537.36";
                request.AllowAutoRedirect = true;
                if (useCookie) { request.CookieContainer = container; }
                request.KeepAlive = true;
                //上传Post数据
                if (postData != null && postData != "")
                {
                    // The body is UTF-8 encoded. ContentLength must be set before
                    // GetRequestStream. Only non-empty postData is written, so GET calls pass "".
                    UTF8Encoding encoding = new UTF8Encoding();
                    byte[] data = encoding.GetBytes(postData);
                    request.ContentLength = data.Length;
                    using (Stream outputStream = request.GetRequestStream())
                    {
                        outputStream.Write(data, 0, data.Length);
                    }
                }
                //接收返回的Html值
                #region
                response = (HttpWebResponse)request.GetResponse();
                string html = string.Empty;
                using (Stream responseStream = response.GetResponseStream())
                {
                    // Cookies from every response are stored, even when useCookie is false and
                    // none were sent.
                    container.Add(response.Cookies);
                    // The body is decoded with the caller's encoding; the tools here pass GBK.
                    StreamReader sr = new StreamReader(responseStream, encodeing);
                    html = sr.ReadToEnd();
                }
                #endregion
                return html;
            }
            catch (Exception e1)
            {
                string s = e1.Message;
                return s;
            }
        }
    }
}
