/*
 * A plain property bag for one authorized shop row. It pairs the shop id and number with the
 * authorization state and expiry, plus the access token, its expiry, the code and the refresh
 * token, all kept as strings.
 */
namespace WeiDian.Model
{
    /// <summary>
    /// 已授权店铺（Dp_Info 表的一行）
    /// </summary>
    public class Dp_Model
    {
        public string Dp_id { get; set; }
        public string Dp_no { get; set; }
        public string ShouQuan_state { get; set; }
        public string ShouQuanGuoqi_time { get; set; }
        public string save_time { get; set; }
        public string access_token { get; set; }
        public string expire { get; set; }
        public string code { get; set; }
        public string refresh_token { get; set; }
    }
}
