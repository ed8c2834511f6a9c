/*
 * Fetches the page named by the GetCode_Url setting with shop_id appended, reads it as UTF-8, and
 * returns the text inside the span whose id is code.
 */
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using WeiDian.common;
using Xunit;

// 各测试共用程序的静态状态与设置文件，不能并行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    /// <summary>
    /// 测试里代替用户操作替身服务（stubs/）的页面
    /// </summary>
    public static class StandIn
    {
        /// <summary>
        /// 像用户一样在授权页选择店铺，取页面给出的授权码
        /// </summary>
        public static string GetCode(string shopId)
        {
            using (WebClient wc = new WebClient())
            {
                wc.Encoding = Encoding.UTF8;
                string page = wc.DownloadString(Helper.GetValue("GetCode_Url") + "&shop_id=" + shopId);
                // With no matching span, Groups[1].Value is the empty string.
                return Regex.Match(page, "<span id=\"code\">([^<]+)</span>").Groups[1].Value;
            }
        }
    }
}
