/*
 * Holds the token reply as two parts: result carries access_token, refresh_token, expire_in,
 * shop_name and openid, and status carries a code and a reason.
 */
namespace WeiDian.Model
{
    /// <summary>
    /// 微店 oauth2/access_token 与 oauth2/refresh_token 的返回
    /// </summary>
    public class WeiDian_returnAccessToken
    {
        public TokenResult result { get; set; }
        public TokenStatus status { get; set; }

        public class TokenResult
        {
            public string access_token { get; set; }
            /// <summary>
            /// expire_in is kept as text, so callers must parse it before doing arithmetic with it.
            /// </summary>
            public string expire_in { get; set; }
            public string refresh_token { get; set; }
            public string shop_name { get; set; }
            public string openid { get; set; }
        }

        public class TokenStatus
        {
            public string status_code { get; set; }
            public string status_reason { get; set; }
        }
    }
}
