/*
 * Turns one product page's HTML into a dictionary of named string fields. It reads the title, item
 * number, price and main images from the page. It then uses the item number to fetch a JSON detail
 * record and, when that record reports success, takes the size table, attributes and detail images
 * from it. Last, it builds one SKU row for each object in the page's attribute block and adds
 * colour IDs to the colour names. Items of a multi-valued field are joined with skuPic_Sign, and
 * the columns of one SKU row are separated by sku_Sign.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace AnalysisTools.CyviRo
{
    public class meilishuoTools : global::CyviRo.K3CommonTools, global::CyviRo.I_CyviRo
    {
        /// <summary>
        /// Only GoodPageStr is read; the three int parameters do not change the result. Each key is
        /// added only when its markers are found, so callers must test with ContainsKey rather than
        /// expect a fixed set of keys.
        /// </summary>
        public Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            Dictionary<string, string> returnResult = new Dictionary<string, string>();

            #region 定义变量
            //定义抓取结果存储用变量
            List<string> mainImg = new List<string>();      //产品主图链接
            List<string> desImg = new List<string>();    //产品详细信息图片链接
            List<string> goodInfo = new List<string>();     //商品相关信息
            string otitle = "";     //商品原标题
            string oprice = "";     //商品原价
            string goodID = "";     //商品ID
            // skuPic_Sign separates the items of a multi-valued field and also ends each SKU row;
            // sku_Sign separates the columns inside one SKU row and joins a colour name to its ID.
            string skuPic_Sign = "*M*-*FG2*";
            string sku_Sign = "*M*-*FG3*";

            string goodIDNO = "";       //商品货号

            // Maps the value of SKU field 9 to the colour ID in field 1. It is filled while the
            // SKU rows are built, and the first SKU with a given value wins. It is read afterwards
            // to add IDs to the names in "颜色".
            Dictionary<string, string> ColorPID = new Dictionary<string, string>();
            #endregion

            #region 处理标题
            string StartStr = "<span itemprop=\"name\">";
            string EndStr = "</span>";
            // A page without this title marker is treated as missing: the method returns at once
            // with only "商品存在" = "0". A page that has a title gets no "商品存在" key at all.
            List<string> result_str_list = global::CyviRo.BaseTools.str_FindStr(GoodPageStr, StartStr, EndStr, 1, false, false, false, "", "", "", "");
            if (result_str_list.Count > 0)
            {
                returnResult.Add("商品标题", result_str_list[0]);
            }
            else
            {
                //判断商品存在，没有标题是不正常的
                returnResult.Add("商品存在", "0"); 
                return returnResult;
            }
            #endregion

            #region 处理货号
            StartStr = "tradeitemid=\"";
            EndStr = "\"";
            // The same tradeitemid value is stored as both "商品货号" and "商品ID". It also becomes
            // goodIDNO, which the JSON request below needs. If the marker is absent, goodIDNO
            // stays "" and the request is still sent with an empty itemId.
            result_str_list = global::CyviRo.BaseTools.str_FindStr(GoodPageStr, StartStr, EndStr, 1, false, false, false, "", "", "", "");
            if (result_str_list.Count > 0)
            {
                returnResult.Add("商品货号", result_str_list[0]);
                goodIDNO = result_str_list[0];
                returnResult.Add("商品ID", result_str_list[0]);
            }
            #endregion

            #region 处理价格
            StartStr = "<span id=\"J_NowPrice\" class=\"price\" >¥";
            EndStr = "</span>";
            // The start marker ends with the currency sign, so the stored price is the bare
            // number. When the price is missing, "商品价格存在" = "0" is recorded and parsing goes on.
            result_str_list = global::CyviRo.BaseTools.str_FindStr(GoodPageStr, StartStr, EndStr, 1, false, false, false, "", "", "", "");
            if (result_str_list.Count > 0)
            {
                oprice = result_str_list[0];
                returnResult.Add("商品价格", oprice);
            }
            else
            {
                returnResult.Add("商品价格存在", "0");
            }
            #endregion

            #region 处理主图
            StartStr = "topImages:";
            EndStr = "]";
            // First the topImages array is cut out, up to its closing ']'. Then the texts between
            // double quotes inside it are taken as image URLs and joined with skuPic_Sign into
            // "商品主图".
            result_str_list = global::CyviRo.BaseTools.str_FindStr(GoodPageStr, StartStr, EndStr, 1, false, false, false, "", "]", "", "");
            if (result_str_list != null && result_str_list.Count > 0)
            {
                StartStr = "\"";
                EndStr = "\"";
                result_str_list = global::CyviRo.BaseTools.str_FindStr(result_str_list[0], StartStr, EndStr, 0, false, false, false, "", "", "", "");

                string tmpmainImg = "";
                foreach (string img in result_str_list)
                {
                    if (tmpmainImg != "")
                    {
                        tmpmainImg += skuPic_Sign + img;
                    }
                    else
                    {
                        tmpmainImg = img;
                    }
                }
                returnResult.Add("商品主图", tmpmainImg);
            }
            #endregion

            #region 处理其他相关信息
            string moguJsonURL = "http://shop.mogujie.com/ajax/mgj.pc.detailinfo/v1?_ajax=1&itemId=" + goodIDNO;
            string tmpMoguJson = OpenUrl(moguJsonURL, "Get", "", false, null, Encoding.GetEncoding("gbk"));
            tmpMoguJson = global::CyviRo.BaseTools.UnicodeReplace(tmpMoguJson).Replace("\\\"", "\"");
            // Everything read from the JSON depends on this success marker. Without it, "尺码表",
            // "商品属性" and "商品详情图" are all absent.
            if (tmpMoguJson.IndexOf("\"returnCode\":\"1001\",\"success\":true") >= 0)
            {
                //处理尺码表
                StartStr = "{\"tables\":[[";
                EndStr = "]]";
                // The size table is the text inside "tables":[[ ... ]]. Each bracketed row in it
                // has its quotes stripped, and the rows are joined with skuPic_Sign.
                result_str_list = global::CyviRo.BaseTools.str_FindStr(tmpMoguJson, StartStr, EndStr, 0, true, false, false, "", "]", "", "");
                if (result_str_list != null && result_str_list.Count > 0)
                {
                    StartStr = "[";
                    EndStr = "]";
                    result_str_list = global::CyviRo.BaseTools.str_FindStr(result_str_list[0], StartStr, EndStr, 0, true, false, false, "", "", "", "");
                    if (result_str_list != null && result_str_list.Count > 0)
                    {
                        string tmp = "";
                        foreach (string size in result_str_list)
                        {
                            if (tmp == "")
                            {
                                tmp += size.Replace("\"", "");
                            }
                            else
                            {
                                tmp += skuPic_Sign + size.Replace("\"", "");
                            }
                        }

                        returnResult.Add("尺码表", tmp);
                    }
                }

                //处理商品属性
                StartStr = "\"info\":{\"set\":[";
                EndStr = "]";
                // Attributes come from the "info" set array. Each {...} object in it has its first
                // key and first value read, so an object without a key or a value has no element
                // [0] to use.
                result_str_list = global::CyviRo.BaseTools.str_FindStr(tmpMoguJson, StartStr, EndStr, 1, false, false, false, "", "", "", "");
                if (result_str_list != null && result_str_list.Count > 0)
                {
                    StartStr = "{";
                    EndStr = "}";
                    result_str_list = global::CyviRo.BaseTools.str_FindStr(result_str_list[0], StartStr, EndStr, 0, false, false, false, "", "", "", "");
                    string tmp = "";
                    foreach (string attInfo in result_str_list)
                    {
                        List<string> attName;
                        List<string> attValue;

                        StartStr = "key\":\"";
                        EndStr = "\"";
                        attName = global::CyviRo.BaseTools.str_FindStr(attInfo, StartStr, EndStr, 0, false, false, false, "", "", "", "");

                        StartStr = "value\":\"";
                        attValue = global::CyviRo.BaseTools.str_FindStr(attInfo, StartStr, EndStr, 0, false, false, false, "", "", "", "");

                        // Colour and size values arrive as comma lists and are rewritten with
                        // skuPic_Sign, so that they split like the other multi-valued fields. For
                        // example, "红,黑" becomes "红" + skuPic_Sign + "黑".
                        if (attName[0] == "颜色")
                        {
                            returnResult.Add("颜色", attValue[0].Replace(",", skuPic_Sign));
                        }
                        if (attName[0] == "尺码")
                        {
                            returnResult.Add("尺码", attValue[0].Replace(",", skuPic_Sign));
                        }

                        // Every attribute, colour and size included, is also added to "商品属性" as
                        // name:value.
                        if (tmp != "")
                        {
                            tmp += skuPic_Sign + attName[0] + ":" + attValue[0];
                        }
                        else
                        {
                            tmp = attName[0] + ":" + attValue[0];
                        }
                    }

                    tmp = global::CyviRo.BaseTools.UnicodeReplace(tmp);

                    returnResult.Add("商品属性", tmp);
                }
            }

            //获取商品详情图片
            if (tmpMoguJson.IndexOf("\"returnCode\":\"1001\",\"success\":true") >= 0)
            {
                StartStr = "list\":";
                EndStr = "}";
                // Each "list": segment, up to the next '}', is treated as one detail section. The
                // URLs in a section are joined, and the sections are joined again with the same
                // separator, so the result is one flat list.
                result_str_list = global::CyviRo.BaseTools.str_FindStr(tmpMoguJson, StartStr, EndStr, 0, false, false, false, "", "", "", "");
                if (result_str_list != null && result_str_list.Count > 0)
                {
                    List<string> img = new List<string>();
                    foreach (string desInfo in result_str_list)
                    {
                        StartStr = "key\":\"";
                        EndStr = "\"";
                        // 键在列表前面时这一段里没有键
                        List<string> desTypes = global::CyviRo.BaseTools.str_FindStr(desInfo, StartStr, EndStr, 0, false, false, false, "", "", "", "");
                        string desType = desTypes.Count > 0 ? desTypes[0] : "";

                        StartStr = "http:";
                        EndStr = "\"";
                        List<string> desURL = global::CyviRo.BaseTools.str_FindStr(desInfo, StartStr, EndStr, 0, false, false, false, "http:", "", "", "");
                        string tmpimg = "";
                        foreach (string url in desURL)
                        {
                            if (tmpimg != "")
                            {
                                tmpimg += skuPic_Sign + url;
                            }
                            else
                            {
                                tmpimg = url;
                            }

                        }
                        // A section with no URL adds an empty string, which puts two separators
                        // next to each other in the joined value.
                        img.Add(tmpimg);
                    }
                    returnResult.Add("商品详情图", string.Join(skuPic_Sign, img.ToArray()));
                }
            }

            #endregion

            #region 构建SKU表
            StartStr = "attribute:";
            EndStr = "listBanner:";
            // The SKU data is the page text between "attribute:" and "listBanner:". Each {...}
            // object inside it is one SKU.
            result_str_list = global::CyviRo.BaseTools.str_FindStr(GoodPageStr, StartStr, EndStr, 0, false, false, false, "", "", "", "");
            if (result_str_list != null && result_str_list.Count > 0)
            {
                StartStr = "{";
                EndStr = "}";
                result_str_list = global::CyviRo.BaseTools.str_FindStr(result_str_list[0], StartStr, EndStr, 0, false, false, false, "", "", "", "");
                if (result_str_list != null && result_str_list.Count > 0)
                {
                    string tmp = "";
                    foreach (string info in result_str_list)
                    {
                        // Fields are found by position. After the quotes are removed, the object
                        // is split on commas, so it needs at least 11 "name:value" parts, and a
                        // value that contains a comma shifts every later index.
                        string[] r_info = info.Replace("\"", "").Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                        // The first column is the value of field 0 and the value of field 5,
                        // joined with ':'.
                        string col = r_info[0].Split(':')[1];
                        string ID = r_info[5].Split(':')[1];

                        string temp = col + ":" + ID;

                        tmp += temp + sku_Sign;

                        string width = r_info[9].Substring(r_info[9].IndexOf(":") + 1);
                        tmp += width + sku_Sign;

                        string colorName = r_info[2].Substring(r_info[2].IndexOf(":") + 1);
                        tmp += colorName + sku_Sign;

                        string colorID = r_info[1].Substring(r_info[1].IndexOf(":") + 1);
                        tmp += colorID + sku_Sign;

                        string price = r_info[3].Substring(r_info[3].IndexOf(":") + 1);
                        // Both prices are stored as whole numbers in hundredths. For example,
                        // "12900" / 100.0 = 129 and is formatted as "129.00". A value that is not
                        // an integer makes Convert.ToInt32 throw.
                        double temp_int = Convert.ToInt32(price) / 100.0;
                        price = temp_int.ToString("0.00");
                        tmp += price + sku_Sign;


                        string curr_price = r_info[4].Substring(r_info[4].IndexOf(":") + 1);
                        temp_int = Convert.ToInt32(curr_price) / 100.0;
                        curr_price = temp_int.ToString("0.00");
                        tmp += curr_price + sku_Sign;

                        string size = r_info[10].Substring(r_info[10].IndexOf(":") + 1);
                        tmp += size + sku_Sign;

                        string holeSize = r_info[7].Substring(r_info[7].IndexOf(":") + 1);
                        tmp += holeSize + sku_Sign;

                        // Row layout: field0:field5, field9, field2, field1, price, current price,
                        // field10, field7, then a constant "1". Each row ends with skuPic_Sign and
                        // CRLF.
                        tmp += "1";

                        tmp += skuPic_Sign + "\r\n";

                        if (!ColorPID.ContainsKey(width))
                        {
                            ColorPID.Add(width, colorID);
                        }
                    }
                    returnResult.Add("商品SKU图构造", tmp);

                    List<string> arrayColor = new List<string>();

                    // Each colour name gets sku_Sign plus its ID from ColorPID, or sku_Sign with
                    // nothing after it when no ID is found. For example, the names 红 and 黑 with
                    // ColorPID {红: "11"} become "红" + sku_Sign + "11" + skuPic_Sign + "黑" +
                    // sku_Sign. This runs only when an SKU block was found.
                    if (returnResult.ContainsKey("颜色"))
                    {
                        string colorStr = returnResult["颜色"];

                        if (colorStr.Contains(skuPic_Sign))
                        {
                            string[] colors = colorStr.Split(new string[] { skuPic_Sign }, StringSplitOptions.RemoveEmptyEntries);

                            // With several colours and an empty ColorPID, arrayColor stays empty
                            // and "颜色" keeps its plain names. A single colour always gets the
                            // separator added.
                            if (ColorPID.Count > 0)
                            {
                                for (int i = 0; i < colors.Length; i++)
                                {
                                    if (ColorPID.ContainsKey(colors[i]))
                                    {
                                        arrayColor.Add(colors[i] + sku_Sign + ColorPID[colors[i]]);
                                    }
                                    else
                                    {
                                        arrayColor.Add(colors[i] + sku_Sign + "");
                                    }
                                }
                            }
                        }
                        else {

                            if (ColorPID.ContainsKey(colorStr))
                            {
                                arrayColor.Add(colorStr + sku_Sign + ColorPID[colorStr]);
                            }
                            else
                            {
                                arrayColor.Add(colorStr + sku_Sign + "");
                            }
                        }

                        if (arrayColor.Count > 0)
                        {
                            returnResult["颜色"] = string.Join(skuPic_Sign,arrayColor.ToArray());
                        }
                    }
                }
            }
            #endregion

            return returnResult;
        }

        /// <summary>
        /// Every other interface member in this class throws NotImplementedException, so
        /// Get_ItemInfo is the only call that returns data.
        /// </summary>
        public global::CyviRo.Model.Category_List Get_Category()
        {
            throw new NotImplementedException();
        }

        public global::CyviRo.Model.Category_List Get_Category(string cateID)
        {
            throw new NotImplementedException();
        }

        public Dictionary<string, string> Get_ItemInfoByGoodID(string GoodID)
        {
            throw new NotImplementedException();
        }
    }
}
