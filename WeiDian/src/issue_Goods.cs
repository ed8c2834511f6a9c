using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Web;

using WeiDian.common;
using System.Threading;
using System.Text.RegularExpressions;
using LitJson;
using System.IO;
using WeiDian.Model.WeiDian;
using System.Data;


namespace WeiDian
{
    /// <summary>
    /// The public fields id, dataBaseName, banjia_id, ht, ht_banjia and UpdateState are read here
    /// but never assigned by this class, so they need values before the form loads and before
    /// publishing starts; Load reads id, dataBaseName and banjia_id once to build the ListView
    /// rows.
    /// </summary>
    public class issue_Goods : Form
    {
        /// <summary>
        /// 商品主图数据
        /// </summary>
        List<string> listzhutu = new List<string>();
        /// <summary>
        /// 商品详情图
        /// </summary>
        List<string> listxiangqing = new List<string>();

        /// <summary>
        /// SKU图数据
        /// </summary>
        System.Collections.Generic.List<string> list_SKUTu = new System.Collections.Generic.List<string>();
        /// <summary>
        /// 商品描述正体图数据
        /// </summary>
        System.Collections.Generic.List<string> list_zhengTiTu = new System.Collections.Generic.List<string>();
        /// <summary>
        /// 商品描述细节图数据
        /// </summary>
        System.Collections.Generic.List<string> list_xiJieTu = new System.Collections.Generic.List<string>();
        /// <summary>
        /// 拼接手机详情图
        /// </summary>
        System.Collections.Generic.List<string> list_gongNengTu = new System.Collections.Generic.List<string>();

        /// <summary>
        /// 手机详情图已上传的图片
        /// </summary>
        System.Collections.Generic.List<string> list_ShoujiMiaoshu = new System.Collections.Generic.List<string>();

        /// <summary>
        /// 修改过发布成功状态添加到list中
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Hashtable> list_info = new System.Collections.Generic.List<System.Collections.Hashtable>();
        /// <summary>
        /// 商品id
        /// </summary>
        public string id = "";

        /// <summary>
        /// 版家的Id
        /// </summary>
        public string banjia_id = "";

        /// <summary>
        /// 产品库中Id所在的库名
        /// </summary>
        public string dataBaseName = "";

        /// <summary>
        /// 判断点击了停止按钮
        /// </summary>
        public string Th_state = "";

        /// <summary>
        /// Goods rows selected by banjia_id, filled once in Load; BanjiaFabu publishes them by
        /// position. On the id path it stays an empty table, so Load's row loop over it adds
        /// nothing there.
        /// </summary>
        System.Data.DataTable dt_banjia = new System.Data.DataTable();

        /// <summary>
        /// 产品库Id对应的下标
        /// </summary>
        public System.Collections.Hashtable ht = new System.Collections.Hashtable();

        /// <summary>
        /// 版家Id对应的下标
        /// </summary>
        public System.Collections.Hashtable ht_banjia = new System.Collections.Hashtable();

        public issue_Goods()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts one publish run. The worker turns btn_fabu back on when a run ends (or the stop
        /// handler does), and that is what lets the user click again.
        /// </summary>
        private void btn_fabu_Click(object sender, EventArgs e)
        {
            //上次的发布线程还没停下时不再开线程，免得两个线程同用图片集合和控件
            if (trd != null && trd.IsAlive)
            {
                txt_ShowInfo.AppendText("正在停止，请等待...\r\n");
                return;
            }
            // Clearing Th_state matters: a "1" left by an earlier stop would make the new worker
            // return at its first check, before anything is posted.
            Th_state = "";
            // Disabled so the button cannot start a second run while the worker is busy;
            // TheadIssue and BanjiaFabu enable it again through JieMian when they finish.
            btn_fabu.Enabled = false;
            this.txt_ShowInfo.Text = "";
            txt_ShowInfo.AppendText("正在发布，请等待...\r\n");
            DoThread();
        }

        /// <summary>
        /// Signatures of txtshow and txtshow1; BeginInvoke takes a Delegate plus an object array,
        /// so the argument lists must match these exactly or the call fails at run time.
        /// </summary>
        private delegate void MyDelegate(int s, int total, string type_name);
        private delegate void MyDelegate1(int s,int total,string type_name,string url);

        /// <summary>
        /// Posts one progress line to the log from the worker thread. An empty url means the image
        /// went up: Run(2, 5, "主图", "") writes "[HH:mm:ss] 正在上传主图2/5". A non-empty url writes the
        /// same counter plus the URL as not found. BeginInvoke queues the call and returns at once,
        /// so the worker never waits for the log.
        /// </summary>
        private void Run(int s, int total, string type_name,string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                MyDelegate ts = new MyDelegate(txtshow);
                // BeginInvoke needs a window handle; before the handle exists, or after it has
                // been destroyed when the form closes, the line is dropped instead of throwing
                // InvalidOperationException.
                if (this.txt_ShowInfo.IsHandleCreated)
                    this.txt_ShowInfo.BeginInvoke(ts, new object[] { s, total, type_name });
            }
            else
            {
                MyDelegate1 ts = new MyDelegate1(txtshow1);
                if (this.txt_ShowInfo.IsHandleCreated)
                    this.txt_ShowInfo.BeginInvoke(ts, new object[] { s, total, type_name, url });
            }
            
        }

        /// <summary>
        /// Runs on the UI thread through Run; it appends rather than replaces, so the log grows
        /// until common_fabu clears it at the start of the next item.
        /// </summary>
        private void txtshow(int s, int total, string type_name)
        {


            // The time is taken when the UI thread runs the queued call, not when the upload
            // finished; the two can differ when the UI thread is busy.
            string dqtime = "[" + DateTime.Now.ToString("HH:mm:ss") + "]";

            this.txt_ShowInfo.AppendText(dqtime + " 正在上传" + type_name + s + "/" + total + "\r\n");

        }

        /// <summary>
        /// Failure form of txtshow: same counter, plus the URL that could not be used, so the user
        /// can see which image was left out.
        /// </summary>
        private void txtshow1(int s, int total, string type_name,string url)
        {


            string dqtime = "[" + DateTime.Now.ToString("HH:mm:ss") + "]";

            this.txt_ShowInfo.AppendText(dqtime +" 正在上传" +type_name+s + "/" + total + "失败："+url+"未找到\r\n");

        }

        /// <summary>
        /// 发布线程里改控件、弹提示：交给界面线程执行（见 Helper.JieMian）
        /// </summary>
        private void JieMian(MethodInvoker m)
        {
            Helper.JieMian(this, m);
        }


        public delegate string Delegate_GetShuxing();

        public Delegate_GetShuxing GetShuxing;

        /// <summary>
        /// Worker of the current or last run; btn_fabu_Click reads IsAlive on it to refuse a new
        /// run while an earlier one is still winding down after a stop.
        /// </summary>
        System.Threading.Thread trd;

        /// <summary>
        /// Creates a fresh thread for every run and stores it in trd, replacing the reference to
        /// any earlier, finished worker.
        /// </summary>
        private void DoThread()
        {
            trd = new System.Threading.Thread(new System.Threading.ThreadStart(() => TheadIssue()));//采集线程
            trd.IsBackground = true;//关闭窗体，结束线程;
            trd.Start();
        }

        /// <summary>
        /// 线程执行发布
        /// </summary>
        private void TheadIssue()
        {
            //判断是否是从版家页面传过来只要有参数即为版家发布
            if (!string.IsNullOrEmpty(banjia_id))
            {
                // Chooses one of three paths: a non-empty banjia_id goes to BanjiaFabu and id is
                // ignored; an id and a dataBaseName that both hold commas are published as a
                // batch; anything else is treated as one id in one database. Every path reads its
                // ids from these fields, not from the ListView rows.
                BanjiaFabu();
                return;
            }

            // Both strings must hold commas: id "3,8" with dataBaseName "a.db" has no comma in the
            // name, so it falls to the single-id branch with the whole "3,8" as the id.
            if (id.Contains(",") && dataBaseName.Contains(","))
            {
                // The two arrays are paired by position, so dataBaseName needs at least as many
                // entries as id; with fewer, db_arr[i] throws IndexOutOfRangeException inside the
                // loop.
                string[] ids_arr = id.Split(',');
                string[] db_arr = dataBaseName.Split(',');
                if (Helper.GetValue("cb_Suiji") == "1")
                {
                    //Id和库名按同一个打乱的次序取，db_arr[i]仍是ids_arr[i]所在的库
                    int[] order = Helper.RandomSort<int>(Enumerable.Range(0, ids_arr.Length).ToArray());
                    // For example, ids ["a","b","c"] with order [2,0,1] become ["c","a","b"], and
                    // db_arr is reordered by the same order so each id keeps its database.
                    ids_arr = order.Select(k => ids_arr[k]).ToArray();
                    db_arr = order.Select(k => db_arr[k]).ToArray();
                }

                // Counts ids that judgeFabuState reports as published after their turn, including
                // ids skipped because they were already published; it decides whether the
                // completion message appears.
                int fabuCnt = 0;

                // The loop does not read Th_state itself; after a stop every remaining id still
                // reaches common_fabu, which returns at its first Th_state check, and
                // judgeFabuState is still asked about each id.
                for (int i = 0; i < ids_arr.Length; i++)
                {


                    // With cbZaiciFaBu set to "1" every id is published again whatever its stored
                    // state; otherwise judgeFabuState is asked first and ids it reports as
                    // published are skipped.
                    if (Helper.GetValue("cbZaiciFaBu") == "1")
                    {
                        // The value found in ht for the id is handed on as weizhi to UpdateState;
                        // an id missing from ht yields null, which Convert.ToInt32 turns into 0.
                        fabu(ids_arr[i], db_arr[i], Convert.ToInt32(ht[ids_arr[i]]), i);
                        if (Helper.judgeFabuState(ids_arr[i], db_arr[i]))
                        {
                            fabuCnt++;
                        }
                    }
                    else
                    {
                        // The stored state is asked before and again after publishing, because
                        // common_fabu returns nothing and the count relies only on what
                        // judgeFabuState reports afterwards.
                        if (!Helper.judgeFabuState(ids_arr[i], db_arr[i]))
                        {
                            fabu(ids_arr[i], db_arr[i], Convert.ToInt32(ht[ids_arr[i]]), i);
                            if (Helper.judgeFabuState(ids_arr[i], db_arr[i]))
                            {
                                fabuCnt++;
                            }

                        }
                        else
                        {
                            // In random order, i is the shuffled position, so the row is looked up by
                            // id, as common_fabu does.
                            JieMian(delegate { lv_fabuGoods.Items[Helper.GetValue("cb_Suiji") == "1" ? GetIndex_lv(ids_arr[i]) : i].SubItems[2].Text = "已发布，不再进行发布！"; });
                            fabuCnt++;
                        }
                    }


                }

                // Shown only when every id counted, so one failed item, or one stopped before
                // posting, suppresses it. The setting is read again here, so a checkbox changed
                // during the run takes effect.
                if (Helper.GetValue("cb_HaveTishi") == "1" && fabuCnt == ids_arr.Length)
                {
                    JieMian(delegate { System.Windows.Forms.MessageBox.Show("全部发布完成！"); });
                }

                // Runs after the loop whether items failed or the run was stopped.
                JieMian(delegate { btn_fabu.Enabled = true; });
            }
            else
            {
                // Single-id branch: i is passed as 0 because Load builds exactly one ListView row
                // for a lone id with a lone database name.
                int FabuCount = 0;
#region 老版发布方式
                /********有Id参数则为非多选发布***********/
                if (Helper.GetValue("cbZaiciFaBu") == "1")
                {
                    fabu(id, dataBaseName, Convert.ToInt32(ht[id]), 0);
                }
                else
                {
                    if (!Helper.judgeFabuState(id, dataBaseName))
                    {
                        fabu(id, dataBaseName, Convert.ToInt32(ht[id]), 0);
                        if (Helper.judgeFabuState(id, dataBaseName))
                        {
                            FabuCount++;
                        }
                        // FabuCount can only be 0 or 1 here, so the message appears only when this
                        // one goods row now reads as published.
                        if (Helper.GetValue("cb_HaveTishi") == "1" && FabuCount == 1)
                        {
                            JieMian(delegate { System.Windows.Forms.MessageBox.Show("全部发布完成！"); });
                        }
                        JieMian(delegate { btn_fabu.Enabled = true; });
                    }
                    else
                    {
                        // Already published: the only row is marked and nothing is posted.
                        JieMian(delegate { lv_fabuGoods.Items[0].SubItems[2].Text = "已发布，不再进行发布！"; });
                        FabuCount++;
                    }
                }
#endregion
            }

        }


        

        /// <summary>
        /// 填充图片集合（主图/详情图）
        /// </summary>
        /// <param name="img_str"></param>
        /// <param name="type_name"></param>
        private void Fill_imglist(string img_str, string type_name)
        {
            // Splits img_str on the *M*-*FG2* separator with Helper.splitSpecial and appends the
            // pieces to the list chosen by type_name. It never clears a list, so callers clear
            // first or the lists keep growing from item to item; an unknown type_name adds
            // nothing.
            string[] imgs = Helper.splitSpecial(img_str, "*M*-*FG2*", true);
            switch (type_name)
            {
                case "主图":
                    foreach (string s in imgs)
                    {
                        listzhutu.Add(s);
                    }
                    break;
                case "详情图":
                    // Detail images are capped at 99: a column with 120 entries keeps the first 99
                    // and drops the other 21 without any log line.
                    imgs = imgs.ToList().Take(99).ToArray();
                    foreach (string s in imgs)
                    {
                        listxiangqing.Add(s);
                    }
                    break;
                case "SKU图":
                    foreach (string s in imgs)
                    {
                        list_SKUTu.Add(s);
                    }
                    break;
                case "整体图":
                    foreach (string s in imgs)
                    {
                        list_zhengTiTu.Add(s);
                    }
                    break;
                case "细节图":
                    foreach (string s in imgs)
                    {
                        list_xiJieTu.Add(s);
                    }
                    break;
                case "功能图":
                    foreach (string s in imgs)
                    {
                        list_gongNengTu.Add(s);
                    }
                    break;
                default:
                    break;
            }
        }

