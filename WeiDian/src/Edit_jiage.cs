/*
 * Edits the group-buy price of the goods selected in Form1, either by typing a new price or by
 * applying add, subtract, multiply or divide with an operand, optionally rounded to tenths or to
 * whole units. The current price comes from Form1.sel_price and may be one number or several
 * joined by '-'. The formula transforms each part separately and joins them again. btn_Edit_Click
 * writes the result to Form1.sel_price, then invokes changelv with the result, operand, operation
 * code and rounding code. The two rounding boxes clear each other, and the text boxes accept only
 * digits, backspace and one decimal point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WeiDian.common;

namespace WeiDian
{
    public partial class Edit_jiage : Form
    {
        public delegate void ShowMain();
        /// <summary>
        /// Invoked by btn_ShowMain_Click. The owner must assign it before that button is clicked,
        /// or the call throws NullReferenceException.
        /// </summary>
        public Edit_jiage.ShowMain showmian;

        public delegate void ChangeLv(string str, int index,double Change_str,int Suan_type,int type,int DaoJiaoDaoyuan);
        /// <summary>
        /// Receives the edited price. This form always passes 4 as index and 1 as type.
        /// </summary>
        public Edit_jiage.ChangeLv changelv;

        public Edit_jiage()
        {
            InitializeComponent();
        }

        private void btn_ShowMain_Click(object sender, EventArgs e)
        {
            // TopMost is set before the callback, so this dialog stays above non-topmost windows
            // while the callback runs and afterwards.
            TopMost = true;
            showmian();
        }

        private void btn_clear_Click(object sender, EventArgs e)
        {
            // Only the controls inside groupBox1 are passed, so the buttons are left alone.
            Helper.ClearCntrValue(groupBox1);
        }

        private void btn_Edit_Click(object sender, EventArgs e)
        {
            // The shared price is the base the formula works on. A typed price replaces it whole.
            string newjiage = Form1.sel_price;//价格

            List<double> jiage = new List<double>();
            // A '-' marks a multi-price string. "10-20" splits into 10 and 20, which the formula
            // branch transforms one at a time. Without '-' the list stays empty and the
            // single-price path below is used.
            if (newjiage.Contains('-'))
            {
                var jiages=newjiage.Split('-');

                for (int i = 0; i < jiages.Length; i++)
                {
                    jiage.Add(Convert.ToDouble(jiages[i]));
                }
            }

            if (rb_newJiage.Checked)
            {
                // If the box is empty, a message is shown and nothing is written back.
                if (!string.IsNullOrEmpty(txt_newJiage.Text.Trim(' ')))
                    newjiage = txt_newJiage.Text.Trim(' ');
                else
                {
                    MessageBox.Show("请填写新的价格");
                    return;
                }
            }
            else if (rb_newGongShi.Checked)
            {                                 
                try
                {
                    if (jiage.Count > 0)//如果多价格
                    {
                        // The operand is parsed once, before the loop, so a bad operand fails
                        // before any part has changed.
                        double gongshi = Convert.ToDouble(txt_Gongshi.Text.Trim(' '));

                        for (int i = 0; i < jiage.Count; i++)
                        {                     
                            // Each part gets the operation and then at most one rounding, with
                            // DaoJiao checked first. For example, 10 / 3 gives 3.333…, which
                            // becomes 3.3 with DaoJiao or 3 with DaoYuan.
                            // MidpointRounding.AwayFromZero sends 2.5 to 3 rather than to the even
                            // 2.
                            if (cb_Gongshi.SelectedIndex == 0)
                            {
                                jiage[i] = jiage[i] + gongshi;

                                if (cb_DaoJIao.Checked)
                                {
                                    jiage[i] =Math.Round( jiage[i], 1, MidpointRounding.AwayFromZero);
                                }
                                else if (cb_DaoYuan.Checked)
                                {
                                    jiage[i] = Math.Round(jiage[i],  MidpointRounding.AwayFromZero);
                                }
                            }
                            else if (cb_Gongshi.SelectedIndex == 1)
                            {
                                jiage[i] = jiage[i] - gongshi;

                                if (cb_DaoJIao.Checked)
                                {
                                    jiage[i] = Math.Round(jiage[i], 1, MidpointRounding.AwayFromZero);
                                }
                                else if (cb_DaoYuan.Checked)
                                {
                                    jiage[i] = Math.Round(jiage[i], MidpointRounding.AwayFromZero);
                                }
                            }
                            else if (cb_Gongshi.SelectedIndex == 2)
                            {
                                jiage[i] = jiage[i] * gongshi;

                                if (cb_DaoJIao.Checked)
                                {
                                    jiage[i] = Math.Round(jiage[i], 1, MidpointRounding.AwayFromZero);
                                }
                                else if (cb_DaoYuan.Checked)
                                {
                                    jiage[i] = Math.Round(jiage[i], MidpointRounding.AwayFromZero);
                                }
                            }
                            else if (cb_Gongshi.SelectedIndex == 3)
                            {
                                // Dividing a double by 0 gives Infinity rather than an exception,
                                // so a 0 operand is thrown to the catch below.
                                if (gongshi == 0) throw new DivideByZeroException();
                                jiage[i] = jiage[i] / gongshi;

                                if (cb_DaoJIao.Checked)
                                {
                                    jiage[i] = Math.Round(jiage[i], 1, MidpointRounding.AwayFromZero);
                                }
                                else if (cb_DaoYuan.Checked)
                                {
                                    jiage[i] = Math.Round(jiage[i], MidpointRounding.AwayFromZero);
                                }
                            }
                        }

                        // Parts are rejoined with their default double text. So "10-20" multiplied
                        // by 1.5 and rounded to whole units comes back as "15-30".
                        newjiage = string.Join("-", jiage.ToArray());//添加多价格
                    }
                    else//如果单价格
                    {
                        // In the single-price path, the result goes through a string after the
                        // operation and is parsed again for rounding. For example, "7" divided by
                        // 2 gives "3.5", which stays "3.5" with DaoJiao and becomes "4" with
                        // DaoYuan.
                        double gongshi = Convert.ToDouble(txt_Gongshi.Text.Trim(' '));

                       
                        // With no selection (index -1), no branch runs and the single price is
                        // sent back unchanged, with operation code 0.
                        if (cb_Gongshi.SelectedIndex == 0)
                        {
                            newjiage = (Convert.ToDouble(newjiage) + gongshi).ToString();

                            if (cb_DaoJIao.Checked)
                            {
                                newjiage = Math.Round(Convert.ToDouble(newjiage), 1, MidpointRounding.AwayFromZero).ToString();
                            }
                            else if (cb_DaoYuan.Checked)
                            {
                                newjiage = Math.Round(Convert.ToDouble(newjiage), MidpointRounding.AwayFromZero).ToString();
                            }
                        }
                        else if (cb_Gongshi.SelectedIndex == 1)
                        {
                            newjiage = (Convert.ToDouble(newjiage) - gongshi).ToString();

                            if (cb_DaoJIao.Checked)
                            {
                                newjiage = Math.Round(Convert.ToDouble(newjiage), 1, MidpointRounding.AwayFromZero).ToString();
                            }
                            else if (cb_DaoYuan.Checked)
                            {
                                newjiage = Math.Round(Convert.ToDouble(newjiage), MidpointRounding.AwayFromZero).ToString();
                            }                          
                        }
                        else if (cb_Gongshi.SelectedIndex == 2)
                        {
                            newjiage = (Convert.ToDouble(newjiage) * gongshi).ToString();

                            if (cb_DaoJIao.Checked)
                            {
                                newjiage = Math.Round(Convert.ToDouble(newjiage), 1, MidpointRounding.AwayFromZero).ToString();
                            }
                            else if (cb_DaoYuan.Checked)
                            {
                                newjiage = Math.Round(Convert.ToDouble(newjiage), MidpointRounding.AwayFromZero).ToString();
                            }
                        }

                        else if (cb_Gongshi.SelectedIndex == 3)
                        {
                            if (gongshi == 0) throw new DivideByZeroException();
                            newjiage = (Convert.ToDouble(newjiage) /gongshi).ToString();

                            if (cb_DaoJIao.Checked)
                            {
                                newjiage = Math.Round(Convert.ToDouble(newjiage), 1, MidpointRounding.AwayFromZero).ToString();
                            }
                            else if (cb_DaoYuan.Checked)
                            {
                                newjiage = Math.Round(Convert.ToDouble(newjiage), MidpointRounding.AwayFromZero).ToString();
                            }
                        }
                    }
                }
                catch (Exception err)
                {
                    // Any parse failure or a 0 divisor lands here; the edit stops without writing
                    // anything back.
                    MessageBox.Show(err.Message);
                    return;
                }
            }

            // Reached only when the typed box was non-empty or the formula finished without an
            // exception. Both early returns skip this write and the callback.
            Form1.sel_price = newjiage;

            // Rounding code for the receiver: 0 none, 1 tenths, 2 whole units, with DaoJiao taking
            // precedence. A typed price is sent with operation code 5 (write the value as given)
            // and the formula box is not read; the formula sends the operand parsed from
            // txt_Gongshi and SelectedIndex + 1, which gives 1–4.
            int daojao_danyuan = 0;
            if (cb_DaoJIao.Checked)
            {
                daojao_danyuan = 1;
            }
            else if (cb_DaoYuan.Checked)
            {
                daojao_danyuan = 2;
            }
            //将编辑过的数据反写到主窗体商品列表上去
            changelv(newjiage, 4, rb_newJiage.Checked ? 0 : Convert.ToDouble(txt_Gongshi.Text.Trim(' ')), rb_newJiage.Checked ? 5 : cb_Gongshi.SelectedIndex + 1, 1, daojao_danyuan);
        }

        private void txt_newJiage_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != (char)Keys.Back && e.KeyChar != (char)46) //如果输入不是数字或退格而且不是."."也被禁用
            { e.Handled = true; }//e.Handled = true吃掉输入除数字以外的字符
            // A point is accepted only if the text still parses after appending it. "8" becomes
            // "8." and is allowed. "8.5" would become "8.5." and is dropped. An empty box drops
            // it, so a price never starts with a point.
            if (e.KeyChar == (char)46)//输入的是"."
            {
                if (this.txt_newJiage.Text.Length > 0)
                {
                    float res;
                    bool a = false;
                    bool b = false;
                    a = float.TryParse(this.txt_newJiage.Text, out res);
                    b = float.TryParse(this.txt_newJiage.Text + e.KeyChar.ToString(), out res);
                    //如果b=false那么本次输入字符串连接在旧字符串中就不是个常规数字表达形式
                    if (!b)
                    {
                        if (a)//旧字符串已经经过同样检测，当旧字符串为真时，我们应该保持本次输入的字符不被吃掉
                            e.Handled = true;
                        else//当旧字符串已经不是常规数字形式，而本次字符加上去后依旧不是，则我们需要本次字符
                            e.Handled = false;
                    }
                }
                else
                    e.Handled = true;
            }
        }

        /// <summary>
        /// Same filter as txt_newJiage_KeyPress, applied to the operand box.
        /// </summary>
        private void txt_Gongshi_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != (char)Keys.Back && e.KeyChar != (char)46) //如果输入不是数字或退格而且不是."."也被禁用
            { e.Handled = true; }//e.Handled = true吃掉输入除数字以外的字符
            if (e.KeyChar == (char)46)//输入的是"."
            {
                if (this.txt_Gongshi.Text.Length > 0)
                {
                    float res;
                    bool a = false;
                    bool b = false;
                    a = float.TryParse(this.txt_Gongshi.Text, out res);
                    b = float.TryParse(this.txt_Gongshi.Text + e.KeyChar.ToString(), out res);
                    //如果b=false那么本次输入字符串连接在旧字符串中就不是个常规数字表达形式
                    if (!b)
                    {
                        if (a)//旧字符串已经经过同样检测，当旧字符串为真时，我们应该保持本次输入的字符不被吃掉
                            e.Handled = true;
                        else//当旧字符串已经不是常规数字形式，而本次字符加上去后依旧不是，则我们需要本次字符
                            e.Handled = false;
                    }
                }
                else
                    e.Handled = true;
            }
        }

        /// <summary>
        /// Unchecking the other box raises its CheckedChanged. That handler acts only when its own
        /// box is checked, so the pair does not bounce back and forth.
        /// </summary>
        private void cb_DaoJIao_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_DaoJIao.Checked)
            {
                cb_DaoYuan.Checked = false;
            }
        }

        /// <summary>
        /// Mirror of the handler above. Together they leave at most one rounding option checked.
        /// </summary>
        private void cb_DaoYuan_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_DaoYuan.Checked)
            {
                cb_DaoJIao.Checked = false;
            }
        }
        /// <summary>
        /// Selects 加 on load so the formula has an operator before the user picks one.
        /// </summary>
        private void Edit_jiage_Load(object sender, EventArgs e)
        {
            cb_Gongshi.SelectedIndex = 0;
        }
    }
}
