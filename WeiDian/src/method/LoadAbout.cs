/*
 * Fetches product categories from remote APIs and flattens them into pipe-separated strings kept
 * in static lists. LoadCb asks the shop for its categories, fills listcb and DpFenlei_list, and
 * wraps listcb in a BindingSource keyed by position through getDic. DgCategory walks another
 * category tree recursively and appends leaf entries to listcb, numbered by the static counter j.
 * Get_WeiDian_AllFenLei, GetFenlei_child and JudgeYouChild walk the industry category tree into
 * list_All_fenlei, numbered by count_. Nothing in this class clears these lists or counters, so
 * repeated calls append again and keep counting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WeiDian.common;
using WeiDian.Model.WeiDian;
using WeiDian.authorize;
using Newtonsoft.Json;
using System.Windows.Forms;
using WeiDian.method;
using WeiDian.Model;
using WeiDian.Model.WeiDian_FenLei;
using System.Windows;
using System.IO;
using WeiDian.Model.WeiDian_ChildFenLei;

namespace WeiDian.method
{
    public class LoadAbout
    {
        /// <summary>
        /// 查询分类
        /// </summary>
        /// <returns></returns>
        public static BindingSource LoadCb()
        {
            string url = "https://api.vdian.com/api";
            // The form body carries two JSON values, param and public, and public holds the method
            // name and the stored access token.
            string body = "param={\"showNoCate\":\"0\"}&public={\"method\":\"weidian.cate.get.list\",\"access_token\":\""+Helper.GetValue("access_token")+"\",\"version\":\"1.0\"}";
            string returnJson = HttpHelper.HttpGet(url, body);
            WeiDianfenLei lists = JsonConvert.DeserializeObject<WeiDianfenLei>(returnJson);
            List<string> list = new List<string>();
            // The token is refreshed, but this call still holds the failed response; status_reason
            // is not empty, so the method returns null and the caller has to call again.
            if (lists.status.status_reason.Contains("access_token无效"))
            {
                authorize.authorize.refreshAccess_token();
            }
            if (string.IsNullOrEmpty(lists.status.status_reason))
            {
                try
                {
                    if (lists.result.Count > 0)
                    {
                        for (int i = 0; i < lists.result.Count; i++)
                        {
                            // Entry format is parent|name|id|position, where position is 1-based:
                            // the first category ends in "|1".
                            list.Add(lists.result[i].parent_cate_name + "|" +
                                lists.result[i].cate_name + "|" +
                                lists.result[i].cate_id + "|" + (i + 1));
                            
                            // DpFenlei_list gets name|id for each category and is appended to on
                            // every successful call.
                            DpFenlei_list.Add(lists.result[i].cate_name + "|" + lists.result[i].cate_id);
                        }
                    }
                    else
                    {
                        // A placeholder with id -1 stands in when the shop has no categories, so
                        // the bound list is never empty.
                        list.Add("请先添加商品分类" + "|-1");
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
            else
            {
                list.Add("请先添加商品分类" + "|-1");
                // Returns without replacing listcb, so a caller has to handle a null
                // BindingSource.
                return null;
            }
            // Replaces listcb outright, discarding anything DgCategory or an earlier call had
            // added.
            listcb = list;

            BindingSource b = new BindingSource();
            b.DataSource = getDic(list);

            return b;
        }
        /// <summary>
        /// 查询分类
        /// </summary>
        /// <param name="cat_id">父级id</param>
        /// <param name="cat_name">父级分类名</param>
        /// <param name="is_have_child">是否有子级 1-有 0-无</param>
        /// <param name="lastname">最后一级分类名</param>
        public static void DgCategory(string cat_id, string cat_name, int is_have_child, string lastname)
        {
            // Only nodes flagged 1 are expanded: their children are fetched and each child
            // recurses with its name appended to cat_name after "-".
            if (is_have_child == 1)
            {
                string url = "http://api.open.chuchujie.com/index.php/Api/Category/get";
                string body = "app_id=YOUR_APP_ID&access_token=" + Helper.GetValue("access_token") + "&cat_id=" + cat_id;
                string returnJson = HttpHelper.HttpGet(url, body);
                CategoryReturn Category = JsonConvert.DeserializeObject<CategoryReturn>(returnJson);//分类对象
                for (int i = 0; i < Category.data.child.Count; i++)
                {
                    DgCategory(Category.data.child[i].cat_id, cat_name + "-" + Category.data.child[i].cat_name, Category.data.child[i].is_have_child, Category.data.child[i].cat_name);
                }
            }
            else
            {
                // j is a static counter, so leaf numbering continues across separate calls.
                j = j + 1;
                List<string> list = cat_name.Split('-').ToList();
                // cat_name ends with the leaf's own name, so dropping the last segment leaves the
                // parent path. Example: "A-B-C" gives "A-B", and the entry is "A-B|C|id|j".
                list.RemoveAt(list.Count - 1);

                // Paths containing this marker are skipped, but j was already incremented, so the
                // numbering has gaps there.
                if (!String.Join("-", list.ToArray()).Contains("发布已关闭"))
                {
                    listcb.Add(String.Join("-", list.ToArray()) + "|" + lastname + "|" + cat_id + "|" + j);
                }
            }

        }
        /// <summary>
        /// 加载到字典
        /// </summary>
        /// <param name="lists"></param>
        /// <returns></returns>
        public static Dictionary<int, string> getDic(List<string> lists)
        {

            Dictionary<int, string> d = new Dictionary<int, string>();
            for (int i = 0; i < lists.Count; i++)
            {
                // Keys run 0 to n-1 and match the list positions.
                d.Add(i, lists[i]);
            }
            return d;
        }
        /// <summary>
        /// 查询分类(本地)
        /// </summary>
        /// <returns></returns>
        public static List<string> LoadCbLocal(string path)
        {
            List<string> list = new List<string>();
            // Each line of the file becomes one entry, read as UTF-8 and in file order.
            StreamReader file = new StreamReader(path, System.Text.Encoding.GetEncoding("utf-8"));
            int i = 0;
            string s;
            while ((s = file.ReadLine()) != null)
            {
                list.Add(s);
                i++;
            }
            file.Close();
            file.Dispose();
            return list;
        }

        /// <summary>
        /// 查询属性
        /// </summary>
        /// <param name="cat_id">商品分类</param>
        /// <returns></returns>
        public static getAttrModel LoadGoods_shuxing(string cat_id)
        {
            string url = "http://api.open.chuchujie.com/index.php/Api/Category/getAttr";
            string body = "app_id=YOUR_APP_ID&cat_id=" + cat_id + "&access_token=" + Helper.GetValue("access_token");
            string returnJson = HttpHelper.HttpGet(url, body);
            // The response is deserialized as is, with no status or token check.
            return JsonConvert.DeserializeObject<getAttrModel>(returnJson);
        }
        /// <summary>
        /// 获取微店分类 （单独请求）
        /// </summary>
        /// <returns></returns>
        public static List<string> Load_Goods_Dp_fenlei()
        {
            List<string> list = new List<string>();
            string url = "https://api.vdian.com/api";
            string body = "param={\"showNoCate\":\"0\"}&public={\"method\":\"weidian.cate.get.list\",\"access_token\":\"" + Helper.GetValue("access_token") + "\",\"version\":\"1.0\"}";
            string returnJson = HttpHelper.HttpGet(url, body);
            WeiDianfenLei lists = JsonConvert.DeserializeObject<WeiDianfenLei>(returnJson);

            // As in LoadCb, the token is refreshed, but this call returns an empty list; the
            // caller must call again.
            if (lists.status.status_reason.Contains("access_token无效"))
            {
                authorize.authorize.refreshAccess_token();
            }
            if (string.IsNullOrEmpty(lists.status.status_reason))
            {
                if (lists.result.Count > 0)
                {
                    for (int i = 0; i < lists.result.Count; i++)
                    {

                        list.Add(lists.result[i].cate_name + "|" + lists.result[i].cate_id);
                    }
                }
            }

            return list;
        }



        public static List<string> listcb = new List<string>();
        static int j = 0;
        public static List<string> DpFenlei_list = new List<string>();
        public static List<string> list_All_fenlei = new List<string>();


        /// <summary>
        /// 获取全部分类
        /// </summary>
        public static void Get_WeiDian_AllFenLei()
        {
            string url = "https://vap.gw.weidian.com/categorycenter-web/category/getindustry/1.0";

            string postData = "request={\"py\":true,\"type\":\"1\"}";

            string returnJson = HttpHelper.HttpGet(url, postData);

            AllFenlei infolist = JsonConvert.DeserializeObject<AllFenlei>(returnJson);

            // A null result, for example from an empty response, adds nothing.
            if (infolist != null)
            {
                if (infolist.result.Count > 0)
                {
                    for (int i = 0; i < infolist.result.Count; i++)
                    {
                        string p_name = "";//父级分类

                        // A second-level entry without childIdList is a leaf and is recorded
                        // directly; otherwise each listed child id is crawled.
                        for (int r = 0; r < infolist.result[i].childList.Count; r++)
                        {
                            if (infolist.result[i].childList[r].childIdList != null)
                            {
                                // This loop variable j is local and hides the static j field, so
                                // it does not disturb DgCategory's numbering.
                                for (int j = 0; j < infolist.result[i].childList[r].childIdList.Count; j++)
                                {
                                    // The prefix is the industry name and the first path element's
                                    // name, for example "Industry|Sub".
                                    p_name = infolist.result[i].name + @"|" + infolist.result[i].childList[r].path[0].name;

                                    GetFenlei_child(infolist.result[i].childList[r].childIdList[j], p_name);
                                }

                            }
                            else
                            {
                                count_ = count_ + 1;
                                // Leaf format is industry|child|id|count, with count_ giving the
                                // running number.
                                list_All_fenlei.Add(
                                         infolist.result[i].name + "|"
                                       + infolist.result[i].childList[r].name + "|"
                                       + infolist.result[i].childList[r].id + "|" + count_);
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// 爬去子分类
        /// </summary>
        public static void GetFenlei_child(string cateid, string parent_name)
        {
            string url_child = "https://vap.gw.weidian.com/categorycenter-web/category/getchild/1.0";

            string postData = "request={\"categoryId\":\"" + cateid + "\",\"py\":true,\"type\":\"1\"}";

            string BackChildJson = HttpHelper.HttpGet(url_child, postData);

            Child_Fenlei Child = JsonConvert.DeserializeObject<Child_Fenlei>(BackChildJson);

            if (Child != null)
            {
                if (Child.result.childList.Count > 0)
                {
                    for (int i = 0; i < Child.result.childList.Count; i++)
                    {
                        // Path so far plus the current category name and this child's name, all
                        // separated by "|".
                        string p_name_s = parent_name + "|" + Child.result.current.name + "|" + Child.result.childList[i].name;

                        //================三级分类是否存在四级分类
                        if (JudgeYouChild(Child.result.childList[i].id).Equals(true))
                        {
                            GetFenlei_child(Child.result.childList[i].id, p_name_s);
                        }
                        else
                        {

                            count_ = count_ + 1;
                            // Leaf format is path|id|count; the id is the child's, and its name is
                            // already the last path segment.
                            list_All_fenlei.Add(
                            p_name_s + "|"
                          + Child.result.childList[i].id+"|"+count_); continue;
                        }
                    }
                }
                else if (Child.result.childList.Count == 0)
                {
                    // A category with no children is recorded as its own leaf under parent_name,
                    // using the current node's name and id.
                    if (Child.result.current != null)
                    {
                        count_ = count_ + 1;
                        list_All_fenlei.Add(
                                  parent_name + "|"
                                + Child.result.current.name + "|"

                                + Child.result.current.id + "|" + count_);
                    }
                }
            }
        }




        /// <summary>
        /// 判断是否有子分类 True 有子分类
        /// </summary>
        /// <returns>cateid：分类ID</returns>

        public static bool JudgeYouChild(string cateid)
        {
            bool judge = false;

            string url_child = "https://vap.gw.weidian.com/categorycenter-web/category/getchild/1.0";

            string postData = "request={\"categoryId\":\"" + cateid + "\",\"py\":true,\"type\":\"1\"}";

            string BackChildJson = HttpHelper.HttpGet(url_child, postData);

            Child_Fenlei Child = JsonConvert.DeserializeObject<Child_Fenlei>(BackChildJson);

            // True only when the response lists at least one child.
            if (Child.result.childList.Count > 0)
            {
                judge = true;
            }

            return judge;


        }
        /// <summary>
        /// Shared by Get_WeiDian_AllFenLei and GetFenlei_child; it starts at 0, so the first entry
        /// in list_All_fenlei is numbered 1.
        /// </summary>
        static int count_ = 0; //总计数

      
    }


}