        private void btn_StopFabu_Click(object sender, EventArgs e)
        {
            txt_ShowInfo.AppendText("正在停止，请等待...\r\n");
            // Stop only sets a flag. Work stops at the next check in the loops, so "stopped" is
            // logged before the worker has stopped. The publish button is enabled at once; a
            // click on it starts a new run only once the first has finished.
            Th_state = "1";
            
            txt_ShowInfo.AppendText("已停止发布\r\n");
            //设置可用
            btn_fabu.Enabled = true;
        }

        /// <summary>
        /// Runs once when the form loads: restores the checkboxes, shares Form1's image lists, adds
        /// one ListView row per goods row to publish, taken from banjia_id or from the paired id
        /// and dataBaseName lists, and may start publishing at once.
        /// </summary>
        private void issue_Goods_Load(object sender, EventArgs e)
        {
            // Setting Checked raises CheckedChanged, so each restored box is written back through
            // saveState; with GlobalParams.softtype "1", cb_KuaiSuUp and cb_Suiji are unchecked
            // again straight away and stored as "0".
            LoadGoods_gongneng();
            lv_fabuGoods.Items.Clear();
            // These assignments share the List objects with Form1 instead of copying them, so the
            // Clear and Add calls in common_fabu and Fill_imglist change Form1's lists as well.
            listzhutu = Form1.list_ZhuTu;

            listxiangqing = Form1.list_XiangQingTu;

            list_SKUTu = Form1.list_SKUTu;

            list_zhengTiTu = Form1.list_zhengTiTu;

            list_xiJieTu = Form1.list_xiJieTu;

            list_gongNengTu = Form1.list_gongNengTu;
            //版加发布
            if (!string.IsNullOrEmpty(banjia_id))
            {
                // SafeIdList keeps only numeric ids. With no ORDER BY, SQLite returns the matching
                // rows in its own order, not the order of banjia_id, so row i of dt_banjia need
                // not be the i-th id.
                string sql = "select * from goods where id in("+SafeIdList(banjia_id)+")";
                // A set dataBaseName chooses the database file; otherwise SQLiteHelper.QueryData
                // is called without one.
                if (!String.IsNullOrEmpty(dataBaseName))
                {
                    dt_banjia = WeiDian.common.SQLiteHelper.QueryData(sql,dataBaseName);
                }
                else
                {
                    dt_banjia = WeiDian.common.SQLiteHelper.QueryData(sql);
                }
                
            }
            //处理多选发布listview加载
            if (dt_banjia.Rows.Count > 0)
            {
                // One ListView row per goods row in table order; the number column counts from 1.
                for (int i = 0; i < dt_banjia.Rows.Count; i++)
                {
                    ListViewItem lvi = new ListViewItem();
                    lvi.Text = (i + 1).ToString();
                    lvi.SubItems.Add(dt_banjia.Rows[i]["goods_titile"].ToString());//标题
                    lvi.SubItems.Add("");
                    // Tag holds "id|database", which GetIndex_lv and the context menu handlers
                    // split on '|'. The database part here is the dataBaseName setting read
                    // through Helper.GetValue, not the dataBaseName field.
                    lvi.Tag = dt_banjia.Rows[i]["id"].ToString() + "|" + WeiDian.common.Helper.GetValue("dataBaseName");
                    lv_fabuGoods.Items.Add(lvi);
                }
            }      

            if (!string.IsNullOrEmpty(id))
            {
                List<string> ids_arr = new List<string>();
                List<string> db_arr = new List<string>();

                //这里的id指的是产品库中的Id

                if (id.Contains(","))
                {
                    // Ids and database names are split separately and paired by position below; a
                    // lone value becomes a one-element list so both cases share one loop.
                    ids_arr = id.Split(',').ToList();
                    
                }
                else 
                {
                    ids_arr.Add(id);
                }

                if (dataBaseName.Contains(","))
                {
                    db_arr = dataBaseName.Split(',').ToList();
                }
                else
                {
                    db_arr.Add(dataBaseName);

                }
                DataTable dt = new DataTable();

                // Rows are built only when the two lists have the same length; otherwise this path
                // adds no rows at all.
                if (ids_arr.Count == db_arr.Count)
                {
                    for (int i = 0; i < ids_arr.Count; i++)
                    {
                        string sql = "select * from goods where id in(" + SafeIdList(ids_arr[i]) + ")";
                        // A database entry may carry extra text after the dash character '—'; only
                        // the part before it is the path, so "a.db—note" opens "a.db". fabu strips
                        // names the same way.
                        string db_path = db_arr[i].Split('—')[0];
                        dt = WeiDian.common.SQLiteHelper.QueryData(sql, db_path);
                        //处理多选发布listview加载
                        ListViewItem lvi = new ListViewItem();
                        lvi.Text = (i + 1).ToString();
                        // An id no longer in its database still takes a row (with an empty title),
                        // so the rows keep the order of the ids.
                        lvi.SubItems.Add(dt.Rows.Count > 0 ? dt.Rows[0]["goods_titile"].ToString() : "");//标题
                        lvi.SubItems.Add("");
                        // When the id is no longer in its database the Tag still carries the id
                        // from the list, so GetIndex_lv can find the row by id.
                        lvi.Tag = (dt.Rows.Count > 0 ? dt.Rows[0]["id"].ToString() : ids_arr[i]) + "|" + db_path;
                        lv_fabuGoods.Items.Add(lvi);
                    }
                }

            }
            /***********版加发布立马运行一次**********/
            if (GlobalParams.isBanjiaFabu == 1)
            {
                // Same preparation as btn_fabu_Click, without the trd check, since this form has
                // not started a worker before Load.
                Th_state = "";
                btn_fabu.Enabled = false;
                this.txt_ShowInfo.Text = "";
                txt_ShowInfo.AppendText("正在发布，请等待...\r\n");
                // 窗口建好后再开线程：Mono 在建窗口句柄时就触发 Load，那时发布线程的 Invoke 会直接在线程上改控件
                BeginInvoke(new MethodInvoker(DoThread));
            }
        }

        /// <summary>
        /// 只保留数字Id，防止拼接到SQL中
        /// </summary>
        /// <param name="ids">逗号分隔的Id</param>
        /// <returns></returns>
        private static string SafeIdList(string ids)
        {
            // Rebuilds a comma list from numbers only: each piece that parses as a long is written
            // back with long.ToString and any other piece is dropped, so no other text reaches the
            // SQL. Null or empty input gives an empty string.
            List<string> list = new List<string>();
            if (!string.IsNullOrEmpty(ids))
            {
                foreach (string s in ids.Split(','))
                {
                    long n;
                    // long.TryParse with its default styles accepts surrounding spaces and a sign,
                    // so "12, +7,ab,-3" becomes "12,7,-3".
                    if (long.TryParse(s, out n))
                    {
                        list.Add(n.ToString());
                    }
                }
            }
            return string.Join(",", list.ToArray());
        }

        /// <summary>
        /// 文字转为带引号的JSON字符串；和号、百分号、加号也写成 \u 转义，在表单正文里不会被拆开或还原
        /// </summary>
        private static string JsonStr(string str)
        {
            return JsonConvert.ToString(str).Replace("&", "\\u0026").Replace("%", "\\u0025").Replace("+", "\\u002b");
        }

