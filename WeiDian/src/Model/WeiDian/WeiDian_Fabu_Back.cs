/*
 * The new item id sits two levels deep at result.result.item_id. status_code is an int here,
 * unlike the string status codes in the list and shop category replies.
 */
namespace WeiDian.Model.WeiDian
{
    /// <summary>
    /// vdian.item.add 的返回
    /// </summary>
    public class WeiDian_Fabu_Back
    {
        public FabuResult result { get; set; }
        public FabuStatus status { get; set; }

        public class FabuResult
        {
            public FabuItem result { get; set; }
        }

        public class FabuItem
        {
            public string item_id { get; set; }
        }

        public class FabuStatus
        {
            public int status_code { get; set; }
            public string status_reason { get; set; }
        }
    }
}
