/*
 * Shows a contact message chosen by state, then ends the whole process when confirmed.
 */
using System;
using System.Windows.Forms;

namespace WeiDian
{
    public partial class Fm_TiShi : Form
    {
     
        /// <summary>
        /// Must be set before Show, since Load reads it; "0" gives the opening text, and any other
        /// value gives the trial text.
        /// </summary>
        public string state = "";

        public Fm_TiShi()
        {
            InitializeComponent();
        }

        private void Fm_TiShi_Load(object sender, EventArgs e)
        {
            string strs = "";
            if (state == "0")//开通
            {
                strs = "请联系客服开通\r\n\r\n" + GlobalParams.KeFu_QQ;
            }
            else
            {
                strs = "开通试用请联系\r\n\r\n" + GlobalParams.KeFu_QQ;
            }
            lbl_tishi.Visible = true;
            lbl_tishi.Text = strs;
        }

        private void btn_queding_Click(object sender, EventArgs e)
        {
            //退出程序
            Environment.Exit(0);
        }
    }
}