        /// <summary>
        /// 开始发布的通用方法
        /// </summary>
        /// <param name="dtrow">数据库找到的一行数据</param>
        /// <param name="db_Name">数据库名字</param>
        /// <param name="weizhi">产品库数据在productdata中的下标，用来修改已发布的状态</param>
        /// <param name="i">执行的次数</param>
        private void common_fabu(DataRow dtrow,string db_Name,int weizhi,int i)
        {
            // Publishes one goods row: fills the image lists from the row, uploads main and detail
            // images, builds SKU entries, assembles the param JSON, posts it and records the
            // outcome. Every exception inside lands in the catch at the end, which shows the
            // message; an exception before UpdateState leaves the stored state and the status cell
            // as they were.
            try
            {
                // A null row, as fabu passes for an id that is gone, does nothing at all: no log
                // line and no status text.
                if (dtrow != null)
                {
                    // The log is cleared per item, so it only ever shows the current item's
                    // progress.
                    JieMian(delegate { txt_ShowInfo.Clear(); });
                    //清除图片集合防止商品一个一个发布列表中图片越叠越多
                    listzhutu.Clear();
                    listxiangqing.Clear();
                    list_SKUTu.Clear();
                    #region 图片集合填充
                    // Main and detail images come from the goods_master_map and goods_detailed_map
                    // columns; SKU images come from Helper.Get_skuTu on goods_colour, joined back
                    // with the *M*-*FG2* separator so Fill_imglist can split them like the other
                    // columns.
                    this.Fill_imglist(dtrow["goods_master_map"].ToString(), "主图");

                    this.Fill_imglist(dtrow["goods_detailed_map"].ToString(), "详情图");
                    //处理主页列表的商品图替换SKU50地址为350地址
                    this.Fill_imglist(string.Join("*M*-*FG2*", Helper.Get_skuTu(dtrow["goods_colour"].ToString())), "SKU图");
                    #endregion
                    //处理标题
                    string title = Helper.Split_strByMaxXianZhi(dtrow["goods_titile"].ToString(), 1, 60);
                    //判断是否在标题后加货号
                    if (Helper.GetValue("cb_HHBiaoti") == "1")
                    {
                        // With cb_HHBiaoti on, goods_h_no is appended directly, with no space,
                        // after the title has passed through Helper.Split_strByMaxXianZhi.
                        title += dtrow["goods_h_no"].ToString();
                    }
                    string title_post_str = "\"title\":\"" + title + "\"";
                    //处理描述
                    string miaoshu = Helper.Split_strByMaxXianZhi(dtrow["goods_tellof"].ToString(), 1, 500);
                    // An empty description falls back to the title with &, 【, 】, CR and LF
                    // removed; the goods_h_no suffix below is then added to that text as well.
                    if (string.IsNullOrEmpty(miaoshu))
                    {
                        miaoshu = title.Replace("&", "").Replace("【", "").Replace("】", "").Replace("\r", "").Replace("\n", "");
                    }
                    //判断是否在描述后加货号
                    if (Helper.GetValue("cb_HHMiaoShu") == "1")
                    {
                        miaoshu += dtrow["goods_h_no"].ToString();
                    }
                    //存储上传成功的图片路径
                    List<string> img_uri_list = new List<string>();
                    //存储详情图上传成功的路径
                    List<string> img_uri_xq_list = new List<string>();
                    //存储图片名称
                    List<string> img_name_list = new List<string>();

                    StringBuilder item_detail = new StringBuilder();
                    string sm_open = "";


                    // Main images are uploaded in list order. A failed upload (empty result) is
                    // logged with its URL and left out of bigImgs and titles, so the images after
                    // it move up one place.
                    if (listzhutu.Count > 0)
                    {
                        int idx = 1;
                        foreach (string url in listzhutu)
                        {
                            // Read again for every image, so a change to the checkbox during an
                            // item affects the next upload. An empty setting means 0; otherwise
                            // the stored "0" or "1" is converted.
                            sm_open = Helper.GetValue("cb_KuaiSuUp");
                            int our_sm_open = 0;
                            if (string.IsNullOrEmpty(sm_open))
                            {
                                our_sm_open = 0;
                            }
                            else
                            {
                                our_sm_open = Convert.ToInt32(sm_open);
                            }
                            // The upload result decides the branch: an empty string is a failure,
                            // anything else is taken as the uploaded image's URL.
                            if (string.IsNullOrEmpty(WeiDianHelper.Img_up_weidian(url, "主图" + idx.ToString() + ".jpg", our_sm_open)))
                            {
                                // A stop is only seen after the current upload returns; returning
                                // here posts nothing, writes no state and leaves the row's status
                                // cell as it was.
                                if (Th_state == "1")
                                {
                                    return;
                                }
                                Run(idx, listzhutu.Count, "主图", url);
                            }
                            else
                            {
                                if (Th_state == "1")
                                {
                                    return;
                                }
                                img_uri_list.Add(WeiDianHelper.Img_up_weidian(url, "主图" + idx.ToString() + ".jpg", our_sm_open));
                                // Names follow the image's place in listzhutu, not in
                                // img_uri_list: if image 2 of 3 fails, titles holds 主图1 and 主图3.
                                img_name_list.Add("主图" + idx.ToString());
                                Run(idx, listzhutu.Count, "主图", "");
                            }
                            
                            

                           
                            idx++;
                        }
                    }


                    // sm_open still holds the value read in the main-image loop; when listzhutu is
                    // empty it stays "" and every detail image goes up with 0.
                    if (listxiangqing.Count > 0)
                    {
                        int idx_xq = 1;
                        int our_sm_open = 0;
                        if (string.IsNullOrEmpty(sm_open))
                        {
                            our_sm_open = 0;
                        }
                        else
                        {
                            our_sm_open = Convert.ToInt32(sm_open);
                        }
                        // Each result goes into img_uri_xq_list and becomes one type-2 image entry
                        // of item_detail_list, in the same order as listxiangqing.
                        foreach (string url in listxiangqing)
                        {

                            if (string.IsNullOrEmpty(WeiDianHelper.Img_up_weidian(url, "详情图" + idx_xq.ToString() + ".jpg", our_sm_open)))
                            {
                                if (Th_state == "1")
                                {
                                    return;
                                }
                                img_uri_xq_list.Add(WeiDianHelper.Img_up_weidian(url, "详情图" + idx_xq.ToString() + ".jpg", our_sm_open));
                                Run(idx_xq, listxiangqing.Count, "详情图", url);
                            }
                            else
                            {
                                if (Th_state == "1")
                                {
                                    return;
                                }
                                img_uri_xq_list.Add(WeiDianHelper.Img_up_weidian(url, "详情图" + idx_xq.ToString() + ".jpg", our_sm_open));
                                Run(idx_xq, listxiangqing.Count, "详情图", "");
                            }
                            idx_xq++;
                        }
                    }

                    //处理SKU数据
                    List<string> SKU_arr = Handle_sku_Weidian(dtrow["goods_colour"].ToString(), dtrow["goods_size"].ToString(), dtrow["goods_sku"].ToString());
                    StringBuilder sku_str = new StringBuilder();
                    
                    if (SKU_arr.Count > 0)
                    {
                        sku_str.Append("[");
                        for (int j = 0; j < SKU_arr.Count; j++)
                        {
                            if (Th_state == "1")
                            {
                                return;
                            }
                            // Fields used from an entry: 1 colour, 2 size, 3 image, 4 price and 6
                            // stock.
                            string[] arrs = Helper.splitSpecial(SKU_arr[j], Helper.split_str2, true);
                            // Stock and price go in as bare JSON numbers, so those fields must
                            // hold numeric text such as 5 and 39.9.
                            sku_str.Append("{\"stock\":" + arrs[6] + ",");
                            sku_str.Append("\"price\":" + arrs[4] + ",");
                            // The SKU title is colour and size joined by a comma and escaped by
                            // JsonStr: 红 and XL give "红,XL"; a colour-only entry keeps its --
                            // placeholder, giving "红,--".
                            sku_str.Append("\"title\":" + JsonStr(arrs[1] + "," + arrs[2]) + ",");
                            int our_sm_open = 0;
                            if (string.IsNullOrEmpty(sm_open))
                            {
                                our_sm_open = 0;
                            }
                            else
                            {
                                our_sm_open = Convert.ToInt32(sm_open);
                            }
                            // The values "--", "" and "0" mean the SKU has no image of its own.
                            // Otherwise the s60x76 and s40x40 size tokens in its URL are replaced
                            // with s350x350 before upload.
                            if (arrs[3] != "--" && !string.IsNullOrEmpty(arrs[3]) && arrs[3] != "0")
                            {
                               
                                    string sku_img = arrs[3].Replace("s60x76", "s350x350").Replace("s40x40", "s350x350");
                                    string sku_img_url = WeiDianHelper.Img_up_weidian(sku_img, "SKU图" + (j + 1).ToString() + ".jpg", our_sm_open);
                                    Run(j + 1, SKU_arr.Count, "SKU图", "");
                                    // The last entry is closed without a comma; the TrimEnd after
                                    // the loop would remove one anyway.
                                    if (j == SKU_arr.Count - 1)
                                    {
                                        sku_str.Append("\"img\":\"" + HttpUtility.UrlEncode(sku_img_url) + "\"}");
                                    }
                                    else
                                    {
                                        sku_str.Append("\"img\":\"" + HttpUtility.UrlEncode(sku_img_url) + "\"},");
                                    }
                               
                            }
                            else
                            {
                                // A SKU without its own image uses the first uploaded main image
                                // and uploads it again under the SKU's name. If no main image was
                                // uploaded, img_uri_list[0] throws, the outer catch shows the
                                // message and nothing is posted.
                                string sku_img = img_uri_list[0];
                                string sku_img_url = WeiDianHelper.Img_up_weidian(sku_img, "SKU图" + (j + 1).ToString() + ".jpg", our_sm_open);
                                Run(j + 1, SKU_arr.Count, "SKU图", "");
                                if (j == SKU_arr.Count - 1)
                                {
                                    sku_str.Append("\"img\":\"" + HttpUtility.UrlEncode(sku_img_url) + "\"}");
                                }
                                else
                                {
                                    sku_str.Append("\"img\":\"" + HttpUtility.UrlEncode(sku_img_url) + "\"},");
                                }
                            }

                          
                        }
                        string skuStr = sku_str.ToString().TrimEnd(',');
                        sku_str = new StringBuilder(skuStr);
                        sku_str.Append("]");
                    }

                    // item_detail_list is a JSON array: the description as a type-1 text entry,
                    // then one type-2 entry per detail image labelled 详情图1, 详情图2 and so on.
                    item_detail.Append("[");
                    item_detail.Append("{\"type\":1,\"text\":" + JsonStr(miaoshu) + "},");
                    for (int j = 0; j < img_uri_xq_list.Count; j++)
                    {
                        if (j == 0)
                        {
                            item_detail.Append("{\"type\":2,\"url\":\"" + HttpUtility.UrlEncode(img_uri_xq_list[j]) + "\",\"text\":\"详情图" + (j+1).ToString() + "\"}");
                        }
                        else
                        {
                            item_detail.Append(",{\"type\":2,\"url\":\"" + HttpUtility.UrlEncode(img_uri_xq_list[j]) + "\",\"text\":\"详情图" +  (j+1).ToString() + "\"}");
                        }
                        
                    }
                    // Trim(',') only matters when there are no images: "[{...}," becomes "[{...}"
                    // before the closing bracket is added.
                    item_detail = new StringBuilder(item_detail.ToString().Trim(','));
                    item_detail.Append("]");

                    // bigImgs is a JSON array of URL-encoded image URLs; with none it stays "["
                    // and becomes "[]".
                    string bigImgs_str = "[";
                    if (img_uri_list.Count > 0)
                    {
                        //对写值进行注入防范

                        foreach (string s in img_uri_list)
                        {
                            bigImgs_str += "\"" + HttpUtility.UrlEncode(s) + "\",";
                        }
                    }
                    bigImgs_str = bigImgs_str.TrimEnd(',') + "]";

                    // The names are fixed 主图n strings, so they go in without escaping.
                    string titles_str = "[";
                    if (img_name_list.Count > 0)
                    {
                        foreach (string s in img_name_list)
                        {
                            titles_str += "\"" + s + "\",";
                        }
                    }
                    titles_str = titles_str.TrimEnd(',') + "]";

                    string cate_id = dtrow["goods_fenlei_id"].ToString();
                    // Each value is a finished JSON fragment that is written as is after its key:
                    // numbers and arrays raw, text already quoted by JsonStr, so values added here
                    // must not be quoted again.
                    Dictionary<string, string> dic_param = new Dictionary<string, string>();
                    dic_param.Add("remote_free_delivery", "1");
                    //文字一律经 JsonStr 转成JSON字符串
                    dic_param.Add("item_comment", JsonStr(miaoshu));
                    
                    dic_param.Add("merchant_code", JsonStr(dtrow["goods_h_no"].ToString()));
                    // cb_Shangjia set to "1" sends status 2, which the success text reports as
                    // 下架入库; otherwise status 1, reported as 上架.
                    if (Helper.GetValue("cb_Shangjia") == "1")
                    {
                        dic_param.Add("status", "2");
                    }
                    else
                    {
                        dic_param.Add("status", "1");
                    }
                    // A price range keeps its lower bound: "39-59" becomes "39". The value goes in
                    // as a bare JSON number.
                    string pri = dtrow["goods_price"].ToString();
                    if (pri.Contains("-"))
                    {
                        pri = pri.Split('-')[0];
                    }
                    dic_param.Add("bigImgs", bigImgs_str);
                    dic_param.Add("titles", titles_str);
                    dic_param.Add("stock", dtrow["total_kucun"].ToString());
                    dic_param.Add("free_delivery", "0");
                    dic_param.Add("item_detail_list", item_detail.ToString());
                    dic_param.Add("sku", sku_str.ToString());
                    dic_param.Add("item_name", JsonStr(title.Replace("&", "").Replace("【", "").Replace("】", "").Replace("\r", "").Replace("\n", "")));
                    dic_param.Add("price", pri);
                    dic_param.Add("cate_id", cate_id);

                    // The body is form data with two fields, param and public, each a JSON object,
                    // and it is not URL-encoded as a whole; that is why text passes through
                    // JsonStr and URLs through UrlEncode before they get here. It reads like
                    // param={"remote_free_delivery":1,...,"cate_id":12}.
                    string post_str = "param={";
                    foreach (string s in dic_param.Keys)
                    {
                        post_str += "\"" + s + "\":" + dic_param[s] + ",";
                    }
                    post_str = post_str.TrimEnd(',') + "}";
                    // access_token and app_id are read from the settings for every post and
                    // inserted without escaping.
                    post_str += "&public={\"access_token\":\"" + Helper.GetValue("access_token") + "\",\"version\":\"1.4\",\"method\":\"vdian.item.add\",\"format\":\"json\",\"auth_userid\":\"" + Helper.GetValue("app_id") + "\"}";
                    //这里是post请求
                    string result_str = common.HttpHelper.HttpPost("https://api.vdian.com/api", post_str);
                    // A reply that does not deserialize, or that has no status object, throws here
                    // or on the next line; the outer catch shows the message and neither
                    // UpdateState nor the status cell is touched.
                    var fabu_back = JsonConvert.DeserializeObject<WeiDian_Fabu_Back>(result_str);
                    int status_code = fabu_back.status.status_code;
                    string status_reason = fabu_back.status.status_reason;

                    // item_id is read before the status is checked; an error reply without a result
                    // object gives null, and the status below reports the failure.
                    string item_id = fabu_back.result?.result?.item_id;//发布成功后得到的ID,设置自己的分类用
                    string Dian_catid = dtrow["dianpu_fenlei_id"].ToString();

                    if (!string.IsNullOrEmpty(Dian_catid))
                    {
                        Helper.WeiDidian_SheZhiFenLei(item_id, Dian_catid);
                    }
                    int index = -1;
                    // GetIndex_lv reads the ListView, so it runs through JieMian; index stays -1
                    // when no row's Tag carries this id.
                    JieMian(delegate { index = GetIndex_lv(dtrow["id"].ToString()); });
                    // Success needs both status_code 0 and an empty status_reason. UpdateState
                    // then stores "1" with item_id, and HandelBaseName supplies the dataBaseName
                    // setting when db_Name is empty.
                    if (status_code == 0 && string.IsNullOrEmpty(status_reason))
                    {

                        //首先更改数据库状态
                        UpdateState((dtrow["id"].ToString()), "1",HandelBaseName(db_Name), weizhi, item_id);
                        //设置发布状态为发布成功或失败
                        JieMian(delegate
                        {
                            // The row must be picked the way TheadIssue ordered the work: by id
                            // when cb_Suiji is on, by position i otherwise.
                            if (Helper.GetValue("cb_Suiji") == "1")
                            {
                                if (Helper.GetValue("cb_Shangjia") == "1")
                                {
                                    lv_fabuGoods.Items[index].SubItems[2].Text = "发布成功，商品已下架入库";
                                }
                                else
                                {
                                    lv_fabuGoods.Items[index].SubItems[2].Text = "发布成功，商品已上架";
                                }
                            
                            }
                            else
                            {
                                if (Helper.GetValue("cb_Shangjia") == "1")
                                {
                                    lv_fabuGoods.Items[i].SubItems[2].Text = "发布成功，商品已下架入库";
                                }
                                else
                                {
                                    lv_fabuGoods.Items[i].SubItems[2].Text = "发布成功，商品已上架";
                                }
                            
                            }
                            if (Helper.GetValue("cb_Shangjia") == "1")
                            {
                                txt_ShowInfo.AppendText("发布成功，商品已下架入库\r\n");
                            }
                            else
                            {
                                txt_ShowInfo.AppendText("发布成功，商品已上架\r\n");
                            }


                            txt_ShowInfo.AppendText("已发布结束，发布结果请看列表中的发布状态！\r\n");
                        });

                    }

                    else
                    {
                        //更改状态为发布失败
                        UpdateState((dtrow["id"].ToString()), "2",HandelBaseName(db_Name),  weizhi, item_id);
                        // Failure stores state "2" through UpdateState, marks the row and shows
                        // the code and reason as "code:reason" in a message box, one box per
                        // failed item.
                        JieMian(delegate
                        {
                            if (Helper.GetValue("cb_Suiji") == "1")
                            {

                                lv_fabuGoods.Items[index].SubItems[2].Text = "发布失败";
                            }
                            else
                            {
                                lv_fabuGoods.Items[i].SubItems[2].Text = "发布失败";
                            }
                            txt_ShowInfo.AppendText("发布失败");
                            MessageBox.Show(status_code + ":" + status_reason);
                        });

                    }

                }

            }
            catch(Exception ex)
            {
                // Also catches exceptions thrown by UpdateState, including a call on an unassigned
                // delegate.
                JieMian(delegate { MessageBox.Show(ex.Message); });
            }
        }


        /// <summary>
        /// 代理修改状态
        /// </summary>
        /// <param name="id">修改的Id</param>
        /// <param name="state">修改的状态</param>
        /// <param name="dataName">数据库名字</param>
        /// <param name="weizhi">数据在productdata中的下标</param>
        /// <param name="goods_id">发布后得到的商品Id</param>
        public delegate void UpdateFabuState(string id, string state, string dataName, int weizhi,string goods_id);

