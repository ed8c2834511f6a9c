using System;
using System.Collections.Generic;
using CyviRo.Model;
using TaoBaoModel;

namespace CyviRo
{
    /// <summary>
    /// 淘宝商品页解析（item.taobao.com），与 TianMaoTools 解析天猫页面的方式相同
    /// </summary>
    public class TaobaoTools : BaseToolsCls, I_CyviRo
    {
        public Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            throw new NotImplementedException();
        }

        public Dictionary<string, string> Get_ItemInfoByGoodID(string GoodID)
        {
            throw new NotImplementedException();
        }

        public Category_List Get_Category()
        {
            //一级类目
            return LoadCates("https://upload.taobao.com/auction/json/reload_cats.htm?_input_charset=utf-8&path=all", "0");
        }

        public Category_List Get_Category(string cateID)
        {
            //下级类目
            return LoadCates("https://upload.taobao.com/auction/json/reload_cats.htm?_input_charset=utf-8&path=next&sid=" + cateID, cateID);
        }

        /// <summary>
        /// 品牌的 async 部分（如 {"pid":"20000","vid":"30111"}）作为参数取品牌的附加属性
        /// </summary>
        public List<UIControl> getExControls(string asyncJson)
        {
            string url = "https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&module=async";
            foreach (var p in Newtonsoft.Json.Linq.JObject.Parse(asyncJson).Properties())
            {
                url += "&" + p.Name + "=" + System.Web.HttpUtility.UrlEncode(p.Value.ToString());
            }
            string json = OpenUrl(url, "get", "", true, null, System.Text.Encoding.UTF8);
            List<UIControl> result = new List<UIControl>();
            foreach (var c in Newtonsoft.Json.Linq.JObject.Parse(json)["data"])
            {
                UIControl uic = new UIControl();
                uic.ID = (string)c["id"];
                uic.Title = (string)c["label"];
                uic.Type = (string)c["type"];
                uic.Required = (string)c["required"] ?? "false";
                if (c["options"] != null)
                {
                    foreach (var o in c["options"])
                    {
                        Option op = new Option();
                        op.Text = (string)o["text"];
                        op.Value = (string)o["value"];
                        uic.Options.Add(op);
                    }
                }
                result.Add(uic);
            }
            return result;
        }

        /// <summary>
        /// 把网上的图片传到淘宝图片空间，返回上传的应答：
        /// {"object":{"url":"..","fileName":"..","fileId":".."},"success":true}
        /// </summary>
        public string UpLoadPicture(string url)
        {
            byte[] pic = new System.Net.WebClient().DownloadData(url);
            string fileName = System.IO.Path.GetFileName(new Uri(url).AbsolutePath);
            string boundary = "----" + DateTime.Now.Ticks.ToString("x");
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create("https://stream-upload.taobao.com/api/upload.api?_input_charset=utf-8&appkey=tu&folderId=0&watermark=false&autoCompress=true");
            request.Method = "POST";
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            request.CookieContainer = container;
            byte[] head = System.Text.Encoding.UTF8.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"file\"; filename=\"" + fileName + "\"\r\nContent-Type: image/jpeg\r\n\r\n");
            byte[] tail = System.Text.Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
            using (System.IO.Stream s = request.GetRequestStream())
            {
                s.Write(head, 0, head.Length);
                s.Write(pic, 0, pic.Length);
                s.Write(tail, 0, tail.Length);
            }
            using (System.Net.WebResponse response = request.GetResponse())
            using (System.IO.StreamReader sr = new System.IO.StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8))
            {
                return sr.ReadToEnd();
            }
        }

        /// <summary>
        /// 读类目应答 {"data":[{"name":"分组","cats":[{"sid":"..","name":"..","leaf":false}]}]}
        /// </summary>
        private Category_List LoadCates(string url, string parentID)
        {
            string json = OpenUrl(url, "get", "", true, null, System.Text.Encoding.UTF8);
            Category_List list = new Category_List();
            foreach (var g in Newtonsoft.Json.Linq.JObject.Parse(json)["data"])
            {
                foreach (var c in g["cats"])
                {
                    Category cate = new Category();
                    cate.ID = (string)c["sid"];
                    cate.ParentID = parentID;
                    cate.Tilte = (string)c["name"];
                    cate.Range = (string)g["name"];
                    cate.haveChildCate = !(bool)c["leaf"];
                    list.Add(cate);
                }
            }
            return list;
        }
    }
}
