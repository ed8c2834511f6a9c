/*
 * Extracts product details from one product page's HTML by cutting out text between fixed start
 * and end markers with BaseTools.str_FindStr. It then fetches a detail-info endpoint for the item
 * id read from the page to add the size table, attributes and per-option image lists, and finally
 * reads prices and the SKU array back from the page. Results go into one dictionary keyed by
 * Chinese labels, with multi-value entries joined by the item separator and SKU fields by the
 * field separator. When SKUs are found, the color list gathered early is rewritten to pair each
 * color with a value from the SKU array. The other interface members throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

namespace CyviRo
{
    class MoGuJieTools : BaseToolsCls, I_CyviRo
    {
        

        /// <summary>
        /// Login, Get_Brands and both Get_Category overloads have no implementation for this
        /// parser; any call throws NotSupportedException.
        /// </summary>
        public string Login(string uName, string passwd)
        {
            throw new NotSupportedException();
        }

        public Dictionary<string, string> Get_Brands(string CategoryID)
        {
            throw new NotSupportedException();
        }

        public Model.Category_List Get_Category()
        {
            throw new NotSupportedException();
        }

        public Model.Category_List Get_Category(string cateID)
        {
            throw new NotSupportedException();
        }

        public List<string> Get_ItemInfoByGoodID(string GoodID)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Explicit interface implementation: a call through an I_CyviRo reference reaches this
        /// dictionary-returning member, while a call on a MoGuJieTools variable reaches the List
        /// overload above; both throw.
        /// </summary>
        Dictionary<string, string> I_CyviRo.Get_ItemInfoByGoodID(string GoodID)
        {
            throw new NotSupportedException();
        }

        //普通商品页获取属性
        public Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)//1添加
        {
            // Filled from the tradeitemid attribute and used as the itemId of the detail-info
            // request; if the attribute is missing it stays empty and the request is still sent
            // with an empty id.
            string GoodId = "";
            // spete1 separates items inside one value (images, options, SKU rows) and valsplit
            // separates fields inside one item; PTCommonTools.FillSKUData splits on the same two
            // strings, so they must stay in step.
            string spete1 = "*M*-*FG2*";
            string valsplit = "*M*-*FG3*";
            string strPrice = "";
            string strNowPrice = "";
            Dictionary<string, string> returnDic = new Dictionary<string, string>();
            List<string> strTemp = null;
            List<string> strTemp2 = null;
            List<string> strTemp3 = null;
            List<string> strTemp4 = null;
            //判断商品是否存在
            if (GoodPageStr.IndexOf("已下架") > 0)
            {
                returnDic.Add("商品存在", "0"); return returnDic;
            }
            //商品标题
            string fStr = "<span itemprop=\"name\">";
            string rStr = "</span>";
            //获取当前宝贝名称
            strTemp = BaseTools.str_FindStr(GoodPageStr,fStr, rStr, 1, false);
            if (strTemp.Count > 0)
            {
                string gpName = strTemp[0];
                returnDic.Add("商品存在", "1");
                returnDic.Add("商品标题", gpName);
            }
            else
            {
                returnDic.Add("商品存在", "0"); return returnDic;
            }



            //商品图片//颜色图 

            fStr = "tradeitemid=\"";
            rStr = "\"";
            // The first tradeitemid value is stored under both the item-number key and the item-id
            // key.
            strTemp = BaseTools.str_FindStr(GoodPageStr,fStr, rStr, 1, false);
            if (strTemp.Count > 0)
            {
                returnDic.Add("商品货号", strTemp[0]);
                GoodId = strTemp[0];
                returnDic.Add("商品ID", strTemp[0]);
            }

            fStr = "topImages:";
            rStr = "]";//获取的图片集合
            // Takes the topImages array text, and each quoted string found inside it becomes one
            // image in "商品主图"; with no topImages marker that key is not added.
            strTemp = BaseTools.str_FindStr(GoodPageStr,fStr, rStr, 1, false,false,false,"","]");
            if (strTemp != null && strTemp.Count > 0)
            {
                fStr = "\"";
                rStr = "\"";
                strTemp2 = BaseTools.str_FindStr(strTemp[0], fStr, rStr);
                string mainPicStr = "";
                foreach(string img in strTemp2)
                {
                    if (mainPicStr != "")
                    {
                        mainPicStr = mainPicStr + spete1 + img;
                    }
                    else
                    {
                        mainPicStr = img;
                    }
                }
                returnDic.Add("商品主图", mainPicStr);
            }


            // Labels already handled, compared after trimming, so a label repeated in the page,
            // with or without surrounding spaces, is processed once.
            List<string> isExits_color = new List<string>();
            fStr = "{\"default\":false,\"label\":\"";
            rStr = ":\",\"list\":[{\"";
            // The end marker begins with the colon, so each captured label stops before its
            // trailing colon; the per-group lookup below adds the colon back when it rebuilds the
            // marker.
            strTemp = BaseTools.str_FindStr(GoodPageStr, fStr, rStr, 0, true);
            if (strTemp != null && strTemp.Count > 0)
            {
                foreach(string label in strTemp)
                {
                    bool isSet = false;
                    foreach(string seenLabel in isExits_color)
                    {
                        if (seenLabel.Trim() == label.Trim())
                        {
                            isSet = true; break;
                        }
                    }
                    if (isSet) continue;
                    isExits_color.Add(label);
                    // Rebuilds the full group marker with this label so the second search lands on
                    // this group's option list rather than on the first group's.
                    fStr = "{\"default\":false,\"label\":\"" + label + ":\",\"list\":[";
                    rStr = "]";
                    strTemp2 = BaseTools.str_FindStr(GoodPageStr, fStr, rStr, 1, false);
                    if (strTemp2 != null && strTemp2.Count > 0)
                    {
                        fStr = "{";
                        rStr = "}";
                        strTemp3 = BaseTools.str_FindStr(strTemp2[0], fStr, rStr);
                        string strTemp4_2 = "";
                        foreach(string option in strTemp3)
                        {
                            fStr = "name\":\"";
                            rStr = "\"";
                            // Takes each option object's name value and drops everything up to the
                            // first '>', e.g. "x>Red" becomes "Red"; a name with no '>' is kept
                            // whole because IndexOf returns -1 and Substring then starts at 0.
                            string strTemp5 = BaseTools.str_FindStr(option, fStr, rStr)[0];
                            strTemp5 = strTemp5.Substring(strTemp5.IndexOf(">") + 1);
                            if (strTemp4_2 != "")
                            {
                                strTemp4_2 = strTemp4_2 + spete1 + strTemp5;
                            }
                            else
                            {
                                strTemp4_2 = strTemp5;
                            }
                        }
                        // A group whose label contains the color word fills "颜色"; among the other
                        // groups only the first fills "尺码", and later ones are skipped.
                        if (label.Contains("颜色"))
                        {
                            returnDic.Add("颜色", strTemp4_2);
                        }
                        else if (!returnDic.ContainsKey("尺码"))//不是颜色的选项有几组时尺码取第一组
                        {
                            returnDic.Add("尺码", strTemp4_2);
                        }
                    }
                }
            }
            string detailinfo = "http://shop.mogujie.com/ajax/mgj.pc.detailinfo/v1?_ajax=1&itemId=" + GoodId;
            // Second request, made only after the page is parsed because it needs GoodId; its text
            // is what the size-table, attribute and option-image steps below read.
            string result = OpenUrl(detailinfo, "Get", "", false, null, Encoding.GetEncoding("gbk"));
            // Escaped quotes become plain quotes so the markers below, which are written with
            // plain quotes, can match the response text.
            result = BaseTools.UnicodeReplace(result).Replace("\\\"", "\"");
            // The detail sections are read only when the response carries the success code;
            // otherwise their keys are simply absent from the result.
            if (result.IndexOf("\"returnCode\":\"1001\",\"success\":true")>=0)
            {
                fStr = "{\"tables\":[[";
                rStr = "]]";
                strTemp = BaseTools.str_FindStr(result, fStr, rStr, 0, true, suffix: "]");
                if (strTemp != null && strTemp.Count > 0)
                {
                    fStr = "[";
                    rStr = "]";
                    // Each bracketed row of the first table becomes one item with its quotes
                    // removed, e.g. row text "S","80" turns into S,80; rows are joined with the
                    // item separator into "尺码表".
                    strTemp = BaseTools.str_FindStr(strTemp[0], fStr, rStr, 0, true);
                    if (strTemp != null && strTemp.Count > 0)
                    {
                        string ChiMaBiao = "";
                        foreach (string row in strTemp)
                        {
                            if (ChiMaBiao == "")
                            {
                                ChiMaBiao = ChiMaBiao + row.Replace("\"", "");
                            }
                            else
                            {
                                ChiMaBiao = ChiMaBiao + spete1 + row.Replace("\"", "");
                            }
                        }
                        returnDic.Add("尺码表", ChiMaBiao);
                    }
                    
                }

                fStr = "\"info\":{\"set\":[";
                rStr = "]";
                strTemp = BaseTools.str_FindStr(result, fStr, rStr,1);
                if (strTemp != null && strTemp.Count > 0)
                {
                    fStr = "{";
                    rStr = "}";
                    // Each {...} entry of the info set yields one "key:value" pair from its key
                    // and value fields, e.g. key Material and value Cotton give Material:Cotton;
                    // pairs are joined with the item separator.
                    strTemp2 = BaseTools.str_FindStr(strTemp[0], fStr, rStr);
                    string attributeStr = "";
                    foreach (string entry in strTemp2)
                    {
                        fStr = "key\":\"";
                        rStr = "\"";
                        strTemp3 = BaseTools.str_FindStr(entry, fStr, rStr);
                        fStr = "value\":\"";
                        strTemp4 = BaseTools.str_FindStr(entry, fStr, rStr);
                        if (attributeStr != "")
                        {
                            attributeStr = attributeStr + spete1 + strTemp3[0] + ":" + strTemp4[0];
                        }
                        else
                        {
                            attributeStr = strTemp3[0] + ":" + strTemp4[0];
                        }
                    }
                    attributeStr = BaseTools.UnicodeReplace(attributeStr);
                    returnDic.Add("商品属性", attributeStr);
                }

            }

            // Each list segment of the response becomes an image entry named after its key plus
            // "图", holding the http: links found in that segment joined with the item separator.
            if (result.IndexOf("\"returnCode\":\"1001\",\"success\":true") >= 0)
            {
                fStr = "list\":";
                rStr = "}";
                strTemp = BaseTools.str_FindStr(result, fStr, rStr);
                if (strTemp != null && strTemp.Count > 0)
                {
                    foreach (string listItem in strTemp)
                    {
                        fStr = "key\":\"";
                        rStr = "\"";
                        string str_get = BaseTools.str_FindStr(listItem, fStr, rStr)[0];

                        fStr = "http:";
                        rStr = "\"";
                        strTemp2 = BaseTools.str_FindStr(listItem, fStr, rStr,0,false, false, false, "http:");
                        string picStr = "";
                        foreach (string img in strTemp2)
                        {
                            if (picStr != "")
                            {
                                picStr = picStr + spete1 + img;
                            }
                            else
                            {
                                picStr = img;
                            }
                        }
                        returnDic.Add(str_get + "图", picStr);
                    }
                }
               
            }

            // Low and high prices form a range when they differ, e.g. 59.00 and 79.00 give
            // "59.00~79.00"; equal values leave just the low price.
            fStr = "lowPrice\":\"";
            rStr = "\"";
            if (BaseTools.str_FindStr(GoodPageStr, fStr, rStr).Count > 0)
            {
                strPrice = BaseTools.str_FindStr(GoodPageStr, fStr, rStr)[0];
            }
            fStr = "highPrice\":\"";
            rStr = "\"";
            string highPrice = "";
            if (BaseTools.str_FindStr(GoodPageStr, fStr, rStr).Count > 0)
            {
                highPrice = BaseTools.str_FindStr(GoodPageStr, fStr, rStr)[0];
            }
            if (highPrice != strPrice)
            {
                strPrice = strPrice + "~" + highPrice;
            }

            fStr = "nowPrice: '";
            rStr = "'";
            if (BaseTools.str_FindStr(GoodPageStr, fStr, rStr).Count > 0)
            {
                strNowPrice = BaseTools.str_FindStr(GoodPageStr, fStr, rStr)[0];
            }
           
            // Both price keys are always added, empty when their markers were not found, with
            // half-width and full-width yen signs removed.
            returnDic.Add("原价", strPrice.Replace("¥", "").Replace("￥", ""));
            returnDic.Add("商品价格", strNowPrice.Replace("¥", "").Replace("￥", ""));



            fStr = "skus\":[";
            rStr = "]";
            // The skus array text from the page; each {...} object inside becomes one SKU row of
            // the string stored under "商品SKU图构造".
            strTemp = BaseTools.str_FindStr(GoodPageStr, fStr, rStr,0,false,false,false,"","}");
            if (strTemp != null && strTemp.Count > 0)
            {
                fStr = "{";
                rStr = "}";
                strTemp2 = BaseTools.str_FindStr(strTemp[0], fStr, rStr);
                if (strTemp2 != null && strTemp2.Count > 0)
                {
                    string TempSkuInfo = "";
                    Dictionary<string, string> temp_col = new Dictionary<string, string>();
                    foreach(string tempKind in strTemp2)
                    {
                        // Quotes are stripped and the object is split on commas, then fields are
                        // taken by position, so this relies on every SKU object listing at least
                        // eleven comma-separated fields in one fixed order; each value is the text
                        // after the first colon of its part.
                        string[] tempArr = tempKind.Replace("\"", "").Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        string tempstr7 = tempArr[7].Substring(tempArr[7].IndexOf(":") + 1);
                        TempSkuInfo = TempSkuInfo + tempstr7 + valsplit;//picurl
                        fStr = "\"";
                        rStr = "\":{";
                        string tempstr9 = tempArr[9].Substring(tempArr[9].IndexOf(":") + 1);
                        TempSkuInfo = TempSkuInfo + tempstr9 + valsplit;
                        string tempstr2 = tempArr[2].Substring(tempArr[2].IndexOf(":") + 1);
                        TempSkuInfo = TempSkuInfo + tempstr2 + valsplit;//count
                        string tempstr1 = tempArr[1].Substring(tempArr[1].IndexOf(":") + 1);
                        TempSkuInfo = TempSkuInfo + tempstr1 + valsplit;//skuid
                        string tempstr3 = tempArr[3].Substring(tempArr[3].IndexOf(":") + 1);
                        // Turns an integer amount in cents into a decimal string by inserting a
                        // point before the last two digits, e.g. 12900 becomes 129.00; it expects
                        // at least two digits.
                        tempstr3 = tempstr3.Substring(0, tempstr3.Length - 2) + "." + tempstr3.Substring(tempstr3.Length - 2);
                        TempSkuInfo = TempSkuInfo + tempstr3 + valsplit;//价格
                        string tempstr4 = tempArr[4].Substring(tempArr[4].IndexOf(":") + 1);
                        tempstr4 = tempstr4.Substring(0, tempstr4.Length - 2) + "." + tempstr4.Substring(tempstr4.Length - 2);
                        TempSkuInfo = TempSkuInfo + tempstr4 + valsplit;//优惠价格
                        string tempstr10 = tempArr[10].Substring(tempArr[10].IndexOf(":") + 1);
                        TempSkuInfo = TempSkuInfo + tempstr10 + valsplit;
                        string tempstr7_2 = tempArr[7].Substring(tempArr[7].IndexOf(":") + 1);
                        TempSkuInfo = TempSkuInfo + tempstr7_2 + valsplit;//picurl
                        // Each row ends with a constant "1" field, then the item separator and
                        // CRLF; FillSKUData strips the CR and LF before splitting.
                        TempSkuInfo += "1";
                        TempSkuInfo = TempSkuInfo + spete1 + "\r\n";

                        // Maps the value at position 9 to the one at position 1; only the first
                        // SKU seen for each value is kept, so later SKUs sharing it do not
                        // overwrite the entry.
                        if (!temp_col.ContainsKey(tempstr9))
                        {
                            temp_col.Add(tempstr9, tempstr1);
                        }
                    }
                    returnDic.Add("商品SKU图构造", TempSkuInfo);
                    List<string> str_newcolor = new List<string>();
                    // Rewrites "颜色" so each color becomes name, field separator, then its mapped
                    // value, or an empty value when no SKU matched, e.g. Red with mapping Red to
                    // 1001 gives "Red*M*-*FG3*1001".
                    if (returnDic.ContainsKey("颜色"))
                    {
                        string str_color = returnDic["颜色"];
                        if (str_color.Contains(spete1))
                        {
                            string[] str_vals_cl = str_color.Split(new string[] { spete1 }, StringSplitOptions.RemoveEmptyEntries);
                            // With several colors but no SKU mapping, nothing is added to
                            // str_newcolor, so "颜色" keeps its original plain list.
                            if (temp_col.Count > 0)
                            {
                                for (int kk = 0; kk < str_vals_cl.Length; kk++)
                                {
                                    if (temp_col.ContainsKey(str_vals_cl[kk]))
                                    {
                                        str_newcolor.Add(str_vals_cl[kk] + valsplit + temp_col[str_vals_cl[kk]]);
                                    }
                                    else
                                    {
                                        str_newcolor.Add(str_vals_cl[kk] + valsplit+ "");
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (temp_col.ContainsKey(str_color))
                            {
                                str_newcolor.Add(str_color + valsplit + temp_col[str_color]);
                            }
                            else
                            {
                                str_newcolor.Add(str_color + valsplit + "");
                            }
                        }
                        if (str_newcolor.Count > 0)
                        {
                            returnDic["颜色"] = string.Join(spete1, str_newcolor.ToArray());
                        }
                    }
                }
            }

            return returnDic;
        }
    }
}
