/*
 * Combines a check box, a colour swatch, a colour button and a note box into one row. The row's
 * state is exposed as properties that read and write those child controls directly, and their
 * events are raised again with the row itself as sender. Value and IsCustom are stored properties
 * that the control never reads itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AnalysisTools.Control
{
    /// <summary>
    /// 颜色选择行：勾选框、颜色按钮、颜色名与备注（Text 为备注）
    /// </summary>
    public partial class UcColor : UserControl
    {
        public UcColor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 颜色名，显示在颜色按钮上
        /// </summary>
        public string ColorText
        {
            get { return btnYanSe.Text; }
            set { btnYanSe.Text = value; }
        }

        /// <summary>
        /// 色块的颜色
        /// </summary>
        public Color SelectColor
        {
            // Setting SelectColor only changes the swatch's BackColor, which repaints it. Nothing
            // here ties it to ColorText or Value.
            get { return lblSeKuai.BackColor; }
            set { lblSeKuai.BackColor = value; }
        }

        /// <summary>
        /// 类目中的颜色值，自定义颜色为空
        /// </summary>
        public string Value { get; set; }

        public bool Checked
        {
            get { return chkXuanZe.Checked; }
            set { chkXuanZe.Checked = value; }
        }

        /// <summary>
        /// 是否自定义颜色
        /// </summary>
        public bool IsCustom { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public override string Text
        {
            // Text is overridden to read and write the note box, so the row's own UserControl text
            // is not used.
            get { return txtBeiZhu.Text; }
            set { txtBeiZhu.Text = value; }
        }

        /// <summary>
        /// 点击颜色按钮或色块
        /// </summary>
        public event EventHandler ColorButtonClick;
        /// <summary>
        /// 勾选改变（代码设置 Checked 也会触发）
        /// </summary>
        public event EventHandler CheckedChanged;

        /// <summary>
        /// The designer wires both the button and the swatch label to this handler. A click on
        /// either raises ColorButtonClick once, with this row as sender; with no subscriber nothing
        /// happens.
        /// </summary>
        private void btnYanSe_Click(object sender, EventArgs e)
        {
            if (ColorButtonClick != null)
                ColorButtonClick(this, e);
        }

        private void chkXuanZe_CheckedChanged(object sender, EventArgs e)
        {
            if (CheckedChanged != null)
                CheckedChanged(this, e);
        }
    }
}