        /// <summary>
        /// Called by common_fabu without a null check, so it must be assigned before publishing; if
        /// it is not, every post ends in the catch after the request has already been sent.
        /// </summary>
        public UpdateFabuState UpdateState;

        /// <summary>
        /// Builds the "multiMedia":{"image":[...]} fragment from at most four main images, each
        /// uploaded through Up_Img with type 0 and positions 0 to 3.
        /// </summary>
        string Get_ImgPostStr()
        {
            string post_str = "";

            post_str = "\"multiMedia\":{\"image\":[";

            if (listzhutu.Count > 0)
            {
                // Take(4).ToList() creates a new list, so after this call listzhutu no longer
                // refers to Form1's list; six images become four.
                listzhutu = listzhutu.ToList().Take(4).ToList();
                for (int i = 0; i < listzhutu.Count; i++)
                {
                    post_str += Up_Img(listzhutu[i], "主图", i, 0);

                    Run(i + 1, listzhutu.Count, "主图","");
                }
            }

            post_str = post_str.TrimEnd(',') + "]}";

            return post_str;
        }

        /// <summary>
        /// Uploads one image and returns text for one of two fragments. type 0 returns the upload
        /// reply's first member as a JSON object with major (and, for URLs, position) added plus a
        /// trailing comma, for an image array; any other type returns an escaped &lt;img&gt; tag
        /// for a description and adds the image URL to list_ShoujiMiaoshu. Any exception shows a
        /// message box and returns "".
        /// </summary>
        string Up_Img(string url, string type_name, int Jishu, int type)
        {
            try
            {
                string jsonstr = "";
                if (type == 0)
                {
                    
                    // Helper.JudgeIsUri selects Helper.UpLoadPicture_Uri_Caijian for URLs and
                    // Program.taobao.UpLoadPicture for anything else; the former gets 1 or 0 from
                    // the cb_KuaiSuUp setting.
                    if (Helper.JudgeIsUri(url))
                    {
                        string upstr = "";
                        if (Helper.GetValue("cb_KuaiSuUp") == "1")
                        {
                            upstr = Helper.UpLoadPicture_Uri_Caijian(url, type_name + (Jishu + 1).ToString() + ".jpg", 1);

                        }
                        else
                        {
                            upstr = Helper.UpLoadPicture_Uri_Caijian(url, type_name + (Jishu + 1).ToString() + ".jpg", 0);
                        }
                        JsonData jd = JsonMapper.ToObject(upstr);
                        // The reply's success member is turned back into JSON text, so a true flag
                        // reads as "true"; any other value leaves jsonstr empty.
                        string json = Regex.Unescape(JsonMapper.ToJson(jd["success"]));
                        if (json == "true")
                        {
                            // LitJson's integer indexer on an object returns the value of its
                            // first member, so jd[0] is whatever the reply lists first.
                            jsonstr = Regex.Unescape(JsonMapper.ToJson(jd[0]));
                            

                            if (Jishu > 0)
                            {
                                
                                // major and position are inserted before the object's last '}':
                                // for Jishu 0, {...} becomes {...,"major":true,"position":0};
                                // later images get major false.
                                jsonstr = jsonstr.Insert(jsonstr.LastIndexOf('}'), ",\"major\":false");
                            }
                            else
                            {
                                jsonstr = jsonstr.Insert(jsonstr.LastIndexOf('}'), ",\"major\":true");
                            }
                            jsonstr = jsonstr.Insert(jsonstr.LastIndexOf('}'), ",\"position\":" + Jishu);
                            // The trailing comma lets callers concatenate entries; Get_ImgPostStr
                            // trims the last one.
                            jsonstr = jsonstr + ",";


                        }
                    }
                    else
                    {
                        string upstr = Program.taobao.UpLoadPicture(url);
                        JsonData jd = JsonMapper.ToObject(upstr);
                        string replacejson = "";
                        string json = Regex.Unescape(JsonMapper.ToJson(jd["success"]));

                        

                        if (json == "true")
                        {
                            if (Jishu > 0)
                            {
                                replacejson = Regex.Unescape(JsonMapper.ToJson(jd[0])) + ",\"major\":false";
                            }
                            else
                            {
                                replacejson = Regex.Unescape(JsonMapper.ToJson(jd[0])) + ",\"major\":true";
                            }
                            jsonstr = replacejson + ",";
                        }
                        
                    }  

                }
                else
                {
                    if (Helper.JudgeIsUri(url))
                    {
                        string upstr = "";
                        if (Helper.GetValue("cb_KuaiSuUp") == "1")
                        {
                            upstr = Helper.UpLoadPicture_Uri_Caijian(url, type_name + (Jishu + 1).ToString() + ".jpg", 1);

                        }
                        else
                        {
                            upstr = Helper.UpLoadPicture_Uri_Caijian(url, type_name + (Jishu + 1).ToString() + ".jpg", 0);
                        }
                        JsonData jd = JsonMapper.ToObject(upstr);
                        string replacejson = Regex.Unescape(JsonMapper.ToJson(jd[0]));
                        string json = Regex.Unescape(JsonMapper.ToJson(jd["success"]));

                        if (json == "true")
                        {
                            // Helper.GetZhongjianStr is called with the markers url":" and ", on
                            // the reply object, and its result is used as the image URL from here
                            // on.
                            replacejson = Helper.GetZhongjianStr(replacejson, "url\":\"", "\",", "", "", 1, 0);
                            list_ShoujiMiaoshu.Add(replacejson);
                            // Quotes are written as \" because the tag ends up inside a JSON
                            // string value; its style limits the width to 750px.
                            jsonstr = "<img style=\\\"max-width: 750px;\\\" src=\\\"" + replacejson + "\\\" align=\\\"absmiddle\\\" />";
                            
                        }
                    }
                    else
                    {
                        string upstr = Program.taobao.UpLoadPicture(url);
                        JsonData jd = JsonMapper.ToObject(upstr);
                        string replacejson = Regex.Unescape(JsonMapper.ToJson(jd[0]));

                        string json = Regex.Unescape(JsonMapper.ToJson(jd["success"]));

                        if (json == "true")
                        {
                            replacejson = Helper.GetZhongjianStr(replacejson, "url\":\"", "\",", "", "", 1, 0);
                            list_ShoujiMiaoshu.Add(replacejson);

                            jsonstr = "<img style=\\\"max-width: 750px;\\\" src=\\\"" + replacejson + "\\\" align=\\\"absmiddle\\\" />";
                        }
                    }
                }

                // The renames apply to the whole returned text, so reply fields fileName and
                // fileId come out as name and id.
                return jsonstr.Replace("fileName", "name").Replace("fileId", "id");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Uploads a SKU image and returns only its URL, or "" when success is not true. There is
        /// no catch here, so upload and parse errors go to the caller.
        /// </summary>
        string Up_SkuImg(string url, string type_name, int Jishu)
        {
            string jsonstr = "";
            string upstr = "";
            if (Helper.GetValue("cb_KuaiSuUp") == "1")
            {
                upstr = Helper.UpLoadPicture_Uri_Caijian(url, type_name + (Jishu + 1).ToString() + ".jpg", 1);

            }
            else
            {
                upstr = Helper.UpLoadPicture_Uri_Caijian(url, type_name + (Jishu + 1).ToString() + ".jpg", 0);
            }
            JsonData jd = JsonMapper.ToObject(upstr);
            // jd[0] is read before success is checked, so a reply object with no members throws
            // here.
            string replacejson = Regex.Unescape(JsonMapper.ToJson(jd[0]));
            string json = Regex.Unescape(JsonMapper.ToJson(jd["success"]));

            if (json == "true")
            {
                jsonstr = Helper.GetZhongjianStr(replacejson, "url\":\"", "\",", "", "", 1, 0);

            }

            return jsonstr;

        }

        /// <summary>
        /// 拼接需要的数据
        /// </summary>
        /// <param name="catid">分类Id</param>
        /// <param name="pdc">pdc数据</param>
        /// <param name="miaoshu">描述</param>
        /// <returns></returns>
        string GetRequire_Post_str(string catid, TaoBaoModel.PageDataCls pdc, string miaoshu)
        {
            // Walks every control of every group in pdc and, for each one marked Required "True"
            // other than the title, PC image and price/stock controls, adds a "key":value pair
            // taken from its first option. The result has no surrounding braces and no trailing
            // comma, so callers embed it in a larger object.
            string post_str = "";

            //发布界面上有信息就是强制必填的
            List<TaoBaoModel.UIControl> uilist = pdc.SmartMatch("运费模板", true);
            // uilist is only used at the end, where uilist[0] throws if no 运费模板 control matched
            // and Form1.Yunfei_value is empty.
            for (int i = 0; i < pdc.Groups.Count; i++)
            {
                for (int j = 0; j < pdc.Groups[i].Controls.Count; j++)
                {

                    if (pdc.Groups[i].Controls[j].Required == "True" && pdc.Groups[i].Controls[j].Title != "宝贝标题" && pdc.Groups[i].Controls[j].Title != "电脑端宝贝图片" && pdc.Groups[i].Controls[j].Title != "一口价及总库存")
                    {
                        if (pdc.Groups[i].Controls[j].Title == "电脑端描述")
                        {
                            post_str += "\"descEditorType\":{\"pc\":0,\"mobile\":0},";

                            post_str += "\"descForPC\":\"<p>" + Pinjie_descForPC(miaoshu).Replace("\r", "").Replace("\n", "") + "</p>\",";
                        }
                        else
                        {
                            // A dotted ID becomes a nested object: "payMode.type" gives
                            // "payMode":{"type":v} with the option value bare, startTime.startType
                            // gives 0 or 2, and other dotted IDs quote the value, so "a.b" gives
                            // "a":{"b":"v"}.
                            if (pdc.Groups[i].Controls[j].ID.Contains("."))
                            {
                                string[] ids = pdc.Groups[i].Controls[j].ID.Split('.');
                                if (pdc.Groups[i].Controls[j].ID == "payMode.type")
                                {
                                    post_str += "\"" + ids[0] + "\":{\"" + ids[1] + "\":" + pdc.Groups[i].Controls[j].Options[0].Value + "},";
                                }
                                else if (pdc.Groups[i].Controls[j].ID == "startTime.startType")
                                {
                                    // cb_Shangjia "1" sends start type 0, otherwise 2.
                                    if (Helper.GetValue("cb_Shangjia") == "1")
                                    {
                                        post_str += "\"" + ids[0] + "\":{\"" + ids[1] + "\":0},";
                                    }
                                    else
                                    {
                                        post_str += "\"" + ids[0] + "\":{\"" + ids[1] + "\":2},";
                                    }
                                    
                                }
                                else
                                {
                                    post_str += "\"" + ids[0] + "\":{\"" + ids[1] + "\":\"" + pdc.Groups[i].Controls[j].Options[0].Value + "\"},";
                                }
                            }
                            else
                            {
                                // deliverWay is sent as a one-element array holding its first
                                // option's value, and only when it has options.
                                if (pdc.Groups[i].Controls[j].ID == "deliverWay")
                                {
                                    if (pdc.Groups[i].Controls[j].Options.Count > 0)
                                        post_str += "\"" + pdc.Groups[i].Controls[j].ID + "\":[" + pdc.Groups[i].Controls[j].Options[0].Value + "],";
                                }
                                else
                                {
                                    // A required deliverTemplate control takes Form1.Yunfei_value
                                    // when both Yunfei_text and Yunfei_value are set, and its
                                    // first option otherwise.
                                    if (!string.IsNullOrEmpty(Form1.Yunfei_text) && !string.IsNullOrEmpty(Form1.Yunfei_value) && pdc.Groups[i].Controls[j].ID == "deliverTemplate")
                                    {
                                        post_str += "\"" + pdc.Groups[i].Controls[j].ID + "\":" + Form1.Yunfei_value + ",";
                                    }
                                    else
                                    {
                                        if (pdc.Groups[i].Controls[j].Options.Count > 0)
                                            post_str += "\"" + pdc.Groups[i].Controls[j].ID + "\":" + pdc.Groups[i].Controls[j].Options[0].Value + ",";
                                    }

                                }
                            }
                        }


                    }


                }
            }

            //加载运费
            if (!string.IsNullOrEmpty(Form1.Yunfei_value))
            {
                // deliverTemplate is appended here in every case, from Form1.Yunfei_value or from
                // the first option of the 运费模板 control.
                post_str += "\"deliverTemplate\":" + Form1.Yunfei_value + ",";
            }
            else
            {
                post_str += "\"deliverTemplate\":" + uilist[0].Options[0].Value + ",";
            }

            post_str = post_str.TrimEnd(',');
            return post_str;
        }

        /// <summary>
        /// 拼接需要的颜色
        /// </summary>
        /// <param name="catid">分类Id</param>
        /// <param name="pdc">pdc数据</param>
        /// <param name="color">Color</param>
        /// <returns></returns>
        string GetYanse_Post_str(string catid, TaoBaoModel.PageDataCls pdc, string color)
        {
            // Builds the colour list as "<sku_id>":[{value,text,remark,custom,imgUrl},...], with
            // colours from pdc.GetColorDef after the *M*-*FG2* separators become commas. Returns
            // "" when pdc has no 宝贝规格 control.
            string post_str = "";
            string sku_id = "";
            string idsta = "";
            color = Helper.handleYanseStr(color);
            color = color.Replace("*M*-*FG2*", ",");

            List<TaoBaoModel.UIControl> uilist = new List<TaoBaoModel.UIControl>();

            uilist = pdc.SmartMatch("宝贝规格", true);//shangpinguige shuxing

            if (uilist.Count == 0)
            {
                return "";
            }

            // When several items have type sku_color_new the last one's ID is used; with none,
            // sku_id stays "" and the key is an empty string.
            foreach (var w in uilist[0].Items)
            {
                if (w.Type == "sku_color_new")
                {
                    sku_id = w.ID; //一般情况下 是-14
                }
            }



            if (uilist != null && uilist.Count > 0)
            {
                List<TaoBaoModel.ColorDef> result = pdc.GetColorDef(color);

                int jishu = 0;
                foreach (var w in result)
                {
                    // custom is true for negative values; int.Parse throws on a value that is not
                    // an integer, and the exception reaches the caller.
                    if (int.Parse(w.Value) < 0)
                    {
                        idsta = "true";
                    }
                    else
                    {
                        idsta = "false";
                    }
                    //这里加了SKU子图片上传
                    if (list_SKUTu.Count > 0 && jishu <= list_SKUTu.Count - 1)
                    {

                        // The i-th colour gets the i-th SKU image, uploaded through Up_SkuImg;
                        // with 3 colours and 2 images the third colour gets an empty imgUrl.
                        post_str += "{\"value\":\"" + w.Value + "\",\"text\":\"" + w.Text + "\",\"remark\":\"\",\"custom\":" + idsta + ",\"imgUrl\":\"" + Up_SkuImg(list_SKUTu[jishu], "SKU图", jishu) + "\"},";
                        Run(jishu + 1, list_SKUTu.Count, "SKU图", "");
                    }
                    else
                    {
                        post_str += "{\"value\":\"" + w.Value + "\",\"text\":\"" + w.Text + "\",\"remark\":\"\",\"custom\":" + idsta + ",\"imgUrl\":\"\"},";
                    }
                    jishu++;
                }
                post_str = "\"" + sku_id + "\""+":[" + post_str.TrimEnd(',') + "]";

                post_str = post_str.TrimEnd(',');

            }

            return post_str;
        }

        /// <summary>
        /// Builds the size part from the first 宝贝规格 item titled 尺码 and pdc.GetSizeDef. Returns ""
        /// without a 宝贝规格 control, and also when no item is titled 尺码.
        /// </summary>
        string GetChima_Post_str(string catid, TaoBaoModel.PageDataCls pdc, string chima)
        {
            string post_str = "";
            string sku_id = "";
            string double_post_str = "";
            chima = chima.Replace("*M*-*FG2*", ",");

            List<TaoBaoModel.UIControl> uilist = pdc.SmartMatch("宝贝规格", true);//shangpinguige shuxing
            if (uilist.Count == 0)
            {
                return "";
            }
            foreach (var w in uilist[0].Items)
            {
                if (w.Title == "尺码")
                {
                    sku_id = w.ID;
                    break;
                }
            }
            if (!string.IsNullOrEmpty(sku_id))
            {
                Dictionary<string, TaoBaoModel.UIControl> reSult = pdc.GetSizeDef(chima);
                foreach (string a in reSult.Keys)
                {
                    double_post_str = "";

                    // A sku_radio entry sets post_str to one "key":"value" pair from its first
                    // option, replacing what earlier entries added; other entries append
                    // ,"<sku_id>":[...] with all their options, and the leading comma is trimmed
                    // at the end.
                    if (reSult[a].Type == "sku_radio")
                    {
                        post_str = "\"" + a + "\":\"" + reSult[a].Options[0].Value + "\"";
                    }
                    else
                    {
                        foreach (TaoBaoModel.Option b in reSult[a].Options)
                        {
                            if (double_post_str == "")
                            {
                                double_post_str = "{\"value\":\"" + b.Value + "\",\"text\":\"" + b.Text + "\",\"remark\":\"\"}";
                            }
                            else
                            {
                                double_post_str += ",{\"value\":\"" + b.Value + "\",\"text\":\"" + b.Text + "\",\"remark\":\"\"}";
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(sku_id) && !string.IsNullOrEmpty(double_post_str))
                    {
                        post_str += ",\"" + sku_id + "\":[" + double_post_str + "]";
                    }
                }
                post_str = post_str.TrimStart(',').TrimEnd(',');

            }
            return post_str;
        }

        /// <summary>
        /// Like GetChima_Post_str, but the key comes from any item whose title is listed in the
        /// '|'-separated ChiMa setting, and the options come from pdc.GetOtherDef.
        /// </summary>
        string GetChiCun_Post_str(string catid, TaoBaoModel.PageDataCls pdc, string chima)
        {
            string post_str = "";
            string sku_id = "";
            string double_post_str = "";
            chima = chima.Replace("*M*-*FG2*", ",");
            //ChiMa 防止拼错
            List<TaoBaoModel.UIControl> uilist = pdc.SmartMatch("宝贝规格", true);//shangpinguige shuxing
            string ChiMa = Helper.GetValue("ChiMa");
            string[] chima_arr = ChiMa.Split('|');
            if (uilist.Count == 0)
            {
                return "";
            }
            // break only leaves the inner loop, so when several items match, the last one's ID
            // wins; with no match the key is "".
            foreach (var w in uilist[0].Items)
            {

                foreach (string t in chima_arr)
                {
                    if (w.Title == t)
                    {
                        sku_id = w.ID;
                        break;
                    }
                }
            }


            List<TaoBaoModel.Option> reSult1 = pdc.GetOtherDef(chima);

            foreach (var d in reSult1)
            {
                post_str += "{\"value\":\"" + d.Value + "\",\"text\":\"" + d.Text + "\",\"remark\":\"\"},";
            }
            if (!string.IsNullOrEmpty(post_str))
            {
                // No options gives "" rather than an empty array.
                post_str = "\"" + sku_id + "\":[" + post_str.TrimEnd(',') + "]";
            }
            post_str = post_str.TrimStart(',').TrimEnd(',');
            return post_str;
        }

        /// <summary>
        /// 拼接SKU数据
        /// </summary>
        /// <param name="catid"></param>
        /// <param name="pdc"></param>
        /// <param name="sku_gouzao"></param>
        /// <returns></returns>
        string GetSku_Post_str(string catid, TaoBaoModel.PageDataCls pdc, string sku_gouzao)
        {
            // Turns the stored SKU entries into "sku":[...] followed by the overall price and
            // quantity. Each SKU object is assembled from pieces: the opening brace comes from
            // GetYanseForSku, or from GetChimaForSku when the page has no colour controls, then
            // sku_val_key, price and quantity close it.
            string post_str = "";

            string[] sku_split_arr = Helper.splitSpecial(sku_gouzao, "*M*-*FG2*", true);

            foreach (var s in sku_split_arr)
            {
                string[] double_arr = Helper.splitSpecial(s, "*M*-*FG3*", true);
                // Fields 1 (colour) and 2 (size) are skipped when empty or "0".
                if (!string.IsNullOrEmpty(double_arr[1]))
                {
                    if (double_arr[1] != "0")
                    {
                        if (!string.IsNullOrEmpty(GetYanseForSku(catid, double_arr[1], pdc)))
                        {
                            post_str += GetYanseForSku(catid, double_arr[1], pdc) + ",";
                        }
                    }
                }

                if (!string.IsNullOrEmpty(double_arr[2]))
                {
                    if (double_arr[2] != "0")
                    {
                        if (!string.IsNullOrEmpty(GetChimaForSku(catid, double_arr[2], pdc)))
                        {
                            post_str += GetChimaForSku(catid, double_arr[2], pdc) + ",";
                        }
                    }
                }

                // Each SKU price is its stored price plus 50, written as text, so "30" becomes
                // "80"; quantity is field 6 as stored.
                post_str += Getsku_val_key(catid, double_arr[1], double_arr[2], pdc) + ",\"price\":\"" + (Convert.ToDouble(double_arr[4]) + 50).ToString() + "\",\"quantity\":\"" + double_arr[6] + "\"},";
            }
            post_str = "\"sku\":[" + post_str.TrimEnd(',') + "]";

            string maxPrice = GetMaxPrice_sku(sku_split_arr.ToList());

            string TotalKuCun = GetTotal_kucun(sku_split_arr.ToList());

            // The top-level price is the highest SKU price plus 50 and quantity the sum of all
            // stocks: prices 30 and 45 with stocks 5 and 12 give price 95 and quantity 17.
            post_str = post_str + ",\"price\":" + (Convert.ToDouble(maxPrice) + 50).ToString() + ",\"quantity\":" + TotalKuCun;


            post_str = post_str.TrimStart(',');

            return post_str;
        }

        /// <summary>
        /// Returns {"&lt;sku_id&gt;":{value,text} for the first colour pdc.GetColorDef returns,
        /// opening the SKU object that GetSku_Post_str closes. result[0] throws when the returned
        /// list is empty.
        /// </summary>
        string GetYanseForSku(string catid, string color, TaoBaoModel.PageDataCls pdc)
        {
            string sku_id = "";
            string post_str2 = "";
            List<TaoBaoModel.UIControl> uilist = new List<TaoBaoModel.UIControl>();
            uilist = pdc.SmartMatch("宝贝规格", true);

            if (uilist.Count == 0)
            {
                return "";
            }
            foreach (var w in uilist[0].Items)
            {
                if (w.Type == "sku_color_new")
                {
                    sku_id = w.ID; //一般情况下 是-14
                }
            }
            if (uilist != null && uilist.Count > 0)
            {

                List<TaoBaoModel.ColorDef> result = pdc.GetColorDef(color);

                post_str2 = "{\"" + sku_id + "\":{\"value\":\"" + result[0].Value + "\",\"text\":\"" + result[0].Text + "\"}";

            }
            return post_str2;
        }

        /// <summary>
        /// Returns the size pair for one SKU object. IsKown is true when pdc has none of the 颜色,
        /// 颜色分类 and 主要颜色 controls; no colour piece comes first then, so this piece opens the object
        /// with "{".
        /// </summary>
        string GetChimaForSku(string catid, string chima, TaoBaoModel.PageDataCls pdc)
        {
            string post_str = "";
            string sku_id = "";
            string post_str2 = "";
            bool IsKown = false;
            List<TaoBaoModel.UIControl> usliscolor = pdc.SmartMatch("颜色", true);
            List<TaoBaoModel.UIControl> usliscolor1 = pdc.SmartMatch("颜色分类", true);
            List<TaoBaoModel.UIControl> usliscolor2 = pdc.SmartMatch("主要颜色", true);
            if (usliscolor.Count == 0 && usliscolor1.Count == 0 && usliscolor2.Count == 0)
            {
                IsKown = true;
            }
            //ChiMa 防止拼错
            string ChiMa = Helper.GetValue("ChiMa");
            string[] chima_arr = ChiMa.Split('|');


            List<TaoBaoModel.UIControl> uilist = pdc.SmartMatch("宝贝销售规格", true);
            if (uilist.Count > 0)
            {
                // Each header of the first 宝贝销售规格 control is looked up by ID: a frame header uses
                // pdc.GetSku_SizeDef, a sku_listbox header pdc.GetOtherDef, and when several
                // headers qualify the last one's pair is returned. result2[0] and result3[0] throw
                // when the returned list is empty.
                foreach (var w in uilist[0].Sku_Headers)
                {
                    var header_ctrl = pdc.SmartMatchByID(w.Id, true);


                    switch (header_ctrl.Type)
                    {
                        case "sku_color_new":
                            break;
                        case "frame":
                            sku_id = w.Id;

                            List<TaoBaoModel.Option> result2 = pdc.GetSku_SizeDef(chima);


                            if (IsKown)
                            {
                                post_str2 = "{\"" + sku_id + "\":{\"value\":\"" + result2[0].Value + "\",\"text\":\"" + result2[0].Text + "\"}";
                            }
                            else
                            {
                                post_str2 = "\"" + sku_id + "\":{\"value\":\"" + result2[0].Value + "\",\"text\":\"" + result2[0].Text + "\"}";
                            }
                            break;
                        case "sku_listbox":
                            //其他尺码

                            string sku_id2 = w.Id;

                            List<TaoBaoModel.Option> result3 = pdc.GetOtherDef(chima);

                            if (IsKown)
                            {
                                post_str2 = "{\"" + sku_id2 + "\":{\"value\":\"" + result3[0].Value + "\",\"text\":\"" + result3[0].Text + "\"}";
                            }
                            else
                            {
                                post_str2 = "\"" + sku_id2 + "\":{\"value\":\"" + result3[0].Value + "\",\"text\":\"" + result3[0].Text + "\"}";
                            }


                            break;
                        default:
                            break;
                    }

                }
            }
            return post_str2;
        }

        /// <summary>
        /// Builds "sku_val_key":"$colourId:value$$sizeId:value$", the colour from the sku_color_new
        /// item and the size from the last non-colour header of 宝贝销售规格. Colour item A with value 1
        /// and size header B with value 2 give "sku_val_key":"$A:1$$B:2$".
        /// </summary>
        string Getsku_val_key(string catid, string color, string chima, TaoBaoModel.PageDataCls pdc)
        {
            string sku_id = "";
            string sku_id2 = "";
            string post_str2 = "";

            post_str2 = "\"sku_val_key\":\"";
            List<TaoBaoModel.UIControl> uilist = new List<TaoBaoModel.UIControl>();
            uilist = pdc.SmartMatch("宝贝规格", true);

            // Without a 宝贝规格 control the whole key is ""; it is also "" when a size is given but
            // no 宝贝销售规格 control exists, which drops the colour part too.
            if (uilist.Count == 0)
            {
                return "";
            }

            foreach (var w in uilist[0].Items)
            {
                if (w.Type == "sku_color_new")
                {
                    sku_id = w.ID; //一般情况下 是-14
                }
            }
            if (uilist != null && uilist.Count > 0)
            {

                List<TaoBaoModel.ColorDef> result = pdc.GetColorDef(color);

                post_str2 += "$" + sku_id + ":" + result[0].Value + "$";
            }

            if (!string.IsNullOrEmpty(chima) && chima != "0")
            {

                List<TaoBaoModel.UIControl> uilist2 = pdc.SmartMatch("宝贝销售规格", true);
                if (uilist2.Count == 0)
                {
                    return "";
                }
                string header_text = "";
                foreach (var w in uilist2[0].Sku_Headers)
                {
                    if (w.Text != "颜色" && w.Text != "颜色分类" && w.Text != "主要颜色")
                    {
                        sku_id2 = w.Id;
                        header_text = w.Text;
                    }
                }

                // A header titled 尺码 resolves the size through GetSku_SizeDef and any other header
                // through GetOtherDef; both branches add the closing quote.
                if (header_text == "尺码")
                {
                    //sizemap 

                    List<TaoBaoModel.Option> result2 = pdc.GetSku_SizeDef(chima);
                    post_str2 += "$" + sku_id2 + ":" + result2[0].Value + "$\"";

                }
                else
                {

                    List<TaoBaoModel.Option> result3 = pdc.GetOtherDef(chima);
                    post_str2 += "$" + sku_id2 + ":" + result3[0].Value + "$\"";
                }

            }
            // Without a size the text ends with "$", so the closing quote is added here: "$A:1$"
            // becomes "sku_val_key":"$A:1$".
            string last_char = post_str2.Substring(post_str2.Length - 1, 1);
            if (last_char != "\"")
            {
                post_str2 += "\"";
            }
            return post_str2;
        }

        string GetMaxPrice_sku(List<string> list_oldMap)
        {
            string post_str = "";
            List<double> Pricelist = new List<double>();
            for (int i = 0; i < list_oldMap.Count; i++)
            {
                string[] arrs = Helper.splitSpecial(list_oldMap[i], "*M*-*FG3*", true);

                Pricelist.Add(Convert.ToDouble(arrs[4]));
            }

            post_str = Pricelist.Max().ToString();
            return post_str;
        }

        /// <summary>
        /// Sum of field 6 over all entries: 5, 0 and 12 give "17". A field that is not an integer
        /// throws FormatException.
        /// </summary>
        string GetTotal_kucun(List<string> list_oldMap)
        {
            int total_kucun = 0;

            for (int i = 0; i < list_oldMap.Count; i++)
            {
                string[] arrs = Helper.splitSpecial(list_oldMap[i], "*M*-*FG3*", true);

                total_kucun += Convert.ToInt32(arrs[6]);
            }
            
            return total_kucun.ToString();
        }


        /// <summary>
        /// Builds the PC description: the text, or a fixed placeholder when empty, then an
        /// &lt;img&gt; tag for each reachable image of the detail, 整体图, 细节图 and 功能图 lists, in that
        /// order. Each upload through Up_Img also adds its URL to list_ShoujiMiaoshu, which
        /// Pinjie_descForMobile reads, so this must run first.
        /// </summary>
        string Pinjie_descForPC(string miaoshu)
        {
            string post_str = "";
            if (string.IsNullOrEmpty(miaoshu))
            {
                miaoshu = "这个人很懒，什么都没写";
            }
            post_str = miaoshu;

            if (listxiangqing.Count > 0)
            {
                for(int i = 0;i<listxiangqing.Count;i++)
                {

                    // RemoteFileExists downloads and decodes the image before it is uploaded; one
                    // that fails the check is logged with its URL and left out of the description.
                    if (RemoteFileExists(listxiangqing[i]))
                    {
                        post_str += Up_Img(listxiangqing[i], "详情图", i, 1);
                        Run(i + 1, listxiangqing.Count, "详情图", "");
                    }
                    else
                    {
                        Run(i + 1, listxiangqing.Count, "详情图", listxiangqing[i]);
                    }



                }
            }

            if (list_zhengTiTu.Count > 0)
            {
                for(int i = 0;i<list_zhengTiTu.Count;i++)
                {
                    if (RemoteFileExists(list_zhengTiTu[i]))
                    {
                        post_str += Up_Img(list_zhengTiTu[i], "整体图", i, 1);
                        Run(i + 1, list_zhengTiTu.Count, "整体图", "");
                    }
                    else
                    {
                        Run(i + 1, list_zhengTiTu.Count, "整体图", list_zhengTiTu[i]);
                    }
                }
            }

            if (list_xiJieTu.Count > 0)
            {
                for(int i =0;i<list_xiJieTu.Count;i++)
                {
                    if (RemoteFileExists(list_xiJieTu[i]))
                    {
                        post_str += Up_Img(list_xiJieTu[i], "细节图", i, 1);
                        Run(i + 1, list_xiJieTu.Count, "细节图", "");
                    }
                    else
                    {
                        Run(i + 1, list_xiJieTu.Count, "细节图", list_xiJieTu[i]);
                    }
                }
            }
            if (list_gongNengTu.Count > 0)
            {
                for(int i =0;i<list_gongNengTu.Count;i++)
                {
                    if (RemoteFileExists(list_gongNengTu[i]))
                    {
                        post_str += Up_Img(list_gongNengTu[i], "功能图", i, 1);
                        Run(i + 1, list_gongNengTu.Count, "功能图", "");
                    }
                    else
                    {
                        Run(i + 1, list_gongNengTu.Count, "功能图", list_gongNengTu[i]);
                    }
                }
            }
            
            
            return post_str;
        }


        /// <summary>
        /// Builds "descForMobile":[text, images...] from the description and the URLs collected in
        /// list_ShoujiMiaoshu, ending with a comma so further keys can follow it inside a larger
        /// object.
        /// </summary>
        string Pinjie_descForMobile(string miaoshu)
        {
            string post_str = "";

            post_str = "\"descForMobile\":[";
            if (string.IsNullOrEmpty(miaoshu))
            {
                miaoshu = "这个人很懒，什么都没写";
            }

            post_str += "{\"type\":\"text\",\"value\":\"" + miaoshu + "\"},";

            foreach (string p in list_ShoujiMiaoshu)
            {

                post_str += "{\"type\":\"image\",\"value\":\"" + p + "\"},";

            }

            

            post_str = post_str.TrimEnd(',');
            post_str += "],";

            return post_str;
        }

        /// <summary>
        /// Clears the auto-start flag that Load checks, so a later form only starts on a click
        /// unless the flag is set again.
        /// </summary>
        private void issue_Goods_FormClosed(object sender, FormClosedEventArgs e)
        {
            GlobalParams.isBanjiaFabu = 0;
        }

        /// <summary>
        /// Same cross of colours and sizes as Handle_sku_Weidian, merged the same way with the
        /// stored map, but returned as one string with entries joined by *M*-*FG2*.
        /// </summary>
        string Handle_sku(string Yanse_str, string Chima_str, string old_skumap)
        {
            string new_map = "";

            List<string> yanse_list = new List<string>();
            List<string> chima_list = new List<string>();
            string lanjie_str = "*M*-*FG2*";
            string lanjie_str2 = "*M*-*FG3*";
            //颜色
            List<string> new_map_list = new List<string>();

            /*************处理快速录入颜色中-》的字符**************/
            Yanse_str = Helper.handleYanseStr(Yanse_str);
            /****************************************/
            Yanse_str = Yanse_str.Replace(lanjie_str, ",").TrimEnd(',');
            // The separators become commas and the text is split on them; a single value is
            // trimmed of spaces but items of a list are not, so "红, 蓝" yields "红" and " 蓝".
            Chima_str = Chima_str.Replace(lanjie_str, ",").TrimEnd(',');
            if (!string.IsNullOrEmpty(Yanse_str))
            {
                if (Yanse_str.Trim(' ').Contains(","))
                {
                    string[] yanse_arr = Yanse_str.Trim(' ').TrimEnd(',').Split(',');
                    for (int i = 0; i < yanse_arr.Length; i++)
                    {
                        yanse_list.Add(yanse_arr[i]);
                    }
                }
                else
                {
                    yanse_list.Add(Yanse_str.Trim(' '));
                }
            }

            if (!string.IsNullOrEmpty(Chima_str.Trim(' ')))
            {
                if (Chima_str.Trim(' ').Contains(","))
                {
                    string[] chima_arr = Chima_str.Trim(' ').TrimEnd(',').Split(',');
                    for (int j = 0; j < chima_arr.Length; j++)
                    {
                        chima_list.Add(chima_arr[j]);
                    }
                }
                else
                {
                    chima_list.Add(Chima_str.Trim(' '));
                }
            }

            // Colours and sizes are crossed colour by colour: 红,蓝 with S,M give 红/S, 红/M, 蓝/S,
            // 蓝/M. A missing side is filled with "--"; with neither, no entries are built.
            if (yanse_list.Count > 0 && chima_list.Count > 0)
            {
                for (int l = 0; l < yanse_list.Count; l++)
                {
                    for (int k = 0; k < chima_list.Count; k++)
                    {
                        // Entry layout: nine fields joined by *M*-*FG3*, namely "0", colour, size,
                        // then six "0" fields; fields 3, 4 and 6 (image, price, stock) are the
                        // ones FindFuHe fills in.
                        string kucun = "0" + lanjie_str2 + yanse_list[l] + lanjie_str2 + chima_list[k] + lanjie_str2 + "0" + lanjie_str2 + "0" + lanjie_str2 + "0" + lanjie_str2 + "0" + lanjie_str2 + "0" + lanjie_str2 + "0";
                        new_map_list.Add(kucun);
                    }
                }
            }
            else if (yanse_list.Count > 0 && chima_list.Count == 0)
            {
                for (int l = 0; l < yanse_list.Count; l++)
                {

                    string kucun = "0" + lanjie_str2 + yanse_list[l] + lanjie_str2 + "--" + lanjie_str2 + "0" + lanjie_str2 + "0" + lanjie_str2 + "0" + lanjie_str2 + "0" + lanjie_str2 + "0" + lanjie_str2 + "0";
                    new_map_list.Add(kucun);

                }
            }
            else if (yanse_list.Count == 0 && chima_list.Count > 0)
            {
                for (int l = 0; l < chima_list.Count; l++)
                {

                    string kucun = "0" + lanjie_str2 + "--" + lanjie_str2 + chima_list[l] + lanjie_str2 + "0" + lanjie_str2 + "0" + lanjie_str2 + "0" + lanjie_str2 + "0" + lanjie_str2 + "0" + lanjie_str2 + "0";
                    new_map_list.Add(kucun);

                }
            }
            //处理新加项
            new_map_list = Get_newSkuMap(old_skumap, new_map_list);
            new_map = string.Join(lanjie_str, new_map_list.ToArray());
            return new_map;

        }


        /// <summary>
        /// Same steps as Handle_sku but returns the merged entries as a list, which common_fabu
        /// walks one SKU at a time.
        /// </summary>
        List<string> Handle_sku_Weidian(string Yanse_str, string Chima_str, string old_skumap)
        {
            string new_map = "";

            List<string> yanse_list = new List<string>();
            List<string> chima_list = new List<string>();
            string lanjie_str = "*M*-*FG2*";
            string lanjie_str2 = "*M*-*FG3*";
            //颜色
            List<string> new_map_list = new List<string>();

            /*************处理快速录入颜色中-》的字符**************/
            Yanse_str = Helper.handleYanseStr(Yanse_str);
            /****************************************/
            Yanse_str = Yanse_str.Replace(lanjie_str, ",").TrimEnd(',');
            Chima_str = Chima_str.Replace(lanjie_str, ",").TrimEnd(',');
            if (!string.IsNullOrEmpty(Yanse_str))
            {
                if (Yanse_str.Trim(' ').Contains(","))
                {
                    string[] yanse_arr = Yanse_str.Trim(' ').TrimEnd(',').Split(',');
                    for (int i = 0; i < yanse_arr.Length; i++)
                    {
                        yanse_list.Add(yanse_arr[i]);
                    }
                }
                else
                {
                    yanse_list.Add(Yanse_str.Trim(' '));
                }
            }

            if (!string.IsNullOrEmpty(Chima_str.Trim(' ')))
            {
                if (Chima_str.Trim(' ').Contains(","))
                {
                    string[] chima_arr = Chima_str.Trim(' ').TrimEnd(',').Split(',');
                    for (int j = 0; j < chima_arr.Length; j++)
                    {
                        chima_list.Add(chima_arr[j]);
                    }
                }
                else
                {
                    chima_list.Add(Chima_str.Trim(' '));
                }
            }

            if (yanse_list.Count > 0 && chima_list.Count > 0)
            {
                for (int l = 0; l < yanse_list.Count; l++)
                {
                    for (int k = 0; k < chima_list.Count; k++)
                    {
                        string kucun = "0" + lanjie_str2 + yanse_list[l] + lanjie_str2 + chima_list[k] + lanjie_str2 + "0" + lanjie_str2 + "0" + lanjie_str2 + "0" + lanjie_str2 + "0" + lanjie_str2 + "0" + lanjie_str2 + "0";
                        new_map_list.Add(kucun);
                    }
                }
            }
            else if (yanse_list.Count > 0 && chima_list.Count == 0)
            {
                for (int l = 0; l < yanse_list.Count; l++)
                {

                    string kucun = "0" + lanjie_str2 + yanse_list[l] + lanjie_str2 + "--" + lanjie_str2 + "0" + lanjie_str2 + "0" + lanjie_str2 + "0" + lanjie_str2 + "0" + lanjie_str2 + "0" + lanjie_str2 + "0";
                    new_map_list.Add(kucun);

                }
            }
            else if (yanse_list.Count == 0 && chima_list.Count > 0)
            {
                for (int l = 0; l < chima_list.Count; l++)
                {

                    string kucun = "0" + lanjie_str2 + "--" + lanjie_str2 + chima_list[l] + lanjie_str2 + "0" + lanjie_str2 + "0" + lanjie_str2 + "0" + lanjie_str2 + "0" + lanjie_str2 + "0" + lanjie_str2 + "0";
                    new_map_list.Add(kucun);

                }
            }
            //处理新加项
            new_map_list = Get_newSkuMap(old_skumap, new_map_list);
            return new_map_list;

        }

        /// <summary>
        /// Replaces each generated entry with the stored entry of the same colour and size, or with
        /// a default made by FindFuHe, so the result keeps one entry per colour/size pair in
        /// generated order.
        /// </summary>
        List<string> Get_newSkuMap(string old_SkuMap, List<string> new_Skulist)
        {
            List<string> reSult = new List<string>();
            List<string> OldMapList = get_list(old_SkuMap);
            //没有存的SKU时没有价格和库存可取，不拼SKU，商品按自己的价格和库存发布
            if (OldMapList.Count == 0)
            {
                return reSult;
            }
            for (int i = 0; i < new_Skulist.Count; i++)
            {
                string keywords = new_Skulist[i];
                keywords = GetYanseChimaSplitStr(keywords);
                // keywords is the colour-size key of the generated entry, compared with the same
                // key of each stored entry.
                string newMap = FindFuHe(OldMapList, keywords, new_Skulist[i]);
                reSult.Add(newMap);
            }
            return reSult;
        }

        List<string> get_list(string s)
        {
            List<string> reSult = new List<string>();
            string[] arr = Helper.splitSpecial(s, "*M*-*FG2*", true);
            for (int i = 0; i < arr.Length; i++)
            {
                reSult.Add(arr[i]);
            }
            return reSult;
        }

        /// <summary>
        /// 截取颜色和尺码拼接为1对比Key
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        string GetYanseChimaSplitStr(string s)
        {
            // The key is field 1 and field 2 joined again with *M*-*FG3*: an entry
            // 0*M*-*FG3*红*M*-*FG3*S*M*-*FG3*... gives 红*M*-*FG3*S. An entry with fewer than three
            // fields throws IndexOutOfRangeException.
            string reSult = "";
            string lanjie2 = "*M*-*FG3*";
            string[] arr = Helper.splitSpecial(s, lanjie2, true);
            reSult = arr[1] + lanjie2 + arr[2];
            return reSult;
        }


        /// <summary>
        /// 判断对比Key是否匹配
        /// </summary>
        /// <param name="list_oldMap"></param>
        /// <param name="s"></param>
        /// <param name="s2">原Map项</param>
        /// <returns></returns>
        string FindFuHe(List<string> list_oldMap, string s, string s2)
        {
            // Returns the first stored entry whose colour-size key equals s, unchanged, with its
            // own price, stock and image; otherwise a copy of s2 with default values.
            string post_str = "";
            // The maximum is taken before the empty check. An empty old map would make Max()
            // throw; Get_newSkuMap does not call this with one.
            string maxPrice = GetMaxPrice_sku(list_oldMap);
            if (list_oldMap.Count > 0)
            {
                for (int i = 0; i < list_oldMap.Count; i++)
                {


                    if (GetYanseChimaSplitStr(list_oldMap[i]) == s)
                    {
                        post_str = list_oldMap[i];
                        return post_str;
                    }

                }

            }

            if (string.IsNullOrEmpty(post_str))
            {
                // Defaults for an unmatched pair: the highest stored price, stock 200, and the
                // colour's image from GlobalParams.dic_YanseTu when that colour has one; the other
                // fields stay as generated.
                string[] arrs = Helper.splitSpecial(s2, "*M*-*FG3*", true);
                arrs[4] = maxPrice;
                arrs[6] = "200";
                if (GlobalParams.dic_YanseTu.ContainsKey(arrs[1]))
                {
                    arrs[3] = GlobalParams.dic_YanseTu[arrs[1]];
                }
                post_str = string.Join("*M*-*FG3*", arrs);
            }



            return post_str;
        }


        /// <summary>
        /// 处理数据库的路径
        /// </summary>
        /// <param name="Base_str">传过来的databaseName可能为空</param>
        /// <returns></returns>
        string HandelBaseName(string Base_str)
        {
            // An empty name falls back to the dataBaseName setting, the same value Load writes
            // into the row Tags on the banjia path.
            string result = "";
            if (!string.IsNullOrEmpty(Base_str))
            {
                result = Base_str;
            }
            else
            {
                result = WeiDian.common.Helper.GetValue("dataBaseName");
            }
            return result;
        }

        /// <summary>
        /// 按Id查询商品
        /// </summary>
        /// <param name="id">商品Id</param>
        /// <param name="databaseName">数据库路径</param>
        /// <returns></returns>
        private DataTable Get_dt(string id, string databaseName)
        {
            // Loads the goods rows for the id from the given database, with the id rebuilt by
            // SafeIdList so only digits and a sign reach the SQL.
            DataTable dt = new DataTable();
            string sql = "select * from goods where id=" + SafeIdList(id);
            dt = SQLiteHelper.QueryData(sql, databaseName);
            return dt;
        }

        /// <summary>
        /// 版家发布
        /// </summary>
        private void BanjiaFabu()
        {
            // Publishes dt_banjia, which Load filled. The loop runs over as many rows as banjia_id
            // has ids, so an id missing from the database leaves too few rows and Rows[i] throws
            // into the catch below. Th_state is checked before each item, and a stop returns
            // without the completion message.
            try
            {
                if (!string.IsNullOrEmpty(banjia_id))
                {
                    if (banjia_id.Contains(","))
                    {
                        string[] ids = banjia_id.Split(',');
                        if (Helper.GetValue("cb_Suiji") == "1")
                        {
                            ids = Helper.RandomSort<string>(ids);
                        }
                        int fabuCnt = 0;
                        for (int i = 0; i < ids.Length; i++)
                        {
                            if (Th_state == "1")
                            {
                                return;
                            }
                            // Rows are taken by position i while the ids array may have been
                            // shuffled, so the ht_banjia index is looked up by the row's own id.
                            common_fabu(dt_banjia.Rows[i], HandelBaseName(dataBaseName), Convert.ToInt32(ht_banjia[dt_banjia.Rows[i]["id"].ToString()]), i);
                            // judgeFabuState decides whether the item counts; one that failed or
                            // was stopped keeps fabuCnt below ids.Length, so no completion message
                            // is shown.
                            if (Helper.judgeFabuState(dt_banjia.Rows[i]["id"].ToString(), HandelBaseName(dataBaseName)))
                            {
                                fabuCnt++;
                            }
                        }
                        if (Helper.GetValue("cb_HaveTishi") == "1" && fabuCnt == ids.Length)
                        {
                            JieMian(delegate { System.Windows.Forms.MessageBox.Show("全部发布完成！"); });
                        }
                        JieMian(delegate { btn_fabu.Enabled = true; });
                    }
                    else
                    {
                        int fabuCnt = 0;
                        if (Th_state == "1")
                        {
                            return;
                        }
                        // A single id reads row 0; if that id is not in the database the table is
                        // empty and Rows[0] throws into the catch.
                        common_fabu(dt_banjia.Rows[0], HandelBaseName(dataBaseName), Convert.ToInt32(ht_banjia[banjia_id]), 0);
                        if (Helper.judgeFabuState(dt_banjia.Rows[0]["id"].ToString(), HandelBaseName(dataBaseName)))
                        {
                            fabuCnt++;
                        }
                        if (Helper.GetValue("cb_HaveTishi") == "1" && fabuCnt == 1)
                        {
                            JieMian(delegate { System.Windows.Forms.MessageBox.Show("全部发布完成！"); });
                        }
                        JieMian(delegate { btn_fabu.Enabled = true; });
                    }
                }
            }
            catch (Exception ex)
            {
                JieMian(delegate { MessageBox.Show(ex.Message); });
            }
        }

        /// <summary>
        /// 按产品库Id发布
        /// </summary>
        /// <param name="id">产品库Id</param>
        /// <param name="database_Name">数据库名字</param>
        /// <param name="weizhi">数据下标</param>
        /// <param name="i">执行的次数</param>
        private void fabu(string id, string database_Name, int weizhi, int i)
        {
            // Strips the '—' suffix from the database name, loads the goods row by id and hands it
            // to common_fabu with that path, which HandelBaseName then passes on to UpdateState.
            string db_path = database_Name.Split('—')[0];
            DataTable dt = new DataTable();
            string sql = "select * from  goods where  id=" + SafeIdList(id);
            dt = SQLiteHelper.QueryData(sql, db_path);
            // Only the first row of the result is published, so the id must match exactly one
            // goods row. An id no longer in the database passes null, which common_fabu skips.
            common_fabu(dt.Rows.Count > 0 ? dt.Rows[0] : null, db_path, weizhi, i);
        }

        /// <summary>
        /// Tags read "id|database"; the first selected row is previewed through Helper.Goods_yulan,
        /// and a Tag without '|' throws into the catch.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                if (lv_fabuGoods.SelectedItems.Count > 0)
                {
                    string idstr = lv_fabuGoods.SelectedItems[0].Tag.ToString().Split('|')[0];
                    string dbname = lv_fabuGoods.SelectedItems[0].Tag.ToString().Split('|')[1];
                    Helper.Goods_yulan(idstr, dbname);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            
        }

        /// <summary>
        /// Copies the title column of the first selected row to the clipboard; with nothing
        /// selected it does nothing.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            if (lv_fabuGoods.SelectedItems.Count > 0)
            {
                string copy_str = lv_fabuGoods.SelectedItems[0].SubItems[1].Text;
                Clipboard.SetDataObject(copy_str);
            }
        }

        /// <summary>
        /// Same Tag parsing as the preview item; the row's goods is opened through
        /// Helper.HouTai_edit.
        /// </summary>
        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            if (lv_fabuGoods.SelectedItems.Count > 0)
            {
                string idstr = lv_fabuGoods.SelectedItems[0].Tag.ToString().Split('|')[0];
                string dbname = lv_fabuGoods.SelectedItems[0].Tag.ToString().Split('|')[1];
                Helper.HouTai_edit(idstr, dbname);
            }
        }

        /// <summary>
        /// Opens a fixed page address through Helper.Open_Moren_url; it does not depend on the
        /// selection.
        /// </summary>
        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            string url = "https://d.weidian.com/index/?spider_token=6671&spider=seller_pc.item_add._.1#/index";
            Helper.Open_Moren_url(url);
        }


        #region 处理列表发布状态
        /// <summary>
        /// 处理Listview对应Tag的下标值
        /// </summary>
        /// <param name="idstr">产品库Id不是数据库Id</param>
        /// <returns></returns>
        int GetIndex_lv(string idstr)
        {
            // Linear scan for the first row whose Tag id equals idstr; returns -1 when none
            // matches, and duplicate ids always resolve to the earliest row. It reads controls, so
            // it must run on the UI thread, as common_fabu does through JieMian.
            int index = -1;
            for (int i = 0; i < lv_fabuGoods.Items.Count; i++)
            {
                string ids_str = lv_fabuGoods.Items[i].Tag.ToString().Split('|')[0];

                if (ids_str == idstr)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }
        #endregion

        /// <summary>
        /// Treats a URL as existing only when it downloads and decodes as an image larger than 1
        /// pixel in both width and height; a 1×1 image or a 1-pixel-wide strip returns false, as
        /// does any exception from creating the request, fetching or decoding.
        /// </summary>
        private bool RemoteFileExists(string fileUrl)
        {
            bool result = false;

            WebResponse response = null;

            try
            {
                
                WebRequest wr = WebRequest.Create(fileUrl);

                
                response = wr.GetResponse();
                

                result = response == null ? false : true;
                Stream stream = response.GetResponseStream();
                
                
                Image img = Image.FromStream(stream);
                if (img.Width <= 1 || img.Height <= 1)
                {
                    result = false;
                }
            }
            catch (Exception)
            {
                result = false;
            }

            finally
            {
                // Closing the response in finally releases the connection whether or not decoding
                // succeeded.
                if (response != null)
                {
                    response.Close();
                }
            }

            return result;
        }


        /// <summary>
        /// Stores "1" or "0" under the checkbox's own name. TheadIssue and common_fabu read these
        /// keys through Helper.GetValue during a run, so a change made mid-run can apply from the
        /// next read.
        /// </summary>
        private void saveState(string type)
        {
            switch (type)
            {
                case "cb_KuaiSuUp":
                    string key_KuaiSu = "cb_KuaiSuUp";
                   
                    string value_KuaiSu = cb_KuaiSuUp.Checked ? "1" : "0";
                    WeiDian.common.Helper.SaveValue(key_KuaiSu, value_KuaiSu);

                    break;
                case "cb_Suiji":

                    string key_Suiji = "cb_Suiji";
                    string value_Suiji = cb_Suiji.Checked ? "1" : "0";
                    WeiDian.common.Helper.SaveValue(key_Suiji, value_Suiji);
                    break;
                case "cb_HHBiaoti":

                    string key_HHBiaoti = "cb_HHBiaoti";
                    string value_HHBiaoti = cb_HHBiaoti.Checked ? "1" : "0";
                    WeiDian.common.Helper.SaveValue(key_HHBiaoti, value_HHBiaoti);
                    break;
                case "cb_HHMiaoShu":

                    string key_HHMiaoShu = "cb_HHMiaoShu";
                    string value_HHMiaoShu = cb_HHMiaoShu.Checked ? "1" : "0";
                    WeiDian.common.Helper.SaveValue(key_HHMiaoShu, value_HHMiaoShu);
                    break;
                case "cb_Shangjia":

                    string key_Shangjia = "cb_Shangjia";
                    string value_Shangjia = cb_Shangjia.Checked ? "1" : "0";
                    WeiDian.common.Helper.SaveValue(key_Shangjia, value_Shangjia);
                    break;
                case "cb_HaveTishi":

                    string key_HaveTishi = "cb_HaveTishi";
                    string value_HaveTishi = cb_HaveTishi.Checked ? "1" : "0";
                    WeiDian.common.Helper.SaveValue(key_HaveTishi, value_HaveTishi);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// With GlobalParams.softtype "1" the option is refused: Helper.TiShiShengTu_Show is called
        /// and the box is unchecked, which raises this handler again and saves "0"; the outer call
        /// then saves "0" once more.
        /// </summary>
        private void cb_KuaiSuUp_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_KuaiSuUp.Checked)
            {
                if (GlobalParams.softtype == "1")
                {
                    WeiDian.common.Helper.TiShiShengTu_Show();
                    cb_KuaiSuUp.Checked = false;
                }

            }
            saveState("cb_KuaiSuUp");
        }

        /// <summary>
        /// Same refusal as cb_KuaiSuUp when GlobalParams.softtype is "1".
        /// </summary>
        private void cb_Suiji_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_Suiji.Checked)
            {
                if (GlobalParams.softtype == "1")
                {
                    WeiDian.common.Helper.TiShiShengTu_Show();
                    cb_Suiji.Checked = false;
                }

            }
            saveState("cb_Suiji");
        }

