/*
 * Parses a JSON product response rather than HTML: the top-level object is deserialized, known
 * fields are copied under the shared Chinese keys, and prices in cents become two-decimal strings.
 * The gallery array becomes a joined image list. The sku array is expanded into the same
 * separator-joined SKU string the other parsers build, plus a color list pairing each color with a
 * thumbnail and a size list. Every other interface member throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CyviRo
{
    class PddTools : BaseToolsCls, I_CyviRo
    {
        

        public string Login(string uName, string passwd)
        {
            throw new NotSupportedException();
        }

        public Dictionary<string, string> Get_Brands(string CategoryID)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Only a call through I_CyviRo reaches this Category_List version; a call on PddTools
        /// directly resolves to the Dictionary overload below. Both throw.
        /// </summary>
        Model.Category_List I_CyviRo.Get_Category()
        {
            throw new NotSupportedException();
        }

        public Dictionary<string, string> Get_Category()
        {
            throw new NotSupportedException();
        }

        public Model.Category_List Get_Category(string cateID)
        {
            throw new NotSupportedException();
        }

        public Dictionary<string, string> Get_ItemInfoByGoodID(string GoodID)
        {
            throw new NotSupportedException();
        }

        //普通商品页获取属性
        public Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)//1添加
        {
            string spete1 = "*M*-*FG2*";
            string valsplit = "*M*-*FG3*";
            Dictionary<string, string> info = new Dictionary<string, string>();

            // Json.NET leaves nested arrays and objects as JSON token objects whose ToString
            // returns JSON text, which is why gallery, sku and specs are deserialized again from
            // their string form.
            Dictionary<string, object> dic = JsonConvert.DeserializeObject<Dictionary<string, object>>(GoodPageStr);
            foreach (string key in dic.Keys)
            {
                if (dic[key] == null) continue;//值为 null 的字段不读
                string val = dic[key].ToString();
                switch (key)
                {
                    case "goods_name":
                        info.Add("商品标题", val);
                        break;
                    case "goods_desc":
                        info.Add("商品描述", val);
                        break;
                    case "goods_id":
                        info.Add("商品货号", val);
                        break;
                    case "image_url":
                        info.Add("商品主图", val);
                        break;
                    case "min_group_price":
                        // Prices arrive as whole cents: 1990 becomes 19.90 after dividing by 100f
                        // and formatting with two decimals.
                        info.Add("商品价格", (System.Convert.ToInt32(val)/100f).ToString("0.00"));
                        break;
                    case "gallery":
                        // Each gallery entry is an object whose url field is taken; the urls are
                        // joined with the item separator under "商品详情图".
                        List<object> gallery = JsonConvert.DeserializeObject<List<object>>(val);
                        string gallery_value = "";
                        foreach (object e in gallery)
                        {
                            string temp = e.ToString();
                            Dictionary<string, object> t_d = JsonConvert.DeserializeObject<Dictionary<string, object>>(temp);
                            if (gallery_value != "")
                            {
                                gallery_value = gallery_value + spete1 + t_d["url"].ToString();
                            }
                            else
                            {
                                gallery_value = t_d["url"].ToString();
                            }
                        }
                        info.Add("商品详情图",gallery_value);
                        break;
                    case "sku":
                        List<object> sku = JsonConvert.DeserializeObject<List<object>>(val);
                        Dictionary<string, string> color = new Dictionary<string, string>();
                        Dictionary<string, string> size = new Dictionary<string, string>();
                        string valc = "";
                        foreach (object e in sku)
                        {
                            string temp = e.ToString();
                            Dictionary<string, object> t_d = JsonConvert.DeserializeObject<Dictionary<string, object>>(temp);

                            // One SKU row per entry, with fields in this order: sku_id, color,
                            // size, thumbnail or "--", group price, normal price, quantity,
                            // goods_id and a constant "1"; FillSKUData reads positions 1, 2, 3, 4,
                            // 6 and 7.
                            valc = valc + t_d["sku_id"] + valsplit;
                            List<object> t_d_specs = JsonConvert.DeserializeObject<List<object>>(t_d["specs"].ToString());
                            string col_name = "";
                            string si_name = "";
                            foreach(object specObj in t_d_specs)
                            {
                                Dictionary<string, object> spObj = JsonConvert.DeserializeObject<Dictionary<string, object>>(specObj.ToString());
                                // A spec whose key contains the color word sets the color; every
                                // other spec sets the size, so with several non-color specs the
                                // last one wins.
                                if(spObj["spec_key"].ToString().IndexOf("颜色") >= 0)
                                {
                                    col_name = spObj["spec_value"].ToString();
                                }
                                else
                                {
                                    si_name = spObj["spec_value"].ToString();
                                }
                            }
                            // A missing color or size is written as "--" so the field is never
                            // empty; FillSKUData's split would otherwise drop it and shift every
                            // later field.
                            if(string.IsNullOrEmpty(col_name))
                            {
                                col_name = "--";
                            }
                            valc = valc + col_name + valsplit;
                            if(!color.ContainsKey(col_name))
                            {
                                 // Only the first SKU of each color supplies that color's
                                 // thumbnail to the color list.
                                 color.Add(col_name,  t_d["thumb_url"].ToString());
                            }
                            if (string.IsNullOrEmpty(si_name))
                            {
                                si_name = "--";
                            }
                            valc = valc + si_name + valsplit;
                            if (!size.ContainsKey(si_name))
                            {
                                size.Add(si_name, "");
                            }
                            // An empty thumbnail is written as "--", which FillSKUData shows as no
                            // image.
                            if(string.IsNullOrEmpty(t_d["thumb_url"].ToString()))
                            {
                                valc = valc + "--" + valsplit;
                            }
                            else
                            {
                                valc = valc + t_d["thumb_url"] + valsplit;
                            }
                            valc = valc + (System.Convert.ToInt32(t_d["group_price"]) / 100f).ToString("0.00") + valsplit;//起价价格，价格
                            valc = valc + (System.Convert.ToInt32(t_d["normal_price"]) / 100f).ToString("0.00") + valsplit;//销售价
                            valc = valc + t_d["quantity"] + valsplit;//库存
                            valc = valc + t_d["goods_id"] + valsplit;
                            valc += "1" ;
                            valc = valc + spete1 + "\r\n";
                        }
                        info.Add("商品SKU图构造", valc);
                        string colzz = "";
                        // "颜色" lists each color as name, field separator, thumbnail, joined by the
                        // item separator; "尺码" below lists the size names alone, joined the same
                        // way.
                        foreach(string s in color.Keys)
                        {
                            if(colzz == "")
                            {
                                colzz = colzz + s+ valsplit + color[s];
                            }
                            else
                            {
                                colzz = colzz + spete1 + s + valsplit + color[s];
                            }
                        }
                        info.Add("颜色", colzz);
                        string sizezz = "";
                        foreach (string s in size.Keys)
                        {
                            if (sizezz == "")
                            {
                                sizezz =sizezz+ s;
                            }
                            else
                            {
                                sizezz=sizezz + spete1 + s;
                            }
                        }
                        info.Add("尺码", sizezz);
                        break;
                }
            }
            return info;
        }
    }
}
