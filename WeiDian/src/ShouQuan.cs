/*
 * Lets the user authorize a shop. On load the form shows the authorization URL from settings, and
 * a button opens it in the browser. Confirming exchanges the pasted code through
 * authorize.GetAccess_token, then reads back the newest Dp_Info row with that code. Depending on
 * Bing_str, it reports that shop to the caller through ch_lbl or asks it to reload through binglv.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using WeiDian.common;

namespace WeiDian
{
    /// <summary>
    /// 店铺授权：在浏览器打开授权页面，填入页面给出的授权码换取 access_token
    /// </summary>
    public partial class ShouQuan : Form
    {
        /// <summary>
        /// "1"：绑定窗体登录店铺；"dp_info"：店铺管理刷新授权
        /// </summary>
        public string Bing_str = "";
        /// <summary>
        /// Callers that set Bing_str to "1" must assign ch_lbl, and callers that set it to
        /// "dp_info" must assign binglv. Both are invoked without a null check.
        /// </summary>
        public delegate void Change_lbl(string id, string name);
        public Change_lbl ch_lbl;
        public delegate void BingList();
        public BingList binglv;

        public ShouQuan()
        {
            InitializeComponent();
        }

        private void ShouQuan_Load(object sender, EventArgs e)
        {
            txt_url.Text = Helper.GetValue("GetCode_Url");
        }

        private void btn_Open_Click(object sender, EventArgs e)
        {
            Helper.Open_Moren_url(txt_url.Text);
        }

        private void btn_ShouQuan_Click(object sender, EventArgs e)
        {
            string code = txt_code.Text.Trim();
            if (string.IsNullOrEmpty(code))
            {
                MessageBox.Show("请填写授权码！");
                return;
            }
            string res = "";
            try
            {
                // Only the exact reply "success" counts; any other text, or an exception's
                // message, is shown to the user and the form stays open.
                res = authorize.authorize.GetAccess_token(code);
            }
            catch (Exception ex)
            {
                res = ex.Message;
            }
            if (res != "success")
            {
                MessageBox.Show(res);
                return;
            }
            // 授权的店铺（GetAccess_token 按 code 存入 Dp_Info）
            DataTable dt = SQLiteHelper.QueryData("select Dp_id,Dp_no from Dp_Info where code=@code order by id desc", Helper.GetValue("Dp_DbName"), new SQLiteParameter("@code", code));
            // 授权码只替当前店铺保存（还没有当前店铺，或授权的就是它），下次启动据此授权当前店铺
            string dpid = Helper.GetValue("Dp_id");
            // Example: with setting Dp_id "12" and the newest row's Dp_id "34", the code is not
            // saved, so another shop's code never replaces the current one.
            if (dpid == "" || dt.Rows.Count > 0 && dt.Rows[0]["Dp_id"].ToString() == dpid)
            {
                Helper.SaveValue("code", code);
            }
            GlobalParams.state = "1";
            // For any Bing_str other than "1" and "dp_info", such as the default "", nothing is
            // reported and the form just closes.
            if (Bing_str == "1")
            {
                if (dt.Rows.Count > 0)
                {
                    ch_lbl(dt.Rows[0]["Dp_id"].ToString(), dt.Rows[0]["Dp_no"].ToString());
                }
            }
            else if (Bing_str == "dp_info")
            {
                binglv();
            }
            this.Close();
        }
    }
}
