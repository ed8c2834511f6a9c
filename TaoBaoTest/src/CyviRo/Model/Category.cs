/*
 * Models a category tree in which each node links to its parent and its children. getPath walks up
 * through ParentCategory and joins the titles with '|'.
 */
using System;
using System.Collections.Generic;

namespace CyviRo.Model
{
    /// <summary>
    /// 平台分类
    /// </summary>
    public class Category
    {
        public string ID;
        public string ParentID;
        public string Tilte;
        public string Range;
        public bool haveChildCate;

        public Category ParentCategory = null;
        public Category_List ChildCategory = new Category_List();

        /// <summary>
        /// For example, a node C whose parent is B, under root A, gives "A|B|C". A root node gives
        /// only its own title.
        /// </summary>
        public string getPath()
        {
            string path = Tilte;
            Category parentCate = ParentCategory;
            while (parentCate != null)
            {
                path = parentCate.Tilte + "|" + path;
                parentCate = parentCate.ParentCategory;
            }

            return path;
        }
    }

    public class Category_List : List<Category>
    {

    }
}
