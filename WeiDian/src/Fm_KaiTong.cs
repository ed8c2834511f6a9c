/*
 * Prompt shown when the service is not active, offering to open it or try it. Each button checks a
 * GlobalParams switch: when it is "1", opening launches the registered browser on a page for
 * banben_Array[1], and trial does nothing; otherwise this form hides and hands off to Fm_TiShi
 * with state "0" for opening or "1" for trial.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;
using System.Drawing.Imaging;

namespace WeiDian
{
    public partial class Fm_KaiTong : Form
    {
        public Fm_KaiTong()
        {
            InitializeComponent();
        }

        private void Fm_KaiTong_Load(object sender, EventArgs e)
        {
            // The label stays hidden when no contact value is set.
            if (!string.IsNullOrEmpty( GlobalParams.KeFu_QQ))
            {
                lbl_kf.Visible = true;
                lbl_kf.Text = GlobalParams.KeFu_QQ;
            }


        }

        private void btn_KT_Click(object sender, EventArgs e)
        {
            if (GlobalParams.zizhu_kaitong == "1")
            {
                // 获取操作系统的默认浏览器的名称
                RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"http\shell\open\command\");
                // The last 8 characters of the registered http open command are cut off and the
                // rest is started as the program.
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

        private void btn_SY_Click(object sender, EventArgs e)
        {
            if (GlobalParams.zizhu_shiyong == "1")
            {
                return;
            }
            else
            {
                this.Hide();
                Fm_TiShi frm = new Fm_TiShi();
                frm.state = "1";
                frm.StartPosition = FormStartPosition.CenterScreen;
                frm.Show();
            }
        }

    }
}
