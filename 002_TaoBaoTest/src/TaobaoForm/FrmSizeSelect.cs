using System.Windows.Forms;
using TaoBaoModel;

namespace TaobaoForm
{
    /// <summary>
    /// 尺码选择
    /// </summary>
    public class FrmSizeSelect : Form
    {
        public UIControl SizeUic;
        public TextBox Txt;
        public static string SubmitStr = "";
    }
}
