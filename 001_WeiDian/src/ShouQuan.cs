using System;
using System.Windows.Forms;

namespace WeiDian
{
    /// <summary>
    /// 店铺授权
    /// </summary>
    public partial class ShouQuan : Form
    {
        public string Bing_str = "";
        public delegate void Change_lbl(string id, string name);
        public Change_lbl ch_lbl;
        public delegate void BingList();
        public BingList binglv;

        public ShouQuan()
        {
        }
    }
}
