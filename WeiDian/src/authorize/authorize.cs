/*
 * Runs the OAuth flow for a shop: shouquan either exchanges a saved authorization code through
 * GetAccess_token or opens the authorization window; GetAccess_token posts the code and stores the
 * returned token in saved settings and in the Dp_Info table; refreshAccess_token swaps the saved
 * refresh_token for a new access_token. All three read and write the same saved keys through
 * Helper, so the access_token, expire and refresh_token written here are what later API calls use.
 */
using LitJson;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WeiDian.common;
using WeiDian.Model;

namespace WeiDian.authorize
{
    public class authorize
    {
        /// <summary>
        /// Returns GetAccess_token's result when a code is saved. Otherwise it resets
        /// GlobalParams.state to "0", opens the authorization page and returns an empty string.
        /// </summary>
        public static string shouquan()
        {
            string res = "";
            #region 
            //获取 access_token
            if (!String.IsNullOrEmpty(Helper.GetValue("code")))
            {
                string code = Helper.GetValue("code");
                res = GetAccess_token(code);   
            }
            #endregion
            else
            {
                GlobalParams.state = "0";
                Helper.OpenShouQuan();
            }
            return res;
        }


        /// <summary>
        /// 获取access_token
        /// </summary>
        public static string GetAccess_token(string code)
        {
            //获取access_token
            string url = Helper.GetValue("url");
            Dictionary<string, string> mDictionary = new Dictionary<string, string>();
            mDictionary.Add("appkey", Helper.GetValue("app_id"));
            mDictionary.Add("secret", Helper.GetValue("app_secret"));
            mDictionary.Add("code", code);
            mDictionary.Add("grant_type", "authorization_code");
            // Leading and trailing double quotes are stripped from the response before it is
            // parsed as JSON.
            string res = HttpHelper.Post(url, mDictionary).TrimStart(new char[] { '"' }).TrimEnd(new char[] { '"' });
            WeiDian_returnAccessToken accesstoken = JsonConvert.DeserializeObject<WeiDian_returnAccessToken>(res);
            if (accesstoken.status.status_reason == "success")
            {
                try
                {
                    // Expiry is the current timestamp plus expire_in, so a timestamp of 1000 and
                    // an expire_in of 7200 store "8200". A string that does not fit Int32 throws
                    // here, and the catch returns its message.
                    string time_long = (Convert.ToInt32(Helper.GetTimeStamp()) + Convert.ToInt32(accesstoken.result.expire_in)).ToString();
                    // Saved settings are written when no access_token is stored yet or when the
                    // authorised shop is the current one (re-authorising it after its token
                    // expired). Another shop's authorization updates only its Dp_Info row.
                    if (String.IsNullOrEmpty(Helper.GetValue("access_token")) || accesstoken.result.openid == Helper.GetValue("Dp_id"))
                    {
                        Helper.SaveValue("access_token", accesstoken.result.access_token);
                        Helper.SaveValue("expire", time_long);
                        Helper.SaveValue("refresh_token", accesstoken.result.refresh_token);
                        Helper.SaveValue("Dp_Name", accesstoken.result.shop_name);
                        Helper.SaveValue("Dp_id", accesstoken.result.openid);
                    }

                    //授权成功后保存授权信息到DP_info
                    Dp_Model dpInfo = new Dp_Model();
                    dpInfo.Dp_id = accesstoken.result.openid;
                    // The shop name goes into Dp_no, while the openid is the row key Dp_id.
                    dpInfo.Dp_no = accesstoken.result.shop_name;
                    dpInfo.ShouQuan_state = "1";
                    dpInfo.ShouQuanGuoqi_time = Helper.ShiJianChuoZhuanHuan(Convert.ToDouble(time_long));
                    dpInfo.save_time = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                    dpInfo.access_token = accesstoken.result.access_token;
                    dpInfo.expire = time_long;
                    dpInfo.code = code;
                    dpInfo.refresh_token = accesstoken.result.refresh_token;
                    //插入之前查看是否有此账号信息
                    string safeOpenid = (accesstoken.result.openid ?? "").Replace("'", "''");
                    System.Data.DataTable dt = SQLiteHelper.QueryData("select * from Dp_Info where Dp_id='" + safeOpenid + "'", Helper.GetValue("Dp_DbName"));
                    // Keeps one row per openid: a new shop is inserted, and a known one has its
                    // row updated with the fresh token and code.
                    if (dt.Rows.Count == 0)
                    {
                        Helper.Ins_Dp(dpInfo);
                    }
                    else
                    {
                        Helper.Update_Dp(dpInfo);
                    }

                    return "success";
                }
                catch (Exception ex)
                {
                    // Any failure while saving returns the exception text instead of "success", so
                    // callers must compare the result with "success".
                    return ex.Message;
                }
            }
            else
            {
                // A non-success status returns the server's status_reason unchanged.
                return accesstoken.status.status_reason;
            }
        }




        /// <summary>
        /// 打开授权页面,供用户授权
        /// </summary>
        public static void JumpWeb()
        {
            string getcode_url = Helper.GetValue("GetCode_Url");
            // Opens the authorization form non-modally, centred on the screen, so control returns
            // at once.
            ShouQuan ShouQuanForm = new ShouQuan();
            ShouQuanForm.StartPosition = FormStartPosition.CenterScreen;
            ShouQuanForm.Show();
        }

        /// <summary>
        /// 刷新access_token
        /// </summary>
        public static void refreshAccess_token()
        {
            string url = "https://oauth.open.weidian.com/oauth2/refresh_token";
            Dictionary<string, string> mDictionary = new Dictionary<string, string>();
            mDictionary.Add("appkey", Helper.GetValue("app_id"));
            mDictionary.Add("grant_type", "refresh_token");
            mDictionary.Add("refresh_token", Helper.GetValue("refresh_token"));
            // Unlike GetAccess_token, this response is parsed without trimming quotes.
            string res = HttpHelper.Post(url, mDictionary);
            // A response containing "过期" is not parsed, so the saved token, expiry and
            // refresh_token stay as they were.
            if (res.Contains("过期"))
            {
            }
            else
            {
                WeiDian_returnAccessToken accesstoken = JsonConvert.DeserializeObject<WeiDian_returnAccessToken>(res);
                if (accesstoken.status.status_reason == "success")
                {
                    try
                    {
                        // Only the saved settings are updated; the Dp_Info row keeps its earlier
                        // token and expiry.
                        Helper.SaveValue("access_token", accesstoken.result.access_token);
                        string time_long = (Convert.ToInt32(Helper.GetTimeStamp()) + Convert.ToInt32(accesstoken.result.expire_in)).ToString();
                        Helper.SaveValue("expire", time_long);
                        Helper.SaveValue("refresh_token", accesstoken.result.refresh_token);

                    }
                    catch (Exception ex)
                    {
                        // A parse or conversion failure is shown in a message box rather than
                        // rethrown, so a caller such as Img_up_weidian goes on to retry with
                        // whatever token is saved.
                        MessageBox.Show(ex.Message);
                    }
                }
            }
        }


    }
}
