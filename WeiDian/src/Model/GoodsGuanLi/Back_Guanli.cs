/*
 * The nested classes mirror the item list reply: items sit under result.items, and status_code and
 * status_reason sit under status as strings.
 */
using System.Collections.Generic;

namespace WeiDian.Model.GoodsGuanLi
{
    /// <summary>
    /// vdian.item.list.get 的返回
    /// </summary>
    public class Back_Guanli
    {
        public ListResult result { get; set; }
        public ListStatus status { get; set; }

        public class ListResult
        {
            public List<Model_items> items { get; set; }
        }

        public class ListStatus
        {
            public string status_code { get; set; }
            public string status_reason { get; set; }
        }
    }
}
