/*
 * Holds the program's process-wide state as public static fields: login and binding details,
 * cookies, shared goods collections and checkbox settings. The setting fields are loaded by key
 * through Helper.GetValue when the class is first touched. Their values stay fixed from that
 * moment unless code reassigns them.
 */
using System.Collections.Generic;
using WeiDian.common;

namespace WeiDian
{
   public class GlobalParams
   {
       /// <summary>
       /// Starts as null, so any reader must check for null until code assigns an array.
       /// </summary>
       public static string[] banben_Array = null;

       public static string state = "";//状态(0:未认证;1:未登录;2:已登录)
       /// <summary>
       /// Initialized from the stored "Dp_Name" value. It is separate from shopid further down,
       /// which holds the bound system account.
       /// </summary>
       public static string shop_id = Helper.GetValue("Dp_Name");//当前登录微店帐号,默认上一次的微店账号


        #region 完美运营批量导入
        public static string urlstate = "";//地址
        #endregion

       #region 淘宝天猫图片处理操作

       /// <summary>
       /// All three cookie strings start empty and hold nothing until they are assigned at run
       /// time.
       /// </summary>
       public static string taobao_cookie = "";

       public static string ali_cookie = "";


       public static string tianmao_cookie = "";


       /// <summary>
       /// The list and the dictionary are created once and never replaced here. Every caller
       /// therefore shares the same instances, and additions persist until some code clears them.
       /// </summary>
       public static List<string> listGoodsShuxing = new List<string> { };

       /// <summary>
       /// Both flags start at 0.
       /// </summary>
       public static int cbgoodsLoadState = 0;
       public static int isBanjiaFabu = 0;


       public static Dictionary<string, string> dic_YanseTu = new Dictionary<string, string> { };

       #endregion
       #region 采集设置
       /// <summary>
       /// Each setting is kept as the string Helper.GetValue returns for the key matching the field
       /// name without "_State", not as a bool. Checks must therefore compare against its string
       /// form.
       /// </summary>
       public static string cbGuolv_State = Helper.GetValue("cbGuolv");
       public static string cbImgSpilt_State = Helper.GetValue("cbImgSpilt");
       public static string CbMoRenKuCun_State = Helper.GetValue("CbMoRenKuCun");
       public static string cbImgDownLoad_State = Helper.GetValue("cbImgDownLoad");
       public static string CbDelFirstMainImg_State = Helper.GetValue("CbDelFirstMainImg");
       public static string cbYouXun_State = Helper.GetValue("cbYouXun");


       public static string cbNoCaijiZero_State = Helper.GetValue("cbNoCaijiZero");
       public static string cbIDSetGoodsNo_State = Helper.GetValue("cbIDSetGoodsNo");
       public static string cbGoodsNoSetBm_State = Helper.GetValue("cbGoodsNoSetBm");
       public static string cbSkuBuTong_State = Helper.GetValue("cbSkuBuTong");

       public static string cbAllSetSize_State = Helper.GetValue("cbAllSetSize");
       public static string cbFirstSetSize_State = Helper.GetValue("cbFirstSetSize");
       public static string cbShowShuxing_State = Helper.GetValue("cbShowShuxing");
       public static string cbWeiShangCheng_State = Helper.GetValue("cbWeiShangCheng");
       public static string cbZaiciFaBu_State = Helper.GetValue("cbZaiciFaBu");
       public static string cbNoClearGoodsList_State = Helper.GetValue("cbNoClearGoodsList");

       public static string cbNoShowFabu_State = Helper.GetValue("cbNoShowFabu");
        #endregion
        #region 防封设置
        /// <summary>
        /// Read the same way as the collection settings above, once during static initialization.
        /// </summary>
        public static string cbRjGY_State = Helper.GetValue("cbRjGY");
       public static string cbGuaBian_State = Helper.GetValue("cbGuaBian");
       public static string cbTouMing_State = Helper.GetValue("cbTouMing");
        public static string cbCancleZidongLogin_State= Helper.GetValue("cbCancleZidongLogin");
        #endregion
                
        /// <summary>
        /// These binding and support fields start empty and change only when assigned at run time.
        /// </summary>
        public static string bdtype = "";//用户选择绑定类型
        public static string shopid = "";//绑定登录的账号(系统账户ID)
        public static string shopname = "";//绑定登录的账号名
        public static string mac = "";
        public static string local_mac = "";//本机的mac
        public static string KeFu_QQ = "";
        public static string Get_QQ_Url = "";
        public static string zizhu_kaitong = "";
        public static string zizhu_shiyong = "";
        public static string softtype="";//用于区分软件类型
    }
}