        private void cb_HHBiaoti_CheckedChanged(object sender, EventArgs e)
        {
            saveState("cb_HHBiaoti");
        }

        private void cb_HHMiaoShu_CheckedChanged(object sender, EventArgs e)
        {
            saveState("cb_HHMiaoShu");
        }

        private void cb_Shangjia_CheckedChanged(object sender, EventArgs e)
        {
            saveState("cb_Shangjia");
        }

        private void cb_HaveTishi_CheckedChanged(object sender, EventArgs e)
        {
            saveState("cb_HaveTishi");
        }

        /// <summary>
        /// Only ever checks boxes; a stored "0" leaves the designer default of unchecked.
        /// </summary>
        private void LoadGoods_gongneng()
        {
            if (Helper.GetValue("cb_KuaiSuUp") == "1")
            {
                cb_KuaiSuUp.Checked = true;
            }
            if (Helper.GetValue("cb_Suiji") == "1")
            {
                cb_Suiji.Checked = true;
            }
            if (Helper.GetValue("cb_HHBiaoti") == "1")
            {
                cb_HHBiaoti.Checked = true;
            }
            if (Helper.GetValue("cb_HHMiaoShu") == "1")
            {
                cb_HHMiaoShu.Checked = true;
            }
            if (Helper.GetValue("cb_Shangjia") == "1")
            {
                cb_Shangjia.Checked = true;
            }
            if (Helper.GetValue("cb_HaveTishi") == "1")
            {
                cb_HaveTishi.Checked = true;
            }
        }

