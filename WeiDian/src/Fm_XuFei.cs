/*
 * Renewal prompt: on load it shows the expiry time from daoqi_str and GlobalParams.KeFu_QQ, and
 * its button follows the same rule as the opening button in Fm_KaiTong, launching the browser when
 * zizhu_kaitong is "1" or else handing off to Fm_TiShi with state "0".
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;
namespace WeiDian
{
    public partial class Fm_XuFei : Form
    {
        public Fm_XuFei()
        {
            InitializeComponent();
        }

        private void Fm_XuFei_Load(object sender, EventArgs e)
        {
            lbl_DaoQi.Visible = true;
            lbl_kefu.Visible = true;

            lbl_DaoQi.Text ="服务已在" + common.Helper.ShiJianChuoZhuanHuan(Convert.ToDouble(daoqi_str)) + "过期,请续费";
            lbl_kefu.Text = GlobalParams.KeFu_QQ;
        }

        public string daoqi_str = "";



        private void btn_XuFei_Click(object sender, EventArgs e)
        {
            if (GlobalParams.zizhu_kaitong == "1")
            {
                // 获取操作系统的默认浏览器的名称
                RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"http\shell\open\command\");
                string s = key.GetValue("").ToString();
                Process.Start(s.Substring(0, s.Length - 8), "http://www.norradex.com/plugin.php?id=yingyong&action=appdetail&appid=" + GlobalParams.banben_Array[1]);
            }
            else
            {
                this.Hide();
                Fm_TiShi frm = new Fm_TiShi();
                frm.state = "0";
                frm.StartPosition = FormStartPosition.CenterScreen;
                frm.Show();
            }

        }
    }
}
