using System.Windows.Forms;

namespace TaobaoForm
{
    /// <summary>
    /// 多选
    /// </summary>
    public class FrmMutiSelect : Form
    {
        public static string SubmitStr = "";

        public void setTextBox(TextBox tb)
        {
        }

        public void AddItems(string text, string value)
        {
        }
    }
}
