/*
 * A shop category reply: result is a flat list where each category names its parent by text,
 * parent_cate_name, not by id. status carries a string code and reason.
 */
using System.Collections.Generic;

namespace WeiDian.Model.WeiDian
{
    /// <summary>
    /// weidian.cate.get.list 的返回（店铺分类）
    /// </summary>
    public class WeiDianfenLei
    {
        public List<Cate> result { get; set; }
        public CateStatus status { get; set; }

        public class Cate
        {
            public string cate_id { get; set; }
            public string cate_name { get; set; }
            public string parent_cate_name { get; set; }
        }

        public class CateStatus
        {
            public string status_code { get; set; }
            public string status_reason { get; set; }
        }
    }
}
