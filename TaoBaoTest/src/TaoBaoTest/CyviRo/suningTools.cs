/*
 * Reads a product page's HTML into a dictionary of fields keyed by Chinese labels. It also makes
 * one GET request for price data, to a URL built from values found on the page. Get_ItemInfo works
 * in a fixed order: title, the identifiers for the price URL, prices, main and detail images,
 * colour, size and SKU-image lists, attributes, and last a SKU map from GetSkuMapStr. The title
 * check comes first and returns early when the title is missing. Multi-valued fields are joined
 * into one string with the separator *M*-*FG2*. The size, colour and SKU-image lists collected
 * along the way feed the final map, so that step has to stay last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CyviRo;
using static CyviRo.BaseTools;
using CyviRo.Model;
using Newtonsoft.Json;
using CyviRo.Model.Suning;

namespace TaoBaoTest.CyviRo
{
    //苏宁易购
    public class suningTools : K3CommonTools, I_CyviRo
    {
        //获取商品信息
        public Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            // Every field goes in with Dictionary.Add, which throws ArgumentException on a
            // repeated key. On any path through the method each label below is added at most once,
            // so a new field needs a label not already used.
            Dictionary<string, string> GoodInfo = new Dictionary<string, string>();
            List<string> GoodSize = new List<string>();//尺码
            List<string> GoodColors = new List<string>();//颜色
            List<string> GoodPicUrl = new List<string>();//sku图
            // cb ends up holding the reference price and cp the promotion price. Both stay empty
            // strings when nothing is found, and both are still passed to GetSkuMapStr at the end.
            string cb = "";
            string cp = "";
            //商品名
            string FindStr1 = "\"itemDisplayName\":\"";
            string ToEndStr1 = "\"";
            List<string> GoodName = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "", "", "");
            // A missing title counts as a missing product. The result then holds only 商品存在 = 0,
            // and no other searches or requests run.
            if (GoodName.Count > 0)
            {
                GoodInfo.Add("商品标题", GoodName[0]);
            }
            else
            {
                GoodInfo.Add("商品存在", "0");
                return GoodInfo;
            }
            // Each identifier read from here on is optional. A missing one becomes an empty
            // string, but it still fills its own underscore-separated slot in the price URL.
            FindStr1 = "\"prdTypeVal\":\"";
            ToEndStr1 = "\"";
            List<string> typeValList = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "", "", "");
            string prdTypeVal = "";
            if (typeValList.Count > 0)
            {
                prdTypeVal = typeValList[0];
                // The literal value textContent is handled as no value, so the fallback below
                // replaces it with partNumber.
                if (prdTypeVal == "textContent")
                {
                    prdTypeVal = "";
                }
            }
            FindStr1 = "\"partNumber\":\"";
            ToEndStr1 = "\"";
            List<string> partNumberList = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "", "", "");
            string partNumber = "";
            if (partNumberList.Count > 0)
            {
                partNumber = partNumberList[0];
            }
            FindStr1 = "\"vendorCode\":\"";
            ToEndStr1 = "\"";
            List<string> vendorCodeList = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "", "", "");
            string vendorCode = "";
            if (vendorCodeList.Count > 0)
            {
                vendorCode = vendorCodeList[0];
            }
            FindStr1 = "\"cmmdtyType\":\"";
            ToEndStr1 = "\"";
            List<string> cmmdtyTypeList = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "", "", "");
            string cmmdtyType = "";
            if (cmmdtyTypeList.Count > 0)
            {
                cmmdtyType = cmmdtyTypeList[0];
            }
            FindStr1 = "\"catenIds\":\"";
            ToEndStr1 = "\"";
            List<string> catenIdsList = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "", "", "");
            string catenIds = "";
            if (catenIdsList.Count > 0)
            {
                catenIds = catenIdsList[0];
            }
            FindStr1 = "\"weight\":\"";
            ToEndStr1 = "\"";
            List<string> weightList = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "", "", "");
            string weight = "";
            if (weightList.Count > 0)
            {
                weight = weightList[0];
            }
            // gid is read from an anchor's gid attribute instead of from the quoted key/value
            // fields used above.
            FindStr1 = "a gid=\"";
            ToEndStr1 = "\"";
            List<string> gidList = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "", "", "");
            string gid = "";
            if (gidList.Count > 0)
            {
                gid = gidList[0];
            }
            // Example: if prdTypeVal is absent or textContent and partNumber is P1, the first two
            // variable segments of the URL both become P1.
            if (prdTypeVal == "")
            {
                prdTypeVal = partNumber;
            }
            // Every extracted value has a fixed place between underscores. An empty value leaves
            // an empty slot instead of shifting the later ones, and the numeric segments are
            // literal text.
            string url = "http://pas.suning.com/nspcsale_2_" + prdTypeVal + "_" + partNumber + "_" + vendorCode + "_30_022_0220101_" + gid + "_1000289_9281_12250_" + cmmdtyType + "___" + catenIds + "_" + weight + "_1_.html?callback=pcData";
            // Every price read below comes from this UTF-8 response body, not from the page passed
            // in.
            string d_price = OpenUrl(url, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            FindStr1 = "promotionPrice\":\"";
            ToEndStr1 = "\"";
            // This search passes 0 instead of 1, and its matches go through DelRepeatData. Only
            // the first remaining entry is kept as cp.
            List<string> promotionPrice = DelRepeatData(str_FindStr(d_price, FindStr1, ToEndStr1, 0, false, false, false, "", "", "", ""));
            if (promotionPrice.Count > 0)
            {
                cp = promotionPrice[0];
            }
            FindStr1 = "refPrice\":\"";
            ToEndStr1 = "\"";
            List<string> GoodPriceOld = DelRepeatData(str_FindStr(d_price, FindStr1, ToEndStr1, 0, false, false, false, "", "", "", ""));
            // netPrice is searched only when refPrice gives no match, so refPrice wins whenever
            // both are present.
            if (GoodPriceOld.Count == 0)
            {
                FindStr1 = "netPrice\":\"";
                ToEndStr1 = "\"";
                GoodPriceOld = DelRepeatData(str_FindStr(d_price, FindStr1, ToEndStr1, 0, false, false, false, "", "", "", ""));
            }
            // 商品价格 is added only together with 商品原价. Without an old price the result gets 商品价格存在 =
            // 0 and no 商品价格 key, even when a promotion price was found.
            if (GoodPriceOld.Count > 0)
            {
                cb = GoodPriceOld[0];
                GoodInfo.Add("商品原价", cb);
                GoodInfo.Add("商品价格", cp);
            }
            else
            {
                GoodInfo.Add("商品价格存在", "0");
            }
            //商品图
            FindStr1 = "class=\"imgzoom-thumb-main\"";
            ToEndStr1 = "</ul>";
            // The image block is found first and the image entries are then read from inside it.
            // This outer call passes https: and http: as its last two arguments.
            List<string> picM1 = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "", "https:", "http:");
            FindStr1 = "src-large=\"";
            ToEndStr1 = ".jpg";
            if (picM1.Count > 0)
            {
                picM1 = str_FindStr(picM1[0], FindStr1, ToEndStr1, 0, false, false, false, "http:", ".jpg", "", "");
            }
            else
            {
                // When no block is found, the same inner search runs over an empty string, so
                // picM1 is still the result of a str_FindStr call.
                picM1 = str_FindStr("", FindStr1, ToEndStr1, 0, false, false, false, "http:", ".jpg", "", "");
            }
            string GoodPicUrl_M = "";
            // Entries are joined with no leading separator: a and b give a*M*-*FG2*b. An empty
            // list gives an empty string, which is still stored under its label.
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
            FindStr1 = "\"pro-detail-pics";
            ToEndStr1 = "\"J-procon-param";
            List<string> picD1 = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "", "https:", "http:");
            FindStr1 = "src2=\"";
            ToEndStr1 = "\"";
            if (picD1.Count > 0)
            {
                picD1 = str_FindStr(picD1[0], FindStr1, ToEndStr1, 0, false, false, false, "", "", "", "");
            }
            else
            {
                picD1 = str_FindStr("", FindStr1, ToEndStr1, 0, false, false, false, "", "", "", "");
            }
            string GoodPicUrl_D = "";
            foreach (string s in picD1)
            {
                string sD = s;
                if (!s.Contains("http:"))
                {
                    sD = "http:" + sD;
                }
                if (GoodPicUrl_D != "")
                {
                    GoodPicUrl_D = GoodPicUrl_D + "*M*-*FG2*" + sD;
                }
                else
                {
                    GoodPicUrl_D = sD;
                }
            }
            GoodInfo.Add("商品详情图", GoodPicUrl_D);
            //获取尺寸
            FindStr1 = "tip-infor";
            ToEndStr1 = "</li> </ul> <input";
            // This search passes 0, and the number of blocks it returns decides which of colours
            // and sizes are read.
            List<string> color_size = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 0, false, false, false, "", "", "", "");
            // color_size2 holds a reference to this list. color_size is only reassigned below,
            // never modified, so color_size2[0] and color_size2[1] keep the raw blocks.
            List<string> color_size2 = color_size;
            // With two blocks, the second holds the size titles and the first holds both the
            // colour titles and their SKU images.
            if (color_size.Count == 2)
            {
                FindStr1 = "title=\"";
                ToEndStr1 = "\"";
                color_size = str_FindStr(color_size2[1], FindStr1, ToEndStr1, 0, false, false, false, "", "", "", "");
                GoodSize = color_size;
                string SizeM = "";
                foreach (string s in color_size)
                {
                    if (SizeM != "")
                    {
                        SizeM = SizeM + "*M*-*FG2*" + s;
                    }
                    else
                    {
                        SizeM = s;
                    }
                }
                GoodInfo.Add("商品尺码", SizeM);
                FindStr1 = "title=\"";
                ToEndStr1 = "\"";
                color_size = str_FindStr(color_size2[0], FindStr1, ToEndStr1, 0, false, false, false, "", "", "", "");
                GoodColors = color_size;
                string cColor = "";
                foreach (string s in color_size)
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
                FindStr1 = "src=\"";
                ToEndStr1 = "\"";
                // SKU images are read from the same first block as the colours, with 60x60 and
                // 800x800 as the last two arguments.
                color_size = str_FindStr(color_size2[0], FindStr1, ToEndStr1, 0, false, false, false, "http:", "", "60x60", "800x800");
                GoodPicUrl = color_size;
                string s_skuPic = "";
                foreach (string s in color_size)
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
            }
            else if (color_size.Count == 1)
            {
                // With exactly one block it is read as colours only, so GoodSize stays empty and
                // no 商品尺码 key is added. With zero blocks or more than two, none of the size,
                // colour or SKU-image keys are added.
                FindStr1 = "title=\"";
                ToEndStr1 = "\"";
                color_size = str_FindStr(color_size[0], FindStr1, ToEndStr1, 0, false, false, false, "", "", "", "");
                GoodColors = color_size;
                string cColor = "";
                foreach (string s in color_size)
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
                FindStr1 = "src=\"";
                ToEndStr1 = "\"";
                // color_size was replaced by the colour titles just above, so the raw block has to
                // be read again from color_size2[0].
                color_size = str_FindStr(color_size2[0], FindStr1, ToEndStr1, 0, false, false, false, "http:", "", "60x60", "800x800");
                GoodPicUrl = color_size;//商品图
                string s_skuPic = "";
                foreach (string s in color_size)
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
            }
            FindStr1 = "\"procon-param";
            ToEndStr1 = "<div id=\"J-procon-comment\"";
            // The attribute section is optional. Without it both the name and value lists stay
            // empty, and 商品属性 is stored as an empty string.
            List<string> description = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "", " ", "");
            FindStr1 = "\"name-inner\"><span>";
            ToEndStr1 = "</span>";
            List<string> attribute = new List<string>();
            List<string> value_ = new List<string>();
            if (description.Count > 0)
            {
                attribute = str_FindStr(description[0], FindStr1, ToEndStr1, 0, false, false, false, "", "", "", "");
            }
            FindStr1 = "<tdclass=\"val\">";
            ToEndStr1 = "</td>";
            if (description.Count > 0)
            {
                value_ = str_FindStr(description[0], FindStr1, ToEndStr1, 0, false, false, false, "", "", "", "");
            }
            string cAttr = "";
            // Names and values are paired by position, so the i-th name takes the i-th value, as
            // in "材质:棉". Names beyond the last matched value are left out.
            for (int i = 0; i < attribute.Count && i < value_.Count; i++)
            {
                if (cAttr != "")
                {
                    cAttr = cAttr + "*M*-*FG2*" + attribute[i] + ":" + value_[i];
                }
                else
                {
                    cAttr = attribute[i] + ":" + value_[i];
                }
            }
            GoodInfo.Add("商品属性", cAttr);
            List<string> skuList = new List<string>();//存储生成的SKU映射码
            // This step uses the size, colour and SKU-image lists and both prices gathered above.
            // A list that was never filled arrives empty, not null.
            skuList = GetSkuMapStr(GoodSize, GoodColors, GoodPicUrl, cp, cb);
            // SKU map entries are joined with the same separator as every other multi-valued
            // field.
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
