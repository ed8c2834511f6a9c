/*
 * A form that binds the software either to this computer or to one shop, posts that binding to the
 * server at bing_url, and on success hides itself and opens Form1. The creator fills the public
 * fields before showing it. The two radio buttons switch the layout. In shop mode the shop id and
 * name labels must first be filled through change_lbl, which this form hands to the ShouQuan
 * dialog opened by btn_login. On success the device code, shop id and shop name are copied into
 * GlobalParams for the rest of the program.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WeiDian.common;
using WeiDian.Model;

namespace WeiDian
{
    public partial class BingFm : Form
    {
        /// <summary>
        /// Set by the creator: bing_url is the binding endpoint, medalid is sent as appid and
        /// Usertoken as usertoken.
        /// </summary>
        public string bing_url = "";
        public string medalid = "";
        public string Usertoken = "";
        public string zhanghao = "";
        /// <summary>
        /// Expiration and Servertime are passed to Form1 as doubles; an empty Expiration becomes 0
        /// and an empty youxiaoqi.
        /// </summary>
        public string Expiration = "";
        public string Servertime = "";
        public BingFm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The shop fields are hidden to match the designer default, where rb_Diannao is checked;
        /// btn_Bing moves to x 249 to sit centred while btn_login is hidden.
        /// </summary>
        private void BingFm_Load(object sender, EventArgs e)
        {
            label6.Text = GlobalParams.KeFu_QQ;
            label1.Visible = false;
            label3.Visible = false;
            label5.Visible = false;
            lbl_DpId.Visible = false;
            lbl_DpName.Visible = false;
            btn_login.Visible = false;
            btn_Bing.Location = new Point(249, 145);
        }

        private void rb_Diannao_CheckedChanged(object sender, EventArgs e)
        {
            label1.Visible = false;
            label3.Visible = false;
            label5.Visible = false;
            lbl_DpId.Visible = false;
            lbl_DpName.Visible = false;
            btn_login.Visible = false;
            btn_Bing.Location = new Point(249, 145);
        }

        /// <summary>
        /// Shop mode shows the shop fields and btn_login at x 170, so btn_Bing goes back to x 321
        /// beside it.
        /// </summary>
        private void rb_DianPu_CheckedChanged(object sender, EventArgs e)
        {
            label1.Visible = true;
            label3.Visible = true;
            label5.Visible = true;
            lbl_DpId.Visible = true;
            lbl_DpName.Visible = true;
            btn_login.Visible = true;
            btn_Bing.Location = new Point(321, 145);
        }

        private void btn_Bing_Click(object sender, EventArgs e)
        {
            string shopid = lbl_DpId.Text;
            string shopname = lbl_DpName.Text;
            string url = bing_url;
            // The bind type goes both into the request and into GlobalParams.bdtype: "0" for this
            // computer, "1" for a shop.
            string bdtype = "";
            if (rb_Diannao.Checked)
            {
                bdtype = "0";
                GlobalParams.bdtype = "0";
            }
            else
            {
                bdtype = "1";
                GlobalParams.bdtype = "1";
            }
            // The device code joins the CPU id, the hard-disk id and the C drive space. It is
            // computed in both modes but sent only in computer mode, and it is stored as
            // GlobalParams.mac on any success.
            string part1 = Helper.Get_CPUID();
            string part2 = Helper.GetHardDiskID();
            string part3 = Helper.GetHardDiskSpace("C").ToString();
            string shebeima = part1 + part2 + part3;
            string postdata = "";
            if (rb_Diannao.Checked)
            {
                postdata = "gxtype=0&bdtype=" + bdtype + "&bddata=" + shebeima + "&shopname=&usertoken=" + Usertoken + "&appid=" + medalid + "&submit=1";
            }
            else
            {
                // The labels are filled only by change_lbl after a shop login, so an empty one
                // means no shop has been chosen yet.
                if (string.IsNullOrEmpty(shopid) || string.IsNullOrEmpty(shopname))
                {
                    MessageBox.Show("请先登录店铺！");
                    return;
                }
                else
                {
                    postdata = "gxtype=0&bdtype=" + bdtype + "&bddata=" + shopid + "&shopname=" + shopname + "&usertoken=" + Usertoken + "&appid=" + medalid + "&submit=1";
                }
            }
            // The reply is read as a Bind_back; state "1" is success, and any other state shows
            // its msg.
            string result = HttpHelper.HttpPost(url, postdata);

            Bind_back back = Newtonsoft.Json.JsonConvert.DeserializeObject<Bind_back>(result);
            if (back.state == "1")
            {
                GlobalParams.mac = shebeima;
                GlobalParams.shopid = shopid;
                GlobalParams.shopname = shopname;
                this.Hide();
                Form1 fm = new Form1();
                fm.StartPosition = FormStartPosition.CenterScreen;
                fm.zhanghao = zhanghao;
                fm.Expiration = string.IsNullOrEmpty(Expiration) ? 0 : Convert.ToDouble(Expiration);
                fm.Servertime = Convert.ToDouble(Servertime);
                if (!string.IsNullOrEmpty(Expiration))
                {
                    // The expiration value is turned into a date string by
                    // Helper.ShiJianChuoZhuanHuan, and slashes become dashes for display.
                    fm.youxiaoqi = Helper.ShiJianChuoZhuanHuan(Convert.ToDouble(Expiration)).Replace("/", "-");
                }
                else
                {
                    fm.youxiaoqi = "";
                }
                fm.Show();
            }
            else
            {
                MessageBox.Show(back.msg);
            }

        }

        /// <summary>
        /// Opens the shop login modally with Bing_str "1" and passes change_lbl as ch_lbl, the
        /// route by which the shop id and name reach this form.
        /// </summary>
        private void btn_login_Click(object sender, EventArgs e)
        {
            ShouQuan fm = new ShouQuan();
            fm.StartPosition = FormStartPosition.CenterScreen;
            fm.Bing_str = "1";
            fm.ch_lbl = new ShouQuan.Change_lbl(change_lbl);
            fm.ShowDialog();
        }

        /// <summary>
        /// Fills the labels that btn_Bing_Click reads as shopid and shopname.
        /// </summary>
        public void change_lbl(string id, string name)
        {
            lbl_DpId.Text = id;
            lbl_DpName.Text = name;
        }
    }
}
