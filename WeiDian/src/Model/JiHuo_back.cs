/*
 * Every field is a string, so state arrives as text such as "1". Expiration and servertime must be
 * parsed before Form1's double fields could hold them.
 */
namespace WeiDian.Model
{
    /// <summary>
    /// 授权服务器对本软件开通状态的回答：state 0 未开通，1 已开通，2 已过期，3 已开通未绑定
    /// </summary>
    public class JiHuo_back
    {
        public string state { get; set; }
        public string msg { get; set; }
        public string daoqi { get; set; }
        public string bing_url { get; set; }
        public string medalid { get; set; }
        public string usertoken { get; set; }
        public string zhanghao { get; set; }
        public string expiration { get; set; }
        public string servertime { get; set; }
    }
}
