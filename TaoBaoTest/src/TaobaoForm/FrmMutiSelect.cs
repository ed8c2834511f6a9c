/*
 * A dialog that lists a property's options with check boxes and pre-checks those already named in
 * the caller's text box. On OK it writes the checked names and values back into that box. Callers
 * must call setTextBox and AddItems before showing it, because Load reads the box. SubmitStr is
 * static, so all instances share it and it holds the most recent dialog's result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TaobaoForm
{
    /// <summary>
    /// 多选：勾选属性的可选值，结果写回属性面板的文本框（Text 为名称，Tag 为值）
    /// </summary>
    public partial class FrmMutiSelect : Form
    {
        /// <summary>
        /// 勾选项的提交串（不带外层方括号），对话框打开时即按原有选择生成，取消后仍可读
        /// </summary>
        public static string SubmitStr = "";

        private TextBox tbValue = null;
        /// <summary>
        /// values[i] is the value of list item i; AddItems appends to both in step, so indices stay
        /// aligned.
        /// </summary>
        private List<string> values = new List<string>();

        public FrmMutiSelect()
        {
            InitializeComponent();
        }

        public void setTextBox(TextBox tb)
        {
            tbValue = tb;
        }

        public void AddItems(string text, string value)
        {
            clbXuanXiang.Items.Add(text);
            values.Add(value);
        }

        private void FrmMutiSelect_Load(object sender, EventArgs e)
        {
            //勾上文本框中已有的值
            List<string> texts = new List<string>(tbValue.Text.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
            for (int i = 0; i < clbXuanXiang.Items.Count; i++)
            {
                clbXuanXiang.SetItemChecked(i, texts.Contains(clbXuanXiang.Items[i].ToString()));
            }
            SubmitStr = GetSubmitStr();
        }

        private string GetSubmitStr()
        {
            string rs = "";
            foreach (int i in clbXuanXiang.CheckedIndices)
            {
                // Checked items 红 (value v1) and 蓝 (value v2) give
                // {"value":"v1","remark":"","text":"红"},{"value":"v2",…}; the leading comma is
                // trimmed below.
                rs += ",{\"value\":\"" + values[i] + "\",\"remark\":\"\",\"text\":\"" + clbXuanXiang.Items[i] + "\"}";
            }
            return rs.TrimStart(',');
        }

        private void btnQueDing_Click(object sender, EventArgs e)
        {
            string texts = "";
            string vals = "";
            foreach (int i in clbXuanXiang.CheckedIndices)
            {
                texts += "," + clbXuanXiang.Items[i];
                vals += "," + values[i];
            }
            // Text gets the names and Tag gets the values, both comma-joined in list order, for
            // example "红,蓝" and "v1,v2". With nothing checked, both become "".
            tbValue.Text = texts.TrimStart(',');
            tbValue.Tag = vals.TrimStart(',');
            SubmitStr = GetSubmitStr();
            // Setting DialogResult closes a modal dialog. Cancel leaves the text box unchanged.
            DialogResult = DialogResult.OK;
        }
    }
}
