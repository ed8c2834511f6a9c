/*
 * Scrapes a product page's HTML, plus SKU data fetched over HTTP, into a dictionary of string
 * fields with Chinese key names. Get_ItemInfo reads the title, price, main images and detail
 * images from the page. It then takes the page's data-gid value and requests the SKU text for that
 * id. Sizes, colors and color pictures all come from that response, and property names come from
 * the spec table. Raw size and color values are decoded with Unicode2String for the output fields,
 * and decoded again before they go to GetSkuMapStr together with the color pictures and the page
 * price.
 */
using CyviRo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TaoBaoTest.CyviRo
{
    public class juanpiTools : K3CommonTools, I_CyviRo
    {

        public bool DownloadPicture(string PicPath, string SavePath)
        {
            throw new NotImplementedException();
        }

        public Dictionary<string, string> Get_Brands(string CategoryID)
        {
            throw new NotImplementedException();
        }

        public global::CyviRo.Model.Category_List Get_Category()
        {
            throw new NotImplementedException();
        }

        public global::CyviRo.Model.Category_List Get_Category(string cateID)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Fields with several values are joined with "*M*-*FG2*". MinPrice is never set in this
        /// method, so only CurrentPrice carries the price.
        /// </summary>
        public Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            Dictionary<string, string> dicinfo = new Dictionary<string, string>();
            List<string> list_size = new List<string>();
            List<string> list_color = new List<string>();
            List<string> list_ColorPic = new List<string>();
            string CurrentPrice = "";
            string MinPrice = "";
            string startStr = "<h1>";
            string endStr = "</h1>";
            List<string> findStr = BaseTools.str_FindStr(GoodPageStr, startStr, endStr, 1, false, false, false);
            if (findStr.Count > 0)
            {
                // Newlines inside the h1 are removed and the title is trimmed.
                dicinfo.Add("商品标题", findStr[0].Replace("\n", "").Trim());
            }
            else
            {
                dicinfo.Add("商品存在", "0");
                // On this path the only entry is "商品存在" = "0". Callers must check that key before
                // reading any other key.
                return dicinfo;
            }
            //价格
            startStr = "\"js-cprice\">";
            endStr = "</span>";
            findStr = BaseTools.str_FindStr(GoodPageStr, startStr, endStr, 1, false, false, false);
            if (findStr.Count > 0)
            {
                CurrentPrice = findStr[0];
                dicinfo.Add("商品价格", CurrentPrice);
            }
            else
            {
                // A missing price only adds the flag entry. Parsing goes on with CurrentPrice left
                // as "".
                dicinfo.Add("商品价格存在", "0");
            }
            //主图
            startStr = "<li class=\"cur\">";
            endStr = "</ul>";
            findStr = BaseTools.str_FindStr(GoodPageStr, startStr, endStr, 1, false, false, false, "", "", "https:", "http:");
            startStr = "src=\"";
            endStr = "_800x800.jpg";
            if (findStr.Count > 0)
            {
                // Main pictures are the src values that end in "_800x800.jpg". Thumbnails in any
                // other size are not found.
                findStr = BaseTools.str_FindStr(findStr[0], startStr, endStr, 0, false, false, false, "", "_800x800.jpg");
            }
            else
            {
                findStr = BaseTools.str_FindStr("", startStr, endStr, 0, false, false, false, "", "_800x800.jpg");
            }
            string goodpic = "";
            foreach (var item in findStr)
            {
                if (goodpic != "")
                {
                    goodpic = goodpic + "*M*-*FG2*" + item;
                }
                else
                {
                    goodpic = item;
                }
            }
            dicinfo.Add("商品主图", goodpic);
            //截取商品详情
            startStr = "整体款式</span>";
            endStr = ">参数规格";
            // The detail block lies between the "整体款式" tab label and the "参数规格" tab.
            findStr = BaseTools.str_FindStr(GoodPageStr, startStr, endStr, 1, false, false, false, "", "", "https:", "http:");
            startStr = "goods_desc_img lazy\" d-src=\"";
            endStr = ".jpg";
            if (findStr.Count > 0)
            {
                // Detail pictures come from the d-src attribute of the lazy-loaded description
                // images, up to ".jpg".
                findStr = BaseTools.str_FindStr(findStr[0], startStr, endStr, 0, false, false, false, "", ".jpg");
            }
            else
            {
                findStr = BaseTools.str_FindStr("", startStr, endStr, 0, false, false, false, "", ".jpg");
            }
            string desPic = "";
            foreach (var item in findStr)
            {
                if (desPic != "")
                {
                    desPic = desPic + "*M*-*FG2*" + item;
                }
                else
                {
                    desPic = item;
                }
            }
            dicinfo.Add("商品详情图", desPic);




            //截取sku
            //gid
            string gid = "";
            startStr = "data-gid=\"";
            endStr = "\"";
            // Only the first data-gid value is used. When there is none, gid is "" and the request
            // below is still sent.
            findStr = BaseTools.str_FindStr(GoodPageStr, startStr, endStr, 1, false, false, false);
            if (findStr.Count > 0)
            {
                gid = findStr[0];
            }
            else
            {
                gid = "";
            }
            string geturl = "http://m.juanpi.com/shop/getSku?gid=" + gid;
            // The response is decoded as GB2312 and then searched as plain text with the same
            // marker search. It is not parsed as JSON.
            string skujson = OpenUrl(geturl, "Get", "", false, null, System.Text.Encoding.GetEncoding("gb2312"));
            //截取size
            startStr = "\"ss_av_fvalue\":\"";
            endStr = "\"";
            // list_size keeps the raw values as they appear in the response. Decoding happens only
            // when the output text is built.
            findStr = K3CommonTools.DelRepeatData(BaseTools.str_FindStr(skujson, startStr, endStr, 0, false, false, false));
            list_size = findStr;
            string size = "";

            foreach (var item in findStr)
            {
                string sizestr = K3CommonTools.Unicode2String(item);
                if (size != "")
                {
                    size = size + "*M*-*FG2*" + sizestr;
                }
                else
                {
                    size = sizestr;
                }
            }
            dicinfo.Add("商品尺码", size);
            //截取color
            startStr = "\"ss_av_zvalue\":\"";
            endStr = "\"";
            findStr = K3CommonTools.DelRepeatData(BaseTools.str_FindStr(skujson, startStr, endStr, 0, false, false, false));
            list_color = findStr;
            string color = "";

            foreach (var item in findStr)
            {
                string colorstr = K3CommonTools.Unicode2String(item);
                if (color != "")
                {
                    color = color + "*M*-*FG2*" + colorstr;
                }
                else
                {
                    color = colorstr;
                }
            }
            dicinfo.Add("商品颜色", color);
            //截取image
            startStr = "\"ss_av_zpic\":\"";
            endStr = "\"";
            findStr = K3CommonTools.DelRepeatData(BaseTools.str_FindStr(skujson,
                startStr, endStr, 0, false, false, false));
            string imgpic = "";
            foreach (var item in findStr)
            {
                string imgstr = K3CommonTools.Unicode2String(item).Replace("\\", "");
                startStr = "https://";
                endStr = "_800x800.jpg";
                List<string> skupic = K3CommonTools.DelRepeatData(BaseTools.str_FindStr(
                    imgstr, startStr, endStr, 0, false, false, false, "https://", "_800x800.jpg"));
                // 不是 https 开头或没有 _800x800 后缀的图整个用，颜色和图的顺序不变
                if (skupic.Count == 0) skupic.Add(imgstr);
                if (imgpic != "")
                {
                    // Every picture address is rewritten from https to http before it is stored.
                    imgpic = imgpic + "*M*-*FG2*" + skupic[0].Replace("https://", "http://");
                }
                else
                {
                    imgpic = skupic[0].Replace("https://", "http://");
                }
                // list_ColorPic gets exactly one entry for each zpic value, in the same order.
                // This is the list that GetSkuMapStr later receives.
                list_ColorPic.Add(skupic[0].Replace("https://", "http://"));
            }
            dicinfo.Add("商品SKU图", imgpic);
            //截取商品属性
            startStr = ">参数规格</span>";
            endStr = "</table>";
            // The property table runs from the "参数规格" label to the end of the first table after
            // it.
            findStr = BaseTools.str_FindStr(GoodPageStr, startStr, endStr, 1, false, false, false, "", "", " ", "");
            startStr = "<td";
            endStr = "</td>";
            if (findStr.Count > 0)
            {
                findStr = BaseTools.str_FindStr(findStr[0], startStr, endStr, 0, false, false, false, "", "", " ", "");
            }
            else
            {
                findStr = BaseTools.str_FindStr("", startStr, endStr, 0, false, false, false, "", "", " ", "");
            }
            string pros = "";
            //产地：韩国 | 尺码：S、M、L
            foreach (var item in findStr)
            {
                startStr = "\">";
                endStr = "：";
                // Take the sample in the comment above: a cell ` class="k">产地：韩国` yields "产地". Two
                // such cells give "产地*M*-*FG2*尺码". A plain "<td>" cell has no `">` before its
                // text, so it is skipped as well.
                List<string> temp = BaseTools.str_FindStr(item, startStr, endStr, 0, false, false, false);
                if (temp.Count == 0) continue;//没有属性或没有全角冒号的格子不要
                if (pros != "")
                {
                    pros = pros + "*M*-*FG2*" + temp[0];
                }
                else
                {
                    pros = temp[0];
                }
            }
            dicinfo.Add("商品属性", pros);


            List<string> ret = new List<string>();

            // Decoded copies are built here so that GetSkuMapStr sees the same text as the size
            // and color fields, while list_size and list_color stay raw.
            List<string> list_color_tmp_utf8 = new List<string>();
            foreach (var item in list_color)
            {
                string colorstr = K3CommonTools.Unicode2String(item);
                list_color_tmp_utf8.Add(colorstr);
            }
            List<string> list_size_tmp_utf8 = new List<string>();
            foreach (var item in list_size)
            {
                string sizestr = K3CommonTools.Unicode2String(item);
                list_size_tmp_utf8.Add(sizestr);
            }



            // MinPrice is "" and CurrentPrice is the page price, or "" when none was found.
            ret = GetSkuMapStr(list_size_tmp_utf8, list_color_tmp_utf8, list_ColorPic, MinPrice, CurrentPrice);
            dicinfo.Add("商品SKU图构造", string.Join("*M*-*FG2*", ret.ToArray()));
            return dicinfo;
        }

        public Dictionary<string, string> Get_ItemInfoByGoodID(string GoodID)
        {
            throw new NotImplementedException();
        }

        public string Login(string uName, string passwd)
        {
            throw new NotImplementedException();
        }
    }
}
