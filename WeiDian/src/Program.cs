/*
 * Starts the program. It reads settings into GlobalParams, builds a device code from this
 * machine's hardware, and posts it to the licence server. The reply's state then picks the first
 * window: the main form, the renewal form, the bind form or the activation form. The settings must
 * be loaded before StartForm runs, because StartForm sends banben_Array[1] as the appid.
 */
using System;
using System.Windows.Forms;
using CyviRo;
using Newtonsoft.Json;
using WeiDian.common;
using WeiDian.method;
using WeiDian.Model;

namespace WeiDian
{
    static class Program
    {
        /// <summary>
        /// 发布到淘宝时上传图片用
        /// </summary>
        public static TaobaoTools taobao = new TaobaoTools();

        /// <summary>
        /// 授权服务器：开通查询的地址
        /// </summary>
        const string JiHuo_Url = "http://www.norradex.com/licence/check";

        /// <summary>
        /// WinForms needs a single-threaded apartment for dialogs and the clipboard.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            CreatDirectory.loadCreatDir();
            GlobalParams.KeFu_QQ = Helper.GetValue("KeFu_QQ");
            GlobalParams.zizhu_kaitong = Helper.GetValue("zizhu_kaitong");
            GlobalParams.zizhu_shiyong = Helper.GetValue("zizhu_shiyong");
            GlobalParams.softtype = Helper.GetValue("softtype");
            // Setting "banben" holds '|'-separated parts. If the key is missing, GetValue gives
            // "", which splits to [""], and the later [1] lookup throws inside StartForm's try.
            GlobalParams.banben_Array = Helper.GetValue("banben").Split('|');
            // The program ends when the form chosen by StartForm closes.
            Application.Run(StartForm());
        }

        /// <summary>
        /// 向授权服务器查询本软件在本机的开通状态，按回答打开对应窗体
        /// </summary>
        static Form StartForm()
        {
            JiHuo_back back = null;
            try
            {
                // Joins CPU id, disk serial and the C drive size in MB, so the same machine sends
                // the same string on every start.
                string shebeima = Helper.Get_CPUID() + Helper.GetHardDiskID() + Helper.GetHardDiskSpace("C");
                // Any failure is caught and leaves back null: a network error, a missing banben
                // part, or a reply that isn't JSON. The program then falls to the activation form.
                string result = HttpHelper.HttpPost(JiHuo_Url, "appid=" + GlobalParams.banben_Array[1] + "&bddata=" + shebeima);
                back = JsonConvert.DeserializeObject<JiHuo_back>(result);
            }
            catch (Exception)
            {
            }
            // "1" 已开通，"2" 已过期，"3" 待绑定；没有回答、拒绝或别的状态都去开通
            if (back == null || back.state != "1" && back.state != "2" && back.state != "3")
            {
                return new Fm_KaiTong();
            }
            if (back.state == "2")
            {
                // Expired: the renewal form is only told the expiry text.
                Fm_XuFei xufei = new Fm_XuFei();
                xufei.daoqi_str = back.daoqi;
                return xufei;
            }
            if (back.state == "3")
            {
                // Awaiting binding: the bind form gets the reply's account, token and time fields
                // as they came.
                BingFm bing = new BingFm();
                bing.bing_url = back.bing_url;
                bing.medalid = back.medalid;
                bing.Usertoken = back.usertoken;
                bing.zhanghao = back.zhanghao;
                bing.Expiration = back.expiration;
                bing.Servertime = back.servertime;
                return bing;
            }
            // State "1": the main form gets numeric times. An empty expiration becomes 0, and
            // youxiaoqi becomes "".
            Form1 fm = new Form1();
            fm.zhanghao = back.zhanghao;
            fm.Expiration = string.IsNullOrEmpty(back.expiration) ? 0 : Convert.ToDouble(back.expiration);
            fm.Servertime = Convert.ToDouble(back.servertime);
            // Example: expiration "0" is the Unix epoch, which at UTC+8 shows as "1970-01-01
            // 08:00:00".
            fm.youxiaoqi = string.IsNullOrEmpty(back.expiration) ? "" : Helper.ShiJianChuoZhuanHuan(Convert.ToDouble(back.expiration)).Replace("/", "-");
            return fm;
        }
    }
}
