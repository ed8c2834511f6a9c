using System;
using System.Collections.Generic;
using System.Configuration;
using System.Windows.Forms;
using WeiDian.Model;

namespace WeiDian.common
{
    /// <summary>
    /// 公用方法
    /// </summary>
    public class Helper
    {
        /// <summary>
        /// 列表项分隔符
        /// </summary>
        public static string split_str1 = "*M*-*FG2*";
        /// <summary>
        /// 列表项内字段分隔符
        /// </summary>
        public static string split_str2 = "*M*-*FG3*";

        #region 设置
        static Configuration config;

        /// <summary>
        /// 程序自己的配置文件（WeiDian.exe.config 的 appSettings）
        /// </summary>
        static Configuration Config
        {
            get
            {
                if (config == null)
                {
                    config = ConfigurationManager.OpenExeConfiguration(typeof(Helper).Assembly.Location);
                }
                return config;
            }
        }

        /// <summary>
        /// 读取设置，没有的键返回 ""
        /// </summary>
        public static string GetValue(string key)
        {
            lock (typeof(Helper))
            {
                KeyValueConfigurationElement e = Config.AppSettings.Settings[key];
                return e == null || e.Value == null ? "" : e.Value;
            }
        }

        /// <summary>
        /// 保存设置到配置文件
        /// </summary>
        public static void SaveValue(string key, string value)
        {
            lock (typeof(Helper))
            {
                if (Config.AppSettings.Settings[key] == null)
                {
                    Config.AppSettings.Settings.Add(key, value);
                }
                else
                {
                    Config.AppSettings.Settings[key].Value = value;
                }
                Config.Save(ConfigurationSaveMode.Modified);
            }
        }
        #endregion

        public static string[] splitSpecial(string str, string split, bool removeEmpty) { throw new NotImplementedException(); }
        public static string GetTimeStamp() { throw new NotImplementedException(); }
        public static string ShiJianChuoZhuanHuan(double timeStamp) { throw new NotImplementedException(); }
        public static T[] RandomSort<T>(T[] arr) { throw new NotImplementedException(); }
        public static string[] DelRepeatData(string[] arr) { throw new NotImplementedException(); }
        public static string Split_strByMaxXianZhi(string str, int type, int max) { throw new NotImplementedException(); }
        public static string ClearTeShuFuHao(string str) { throw new NotImplementedException(); }
        public static string SavePathHandle(string path) { throw new NotImplementedException(); }
        public static void writtxt(string text, string path) { throw new NotImplementedException(); }
        public static string HandleGoods_Shuxing(string shuxing) { throw new NotImplementedException(); }
        public static string handleYanseStr(string yanse) { throw new NotImplementedException(); }
        public static List<string> Get_skuTu(string yanse) { throw new NotImplementedException(); }
        public static Dictionary<string, string> Get_skuDic(string yanse) { throw new NotImplementedException(); }
        public static string Get_totalKuCun(string sku) { throw new NotImplementedException(); }
        public static List<string> Get_list_GuanJian(string title, int len) { throw new NotImplementedException(); }
        public static string Get_ItemUrl(string url) { throw new NotImplementedException(); }
        public static string GetZhongjianStr(string str, string start, string end, string qianzhui, string houzhui, int type, int index) { throw new NotImplementedException(); }
        public static bool JudgeIsNoUri(string url) { throw new NotImplementedException(); }
        public static void ClearCntrValue(Control parent) { throw new NotImplementedException(); }
        public static void txtInputNum(KeyPressEventArgs e, TextBox tb) { throw new NotImplementedException(); }
        public static void TiShiShengTu_Show() { throw new NotImplementedException(); }
        public static void TiShiShengji_Show() { throw new NotImplementedException(); }
        public static void Open_Moren_url(string url) { throw new NotImplementedException(); }
        public static void Goods_yulan(string id, string dbName) { throw new NotImplementedException(); }
        public static void HouTai_edit(string id, string dbName) { throw new NotImplementedException(); }
        public static void OpenShouQuan() { throw new NotImplementedException(); }
        public static void DelCookie() { throw new NotImplementedException(); }
        public static void Ins_Dp(Dp_Model dp) { throw new NotImplementedException(); }
        public static void Update_Dp(Dp_Model dp) { throw new NotImplementedException(); }
        public static int Ins_Goods(GoodsInfoModel model, string dbName) { throw new NotImplementedException(); }
        public static bool judgeFabuState(string id, string dbName) { throw new NotImplementedException(); }
        public static string WeiDidian_ShangXiaJia(string itemid, string opt) { throw new NotImplementedException(); }
        public static string WeiDidian_Del_Goods(string itemid) { throw new NotImplementedException(); }
        public static string WeiDidian_SheZhiFenLei(string itemid, string cateid) { throw new NotImplementedException(); }
        public static string UpLoadPicture_Uri_Caijian_WeiDian(string url, string imgName, int type) { throw new NotImplementedException(); }
        public static string UpLoadPicture_Webp(string url, string imgName, int type) { throw new NotImplementedException(); }
        public static string UpLoadPicture_WeiDian(string path, int type) { throw new NotImplementedException(); }
        public static string UpLoadPicture_Uri_Caijian(string url, string imgName, int type) { throw new NotImplementedException(); }
        public static string Get_CPUID() { throw new NotImplementedException(); }
        public static string GetHardDiskID() { throw new NotImplementedException(); }
        public static long GetHardDiskSpace(string drive) { throw new NotImplementedException(); }
    }
}
