/*
 * Turns the HTML of one site's product page into a dictionary of Chinese-keyed string fields. It
 * uses the same pattern as the other parsers: an outer block search with BaseTools.str_FindStr,
 * then an inner value search. Title, price, main and detail images, sizes, colours and properties
 * are read in turn, and each list is joined with "*M*-*FG2*". Sizes, colours and the price go to
 * the inherited GetSkuMapStr, whose joined result is the last key added. ColorPicUrl and
 * OtherPrice are never filled here, so GetSkuMapStr gets an empty list and "" for them.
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
    /// Get_ItemInfo and Get_ItemInfoByGoodID are explicit interface implementations, so callers
    /// reach them only through an I_CyviRo reference. The other members are public.
    /// </summary>
    public class ThreeEItemParser : K3CommonTools,I_CyviRo
    {
        Dictionary<string, string> I_CyviRo.Get_ItemInfo(string GoodPageStr, int Sku0,int IsGoodId_Code, int IsColor_SkuPic)
        {
            Dictionary<string, string> MyDic = new Dictionary<string, string>();
            List<string> Sku = new List<string>(); 
            List<string> Sku_Color = new List<string>(); 
            List<string> ColorPicUrl = new List<string>(); 
            string Price = "";
            string OtherPrice = "";
            // The title must end with this exact suffix. Any other page yields only "商品存在" = "0".
            string starttag = "<title>"; string endtag = "-童装批发采购_生意网</title>";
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

            // The price is the content attribute of the og:product:price meta tag. For `<meta
            // property="og:product:price" content="39.00">`, the outer search stops at the first
            // ">" and the inner one yields "39.00".
            starttag = "og:product:price"; endtag=">";
            tmpList = global::CyviRo.BaseTools.str_FindStr(GoodPageStr,starttag,endtag,1);
            starttag = "content=\""; endtag = "\"";
            if (tmpList.Count > 0)
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr(tmpList[0], starttag, endtag, 0);
            }
            else
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr("", starttag, endtag, 0);
            }
                
            if (tmpList.Count > 0)
            {
                Price = tmpList[0];
                MyDic.Add("商品价格", Price);
            }
            else
            {
                // A missing price adds a flag key instead, and Price stays "" for GetSkuMapStr.
                MyDic.Add("商品价格存在", "0");
            };

            starttag = "<ul class=\"small-img-list"; endtag = "</ul>";
            // Main images are the src values inside the small-img-list ul. Only the outer search
            // gets the extra trailing arguments here.
            tmpList = global::CyviRo.BaseTools.str_FindStr(GoodPageStr, starttag, endtag,1,false,false,false,"","","_220","_750");
            starttag = "src=\""; endtag = "\"";
            if (tmpList.Count > 0)
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr(tmpList[0], starttag, endtag, 0);
            }
            else
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr("", starttag, endtag, 0);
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


            starttag = "<div class=\"product-details-content\">"; endtag = "</div>";
            // Detail images are the src values inside the product-details-content div.
            tmpList = global::CyviRo.BaseTools.str_FindStr(GoodPageStr, starttag, endtag,1, false, false, false, "", "","https:","http:");
            starttag = "src=\""; endtag = "\"";
            if (tmpList.Count > 0)
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr(tmpList[0],starttag,endtag,0);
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
            MyDic.Add("商品详情图",PicUrlS2);
 
            // Sizes are the <li> texts from the height label up to the next </ul>.
            starttag = "<span>身高</span>"; endtag = "</ul>";
            tmpList = global::CyviRo.BaseTools.str_FindStr(GoodPageStr,starttag,endtag,1 );
            starttag = "<li>"; endtag = "</li>";
            if (tmpList.Count > 0)
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr(tmpList[0],starttag,endtag,0);
            }
            else
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr("", starttag, endtag, 0);
            }
            // Sku keeps this list object even though tmpList is reassigned for the colour search.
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
                    SkuS = tmpItem;
                }
            }
            MyDic.Add("商品尺码", SkuS);


            // Colours are the <li> texts from the colour label up to the next </ul>.
            starttag = "<span>颜色</span>"; endtag = "</ul>";
            tmpList = global::CyviRo.BaseTools.str_FindStr(GoodPageStr, starttag, endtag, 1);
            starttag = "<li>"; endtag = "</li>";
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
            // Properties are the title="..." values inside the details-item div, each trimmed
            // before joining.
            tmpList = global::CyviRo.BaseTools.str_FindStr(GoodPageStr, starttag, endtag, 1, false, false, false, "", "", " ", "");
            starttag = "title=\""; endtag = "\"";
            if (tmpList.Count > 0)
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr(tmpList[0], starttag, endtag, 0);
            }
            else
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr("", starttag, endtag, 0);
            }
            string PropertyS = "";
            foreach (string tmpItem in tmpList)
            {
                if (PropertyS != "")
                {
                    PropertyS+="*M*-*FG2*"+tmpItem .Trim ();
                }
                else
                {
                    PropertyS = tmpItem.Trim();
                }
            }
            MyDic.Add("商品属性", PropertyS);

            List<string> DefSKUs = new List<string>();

            // Price goes first as the current price, OtherPrice second, as in the other parsers.
            DefSKUs = GetSkuMapStr(Sku, Sku_Color, ColorPicUrl, Price, OtherPrice);

            MyDic.Add("商品SKU图构造", String.Join("*M*-*FG2*", DefSKUs.ToArray()));

            return MyDic;

        }

        /// <summary>
        /// Each remaining I_CyviRo member throws NotSupportedException.
        /// </summary>
        Dictionary<string, string> I_CyviRo.Get_ItemInfoByGoodID(string GoodID)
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
