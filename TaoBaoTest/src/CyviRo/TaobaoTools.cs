/*
 * Parses an item page into a dictionary of Chinese-named fields and fetches the description page
 * and the price/stock service through the inherited OpenUrl. It also loads categories,
 * brand-dependent extra controls and image uploads from JSON endpoints. Get_ItemInfo collects the
 * colour and size value IDs from the page first, because the SKU rows built later from the price
 * reply are keyed by those IDs. SibTable turns each section of that reply into a key-to-value map
 * that the SKU loop joins. Multi-valued fields use two marker strings: one between items and one
 * between fields of an item.
 */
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
        /// <summary>
        /// 解析淘宝商品页：页面给标题、主图、销售属性、商品属性、商品ID和描述地址，描述页给详情图，
        /// 价格库存服务给各 SKU 的原价、促销价和库存。键名和分隔符与 TianMaoTools 相同。
        /// </summary>
        public Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            // skuPic_Sign separates list items (images, property values, attributes, SKU rows).
            // sku_Sign separates the fields inside one value or SKU row.
            string skuPic_Sign = "*M*-*FG2*";
            string sku_Sign = "*M*-*FG3*";
            Dictionary<string, string> returnResult = new Dictionary<string, string>();

            //判断商品是否已下架
            if (GoodPageStr.IndexOf("此宝贝已下架") > 0)
            {
                returnResult.Add("商品存在", "0");
                return returnResult;
            }

            //获得商品标题，没有标题按商品不存在处理
            List<string> list = BaseTools.str_FindStr(GoodPageStr, "<h3 class=\"tb-main-title\" data-title=\"", "\"", 1);
            // Both early returns hold only 商品存在=0, so callers must check that key before reading
            // any other.
            if (list.Count == 0)
            {
                returnResult.Add("商品存在", "0");
                return returnResult;
            }
            returnResult.Add("商品存在", "1");
            returnResult.Add("商品标题", list[0]);

            //抓取商品主图，缩略图地址去掉 "_50x50.jpg" 即是大图
            list = BaseTools.str_FindStr(GoodPageStr, "<ul id=\"J_UlThumb\"", "</ul>", 1);
            if (list.Count > 0)
            {
                list = BaseTools.str_FindStr(list[0], "data-src=\"", "_50x50.jpg\"", 0, prefix: "http:");
                returnResult.Add("商品主图", string.Join(skuPic_Sign, list.ToArray()));
            }

            //销售属性：带 tb-img 的列表是颜色（可带颜色图），其余是尺码
            Dictionary<string, string> ColorPID = new Dictionary<string, string>();
            Dictionary<string, string> SizePID = new Dictionary<string, string>();
            Dictionary<string, string> ColorIMG = new Dictionary<string, string>();
            // Each <ul data-property> block is one sales property. A later block of the same kind
            // overwrites the 颜色 or 尺码 entry, while the ID maps keep accumulating across blocks.
            foreach (string prop in BaseTools.str_FindStr(GoodPageStr, "<ul data-property=\"", "</ul>", 0))
            {
                // Only the opening tag, up to its first >, is tested for tb-img, so a class on an
                // inner element does not make the block a colour list.
                bool isColor = prop.Substring(0, prop.IndexOf(">")).Contains("tb-img");
                string names = "";
                foreach (string li in BaseTools.str_FindStr(prop, "<li data-value=\"", "</li>", 0))
                {
                    // The value ID is the data-value text up to its closing quote. The SKU loop
                    // later matches the ';'-separated parts of each price key against these IDs.
                    string pid = li.Substring(0, li.IndexOf("\""));
                    string name = BaseTools.str_FindStr(li, "<span>", "</span>", 1)[0];
                    List<string> img = BaseTools.str_FindStr(li, "background:url(", "_30x30.jpg)", 1, prefix: "http:");
                    // For items 红 with image http:x and 蓝 without one, names becomes 红 + sku_Sign
                    // + http:x + skuPic_Sign + 蓝.
                    names += (names == "" ? "" : skuPic_Sign) + name + (img.Count > 0 ? sku_Sign + img[0] : "");
                    if (isColor)
                    {
                        ColorPID[pid] = name;
                        if (img.Count > 0) ColorIMG[pid] = img[0];
                    }
                    else
                    {
                        SizePID[pid] = name;
                    }
                }
                returnResult[isColor ? "颜色" : "尺码"] = names;
            }

            //抓取商品属性，其中的 "货号:" 给商品货号
            list = BaseTools.str_FindStr(GoodPageStr, "<ul class=\"attributes-list\">", "</ul>", 1);
            if (list.Count > 0)
            {
                // Each attribute is the text after the first > of an <li>, up to </li>, with
                // &nbsp; removed.
                list = BaseTools.str_FindStr(list[0], ">", "</li>", 0, oldStr: "&nbsp;", newStr: "");
                // Escapes are decoded only in the joined 商品属性 string. The 货号 loop below reads the
                // undecoded list items.
                string attributeStr = BaseTools.UnicodeReplace(string.Join(skuPic_Sign, list.ToArray()));
                returnResult.Add("商品属性", attributeStr);
                foreach (string attr in list)
                {
                    // Substring(3) drops the three characters of "货号:". A later match overwrites
                    // an earlier one.
                    if (attr.StartsWith("货号:")) returnResult["商品货号"] = attr.Substring(3).Trim();
                }
            }

            //g_config 里的商品ID和描述地址，去掉空格后再找
            string g_config = GoodPageStr.Replace(" ", "");
            list = BaseTools.str_FindStr(g_config, "itemId:'", "'", 1);
            string goodid = list.Count > 0 ? list[0] : "";
            returnResult.Add("商品ID", goodid);

            //抓取商品详情图：描述页里的每个 src
            list = BaseTools.str_FindStr(g_config, "descUrl:'", "'", 1);
            if (list.Count > 0)
            {
                // The captured address gets http: in front, the page is decoded as GBK, and every
                // src="…" value becomes one detail image.
                string desc = OpenUrl("http:" + list[0], "Get", "", false, null, System.Text.Encoding.GetEncoding("gbk"));
                returnResult.Add("商品详情图", string.Join(skuPic_Sign, BaseTools.str_FindStr(desc, "src=\"", "\"", 0).ToArray()));
            }

            //依据价格和库存的URL抓取价格库存数据
            Dictionary<string, string> h_str = new Dictionary<string, string>();
            h_str.Add("Referer", "https://item.taobao.com/item.htm?id=" + goodid);
            string sib = OpenUrl("https://detailskip.taobao.com/service/getData/1/p2/item/detail/sib.htm?itemId=" + goodid + "&modules=dynStock,price,originalPrice,xmpPromotion", "Get", "", true, h_str, System.Text.Encoding.GetEncoding("gbk"));
            sib = BaseTools.UnicodeReplace(sib.Replace("\\\"", "\"").Replace("\\\\", "\\").Replace("\\/", "/"));
            // 未登录等情况下没有成功标记，这时不给价格
            if (sib.IndexOf("\"code\":0,\"message\":\"SUCCESS\"}") < 0) return returnResult;

            // Each map reads one section bounded by the next section's key: original price, then
            // stock, then promotion price. An end key that does not follow its start key leaves
            // that map empty.
            Dictionary<string, string> yuanjia = SibTable(sib, "\"originalPrice\"", "\"dynStock\"", "\"price\":\"", "\"");
            Dictionary<string, string> kucun = SibTable(sib, "\"sku\"", "\"promotion\"", "\"stock\":", "}");
            Dictionary<string, string> cuxiao = SibTable(sib, "\"promoData\"", "\"saleDetailMap\"", "\"price\":\"", "\"");

            // 每个 SKU 一行：属性ID、颜色、尺码、颜色图、现价、原价、库存、商品ID、1；缺的颜色尺码图为 "--"，缺库存为 "-"
            string skuStr = "";
            List<double> price = new List<double>();
            // SKU rows are driven by the original-price keys; "def" is the item-level default and
            // gets no row.
            foreach (string key in yuanjia.Keys)
            {
                if (key == "def") continue;
                string color = "--", size = "--", img = "--";
                // A key like "A;B" holds one value ID per property. An ID in the colour map sets
                // the colour and image, one in the size map sets the size, and any field left
                // unmatched stays "--".
                foreach (string pid in key.Split(';'))
                {
                    if (ColorPID.ContainsKey(pid))
                    {
                        color = ColorPID[pid];
                        if (ColorIMG.ContainsKey(pid)) img = ColorIMG[pid];
                    }
                    if (SizePID.ContainsKey(pid)) size = SizePID[pid];
                }
                // 有促销价时现价取促销价
                string xianjia = cuxiao.ContainsKey(key) ? cuxiao[key] : yuanjia[key];
                price.Add(Convert.ToDouble(xianjia));
                // For key "A;B" with price 99, original 129 and stock 5, the fields are A;B,
                // colour, size, image, 99, 129, 5, the item ID and 1, joined by sku_Sign. The row
                // then ends with skuPic_Sign and CRLF.
                skuStr += key + sku_Sign + color + sku_Sign + size + sku_Sign + img + sku_Sign + xianjia + sku_Sign + yuanjia[key] + sku_Sign
                    + (kucun.ContainsKey(key) ? kucun[key] : "-") + sku_Sign + goodid + sku_Sign + "1" + skuPic_Sign + "\r\n";
            }
            returnResult.Add("商品SKU图构造", skuStr);
            // 原价 comes only from the "def" entry, never from a SKU.
            if (yuanjia.ContainsKey("def")) returnResult.Add("原价", yuanjia["def"]);

            // 商品价格取各 SKU 现价的最高价；没有 SKU 时取默认的促销价或原价
            if (price.Count == 0 && cuxiao.ContainsKey("def")) price.Add(Convert.ToDouble(cuxiao["def"]));
            if (price.Count == 0 && yuanjia.ContainsKey("def")) price.Add(Convert.ToDouble(yuanjia["def"]));
            // Prices 59 and 79.5 give "79.5".
            if (price.Count > 0) returnResult.Add("商品价格", System.Linq.Enumerable.Max(price).ToString());
            return returnResult;
        }

        /// <summary>
        /// 从价格库存服务的一段（startStr 到 endStr）里取出 {"def" 或 "属性值ID;属性值ID" : 值}，
        /// 值在每项里 valueStart 与 valueEnd 之间，没有值的项不要
        /// </summary>
        private Dictionary<string, string> SibTable(string sib, string startStr, string endStr, string valueStart, string valueEnd)
        {
            Dictionary<string, string> table = new Dictionary<string, string>();
            // With onlyFirst = 1, only the first startStr..endStr span is read, so this loop runs
            // zero or one time.
            foreach (string block in BaseTools.str_FindStr(sib, startStr, endStr, 1))
            {
                // Entries are cut from each quote to the next }, and the } is added back as a
                // suffix so that a valueEnd of "}" can still match. For example, the text
                // ";A;B;":{"stock":3} becomes the entry ;A;B;":{"stock":3}, whose value between
                // "stock": and } is 3.
                foreach (string entry in BaseTools.str_FindStr(block, "\"", "}", 0, suffix: "}"))
                {
                    List<string> value = BaseTools.str_FindStr(entry, valueStart, valueEnd, 1);
                    // The key is the entry text up to its first quote, with ';' trimmed from both
                    // ends: ";A;B;" becomes "A;B". Entries without valueStart are dropped, and a
                    // repeated key keeps its last value.
                    if (value.Count > 0) table[entry.Substring(0, entry.IndexOf("\"")).Trim(';')] = value[0];
                }
            }
            return table;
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
            // Each property of the async JSON becomes a URL-encoded query parameter. For example,
            // {"a":"1 2"} adds &a=1+2.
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
                // A missing required flag becomes "false". Options, when present, keep their reply
                // order.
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
            return UpLoadFile("https://stream-upload.taobao.com/api/upload.api?_input_charset=utf-8&appkey=tu&folderId=0&watermark=false&autoCompress=true", "file", fileName, pic, true);
        }

        /// <summary>
        /// 读类目应答 {"data":[{"name":"分组","cats":[{"sid":"..","name":"..","leaf":false}]}]}
        /// </summary>
        private Category_List LoadCates(string url, string parentID)
        {
            string json = OpenUrl(url, "get", "", true, null, System.Text.Encoding.UTF8);
            Category_List list = new Category_List();
            // Every category in every group goes into one flat list. The group's name goes to
            // Range, and parentID ("0" for the top level) goes to ParentID.
            foreach (var g in Newtonsoft.Json.Linq.JObject.Parse(json)["data"])
            {
                foreach (var c in g["cats"])
                {
                    Category cate = new Category();
                    cate.ID = (string)c["sid"];
                    cate.ParentID = parentID;
                    cate.Tilte = (string)c["name"];
                    cate.Range = (string)g["name"];
                    // leaf true means no children, so haveChildCate is its negation.
                    cate.haveChildCate = !(bool)c["leaf"];
                    list.Add(cate);
                }
            }
            return list;
        }
    }
}
