using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WeiDian
{
    /// <summary>
    /// 主窗体
    /// </summary>
    public partial class Form1 : Form
    {
        public string zhanghao = "";
        public double Expiration = 0;
        public double Servertime = 0;
        public string youxiaoqi = "";

        public static string sel_price = "";
        public static string sel_KuCun = "";
        public static string addPrice_str = "0";
        public static string MoRenKucun = "";
        public static string Yunfei_value = "";
        public static string Yunfei_text = "";
        public static Dictionary<string, string> dic_key_ku = new Dictionary<string, string>();
        public static List<string> Key_Ku = new List<string>();

        public static List<string> list_ZhuTu = new List<string>();
        public static List<string> list_XiangQingTu = new List<string>();
        public static List<string> list_SKUTu = new List<string>();
        public static List<string> list_zhengTiTu = new List<string>();
        public static List<string> list_xiJieTu = new List<string>();
        public static List<string> list_gongNengTu = new List<string>();

        public Form1()
        {
        }
    }
}
