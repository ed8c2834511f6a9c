/*
 * Reads a product page's HTML into a dictionary keyed by Chinese labels: title, original and
 * current price, main and detail images, sizes, colours with their swatch images, and attribute
 * names. Each list is joined with *M*-*FG2* before it is stored. The size, colour and swatch lists
 * and both prices then go to GetSkuMapStr for the final SKU map. A page with no title returns only
 * 商品存在 = 0, and nothing else is read.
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
    public class zhe800Tools : K3CommonTools, I_CyviRo
    {
        //获取商品信息
        public Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            // Labels go in with Dictionary.Add, once each on any path, so reusing a label would
            // throw ArgumentException.
            Dictionary<string, string> GoodInfo = new Dictionary<string, string>();
            List<string> GoodSize = new List<string>();//尺码
            List<string> GoodColors = new List<string>();//颜色
            List<string> GoodPicUrl = new List<string>();//sku图
            string cb = "";
            string cp = "";
            //商品名
            string FindStr1 = "<h1>";
            string ToEndStr1 = "</h1>";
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
            // The original price is read after the yen entity inside js_org_price and kept in cb.
            // When it is missing, 商品原价存在 = 0 is added instead.
            FindStr1 = "js_org_price\">&yen;<i>";
            ToEndStr1 = "</i>";
            List<string> price = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "", "", "");
            if (price.Count > 0)
            {
                cb = price[0];
                GoodInfo.Add("商品原价", cb);
            }
            else
            {
                GoodInfo.Add("商品原价存在", "0");
            }
            // The current price comes from the minprice attribute and goes into cp. It is
            // independent of the original price and has its own flag, 商品价格存在 = 0, when absent.
            FindStr1 = "minprice=\"";
            ToEndStr1 = "\"";
            List<string> price1 = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "", "", "");
            if (price1.Count > 0)
            {
                cp = price1[0];
                GoodInfo.Add("商品价格", cp);
            }
            else
            {
                GoodInfo.Add("商品价格存在", "0");
            }
            //商品主图
            FindStr1 = "<li class='cur'>";
            ToEndStr1 = "</ul>";
            // The block starts at the list item marked cur, and 400x. and 750x. are passed as the
            // last two arguments.
            List<string> picM1 = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "", "400x.", "750x.");
            FindStr1 = "bigimage-data=\"";
            ToEndStr1 = "\"";
            if (picM1.Count > 0)
            {
                // Each main image is taken from a bigimage-data attribute inside that block.
                picM1 = str_FindStr(picM1[0], FindStr1, ToEndStr1, 0, false, false, false, "http:", "", "","");
            }
            else
            {
                picM1 = str_FindStr("", FindStr1, ToEndStr1, 0, false, false, false, "http:", "", "", "");
            }
            string GoodPicUrl_M = "";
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
            //商品详情图
            FindStr1 = "js_detail_div\">";
            ToEndStr1 = "shouhoubaoz red_tit";
            List<string> picD1 = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "", "https:", "http:");
            // Detail images are read from data-original attributes inside the block that ends at
            // the after-sales title marker.
            FindStr1 = "data-original=\"";
            ToEndStr1 = "\"";
            if (picD1.Count > 0)
            {
                picD1 = str_FindStr(picD1[0], FindStr1, ToEndStr1, 0, false, false, false, "http:", "", "", "");
            }
            else
            {
                picD1 = str_FindStr("", FindStr1, ToEndStr1, 0, false, false, false, "http:", "", "", "");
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
            //获取尺寸
            FindStr1 = "<dl class=\"size clear\">";
            ToEndStr1 = "</ul>";
            List<string> dxian = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "", "", "");
            FindStr1 = "title=\"";
            ToEndStr1 = "\"";
            if (dxian.Count > 0)
            {
                dxian = str_FindStr(dxian[0], FindStr1, ToEndStr1, 0, false, false, false, "", "", "", "");
                // In both branches GoodSize is the same list that gets joined into 商品尺码.
                GoodSize = dxian;
            }
            else
            {
                dxian = str_FindStr("", FindStr1, ToEndStr1, 0, false, false, false, "", "", "", "");
                GoodSize = dxian;
            }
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
            FindStr1 = "<dl class=\"color clear\">";
            ToEndStr1 = "</ul>";
            List<string> yse = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "", "", "");
            // The raw colour block is saved before yse is overwritten with colour titles, because
            // the swatch search below needs it. With no block it is an empty string.
            string SkuPicUrl = yse.Count > 0 ? yse[0] : "";
            FindStr1 = "title=\"";
            ToEndStr1 = "\"";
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
            FindStr1 = "url(";
            ToEndStr1 = ")";
            string s_skuPic = "";
            // Swatch images are read from url(...) values in the saved colour block, with 33x33
            // and 750x750 as the last two arguments.
            yse = str_FindStr(SkuPicUrl, FindStr1, ToEndStr1, 0, false, false, false, "http:", "", "33x33", "750x750");
            // GoodPicUrl is filled only here. Its images and GoodColors both come from the same
            // saved block.
            GoodPicUrl = yse;
            foreach (string s in yse)
            {
                if (s_skuPic != "")
                {
                    s_skuPic = s_skuPic + "*M*-*FG2*" + s;
                }
                else
                {
                    s_skuPic = s;
                }
            }
            GoodInfo.Add("商品SKU图", s_skuPic);
            FindStr1 = "商品参数</span>";
            ToEndStr1 = "</ul>";
            List<string> properties = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "", " ", "");
            FindStr1 = "<b>";
            ToEndStr1 = "</b>";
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
                // Splits on the full-width colon and keeps the part before it: 材质：棉 gives 材质. An
                // item without that colon is kept whole.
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
            // Runs last because it needs the sizes, colours, swatch images, cp and cb from all the
            // steps above. Any of the lists may be empty.
            skuList = GetSkuMapStr(GoodSize, GoodColors, GoodPicUrl, cp, cb);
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
