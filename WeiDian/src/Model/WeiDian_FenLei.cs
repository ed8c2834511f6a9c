/*
 * Holds the industry category tree as nested plain property classes: result lists industries, each
 * industry lists child categories, and each child carries an id, a name, the ids of its own
 * children and a path of named nodes.
 */
using System.Collections.Generic;

namespace WeiDian.Model.WeiDian_FenLei
{
    /// <summary>
    /// 类目中心 getindustry 的返回（全部行业分类）
    /// </summary>
    public class AllFenlei
    {
        public List<Industry> result { get; set; }

        public class Industry
        {
            public string name { get; set; }
            public List<IndustryChild> childList { get; set; }
        }

        public class IndustryChild
        {
            public string id { get; set; }
            public string name { get; set; }
            /// <summary>
            /// Only the child ids are kept here, not nested objects, so deeper levels must be
            /// looked up by id.
            /// </summary>
            public List<string> childIdList { get; set; }
            public List<PathNode> path { get; set; }
        }

        public class PathNode
        {
            public string name { get; set; }
        }
    }
}
