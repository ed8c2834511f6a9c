using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace CyviRo
{
    public class K3CommonTools : BaseToolsCls
    {
        /// <summary>
        /// On a missing title only 商品存在 = "0" is returned; on success 商品存在 is not added at all, and
        /// 商品价格 is added only when a product:price meta value exists.
        /// </summary>
        public Dictionary<string, string> CommonFind(string GoodPageStr)
        {
            Dictionary<string, string> HtmlsalesProperty = new Dictionary<string, string>();
            string s1 = "title\" content=\"";
            string s2 = "\"";
            List<string> strouts = BaseTools.str_FindStr(GoodPageStr, s1, s2, 1);
            if (strouts.Count > 0)
            {
                string biaoti = strouts[0];
                HtmlsalesProperty.Add("商品标题", biaoti);
            }
            else
            {
                HtmlsalesProperty.Add("商品存在", "0");
                return HtmlsalesProperty;
            }

            s1 = "product:price\" content=\"";
            s2 = "\"";
            strouts = BaseTools.str_FindStr(GoodPageStr, s1, s2, 1);
            if (strouts.Count > 0)
            {
                string jiage1 = strouts[0];
                HtmlsalesProperty.Add("商品价格", jiage1);
            }

            return HtmlsalesProperty;
        }

        /// <summary> 
        /// 字符串转Unicode 
        /// </summary> 
        /// <param name="source">源字符串</param> 
        /// <returns>Unicode编码后的字符串</returns> 
        public static string String2Unicode(string source)
        {
            var bytes = Encoding.Unicode.GetBytes(source);
            var stringBuilder = new StringBuilder();
            for (var i = 0; i < bytes.Length; i += 2)
            {
                stringBuilder.AppendFormat("\\u{0}{1}", bytes[i + 1].ToString("x").PadLeft(2, '0'), bytes[i].ToString("x").PadLeft(2, '0'));
            }
            return stringBuilder.ToString();
        }

        /// <summary> 
        /// Unicode转字符串 
        /// </summary> 
        /// <param name="source">经过Unicode编码的字符串</param> 
        /// <returns>正常字符串</returns> 
        public static string Unicode2String(string source)
        {
            return new Regex(@"\\u([0-9A-F]{4})", RegexOptions.IgnoreCase | RegexOptions.Compiled).Replace(
                    source, x => string.Empty + Convert.ToChar(Convert.ToUInt16(x.Result("$1"), 16)));
        }

        /// <summary>
        /// 对集合进行去重
        /// </summary>
        public static List<string> DelRepeatData(List<string> array)
        {
            // GroupBy keeps groups in the order of first appearance, so the first occurrence of
            // each value stays in place.
            return array.GroupBy(p => p).Select(p => p.Key).ToList();
        }

        /// <summary>
        /// sku组合
        /// </summary>
        public List<string> GetSkuMapStr(List<string> listChima, List<string> listYanse, List<string> skuImglist, string tempXj, string jiage)
        {
            // With colours and sizes, one row per colour-size pair, colour-major: 2 colours and 3
            // sizes give 6 rows. With colours only, one row per colour with size "--". Without
            // colours the list is empty. Rows do not end with "*M*-*FG2*".
            List<string> skuRows = new List<string>();
            string Fgstr = "*M*-*FG3*";
            if (string.IsNullOrEmpty(jiage) && !string.IsNullOrEmpty(tempXj)) jiage = tempXj;
            if (string.IsNullOrEmpty(tempXj) && !string.IsNullOrEmpty(jiage)) tempXj = jiage;
            // After the two fill-ins above, an empty jiage means tempXj is empty too, so both
            // become "--"; e.g. jiage "" and tempXj "9.9" give 9.9 for both.
            if (string.IsNullOrEmpty(jiage) && string.IsNullOrEmpty(jiage))
            {
                tempXj = "--"; jiage = "--";
            }
            if (listChima.Count > 0 && listYanse.Count > 0)
            {
                for (int i = 0; i < listYanse.Count; i++)
                {
                    for (int j = 0; j < listChima.Count; j++)
                    {
                        string s = "";
                        if (skuImglist.Count > 0)
                        {
                            // Pictures pair with colours by index, so colour i uses skuImglist[i];
                            // colours beyond the picture list, or all colours when it is empty,
                            // get "--".
                            if (i <= skuImglist.Count - 1)
                            {
                                s = "--" + Fgstr + listYanse[i] + Fgstr + listChima[j] + Fgstr + skuImglist[i] + Fgstr + tempXj + Fgstr + jiage + Fgstr + "200" + Fgstr + "--" + Fgstr + "1";
                            }
                            else
                            {
                                s = "--" + Fgstr + listYanse[i] + Fgstr + listChima[j] + Fgstr + "--" + Fgstr + tempXj + Fgstr + jiage + Fgstr + "200" + Fgstr + "--" + Fgstr + "1";
                            }
                        }
                        else
                        {
                            s = "--" + Fgstr + listYanse[i] + Fgstr + listChima[j] + Fgstr + "--" + Fgstr + tempXj + Fgstr + jiage + Fgstr + "200" + Fgstr + "--" + Fgstr + "1";
                        }
                        skuRows.Add(s);
                    }
                }
            }
            else if (listChima.Count == 0 && listYanse.Count > 0)
            {
                for (int i = 0; i < listYanse.Count; i++)
                {
                    string s = "";
                    if (i <= skuImglist.Count - 1)
                    {
                        s = "--" + Fgstr + listYanse[i] + Fgstr + "--" + Fgstr + skuImglist[i] + Fgstr + tempXj + Fgstr + jiage + Fgstr + "200" + Fgstr + "--" + Fgstr + "1";
                    }
                    else
                    {
                        s = "--" + Fgstr + listYanse[i] + Fgstr + "--" + Fgstr + "--" + Fgstr + tempXj + Fgstr + jiage + Fgstr + "200" + Fgstr + "--" + Fgstr + "1";
                    }
                    skuRows.Add(s);
                }
            }
            return skuRows;
        }
    }
}
