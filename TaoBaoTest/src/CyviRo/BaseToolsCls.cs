/*
 * Base class of the site parsers with three HTTP helpers: save a picture to a file, post one file
 * as multipart form data, and fetch a URL as text. A static CookieContainer is shared by every
 * instance and subclass; OpenUrl adds response cookies to it and any call with useCookie true
 * sends them. Failures differ per helper: DownloadPicture returns false, OpenUrl returns the
 * exception message as if it were page text, and UpLoadFile lets the exception reach the caller.
 */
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
    public class BaseToolsCls
    {
        /// <summary>
        /// Static, so cookies gathered through one parser are sent by requests from any other in
        /// the same process.
        /// </summary>
        public static CookieContainer container = new CookieContainer();

        /// <summary>
        /// Returns true after copying the whole response into SavePath, which FileMode.Create
        /// overwrites; any exception, including one while reading, returns false and can leave a
        /// partial file behind.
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
                    // 读取中途出错时 using 也会关闭文件，文件不会一直被占用
                    using (FileStream fs = new FileStream(SavePath, FileMode.Create, FileAccess.Write))
                    {
                        byte[] bArr = new byte[512];
                        int size = 0;
                        // Copies in 512-byte chunks until Read returns 0 at the end of the stream.
                        while ((size = responseStream.Read(bArr, 0, bArr.Length)) > 0)
                        {
                            fs.Write(bArr, 0, size);
                        }
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 以 multipart/form-data 上传一个文件（字段 field），返回应答文本；useCookie 时带上共用的 Cookie
        /// </summary>
        public string UpLoadFile(string url, string field, string fileName, byte[] data, bool useCookie)
        {
            // The boundary is the current tick count in hex, so each call gets a new one.
            string boundary = "----" + DateTime.Now.Ticks.ToString("x");
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            if (useCookie) { request.CookieContainer = container; }
            // The part always declares image/jpeg; the closing boundary carries the trailing "--".
            byte[] head = Encoding.UTF8.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + field + "\"; filename=\"" + fileName + "\"\r\nContent-Type: image/jpeg\r\n\r\n");
            byte[] tail = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
            // Head, file bytes and tail must be written in this order to form one multipart body.
            using (Stream s = request.GetRequestStream())
            {
                s.Write(head, 0, head.Length);
                s.Write(data, 0, data.Length);
                s.Write(tail, 0, tail.Length);
            }
            using (WebResponse response = request.GetResponse())
            using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return sr.ReadToEnd();
            }
        }

        public string OpenUrl(string url, string Method, string postData, bool useCookie, Dictionary<string, string> Heards, Encoding encodeing)
        {
            HttpWebRequest request = null;
            HttpWebResponse response = null;
            try
            {
                request = (HttpWebRequest)HttpWebRequest.Create(url);
                request.Method = Method;
                // Referer, Host, User-Agent, Accept and Content-Type are set through their
                // properties because HttpWebRequest rejects them in Headers.Add; every other key
                // goes through Headers.Add.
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
                            request.Headers.Add(key, Heards[key]);
                        }
                    }
                }
                // These assignments come after the header loop, so a Content-Type or User-Agent
                // given in Heards is overwritten.
                request.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                request.UserAgent = "Mozilla/5.0 (Windows NT 10.0; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/45.0.2454.101 Safari/537.36";
                request.AllowAutoRedirect = true;
                if (useCookie) { request.CookieContainer = container; }
                request.KeepAlive = true;
                //上传Post数据
                if (postData != null && postData != "")
                {
                    // The body is always UTF-8; encodeing only decodes the response.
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
                    // container.Add runs on every successful request, not only when useCookie is
                    // true; useCookie only decides whether the container is attached to the
                    // request.
                    container.Add(response.Cookies);
                    StreamReader sr = new StreamReader(responseStream, encodeing);
                    html = sr.ReadToEnd();
                }
                #endregion
                return html;
            }
            catch (Exception e1)
            {
                return e1.Message;
            }
        }
    }
}
