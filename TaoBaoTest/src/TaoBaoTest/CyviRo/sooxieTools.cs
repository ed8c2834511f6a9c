/*
 * Turns a product page's HTML into a dictionary of string fields with Chinese key names.
 * Get_ItemInfo takes the title from the <title> element and cuts off everything from the
 * item-number label on. If there is no title, it returns at once. It then reads the price,
 * thumbnail images, detail images, size and color link texts, and property names, each with a
 * two-step marker search through BaseTools.str_FindStr, and joins list fields with "*M*-*FG2*".
 * The size and color lists and the current price then go to GetSkuMapStr, and its results form the
 * SKU map field.
 */
using CyviRo;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TaoBaoTest.CyviRo
{
    public class sooxieTools : K3CommonTools, I_CyviRo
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
        /// list_ColorPic and MinPrice are never filled in this method, so GetSkuMapStr gets them
        /// empty.
        /// </summary>
        public Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            Dictionary<string, string> dicinfo = new Dictionary<string, string>();
            List<string> list_size = new List<string>();
            List<string> list_color = new List<string>();
            List<string> list_ColorPic = new List<string>();
            string CurrentPrice = "";
            string MinPrice = "";
       
            //截取商品标题
            string startStr = "<title>";
            string endStr = "</title>";
            List<string> findStr = BaseTools.str_FindStr(GoodPageStr, startStr, endStr, 1, false, false, false);
            if (findStr.Count > 0)
            {
                string GoodTitle = findStr[0];
                // Everything from "货号：" on is dropped and the rest is not trimmed. For example,
                // "女鞋 货号：123" gives "女鞋 ". Without the label, the whole title is kept.
                int index = GoodTitle.IndexOf("货号：");
                if (index >= 0)
                {
                    GoodTitle = GoodTitle.Substring(0, index);
                }
                dicinfo.Add("商品标题", GoodTitle);
            }
            else
            {
                dicinfo.Add("商品存在", "0");
                // With no <title>, the dictionary holds only "商品存在" = "0".
                return dicinfo;
            }
            //价格
            startStr = "￥</font><em>";
            endStr = "</em>";
            // The price is the text in the <em> right after the "￥" font tag. If none is found,
            // only a flag is added and CurrentPrice stays "".
            findStr = BaseTools.str_FindStr(GoodPageStr, startStr, endStr, 1, false, false, false);
            if (findStr.Count > 0)
            {
                CurrentPrice = findStr[0];
                dicinfo.Add("商品价格", CurrentPrice);
            }
            else
            {
                dicinfo.Add("商品价格存在", "0");
            }
            //主图
            startStr = "--缩图开始-->";
            endStr = "--缩图结束-->";
            // Thumbnails are looked for between the opening and closing thumbnail HTML comments.
            findStr = BaseTools.str_FindStr(GoodPageStr, startStr, endStr, 1, false, false, false, "", "", "https:","http:");
            startStr = "bimg='";
            endStr = "'";
            if (findStr.Count > 0)
            {
                // Picture addresses sit in single-quoted bimg attributes, so the end marker is a
                // single quote.
                findStr = BaseTools.str_FindStr(findStr[0], startStr, endStr, 0, false, false, false);
            }
            else
            {
                findStr = BaseTools.str_FindStr("", startStr, endStr, 0, false, false, false);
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
            startStr = "商品详情</li>";
            endStr = "class=\"foot";
            // The detail block starts at the "商品详情" tab item and ends at the footer element.
            findStr = BaseTools.str_FindStr(GoodPageStr, startStr, endStr, 1, false, false, false,"","","https:","http:");
            startStr = "data-url=\"";
            endStr = "\"";
            if (findStr.Count > 0)
            {
                findStr = BaseTools.str_FindStr(findStr[0], startStr, endStr, 0, false, false, false);
            }
            else
            {
                findStr = BaseTools.str_FindStr("", startStr, endStr, 0, false, false, false);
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
            //截取size
            startStr = "<ul id=\"size\">";
            endStr = "</ul>";
            // The size list is the <ul id="size"> element up to its </ul>.
            findStr = BaseTools.str_FindStr(GoodPageStr, startStr, endStr, 1, false, false, false);
            string sizeBlock = "";
            if (findStr.Count > 0)
            {
                sizeBlock = findStr[0];
            }
            startStr = ")\">";
            endStr = "</a>";
            if (findStr.Count > 0)
            {
                // Each size is a link text that follows a ")\">" sequence, such as the end of an
                // onclick handler call.
                findStr = BaseTools.str_FindStr(findStr[0], startStr, endStr, 0, false, false, false);
            }
            else
            {
                findStr = BaseTools.str_FindStr("", startStr, endStr, 0, false, false, false);
            }
            // list_size refers to findStr's current list. findStr is only reassigned afterwards,
            // so the sizes stay intact.
            list_size = findStr;
            string size = "";

            foreach (var item in findStr)
            {
                if (size != "")
                {
                    size = size + "*M*-*FG2*" + item;
                }
                else
                {
                    size = item;
                }
            }
            dicinfo.Add("商品尺码", size);
           
            //截取color
            startStr = "<ul id=\"color\"";
            endStr = "</ul>";
            findStr = BaseTools.str_FindStr(GoodPageStr, startStr, endStr, 1, false, false, false);
            startStr = ")\">";
            endStr = "</a>";
            if (findStr.Count>0)
            {
                findStr = BaseTools.str_FindStr(findStr[0], startStr, endStr, 0, false, false, false);
            }
            else
            {
                findStr = BaseTools.str_FindStr("", startStr, endStr, 0, false, false, false);
            }
            list_color = findStr;
            string color = "";

            foreach (var item in findStr)
            {
                if (color != "")
                {
                    color = color + "*M*-*FG2*" + item;
                }
                else
                {
                    color = item;
                }
            }
            dicinfo.Add("商品颜色", color);
            //截取属性
            startStr = "id=\"attributes";
            endStr = "</ul>";
            // The attribute block runs from id="attributes to the end of its list.
            findStr = BaseTools.str_FindStr(GoodPageStr, startStr, endStr, 1, false, false, false);
            startStr = "'>";
            endStr = "</li>";
            if (findStr.Count > 0)
            {
                // Item texts begin after a single-quoted attribute ("'>") and end at </li>.
                findStr = BaseTools.str_FindStr(findStr[0], startStr, endStr, 0, false, false, false,"||");
            }
            else
            {
                findStr = BaseTools.str_FindStr("", startStr, endStr, 0, false, false, false, "||");
            }
            string pros = "";

            foreach (var item in findStr)
            {
                startStr = "||";
                endStr = ": ";
                // Only the first text between "||" and ": " is taken as the name. An item
                // containing "||鞋面材质: 牛皮" yields "鞋面材质". A colon without a following space does
                // not match.
                List<string> proNames = BaseTools.str_FindStr(item, startStr, endStr, 1, false, false, false);
                if (proNames.Count == 0) continue;//没有": "的项不要
                if (pros != "")
                {
                    pros = pros + "*M*-*FG2*" + proNames[0];
                }
                else
                {
                    pros = proNames[0];
                }
            }
            dicinfo.Add("商品属性", pros);
            List<string> ret = new List<string>();          
            // GetSkuMapStr gets the link-text lists, an empty picture list, MinPrice "" and the
            // page price as CurrentPrice.
            ret = GetSkuMapStr(list_size, list_color, list_ColorPic, MinPrice, CurrentPrice);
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
