using System.Collections.Generic;
using System.Windows.Forms;
using TaoBaoModel;

namespace TaobaoForm
{
    /// <summary>
    /// 品牌搜索与选择
    /// </summary>
    public class FrmSelectBrand : Form
    {
        public Dictionary<string, Option> Options = new Dictionary<string, Option>();
        public static string BrandStr = "";
        public static string CateID = "";
        public static Option CurrOpt = null;
    }
}
