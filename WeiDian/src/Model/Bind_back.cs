/*
 * Holds two text fields, state and msg, filled from a bind reply, and has no logic.
 */
namespace WeiDian.Model
{
    /// <summary>
    /// 授权服务器绑定接口的返回
    /// </summary>
    public class Bind_back
    {
        public string state { get; set; }
        public string msg { get; set; }
    }
}