        #region 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Standard designer disposal: components holds the context menu, which was created with
        /// this.components as its container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The context menu is attached to the form rather than to lv_fabuGoods,
        /// so it opens anywhere on the form, and its handlers act on lv_fabuGoods.SelectedItems.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(issue_Goods));
            this.lv_fabuGoods = new System.Windows.Forms.ListView();
            this.ch_Xuhao = new System.Windows.Forms.ColumnHeader();
            this.ch_BiaoTi = new System.Windows.Forms.ColumnHeader();
            this.ch_FabuState = new System.Windows.Forms.ColumnHeader();
            this.cb_KuaiSuUp = new System.Windows.Forms.CheckBox();
            this.cb_Suiji = new System.Windows.Forms.CheckBox();
            this.cb_HHBiaoti = new System.Windows.Forms.CheckBox();
            this.cb_HHMiaoShu = new System.Windows.Forms.CheckBox();
            this.cb_Shangjia = new System.Windows.Forms.CheckBox();
            this.cb_HaveTishi = new System.Windows.Forms.CheckBox();
            this.btn_fabu = new System.Windows.Forms.Button();
            this.btn_StopFabu = new System.Windows.Forms.Button();
            this.txt_ShowInfo = new System.Windows.Forms.TextBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lv_fabuGoods
            // 
            this.lv_fabuGoods.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ch_Xuhao,
            this.ch_BiaoTi,
            this.ch_FabuState});
            this.lv_fabuGoods.FullRowSelect = true;
            this.lv_fabuGoods.GridLines = true;
            this.lv_fabuGoods.Location = new System.Drawing.Point(1, 2);
            this.lv_fabuGoods.Margin = new System.Windows.Forms.Padding(2);
            this.lv_fabuGoods.Name = "lv_fabuGoods";
            this.lv_fabuGoods.Size = new System.Drawing.Size(588, 318);
            this.lv_fabuGoods.TabIndex = 0;
            this.lv_fabuGoods.UseCompatibleStateImageBehavior = false;
            this.lv_fabuGoods.View = System.Windows.Forms.View.Details;
            // 
            // ch_Xuhao
            // 
            this.ch_Xuhao.Text = "序号";
            this.ch_Xuhao.Width = 75;
            // 
            // ch_BiaoTi
            // 
            this.ch_BiaoTi.Text = "标题";
            this.ch_BiaoTi.Width = 342;
            // 
            // ch_FabuState
            // 
            this.ch_FabuState.Text = "发布状态";
            this.ch_FabuState.Width = 340;
            // 
            // cb_KuaiSuUp
            // 
            this.cb_KuaiSuUp.AutoSize = true;
            this.cb_KuaiSuUp.Location = new System.Drawing.Point(598, 54);
            this.cb_KuaiSuUp.Margin = new System.Windows.Forms.Padding(2);
            this.cb_KuaiSuUp.Name = "cb_KuaiSuUp";
            this.cb_KuaiSuUp.Size = new System.Drawing.Size(120, 16);
            this.cb_KuaiSuUp.TabIndex = 2;
            this.cb_KuaiSuUp.Text = "使用快捷上传模式";
            this.cb_KuaiSuUp.UseVisualStyleBackColor = true;
            this.cb_KuaiSuUp.CheckedChanged += new System.EventHandler(this.cb_KuaiSuUp_CheckedChanged);
            // 
            // cb_Suiji
            // 
            this.cb_Suiji.AutoSize = true;
            this.cb_Suiji.Location = new System.Drawing.Point(598, 90);
            this.cb_Suiji.Margin = new System.Windows.Forms.Padding(2);
            this.cb_Suiji.Name = "cb_Suiji";
            this.cb_Suiji.Size = new System.Drawing.Size(120, 16);
            this.cb_Suiji.TabIndex = 3;
            this.cb_Suiji.Text = "发布顺序随机模式";
            this.cb_Suiji.UseVisualStyleBackColor = true;
            this.cb_Suiji.CheckedChanged += new System.EventHandler(this.cb_Suiji_CheckedChanged);
            // 
            // cb_HHBiaoti
            // 
            this.cb_HHBiaoti.AutoSize = true;
            this.cb_HHBiaoti.Location = new System.Drawing.Point(598, 128);
            this.cb_HHBiaoti.Margin = new System.Windows.Forms.Padding(2);
            this.cb_HHBiaoti.Name = "cb_HHBiaoti";
            this.cb_HHBiaoti.Size = new System.Drawing.Size(108, 16);
            this.cb_HHBiaoti.TabIndex = 4;
            this.cb_HHBiaoti.Text = "货号加标题后面";
            this.cb_HHBiaoti.UseVisualStyleBackColor = true;
            this.cb_HHBiaoti.CheckedChanged += new System.EventHandler(this.cb_HHBiaoti_CheckedChanged);
            // 
            // cb_HHMiaoShu
            // 
            this.cb_HHMiaoShu.AutoSize = true;
            this.cb_HHMiaoShu.Location = new System.Drawing.Point(598, 167);
            this.cb_HHMiaoShu.Margin = new System.Windows.Forms.Padding(2);
            this.cb_HHMiaoShu.Name = "cb_HHMiaoShu";
            this.cb_HHMiaoShu.Size = new System.Drawing.Size(108, 16);
            this.cb_HHMiaoShu.TabIndex = 5;
            this.cb_HHMiaoShu.Text = "货号加描述后面";
            this.cb_HHMiaoShu.UseVisualStyleBackColor = true;
            this.cb_HHMiaoShu.CheckedChanged += new System.EventHandler(this.cb_HHMiaoShu_CheckedChanged);
            // 
            // cb_Shangjia
            // 
            this.cb_Shangjia.AutoSize = true;
            this.cb_Shangjia.Location = new System.Drawing.Point(598, 206);
            this.cb_Shangjia.Margin = new System.Windows.Forms.Padding(2);
            this.cb_Shangjia.Name = "cb_Shangjia";
            this.cb_Shangjia.Size = new System.Drawing.Size(132, 16);
            this.cb_Shangjia.TabIndex = 6;
            this.cb_Shangjia.Text = "发布后放入下架仓库";
            this.cb_Shangjia.UseVisualStyleBackColor = true;
            this.cb_Shangjia.CheckedChanged += new System.EventHandler(this.cb_Shangjia_CheckedChanged);
            // 
            // cb_HaveTishi
            // 
            this.cb_HaveTishi.AutoSize = true;
            this.cb_HaveTishi.Location = new System.Drawing.Point(598, 247);
            this.cb_HaveTishi.Margin = new System.Windows.Forms.Padding(2);
            this.cb_HaveTishi.Name = "cb_HaveTishi";
            this.cb_HaveTishi.Size = new System.Drawing.Size(132, 16);
            this.cb_HaveTishi.TabIndex = 7;
            this.cb_HaveTishi.Text = "全发完后有信息提示";
            this.cb_HaveTishi.UseVisualStyleBackColor = true;
            this.cb_HaveTishi.CheckedChanged += new System.EventHandler(this.cb_HaveTishi_CheckedChanged);
            // 
            // btn_fabu
            // 
            this.btn_fabu.Location = new System.Drawing.Point(609, 324);
            this.btn_fabu.Margin = new System.Windows.Forms.Padding(2);
            this.btn_fabu.Name = "btn_fabu";
            this.btn_fabu.Size = new System.Drawing.Size(109, 43);
            this.btn_fabu.TabIndex = 15;
            this.btn_fabu.Text = "开始发布";
            this.btn_fabu.UseVisualStyleBackColor = true;
            this.btn_fabu.Click += new System.EventHandler(this.btn_fabu_Click);
            // 
            // btn_StopFabu
            // 
            this.btn_StopFabu.Location = new System.Drawing.Point(609, 389);
            this.btn_StopFabu.Margin = new System.Windows.Forms.Padding(2);
            this.btn_StopFabu.Name = "btn_StopFabu";
            this.btn_StopFabu.Size = new System.Drawing.Size(109, 43);
            this.btn_StopFabu.TabIndex = 16;
            this.btn_StopFabu.Text = "停止发布";
            this.btn_StopFabu.UseVisualStyleBackColor = true;
            this.btn_StopFabu.Click += new System.EventHandler(this.btn_StopFabu_Click);
            // 
            // txt_ShowInfo
            // 
            this.txt_ShowInfo.Location = new System.Drawing.Point(1, 324);
            this.txt_ShowInfo.Margin = new System.Windows.Forms.Padding(2);
            this.txt_ShowInfo.Multiline = true;
            this.txt_ShowInfo.Name = "txt_ShowInfo";
            this.txt_ShowInfo.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txt_ShowInfo.Size = new System.Drawing.Size(588, 146);
            this.txt_ShowInfo.TabIndex = 17;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(161, 92);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(160, 22);
            this.toolStripMenuItem1.Text = "商品预览";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(160, 22);
            this.toolStripMenuItem2.Text = "复制标题";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(160, 22);
            this.toolStripMenuItem3.Text = "在网页后台编辑";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(160, 22);
            this.toolStripMenuItem4.Text = "打开编辑列表页";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
            // 
            // issue_Goods
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.ClientSize = new System.Drawing.Size(729, 470);
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add(this.txt_ShowInfo);
            this.Controls.Add(this.btn_StopFabu);
            this.Controls.Add(this.btn_fabu);
            this.Controls.Add(this.cb_HaveTishi);
            this.Controls.Add(this.cb_Shangjia);
            this.Controls.Add(this.cb_HHMiaoShu);
            this.Controls.Add(this.cb_HHBiaoti);
            this.Controls.Add(this.cb_Suiji);
            this.Controls.Add(this.cb_KuaiSuUp);
            this.Controls.Add(this.lv_fabuGoods);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.Name = "issue_Goods";
            this.Text = "发布商品";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.issue_Goods_FormClosed);
            this.Load += new System.EventHandler(this.issue_Goods_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView lv_fabuGoods;
        private System.Windows.Forms.CheckBox cb_KuaiSuUp;
        private System.Windows.Forms.CheckBox cb_Suiji;
        private System.Windows.Forms.CheckBox cb_HHBiaoti;
        private System.Windows.Forms.CheckBox cb_HHMiaoShu;
        private System.Windows.Forms.CheckBox cb_Shangjia;
        private System.Windows.Forms.CheckBox cb_HaveTishi;
        private System.Windows.Forms.Button btn_fabu;
        private System.Windows.Forms.Button btn_StopFabu;
        private System.Windows.Forms.ColumnHeader ch_Xuhao;
        private System.Windows.Forms.ColumnHeader ch_BiaoTi;
        private System.Windows.Forms.ColumnHeader ch_FabuState;
        private System.Windows.Forms.TextBox txt_ShowInfo;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;

    }

}
