/*
 * Lists a shop's items page by page from the platform's item-list API, shows each one as a
 * tickable picture tile in the panel, and lets the user list, delist or delete the ticked items in
 * bulk. The load button starts a background worker. The worker collects every requested page into
 * list_items, can keep only titles that contain the keyword, and then adds one tile per item
 * through Invoke, while BeginInvoke updates the log and the progress bar. The isStop flag is
 * shared with the stop button and ends both loops early. The batch button starts a second thread,
 * which asks for confirmation on the UI thread, sends one request per ticked tile that carries an
 * item, and logs each result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using WeiDian.common;
using WeiDian.Model.GoodsGuanLi;

namespace WeiDian
{
    public partial class Guanli_Goods : Form
    {
        #region 声明变量

        /// <summary>
        /// Items gathered by the current load. The list is cleared at the start of each load and
        /// filled page by page on the worker. It is replaced by the filtered list when the keyword
        /// box is ticked, and tile i in the panel is built from entry i.
        /// </summary>
        List<Model_items> list_items = new List<Model_items>();
        /// <summary>
        /// 要加载的线程
        /// </summary>
        Thread trd;
        /// <summary>
        /// 是否停止加载
        /// </summary>
        bool isStop = false;

        #endregion

        public Guanli_Goods()
        {
            InitializeComponent();
        }

        private void Guanli_Goods_Load(object sender, EventArgs e)
        {
            
        }

        private void btn_Jiazai_Click(object sender, EventArgs e)
        {
            // When GlobalParams.softtype is "1", only Helper.TiShiShengTu_Show runs and nothing
            // loads; the same check guards the batch button.
            if (GlobalParams.softtype == "1")
            {
                Helper.TiShiShengTu_Show();
            }
            else
            {
                // The button stays disabled until the worker ends or rejects the pages; the stop
                // button uses this to tell that a load is running.
                btn_Jiazai.Enabled = false;
                isStop = false;
                list_items.Clear();
                //界面还原
                flowLayoutPanel1.Controls.Clear();
                txt_info.Text = "";
                // Presets the batch action to fit what is loaded. On-sale items can only be
                // delisted or deleted and delisted items can only be listed or deleted, so the
                // action that repeats their current state is disabled.
                if (rb_Chushou.Checked)
                {
                    rb_PL_Shangjia.Enabled = false;
                    rb_PL_Xiajia.Enabled = true;
                    rb_PL_Xiajia.Checked = true;
                }
                else if (rb_Xiajia.Checked)
                {
                    rb_PL_Xiajia.Enabled = false;
                    rb_PL_Shangjia.Enabled = true;
                    rb_PL_Shangjia.Checked = true;
                }

                DoThread();
            }
        }

        private void DoThread()
        {
            // The thread is kept in trd so the stop button can suspend and resume it; as a
            // background thread it does not keep the process alive after the window closes.
            trd = new Thread(new ThreadStart(() => TheadLoadGoods()));
            trd.IsBackground = true;
            trd.Start();
        }

        /// <summary>
        /// 多线程生成图片控件
        /// </summary>
        private void TheadLoadGoods()
        {
            // Maps the list choice to the API status value: on sale sends "1" and delisted sends
            // "2".
            string iswork = ""; //商品上架状态
            if (rb_Chushou.Checked)
            {
                iswork = "1";
            }
            else if (rb_Xiajia.Checked)
            {
                iswork = "2";
            }
            try
            {
                //查询商品数据集合
                int yema1 = 0;
                int yema2 = 0;
                // A blank page box counts as page 0; text that int.Parse rejects throws and lands
                // in the catch below.
                if (!string.IsNullOrEmpty(tb_yeShu1.Text.Trim(' ')))
                {
                    yema1 = int.Parse(tb_yeShu1.Text.Trim(' '));
                }
                if (!string.IsNullOrEmpty(tb_yeShu2.Text.Trim(' ')))
                {
                    yema2 = int.Parse(tb_yeShu2.Text.Trim(' '));
                }
                // Pages are inclusive: boxes 1 and 2 request pages 1 and 2, up to 100 items at 50
                // per page, while 3 and 1 fall to the else branch.
                if (yema1 <= yema2)
                {

                    //获取页码集合
                    List<string> list_yema = GetYema_list(yema1, yema2);
                    if (list_yema.Count > 0)
                    {
                        //获取商品集合（停止加载后不再取后面的页）
                        for (int i = 0; i < list_yema.Count && !isStop; i++)
                        {
                            // A page that the API answers with an error adds nothing, so later
                            // pages still load.
                            List<Model_items> list_one = GetItems_model(iswork, list_yema[i]);
                            list_items.AddRange(list_one);
                        }

                        //判断是否按Title加载
                        if (cb_BiaoTi_key.Checked)
                        {
                            // Filtering runs after all pages are fetched, so caption numbers and
                            // progress counts cover only the matching items.
                            list_items = GetlistByKeyStr(list_items, txt_key.Text.Trim(' '));
                        }
                        //生成控件并添加
                        if (list_items.Count > 0)
                        {
                            // 停止加载后不再加载后面的商品
                            for (int i = 0; i < list_items.Count && !isStop; i++)
                            {
                                //获取图片
                                UserControl2 uc2 = new UserControl2();
                                uc2.isGouXuan = true;
                                // Only an item whose first image is a web address gets a caption,
                                // a picture, a Tag and a handler. Any other item becomes a blank
                                // tile with no Tag, which the batch thread skips. An item with an
                                // empty imgs list throws here and ends the load.
                                if (list_items[i].imgs[0].Contains("http://") || list_items[i].imgs[0].Contains("https://"))
                                {
                                    // Captions are numbered from 1, so the third item shows as
                                    // "(3)" followed by its name.
                                    uc2.Text = "(" + (i + 1) + ")" + list_items[i].item_name;
                                    // The image is fetched synchronously on the worker, one item
                                    // at a time, so each tile waits for its own download.
                                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(list_items[i].imgs[0]);
                                    request.Method = "GET";
                                    // 用完即关闭响应，释放连接
                                    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                                    using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                                    {
                                        Stream stream_img = response.GetResponseStream();
                                        uc2.Image = Image.FromStream(stream_img);
                                    }
                                    uc2.Tag = list_items[i];
                                    uc2.CheckedChanged += new EventHandler(Uc2_CheckedChanged);
                                }
                                //添加控件
                                AddKJDelegate Akj = new AddKJDelegate(this.addControl);
                                // Invoke waits until the UI thread has added the tile, so tiles
                                // appear in list order before that item's progress step.
                                flowLayoutPanel1.Invoke(Akj, new object[] { uc2 });

                                //进度刷新
                                Run(i + 1, list_items.Count);
                            }

                        }
                        // 没有商品或停止加载时也要恢复加载按钮（在界面线程上）
                        this.Invoke(new Action(() => { btn_Jiazai.Enabled = true; }));
                    }
                }
                else
                {
                    // Marshalled to the UI thread, as WinForms requires for changing controls.
                    // Pages 5 to 2 land here: the message is shown, the bar is cleared and the
                    // button is given back.
                    this.Invoke(new Action(() =>
                    {
                        MessageBox.Show("请填写正确的页码！");
                        this.pb_Jindu.Value = 0;
                        btn_Jiazai.Enabled = true;
                    }));
                    return;
                }
            }
            catch (Exception ex)
            {
               // Any failure here, from parsing, the web request, the JSON or an image, ends the
               // whole loop, and the rest of the items are not shown. The load button comes back
               // so the user can load again; nothing is shown once the window is closed.
               Helper.JieMian(this, () =>
               {
                   MessageBox.Show(ex.Message);
                   btn_Jiazai.Enabled = true;
               });
            }
        }

        private void Uc2_CheckedChanged(object sender, EventArgs e)
        {
            UserControl2 uc2 = (UserControl2)sender;
            if (uc2.isChanged)
            {
                string tag = uc2.Tag.ToString();
            }
        }

        //添加控件的委托
        private delegate void AddKJDelegate(UserControl2 u2);

        /// <summary>
        /// 添加控件到flowlayout
        /// </summary>
        private void addControl(UserControl2 uc2)
        {
            flowLayoutPanel1.Controls.Add(uc2);
        }
        //文本框与进度条的委托和回调委托
        private delegate void MyDelegate(int s, int total);
        /// <summary>
        /// Both updates are posted with BeginInvoke, so the worker does not wait for the UI thread.
        /// Each update is skipped while its control has no window handle.
        /// </summary>
        private void Run(int s, int total)
        {
            MyDelegate txtshowc = new MyDelegate(txtshow);
            if (txt_info.IsHandleCreated)
                txt_info.BeginInvoke(txtshowc, new object[] { s, total });
            //pb
            MyDelegate pbshowc = new MyDelegate(pbshow);
            if (pb_Jindu.IsHandleCreated)
                pb_Jindu.BeginInvoke(pbshowc, new object[] { s, total });
        }

        private void txtshow(int s, int total)
        {
            this.txt_info.AppendText("正在加载第" + s + "/" + total + "个商品" + "\r\n");
        }

        private void pbshow(int s, int total)
        {
            // Maximum is set before Value so that Value stays in range. For example, after a load
            // of 5 items, item 6 of a new load of 10 first raises Maximum to 10; setting Value 6
            // while Maximum was still 5 would throw.
            this.pb_Jindu.Maximum = total;
            this.pb_Jindu.Value = s;
        }

        private void tb_yeShu1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Each key press in the page boxes is passed to Helper.txtInputNum together with its
            // box.
            Helper.txtInputNum(e, tb_yeShu1);
        }

        private void tb_yeShu2_KeyPress(object sender, KeyPressEventArgs e)
        {
            Helper.txtInputNum(e, tb_yeShu2);
        }

        #region 通过页面获取并处理产品信息
        /// <summary>
        /// 获取商品参数
        /// </summary>
        /// <param name="shangjia_state"></param>
        /// <param name="yema"></param>
        /// <returns></returns>
        public List<Model_items> GetItems_model(string shangjia_state, string yema)
        {
            // This local shadows the field of the same name; an error reply returns this empty
            // list rather than null.
            List<Model_items> list_items = new List<Model_items>();
            //拼接参数字符串
            string Urlapi = "https://api.vdian.com/api";
            // The form body is built by concatenation: status is inserted unquoted and page_num
            // quoted, so status "2" and page "3" yield "status":2 and "page_num":"3". The access
            // token comes from Helper.GetValue.
            string data_param = "param={\"page_size\":\"50\",\"status\":" + shangjia_state + ",\"orderby\":\"1\",\"page_num\":\"" + yema + "\"}&public={\"method\":\"vdian.item.list.get\",\"format\":\"json\",\"access_token\":\"" + Helper.GetValue("access_token") + "\",\"version\":\"1.1\"}";
            string content = HttpHelper.HttpPost(Urlapi, data_param);
            Back_Guanli back_models = JsonConvert.DeserializeObject<Back_Guanli>(content);
            // A page counts only when status_code is "0" and status_reason is empty; anything else
            // yields the empty list.
            if (back_models.status.status_code == "0" && string.IsNullOrEmpty(back_models.status.status_reason))
            {
                list_items = back_models.result.items;
            }
            return list_items;
        }
        #endregion

        public List<string> GetYema_list(int yema1, int yema2)
        {
            List<string> list = new List<string>();
            // Returns the pages as strings, from yema1 through yema2: 2 and 4 give "2", "3", "4",
            // and equal values give a single page.
            for (int i = yema1; i <= yema2; i++)
            {
                list.Add(i.ToString());
            }

            return list;
        }

        private void btn_stopJiazai_Click(object sender, EventArgs e)
        {
            // Only acts while a load is running: the load button is disabled for the whole load,
            // and the worker must be in the Running or Background state. Suspend freezes the
            // worker while the question is shown. Yes resumes it only to finish the page or item it
            // is on, after which it ends and re-enables the load button; No resumes it where it stopped.
            if (btn_Jiazai.Enabled == false && ((trd.ThreadState == ThreadState.Running) || (trd.ThreadState == ThreadState.Background)))
            {
                trd.Suspend();

                DialogResult dr = MessageBox.Show("正在加载图片，现在停止有些图片将显示不出来，是否停止加载？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes)
                {
                    // 让加载线程继续到结束，不让它一直挂起；它结束时恢复加载按钮
                    isStop = true;
                    trd.Resume();
                }
                else
                {
                    trd.Resume();
                }
            }
        }

        private List<Model_items> GetlistByKeyStr(List<Model_items> list_old, string key_str)
        {
            List<Model_items> list_new = new List<Model_items>();
            //判断输入框是否有文字
            if (string.IsNullOrEmpty(key_str))
            {
                // An empty key returns the original list object itself, unfiltered.
                return list_old;
            }
            else
            {
                if (list_old.Count > 0)
                {
                    for (int i = 0; i < list_old.Count; i++)
                    {
                        // string.Contains is ordinal and case-sensitive, so the key "Shirt" keeps
                        // "Red Shirt" but not "red shirt".
                        if (list_old[i].item_name.Contains(key_str))
                        {
                            list_new.Add(list_old[i]);
                        }
                    }
                }

                return list_new;
            }
        }

        private void btn_Chuli_Click(object sender, EventArgs e)
        {
            if (GlobalParams.softtype == "1")
            {
                Helper.TiShiShengTu_Show();
            }
            else
            {
                //多线程
                Thread th = new Thread(new ThreadStart(() => Th_PL_Do()));
                // The batch runs on its own background thread, so the window stays responsive
                // while items are sent one by one.
                th.IsBackground = true;
                th.Start();
            }
        }

        private void Th_PL_Do()
        {
            // Only the checked action runs; if none of the three is checked, the thread ends
            // without doing anything.
            if (rb_PL_Shangjia.Checked)
            {
                // Invoke blocks this thread until the user answers the dialog on the UI thread; No
                // ends the thread with no change made.
                DialogResult dr = (DialogResult)this.Invoke(new Func<DialogResult>(() => MessageBox.Show("亲，确定要立即批量上架这些商品吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question)));
                if (dr == DialogResult.Yes)
                {
                    // Only controls that are ticked (isChanged) and carry an item are sent to the
                    // platform. The calls run one at a time in panel order, over the controls
                    // taken on the UI thread; the box, the log and the controls are touched there too,
                    // and the batch goes on without them once the window is closed.
                    foreach (UserControl2 uc in GetUc2_list())
                    {
                        if (uc.Tag != null && uc.isChanged == true)
                        {
                            Model_items mi = (Model_items)uc.Tag;
                            //上架
                            LogJieGuo(mi, Helper.WeiDidian_ShangXiaJia(mi.itemid, "1"), "上架");
                        }
                    }

                    // After a confirmed batch, every tile is disabled, so none can be ticked again
                    // until a new load replaces them.
                    Helper.JieMian(this, AllNoEnable);
                    return;
                }
                else
                {
                    return;
                }
            }
            else if (rb_PL_Xiajia.Checked)
            {
                // Same flow as listing, with status "2" sent for each ticked item.
                DialogResult dr = (DialogResult)this.Invoke(new Func<DialogResult>(() => MessageBox.Show("亲，确定要立即批量下架这些商品吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question)));
                if (dr == DialogResult.Yes)
                {
                    foreach (UserControl2 uc in GetUc2_list())
                    {
                        if (uc.Tag != null && uc.isChanged == true)
                        {
                            Model_items mi = (Model_items)uc.Tag;
                            //下架
                            LogJieGuo(mi, Helper.WeiDidian_ShangXiaJia(mi.itemid, "2"), "下架");
                        }
                    }

                    Helper.JieMian(this, AllNoEnable);
                    return;
                }
                else
                {
                    return;
                }
            }
            else if (rb_PL_Shanchu.Checked)
            {
                // Deletion calls Helper.WeiDidian_Del_Goods instead of a status change, and its
                // log lines use 删除.
                DialogResult dr = (DialogResult)this.Invoke(new Func<DialogResult>(() => MessageBox.Show("亲，确定要立即批量删除这些商品吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question)));
                if (dr == DialogResult.Yes)
                {
                    foreach (UserControl2 uc in GetUc2_list())
                    {
                        if (uc.Tag != null && uc.isChanged == true)
                        {
                            Model_items mi = (Model_items)uc.Tag;
                            //删除
                            LogJieGuo(mi, Helper.WeiDidian_Del_Goods(mi.itemid), "删除");
                        }
                    }

                    Helper.JieMian(this, AllNoEnable);
                    return;
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// 在界面线程上取面板里的商品控件
        /// </summary>
        private UserControl2[] GetUc2_list()
        {
            // ToArray takes a snapshot on the UI thread, so the batch loop walks a fixed array
            // rather than the live panel collection. OfType leaves out any control that is not a
            // UserControl2.
            return (UserControl2[])this.Invoke(new Func<UserControl2[]>(() => flowLayoutPanel1.Controls.OfType<UserControl2>().ToArray()));
        }

        /// <summary>
        /// 批量操作的结果写进日志：微店没有成功时记下它的返回，不写“已上架”“已下架”“已删除”
        /// </summary>
        private void LogJieGuo(Model_items mi, string res, string caozuo)
        {
            // Success means the reply contains "status_code":0 with no space. A listing then logs
            // "商品：<name>已上架"; otherwise it logs "上架失败：" followed by the raw reply.
            string jieguo = res.Contains("\"status_code\":0") ? "已" + caozuo : caozuo + "失败：" + res;
            Helper.JieMian(this, () => txt_info.AppendText("商品：" + mi.item_name + jieguo + "\r\n"));
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The foreach casts each panel control to UserControl2, since tiles are the only
            // controls addControl puts there. Ticking sets isChanged, the same flag the batch
            // reads.
            foreach (UserControl2 uc in flowLayoutPanel1.Controls)
            {
                uc.isChanged = true;
            }
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            foreach (UserControl2 uc in flowLayoutPanel1.Controls)
            {
                uc.isChanged = false;
            }
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            // Inverts each tile: tiles that are ticked, unticked and ticked become unticked,
            // ticked and unticked.
            foreach (UserControl2 uc in flowLayoutPanel1.Controls)
            {
                if (uc.isChanged)
                {
                    uc.isChanged = false;
                }
                else
                {
                    uc.isChanged = true;
                }
            }
        }

        #region 页面内控件禁用
        /// <summary>
        /// Called on the UI thread through Helper.JieMian after a confirmed batch.
        /// </summary>
        void AllNoEnable()
        {
            foreach (UserControl2 uc in flowLayoutPanel1.Controls)
            {
                uc.Enabled = false;
            }
        }
        #endregion
    }
}
