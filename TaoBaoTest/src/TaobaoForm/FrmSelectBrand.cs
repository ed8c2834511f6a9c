using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CyviRo;
using TaoBaoModel;

namespace TaobaoForm
{
    /// <summary>
    /// 品牌搜索与选择：在类目的品牌中搜索，结果与类目原有的品牌选项一起列出。
    /// 打开前设置 BrandStr（当前品牌）与 CateID，确定后从 BrandStr 与 CurrOpt 取选中的品牌
    /// </summary>
    public partial class FrmSelectBrand : Form
    {
        /// <summary>
        /// 类目原有的品牌选项，按名称
        /// </summary>
        public Dictionary<string, Option> Options = new Dictionary<string, Option>();
        /// <summary>
        /// Shared by every instance. It is put in the search box on load, where non-blank text runs
        /// a search, and it is overwritten only on OK, so Cancel keeps the previous brand.
        /// </summary>
        public static string BrandStr = "";
        public static string CateID = "";
        /// <summary>
        /// 选中的品牌；有附加属性（async）的品牌，其 Items 为附加属性控件
        /// </summary>
        public static Option CurrOpt = null;

        /// <summary>
        /// Keyed by display text. Search results are added first, and ShowBrands adds only the
        /// Options whose names are still missing, so a result replaces an option with the same
        /// name.
        /// </summary>
        private Dictionary<string, Option> brands = new Dictionary<string, Option>();
        private Dictionary<string, string> asyncs = new Dictionary<string, string>();

        public FrmSelectBrand()
        {
            InitializeComponent();
        }

        private void FrmSelectBrand_Load(object sender, EventArgs e)
        {
            txtPinPai.Text = BrandStr;
            if (BrandStr.Trim() != "")
            {
                SouSuo();
            }
            else
            {
                ShowBrands();
            }
        }

        private void btnSouSuo_Click(object sender, EventArgs e)
        {
            SouSuo();
        }

        /// <summary>
        /// 按关键字搜索类目的品牌，应答 {"data":[{"text":"..","value":"..","async":{..}}]}
        /// </summary>
        private void SouSuo()
        {
            brands.Clear();
            asyncs.Clear();
            string url = "https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&pid=20000&catId=" + CateID + "&module=query&q=" + System.Web.HttpUtility.UrlEncode(txtPinPai.Text.Trim()) + "&mode=search";
            string html = new BaseToolsCls().OpenUrl(url, "get", "", true, null, System.Text.Encoding.UTF8);
            try
            {
                foreach (var d in Newtonsoft.Json.Linq.JObject.Parse(html)["data"])
                {
                    Option op = new Option();
                    op.Text = (string)d["text"];
                    op.Value = (string)d["value"];
                    // When a text repeats in the reply, the first entry and its async data are
                    // kept.
                    if (!brands.ContainsKey(op.Text))
                    {
                        brands.Add(op.Text, op);
                        if (d["async"] != null && d["async"].ToString() != "{}")
                        {
                            asyncs.Add(op.Text, d["async"].ToString());
                        }
                    }
                }
                // This counts search results only, because Options are merged afterwards.
                lblTiShi.Text = "找到 " + brands.Count + " 个品牌";
            }
            catch (Exception)
            {
                lblTiShi.Text = "搜索品牌失败";
            }
            // This also runs after a failed search, so the category's own options are still
            // listed.
            ShowBrands();
        }

        private void ShowBrands()
        {
            foreach (var item in Options)
            {
                if (!brands.ContainsKey(item.Key))
                {
                    brands.Add(item.Key, item.Value);
                }
            }
            lstPinPai.Items.Clear();
            foreach (string text in brands.Keys)
            {
                lstPinPai.Items.Add(text);
            }
            // The refilled list has no selection, so confirm stays disabled until a new pick.
            btnQueDing.Enabled = false;
        }

        private void lstPinPai_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnQueDing.Enabled = lstPinPai.SelectedIndex >= 0;
        }

        private void btnQueDing_Click(object sender, EventArgs e)
        {
            string text = lstPinPai.SelectedItem.ToString();
            CurrOpt = brands[text];
            if (asyncs.ContainsKey(text))
            {
                CurrOpt.Items = new TaobaoTools().getExControls(asyncs[text]);
            }
            BrandStr = text;
            DialogResult = DialogResult.OK;
        }
    }
}
