/*
 * One listed item: its id, its name and its list of images, all filled by deserialization.
 */
using System.Collections.Generic;

namespace WeiDian.Model.GoodsGuanLi
{
    /// <summary>
    /// 店铺中的一个商品
    /// </summary>
    public class Model_items
    {
        public string itemid { get; set; }
        public string item_name { get; set; }
        public List<string> imgs { get; set; }
    }
}
