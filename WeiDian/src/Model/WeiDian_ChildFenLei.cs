/*
 * A child category reply: result.current holds the current node and result.childList its children.
 * Each Node has a string id and name.
 */
using System.Collections.Generic;

namespace WeiDian.Model.WeiDian_ChildFenLei
{
    /// <summary>
    /// 类目中心 getchild 的返回（子分类）
    /// </summary>
    public class Child_Fenlei
    {
        public ChildResult result { get; set; }

        public class ChildResult
        {
            public Node current { get; set; }
            public List<Node> childList { get; set; }
        }

        public class Node
        {
            public string id { get; set; }
            public string name { get; set; }
        }
    }
}
