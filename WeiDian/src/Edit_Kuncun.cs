/*
 * Sets a new stock value for the goods selected in Form1, either by typing it or by applying add,
 * subtract, multiply or divide with an operand to the stock held in Form1.sel_KuCun.
 * btn_Edit_Click computes the value, stores it back into Form1.sel_KuCun and then invokes changelv
 * with it and an operation code. The owner must assign changelv and showmian before the buttons
 * are used, because invoking an unassigned delegate throws NullReferenceException.
 */
using System;
using System.Windows.Forms;
using WeiDian.common;

namespace WeiDian
{
    public partial class Edit_Kuncun : Form
    {
        public delegate void ShowMain();
        /// <summary>
        /// Invoked by btn_ShowMain_Click; the form's owner supplies it.
        /// </summary>
        public Edit_Kuncun.ShowMain showmian;

        public delegate void ChangeLv(string str, int index, double Change_str, int Suan_type,int type,int DaoJiaoDaoyuan);
        /// <summary>
        /// Receives the edited stock. Both calls in this form pass 5 as index, 2 as type and 0 as
        /// the last argument.
        /// </summary>
        public Edit_Kuncun.ChangeLv changelv;

        public Edit_Kuncun()
        {
            InitializeComponent();
        }

        private void btn_clear_Click(object sender, EventArgs e)
        {
            // Only the controls inside groupBox1 are passed, so the buttons are left alone.
            Helper.ClearCntrValue(groupBox1);
        }

        private void btn_ShowMain_Click(object sender, EventArgs e)
        {
            // TopMost is set before the callback, so this dialog stays above non-topmost windows
            // while the callback runs and afterwards.
            TopMost = true;
            showmian();
        }

        private void btn_Edit_Click(object sender, EventArgs e)
        {
            // The shared stock is the base the formula branch works on. The typed branch
            // overwrites it.
            string kucun = Form1.sel_KuCun;

            if (rb_newKucun.Checked)
            {
                kucun = txt_kucun.Text.Trim(' ');
                if (string.IsNullOrEmpty(kucun))
                {
                    MessageBox.Show("请填写新的库存");
                    return;
                }
                Form1.sel_KuCun = kucun;

              // The typed value is sent both as text and parsed as the operand, with operation
              // code 5. The formula branch below sends SelectedIndex + 1 instead, so 加 through 除
              // become 1 to 4.
              changelv(kucun,5, Convert.ToDouble(txt_kucun.Text.Trim(' ')),5,2,0);
            }
            else if (rb_newGongshi.Checked)
            {

                try
                {
                    // No rounding is applied, so multiply and divide can leave fractions, e.g. 10
                    // / 3 gives "3.33333333333333". Dividing by 0 would give Infinity without an
                    // exception, so it is refused below.
                    double gongshi = Convert.ToDouble(txt_Gongshi.Text.Trim(' '));

                    // Indexes 0 to 3 follow the item order 加, 减, 乘, 除. With no selection, no
                    // branch runs and the old stock is written back unchanged.
                    if (cb_Gongshi.SelectedIndex == 0)
                    {
                        // For example, stock "20" with operand 5 gives "25" here and "15" for
                        // subtract.
                        kucun = (Convert.ToDouble(kucun) + gongshi).ToString();
                    }
                    else if (cb_Gongshi.SelectedIndex == 1)
                    {
                        kucun = (Convert.ToDouble(kucun) - gongshi).ToString();
                    }
                    else if (cb_Gongshi.SelectedIndex == 2)
                    {
                        kucun = (Convert.ToDouble(kucun) * gongshi).ToString();
                    }

                    else if (cb_Gongshi.SelectedIndex == 3)
                    {
                        if (gongshi == 0) throw new DivideByZeroException();
                        kucun = (Convert.ToDouble(kucun) / gongshi).ToString();
                    }
                }
                catch (Exception err)
                {
                    MessageBox.Show(err.Message);
                    return;
                }
                // A caught failure returns above, so nothing is written back. The operand is
                // parsed again for the callback.
                Form1.sel_KuCun = kucun;

                changelv(kucun, 5, Convert.ToDouble(txt_Gongshi.Text.Trim(' ')), cb_Gongshi.SelectedIndex + 1,2,0);
            }
        }

        private void Edit_Kuncun_Load(object sender, EventArgs e)
        {
            // Selects 加 on load so the formula has an operator before the user picks one.
            cb_Gongshi.SelectedIndex = 0;
        }

        private void txt_kucun_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != (char)Keys.Back && e.KeyChar != (char)46) //如果输入不是数字或退格而且不是."."也被禁用
            { e.Handled = true; }//e.Handled = true吃掉输入除数字以外的字符
            // A point is accepted only if the text still parses after appending it. "12" becomes
            // "12." and is allowed. "1.2" would become "1.2." and is dropped. An empty box drops
            // it, so the value never starts with a point.
            if (e.KeyChar == (char)46)//输入的是"."
            {
                if (this.txt_kucun.Text.Length > 0)
                {
                    float res;
                    bool a = false;
                    bool b = false;
                    a = float.TryParse(this.txt_kucun.Text, out res);
                    b = float.TryParse(this.txt_kucun.Text + e.KeyChar.ToString(), out res);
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
        /// Same filter as txt_kucun_KeyPress, applied to the operand box.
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
    }
}
