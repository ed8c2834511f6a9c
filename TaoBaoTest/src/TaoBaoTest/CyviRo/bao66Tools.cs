/*
 * Builds the product-field dictionary for one site's page. It starts from the inherited CommonFind
 * result and adds image, colour, property and SKU-map keys to it. The price is read back from that
 * dictionary, so CommonFind has to supply "商品价格". Each image block is located with a primary end
 * marker and then a fallback one. Colours come from one semicolon-separated text rather than
 * repeated tags. No sizes or colour pictures are gathered, so GetSkuMapStr gets empty lists for
 * those.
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
    public class bao66Tools : K3CommonTools,I_CyviRo
    {
        Dictionary<string, string> I_CyviRo.Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            Dictionary <string, string> MyDic = new Dictionary<string, string>();
            // The new empty dictionary is replaced by the one CommonFind returns. Every key added
            // below must be absent from it, because Dictionary.Add throws ArgumentException on a
            // duplicate key.
            MyDic = CommonFind (GoodPageStr );
            List<string> Sku = new List<string>();
            List<string> Sku_Color = new List<string>();
            List<string> ColorPicUrl = new List<string>();
            string Price = "";
            string OtherPrice = "";
            // The indexer throws KeyNotFoundException if CommonFind did not add this key.
            Price = MyDic["商品价格"];


            string starttag = "\"img_slide"; string endtag = "下载记录</a>";
            List<string> tmpList = global::CyviRo.BaseTools.str_FindStr(GoodPageStr, starttag, endtag, 1);
            // When the block does not end with the download-record link, the search is retried
            // with the next "<div class=" as the end.
            if (tmpList.Count == 0)
            {
                endtag="<div class=";
                tmpList = global::CyviRo.BaseTools.str_FindStr(GoodPageStr,starttag,endtag,1);
            }
            // Main images are the data-big="..." values in the slide block.
            starttag = "data-big=\""; endtag="\"";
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


            starttag = "id=\"productmemo\""; endtag = "下载列表</div>";
            tmpList = global::CyviRo.BaseTools.str_FindStr(GoodPageStr, starttag, endtag, 1);
            // If the detail block does not end with the download-list marker, the search is
            // retried up to the next "<script".
            if (tmpList.Count == 0)
            {
                endtag="<script";
                tmpList = global::CyviRo.BaseTools.str_FindStr(GoodPageStr,starttag,endtag,1);
            }
            starttag = "http://img."; endtag = "_750x750.jpg";
            if (tmpList.Count > 0)
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr(tmpList[0], starttag, endtag, 0, false, false, false, "http://img.", "_750x750.jpg");
            }
            else
            {
                tmpList = global::CyviRo.BaseTools.str_FindStr("", starttag, endtag, 0, false, false, false, "http://img.", "_750x750.jpg");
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


            starttag = "颜色分类："; endtag = "</p>";
            tmpList = global::CyviRo.BaseTools.str_FindStr(GoodPageStr, starttag, endtag, 1);
            string Sku_ColorS = "";
            if (tmpList.Count > 0)
            {
                // Newlines are removed, the text is trimmed and then split on ';'. " 红;蓝\n" gives
                // ["红","蓝"], while "红;蓝;" gives ["红","蓝",""], whose last item is empty.
                Sku_Color = tmpList[0].Replace("\n", "").Trim().Split(';').ToList();
            }
            else
            {
                // Without the colour label, Sku_Color is null rather than empty, and that null is
                // what GetSkuMapStr receives.
                Sku_Color = null;
            }
            
            if (Sku_Color != null && Sku_Color.Count > 0)
            {
                for (int i=0;i<Sku_Color.Count;i++)
                {
                    if (Sku_ColorS != "")
                    {
                        Sku_ColorS += "*M*-*FG2*" + Sku_Color[i];
                    }
                    else
                    {
                        Sku_ColorS = Sku_Color[i];
                    }
                }
                
            }
            MyDic.Add("商品颜色", Sku_ColorS);

            starttag = "id=\"propsul"; endtag = "</div>";
            // This outer search passes 0 where the others pass 1. Only its first result is used
            // below.
            tmpList = global::CyviRo.BaseTools.str_FindStr(GoodPageStr, starttag, endtag,0);
            // Each property is the text between the search-title prefix and the next ":".
            starttag = "title=\"点击搜索："; endtag = ":";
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
                    PropertyS += "*M*-*FG2*" + tmpItem.Trim();
                }
                else
                {
                    PropertyS = tmpItem.Trim ();
                } 
            }
            MyDic.Add("商品属性", PropertyS);
            List<string> DefSKUs = new List<string>();
            // Sku and ColorPicUrl are still the empty lists created above.
            DefSKUs = GetSkuMapStr(Sku, Sku_Color, ColorPicUrl, Price, OtherPrice);
            MyDic.Add("商品SKU图构造", String.Join("*M*-*FG2*", DefSKUs.ToArray()));
            return MyDic;            
        }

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
