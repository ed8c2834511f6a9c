using System;
using System.Drawing;
using System.Windows.Forms;

namespace WeiDian
{
    /// <summary>
    /// 店铺商品图块：图片、标题与勾选
    /// </summary>
    public partial class UserControl2 : UserControl
    {
        public bool isGouXuan { get; set; }
        public bool isChanged { get; set; }
        public Image Image { get; set; }
        public event EventHandler CheckedChanged;

        public UserControl2()
        {
        }
    }
}
