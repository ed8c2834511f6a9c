/*
 * Reads a product page's HTML into a dictionary keyed by Chinese labels, using only the page text
 * and making no further requests. Get_ItemInfo reads the title, one price, main and detail images,
 * sizes, colours and attribute names, in that order. Multi-valued fields are joined with
 * *M*-*FG2*. It then builds a SKU map with GetSkuMapStr from the sizes, the colours, an empty
 * SKU-image list and the single price. When no title is found it returns at once with only 商品存在 =
 * 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CyviRo;
using static CyviRo.BaseTools;
using CyviRo.Model;

namespace TaoBaoTest.CyviRo
{
    //wbssfs   我本时尚
    public class wbssfsTools : K3CommonTools,I_CyviRo
    {
        //获取商品信息
        public Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            // Labels are added with Dictionary.Add, once per label on every path, so adding the
            // same label twice would throw ArgumentException.
            Dictionary<string, string> GoodInfo = new Dictionary<string, string>();
            List<string> GoodSize = new List<string>();//尺码
            List<string> GoodColors = new List<string>();//颜色
            List<string> GoodPicUrl = new List<string>();//sku图
            string cb = "";
            string cp = "";
            string FindStr1 = "<title>";
            string ToEndStr1 = "_我本时尚";
            // str_FindStr gets the title tag and the site suffix _我本时尚 as its markers. When it
            // returns nothing, the page counts as missing and only 商品存在 = 0 is returned.
            List<string> titles = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "", "", "");
            if (titles.Count > 0)
            {
                GoodInfo.Add("商品标题", titles[0]);
            }
            else
            {
                GoodInfo.Add("商品存在", "0");
                return GoodInfo;
            }
            FindStr1 = "￥<span style=\"font-size:16px;\">";
            ToEndStr1 = "</span>";
            List<string> price = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "", "", "");
            // The one price found is kept in cb and stored as 商品价格, while cp stays empty. When no
            // price is found, the flag uses the label 商品原价存在.
            if (price.Count > 0)
            {
                cb = price[0];
                GoodInfo.Add("商品价格", cb);
            }
            else
            {
                GoodInfo.Add("商品原价存在", "0");
            }
            FindStr1 = "左图开始-->";
            ToEndStr1 = "左图结束-->";
            // The main images are searched only inside the block between the two left-image
            // comment markers. Without that block the inner search runs over an empty string.
            List<string> picM1 = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "", "", "");
            FindStr1 = "<img src=\"upfile";
            ToEndStr1 = "\"";
            if (picM1.Count > 0)
            {
                picM1 = str_FindStr(picM1[0], FindStr1, ToEndStr1, 0, false, false, false, "http://www.wbssfs.com/upfile", "", "", "");
            }
            else
            {
                picM1 = str_FindStr("", FindStr1, ToEndStr1, 0, false, false, false, "http://www.wbssfs.com/upfile", "", "", "");
            }
            string GoodPicUrl_M = "";
            // Joins with no leading separator: a and b give a*M*-*FG2*b. An empty list stores an
            // empty string.
            foreach (string s in picM1)
            {
                if (GoodPicUrl_M != "")
                {
                    GoodPicUrl_M = GoodPicUrl_M + "*M*-*FG2*" + s;
                }
                else
                {
                    GoodPicUrl_M = s;
                }
            }
            GoodInfo.Add("商品主图", GoodPicUrl_M);
            FindStr1 = "proc_about_font_1";
            ToEndStr1 = "</table>";
            // Detail images are searched inside the block starting at proc_about_font_1, with the
            // closing table tag as the end marker.
            List<string> picD1 = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "", "https:", "http:");
            FindStr1 = "src=\"";
            ToEndStr1 = "\"";
            if (picD1.Count > 0)
            {
                picD1 = str_FindStr(picD1[0], FindStr1, ToEndStr1, 0, false, false, false, "http://www.wbssfs.com/", "", "", "");
            }
            else
            {
                picD1 = str_FindStr("", FindStr1, ToEndStr1, 0, false, false, false, "http://www.wbssfs.com/", "", "", "");
            }
            string GoodPicUrl_D = "";
            foreach (string s in picD1)
            {
                if (GoodPicUrl_D != "")
                {
                    GoodPicUrl_D = GoodPicUrl_D + "*M*-*FG2*" + s;
                }
                else
                {
                    GoodPicUrl_D = s;
                }
            }
            GoodInfo.Add("商品详情图", GoodPicUrl_D);
            FindStr1 = "尺码：";
            // The end marker for the size block is the membership-approval notice text.
            ToEndStr1 = "\">会员资格审核通过后方可进行购物";
            List<string> dxian = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "", "", "");
            FindStr1 = "<td width=\"30%\" style=\"font-size:16px;\">";
            ToEndStr1 = "&nbsp;订购量：";
            if (dxian.Count > 0)
            {
                // Sizes are read with a 30%-width td marker and &nbsp;订购量： as the end marker, and
                // every match is kept.
                dxian = str_FindStr(dxian[0], FindStr1, ToEndStr1, 0, false, false, false, "", "", "", "");
            }
            else
            {
                dxian = str_FindStr("", FindStr1, ToEndStr1, 0, false, false, false, "", "", "", "");
            }
            // GoodSize refers to this same list, so the sizes passed to GetSkuMapStr are exactly
            // the ones joined into 商品尺码.
            GoodSize = dxian;
            string cSize = "";
            foreach (string s in dxian)
            {
                if (cSize != "")
                {
                    cSize = cSize + "*M*-*FG2*" + s;
                }
                else
                {
                    cSize = s;
                }
            }
            GoodInfo.Add("商品尺码", cSize);
            FindStr1 = "颜色：";
            ToEndStr1 = "</tr>";
            List<string> yse = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "", "", "");
            // Colours are the single-quoted value attributes of the yanse inputs, so the end
            // marker is a single quote.
            FindStr1 = "name='yanse' value='";
            ToEndStr1 = "'";
            if (yse.Count > 0)
            {
                yse = str_FindStr(yse[0], FindStr1, ToEndStr1, 0, false, false, false, "", "", "", "");
            }
            else
            {
                yse = str_FindStr("", FindStr1, ToEndStr1, 0, false, false, false, "", "", "", "");
            }
            GoodColors = yse;
            string cColor = "";
            foreach (string s in yse)
            {
                if (cColor != "")
                {
                    cColor = cColor + "*M*-*FG2*" + s;
                }
                else
                {
                    cColor = s;
                }
            }
            GoodInfo.Add("商品颜色", cColor);
            FindStr1 = "\"propsul";
            ToEndStr1 = "</div>";
            List<string> properties = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "", " ", "");
            FindStr1 = "<li>";
            ToEndStr1 = "</li>";
            if (properties.Count > 0)
            {
                properties = str_FindStr(properties[0], FindStr1, ToEndStr1, 0, false, false, false, "", "", "", "");
            }
            else
            {
                properties = str_FindStr("", FindStr1, ToEndStr1, 0, false, false, false, "", "", "", "");
            }
            string properties1 = "";
            foreach (string s in properties)
            {
                // Splits on the full-width colon and keeps only the part before it: 材质：棉 gives 材质.
                // An item without that colon is kept whole, and only names are stored, never
                // values.
                string[] strSplit = s.Split('：');
                if (properties1 != "")
                {
                    properties1 = properties1 + "*M*-*FG2*" + strSplit[0];
                }
                else
                {
                    properties1 = strSplit[0];
                }
            }
            GoodInfo.Add("商品属性", properties1);
            List<string> skuList = new List<string>();//存储生成的SKU映射码
            // GoodPicUrl was never filled and cp is still empty, so the SKU map gets the sizes,
            // the colours, an empty image list and cb.
            skuList=GetSkuMapStr(GoodSize, GoodColors, GoodPicUrl, cp, cb);
            GoodInfo.Add("商品SKU图构造", String.Join("*M*-*FG2*", skuList.ToArray()));
            return GoodInfo;
        }

        public Category_List Get_Category()
        {
            throw new NotImplementedException();
        }

        public Category_List Get_Category(string cateID)
        {
            throw new NotImplementedException();
        }

        public Dictionary<string, string> Get_ItemInfoByGoodID(string GoodID)
        {
            throw new NotImplementedException();
        }
    }
}
