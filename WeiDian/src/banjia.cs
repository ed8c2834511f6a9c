/*
 * Collects product addresses that are typed, pasted or loaded from a file, checks them, and
 * processes each one on a background thread: product data is fetched, images are optionally
 * filtered, split and downloaded, and the product is stored in the database. The collect,
 * one-click move and image download buttons all go through CommonMethod with type 0, 1 or 2. It
 * gathers addresses in CommonGetGoodsUrl and normalizes them in CommonUrlGuolv on the UI thread,
 * which then starts a thread running TheadLoadGoods. For each address TheadLoadGoods fetches a
 * field dictionary and passes it to TheadGuolv, which handles the images under a lock and then
 * calls RuKu to build and insert a GoodsInfoModel and BingDataToDg to hand the stored row to the
 * host through BingDg. The host must assign the delegates change1, change2, fabu and BingDg and
 * the public settings such as cbgoodsType_Text and the pixel values before these buttons are used.
 */
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using WeiDian.Model;
using WeiDian.common;
using System.Drawing;
using System.Net.Sockets;
using CyviRo;
using System.Web;
using WeiDian.method;

namespace WeiDian
{
    public partial class banjia : Form
    {
        /// <summary>
        /// Signature of the change1, change2 and ClearKj callbacks, which the host assigns; btnShow
        /// and btnHide call them without a null check, so they must be set before those buttons are
        /// clicked.
        /// </summary>
        public delegate void ChangeState();

        /// <summary>
        /// Signature of fabu, which is called after a one-click move with the number of products
        /// handed to storage in that run.
        /// </summary>
        public delegate void FaBu(int rows);

        /// <summary>
        /// Signature of BingDg: it receives the rows just stored, the dated .sqlite path built in
        /// BingDataToDg, and -1 as the index.
        /// </summary>
        public delegate void BingData(DataTable dt, string savepath, int index_);

        public event EventHandler RevMsgEvent;

        /// <summary>
        /// Database ids of products stored in the current run; TheadGuolv puts RuKu's result here
        /// and BingDataToDg turns the list into the id list of its query.
        /// </summary>
        private List<int> idArray = new List<int>();

        private object thisLock = new object();

        private AutoResetEvent resetEvent = new AutoResetEvent(false);

        public int imgNum = 0;

        private string returnstr = "";

        private Thread threadzatu;

        public BingData BingDg;

        /// <summary>
        /// Only builds the designer controls; the delegates and public settings stay unset until
        /// the host assigns them.
        /// </summary>
        public banjia()
        {
            InitializeComponent();
        }

        #region 商品网址模块

        
        /// <summary>
        /// Replaces the single-address box with the clipboard's text.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {

            IDataObject iData = Clipboard.GetDataObject();

