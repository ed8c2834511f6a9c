/*
 * Turns the text of one product page into a dictionary of named string fields. The fields are an
 * existence flag, title, main pictures, SKU property values with pictures, attributes, item
 * number, offer ID, detail pictures, prices and one row per SKU. Each field is cut out of the page
 * by start and end markers passed to BaseTools.str_FindStr. Multi-part values are joined with
 * "*M*-*FG2*" between entries and "*M*-*FG3*" between the parts of one entry. The sections run in
 * a fixed order because the SKU rows read imagesDic from the SKU property section, BendiID from
 * the ID section, and yuanjia and jiage from the price section.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CyviRo.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CyviRo
{
    /// <summary>
    /// Only Get_ItemInfo does work; the other I_CyviRo members throw NotImplementedException.
    /// </summary>
    public class A1688Tools : BaseToolsCls, I_CyviRo
    {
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
        /// Sku0, IsGoodId_Code and IsColor_SkuPic are not read. Every field goes in with Add, so a
        /// page value that reuses a key already present (for example a SKU property named 商品标题)
        /// makes Add throw ArgumentException. At most one extra page, the detail description, is
        /// fetched through the inherited OpenUrl.
        /// </summary>
        public Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            string BendiID = "";
            // SkuStr2 separates the entries of a list value and ends each SKU row; SkuStr3
            // separates the fields inside one entry or row.
            string SkuStr2 = "*M*-*FG2*";
            string SkuStr3 = "*M*-*FG3*";

            // Set only in the price section and reused as fallbacks in SKU rows that carry no
            // price of their own; both stay empty when the page has no skuPriceRanges.
            string yuanjia = "";
            string jiage = "";
            // Maps a SKU property value name to its first image URL; filled in the SKU property
            // section and looked up by the SKU rows.
            Dictionary<string, string> HtmlsalesProperty = new Dictionary<string, string>();
            Dictionary<string, string> imagesDic = new Dictionary<string, string>();


            #region 取大块段落
            List<string> strouts = null;
            List<string> stouts = null;
            List<string> stout1 = null;
            List<string> stout2 = null;
            // The test is "> 0", so the marker found at position 0 does not count as taken down.
            if (GoodPageStr.IndexOf("此宝贝已下架") > 0)
            {
                HtmlsalesProperty.Add("商品存在", "0");
                return HtmlsalesProperty;
            }

            string s1 = "<title>";
            string s2 = "</title>";
            // The text between the title tags, with the " - 阿里巴巴" suffix removed, is the title; a
            // page without it is reported as not existing and parsing stops there.
            strouts = BaseTools.str_FindStr(GoodPageStr, s1, s2, 1);
            if (strouts.Count > 0)
            {
                string biaoti = strouts[0].Replace(" - 阿里巴巴", "");
                HtmlsalesProperty.Add("商品存在", "1");
                HtmlsalesProperty.Add("商品标题", biaoti);
            }
            else
            {
                HtmlsalesProperty.Add("商品存在", "0");
                return HtmlsalesProperty;
            }

            #region //获取主图
            s1 = "<div class=\"swipe-content\">";
            s2 = "<ul class=\"swipe-nav fd-hide\">";
            // Main pictures come from the lazy-load attributes inside the swipe block; when the
            // block is missing, 商品主图 is left out.
            strouts = BaseTools.str_FindStr(GoodPageStr, s1, s2, 1);
            if (strouts != null)
            {
                if (strouts.Count > 0)
                {
                    //商品主图
                    s1 = "swipe-lazy-src=\"";
                    s2 = "\"";
                    stouts = BaseTools.str_FindStr(strouts[0], s1, s2, 0, false, false, false, "", "", "_50x50.jpg");
                    string mtsStr = "";
                    // The first URL goes in bare and each later one is prefixed with SkuStr2, so
                    // URLs a and b give "a*M*-*FG2*b" with no trailing separator; the later list
                    // sections join the same way.
                    foreach (string img in stouts)
                    {
                        if (mtsStr != "")
                        {
                            mtsStr += SkuStr2 + img;
                        }
                        else
                        {
                            mtsStr = img;
                        }
                    }
                    HtmlsalesProperty.Add("商品主图", mtsStr);

                }
            }
            #endregion

            #region  添加SKU属性
            s1 = "{\"unit\":null,\"prop\":\"";
            s2 = "\",\"value\":";
            // Collects the names of the properties that have a value list, such as colour or size.
            strouts = BaseTools.str_FindStr(GoodPageStr, s1, s2, 0, true);
            if (strouts != null)
            {
                if (strouts.Count > 0)
                {
                    foreach (string strout in strouts)
                    {
                        // Names longer than 10 characters are skipped and get no entry.
                        if (strout.Length > 10)
                        {
                            continue;
                        }
                        // A second search of the whole page, keyed by this property name, yields
                        // its value array up to the closing "]}"; each "{...}" in it is one value.
                        s1 = "{\"unit\":null,\"prop\":\"" + strout + "\",\"value\":";
                        s2 = "]}";
                        stout1 = BaseTools.str_FindStr(GoodPageStr, s1, s2, 1);
                        if (stout1 != null && stout1.Count > 0)
                        {
                            s1 = "{";
                            s2 = "}";
                            stout2 = BaseTools.str_FindStr(stout1[0], s1, s2, 0);
                            //imgurls值域处理
                            string imgurl = "";
                            foreach (string stout in stout2)
                            {
                                //属性值，添加属性介说，如颜色标准颜色：颜色
                                s1 = "name\":\"";
                                s2 = "\"";
                                string sn = BaseTools.str_FindStr(stout, s1, s2, 0)[0];
                                // Keeps the text after the first ">" of the value name; with no
                                // ">" IndexOf gives -1, so the whole name is kept. This stored
                                // name is what the SKU rows later use as the key into imagesDic.
                                sn = sn.Substring(sn.IndexOf(">") + 1);

                                s1 = "imageUrl\":\"";
                                s2 = "\"";
                                List<string> slist = BaseTools.str_FindStr(stout, s1, s2, 0);
                                // Builds text like "name1*M*-*FG3*url1*M*-*FG2*name2": names are
                                // joined by SkuStr2, and a name with an image is followed by
                                // SkuStr3 and its URL.
                                if (imgurl != "")
                                {
                                    imgurl = imgurl + SkuStr2 + sn;
                                    if (slist != null)
                                    {
                                        if (slist.Count > 0)
                                        {
                                            imgurl = imgurl + SkuStr3 + slist[0];
                                            // When the same name appears twice, the first image
                                            // URL is kept.
                                            if (!imagesDic.ContainsKey(sn))
                                            {
                                                imagesDic.Add(sn, slist[0]);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    imgurl = sn;
                                    if (slist != null)
                                    {
                                        if (slist.Count > 0)
                                        {
                                            imgurl = imgurl + SkuStr3 + slist[0];
                                            if (!imagesDic.ContainsKey(sn))
                                            {
                                                imagesDic.Add(sn, slist[0]);
                                            }
                                        }
                                    }
                                }
                            }
                            // The property name itself is the key, mapped to all its value names
                            // and pictures.
                            HtmlsalesProperty.Add(strout, imgurl);
                        }
                    }
                }
            }
            #endregion

            #region 商品属性
            s1 = "\"productFeatureList\":[";
            s2 = "],\"promotionDetails\":";
            // Only the text between the productFeatureList start and the promotionDetails marker
            // is scanned; each "{...}" in it is one attribute.
            strouts = BaseTools.str_FindStr(GoodPageStr, s1, s2, 1);
            if (strouts != null)
            {
                if (strouts.Count > 0)
                {
                    s1 = "{";
                    s2 = "}";
                    stouts = BaseTools.str_FindStr(strouts[0], s1, s2, 0, false, false, false, "", "", "&nbsp;");
                    string spsv = "";
                    foreach (string stout in stouts)
                    {
                        s1 = ":\"";
                        s2 = "\"";
                        // The first two strings after ':"' in each attribute are taken as name and
                        // value and joined with ":", so the result reads
                        // "name:value*M*-*FG2*name:value".
                        stout1 = BaseTools.str_FindStr(stout, s1, s2, 0, false, false, false, "", "", "&nbsp;");
                        if (spsv != "")
                        {
                            spsv += SkuStr2 + stout1[0] + ":" + stout1[1];
                        }
                        else
                        {
                            spsv = stout1[0] + ":" + stout1[1];
                        }
                    }
                    // UnicodeReplace runs once over the joined text, after all attributes are in.
                    spsv = BaseTools.UnicodeReplace(spsv);
                    HtmlsalesProperty.Add("商品属性", spsv);
                }
            }
            #endregion

            #region 获取商品ID
            s1 = "offerId\":\"";
            s2 = "\"";
            stouts = BaseTools.str_FindStr(GoodPageStr, s1, s2, 1);
            if (HtmlsalesProperty.ContainsKey("商品属性"))
            {
                // A cheap substring test; only the exact-name check after splitting decides
                // whether 商品货号 is added.
                if (HtmlsalesProperty["商品属性"].Contains("货号"))
                {
                    Dictionary<string, string> attributeDic = new Dictionary<string, string>();
                    // Splitting on SkuStr2 undoes the joining done in the attribute section,
                    // giving one "name:value" string per attribute.
                    string[] ss = HtmlsalesProperty["商品属性"].Split(new string[] { SkuStr2 }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < ss.Length; i++)
                    {
                        // Only the text between the first and second colon is kept as the value,
                        // e.g. "a:b:c" gives "b". A repeated name keeps its first value.
                        if (!attributeDic.ContainsKey(ss[i].Split(':')[0]))
                        {
                            attributeDic.Add(ss[i].Split(':')[0], ss[i].Split(':')[1]);
                        }
                    }
                    // "货号"只出现在别的属性名或值里时没有货号
                    if (attributeDic.ContainsKey("货号"))
                    {
                        HtmlsalesProperty.Add("商品货号", attributeDic["货号"]);
                    }
                }
            }
            // The offerId becomes BendiID, which also fills the 标价 column of every SKU row, so it
            // must be set before the SKU section. Without an offerId, BendiID stays "" and 商品ID is
            // left out.
            if (stouts.Count > 0)
            {
                BendiID = stouts[0];
                HtmlsalesProperty.Add("商品ID", BendiID);
            }
            #endregion

            #region 获取商品详情图
            s1 = "detailUrl\":\"";
            s2 = "\"";
            stouts = BaseTools.str_FindStr(GoodPageStr, s1, s2, 1);
            // detailUrl is protocol-relative, so "http:" is prepended. If the request fails,
            // OpenUrl returns the exception message, which is then scanned like HTML. Without a
            // detailUrl the detail pictures are skipped.
            if (stouts.Count > 0)
            {
                string url = "http:" + stouts[0];
                // The detail page is read with GBK decoding and without the shared cookies.
                string html = base.OpenUrl(url, "Get", "", false, null, System.Text.Encoding.GetEncoding("gbk"));

                // The detail content carries backslash-escaped quotes, so both markers include the
                // backslash; each src value found becomes one detail picture.
                s1 = "src=\\\"";
                s2 = "\\\"";
                stouts = BaseTools.str_FindStr(html, s1, s2, 0);
                string xuangouzhuti_ = "";
                foreach (string stout in stouts)
                {
                    if (xuangouzhuti_ != "")
                    {
                        xuangouzhuti_ += SkuStr2 + stout;
                    }
                    else
                    {
                        xuangouzhuti_ = stout;
                    }
                }
                HtmlsalesProperty.Add("商品详情图", xuangouzhuti_);
            }
            #endregion

            #region 获取原价和现价
            // skuPriceRanges holds "[...]" entries whose second comma-separated field is a price.
            // The first entry sets yuanjia and the last sets jiage, e.g. entries "2","15.00" and
            // "10","12.00" give yuanjia 15.00 and jiage 12.00.
            s1 = "skuPriceRanges\":[";
            s2 = "]],";
            strouts = BaseTools.str_FindStr(GoodPageStr, s1, s2, 0, suffix: "]");
            if (strouts != null)
            {
                if (strouts.Count > 0)
                {
                    s1 = "[";
                    s2 = "]";
                    stouts = BaseTools.str_FindStr(strouts[0], s1, s2, 0);
                    if (stouts != null)
                    {
                        if (stouts.Count > 0)
                        {
                            yuanjia = stouts[0].Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries)[1].Replace("\"", "");
                            jiage = stouts[stouts.Count - 1].Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries)[1].Replace("\"", "");

                            s1 = "skuPrice\":\"";
                            s2 = "\"";
                            // A non-empty skuPrice overrides yuanjia. When it is a range with a
                            // hyphen after position 0, only the part after the first hyphen is
                            // kept, so "10.00-15.00" becomes "15.00"; jiage is unchanged.
                            stout1 = BaseTools.str_FindStr(GoodPageStr, s1, s2, 0);
                            if (stout1 != null && stout1.Count > 0)
                            {
                                if (!string.IsNullOrEmpty(stout1[0]))
                                {
                                    yuanjia = stout1[0];
                                    int jj = yuanjia.IndexOf("-");
                                    if (jj > 0)
                                    {
                                        yuanjia = yuanjia.Substring(jj + 1).Trim();

                                    }
                                }
                            }

                            // Both keys are added only in this branch, so a page without
                            // skuPriceRanges has neither.
                            HtmlsalesProperty.Add("原价", yuanjia);
                            HtmlsalesProperty.Add("商品价格", jiage);
                        }
                    }
                }
            }
            #endregion

            #region SKU部分
            s1 = "skuMap\":{";
            s2 = "}}";
            // skuMap holds one entry per SKU: a quoted combination name followed by an object
            // carrying skuId, prices and canBookCount.
            strouts = BaseTools.str_FindStr(GoodPageStr, s1, s2, 0, suffix: "}");
            if (strouts != null)
            {
                if (strouts.Count > 0)
                {
                    s1 = "\"";
                    s2 = "}";
                    stout1 = BaseTools.str_FindStr(strouts[0], s1, s2, 0, prefix: "\"", suffix: "}");
                    if (stout1 != null)
                    {
                        if (stout1.Count > 0)
                        {
                            //组合sku数据
                            string skuStr = "";
                            foreach (string skustr in stout1)
                            {
                                s1 = "skuId\":\"";
                                s2 = "\"";
                                string skuID = BaseTools.str_FindStr(skustr, s1, s2, 0)[0];
                                // Each row gets nine fields in this order: skuId, first name part,
                                // second name part or "--", picture or "--", sale price, original
                                // price, stock, BendiID and the status "1".
                                skuStr = skuStr + skuID + SkuStr3;

                                //获取SKU颜色尺码
                                string yscm = "";
                                s1 = "\"";
                                s2 = "\":{";
                                string skuName = BaseTools.str_FindStr(skustr, s1, s2, 0)[0];
                                string[] skuNameParts = skuName.Split(new string[] { "\\u0026gt;" }, System.StringSplitOptions.RemoveEmptyEntries);
                                skuStr = skuStr + skuNameParts[0] + SkuStr3;
                                yscm = skuNameParts[0];
                                if (skuNameParts.Length > 1)
                                {
                                    skuStr = skuStr + skuNameParts[1] + SkuStr3;
                                }
                                else
                                {
                                    skuStr = skuStr + "--" + SkuStr3;
                                }

                                //颜色图片
                                string ys_img = "--";
                                // The picture lookup depends on the SKU property section having
                                // run first; an unmatched first part leaves "--".
                                if (imagesDic.ContainsKey(yscm))
                                {
                                    ys_img = imagesDic[yscm];
                                }
                                skuStr = skuStr + ys_img + SkuStr3;

                                //售价处理
                                if (skustr.IndexOf("discountPrice\":\"") >= 0)
                                {
                                    // This branch reads discountPrice as the sale price; the else
                                    // branch falls back to the page-level jiage.
                                    s1 = "discountPrice\":\"";
                                    s2 = "\"";
                                    skuID = BaseTools.str_FindStr(skustr, s1, s2, 0)[0];
                                    skuStr = skuStr + skuID + SkuStr3;
                                }
                                else
                                {
                                    skuStr = skuStr + jiage + SkuStr3;
                                }

                                //原价处理
                                if (skustr.IndexOf("price\":\"") >= 0)
                                {
                                    // IndexOf is case-sensitive, so "discountPrice" does not match
                                    // the lowercase "price" test; without a price field the
                                    // page-level yuanjia is used.
                                    s1 = "price\":\"";
                                    s2 = "\"";
                                    skuID = BaseTools.str_FindStr(skustr, s1, s2, 0)[0];
                                    skuStr = skuStr + skuID + SkuStr3;
                                }
                                else
                                {
                                    skuStr = skuStr + yuanjia + SkuStr3;
                                }
                                //库存数量
                                s1 = "canBookCount\":\"";
                                s2 = "\"";
                                // canBookCount fills the stock field.
                                skuID = BaseTools.str_FindStr(skustr, s1, s2, 0)[0];
                                skuStr = skuStr + skuID + SkuStr3;

                                //标价
                                skuStr = skuStr + BendiID + SkuStr3;

                                //状态
                                skuStr += "1";

                                // Each row closes with SkuStr2 and a CRLF.
                                skuStr = skuStr + SkuStr2 + "\r\n";
                            }
                            HtmlsalesProperty.Add("商品SKU图构造", skuStr);
                        }
                    }
                }
            }
            #endregion

            #endregion

            return HtmlsalesProperty;
        }

        /// <summary>
        /// The public overload returns a list; calls made through I_CyviRo reach the explicit
        /// implementation below instead. Both throw NotImplementedException.
        /// </summary>
        public List<string> Get_ItemInfoByGoodID(string GoodID)
        {
            throw new NotImplementedException();
        }

        public string Login(string uName, string passwd)
        {
            throw new NotImplementedException();
        }

        Dictionary<string, string> I_CyviRo.Get_ItemInfoByGoodID(string GoodID)
        {
            throw new NotImplementedException();
        }
    }
}
