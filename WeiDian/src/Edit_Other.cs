/*
 * Holds rows picked elsewhere and hands edits back through delegates: the owner fills list_hs and
 * assigns showmian and changelv, then the batch button walks each stored Hashtable and reports
 * every entry through changelv, swapping in the static cbgoodsType_Text when the category box is
 * checked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WeiDian
{
    public partial class Edit_Other : Form
    {
        
        public Edit_Other()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Static, so any code can set it before the batch button is pressed; it is read only when
        /// cb_goodsFenlei is checked.
        /// </summary>
        public static string cbgoodsType_Text = "";
        //主界面显示 委托
        public delegate void ShowMain();
        public ShowMain showmian; //主界面显示
        //改变列表控件相应项 委托
        public delegate void ChangeLv(string str, int index, int suoyin);
        public ChangeLv changelv;
        public List<Hashtable> list_hs = new List<Hashtable>();//存储列表控件选中行信息

        private void btn_Clear_Click(object sender, EventArgs e)
        {
            //清空当前界面控件
            common.Helper.ClearCntrValue(groupBox1);
        }
        private void btn_ShowMain_Click(object sender, EventArgs e)
        {
            this.TopMost = true;
            showmian();//主界面显示
        }
        //批量编辑
        private void btn_Bianji_Click(object sender, EventArgs e)
        {
            if (list_hs.Count > 0)
            {
                for (int k = 0; k < list_hs.Count; k++)
                {
                    Hashtable ht = new Hashtable();
                    ht = list_hs[k];
                    // Each key must convert to int. Example: entry 3 → "A" with the box checked
                    // and cbgoodsType_Text "B" calls changelv("B", 9, 3); unchecked, "A" is sent
                    // back unchanged.
                    foreach (DictionaryEntry de in ht)
                    {
                        string str = de.Value.ToString();
                        if (cb_goodsFenlei.Checked)
                        {
                            str = Edit_Other.cbgoodsType_Text;
                        }
                        changelv(str, 9, Convert.ToInt32(de.Key));//修改列表控件中 显示的商品公共分类
                    }
                }
            }
        }
    }
}
