using System;
using System.Collections.Generic;
using System.Drawing;

namespace CyviRo
{
    /// <summary>
    /// 页面文本截取等解析公用方法
    /// </summary>
    public class BaseTools
    {
        public static List<string> str_FindStr(string text, string startStr, string endStr, int onlyFirst = 0, bool b1 = false, bool b2 = false, bool b3 = false, string replace1 = "", string modfiy = "", string oldStr = "", string newStr = "")
        {
            throw new NotImplementedException();
        }

        public static string UnicodeReplace(string str)
        {
            throw new NotImplementedException();
        }

        public static string FindValue(string title, Dictionary<string, string> dic)
        {
            throw new NotImplementedException();
        }

        public static string RemoveHTMLTag(string html)
        {
            throw new NotImplementedException();
        }

        public static Color ConvertColor(string rgb)
        {
            throw new NotImplementedException();
        }
    }
}
