/*
 * Carries one goods row with every field a string. Price and stock therefore arrive as text, and a
 * price may be a range such as "10-20", which Form1's batch edit splits on '-'. Form1.UpdateState
 * writes issue_state as "1" or "2" for success or failure, and issue_result as the goods id
 * returned by publishing.
 */
namespace WeiDian.Model
{
    /// <summary>
    /// 采集入库的商品（goods 表的一行）
    /// </summary>
    public class GoodsInfoModel
    {
        public string goods_titile { get; set; }
        public string goods_price { get; set; }
        public string goods_colour { get; set; }
        public string goods_size { get; set; }
        public string old_goods_url { get; set; }
        public string goods_tellof { get; set; }
        public string goods_h_no { get; set; }
        public string goods_id { get; set; }
        public string goods_sku { get; set; }
        public string goods_property { get; set; }
        public string goods_sku_map { get; set; }
        public string goods_detailed_map { get; set; }
        public string goods_master_map { get; set; }
        public string save_time { get; set; }
        public string total_kucun { get; set; }
        public string yunfei_moban_id { get; set; }
        public string yunfei_moban_name { get; set; }
        public string goods_fenlei_id { get; set; }
        public string goods_fenlei_name { get; set; }
        public string issue_state { get; set; }
        public string issue_result { get; set; }
    }
}
