/*
 * Turns the HTML of one site's product page into a dictionary of Chinese-keyed string fields,
 * using BaseTools.str_FindStr for block and value searches. Title, price, main and detail images,
 * sizes, colours and properties are read in turn, and each list is joined with "*M*-*FG2*". The
 * size and colour sections try li title attributes first. If that finds nothing, they fall back to
 * the plain <li> texts of the same block, which is kept in XMInfo for that retry. Sizes, colours
 * and the price are passed to the inherited GetSkuMapStr. ColorPicUrl and OtherPrice stay empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CyviRo;
using CyviRo.Model;
using System.Web;

namespace TaoBaoTest.CyviRo
{
    public class go22mmTools : K3CommonTools,I_CyviRo
    {
        /// <summary>
        /// Returns only "商品存在" = "0" when no title is found. Otherwise each key is added once, in
        /// the order below.
        /// </summary>
        public Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            Dictionary<string, string> MyDic = new Dictionary<string, string>();
            List<string> Sku = new List<string>();
            List<string> Sku_Color = new List<string>();
            List<string> ColorPicUrl = new List<string>();
            string Price = "";
            string OtherPrice = "";

            // The title runs from <title> to the first "-". For "<title>Dress A-Shop</title>" it
            // is "Dress A", so a title that itself holds "-" is cut short.
            string starttag = "<title>"; string endtag = "-";
            List<string> tmpList = global::CyviRo.BaseTools.str_FindStr(GoodPageStr,starttag,endtag,1);
            if (tmpList.Count > 0)
            {
                MyDic.Add("商品标题", tmpList[0]);
            }
            else
            {
                MyDic.Add("商品存在", "0");
                return MyDic;
            }

            // The price is read straight from the content attribute of the og:product:price tag.
            starttag = "og:product:price\" content=\""; endtag="\"";
            tmpList = global::CyviRo.BaseTools.str_FindStr(GoodPageStr,starttag,endtag,1);
            if (tmpList.Count > 0)
            {
                Price = tmpList[0];

                MyDic.Add("商品价格", Price);
            }
            else
            {
                // A missing price adds a flag key, and Price stays "" for GetSkuMapStr.
                MyDic.Add("商品价格存在", "0");
            }


            starttag = "small-img-list"; endtag = "</div>";
            tmpList = global::CyviRo.BaseTools.str_FindStr(GoodPageStr, starttag, endtag,1);
            starttag = "src=\""; endtag ="\"";
            if (tmpList.Count > 0)
            {
                // Unlike the other image searches, the extra trailing arguments go to the inner
                // src search here.
                tmpList = global::CyviRo.BaseTools.str_FindStr(tmpList[0],starttag,endtag,0,false,false,false,"","","_220","_750");
            }
            else
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr("", starttag, endtag, 0, false, false, false, "", "", "_220", "_750");
            }
            string PicUrlS = "";
            foreach (string tmpItem in tmpList)
            {               
                if (PicUrlS != "")
                {
                    PicUrlS += "*M*-*FG2*" + tmpItem;
                }
                else
                {
                    PicUrlS = tmpItem;
                }
            }
            MyDic.Add("商品主图", PicUrlS);


            starttag = "product-details-content"; endtag = "\"download-box\"";
            // Detail images are the data-url="..." values between product-details-content and the
            // download-box marker.
            tmpList = global::CyviRo.BaseTools.str_FindStr(GoodPageStr, starttag, endtag,1);
            starttag = "data-url=\""; endtag = "\"";
            if (tmpList.Count > 0)
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr(tmpList[0], starttag, endtag, 0);
            }
            else
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr("", starttag, endtag, 0);
            }
           
            string PicUrlS2 = ""; 
            foreach (string tmpItem in tmpList)
            {               
                if (PicUrlS2 != "")
                {
                    PicUrlS2 += "*M*-*FG2*" + tmpItem;
                }
                else
                {
                    PicUrlS2 = tmpItem;
                }
            }
            MyDic.Add("商品详情图", PicUrlS2);

            

            starttag = "\"properties-box";endtag="</ul>";
            tmpList = global::CyviRo.BaseTools.str_FindStr(GoodPageStr,starttag,endtag,1);
            // The block is kept in XMInfo because tmpList is overwritten by the inner search and
            // the fallback needs the block again.
            string XMInfo = ""; if (tmpList.Count > 0) { XMInfo = tmpList[0]; }
            starttag = "<li title=\""; endtag = "\"";
            if (tmpList.Count > 0)
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr(tmpList[0],starttag,endtag,0);
            }
            else
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr("", starttag, endtag, 0);
            }
            
            // If no li title attributes are found, each <li> text in the saved block is taken as a
            // size instead.
            if (tmpList.Count == 0)
            {
                starttag = "<li>"; endtag = "</li>";
                tmpList = global::CyviRo.BaseTools.str_FindStr(XMInfo, starttag, endtag, 0);
            }

            // Sku keeps this list object even though tmpList is reassigned afterwards.
            Sku = tmpList;

            string SkuS = "";
            foreach (string tmpItem in tmpList)
            {                
                if (SkuS != "")
                {
                    SkuS += "*M*-*FG2*" + tmpItem;
                }
                else
                {
                    SkuS= tmpItem;
                }
            }
            MyDic.Add("商品尺码", SkuS);


            starttag = "properties-box-c"; endtag = "</ul>";
            tmpList = global::CyviRo.BaseTools.str_FindStr(GoodPageStr, starttag, endtag, 1);
            // XMInfo is reset, so the colour fallback can never reuse the size block.
            XMInfo = ""; if (tmpList.Count > 0) { XMInfo = tmpList[0]; }
            starttag = "<li title=\""; endtag = "\"";
            if (tmpList.Count > 0)
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr(tmpList[0], starttag, endtag, 0);
            }
            else
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr("", starttag, endtag, 0);
            }

            if (tmpList.Count == 0)
            {
                starttag = "<li>"; endtag = "</li>";
                tmpList = global::CyviRo.BaseTools.str_FindStr( XMInfo ,starttag,endtag,0);
            }
            
            // Sku_Color comes from the same two-step search as the sizes, run on the
            // properties-box-c block.
            Sku_Color = tmpList;
                       
            string Sku_ColorS = "";
            foreach (string tmpItem in tmpList)
            {                
                if (Sku_ColorS != "")
                {
                    Sku_ColorS += "*M*-*FG2*" + tmpItem;
                }
                else
                {
                    Sku_ColorS = tmpItem;
                }
            }
            MyDic.Add("商品颜色", Sku_ColorS);

            starttag = "<div class=\"details-item\">"; endtag = "</div>";
            tmpList = global::CyviRo.BaseTools.str_FindStr(GoodPageStr, starttag, endtag, 1);
            // Each property starts at an <li class= item inside the details-item div.
            starttag="<li class="; endtag="</li>";
            if (tmpList.Count > 0)
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr(tmpList[0],starttag,endtag,0);
            }
            else
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr("", starttag, endtag, 0);
            }
            
            string PropertyS = "";
            foreach(string tmpItem in tmpList)
            {
                starttag="\">"; endtag = "<a c";
                 // Each item is first cut from "\">" to "<a c". The starttag and endtag variables
                 // are reused here, because the outer searches that used them are finished.
                 List<string> tmpList2 = global::CyviRo.BaseTools.str_FindStr(tmpItem,starttag,endtag,0);
                if (tmpList2.Count > 0)
                {
                    // Unlike the other joins, the separator goes before every item, so a non-empty
                    // result begins with it: items A and B give "*M*-*FG2*A*M*-*FG2*B". Full-width
                    // colons and newlines are removed and the text is trimmed.
                    PropertyS += "*M*-*FG2*" + tmpList2[0].Replace("：", "").Replace("\n", "").Trim();
                }
                else
                {
                    starttag = "\">"; endtag = "：";
                    // An item matching neither form is left out.
                    List<string> tmpList3 = global::CyviRo.BaseTools.str_FindStr(tmpItem, starttag, endtag, 0);
                    if (tmpList3.Count > 0)
                    {
                        PropertyS += "*M*-*FG2*" + tmpList3[0].Replace("：", "").Replace("\n", "").Trim();
                    }
                }

            }
            MyDic.Add("商品属性", PropertyS);
            List<string> DefSKUs = new List<string>();

            // GetSkuMapStr receives the size and colour lists, an empty ColorPicUrl, Price and an
            // empty OtherPrice.
            DefSKUs = GetSkuMapStr(Sku, Sku_Color, ColorPicUrl, Price, OtherPrice);

            MyDic.Add("商品SKU图构造", String.Join("*M*-*FG2*", DefSKUs.ToArray()));

            return MyDic;

        }

        /// <summary>
        /// Each remaining I_CyviRo member throws NotSupportedException.
        /// </summary>
        public Dictionary<string, string> Get_ItemInfoByGoodID(string GoodID)
        {
            throw new NotSupportedException();
        }

        public string Login(string uName, string passwd)
        {
            throw new NotSupportedException();
        }



        public Category_List Get_Category()
        {
            throw new NotSupportedException();
        }

        public Dictionary<string, string> Get_Brands(string CategoryID)
        {
            throw new NotSupportedException();
        }

        public Category_List Get_Category(string cateID)
        {
            throw new NotSupportedException();
        }

        public bool DownloadPicture(string PicPath, string SavePath)
        {
            throw new NotSupportedException();
        }
    }
}
