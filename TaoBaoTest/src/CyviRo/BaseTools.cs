using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;

namespace CyviRo
{
    /// <summary>
    /// 页面文本截取等解析公用方法
    /// </summary>
    public class BaseTools
    {
        /// <summary>
        /// 截取开始标记与其后第一个结束标记之间的文本（不含两个标记）。找不到时返回空列表，不返回 null。
        /// </summary>
        /// <param name="text">被截取的文本</param>
        /// <param name="startStr">开始标记</param>
        /// <param name="endStr">结束标记</param>
        /// <param name="onlyFirst">1 只取第一处，0 取全部</param>
        /// <param name="nearStart">true 时开始标记取结束标记前离它最近的一个，截取结果里不再含开始标记</param>
        /// <param name="b2">调用处都为 false，不起作用</param>
        /// <param name="b3">调用处都为 false，不起作用</param>
        /// <param name="prefix">加在每个结果前面的文本</param>
        /// <param name="suffix">加在每个结果后面的文本</param>
        /// <param name="oldStr">每个结果里要替换掉的文本（空则不替换）</param>
        /// <param name="newStr">替换成的文本</param>
        public static List<string> str_FindStr(string text, string startStr, string endStr, int onlyFirst = 0, bool nearStart = false, bool b2 = false, bool b3 = false, string prefix = "", string suffix = "", string oldStr = "", string newStr = "")
        {
            List<string> result = new List<string>();
            int pos = 0;
            while (true)
            {
                // The search is ordinal from pos. Each later pass starts just after the previous
                // end marker, so matches never overlap.
                int begin = text.IndexOf(startStr, pos, StringComparison.Ordinal);
                if (begin < 0) break;
                begin += startStr.Length;
                int end = text.IndexOf(endStr, begin, StringComparison.Ordinal);
                if (end < 0) break;
                string str = text.Substring(begin, end - begin);
                // For text "a<b>x<b>y</b>", start "<b>" and end "</b>", the span is "x<b>y". With
                // nearStart, everything up to and including its last "<b>" is dropped, leaving
                // "y".
                if (nearStart)
                {
                    int last = str.LastIndexOf(startStr, StringComparison.Ordinal);
                    if (last >= 0) str = str.Substring(last + startStr.Length);
                }
                // The replacement runs before prefix and suffix are added, so they are never
                // altered by it.
                if (oldStr != "") str = str.Replace(oldStr, newStr);
                result.Add(prefix + str + suffix);
                // Any value other than 1 keeps scanning to the end of the text.
                if (onlyFirst == 1) break;
                pos = end + endStr.Length;
            }
            return result;
        }

        /// <summary>
        /// 把 \uXXXX 形式的转义还原成汉字等字符
        /// </summary>
        public static string UnicodeReplace(string str)
        {
            return Regex.Replace(str, @"\\u([0-9a-fA-F]{4})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
        }

        /// <summary>
        /// 按属性名从商品属性里找值，找不到返回 ""
        /// </summary>
        public static string FindValue(string title, Dictionary<string, string> dic)
        {
            string value;
            // A missing key gives "" instead of throwing.
            return dic.TryGetValue(title, out value) ? value : "";
        }

        /// <summary>
        /// 去掉文本里的 HTML 标签
        /// </summary>
        public static string RemoveHTMLTag(string html)
        {
            // Removes each run from < to the next >. A < with no later > is kept.
            return Regex.Replace(html, "<[^>]*>", "");
        }

        /// <summary>
        /// "#RRGGBB" 转成颜色
        /// </summary>
        public static Color ConvertColor(string rgb)
        {
            // 不是 "#" 颜色值（如图片地址）时给空颜色
            int i = rgb.IndexOf("#");
            // Everything from the first # onward goes to ColorTranslator.FromHtml, so leading text
            // is ignored. For example, "颜色#FF0000" gives (255, 0, 0).
            return i < 0 ? Color.Empty : ColorTranslator.FromHtml(rgb.Substring(i).Trim());
        }
    }
}
