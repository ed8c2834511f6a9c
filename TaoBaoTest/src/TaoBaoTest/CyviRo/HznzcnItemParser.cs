/*
 * Turns the HTML of a product page from one family of sites into a dictionary of string fields
 * with Chinese keys. Get_ItemInfo runs a fixed series of searches through BaseTools.str_FindStr.
 * Most steps first cut a block out of the page and then pull repeated values from that block. Each
 * value list is joined with the separator "*M*-*FG2*". The sizes, colours, colour pictures and
 * both prices it collects go to the inherited GetSkuMapStr, whose joined result is the last key
 * added. Each other I_CyviRo member throws NotSupportedException.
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
    /// <summary>
    /// Inherits GetSkuMapStr from K3CommonTools and implements I_CyviRo with public methods, so its
    /// members can be called on the class type directly.
    /// </summary>
    public class HznzcnItemParser : K3CommonTools,I_CyviRo
    {
        /// <summary>
        /// Returns early with only "商品存在" = "0" when no title matches. Otherwise each key is added
        /// once, in the order below, and a list section that is absent adds an empty string.
        /// </summary>
        public Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            Dictionary<string, string> MyDic = new Dictionary<string, string>();
            // Sku, Sku_Color and ColorPicUrl keep the raw lists for GetSkuMapStr, while MyDic gets
            // the joined strings.
            List<string> Sku = new List<string>();
            List<string> Sku_Color = new List<string>();
            List<string> ColorPicUrl = new List<string>();
            string Price = ""; string OtherPrice = ""; 


            string starttag = "<title>"; string endtag = "";
            // The title end marker is chosen by which station suffix appears anywhere in the page.
            // A page with none of the three must end its title with the default suffix, or no
            // title is found.
            if (GoodPageStr.IndexOf("-货捕头广州站") != -1)
            {
                endtag = "-货捕头广州站</title>";
            }
            else if (GoodPageStr.IndexOf("-货捕头濮院站") != -1)
            {
                endtag = "-货捕头濮院站</title>";
            }
            else if (GoodPageStr.IndexOf("-货捕头织里站") != -1)
            {
                endtag = "-货捕头织里站</title>";
            }
            else
            {
                endtag = "-杭州女装网</title>";
            }

            // Only the first match is used as the title.
            List<string> tmpList = global::CyviRo.BaseTools.str_FindStr(GoodPageStr, starttag, endtag,1);
            if (tmpList.Count > 0)
            {
                MyDic.Add("商品标题", tmpList[0]);
            }
            else
            {
                // With no title the page counts as missing, and nothing else is parsed.
                MyDic.Add("商品存在", "0");
                return MyDic;
            }


            starttag = "class=\"presentPrice\""; endtag = "</p>";
            tmpList = global::CyviRo.BaseTools.str_FindStr(GoodPageStr, starttag, endtag,1);
            if (tmpList.Count > 0)
            {
                starttag = "<span>"; endtag = "</span>";
                tmpList = global::CyviRo.BaseTools.str_FindStr(tmpList[0], starttag, endtag, 1, false, false, false, "", "", "\"", "");
                // A presentPrice block with no <span> gives no original price; OtherPrice stays "".
                if (tmpList.Count > 0)
                {
                    OtherPrice = tmpList[0];

                    MyDic.Add("商品原价", OtherPrice);
                }
            }
            else
            {
                // A missing presentPrice block flags the item as missing, but parsing continues,
                // so the result can hold both this flag and a title.
                MyDic.Add("商品存在", "0");
            }
            starttag = "productShopPrice\">"; endtag = "</label>";
            tmpList = global::CyviRo.BaseTools.str_FindStr(GoodPageStr, starttag, endtag,1);
            if (tmpList.Count > 0)
            {
                // Price is the current price handed to GetSkuMapStr. When it is not found it stays
                // "" and a separate flag key records that.
                Price = tmpList[0];
                MyDic.Add("商品价格", Price);
            }
            else
            {
                MyDic.Add("商品折扣价存在", "0");
            }

            starttag = "<div class=\"smallImg\">"; endtag = "</div>";
            // The main images are the id='...' values inside the smallImg div. When the div is
            // missing, the inner search runs on an empty string, so tmpList always holds an
            // inner-search result.
            tmpList = global::CyviRo.BaseTools.str_FindStr(GoodPageStr, starttag, endtag, 1, false, false, false, "", "","https:","http:");
            starttag = "id='"; endtag = "'";
            if (tmpList.Count > 0)
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr(tmpList[0], starttag, endtag, 0);
            }
            else
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr("", starttag, endtag, 0);
            }
            string PicUrlS = "";
            // Items are joined with "*M*-*FG2*" and no leading separator. For ["a","b","c"] the
            // result is "a*M*-*FG2*b*M*-*FG2*c", and an empty list gives "". The same loop shape
            // is used for every list below.
            foreach(string tmpItem in tmpList)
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
            starttag = "detail rrng1_detail"; endtag = "detail rrng2_detail";
            // Detail images are the original="..." values between the rrng1 and rrng2 detail
            // markers.
            tmpList = global::CyviRo.BaseTools.str_FindStr(GoodPageStr, starttag, endtag, 1, false, false, false, "", "","https:","http:");
            starttag = "original=\""; endtag = "\"";
            if (tmpList.Count > 0)
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr(tmpList[0], starttag, endtag, 0);
            }
            else
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr("", starttag, endtag, 0); 
            }
            string PicUrlS2 = "";
            foreach(string tmpItem in tmpList)
            {                
                if (PicUrlS2 != "")
                {
                    PicUrlS2 += "*M*-*FG2*" + tmpItem;
                }
                else
                {
                    PicUrlS2= tmpItem;
                }
            }
            MyDic.Add("商品详情图",PicUrlS2);


            // Sizes sit between the size-choice label and the quantity label, and each text="..."
            // value there is one size.
            starttag=">选择尺码";endtag=">购买数量";
            tmpList = global::CyviRo.BaseTools.str_FindStr(GoodPageStr,starttag,endtag,1);
            starttag = "text=\""; endtag = "\"";
            if (tmpList.Count > 0)
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr(tmpList[0], starttag, endtag, 0);
            }
            else
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr("", starttag, endtag, 0);
            }
            // Sku keeps a reference to this list object. tmpList is reassigned further down, so
            // later searches leave Sku as it is.
            Sku = tmpList;
            string SkuS = "";
            foreach(string tmpItem in tmpList)
            {
                if (SkuS != "")
                {
                    SkuS += "*M*-*FG2*" + tmpItem;
                }
                else
                {
                    SkuS = tmpItem;
                }
            }
            MyDic.Add("商品尺码",SkuS);


            starttag = ">选择颜色"; endtag = ">选择尺码";
            // Colour names come from the block that starts at the colour label and ends at the
            // size label.
            tmpList = global::CyviRo.BaseTools.str_FindStr(GoodPageStr, starttag, endtag, 1);
            starttag = "text=\""; endtag = "\"";
            if (tmpList.Count > 0)
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr(tmpList[0], starttag, endtag, 0);
            }
            else
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr("", starttag, endtag, 0);
            }
            Sku_Color = tmpList;
            string Sku_ColorS = "";
            foreach(string tmpItem in tmpList)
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


            starttag = ">选择颜色"; endtag = ">选择尺码";
            // The same colour block is searched a second time, now for originaladdress='...'
            // values. These are the only entries added to ColorPicUrl.
            tmpList = global::CyviRo.BaseTools.str_FindStr(GoodPageStr, starttag, endtag,1);
            starttag = "originaladdress='"; endtag = "'";
            if (tmpList.Count > 0)
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr(tmpList[0],starttag,endtag,0);
            }
            else
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr("", starttag, endtag, 0);
            }
            
            string ColorPicUrlS = "";
            
            foreach(string tmpItem in tmpList)
            {
                ColorPicUrl.Add(tmpItem);
                if (ColorPicUrlS != "")
                {
                    ColorPicUrlS += "*M*-*FG2*" + tmpItem;
                }
                else
                {
                    ColorPicUrlS = tmpItem;
                }
            }
            MyDic.Add("商品SKU图", ColorPicUrlS);


            starttag = "<div id='props'>"; endtag = "</div>";
            // Properties are the <span> texts inside the props div.
            tmpList = global::CyviRo.BaseTools.str_FindStr(GoodPageStr, starttag, endtag, 1, false, false, false, "", "", " ", "");
            starttag = "<span>"; endtag = "</span>";
            if (tmpList.Count > 0)
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr(tmpList[0], starttag, endtag, 0, false, false, false, "", "", "：", "");
            }
            else
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr("", starttag, endtag, 0, false, false, false, "", "", "：", "");
            }
            
            string PropertyS = "";
            foreach(string tmpItem in tmpList)
            {
                if (PropertyS != "")
                {
                    // Both full-width and ASCII colons are removed, so "材质：棉" becomes "材质棉".
                    PropertyS += "*M*-*FG2*" + tmpItem.Replace("：","").Replace(":","");
                }
                else
                {
                    PropertyS = tmpItem.Replace("：", "").Replace(":", "");
                }
            }
            MyDic.Add("商品属性", PropertyS);

            List<string> DefSKUs = new List<string>();

            // GetSkuMapStr takes the size, colour and colour-picture lists plus the current and
            // original prices. Its list is joined with the same separator.
            DefSKUs = GetSkuMapStr(Sku, Sku_Color, ColorPicUrl, Price, OtherPrice);

            MyDic.Add("商品SKU图构造", String.Join("*M*-*FG2*", DefSKUs.ToArray()));

            return MyDic;

        }

        /// <summary>
        /// Each remaining I_CyviRo member throws NotSupportedException. This class only parses page
        /// text it is given.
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
