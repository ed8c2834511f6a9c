/*
 * Turns the HTML source of a product page into a dictionary of string fields with Chinese key
 * names. Get_ItemInfo starts from the fields CommonFind returns for the page and reads the price
 * from them. It then adds main images, detail images, sizes, colors and property names. Each of
 * these is found with BaseTools.str_FindStr, usually in two steps: first a surrounding block, then
 * the values inside it. Fields with several values are joined with the "*M*-*FG2*" separator.
 * Last, the size and color lists and the price go to GetSkuMapStr, and its results are joined into
 * the SKU map field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyviRo;
using CyviRo.Model;

using System.Web;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json.Linq;


namespace TaoBaoTest.CyviRo
{
    public class K3Tools : K3CommonTools, I_CyviRo
    {

        public bool DownloadPicture(string PicPath, string SavePath)
        {
            throw new NotImplementedException();
        }

        public Dictionary<string, string> Get_Brands(string CategoryID)
        {
            throw new NotImplementedException();
        }

        public Category_List Get_Category()
        {
            throw new NotImplementedException();
        }

        public Category_List Get_Category(string cateID)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The result is CommonFind's dictionary, extended in place. Dictionary.Add throws
        /// ArgumentException on an existing key, so CommonFind must not already supply any of the
        /// keys added below.
        /// </summary>
        public Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            Dictionary<string, string> dicinfo = new Dictionary<string, string>();
            //取商品信息
            dicinfo = CommonFind(GoodPageStr);
            List<string> list_size = new List<string>();
            List<string> list_color = new List<string>();
            List<string> list_ColorPic = new List<string>();
            string CurrentPrice = "";
            string MinPrice = "";

            // The indexer throws KeyNotFoundException when CommonFind returned no "商品价格" entry, so
            // the rest of the page is parsed only if a price was found. This price is later passed
            // in the MinPrice slot, and CurrentPrice stays empty.
            MinPrice = dicinfo["商品价格"];


            string startStr = "tb-selected";
            string endStr = "下载记录</a>";
            // The outer block runs from the selected-thumbnail marker to the download-record link.
            // Only its first match is searched for big="..." attributes.
            List<string> findStr = BaseTools.str_FindStr(GoodPageStr, startStr, endStr, 1, false, false, false);
            //主图
            startStr = "big=\"";
            endStr = "\"";
            if (findStr.Count>0)
            {
                findStr = BaseTools.str_FindStr(findStr[0], startStr, endStr, 0, false, false, false);
            }
            else
            {
                // When no block is found, the search runs on an empty string rather than being
                // skipped. findStr is reassigned in both branches, and the join below runs either
                // way.
                findStr = BaseTools.str_FindStr("", startStr, endStr, 0, false, false, false);
            }
            string goodpic = "";
            // The loop joins the values in order. For example, ["a.jpg", "b.jpg"] becomes
            // "a.jpg*M*-*FG2*b.jpg", and an empty list leaves the field as "".
            foreach (var item in findStr)
            {
                if (goodpic != "")
                {
                    goodpic = goodpic + "*M*-*FG2*" +  item;
                }
                else
                {
                    goodpic = item;
                }
            }
            dicinfo.Add("商品主图", goodpic);
            //截取商品详情
            startStr = "id=\"productmemo\"";
            endStr = "id=\"downl";
            // The detail block runs from the productmemo element up to the first text starting
            // with id="downl.
            findStr = BaseTools.str_FindStr(GoodPageStr, startStr, endStr, 1, false, false, false);
         
            startStr = "http://img.";
            endStr = "_750x750.jpg";
            if (findStr.Count > 0)
            {
                findStr = BaseTools.str_FindStr(findStr[0], startStr, endStr, 0, false, false, false, "http://img.", "_750x750.jpg");
            }
            else
            {
                findStr = BaseTools.str_FindStr("", startStr, endStr, 0, false, false, false, "http://img.", "_750x750.jpg");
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
            startStr = "<p class=\"bot b_size\">";
            endStr = "</p>";
            findStr = BaseTools.str_FindStr(GoodPageStr, startStr, endStr, 1, false, false, false);
            string size = "";
            if (findStr.Count>0)
            {
                // The "尺码：" label and newlines are removed before splitting on ';'. For example,
                // "尺码：S;M;L" gives ["S","M","L"]. A trailing ';' adds an empty last entry, and
                // that entry is still joined.
                list_size = findStr[0].Replace("尺码：","").Replace("\n", "").Trim().Split(';').ToList();
            }
            else
            {
                // null marks "no size block". The guard below then leaves the size field empty,
                // and this null is the value that reaches GetSkuMapStr.
                list_size = null;
            }
            if (list_size != null && list_size.Count > 0)
            {
                for (int j = 0; j < list_size.Count; j++)
                {
                    if (size != "")
                    {
                        size = size + "*M*-*FG2*" + list_size[j];
                    }
                    else
                    {
                        size = list_size[j];
                    }
                }
            }
            dicinfo.Add("商品尺码", size);
            //截取color
            startStr = "<p class=\"bot\">颜色";
            endStr = "</p>";
            findStr = BaseTools.str_FindStr(GoodPageStr, startStr, endStr, 1, false, false, false);
            startStr = ">";
            endStr = "</span>";
            if (findStr.Count > 0)
            {
                // Only the first span text after '>' in the color paragraph is used, so all colors
                // must sit in that one span, separated by ';'.
                findStr = BaseTools.str_FindStr(findStr[0], startStr, endStr, 0, false, false, false);
            }
            else
            {
                findStr = BaseTools.str_FindStr("", startStr, endStr, 0, false, false, false);
            }
            string color = "";
            if (findStr.Count > 0)
            {
                list_color = findStr[0].Replace("\n", "").Trim().Split(';').ToList();
            }
            else
            {
                list_color = null;
            }
            if (list_color != null && list_color.Count > 0)
            {
                for (int j = 0; j < list_color.Count; j++)
                {
                    if (color != "")
                    {
                        color = color + "*M*-*FG2*" + list_color[j];
                    }
                    else
                    {
                        color = list_color[j];
                    }
                }
            }
            dicinfo.Add("商品颜色", color);
            //截取商品属性
            startStr = "\"propshowbox";
            endStr = "id=\"downl";
            // The property block starts at "propshowbox" and ends at the same download marker as
            // the detail block.
            findStr = BaseTools.str_FindStr(GoodPageStr, startStr, endStr, 0, false, false, false);
            startStr = "title=\"";
            endStr = ":";
            if (findStr.Count > 0)
            {
                // Each property name is the text of a title="..." attribute up to its first ':'.
                findStr = BaseTools.str_FindStr(findStr[0], startStr, endStr, 0, false, false, false, "", "", "点击搜索：");
            }
            else
            {
                findStr = BaseTools.str_FindStr("", startStr, endStr, 0, false, false, false, "", "", "点击搜索：");
            }
            string pros = "";
            foreach (var item in findStr)
            {
                if (pros != "")
                {
                    pros = pros + "*M*-*FG2*" + item;
                }
                else
                {
                    pros = item;
                }
            }
            dicinfo.Add("商品属性", pros);


            List<string> ret = new List<string>();
            // GetSkuMapStr gets the price as MinPrice, an empty CurrentPrice and an empty
            // color-picture list. Either list may be null here, as noted above.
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
