/*
 * Parses a JD product page into the same field dictionary as A1688Tools, with the same "*M*-*FG2*"
 * and "*M*-*FG3*" separators and nine-field SKU rows. The 商品编号 text read early becomes KuanID,
 * which drives two extra requests through OpenUrl: the description channel for detail pictures and
 * the price service for one price. The colorSize objects are parsed once into skulist and into
 * per-key value lists. The lists give the property entries, and skulist gives the SKU rows, which
 * share that single price and a fixed stock of 200.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CyviRo
{
    /// <summary>
    /// Internal class; only Get_ItemInfo does work, the other members throw
    /// NotImplementedException.
    /// </summary>
    class JDTools : BaseToolsCls, I_CyviRo
    {
        public Dictionary<string, string> Get_Brands(string CategoryID)
        {
            throw new NotImplementedException();
        }

        public Model.Category_List Get_Category()
        {
            throw new NotImplementedException();
        }

        public Model.Category_List Get_Category(string cateID)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sku0, IsGoodId_Code and IsColor_SkuPic are not read.
        /// </summary>
        public Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            string SkuStr2 = "*M*-*FG2*";
            string SkuStr3 = "*M*-*FG3*";

            string jiage = "";

            List<Dictionary<string, string>> skulist = new List<Dictionary<string, string>>();
            Dictionary<string, string> HtmlsalesProperty = new Dictionary<string, string>();

            #region 取大块段落
            List<string> strouts = null;
            List<string> stouts = null;
            List<string> stout1 = null;

            // The "> 0" test ignores a match at position 0.
            if (GoodPageStr.IndexOf("已下架") > 0)
            {
                HtmlsalesProperty.Add("商品存在", "0");
                return HtmlsalesProperty;
            }
            string s1 = "<div class=\"sku-name\">";
            string s2 = "</div>";
            strouts = BaseTools.str_FindStr(GoodPageStr, s1, s2, 1);
            if (strouts.Count > 0)
            {
                // Tags, line breaks and every space are stripped from the sku-name block, so
                // titles lose their inner spaces too.
                string biaoti = BaseTools.RemoveHTMLTag(strouts[0]).Replace("\r", "").Replace("\n", "").Replace(" ", "");
                HtmlsalesProperty.Add("商品存在", "1");
                HtmlsalesProperty.Add("商品标题", biaoti);
            }
            else
            {
                HtmlsalesProperty.Add("商品存在", "0");
                return HtmlsalesProperty;
            }

            #region ?商品货号
            s1 = "商品编号：";
            s2 = "</li>";
            stouts = BaseTools.str_FindStr(GoodPageStr, s1, s2, 1);
            // The 商品编号 text is stored as 商品货号 and reused below as KuanID, the SKU id for both
            // extra requests and the 标价 field of every row.
            HtmlsalesProperty.Add("商品货号", stouts[0]);
            #endregion

            #region ?商品ID
            string KuanID = stouts[0];
            #endregion

            #region  获取商品主图
            s1 = "imageList: [";
            s2 = "]";
            strouts = BaseTools.str_FindStr(GoodPageStr, s1, s2, 1);
            if (strouts.Count > 0)
            {
                string[] imgs = strouts[0].Replace("\"", "").Split(",".ToCharArray());
                string goodPic = "";
                foreach (string img in imgs)
                {
                    if(img.IndexOf("//") == 0) goodPic = goodPic + SkuStr2 + "https:" + img;
                    else if(img.IndexOf("jfs/") == 0) goodPic = goodPic + SkuStr2 + "https://img14.360buyimg.com/n0/" + img;
                    else goodPic = goodPic + SkuStr2 + img;
                }
                HtmlsalesProperty.Add("商品主图", goodPic);
            }
            #endregion

            #region 颜色及尺码部分
            s1 = "colorSize: [";
            s2 = "]";
            // Each "{...}" inside colorSize is one SKU object of comma-separated key:value pairs
            // once quotes are removed.
            strouts = BaseTools.str_FindStr(GoodPageStr, s1, s2, 0, true);
            if (strouts != null)
            {
                if (strouts.Count > 0)
                {
                    s1 = "{";
                    s2 = "}";
                    stout1 = BaseTools.str_FindStr(strouts[0], s1, s2, 0);
                    if (stout1 != null)
                    {
                        if (stout1.Count > 0)
                        {
                            Dictionary<string, List<string>> stype = new Dictionary<string, List<string>>();
                            foreach (string ss in stout1)
                            {
                                Dictionary<string, string> _dic = new Dictionary<string, string>();
                                string[] pairs = ss.Replace("\"", "").Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                foreach (string pair in pairs)
                                {
                                    // Each pair splits at its first colon and both sides are
                                    // trimmed, so "颜色: 红" gives key 颜色 and value 红. A pair without
                                    // a colon makes Substring throw, and a key repeated inside one
                                    // object makes _dic.Add throw.
                                    string key = pair.Substring(0, pair.IndexOf(":")).Trim();
                                    string value = pair.Substring(pair.IndexOf(":") + 1).Trim();
                                    _dic.Add(key, value);
                                    // stype collects, per key, each distinct value in first-seen
                                    // order.
                                    if (stype.ContainsKey(key))
                                    {
                                        if (!stype[key].Contains(value)) stype[key].Add(value);
                                    }
                                    else
                                    {
                                        List<string> sslist = new List<string>();
                                        sslist.Add(value);
                                        stype.Add(key, sslist);
                                    }
                                }
                                skulist.Add(_dic);
                            }

                            // Every key but skuId becomes an entry like "红*M*-*FG3*pic*M*-*FG2*蓝":
                            // values joined by SkuStr2, each followed by SkuStr3 and its picture
                            // when one is found.
                            foreach (string sk in stype.Keys)
                            {
                                if (sk != "skuId")
                                {
                                    string _imgs = "";
                                    foreach (string kws in stype[sk])
                                    {
                                        if (_imgs == "") _imgs += kws;
                                        else _imgs = _imgs + SkuStr2 + kws;
                                        //获取属性图片
                                        s1 = "data-value=\"" + kws + "\"";
                                        s2 = "</div>";
                                        stout1 = BaseTools.str_FindStr(GoodPageStr, s1, s2, 0);
                                        if (stout1 != null)
                                        {
                                            if (stout1.Count > 0)
                                            {
                                                s1 = "src=\"";
                                                s2 = "\"";
                                                stout1 = BaseTools.str_FindStr(stout1[0], s1, s2, 0);
                                                if (stout1 != null)
                                                {
                                                    if (stout1.Count > 0)
                                                    {
                                                        _imgs = _imgs + SkuStr3 + (stout1[0].IndexOf("//") == 0 ? "http:" + stout1[0] : stout1[0]);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    HtmlsalesProperty.Add(sk, _imgs);
                                }
                            }
                        }
                    }
                }
            }
            #endregion

            #region 添加商品参数
            // Each li text after ">" is one parameter; the full-width colon is replaced with ":"
            // so entries read "name:value" as in A1688Tools.
            s1 = "<ul class=\"parameter2 p-parameter-list\">";
            s2 = "</ul>";
            strouts = BaseTools.str_FindStr(GoodPageStr, s1, s2, 1);
            if (strouts != null)
            {
                if (strouts.Count > 0)
                {
                    s1 = ">";
                    s2 = "</li>";
                    stouts = BaseTools.str_FindStr(strouts[0], s1, s2, 0);
                    string spsv = "";
                    foreach (string stout in stouts)
                    {
                        if (spsv != "") spsv = spsv + SkuStr2 + stout.Replace("：", ":"); else spsv = stout.Replace("：", ":");
                    }
                    spsv = BaseTools.UnicodeReplace(spsv);
                    HtmlsalesProperty.Add("商品属性", spsv);

                }
            }
            #endregion

            #region 描述部分
            s1 = "mainSkuId=";
            s2 = "&";
            strouts = BaseTools.str_FindStr(GoodPageStr, s1, s2, 1);
            // mainSkuId comes from the page when present, otherwise KuanID.
            string mainSkuId = strouts != null && strouts.Count > 0 ? strouts[0] : KuanID;
            string url1 = "https://cd.jd.com/description/channel?skuId=" + KuanID + "&mainSkuId=" + mainSkuId;
            string htmlstr1 = base.OpenUrl(url1, "Get", "", false, null, Encoding.GetEncoding("gbk"));
            // The description comes back with escaped quotes; unescaping them lets the
            // data-lazyload marker, which uses a plain quote, match.
            htmlstr1 = htmlstr1.Replace("\\\"", "\"");
            //获取主图
            s1 = "data-lazyload=\"";
            s2 = "\"";
            // Each lazy-load URL becomes one detail picture, joined with SkuStr2; 商品详情图 is left
            // out when none is found.
            strouts = BaseTools.str_FindStr(htmlstr1, s1, s2, 0, prefix: "http:");
            if (strouts != null)
            {
                if (strouts.Count > 0)
                {
                    string miaoshuStr = "";
                    foreach (string strout in strouts)
                    {
                        if (miaoshuStr != "")
                        {
                            miaoshuStr = miaoshuStr + SkuStr2 + strout;
                        }
                        else
                        {
                            miaoshuStr = strout;
                        }
                    }
                    HtmlsalesProperty.Add("商品详情图", miaoshuStr);
                }
            }
            #endregion

            #region 价格
            // The price request sends the shared cookies. The first "p" value becomes the price of
            // every SKU row. Without one (no price field, or the request failed) "商品价格" is left
            // out and the rows get an empty price.
            url1 = "https://p.3.cn/prices/mgets?area=1_72_4137_0&skuIds=J_" + KuanID;
            htmlstr1 = base.OpenUrl(url1, "Get", "", true, null, Encoding.GetEncoding("gbk"));
            s1 = "\"p\":\"";
            s2 = "\"";
            stouts = BaseTools.str_FindStr(htmlstr1, s1, s2, 0);
            if (stouts.Count > 0)
            {
                jiage = stouts[0];
                HtmlsalesProperty.Add("商品价格", jiage);
            }
            #endregion

            #region 构造sku
            string sukstrs = "";
            // Rows follow skulist order and carry skuId, 颜色 or "--", 尺码 or "--", picture or "--",
            // the one price as both sale and original price, stock 200, KuanID and status "1".
            // ds["skuId"] throws KeyNotFoundException for an object without skuId.
            foreach (Dictionary<string, string> ds in skulist)
            {
                string skuid = ds["skuId"];
                sukstrs += skuid + SkuStr3;
                if (ds.ContainsKey("颜色"))
                {
                    sukstrs += ds["颜色"] + SkuStr3;
                }
                else
                {
                    sukstrs = sukstrs + "--" + SkuStr3;
                }

                if (ds.ContainsKey("尺码"))
                {
                    sukstrs += ds["尺码"] + SkuStr3;
                }
                else
                {
                    sukstrs = sukstrs + "--" + SkuStr3;
                }

                string sku_img = "--";
                s1 = "data-sku=\"" + skuid + "\"";
                s2 = "</div>";
                // The SKU picture is the first src in the element whose data-sku equals this
                // skuId; "//" sources get "http:".
                stout1 = BaseTools.str_FindStr(GoodPageStr, s1, s2, 0);
                if (stout1 != null)
                {
                    if (stout1.Count > 0)
                    {
                        s1 = "src=\"";
                        s2 = "\"";
                        stout1 = BaseTools.str_FindStr(stout1[0], s1, s2, 0);
                        if (stout1 != null)
                        {
                            if (stout1.Count > 0)
                            {
                                sku_img = stout1[0].IndexOf("//") == 0 ? "http:" + stout1[0] : stout1[0];
                            }
                        }
                    }
                }
                sukstrs += sku_img + SkuStr3;

                //售价
                sukstrs += jiage + SkuStr3;

                //原价
                sukstrs += jiage + SkuStr3;

                //库存数量
                string StockNum = "200";
                sukstrs += StockNum + SkuStr3;

                //标价
                sukstrs += KuanID + SkuStr3;

                //状态
                sukstrs += "1";

                sukstrs = sukstrs + SkuStr2 + "\r\n";
            }
            // Added even when colorSize gave no objects, in which case the value is empty.
            HtmlsalesProperty.Add("商品SKU图构造", sukstrs);
            #endregion

            #endregion

            return HtmlsalesProperty;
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
