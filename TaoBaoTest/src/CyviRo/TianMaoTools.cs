/*
 * Scrapes one product page's HTML into a dictionary of named string fields. It first rejects pages
 * that are delisted or have no title, then reads the category, the thumbnails, and the sale
 * properties. Colour and size value IDs are mapped to display names in ColorPID and SizePID, and
 * colour images are collected in temp_ColorIMGurl. It then reads the attribute list, the item ID
 * from g_config and the detail images from a second fetch. A third fetch, to the price and stock
 * service, fills per-SKU price, promotion price and stock maps. These are combined with the name
 * maps into SKU rows, and "商品价格" is set to the highest current price.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CyviRo.Model;
using Newtonsoft.Json;

namespace CyviRo
{
   public class TianMaoTools : BaseToolsCls, I_CyviRo
    {


        /// <summary>
        /// Only GoodPageStr is read; the int parameters do not change the result. Callers must
        /// check keys with ContainsKey, because each one is added only when its data is found.
        /// </summary>
        public Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {

            string temp1 = "";
            string g_Config_str = "";
            string goodid = "";

            string skuPic_Sign = "*M*-*FG2*";
            string sku_Sign = "*M*-*FG3*";

            string temp = "";
            string tempStr = "";

            Dictionary<string, string> ColorPID = new Dictionary<string, string>();
            Dictionary<string, string> SizePID = new Dictionary<string, string>();
            Dictionary<string, string> temp_Stock = new Dictionary<string, string>();
            Dictionary<string, string> temp_Price = new Dictionary<string, string>();
            Dictionary<string, string> temp_PromoPrice = new Dictionary<string, string>();
            Dictionary<string, string> returnResult = new Dictionary<string, string>();
            Dictionary<string, string> temp_ColorIMGurl = new Dictionary<string, string>();

            List<string> temp_regexResultList = null;
            List<string> temp_regexResultList1 = null;
            List<string> temp_regexResultList2 = null;
            List<string> temp_regexResultList4 = null;

            //判断商品是否已下架
            if (GoodPageStr.IndexOf("此宝贝已下架") > 0)
            {
                returnResult.Add("商品存在", "0");
                return returnResult;
            }

            //获得商品标题
            string StartStr = "name=\"title\" value=\"";
            string EndStr = "\" />";
            temp_regexResultList = BaseTools.str_FindStr(GoodPageStr, StartStr, EndStr, 1, false, false, false, "", "", "", "");
            if (temp_regexResultList.Count > 0)
            {
                string itemTitle = temp_regexResultList[0];
                // Unlike the early exits, a page with a title records "商品存在" = "1" before anything
                // else.
                returnResult.Add("商品存在", "1");
                returnResult.Add("商品标题", itemTitle);
            }
            else
            {
                returnResult.Add("商品存在", "0");
                return returnResult;
            }

            //获得商品类目
            StartStr = "categoryId=";
            EndStr = "\"";
            temp_regexResultList = BaseTools.str_FindStr(GoodPageStr, StartStr, EndStr, 1, false, false, false, "", "", "", "");
            if (temp_regexResultList.Count > 0)
            {
                returnResult.Add("TaobaoCateID", temp_regexResultList[0]);
            }

            //抓取商品主图
            // Main images are read whenever the thumbnail list is found, with or without a
            // category ID.
            StartStr = "<ul id=\"J_UlThumb\" class=\"tb-thumb tm-clear\">";
            EndStr = "</ul>";
            temp_regexResultList = BaseTools.str_FindStr(GoodPageStr, StartStr, EndStr, 1, false, false, false, "", "", "", "");
            if (temp_regexResultList != null && temp_regexResultList.Count > 0)
            {
                StartStr = "<img src=\"";
                EndStr = ".jpg";
                // Every thumbnail <img src> inside the J_UlThumb list, cut at ".jpg", is joined
                // with skuPic_Sign into "商品主图".
                temp_regexResultList = BaseTools.str_FindStr(temp_regexResultList[0], StartStr, EndStr, 0, false, false, false, "http:", ".jpg", "", "");

                string picImg = "";
                foreach (string pic in temp_regexResultList)
                {
                    if (picImg != "")
                    {
                        picImg += skuPic_Sign + pic;
                    }
                    else
                    {
                        picImg = pic;
                    }
                }
                returnResult.Add("商品主图", picImg);
            }

            //抓取商品SKU属性
            //颜色属性
            StartStr = "<ul data-property=\"";
            EndStr = "\" class=\"tm-clear J_TSaleProp tb-img";
            // First pass: collect the data-property names of every image-bearing sale property,
            // the ul whose class continues with "tb-img".
            temp_regexResultList = BaseTools.str_FindStr(GoodPageStr, StartStr, EndStr, 0, true, false, false, "", "", "", "");

            if (temp_regexResultList != null && temp_regexResultList.Count > 0)
            {
                foreach (string SaleProp in temp_regexResultList)
                {
                    // Names longer than 10 characters are skipped. Each remaining name is used to
                    // find its full <ul> again in the page.
                    if (SaleProp.Length > 10) continue;

                    StartStr = "<ul data-property=\"" + SaleProp + "\" class=\"tm-clear J_TSaleProp tb-img";
                    EndStr = "</ul>";
                    temp_regexResultList1 = BaseTools.str_FindStr(GoodPageStr, StartStr, EndStr, 1, false, false, false, "", "", "", "");

                    if (temp_regexResultList1 != null && temp_regexResultList1.Count > 0)
                    {
                        StartStr = "<li ";
                        EndStr = "</li>";
                        temp_regexResultList2 = BaseTools.str_FindStr(temp_regexResultList1[0], StartStr, EndStr, 0, false, false, false, "", "", "", "");

                        string ColorTemp = "";
                        foreach (string tmp3 in temp_regexResultList2)
                        {
                            StartStr = "<span";
                            EndStr = "</span>";
                            // The display name is the text inside the first <span>, after its
                            // opening tag's '>'. Each <li> must contain a span, because [0] is
                            // taken without a check.
                            string result_str = BaseTools.str_FindStr(tmp3, StartStr, EndStr, 0, false, false, false, "", "", "", "")[0];
                            result_str = result_str.Substring(result_str.IndexOf(">") + 1);

                            StartStr = "background:url(";
                            EndStr = "_40x40q90.jpg)";
                            // The swatch image is the URL inside background:url(...) before the
                            // _40x40q90.jpg suffix. Items without a swatch add only their name.
                            temp_regexResultList4 = BaseTools.str_FindStr(tmp3, StartStr, EndStr, 0, false, false, false, "http:", "", "", "");

                            // Both branches build the same entry, name or name + sku_Sign + image
                            // URL; they differ only in the leading skuPic_Sign. The first image
                            // seen for a name is kept for the SKU rows.
                            if (ColorTemp != "")
                            {
                                ColorTemp += skuPic_Sign + result_str;

                                //读出商品颜色图片
                                if (temp_regexResultList4 != null && temp_regexResultList4.Count > 0)
                                {
                                    ColorTemp += sku_Sign + temp_regexResultList4[0];
                                    if (!temp_ColorIMGurl.ContainsKey(result_str))
                                    {
                                        temp_ColorIMGurl.Add(result_str, temp_regexResultList4[0]);
                                    }
                                }

                            }
                            else
                            {
                                ColorTemp = result_str;

                                //读出商品颜色图片
                                if (temp_regexResultList4 != null && temp_regexResultList4.Count > 0)
                                {
                                    ColorTemp += sku_Sign + temp_regexResultList4[0];
                                    if (!temp_ColorIMGurl.ContainsKey(result_str))
                                    {
                                        temp_ColorIMGurl.Add(result_str, temp_regexResultList4[0]);
                                    }
                                }
                            }

                            StartStr = "data-value=\"";
                            EndStr = "\"";

                            string result_str1 = BaseTools.str_FindStr(tmp3, StartStr, EndStr, 0, false, false, false, "", "", "", "")[0];

                            // ColorPID maps each item's data-value to its display name, and SKU
                            // keys are matched against it below. A data-value that repeats makes
                            // Add throw.
                            ColorPID.Add(result_str1, result_str);

                        }
                        // With more than one image property, a second Add of "颜色" would throw,
                        // because the key is already present.
                        returnResult.Add("颜色", ColorTemp);
                    }
                }
            }

            //尺码属性
            StartStr = "<ul data-property=\"";
            EndStr = "\" class=\"tm-clear J_TSaleProp   ";
            // Second pass: sale properties whose class is followed by three spaces, the ones
            // without "tb-img". Their value IDs go into SizePID.
            temp_regexResultList = BaseTools.str_FindStr(GoodPageStr, StartStr, EndStr, 0, true, false, false, "", "", "", "");

            if (temp_regexResultList != null && temp_regexResultList.Count > 0)
            {
                foreach (string SaleProp in temp_regexResultList)
                {
                    if (SaleProp.Length > 10) continue;

                    StartStr = "<ul data-property=\"" + SaleProp + "\" class=\"tm-clear J_TSaleProp";
                    EndStr = "</ul>";
                    temp_regexResultList1 = BaseTools.str_FindStr(GoodPageStr, StartStr, EndStr, 1, false, false, false, "", "", "", "");

                    StartStr = "<li ";
                    EndStr = "</li>";
                    // The <ul> is expected to exist for every collected name, because [0] is read
                    // without a count check.
                    temp_regexResultList2 = BaseTools.str_FindStr(temp_regexResultList1[0], StartStr, EndStr, 0, false, false, false, "", "", "", "");

                    string SizeTemp = "";
                    foreach (string tmp3 in temp_regexResultList2)
                    {
                        StartStr = "<span>";
                        EndStr = "</span>";
                        string result_str = BaseTools.str_FindStr(tmp3, StartStr, EndStr, 0, false, false, false, "", "", "", "")[0];

                        if (SizeTemp != "")
                        {
                            SizeTemp += skuPic_Sign + result_str;
                        }
                        else
                        {
                            SizeTemp = result_str;
                        }

                        StartStr = "data-value=\"";
                        EndStr = "\"";

                        string result_str1 = BaseTools.str_FindStr(tmp3, StartStr, EndStr, 0, false, false, false, "", "", "", "")[0];

                        // Values from every non-image property go into SizePID, even when only the
                        // first one becomes "尺码", so each of them can fill the size column of an
                        // SKU row.
                        SizePID.Add(result_str1, result_str);

                    }
                    // 不带图的属性有几个（如尺码、型号）时尺码取第一个
                    if (!returnResult.ContainsKey("尺码"))
                    {
                        returnResult.Add("尺码", SizeTemp);
                    }
                }
            }

            //抓取商品属性
            StartStr = "<ul id=\"J_AttrUL\">";
            EndStr = "</ul>";
            temp_regexResultList = BaseTools.str_FindStr(GoodPageStr, StartStr, EndStr, 1, false, false, false, "", "", "", "");

            if (temp_regexResultList != null && temp_regexResultList.Count > 0)
            {
                StartStr = ">";
                EndStr = "</li>";
                temp_regexResultList = BaseTools.str_FindStr(temp_regexResultList[0], StartStr, EndStr, 0, false, false, false, "", "", "&nbsp;", "");

                string attributeStr = "";
                foreach (string str in temp_regexResultList)
                {
                    if (attributeStr != "")
                    {
                        attributeStr += skuPic_Sign + str;
                    }
                    else
                    {
                        attributeStr = str;
                    }
                }
                attributeStr = BaseTools.UnicodeReplace(attributeStr);
                returnResult.Add("商品属性", attributeStr);

            }

            //获得g_config={相关信息}
            StartStr = "g_config={";
            EndStr = "}";
            // The g_config object is read only up to its first '}'. Spaces are removed so the
            // compact marker itemId:" can match. A page without g_config has no element [0] here.
            g_Config_str = BaseTools.str_FindStr(GoodPageStr, StartStr, EndStr, 1, true, false, false, "", "", "", "")[0];
            g_Config_str = g_Config_str.Replace(" ", "");

            StartStr = "itemId:\"";
            EndStr = "\",";
            temp_regexResultList = BaseTools.str_FindStr(g_Config_str, StartStr, EndStr, 1, false, false, false, "", "", "", "");

            // Matches "货号" anywhere in the attribute text of a page that has an attribute list.
            // Each entry is split on ':' and parts [0] and [1] are used; an entry without ':'
            // throws, and a repeated name keeps its first value.
            if (returnResult.ContainsKey("商品属性") && returnResult["商品属性"].Contains("货号"))
            {
                Dictionary<string, string> tmp_attribute = new Dictionary<string, string>();
                string[] strs = returnResult["商品属性"].Split(new string[] { skuPic_Sign }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < strs.Length; i++)
                {
                    if (!tmp_attribute.ContainsKey(strs[i].Split(':')[0]))
                    {
                        tmp_attribute.Add(strs[i].Split(':')[0], strs[i].Split(':')[1]);
                    }
                }

                // "货号"只出现在别的属性名或值里时没有货号
                if (tmp_attribute.ContainsKey("货号"))
                {
                    returnResult.Add("商品货号", tmp_attribute["货号"]);
                }
            }

            // The itemId found in g_config is used for "商品ID", for the price and stock request,
            // for its Referer header and for each SKU row. The page must contain it, because [0]
            // is read without a check.
            goodid = temp_regexResultList[0];
            returnResult.Add("商品ID", temp_regexResultList[0]);

            //抓取商品详情图
            StartStr = "\"descUrl\":\"";
            EndStr = "\"";
            temp_regexResultList = BaseTools.str_FindStr(GoodPageStr, StartStr, EndStr, 1, false, false, false, "", "", "", "");

            // descUrl is stored without a scheme, so "http:" is prefixed. Without a descUrl the
            // detail images are skipped.
            string getUrl = "";
            if (temp_regexResultList.Count > 0)
            {
                getUrl = "http:" + temp_regexResultList[0];
                // The description page is fetched as GBK, and every src="..." value in it is
                // taken, in page order, as a detail image.
                tempStr = OpenUrl(getUrl, "Get", "", false, null, Encoding.GetEncoding("gbk"));

                StartStr = "src=\"";
                EndStr = "\"";
                temp_regexResultList = BaseTools.str_FindStr(tempStr, StartStr, EndStr, 0, false, false, false, "", "", "", "");

                temp = "";
                foreach (string result_str in temp_regexResultList)
                {
                    if (temp != "")
                    {
                        temp += skuPic_Sign + result_str;
                    }
                    else
                    {
                        temp = result_str;
                    }

                }

                returnResult.Add("商品详情图", temp);
            }


            //依据价格和库存的URL抓取价格库存数据
            getUrl = "https://detailskip.taobao.com/service/getData/1/p2/item/detail/sib.htm?itemId=" + goodid + "&modules=dynStock,price,originalPrice,xmpPromotion";

            Dictionary<string, string> h_str = new Dictionary<string, string>();
            h_str.Add("Referer", "https://item.taobao.com/item.htm?id=" + goodid);
            tempStr = OpenUrl(getUrl, "Get", "", true, h_str, Encoding.GetEncoding("gbk"));

            tempStr = tempStr.Replace("\\\"", "\"").Replace("\\\\", "\\").Replace("\\/", "/");
            tempStr = BaseTools.UnicodeReplace(tempStr);

            // All SKU data depends on this success marker. Without it, "原价" and "商品SKU图构造" are
            // absent, and "商品价格" is absent too.
            if (tempStr.IndexOf("\"code\":0,\"message\":\"SUCCESS\"}") >= 0)
            {
                #region 获取淘宝数据
                //抓取商品原价
                StartStr = "\"originalPrice\"";
                EndStr = "\"dynStock\"";
                // The original-price section lies between "originalPrice" and "dynStock". Its
                // "def" price becomes "原价", and each following entry gives one SKU key and its
                // price.
                temp_regexResultList = BaseTools.str_FindStr(tempStr, StartStr, EndStr, 1, false, false, false, "", "", "", "");

                if (temp_regexResultList != null && temp_regexResultList.Count > 0)
                {
                    StartStr = "\"def\":{\"price\":\"";
                    EndStr = "\"}";
                    temp_regexResultList1 = BaseTools.str_FindStr(temp_regexResultList[0], StartStr, EndStr, 0, false, false, false, "", "", "", "");
                    returnResult.Add("原价", temp_regexResultList1[0]);

                    StartStr = "\";";
                    EndStr = "}";
                    temp_regexResultList1 = BaseTools.str_FindStr(temp_regexResultList[0], StartStr, EndStr, 0, false, false, false, "", "", "", "");

                    foreach (string result_str in temp_regexResultList1)
                    {
                        // Each entry starts with the SKU key and ends at ;". For example,
                        // 10:1;20:5;":{"price":"59.00" gives the key "10:1;20:5" and, 8 characters
                        // past price":", the price "59.00".
                        string PID = result_str.Substring(0, result_str.IndexOf(";\""));

                        int m_begin = result_str.IndexOf("price\":\"") + 8;
                        int m_end = result_str.IndexOf("\"", m_begin);
                        string tmpPrice = result_str.Substring(m_begin, m_end - m_begin);

                        temp_Price.Add(PID, tmpPrice);

                    }
                }

                //获得商品库存
                StartStr = "\"sku\"";
                EndStr = "\"promotion\"";
                temp_regexResultList = BaseTools.str_FindStr(tempStr, StartStr, EndStr, 1, false, false, false, "", "", "", "");

                if (temp_regexResultList != null && temp_regexResultList.Count > 0)
                {
                    StartStr = "\";";
                    EndStr = "}";
                    // Stock entries come from the section between "sku" and "promotion". An entry
                    // without "stock": is skipped, and the stock text runs to the next '}'.
                    temp_regexResultList1 = BaseTools.str_FindStr(temp_regexResultList[0], StartStr, EndStr, 0, false, false, false, "", "}", "", "");

                    foreach (string result_str in temp_regexResultList1)
                    {
                        string PID = result_str.Substring(0, result_str.IndexOf(";\""));

                        temp1 = "\"stock\":";
                        int m_begin = result_str.IndexOf(temp1);
                        if (m_begin == -1) continue;
                        m_begin += temp1.Length;

                        int m_end = result_str.IndexOf("}", m_begin);
                        string tmpStock = result_str.Substring(m_begin, m_end - m_begin);

                        temp_Stock.Add(PID, tmpStock);

                    }
                }

                //获取商品当前价格
                StartStr = "\"promotion\":{\"promoData\":{";
                EndStr = "\"saleDetailMap\"";
                // The promotion section lies between promoData and saleDetailMap. Its "def" price
                // is the default "商品价格", and its keyed entries fill temp_PromoPrice.
                temp_regexResultList = BaseTools.str_FindStr(tempStr, StartStr, EndStr, 1, false, false, false, "", "", "", "");

                if (temp_regexResultList != null && temp_regexResultList.Count > 0)
                {
                    StartStr = "\"def\":";
                    EndStr = "}]";
                    temp_regexResultList1 = BaseTools.str_FindStr(temp_regexResultList[0], StartStr, EndStr, 0, false, false, false, "", "", "", "");

                    if (temp_regexResultList1 != null && temp_regexResultList1.Count > 0)
                    {
                        temp1 = "\"price\":\"";

                        int m_begin = temp_regexResultList1[0].IndexOf(temp1);
                        if (m_begin > -1)
                        {
                            m_begin += temp1.Length;
                            // The price text ends at the next ", so a price that is the last field
                            // in its object, followed by a bare quote, is not cut here.
                            int m_end = temp_regexResultList1[0].IndexOf("\",", m_begin);
                            string tmpPrice = temp_regexResultList1[0].Substring(m_begin, m_end - m_begin);
                            returnResult.Add("商品价格", tmpPrice);//默认现价，有 SKU 行时下面换成最高现价
                        }

                    }

                    StartStr = "\";";
                    EndStr = "}]";
                    temp_regexResultList1 = BaseTools.str_FindStr(temp_regexResultList[0], StartStr, EndStr, 0, false, false, false, "", "}", "", "");

                    foreach (string result_str in temp_regexResultList1)
                    {
                        string PID = result_str.Substring(0, result_str.IndexOf(";\""));
                        temp1 = "\"price\":\"";
                        int m_begin = result_str.IndexOf(temp1);

                        // Keyed promotion entries without a "price" are skipped. Those SKUs fall
                        // back to the original price below.
                        if (m_begin == -1) continue;

                        m_begin += temp1.Length;
                        int m_end = result_str.IndexOf("\",", m_begin);
                        string tmpPrice = result_str.Substring(m_begin, m_end - m_begin);

                        temp_PromoPrice.Add(PID, tmpPrice);
                    }
                }

                string tmp = "";
                List<double> price = new List<double>();
                // Rows are built only for keys that have an original price. A key that appears
                // only in the stock or promotion data gets no row.
                foreach (string key in temp_Price.Keys)
                {
                    // For example, "10:1;20:5" splits into ["10:1", "20:5"]. Either part may match
                    // a colour or a size, so both are tried, first part first, and "--" fills a
                    // column that has no match.
                    string[] tmp1 = key.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    tmp += key + sku_Sign;

                    string tmpColorName = ""; //获取颜色图片用

                    if (tmp1 != null && tmp1.Count() > 1)
                    {
                        if (ColorPID.Count > 0 && ColorPID.ContainsKey(tmp1[0]))
                        {
                            tmp += ColorPID[tmp1[0]] + sku_Sign;
                            tmpColorName = ColorPID[tmp1[0]];
                        }
                        else if (ColorPID.Count > 0 && ColorPID.ContainsKey(tmp1[1]))
                        {
                            tmp += ColorPID[tmp1[1]] + sku_Sign;
                            tmpColorName = ColorPID[tmp1[1]];
                        }
                        else
                        {
                            tmp += "--" + sku_Sign;
                        }
                        if (SizePID.Count > 0 && SizePID.ContainsKey(tmp1[0]))
                        {
                            tmp += SizePID[tmp1[0]] + sku_Sign;
                        }
                        else if (SizePID.Count > 0 && SizePID.ContainsKey(tmp1[1]))
                        {
                            tmp += SizePID[tmp1[1]] + sku_Sign;
                        }
                        else
                        {
                            tmp += "--" + sku_Sign;
                        }
                    }
                    else
                    {
                        // A key with fewer than two parts gets "--" for both colour and size.
                        tmp += "--" + sku_Sign + "--" + sku_Sign;
                    }


                    string temp_img = "--";
                    // tmpColorName holds the colour display name, matching temp_ColorIMGurl's keys.
                    // It stays "" when no colour matched.
                    if (temp_ColorIMGurl.ContainsKey(tmpColorName))
                    {
                        temp_img = temp_ColorIMGurl[tmpColorName];
                    }
                    tmp += temp_img + sku_Sign;


                    // The current-price column uses the promotion price when there is one, and the
                    // original price otherwise. That value is also what goes into the list used
                    // for the maximum.
                    if (temp_PromoPrice.Count > 0 && temp_PromoPrice.ContainsKey(key))
                    {
                        tmp += temp_PromoPrice[key] + sku_Sign;

                        price.Add(Convert.ToDouble(temp_PromoPrice[key]));
                    }
                    else
                    {
                        tmp += temp_Price[key] + sku_Sign;

                        price.Add(Convert.ToDouble(temp_Price[key]));
                    }

                    // The original price is always written as the next column, so a row without a
                    // promotion shows the same price twice.
                    tmp += temp_Price[key] + sku_Sign;

                    if (temp_Stock.Count > 0 && temp_Stock.ContainsKey(key))
                    {
                        tmp += temp_Stock[key] + sku_Sign;
                    }
                    else
                    {
                        // A key with no stock entry gets "-" in the stock column.
                        tmp += "-" + sku_Sign;
                    }

                    // Row layout: key, colour name, colour image, current price, original price,
                    // stock, item ID, then a constant "1". For example: 10:1;20:5, 红, --, 49, 59,
                    // 3, item ID, 1.
                    tmp += goodid + sku_Sign;
                    tmp += "1";

                    tmp += skuPic_Sign + "\r\n";
                }
                // If the original-price section had no keyed entries, this value is an empty
                // string.
                returnResult.Add("商品SKU图构造", tmp);

                // "商品价格" is the highest current price over all rows, e.g. 59 and 79 give "79". When
                // no row was built it is the default current price, if there is one.
                if (price.Count > 0)
                {
                    double maxPrice = price.Max();
                    returnResult["商品价格"] = maxPrice.ToString();
                }
                #endregion
            }

            return returnResult;
        }

        /// <summary>
        /// Every other interface member in this class throws NotImplementedException, so
        /// Get_ItemInfo is the only call that returns data.
        /// </summary>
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
