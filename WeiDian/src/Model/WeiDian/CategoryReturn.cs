/*
 * A sub-category reply: data.child lists the child categories, each with a string id and name. The
 * is_have_child flag is an int, the only non-string field here.
 */
using System.Collections.Generic;

namespace WeiDian.Model.WeiDian
{
    /// <summary>
    /// Category/get 的返回（子分类）
    /// </summary>
    public class CategoryReturn
    {
        public CategoryData data { get; set; }

        public class CategoryData
        {
            public List<CategoryChild> child { get; set; }
        }

        public class CategoryChild
        {
            public string cat_id { get; set; }
            public string cat_name { get; set; }
            public int is_have_child { get; set; }
        }
    }
}
