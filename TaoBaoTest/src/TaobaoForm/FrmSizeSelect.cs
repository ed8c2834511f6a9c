using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TaoBaoModel;

namespace TaobaoForm
{
    /// <summary>
    /// 尺码选择：尺码框架（frame）下有尺码组单选（sku_radio）、各组尺码（sku_size，ID 含组的值）
    /// 与自定义尺码（sku_custom_size）
    /// </summary>
    public partial class FrmSizeSelect : Form
    {
        /// <summary>
        /// 尺码框架控件
        /// </summary>
        public UIControl SizeUic;
        /// <summary>
        /// 属性面板上的尺码文本框，已选尺码以逗号分隔
        /// </summary>
        public TextBox Txt;
        /// <summary>
        /// 带框架 ID 的提交串，对话框打开时即按原有选择生成，取消后仍可读
        /// </summary>
        public static string SubmitStr = "";

        private UIControl radioUic = null;
        private Option radioOpt = null;
        private List<Option> sizeOpts = new List<Option>();
        private List<string> texts = new List<string>();

        public FrmSizeSelect()
        {
            InitializeComponent();
        }

        private void FrmSizeSelect_Load(object sender, EventArgs e)
        {
            // Entries are not trimmed, so each one must match a size text exactly as it is written
            // between the commas.
            texts = new List<string>(Txt.Text.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
            // Custom sizes can be typed only when the frame holds a sku_custom_size control.
            txtZiDingYi.Enabled = false;
            foreach (UIControl uic in SizeUic.Items)
            {
                if (uic.Type == "sku_radio")
                {
                    radioUic = uic;
                }
                else if (uic.Type == "sku_custom_size")
                {
                    txtZiDingYi.Enabled = true;
                }
            }
            if (radioUic != null)
            {
                //默认选中含有已选尺码的尺码组
                foreach (Option op in radioUic.Options)
                {
                    RadioButton rb = new RadioButton();
                    rb.Text = op.Text;
                    rb.Tag = op;
                    rb.AutoSize = true;
                    flpChiMaZu.Controls.Add(rb);
                    // Only the first group that holds any already selected size is picked.
                    if (radioOpt == null && GetSizes(op).Exists(s => texts.Contains(s.Text)))
                    {
                        radioOpt = op;
                        rb.Checked = true;
                    }
                    // The handler is attached after Checked is set, so the preselection does not
                    // refill the list once per group.
                    rb.CheckedChanged += new EventHandler(rb_CheckedChanged);
                }
                if (radioOpt == null && flpChiMaZu.Controls.Count > 0)
                {
                    radioOpt = radioUic.Options[0];
                    ((RadioButton)flpChiMaZu.Controls[0]).Checked = true;
                }
            }
            FillSizes();
            //不在可选尺码中的作为自定义尺码
            string custom = "";
            foreach (string s in texts)
            {
                // Sizes from other groups are not in sizeOpts, so they also become custom sizes.
                if (!sizeOpts.Exists(o => o.Text == s))
                {
                    custom += "," + s;
                }
            }
            txtZiDingYi.Text = custom.TrimStart(',');
            SubmitStr = GetSubmitStr();
        }

        /// <summary>
        /// 某尺码组的尺码（组为 null 时为全部尺码）
        /// </summary>
        private List<Option> GetSizes(Option group)
        {
            List<Option> result = new List<Option>();
            foreach (UIControl uic in SizeUic.Items)
            {
                // A group matches by substring of the ID, so a value contained in several IDs
                // pulls in all of them. A null group lists every size.
                if (uic.Type == "sku_size" && (group == null || uic.ID.IndexOf(group.Value) >= 0))
                {
                    result.AddRange(uic.Options);
                }
            }
            return result;
        }

        private void FillSizes()
        {
            // Ticks come from the sizes read on load, not from the current boxes, so ticks made
            // before switching group are dropped.
            sizeOpts = GetSizes(radioOpt);
            clbChiMa.Items.Clear();
            foreach (Option op in sizeOpts)
            {
                clbChiMa.Items.Add(op.Text, texts.Contains(op.Text));
            }
        }

        private void rb_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            if (rb.Checked)
            {
                radioOpt = (Option)rb.Tag;
                FillSizes();
            }
        }

        private string GetSubmitStr()
        {
            string rs = "";
            if (radioOpt != null)
            {
                rs = "\"" + radioUic.ID + "\":\"" + radioOpt.Value + "\",";
            }
            string items = "";
            foreach (int i in clbChiMa.CheckedIndices)
            {
                items += ",{\"value\":\"" + sizeOpts[i].Value + "\",\"text\":\"" + sizeOpts[i].Text + "\",\"remark\":\"\"}";
            }
            //自定义尺码的值为负数
            int n = 20000;
            foreach (string s in txtZiDingYi.Text.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
            {
                // Custom values follow entry order, for example "XL,4XL" gives -20001 and -20002.
                items += ",{\"value\":\"-" + (++n) + "\",\"text\":\"" + s.Trim() + "\",\"remark\":\"\"}";
            }
            // Example: "rid":"g1","fid":[{"value":"v1","text":"S","remark":""}]. Without a chosen
            // group the leading pair is left out.
            return rs + "\"" + SizeUic.ID + "\":[" + items.TrimStart(',') + "]";
        }

        private void btnQueDing_Click(object sender, EventArgs e)
        {
            string t = "";
            foreach (int i in clbChiMa.CheckedIndices)
            {
                t += "," + sizeOpts[i].Text;
            }
            foreach (string s in txtZiDingYi.Text.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
            {
                t += "," + s.Trim();
            }
            Txt.Text = t.TrimStart(',');
            SubmitStr = GetSubmitStr();
            DialogResult = DialogResult.OK;
        }
    }
}
