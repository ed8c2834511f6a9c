/*
 * Shows one product tile: a zoomed picture, a title and a checkbox. The public properties read and
 * write the child controls directly, so the tile holds no state of its own. The checkbox starts
 * hidden and appears only when isGouXuan is set to true.
 */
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
        /// <summary>
        /// 是否显示勾选框
        /// </summary>
        public bool isGouXuan
        {
            get { return cb_GouXuan.Visible; }
            set { cb_GouXuan.Visible = value; }
        }

        /// <summary>
        /// 是否已勾选
        /// </summary>
        public bool isChanged
        {
            get { return cb_GouXuan.Checked; }
            set { cb_GouXuan.Checked = value; }
        }

        /// <summary>
        /// 商品图片
        /// </summary>
        public Image Image
        {
            get { return pb_Img.Image; }
            set { pb_Img.Image = value; }
        }

        /// <summary>
        /// 商品标题
        /// </summary>
        public override string Text
        {
            get { return lbl_Title.Text; }
            set { lbl_Title.Text = value; }
        }

        /// <summary>
        /// 勾选状态改变
        /// </summary>
        public event EventHandler CheckedChanged;

        public UserControl2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Re-raises the inner checkbox's change with the tile as sender, so a handler can tell
        /// which tile changed without knowing its child controls.
        /// </summary>
        private void cb_GouXuan_CheckedChanged(object sender, EventArgs e)
        {
            if (CheckedChanged != null)
            {
                CheckedChanged(this, e);
            }
        }
    }
}
