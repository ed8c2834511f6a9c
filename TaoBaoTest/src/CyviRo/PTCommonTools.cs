/*
 * Routes a product URL to a site-specific I_CyviRo parser. Get_ItemInfo picks the parser and text
 * encoding by URL prefix or substring, fetches the page through that parser's OpenUrl, passes the
 * text to its Get_ItemInfo and merges the result behind the URL entry. getPT is the factory shared
 * by those branches and by the instance's BindingPT, which serves the category lookups.
 * BindingLogin writes encoded credentials into the static ptInfo settings, and FillSKUData unpacks
 * the separator-joined SKU string built by the parsers into a grid.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Web;
using TaoBaoTest.CyviRo;
using AnalysisTools.CyviRo;

namespace CyviRo
{
    public class PTCommonTools
    {
        /// <summary>
        /// Created once per PTCommonTools instance from getPT's first key; both LoadCategory
        /// overloads delegate to it.
        /// </summary>
        I_CyviRo BindingPT = getPT("taobao");

        /// <summary>
        /// Static, so every instance shares one settings object, loaded when the type is first used
        /// and written back by BindingLogin.
        /// </summary>
        public static Model.AppInfo ptInfo = Model.AppInfo.Load();

        /// <summary>
        /// Factory keyed by exact, case-sensitive short names; each call returns a new parser, and
        /// an unknown name returns null.
        /// </summary>
        public static I_CyviRo getPT(string PtName)
        {
            switch (PtName)
            {
                case "taobao": return new TaobaoTools();
                case "jd": return new JDTools();
                case "tianmao": return new TianMaoTools();
                case "1688": return new A1688Tools();
                case "mogujie": return new MoGuJieTools();
                case "K3": return new K3Tools();
                case "bao66": return new bao66Tools();
                case "xingfujie": return new xingfujieTools();
                case "go22mm": return new go22mmTools();
                case "sooxie": return new sooxieTools();
                case "mmgg": return new mmggTools();
                case "hznzcn": return new HznzcnItemParser();
                case "juanpi": return new juanpiTools();
                case "suning": return new suningTools();
                case "wbssfs": return new wbssfsTools();
                case "zhe800": return new zhe800Tools();
                case "3e3e": return new ThreeEItemParser();
                case "pdd": return new PddTools();
                case "meilishuo": return new meilishuoTools();
                default: return null;
            }

        }
       
        


        /// <summary>
        /// Tests the branches in order and the first match wins; the leading checks require the URL
        /// to start with an exact prefix, the later ones only need a domain substring anywhere in
        /// the URL, and a URL matching none of them throws.
        /// </summary>
        public Dictionary<string, string> Get_ItemInfo(string GoodUrl, int IsPtCookie, int Sku0,int IsGoodId_Code, int IsColor_SkuPic,string softtype)//1添加
        {
            Dictionary<string, string> returnDic = new Dictionary<string, string>();
            // Added before any rewrite below, so this entry keeps the URL exactly as passed even
            // when a branch changes GoodUrl; the merge at the end never replaces it.
            returnDic.Add("商品网址", GoodUrl);
            I_CyviRo iObject = null;
            string result_html = "";

            if (GoodUrl.IndexOf("https://item.taobao.com/item.htm") == 0)
            {
                iObject = getPT("taobao");
                result_html = iObject.OpenUrl(GoodUrl, "Get", "", true, null, Encoding.GetEncoding("gbk"));
            }
            else if (GoodUrl.IndexOf("https://item.jd.com") == 0 || GoodUrl.IndexOf("https://item.jd.hk") == 0)
            {
                iObject = getPT("jd");
                result_html = iObject.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("gbk"));
            }
            else if (GoodUrl.IndexOf("https://detail.tmall.com/item.htm") == 0 || GoodUrl.IndexOf("https://detail.tmall.hk") == 0)
            {
                iObject = getPT("tianmao");
                result_html = iObject.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("gbk"));
            }
            else if (GoodUrl.IndexOf("https://detail.1688.com/offer/") == 0)
            {
                iObject = getPT("1688");
                // The desktop offer host is swapped for the mobile one, so both offer branches
                // fetch the mobile page form and hand it to one parser.
                GoodUrl = GoodUrl.Replace("detail.1688.com", "m.1688.com");
                result_html = iObject.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.IndexOf("http://shop.mogujie.com/") == 0)
            {
                // With softtype "1" this and most substring branches return null before fetching,
                // so callers must handle a null dictionary; branches without this check fetch
                // regardless.
                if(softtype == "1")
                {
                    return null;
                }
                iObject = getPT("mogujie");
                result_html = iObject.OpenUrl(GoodUrl, "Get", "", false,null,Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("meilishuo.com"))
            {
                if (softtype == "1")
                {
                    return null;
                }
                iObject = getPT("meilishuo");
                result_html = iObject.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.IndexOf("https://m.1688.com/offer/") == 0)
            {
               
                iObject = getPT("1688");
                result_html = iObject.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("2tong.cn") || GoodUrl.Contains("k3.cn") || GoodUrl.Contains("juyi5.cn"))
            {
                if (softtype == "1")
                {
                    return null;
                }
                iObject =getPT("K3");
                result_html = iObject.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("bao66.cn"))
            {
                iObject = getPT("bao66");
                result_html = iObject.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("xingfujie.cn"))
            {
                if (softtype == "1")
                {
                    return null;
                }
                iObject =getPT("xingfujie");
                result_html = iObject.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("www.go2.cn") || GoodUrl.Contains("2mm.cn"))
            {
                if (softtype == "1")
                {
                    return null;
                }
                iObject =getPT("go22mm");
                result_html = iObject.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("sooxie.com"))
            {
                if (softtype == "1")
                {
                    return null;
                }
                iObject = getPT("sooxie");
                result_html = iObject.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("mmgg.com"))
            {
                if (softtype == "1")
                {
                    return null;
                }
                iObject =getPT("mmgg");
                result_html = iObject.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("hznzcn.com"))
            {
                if (softtype == "1")
                {
                    return null;
                }
                iObject =getPT("hznzcn");
                result_html = iObject.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("juanpi.com"))
            {
                if (softtype == "1")
                {
                    return null;
                }
                iObject = getPT("juanpi");
                result_html = iObject.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("suning.com"))
            {
                if (softtype == "1")
                {
                    return null;
                }
                iObject =getPT("suning");
                result_html = iObject.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("wbssfs.com"))
            {
                iObject = getPT("wbssfs");
                result_html = iObject.OpenUrl(GoodUrl, "Get", "", false,null,Encoding.GetEncoding("gb2312"));

            }
            else if (GoodUrl.Contains("zhe800.com"))
            {
                if (softtype == "1")
                {
                    return null;
                }
                iObject =getPT("zhe800");
                result_html = iObject.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("3e3e.cn"))
            {
                if (softtype == "1")
                {
                    return null;
                }
                iObject =getPT("3e3e");
                result_html = iObject.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("mobile.yangkeduo.com/goods.html?goods_id="))
            {
                string goodid = "";
                // The id starts right after "goods_id=" (9 characters) and runs to the next '&' or
                // the end, e.g. ...goods_id=123456&refer=x gives 123456, and with no '&' the rest
                // of the URL is taken.
                int istart = GoodUrl.IndexOf("goods_id=") + 9;
                int iend = GoodUrl.IndexOf("&", istart);
                if(iend == -1)
                {
                    goodid = GoodUrl.Substring(istart);
                }
                else
                {
                    goodid = GoodUrl.Substring(istart, iend - istart);
                }

                // The product page itself is not fetched; the id goes into an API URL whose
                // response PddTools.Get_ItemInfo deserializes as JSON.
                GoodUrl = "http://apiv2.yangkeduo.com/v3/goods/" + goodid;
                iObject = getPT("pdd");
                result_html = iObject.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else
            {
                // Any URL matching no branch ends here, and every key used above exists in getPT,
                // so iObject is set whenever the merge below runs.
                throw  new Exception("暂时不支持解析指定的页面! url=" + GoodUrl);
               
            }

            // Parser keys are copied only when absent, so the parser's result cannot overwrite
            // "商品网址".
            Dictionary<string, string> tempdic = iObject.Get_ItemInfo(result_html, Sku0, IsGoodId_Code, IsColor_SkuPic);
            foreach (string s in tempdic.Keys)
            {
                if (!returnDic.ContainsKey(s))
                {
                    returnDic.Add(s, tempdic[s]);
                }
            }

            return returnDic;
        }


        /// <summary>
        /// Both values are URL-encoded before storage; to read the password back, Base64-decode it,
        /// call ProtectedData.Unprotect with null entropy and DataProtectionScope.CurrentUser under
        /// the same Windows user, decode the bytes as UTF-8 and URL-decode. Returns whatever
        /// ptInfo.Save reports.
        /// </summary>
        public bool BindingLogin(string UserName, string Pwd)
        {
            ptInfo.BindLoginName = System.Web.HttpUtility.UrlEncode(UserName);
            // 密码用当前用户的数据保护加密后再存，设置文件里不留明文
            ptInfo.BindLonginPwd = Convert.ToBase64String(System.Security.Cryptography.ProtectedData.Protect(
                Encoding.UTF8.GetBytes(System.Web.HttpUtility.UrlEncode(Pwd)), null, System.Security.Cryptography.DataProtectionScope.CurrentUser));
            return ptInfo.Save();
        }

        /// <summary>
        /// Both overloads go through BindingPT, not through the parser chosen for an item URL.
        /// </summary>
        public Model.Category_List LoadCategory()
        {
            return BindingPT.Get_Category();
        }
        public Model.Category_List LoadCategory(string cateID)
        {
            return BindingPT.Get_Category(cateID);
        }

        /// <summary>
        /// Rebuilds the grid from scratch: columns and rows are cleared, six fixed columns added,
        /// then one row per SKU item; returns false if any item cannot be read, leaving the rows
        /// added so far in place.
        /// </summary>
        public bool FillSKUData(DataGridView dgv, string skuData)
        {
            string spete1 = "*M*-*FG2*";
            string valsplit = "*M*-*FG3*";
            // The parsers end each SKU with the item separator plus CRLF; removing CR and LF first
            // keeps them out of the next row's first field, and the empty piece after the final
            // separator is dropped by RemoveEmptyEntries.
            string[] rstrTemp = skuData.Replace("\n","").Replace("\r","").Split(new string[] { spete1 }, StringSplitOptions.RemoveEmptyEntries);
            dgv.Columns.Clear();
            dgv.Rows.Clear();
            string[] titles = new string[] { "SKU图", "颜色分类", "尺寸规格", "价格", "库存", "商家编码" };

            foreach (string t in titles)
            {
                dgv.Columns.Add(t, t);
            }
            try
            {
                foreach (string itemTemp in rstrTemp)
                {
                    // RemoveEmptyEntries drops empty fields and shifts later positions left; an
                    // item with fewer than eight non-empty fields throws IndexOutOfRangeException,
                    // which the catch below turns into false.
                    string[] val = itemTemp.Split(new string[] { valsplit }, StringSplitOptions.RemoveEmptyEntries);
                    //'0skupic 1color 2size 3oldimg 4skuPrice 5SKUprice 6count 7barcode 8skuid 
                    int indexs = dgv.Rows.Add();
                    // Position 3 decides the image column: "--" or "0" shows "无" (none), anything
                    // else "有" (has); position 7 gets the same test but shows its own text or a
                    // blank.
                    dgv.Rows[indexs].Cells[0].Value = !(val[3] == "--" || val[3] == "0") ? "有" : "无";
                    dgv.Rows[indexs].Cells[1].Value = val[1];
                    dgv.Rows[indexs].Cells[2].Value = val[2];
                    dgv.Rows[indexs].Cells[3].Value = val[4];
                    dgv.Rows[indexs].Cells[4].Value = val[6];
                    dgv.Rows[indexs].Cells[5].Value = !(val[7] == "--" || val[7] == "0") ? val[7] : "";
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

    }
}
