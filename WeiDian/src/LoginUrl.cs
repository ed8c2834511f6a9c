/*
 * Records the user's login cookie for one source site, chosen beforehand in GlobalParams.urlstate.
 * On load the form picks that site's login address and cookie domain and shows any cookie already
 * saved. The open button launches the login page. Saving stores the pasted text back in
 * GlobalParams and adds each name=value pair to the shared BaseToolsCls.container under the site's
 * domain.
 */
using System;
using System.Net;
using System.Windows.Forms;
using CyviRo;
using WeiDian.common;

namespace WeiDian
{
    /// <summary>
    /// 登录采集来源网站：在浏览器登录后把 Cookie 粘贴进来，采集时带上
    /// </summary>
    public partial class LoginUrl : Form
    {
        /// <summary>
        /// 登录地址
        /// </summary>
        string login_url = "";
        /// <summary>
        /// Cookie 所属域
        /// </summary>
        string cookie_domain = "";

        public LoginUrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A urlstate other than the three known names leaves the address and domain empty and the
        /// cookie box blank.
        /// </summary>
        private void LoginUrl_Load(object sender, EventArgs e)
        {
            // 打开前由 banjia 设置 GlobalParams.urlstate
            if (GlobalParams.urlstate == "淘宝")
            {
                login_url = "https://login.taobao.com/";
                cookie_domain = ".taobao.com";
                txt_cookie.Text = GlobalParams.taobao_cookie;
            }
            else if (GlobalParams.urlstate == "阿里")
            {
                login_url = "https://login.1688.com/";
                cookie_domain = ".1688.com";
                txt_cookie.Text = GlobalParams.ali_cookie;
            }
            else if (GlobalParams.urlstate == "天猫")
            {
                login_url = "https://login.tmall.com/";
                cookie_domain = ".tmall.com";
                txt_cookie.Text = GlobalParams.tianmao_cookie;
            }
            this.Text = "登录" + GlobalParams.urlstate;
            txt_url.Text = login_url;
        }

        private void btn_Open_Click(object sender, EventArgs e)
        {
            Helper.Open_Moren_url(login_url);
        }

        private void btn_Save_Click(object sender, EventArgs e)
        {
            // Only an empty box is refused. The raw text is stored in GlobalParams before parsing,
            // so it is kept even if parsing later fails.
            string cookie = txt_cookie.Text.Trim();
            if (string.IsNullOrEmpty(cookie))
            {
                MessageBox.Show("请粘贴登录后的Cookie！");
                return;
            }
            if (GlobalParams.urlstate == "淘宝")
            {
                GlobalParams.taobao_cookie = cookie;
            }
            else if (GlobalParams.urlstate == "阿里")
            {
                GlobalParams.ali_cookie = cookie;
            }
            else if (GlobalParams.urlstate == "天猫")
            {
                GlobalParams.tianmao_cookie = cookie;
            }
            try
            {
                // "a=1; b=2" 逐项放入采集共用的 Cookie 容器
                foreach (string item in cookie.Split(';'))
                {
                    // For example, "a=1; b=x=y" gives the cookies a=1 and b=x=y, because only the
                    // first '=' splits a pair. Parts with no '=' or a leading '=' are skipped. An
                    // invalid name or an empty domain makes the Cookie or container throw, which
                    // shows the message and keeps the form open.
                    int i = item.IndexOf('=');
                    if (i > 0)
                    {
                        BaseToolsCls.container.Add(new Cookie(item.Substring(0, i).Trim(), item.Substring(i + 1).Trim(), "/", cookie_domain));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            MessageBox.Show("登录信息已保存");
            this.Close();
        }
    }
}