            txtgoodsUrl.Text = (string)iData.GetData(DataFormats.Text);


        }
        /// <summary>
        /// Append mode and import mode exclude each other: checking this box clears import mode and
        /// brings back the paste button. Unchecking it changes nothing else, so both boxes can end
        /// up unchecked, and then the paste button replaces the list instead of appending to it.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox1.Checked)
            {
                checkBox2.Checked = false;
                btnZhantie.Visible = true;
                btnDaoRuUrl.Visible = false;
            }
        }

        /// <summary>
        /// Import mode swaps the paste button for the file import button, which sits in the same
        /// spot at 436,41; unchecking import mode swaps them back.
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox2.Checked)
            {
                checkBox1.Checked = false;
                btnDaoRuUrl.Visible = true;
                btnZhantie.Visible = false;
            }
            else
            {
                btnDaoRuUrl.Visible = false;
                btnZhantie.Visible = true;
            }
        }

        /// <summary>
        /// Paste acts only while the import button is hidden, that is, outside import mode.
        /// </summary>
        private void btnZhantie_Click(object sender, EventArgs e)
        {
            // In append mode the clipboard text is added to the end followed by a line break, so
            // each paste starts a new line, and CommonGetGoodsUrl later splits the box on these
            // line breaks.
            if (checkBox1.Checked == true && btnDaoRuUrl.Visible == false)
            {
                IDataObject iData = Clipboard.GetDataObject();
                txtGoodsURLS.Text += (string)iData.GetData(DataFormats.Text) + "\r\n";
            }
            else if (checkBox1.Checked == false && btnDaoRuUrl.Visible == false)
            {
                // Without append mode the pasted text replaces the whole list.
                IDataObject iData = Clipboard.GetDataObject();
                txtGoodsURLS.Text = (string)iData.GetData(DataFormats.Text);
            }
        }

        /// <summary>
        /// Loads a text file chosen by the user into the multi-address box and replaces what was
        /// there; the whole file is read at once with Encoding.Default.
        /// </summary>
        private void btnDaoRuUrl_Click(object sender, EventArgs e)
        {

            OpenFileDialog file = new OpenFileDialog();
            file.InitialDirectory = @"C:\Users\Administrator\Desktop";
            // FilterIndex 1 selects the first entry, which matches every file (*.*) despite its
            // label.
            file.Filter = "文本文件|*.*|C#文件|*.cs|所有文件|*.*";
            file.RestoreDirectory = true;
            //设置过滤器索引  
            file.FilterIndex = 1;
            if (file.ShowDialog() == DialogResult.OK)
            {
                string path = file.FileName;
                txtGoodsURLS.Text = File.ReadAllText(path, Encoding.Default);
            }

        }
        #endregion

        #region 窗口设置


        /// <summary>
        /// Clears both address boxes; the collection log and the progress labels keep their
        /// content.
        /// </summary>
        private void btnClearUrl_Click(object sender, EventArgs e)
        {
            txtgoodsUrl.Text = "";
            txtGoodsURLS.Text = "";
        }

        /// <summary>
        /// Keeps the window above other windows while checked.
        /// </summary>
        private void cbabove_CheckedChanged(object sender, EventArgs e)
        {
            if (cbabove.Checked)
            {
                this.TopMost = true;
            }
            else
            {
                this.TopMost = false;
            }
        }

        private void cbtouming_CheckedChanged(object sender, EventArgs e)
        {
            if (cbtouming.Checked)//透明
            {
                this.Opacity = 0.8;
            }
            else
            {
                // WinForms clamps Opacity to the range 0 to 1, so 2 makes the form fully opaque.
                this.Opacity = 2;
            }
        }

        /// <summary>
        /// Makes the form top-most while change2 runs so that the shown window comes to the front,
        /// and then sets TopMost to false.
        /// </summary>
        private void btnShow_Click(object sender, EventArgs e)
        {
            if (!cbabove.Checked)
            {
                this.TopMost = true;
            }
            change2();
            this.TopMost = false;
        }

        /// <summary>
        /// Hiding is done entirely by the host's change1 callback.
        /// </summary>
        private void btnHide_Click(object sender, EventArgs e)
        {
            change1();
        }
        public ChangeState change1;
        public ChangeState change2;
        public ChangeState ClearKj;


        #endregion

        #region 其他设置
        /// <summary>
        /// Publishing callback supplied by the host. TheadLoadGoods calls it only in one-click move
        /// mode, after it has closed this form.
        /// </summary>
        public FaBu fabu;
        private void banjia_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Each login button stores its site name in the shared GlobalParams.urlstate and opens a
        /// new LoginUrl window without waiting for it. The three handlers differ only in that name.
        /// </summary>
        private void btnLoginTaobao_Click(object sender, EventArgs e)
        {
            LoginUrl login = new LoginUrl();
            GlobalParams.urlstate = "淘宝";
            login.Show();
        }

        private void btnLoginAli_Click(object sender, EventArgs e)
        {
            LoginUrl login = new LoginUrl();
            GlobalParams.urlstate = "阿里";
            login.Show();
        }

        private void btnLoginTianmao_Click(object sender, EventArgs e)
        {
            LoginUrl login = new LoginUrl();
            GlobalParams.urlstate = "天猫";
            login.Show();
        }
        #endregion

        #region 按钮采集模块
        //采集
        private void btnCaiJi_Click(object sender, EventArgs e)
        {
            // Buttons are disabled while CommonMethod checks the addresses on the UI thread.
            // CommonMethod returns as soon as the worker thread has started, so Suo(true)
            // re-enables the buttons while collection is still running.
            Suo(false);
            CommonMethod(0);
            Suo(true);

        }
        /// <summary>
        /// Enables or disables the buttons placed directly on the form, except show and hide.
        /// Controls is not searched recursively, so the buttons inside the tab pages (paste,
        /// import, login) are not affected.
        /// </summary>
        private void Suo(bool state)
        {
            foreach (Control item in this.Controls)
            {
                if (item is Button)
                {
                    Button btn = item as Button;
                    if (btn.Name != "btnShow" && btn.Name != "btnHide")
                    {
                        btn.Enabled = state;
                    }
                }
            }
        }
        //一键搬家
        public static string cbgoodsType_Text;
        /// <summary>
        /// Follows the same pattern as collection but uses type 1, the mode whose end closes the
        /// form and publishes through fabu.
        /// </summary>
        private void btnBanJia_Click(object sender, EventArgs e)
        {
            Suo(false);
            CommonMethod(1); Suo(true);
        }

        /// <summary>
        /// Type 2 downloads images to the folder stored under the txtImgSavePath setting.
        /// </summary>
        private void btnDownLoadImg_Click(object sender, EventArgs e)
        {
            Suo(false);
            CommonMethod(2); Suo(true);
        }


        /// <summary>
        /// Shared entry point for the three action buttons: type 0 collects, type 1 collects for a
        /// one-click move, and type 2 collects and copies images to the configured folder. Each
        /// type needs GlobalParams.state to be "1", cbgoodsLoadState to be 1 and at least one
        /// address, and type 2 also needs a save path. For types 1 and 2 a different state calls
        /// the authorization helpers instead; for type 0 nothing happens.
        /// </summary>
        private void CommonMethod(int type)
        {
            List<string> listgoodsInfo = new List<string>();
            List<string> listgoodsInfo_NO = new List<string>();
            List<string> errorInfo = new List<string>();
            if (type == 0)
            {
                idArray.Clear();//清空所有的新增ID记录
                if (GlobalParams.state == "1")
                {
                    if (GlobalParams.cbgoodsLoadState == 1)
                    {
                        CommonGetGoodsUrl(ref listgoodsInfo);
                        if (listgoodsInfo.Count > 0)
                        {
                            try
                            {
                                listgoodsInfo_NO = listgoodsInfo.Select(item => (string)item.Clone()).ToList();
                                List<string> listdefined = new List<string>();
                                // The last two arguments are an empty LocalSavePath and leixing 0,
                                // so there is no local copy and no publishing at the end.
                                CommonUrlGuolv(listgoodsInfo_NO, listgoodsInfo, errorInfo, 0, "", 0);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message); return;
                            }
                        }
                        else
                        {
                            MessageBox.Show("商品网址不能为空，请填写"); return;
                        }
                    }
                    else
                    {
                        MessageBox.Show("请点击更新分类按钮进行更新"); return;
                    }
                }
            }
            else if (type == 1)
            {
                idArray.Clear();
                if (GlobalParams.state == "1")
                {
                    if (GlobalParams.cbgoodsLoadState == 1)
                    {
                        CommonGetGoodsUrl(ref listgoodsInfo);
                        if (listgoodsInfo.Count > 0)
                        {
                            try
                            {
                                listgoodsInfo_NO = listgoodsInfo.Select(item => (string)item.Clone()).ToList();
                                List<string> listdefined = new List<string>();
                                // leixing 1 marks the one-click move, so the worker closes the
                                // form and calls fabu when it finishes.
                                CommonUrlGuolv(listgoodsInfo_NO, listgoodsInfo, errorInfo, 0, "", 1);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message); return;
                            }
                        }
                        else
                        {
                            MessageBox.Show("商品网址不能为空，请填写"); return;
                        }
                    }
                    else
                    {
                        MessageBox.Show("请点击更新分类按钮进行更新"); return;
                    }
                }
                else
                {
                    // Without the expected state the authorization helpers run instead of
                    // collection.
                    authorize.authorize.JumpWeb();
                    authorize.authorize.shouquan();
                }
            }         //下载图片
            else
            {
                // The image save path is read from the settings store; an empty value stops the
                // run before any address is checked.
                if (!string.IsNullOrEmpty(common.Helper.GetValue("txtImgSavePath")))
                {
                    if (GlobalParams.state == "1")
                    {
                        if (GlobalParams.cbgoodsLoadState == 1)
                        {
                            CommonGetGoodsUrl(ref listgoodsInfo);
                            if (listgoodsInfo.Count > 0)
                            {
                                try
                                {
                                    listgoodsInfo_NO = listgoodsInfo.Select(item => (string)item.Clone()).ToList();
                                    List<string> listdefined = new List<string>();
                                    // Type 2 passes the saved path as LocalSavePath, which makes
                                    // TheadGuolv copy the filtered images there.
                                    CommonUrlGuolv(listgoodsInfo_NO, listgoodsInfo, errorInfo, 2, common.Helper.GetValue("txtImgSavePath"), 0);
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(ex.Message); return;
                                }
                            }
                            else
                            {
                                MessageBox.Show("商品网址不能为空，请填写"); return;
                            }
                        }
                        else
                        {
                            MessageBox.Show("请点击更新分类按钮进行更新"); return;
                        }

                    }
                    else
                    {
                        authorize.authorize.JumpWeb();
                        authorize.authorize.shouquan();
                    }
                }
                else
                {
                    MessageBox.Show("请设置本地保存图片位置！"); return;
                }

            }


        }

        /// <summary>
        /// Worker-thread body. For each address line it splits off the custom fields, fetches the
        /// product dictionary, overlays a custom price, title and goods number, reports progress
        /// and hands the product to TheadGuolv. A null dictionary, meaning an unsupported platform,
        /// stops the whole run, and a product without a price is skipped. At the end, if no
        /// thread-pool worker is busy, it restores the labels and, in one-click move mode, closes
        /// the form and calls fabu.
        /// </summary>
        public void TheadLoadGoods(List<string> listgoodsInfo, int type, string LocalSavePath, int leixing)
        {
            try
            {
                int ss = 0;
                int rukuCount = 0;//交给入库的商品数，一键搬家按它发布
                foreach (string item in listgoodsInfo)
                {
                    // Type 0 means a line without "===" gives only the address, so the static
                    // GoodsJiaGe, GoodsBiaoti and GoodsHuoHao are not used here.
                    List<string> listdefined = GetDefinedList(item, 0);
                    string goodsUrl = listdefined[0];
                    try
                    {
                        PTCommonTools commonTools = new PTCommonTools();
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        // The four arguments of 1 and GlobalParams.softtype are passed unchanged
                        // to the shared fetcher.
                        dic = commonTools.Get_ItemInfo(goodsUrl, 1, 1, 1, 1, GlobalParams.softtype);
                        if (dic == null)
                        {
                            common.Helper.TiShiShengji_Show();
                            this.Invoke(new Action(() =>
                            {
                                lbljindu.ForeColor = Color.Red;
                                lbljindu.Width = 350;
                                lbljindu.Text = "正在加载第1/1个商品，已停止，此版本不支持该平台";
                            }));
                            // Returning here abandons the remaining addresses and skips the final
                            // label reset and the fabu call.
                            return;
                        }

                        if (!dic.ContainsKey("商品价格"))
                        {
                            MessageBox.Show("网址：" + goodsUrl + "价格不存在,请登录后获取价格之后采集！");
                            // A skipped product is not counted in rukuCount.
                            continue;
                        }
                        // The overlay applies only when the line has exactly four fields, and
                        // empty fields keep the fetched values. Example: "addr===59===新标题===A01"
                        // sets price 59, title 新标题 and goods number A01, while "addr===59" is
                        // padded to four fields by GetDefinedList and overrides only the price.
                        if (listdefined.Count == 4)
                        {
                            if (!string.IsNullOrEmpty(listdefined[1]))
                            {
                                dic["商品价格"] = listdefined[1];
                            }
                            if (!string.IsNullOrEmpty(listdefined[2]))
                            {
                                dic["商品标题"] = listdefined[2];
                            }
                            if (!string.IsNullOrEmpty(listdefined[3]))
                            {
                                if (!dic.ContainsKey("商品货号"))
                                {
                                    dic.Add("商品货号", listdefined[3]);
                                }
                                else
                                {
                                    dic["商品货号"] = listdefined[3];
                                }
                            }
                        }
                        // Progress is posted before the product is processed, with ss+1 as its
                        // one-based position.
                        Run(ss + 1, listgoodsInfo.Count);
                        TheadGuolv(dic, listdefined, type, LocalSavePath, goodsUrl);
                        rukuCount++;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                    ss++;
                }
                // GetMaxThreads minus GetAvailableThreads is the number of busy thread-pool
                // workers. The loader runs on a dedicated Thread, not a pool thread, so it is not
                // counted; while another pool job is running, the labels stay as they are and fabu
                // is not called.
                ThreadPool.GetMaxThreads(out int workerThreads, out int _);
                ThreadPool.GetAvailableThreads(out int availableThreads, out int _);
                if (workerThreads - availableThreads == 0)
                {
                    // 控件只在界面线程上改；窗口已关闭时不再更新
                    if (IsHandleCreated)
                    {
                        this.Invoke(new Action(() =>
                        {
                            label1.Visible = true;
                            lbljindu.Visible = false;
                            lblguolv.Visible = false;
                            // In the one-click move mode (leixing 1) the form closes first. fabu then
                            // receives the number of products handed to storage, so skipped lines
                            // do not pull earlier rows of the list into the publish.
                            if (leixing == 1)
                            {
                                Close();
                                fabu(rukuCount);
                            }
                        }));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Callback shapes for the progress labels: position and total, plus a step name for the
        /// image steps.
        /// </summary>
        private delegate void MyDelegate(int s, int total);
        private delegate void MyDelegate1(int s, int total, string type_name);
        /// <summary>
        /// Collects the 商品属性 value of every product handled. The list is static, so entries build
        /// up across runs and form instances, and this form does not clear it.
        /// </summary>
        public static List<string> list_dic_goodsShuxing = new List<string>();
        /// <summary>
        /// Processes one fetched product. Under lock(this) it builds the image lists, optionally
        /// drops small images, splits tall images, exports images to the program's download folder
        /// and copies the filtered set to LocalSavePath, with each step switched by a settings
        /// flag. After the lock it stores the product with RuKu and passes the new row to the host
        /// through BingDataToDg. An error in an image step is shown and the next step still runs; a
        /// storage error ends the method.
        /// </summary>
        public void TheadGuolv(Dictionary<string, string> dic, List<string> listzidingyiKL, int type, string LocalSavePath, string goodsUrlstr)
        {
            List<string> listimg = new List<string>();
            // The lock keeps these image steps from overlapping with other code that locks the
            // same form instance; the storing step that follows is outside the lock.
            lock (this)
            {
                if (dic.ContainsKey("商品属性"))
                {
                    list_dic_goodsShuxing.Add(dic["商品属性"]);
                }
                List<string> list_goodsImg = new List<string>();
                //取图片放在list_goodsImg
                List<string> list_master = new List<string>();
                List<string> list_content = new List<string>();
                List<string> list_sku = new List<string>();
                if (dic.Count > 0)
                {
                    // Image fields hold several addresses separated by "*M*-*FG2*"; a missing key
                    // becomes an empty string before splitting.
                    string[] img_masterArray = common.Helper.splitSpecial(dic.ContainsKey("商品主图") ? dic["商品主图"] : "", "*M*-*FG2*", true);//商品主图 拿出来
                    string[] img_contentArray = common.Helper.splitSpecial(dic.ContainsKey("商品详情图") ? dic["商品详情图"] : "", "*M*-*FG2*", true);//商品详情图 拿出来
                    string[] wearmap = common.Helper.splitSpecial(dic.ContainsKey("穿着效果图") ? dic["穿着效果图"] : "", "*M*-*FG2*", true);//穿着效果图拿出来
                    string[] propertymap = common.Helper.splitSpecial(dic.ContainsKey("整体款式图") ? dic["整体款式图"] : "", "*M*-*FG2*", true);//整体款式图拿出来;
                    string[] detailmap = common.Helper.splitSpecial(dic.ContainsKey("细节做工图") ? dic["细节做工图"] : "", "*M*-*FG2*", true);//细节做工图拿出来;

                    // Wear, overall-style and detail images are appended to the detail images in
                    // that order, so they are filtered, exported and numbered as detail images.
                    if (wearmap != null)
                    {
                        img_contentArray = img_contentArray.Concat(wearmap).ToArray();//商品详情图+ 穿着效果 形成新的 商品详情图
                    }
                    if (propertymap != null)
                    {
                        img_contentArray = img_contentArray.Concat(propertymap).ToArray();//商品详情图+ 商品效果 形成新的 商品详情图
                    }
                    if (detailmap != null)
                    {
                        img_contentArray = img_contentArray.Concat(detailmap).ToArray();//商品详情图+ 细节做工 形成新的 商品详情图
                    }

                    string[] img_skuArray = common.Helper.splitSpecial(dic.ContainsKey("商品SKU图") ? dic["商品SKU图"] : "", "*M*-*FG2*", true);//商品SKU图 拿出来
                    // Duplicate SKU images are removed before they join the image list.
                    img_skuArray = common.Helper.DelRepeatData(img_skuArray);
                    list_sku = img_skuArray.ToList();
                    // When there are no SKU images, the first colour property listed in the YanSe
                    // setting (names separated by '|') that exists in the dictionary is passed to
                    // Get_skuTu to get SKU images. If no name matches, Get_skuTu receives an empty
                    // string.
                    if (img_skuArray.Length == 0)
                    {
                        string seText = "";
                        // 先判断颜色
                        string yanse_shuxingName = common.Helper.GetValue("YanSe");
                        string[] names = yanse_shuxingName.Split('|');
                        foreach (string item in names)
                        {
                            if (dic.ContainsKey(item) == true)
                            {
                                seText = dic[item];
                                break;
                            }
                        }

                        try
                        {
                            //内部算法获取SKU图片资源文件
                            list_sku = common.Helper.Get_skuTu(seText);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }

                    }


                    // list_goodsImg keeps the order main, detail, SKU, and the index arithmetic in
                    // the LocalSavePath step depends on this order.
                    foreach (string v in img_masterArray)//循环获取商品主图
                    {
                        list_master.Add(v);//添加进list_master
                        list_goodsImg.Add(v);//添加到list_goodsImg
                    }

                    foreach (string v in img_contentArray)
                    {
                        list_content.Add(v);
                        list_goodsImg.Add(v);
                    }

                    foreach (string v in list_sku)
                    {
                        list_goodsImg.Add(v);
                    }


                }

                List<string> nj = new List<string>();
                // nj starts as a copy of every image, so the filter can remove entries from it
                // while the loop walks the unchanged original.
                nj = list_goodsImg.Select(item => (string)item.Clone()).ToList();
                // Filtering runs only when the cbGuolv setting is "1" and a minimum size was
                // given. Example: with ImgSetPxValue "400", an 800x300 image is removed because
                // its height is below 400. If int.Parse fails on a non-number, the catch shows the
                // message and ends the filtering.
                if (common.Helper.GetValue("cbGuolv") == "1" && !string.IsNullOrEmpty(ImgSetPxValue))
                {
                    try
                    {
                        for (int list_goodsImgindex = 0; list_goodsImgindex < list_goodsImg.Count; list_goodsImgindex++)
                        {
                            int width = 0;
                            int height = 0;
                            FilterImage.GetPhotoInfo(list_goodsImg[list_goodsImgindex].ToString(), ref width, ref height);
                            // An image is dropped when either side is smaller than the image size
                            // setting (txtImgSetPx) handed over by Form1.
                            if (width < int.Parse(ImgSetPxValue) || height < int.Parse(ImgSetPxValue))
                            {
                                nj.Remove(list_goodsImg[list_goodsImgindex]);
                            }
                            Run1(list_goodsImgindex + 1, list_goodsImg.Count, "过滤杂图");
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }

                // Splitting runs when cbImgSpilt is "1": each image taller than ImgSplitPxValue is
                // cut by SplitLongImg into the folder temp\<date>\<cleaned title> under the
                // working directory. This loop walks list_goodsImg, so images removed by the size
                // filter are still split.
                if (common.Helper.GetValue("cbImgSpilt") == "1")//图片分割
                {
                    try
                    {
                        String tempDirPath = Directory.GetCurrentDirectory() + @"\temp\" + DateTime.Now.ToString("yyyyMMdd") + @"\" + common.Helper.ClearTeShuFuHao(dic.ContainsKey("商品标题") ? dic["商品标题"] : "");
                        String savePath = common.Helper.SavePathHandle(tempDirPath);

                        if (!Directory.Exists(savePath))
                        {
                            Directory.CreateDirectory(savePath);
                        }
                        for (int index = 0; index < list_goodsImg.Count; index++)
                        {
                            int width = 0;
                            int height = 0;
                            ImageHelper.GetPhotoInfo(list_goodsImg[index], ref width, ref height);//获取本地地址或者web资源的宽长

                            // Only the height is compared with the split threshold; the width is
                            // read but does not affect this decision.
                            if (!string.IsNullOrEmpty(ImgSplitPxValue) && int.Parse(ImgSplitPxValue) < (height))
                            {
                                string fileName = list_goodsImg[index].Split('/').Last().Replace(".jpg", "");

                                // cbGuolvState and ImgSetPxValue are passed to the splitter
                                // together with the cleaned title and the folder; listimg is
                                // overwritten for every tall image.
                                listimg = ImageHelper.SplitLongImg(list_goodsImg[index], fileName, common.Helper.ClearTeShuFuHao(dic.ContainsKey("商品标题") ? dic["商品标题"] : ""), cbGuolvState, ImgSetPxValue, savePath);

                            }
                            Run1(index + 1, list_goodsImg.Count, "图片分离");
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }

                // Export runs when cbImgDownLoad is "1". A folder named after the cleaned title
                // under download\ gets 商品信息.txt with the title and price on two lines, followed by
                // every main, detail and SKU image, numbered from 1 within each kind. This export
                // uses the unfiltered lists.
                if (common.Helper.GetValue("cbImgDownLoad") == "1")//导出图片
                {
                    try
                    {
                        String tempDirPath = Directory.GetCurrentDirectory() + @"\download\" + common.Helper.ClearTeShuFuHao(dic.ContainsKey("商品标题") ? dic["商品标题"] : "");
                        String savePath = common.Helper.SavePathHandle(tempDirPath);
                        if (!System.IO.Directory.Exists(savePath))
                        {
                            System.IO.Directory.CreateDirectory(savePath);
                        }
                        String txtPath = savePath + @"\商品信息.txt";

                        if (!File.Exists(txtPath))
                        {
                            // File.Create returns an open stream; closing it at once releases the
                            // file so that writtxt can open it.
                            File.Create(txtPath).Close();
                        }

                        String text = (dic.ContainsKey("商品标题") ? dic["商品标题"] : "") + "\r\n" + (dic.ContainsKey("商品价格") ? dic["商品价格"] : "");
                        common.Helper.writtxt(text, txtPath);
                        //下载主图
                        if (list_master.Count > 0)
                        {
                            for (int index = 0; index < list_master.Count; index++)
                            {

                                // Main image size: with cbFirstSetSize "1" and cbAllSetSize "0",
                                // only the first main image is requested at 640x960; with
                                // cbAllSetSize "1", every main image is; otherwise no size is
                                // passed.
                                if (common.Helper.GetValue("cbFirstSetSize") == "1" && common.Helper.GetValue("cbAllSetSize") == "0")
                                {
                                    if (index == 0)
                                        ImageHelper.downloadSingleImg(list_master[index], savePath + @"\", "主图" + (index + 1), 640, 960);
                                    else
                                        ImageHelper.downloadSingleImg(list_master[index], savePath + @"\", "主图" + (index + 1));
                                }
                                else if (common.Helper.GetValue("cbAllSetSize") == "1")
                                {
                                    ImageHelper.downloadSingleImg(list_master[index], savePath + @"\", "主图" + (index + 1), 640, 960);
                                }
                                else
                                {
                                    ImageHelper.downloadSingleImg(list_master[index], savePath + @"\", "主图" + (index + 1));
                                }

                                Run1(index + 1, list_master.Count, "下载主图");
                            }
                        }

                        //下载详情图
                        if (list_content.Count > 0)
                        {
                            for (int index = 0; index < list_content.Count; index++)
                            {
                                ImageHelper.downloadSingleImg(list_content[index], savePath + @"\", "详情图" + (index + 1));
                                Run1(index + 1, list_content.Count, "下载详情图");
                            }
                        }

                        //下载SKU图
                        if (list_sku.Count > 0)
                        {
                            for (int index = 0; index < list_sku.Count; index++)
                            {
                                ImageHelper.downloadSingleImg(list_sku[index], savePath + @"\", "SKU图" + (index + 1));
                                Run1(index + 1, list_sku.Count, "下载SKU图");
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }


                // Only type 2 passes a save path. In that case the filtered list nj is copied into
                // <path>\<cleaned title>, together with an info file written as in the export
                // above.
                if (!string.IsNullOrEmpty(LocalSavePath))
                {
                    try
                    {
                        String tempDirPath = LocalSavePath + @"\" + common.Helper.ClearTeShuFuHao(dic.ContainsKey("商品标题") ? dic["商品标题"] : "");
                        String savePath = common.Helper.SavePathHandle(tempDirPath);
                        if (!System.IO.Directory.Exists(savePath))
                        {
                            System.IO.Directory.CreateDirectory(savePath);
                        }
                        String txtPath = savePath + @"\商品信息.txt";

                        if (!File.Exists(txtPath))
                        {
                            File.Create(txtPath).Close();
                        }

                        String text = (dic.ContainsKey("商品标题") ? dic["商品标题"] : "") + "\r\n" + (dic.ContainsKey("商品价格") ? dic["商品价格"] : "");
                        common.Helper.writtxt(text, txtPath);
                        if (!System.IO.Directory.Exists(savePath))
                        {
                            System.IO.Directory.CreateDirectory(savePath);
                        }

                        // File names come from the position in nj minus the counts of the earlier
                        // kinds. Example: with 3 main and 5 detail images and none filtered out,
                        // nj[3] becomes 详情图1 and nj[8] becomes SKU图1. Filtered-out images shift
                        // these numbers.
                        for (int index = 0; index < nj.Count; index++)
                        {
                            if (list_master.Contains(nj[index]))
                            {
                                ImageHelper.downloadSingleImg(nj[index], savePath + @"\", "主图" + (index + 1));
                            }
                            else if (list_content.Contains(nj[index]))
                            {
                                ImageHelper.downloadSingleImg(nj[index], savePath + @"\", "详情图" + (index + 1 - list_master.Count));
                            }
                            else if (list_sku.Contains(nj[index]))
                            {
                                ImageHelper.downloadSingleImg(nj[index], savePath + @"\", "SKU图" + (index + 1 - list_master.Count - list_content.Count));
                            }

                            Run2(index + 1, nj.Count);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }

            }
            try
            {
                int idstr = 0;
                // RuKu builds the database record and returns the new row id through idstr.
                RuKu(dic, goodsUrlstr, out idstr);

                // idArray is reset before each add, so the query in BingDataToDg covers only the
                // product stored here.
                idArray.Clear();//清空所有的新增ID记录
                idArray.Add(idstr);

                //刷新table
                BingDataToDg();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message); return;
            }

        }

        /// <summary>
        /// Run, Run1 and Run2 post label updates with BeginInvoke, so the worker does not wait for
        /// the UI thread. Nothing is posted once a label has no handle, for example after the form
        /// has been closed and disposed.
        /// </summary>
        private void Run(int s, int total)
        {

            MyDelegate mD = labelshow;
            if (lbljindu.IsHandleCreated)
            {
                lbljindu.BeginInvoke(mD, new object[] { s, total });
            }
        }
        private void Run1(int s, int total, String type_name)
        {

            MyDelegate1 mD = labelshow1;
            if (lblguolv.IsHandleCreated)
            {
                lblguolv.BeginInvoke(mD, new object[] { s, total, type_name });
            }
        }
        private void Run2(int s, int total)
        {

            MyDelegate mD = labelshow2;
            if (lblguolv.IsHandleCreated)
            {
                lblguolv.BeginInvoke(mD, new object[] { s, total });
            }
        }
        /// <summary>
        /// Example: s 2 and total 5 show 正在加载2/5个商品.
        /// </summary>
        private void labelshow(int s, int total)
        {
            lbljindu.ForeColor = Color.Red;
            lbljindu.Text = "正在加载" + s + "/" + total + "个商品";
        }
        /// <summary>
        /// Example: Run1(3, 10, "下载主图") shows ",下载主图进度：3/10".
        /// </summary>
        private void labelshow1(int s, int total, String type_name)
        {
            lblguolv.ForeColor = Color.Red;
            lblguolv.Text = ("," + type_name + "进度：" + s + "/" + total);
        }
        private void labelshow2(int s, int total)
        {
            lblguolv.ForeColor = Color.Red;
            lblguolv.Text = (",正在下载第：" + s + "/" + total + "个图片,请等待");
        }

        #endregion

        #region 公用方法
        /// <summary>
        /// Custom price, title and goods number that GetDefinedList appends to a bare address when
        /// called with type 1. They are static and are not assigned in this form.
        /// </summary>
        public static string GoodsJiaGe;
        public static string GoodsBiaoti;
        public static string GoodsHuoHao;

        //入库
        private void RuKu(Dictionary<string, string> dic, string goodsUrlstr, out int idstr)
        {
            // Builds a GoodsInfoModel from the fetched dictionary and the form settings and
            // inserts it; the publish state and publish result both start as "0".
            GoodsInfoModel model = new GoodsInfoModel();
            model.issue_state = "0";
            model.issue_result = "0";
            model.goods_titile = dic.ContainsKey("商品标题") ? dic["商品标题"] : "";
            // All spaces are removed from the title, along with one literal marker comment.
            model.goods_titile = model.goods_titile.Replace(" ", "");
            model.goods_titile = model.goods_titile.Replace("<!--值得买-->", "");
            // The price comes from 商品价格, then 原价, then 现价; on the path from TheadLoadGoods, 商品价格
            // is always present.
            if (dic.ContainsKey("商品价格"))
            {
                model.goods_price = dic["商品价格"];
            }
            else if (dic.ContainsKey("原价"))
            {
                model.goods_price = dic["原价"];
            }
            else if (dic.ContainsKey("现价"))
            {
                model.goods_price = dic["现价"];
            }

            // For a price range the part after the first separator is kept, so "39-59" becomes
            // "59". With more separators only the second part is kept, so "1-2-3" gives "2".
            if (model.goods_price.Contains("-"))
            {
                model.goods_price = model.goods_price.Split('-')[1];
            }else if (model.goods_price.Contains("~"))
            {
                model.goods_price = model.goods_price.Split('~')[1];
            }
                // The markup in Form1.addPrice_str is added, so "59" plus "10" gives "69". Both
                // values must parse as double; otherwise the exception ends RuKu and TheadGuolv
                // shows the message.
                if (!string.IsNullOrEmpty(Form1.addPrice_str))
                {
                    model.goods_price = (double.Parse(model.goods_price) + double.Parse(Form1.addPrice_str)).ToString();
                }
            //获取颜色
            string yanse_shuxingName = common.Helper.GetValue("YanSe");
            // Colour and size names come from the YanSe and ChiMa settings, separated by '|', and
            // the first name found in the dictionary wins. For example, "颜色|颜色分类" takes 颜色 when
            // both keys exist.
            string[] names = yanse_shuxingName.Split('|');

            foreach (string item in names)
            {


                if (dic.ContainsKey(item) == true)
                {
                    model.goods_colour = dic[item];
                    break;
                }
            }
            //获取尺码
            String chima_shuxingName = common.Helper.GetValue("ChiMa");

            string[] names1 = chima_shuxingName.Split('|');

            foreach (string item in names1)
            {
                if (dic.ContainsKey(item) == true)
                {
                    model.goods_size = dic[item];
                    break;
                }
            }
            //网址
            if (dic.ContainsKey("商品网址"))
            {
                // This value is replaced later by goodsUrlstr, the normalized address the product
                // was fetched with.
                model.old_goods_url = dic["商品网址"];
            }
            //描述
            if (dic.ContainsKey("商品描述"))
            {
                model.goods_tellof = dic["商品描述"];
            }
            //货号
            if (dic.ContainsKey("商品货号"))
            {
                model.goods_h_no = dic["商品货号"];
            }
            else
            {
                model.goods_h_no = "";
            }
            //ID
            if (dic.ContainsKey("商品ID"))
            {
                model.goods_id = dic["商品ID"];
            }
            // With cbIDSetGoodsNo "1" the product ID replaces the goods number, including a number
            // that came from a custom field.
            if (common.Helper.GetValue("cbIDSetGoodsNo") == "1")
            {
                if (dic.ContainsKey("商品ID"))
                {
                    model.goods_h_no = dic["商品ID"];
                }
            }
            // SKU data is one string of entries separated by split_str1, with each entry's fields
            // separated by split_str2; line breaks are removed first.
            model.goods_sku = dic.ContainsKey("商品SKU图构造") ? dic["商品SKU图构造"] : "";
            model.goods_sku = model.goods_sku.Replace("\r", "").Replace("\n", "");
            // With cbNoCaijiZero "1", entries whose field 6 equals "0" are dropped. Every entry
            // needs at least eight fields, because the next step writes field 7 in either branch;
            // an entry with fewer throws and storage fails.
            if (common.Helper.GetValue("cbNoCaijiZero") == "1")
            {
                List<string> sku_list = new List<string>();
                string[] skuArray_150901 = common.Helper.splitSpecial(model.goods_sku, common.Helper.split_str1, true);
                for (int b = 0; b < skuArray_150901.Length; b++)
                {
                    string[] skuArray = common.Helper.splitSpecial(skuArray_150901[b], common.Helper.split_str2, true);
                    if (skuArray[6] != ("0"))
                    {
                        sku_list.Add(String.Join(common.Helper.split_str2, skuArray));
                    }
                }
                model.goods_sku = String.Join(common.Helper.split_str1, sku_list.ToArray());
            }

            // Field 7 of every SKU entry is set to the goods number when cbGoodsNoSetBm is "1",
            // and to "--" otherwise.
            if (common.Helper.GetValue("cbGoodsNoSetBm") == "1")
            {
                List<string> sku_list2 = new List<string>();
                string[] skuArray_150901 = common.Helper.splitSpecial(model.goods_sku, common.Helper.split_str1, true);
                for (int b = 0; b < skuArray_150901.Length; b++)
                {
                    string[] skuArray = common.Helper.splitSpecial(skuArray_150901[b], common.Helper.split_str2, true);
                    skuArray[7] = model.goods_h_no;
                    sku_list2.Add(String.Join(common.Helper.split_str2, skuArray));
                }
                model.goods_sku = String.Join(common.Helper.split_str1, sku_list2.ToArray());
            }
            else
            {
                List<string> sku_list2 = new List<string>();
                string[] skuArray_150901 = common.Helper.splitSpecial(model.goods_sku, common.Helper.split_str1, true);
                for (int b = 0; b < skuArray_150901.Length; b++)
                {
                    string[] skuArray = common.Helper.splitSpecial(skuArray_150901[b], common.Helper.split_str2, true);
                    skuArray[7] = "--";
                    sku_list2.Add(String.Join(common.Helper.split_str2, skuArray));
                }
                model.goods_sku = String.Join(common.Helper.split_str1, sku_list2.ToArray());
            }

            model.goods_property = dic.ContainsKey("商品属性") ? dic["商品属性"] : "";
            // Single quotes become two double quotes before the property text is passed to
            // HandleGoods_Shuxing.
            model.goods_property = model.goods_property.Replace("'", "\"\"");
            if (!String.IsNullOrEmpty(model.goods_property))
            {
                model.goods_property = common.Helper.HandleGoods_Shuxing(model.goods_property);
            }
            //商品SKU图
            if (dic.ContainsKey("商品SKU图"))
            {
                // SKU images come from the dictionary, or else are derived from the colour value
                // with Get_skuTu and joined with "*M*-*FG2*".
                model.goods_sku_map = dic["商品SKU图"];
            }
            else
            {
                if (!String.IsNullOrEmpty(model.goods_colour))
                {
                    List<string> list_skutu = common.Helper.Get_skuTu(model.goods_colour);
                    model.goods_sku_map = String.Join("*M*-*FG2*", list_skutu.ToArray());
                }
            }

            if (!String.IsNullOrEmpty(model.goods_sku_map))
            {
                // With cbSkuBuTong "1", SKU images are rebuilt from Get_skuDic(goods_colour),
                // keyed by SKU field 1. The image list keeps only entries that have a match, in
                // SKU order, and field 3 of an entry is filled from the map when it is empty, "--"
                // or "0".
                if (common.Helper.GetValue("cbSkuBuTong") == "1")
                {
                    Dictionary<string, string> skudic = new Dictionary<string, string>();
                    List<string> skuMapLst = new List<string>();
                    skudic = common.Helper.Get_skuDic(model.goods_colour);//我们自己的SKU图
                    List<string> skumapnew = new List<string>();//新的skumap

                    string[] skuString = common.Helper.splitSpecial(model.goods_sku, common.Helper.split_str1, true);
                    foreach (String skuitem in skuString)
                    {
                        string[] skuArray = common.Helper.splitSpecial(skuitem, common.Helper.split_str2, true);
                        if (skudic.ContainsKey(skuArray[1]))
                        {
                            //替换SKU图
                            skuMapLst.Add(skudic[skuArray[1]]);
                        }
                        //获取手工自定义SKUmap
                        if (String.IsNullOrEmpty(skuArray[3]) || skuArray[3] == "--" || skuArray[3] == "0")
                        {
                            if (skudic.ContainsKey(skuArray[1]))
                            {
                                skuArray[3] = skudic[skuArray[1]];
                            }
                        }
                        // Here fields are rejoined with the literal "*M*-*FG3*" and entries with
                        // "*M*-*FG2*", not with split_str2 and split_str1.
                        skumapnew.Add(String.Join("*M*-*FG3*", skuArray));
                    }
                    model.goods_sku_map = String.Join("*M*-*FG2*", skuMapLst.ToArray());
                    model.goods_sku = String.Join("*M*-*FG2*", skumapnew.ToArray());
                }
            }

            //商品详情图
            model.goods_detailed_map = dic.ContainsKey("商品详情图") ? dic["商品详情图"] : "";
            // An empty detail-image field falls back to the first present of wear, overall-style,
            // detail, introduction and size images; the else-if chain takes only one of them.
            if (String.IsNullOrEmpty(model.goods_detailed_map))
            {
                List<string> chuanzhuolist = new List<string>();
                if (dic.ContainsKey("穿着效果图"))
                {
                    chuanzhuolist.Add(dic["穿着效果图"]);
                }
                else if (dic.ContainsKey("整体款式图"))
                {
                    chuanzhuolist.Add(dic["整体款式图"]);
                }
                else if (dic.ContainsKey("细节做工图"))
                {
                    chuanzhuolist.Add(dic["细节做工图"]);
                }
                else if (dic.ContainsKey("商品介绍图"))
                {
                    chuanzhuolist.Add(dic["商品介绍图"]);
                }
                else if (dic.ContainsKey("商品尺码图"))
                {
                    chuanzhuolist.Add(dic["商品尺码图"]);
                }
                if (chuanzhuolist.Count > 0)
                {
                    model.goods_detailed_map = String.Join("*M*-*FG2*", chuanzhuolist.ToArray());
                }
            }

            //商品主图
            model.goods_master_map = dic.ContainsKey("商品主图") ? dic["商品主图"] : "";

            // CbDelFirstMainImg removes the first main image only when the field contains
            // split_str1; a value without it is kept whole.
            if (common.Helper.GetValue("CbDelFirstMainImg") == "1")
            {
                if (!string.IsNullOrEmpty(model.goods_master_map))
                {
                    if (model.goods_master_map.Contains(common.Helper.split_str1))
                    {
                        List<string> temp_master = common.Helper.splitSpecial(model.goods_master_map, common.Helper.split_str1, true).ToList();
                        temp_master.RemoveAt(0);
                        model.goods_master_map = String.Join(common.Helper.split_str1, temp_master.ToArray());
                    }
                }
            }
            //时间
            model.save_time = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
            //网址
            model.old_goods_url = goodsUrlstr;
            //总数
            if (!String.IsNullOrEmpty(model.goods_sku))
            {
                // Stock is the default from Form1.MoRenKucun when CbMoRenKuCun is "1" and that
                // default is set. Otherwise it is the total computed from the SKU string, or "200"
                // when there are no SKUs.
                if (common.Helper.GetValue("CbMoRenKuCun") == "1" && !string.IsNullOrEmpty(Form1.MoRenKucun))
                {
                    model.total_kucun = Form1.MoRenKucun;
                }
                else
                {
                    model.total_kucun = common.Helper.Get_totalKuCun(model.goods_sku);
                }
            }
            else
            {
                if (common.Helper.GetValue("CbMoRenKuCun") == "1" && !string.IsNullOrEmpty(Form1.MoRenKucun))
                {
                    model.total_kucun = Form1.MoRenKucun;
                }
                else
                {
                    model.total_kucun = "200";
                }
            }
            // The freight template id and name are copied from Form1 only when they are set.
            if (!string.IsNullOrEmpty(Form1.Yunfei_value))
            {
                model.yunfei_moban_id = Form1.Yunfei_value;
            }
            if (!string.IsNullOrEmpty(Form1.Yunfei_text))
            {
                model.yunfei_moban_name = Form1.Yunfei_text;
            }
            //判断关键字
            if (common.Helper.GetValue("cbYouXun") == "1")
            {
                // With cbYouXun "1" the category is matched on the title: keywords from
                // Get_list_GuanJian with 3 are tried in reverse order against Form1.dic_key_ku,
                // and then the same is done with 2. A matched value holds the id and name
                // separated by split_str1.
                List<string> title_Array = common.Helper.Get_list_GuanJian(model.goods_titile, 3);//去匹配商品标题分类优先
                title_Array.Reverse();
                for (int a = 0; a < title_Array.Count; a++)
                {
                    if (Form1.dic_key_ku.ContainsKey(title_Array[a]))
                    {
                        string[] labelArray = common.Helper.splitSpecial(Form1.dic_key_ku[title_Array[a]], common.Helper.split_str1, true);
                        model.goods_fenlei_id = labelArray[0];
                        model.goods_fenlei_name = labelArray[1];
                        break;
                    }
                }
                if (string.IsNullOrEmpty(model.goods_fenlei_id))
                {
                    title_Array = common.Helper.Get_list_GuanJian(model.goods_titile, 2);//匹配商品标题分类一般
                    title_Array.Reverse();
                    for (int a = 0; a < title_Array.Count; a++)
                    {
                        if (Form1.dic_key_ku.ContainsKey(title_Array[a]))
                        {
                            string[] labelArray = common.Helper.splitSpecial(Form1.dic_key_ku[title_Array[a]], common.Helper.split_str1, true);
                            model.goods_fenlei_id = labelArray[0];
                            model.goods_fenlei_name = labelArray[1];
                            break;
                        }
                    }
                }

                // Without a keyword match, the category chosen in the host, cbgoodsType_Text, is
                // used as the name.
                if (string.IsNullOrEmpty(model.goods_fenlei_id))
                {
                    //没匹配上 
                    model.goods_fenlei_name = cbgoodsType_Text;
                    //取最后一个ID
                    if (cbgoodsType_Text.Contains("|"))
                    {
                        var fenleiarray = cbgoodsType_Text.Split('|');
                        // The id is the second-to-last '|' part: "A|12|" splits into "A", "12" and
                        // "" and gives "12". Text without '|' leaves the id empty, and
                        // cbgoodsType_Text must not be null.
                        model.goods_fenlei_id = fenleiarray[fenleiarray.Length - 2];
                    }

                }
            }
            else
            { //没匹配上 
                model.goods_fenlei_name = cbgoodsType_Text;
                //取最后一个ID
                if (cbgoodsType_Text.Contains("|"))
                {
                    var fenleiarray = cbgoodsType_Text.Split('|');
                    model.goods_fenlei_id = fenleiarray[fenleiarray.Length - 2];
                }
            }
            //整合入库
            String dbname = common.Helper.GetValue("dataBaseName");
            // The database name comes from the dataBaseName setting, and Ins_Goods returns the id
            // of the new row.
            idstr = common.Helper.Ins_Goods(model, dbname);
        }


        //是否进行过滤降敏采集
        public bool cbGuolvState = false;
        //图片设置尺寸
        public String ImgSetPxValue;
        //是否图片分割
        public bool cbImgSpiltState = false;
        //图片分割尺寸
        public String ImgSplitPxValue;
        //是否下载图片
        public bool cbImgDownLoadState = false;

        /// <summary>
        /// 商品网址===价格===标题===货号
        /// </summary>
        private List<string> GetDefinedList(string goodsurl, int type)
        {
            // Splits an address line of the form address===price===title===number into a list with
            // the address first.
            List<string> list_fields = new List<string>();
            List<string> listdefined = new List<string>();

            if (goodsurl.Contains("===") == true)
            {
                string[] fields = common.Helper.splitSpecial(goodsurl, "===", false);
                list_fields = fields.ToList();
                listdefined = list_fields.Select(item => (string)item.Clone()).ToList();//复制一个数组
                // Lines with fewer than four fields are padded with empty strings, so "addr===59"
                // becomes addr, 59, "", "". Lines with more than four fields are returned as they
                // are.
                if (list_fields.Count < 4)//没有定制信息
                {
                    //放入空位
                    int KKGG = 4 - list_fields.Count;
                    for (int gg = 0; gg < KKGG; gg++)
                    {
                        listdefined.Add("");
                    }
                }
            }
            else
            {
                // A line without "===" gives just the address, plus the three static custom values
                // when type is 1.
                listdefined.Add(goodsurl);
                if (type == 1)
                {
                    listdefined.Add(GoodsJiaGe);
                    listdefined.Add(GoodsBiaoti);
                    listdefined.Add(GoodsHuoHao);
                }
            }
            return listdefined;

        }
        // 过滤url
        private void CommonUrlGuolv(List<string> listgoodsInfo_KL, List<string> listgoodsInfo, List<string> errorInfo, int type, string LocalSavePath, int leixing)
        {
            // The caller's list is replaced by a fresh copy here, so removals below only affect
            // this local copy. It gets the normalized addresses too, and the worker collects it.
            listgoodsInfo_KL = listgoodsInfo.Select(item => (string)item.Clone()).ToList();

            // Each line is normalized with Get_ItemUrl. "BuZhiChi" stops everything and shows the
            // unsupported-platform text. For a single line, "-1", "0" and "2" show a message and
            // stop; with several lines, those lines are logged and dropped from the copy. Any
            // other result replaces the address field, and the line is rejoined with "===" in both
            // lists.
            List<string> url_Array = new List<string>();
            for (int i = 0; i < listgoodsInfo.Count; i++)
            {
                String goodsurl = "";
                url_Array = GetDefinedList(listgoodsInfo[i], 0);
                goodsurl = url_Array[0];
                // returnstr is a form field, but it is only written and read inside this loop on
                // the UI thread.
                returnstr = common.Helper.Get_ItemUrl(goodsurl);

                if (returnstr == "BuZhiChi")
                {
                    common.Helper.TiShiShengji_Show();
                    // This code runs on the UI thread, so the labels are set directly, without the
                    // Invoke used in TheadLoadGoods.
                    lbljindu.Visible = true;
                    label1.Visible = false;
                    lbljindu.ForeColor = Color.Red;
                    lbljindu.Width = 350;
                    lbljindu.Text = "正在加载第1/1个商品，已停止，此版本不支持该平台";
                    return;
                }

                if (listgoodsInfo.Count == 1)
                {

                    if (returnstr == "-1")
                    {
                        MessageBox.Show("商品网址为空");
                        return;
                    }
                    else if (returnstr == "0")
                    {
                        MessageBox.Show("没有获取到商品信息，请使用淘宝链接");
                        return;
                    }
                    else if (returnstr == "2")
                    {
                        MessageBox.Show("请填写正确的商品网址");
                        return;
                    }
                    else
                    {
                        url_Array[0] = returnstr;
                        // Both lists get the rejoined line. Without custom fields url_Array has
                        // one element, so the line becomes just the normalized address.
                        listgoodsInfo_KL[0] = listgoodsInfo[0] = string.Join("===", url_Array.ToArray());
                    }
                }
                else if (listgoodsInfo.Count > 1)
                {
                    if (returnstr == "-1")
                    {
                        errorInfo.Add("商品网址为空:" + goodsurl);
                        // Remove deletes the first equal line from the copy, while the original
                        // list keeps it so that its indexes stay aligned with i.
                        listgoodsInfo_KL.Remove(listgoodsInfo[i]);
                    }
                    else if (returnstr == "0")
                    {
                        errorInfo.Add("没有获取到商品信息，请使用淘宝链接:" + goodsurl);
                        listgoodsInfo_KL.Remove(listgoodsInfo[i]);
                    }
                    else if (returnstr == "2")
                    {
                        errorInfo.Add("请填写正确的商品网址:" + goodsurl);
                        listgoodsInfo_KL.Remove(listgoodsInfo[i]);
                    }
                    else
                    {
                        url_Array[0] = returnstr;
                        // IndexOf finds the first equal line in the copy, so for duplicated lines
                        // the first copy is updated each time.
                        listgoodsInfo_KL[listgoodsInfo_KL.IndexOf(listgoodsInfo[i])] = listgoodsInfo[i] = string.Join("===", url_Array.ToArray());
                    }
                }

            }

            // Errors are appended to the collection log only when there are several addresses; a
            // single address has already reported its error in a message box.
            if (listgoodsInfo.Count > 1)//如果是多个地址
            {
                if (errorInfo.Count > 0)
                {

                    foreach (string item in errorInfo)
                    {
                        txtCaiJiLog.Text += item + "\r\n";
                    }
                }
            }
            // The worker gets the copy with the rejected lines removed. If nothing remains, no
            // thread starts and the labels stay unchanged.
            if (listgoodsInfo_KL.Count > 0)
            {
                label1.Visible = false;
                lbljindu.Visible = true;
                lblguolv.Visible = true;
                //开启线程采集
                Thread InstanceCaller = new Thread(
    new ThreadStart(() => TheadLoadGoods(listgoodsInfo_KL, type, LocalSavePath, leixing)));
                // A background thread does not keep the process alive after the last foreground
                // thread ends.
                InstanceCaller.IsBackground = true;
                InstanceCaller.Start();
            }
        }

        /// <summary>
        /// Fills the list from the selected tab: the first tab gives the single address, and the
        /// second gives the lines of the multi-address box plus the single address when that is not
        /// empty. Other tabs leave the list empty, which CommonMethod reports as a missing address.
        /// </summary>
        private void CommonGetGoodsUrl(ref List<string> listgoodsInfo)
        {
            if (tabControl1.SelectedIndex == 0)//单商品
            {
                listgoodsInfo.Add(txtgoodsUrl.Text.Trim(' '));
            }
            else if (tabControl1.SelectedIndex == 1)//多商品
            {
                // The list is replaced by the split result, which is why the parameter is passed
                // by ref.
                string[] goodslistArray = common.Helper.splitSpecial(txtGoodsURLS.Text.Trim(' '), "\r\n", true);
                listgoodsInfo = goodslistArray.ToList();
                if (!String.IsNullOrEmpty(txtgoodsUrl.Text))
                {
                    listgoodsInfo.Add(txtgoodsUrl.Text.Trim(' '));
                }
            }
            // Empty entries are removed in place by index.
            for (int i = 0; i < listgoodsInfo.Count; i++)
            {
                if (String.IsNullOrEmpty(listgoodsInfo[i]))
                {
                    listgoodsInfo.RemoveAt(i);
                }
            }
        }


        /// <summary>
        /// Queries the rows whose ids are in idArray, newest first, and passes them with the dated
        /// file path to the host's BingDg. Example: idArray [42] gives "select * from goods where
        /// id in(42)order by save_time desc". This runs on the worker thread, so a handler that
        /// touches controls must marshal the call itself.
        /// </summary>
        private void BingDataToDg()
        {
            String sql_ids = "";
            DataTable dt = new DataTable();

            if (idArray.Count > 0)
            {
                for (int i = 0; i < idArray.Count; i++)
                {
                    sql_ids += idArray[i] + ",";
                }
            }

            sql_ids = sql_ids.TrimEnd(',');
            string sql = "select * from goods where id in(" + sql_ids + ")order by save_time desc";

            dt = SQLiteHelper.QueryData(sql);

            // Path pattern goods\<yyyy-MM-dd>_商品数据.sqlite under the working directory; the path is
            // only passed on from here.
            String path = Directory.GetCurrentDirectory() + "\\goods\\" + DateTime.Now.ToString("yyyy-MM-dd") + "_商品数据.sqlite";
            BingDg(dt, path, -1);


        }

        #endregion

        /// <summary>
        /// No work is done when the form closes.
        /// </summary>
        private void banjia_FormClosed(object sender, FormClosedEventArgs e)
        {


        }


    }
}
