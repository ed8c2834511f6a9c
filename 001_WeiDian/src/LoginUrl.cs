using System;
using System.Windows.Forms;

namespace WeiDian
{
    /// <summary>
    /// 登录采集来源网站
    /// </summary>
    public partial class LoginUrl : Form
    {
        public LoginUrl()
        {
        }
    }
}
