/*
 * Uploads one image to the shop and returns the "result" field of the upload response, or an empty
 * string on failure. Addresses containing http: or https:, or starting with "//", are uploaded as
 * remote pictures, and all others are uploaded as local files. When a response reports an invalid
 * access_token, authorize.refreshAccess_token renews the saved token and the same upload is tried
 * once more.
 */
using LitJson;
using System;
using WeiDian.authorize;
using WeiDian.common;
using WeiDian.Model;

namespace WeiDian.common
{
    public class WeiDianHelper : Helper
    {
        /// <summary>
        /// Returns "" when the response contains "\"success\":false", when parsing fails, or when
        /// any upload step throws.
        /// </summary>
        public static string Img_up_weidian(string imgUrl, string imgName, int type)
        {
            string result = "";
            // Every "../" is removed, so "../img/a.png" becomes "img/a.png".
            imgUrl = imgUrl.Replace("../", "");
            // The test is true when the address contains http: or https:. Substring(0, 2) is
            // evaluated only when it contains neither, and the test is then true for an address
            // that starts with "//".
            if (!(!imgUrl.Contains("http:") && !imgUrl.Contains("https:")) || imgUrl.Substring(0, 2) == "//")
            {
                try
                {
                    // Every "webp" in the URL becomes "jpg", so "a.webp" is requested as "a.jpg".
                    // The retry after an invalid token uploads the same way.
                    string Upload()
                    {
                        if (imgUrl.Contains("webp"))
                        {
                            return Helper.UpLoadPicture_Webp(imgUrl.Replace("webp", "jpg"), imgName, type);
                        }
                        return Helper.UpLoadPicture_Uri_Caijian_WeiDian(imgUrl, imgName, type);
                    }
                    string errJson = Upload();

                    // The invalid-token check runs only on a response not marked
                    // "\"success\":false". A response marked that way leaves result empty.
                    if (!errJson.Contains("\"success\":false"))
                    {
                        if (errJson.Contains("access_token无效"))
                        {
                            // Only one retry is made after the refresh, and its response is not
                            // checked again. A second invalid-token reply or a missing "result"
                            // member throws and returns "".
                            WeiDian.authorize.authorize.refreshAccess_token();
                            string newJson = Upload();
                            JsonData jd_r = JsonMapper.ToObject(newJson);
                            // result is the "result" member converted with ToString.
                            result = jd_r["result"].ToString();
                        }
                        else
                        {
                            JsonData jd = JsonMapper.ToObject(errJson);
                            result = jd["result"].ToString();
                        }

                    }
                    return result;
                }
                catch (Exception)
                {
                    return "";
                }

            }
            else if (!imgUrl.Contains("http:") && !imgUrl.Contains("https:") && imgUrl.Substring(0, 2) == "//")
            {
                imgUrl = "https:" + imgUrl;
                try
                {
                    string errJson = Helper.UpLoadPicture_Uri_Caijian_WeiDian(imgUrl, imgName, type);

                    if (!errJson.Contains("\"success\":false"))
                    {
                        if (errJson.Contains("access_token无效"))
                        {
                            WeiDian.authorize.authorize.refreshAccess_token();
                            string newJson = Helper.UpLoadPicture_Uri_Caijian_WeiDian(imgUrl, imgName, type);
                            JsonData jd_r = JsonMapper.ToObject(newJson);
                            result = jd_r["result"].ToString();
                        }
                        else
                        {
                            JsonData jd = JsonMapper.ToObject(errJson);
                            result = jd["result"].ToString();
                        }
                    }
                    return result;
                }
                catch (Exception)
                {
                    return "";
                }

            }
            else
            {
                try
                {
                    // Local files are uploaded by path with UpLoadPicture_WeiDian, which takes no
                    // image name.
                    string errJson = Helper.UpLoadPicture_WeiDian(imgUrl, type);

                    if (!errJson.Contains("\"success\":false"))
                    {
                        if (errJson.Contains("access_token无效"))
                        {
                            WeiDian.authorize.authorize.refreshAccess_token();
                            //本地图片仍按本地文件重传
                            string newJson = Helper.UpLoadPicture_WeiDian(imgUrl, type);
                            JsonData jd_r = JsonMapper.ToObject(newJson);
                            result = jd_r["result"].ToString();
                        }
                        else
                        {
                            JsonData jd = JsonMapper.ToObject(errJson);
                            result = jd["result"].ToString();
                        }
                    }
                    return result;
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }
    }
}
