/*
 * Tests that drive the collecting window banjia, opened from the main form Form1, and check where
 * collected goods end up: the goods grid, the stored goods rows, picture folders and the shop.
 * Each test wraps its work in KeepSettings, optionally in Options, which writes option values and
 * puts them back on Dispose, then opens the form and a MessageBoxWatcher. OpenBanjia prepares the
 * main form and opens the window, and Urls or the single URL box supplies addresses. Run clicks a
 * handler by name and waits on grid rows and message counts. Stored fields are then split with
 * Pics and Skus, and folders are read back with Fresh, Files and JpgSize.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using WeiDian;
using WeiDian.common;
using Xunit;

namespace tests
{
    /// <summary>
    /// 采集窗体 banjia：网址列表、一键采集、下载图片、一键搬家、采集选项、窗口设置（对替身服务的商品页）
    /// </summary>
    public class CollectTests
    {
        /// <summary>
        /// Separates the entries of a stored list field, such as pictures or SKUs; Pics splits on
        /// it.
        /// </summary>
        const string FG2 = "*M*-*FG2*";
        /// <summary>
        /// Separates the fields inside one SKU entry; Skus splits each FG2 entry on it.
        /// </summary>
        const string FG3 = "*M*-*FG3*";
        const string Taobao = "https://item.taobao.com/item.htm?id=1001";
        const string Bao66 = "http://www.bao66.cn/p/8001.html";
        /// <summary>
        /// A host the collector rejects; it only shows up in the collecting log or as a message.
        /// </summary>
        const string Unsupported = "https://www.example.com/item/1.html";

        [Fact]
        public void AListOfUrlsIsCollectedIntoTheListAndTheDatabase()
        {
            // The using blocks are disposed in reverse order, so the watcher and the form close
            // before the settings are put back.
            using (new KeepSettings())
            using (Form1 fm = Main.OpenShop1())
            using (MessageBoxWatcher boxes = new MessageBoxWatcher())
            {
                // The first line's === fields override price, title and item number (66, 我的标题,
                // HH01), as the first expected row shows. The empty entry and the \n breaks inside
                // entries test line splitting.
                banjia bj = OpenBanjia(fm);
                // 文件与粘贴的换行是 \r\n，在框里打字换行是 \n
                Urls(bj, Taobao + "===66===我的标题===HH01\nhttps://detail.tmall.com/item.htm?id=3001", "",
                    "https://item.jd.com/2001.html\n" + Unsupported, Bao66);
                Label label1 = Ui.Get<Label>(bj, "label1");
                // Records the thread on which label1 becomes visible, so it can be compared with
                // the test thread id taken here.
                int ui = Environment.CurrentManagedThreadId, shownOn = 0;
                label1.VisibleChanged += (s, e) => shownOn = Environment.CurrentManagedThreadId;
                // Waits for four rows with no message; any message ends the wait early, and the
                // Assert.Empty below then reports it.
                DataGridView dgv = Run(fm, bj, "btnCaiJi_Click", boxes, 4, 0);
                // 不支持的网址只记入采集日志，不再去采集
                Assert.Empty(boxes.Texts);
                Assert.Equal("没有获取到商品信息，请使用淘宝链接:" + Unsupported + "\r\n", Ui.Get<TextBox>(bj, "txtCaiJiLog").Text);
                // 采完在界面线程上换回提示
                Main.WaitFor(() => label1.Visible);
                Assert.Equal(ui, shownOn);

                // 标题、货号、价格（区间取高价）、库存（SKU 库存之和）、主图数、SKU 数、SKU 图
                string[][] expected = {
                    new[] { "我的标题", "HH01", "66", "15", "2", "4", "http://img.alicdn.com/bao/1001/red.jpg" },
                    new[] { "测试羊毛大衣", "C3001", "629", "12", "2", "3", "http://img.alicdn.com/bao/3001/camel.jpg" },
                    new[] { "测试跑步鞋男款", "2001", "299", "600", "2", "3", "http://img14.360buyimg.com/n9/jfs/t1/2001/black.jpg" },
                    new[] { "测试斜挎包", "", "68", "400", "2", "2", "" } };
                // Each expected row lists title, item number, price, stock, main picture count,
                // SKU count and the first SKU picture.
                for (int i = 0; i < 4; i++)
                {
                    DataGridViewRow row = dgv.Rows[i];
                    DataRow goods = Main.Goods(row);
                    // Grid cells 2 to 5 must hold the same four values as the stored DataRow
                    // fields checked on the next line.
                    Assert.Equal(expected[i].Take(4).ToArray(), new[] { row.Cells[2].Value, row.Cells[3].Value, row.Cells[4].Value, row.Cells[5].Value });
                    Assert.Equal(expected[i].Take(4).ToArray(), new[] { goods["goods_titile"], goods["goods_h_no"], goods["goods_price"], goods["total_kucun"] });
                    Assert.Equal(int.Parse(expected[i][4]), Pics(goods["goods_master_map"]).Length);
                    Assert.NotEmpty(Pics(goods["goods_detailed_map"]));
                    string[][] skus = Skus(goods["goods_sku"]);
                    Assert.Equal(int.Parse(expected[i][5]), skus.Length);
                    // 不用货号作商家编码时每个 SKU 的商家编码是 --
                    Assert.All(skus, sku => Assert.Equal("--", sku[7]));
                    // Goods without SKU pictures yield no entries, so FirstOrDefault falls back to
                    // "" to match the empty expectation.
                    Assert.Equal(expected[i][6], Pics(goods["goods_sku_map"]).FirstOrDefault() ?? "");
                    Assert.Equal("110001", goods["goods_fenlei_id"]);
                }
                // Cell 7 keeps the bare address; the === fields entered with it are not part of
                // it.
                Assert.Equal(Taobao, dgv.Rows[0].Cells[7].Value);
                bj.Close();
            }
        }

        [Fact]
        public void DownloadPicturesSavesThemUnderTheSavePathSetting()
        {
            // A relative save path, so pictures land in tupian/<title> under the working
            // directory.
            using (new KeepSettings())
            using (new Options("txtImgSavePath", "tupian"))
            using (Form1 fm = Main.OpenShop1())
            using (MessageBoxWatcher boxes = new MessageBoxWatcher())
            {
                // Removes leftovers from earlier runs so the file list reflects only this
                // download.
                string dir = Fresh(Path.Combine("tupian", "测试碎花连衣裙"));
                banjia bj = OpenBanjia(fm);
                Ui.Get<TextBox>(bj, "txtgoodsUrl").Text = Taobao;
                Run(fm, bj, "btnDownLoadImg_Click", boxes, 1, 0);
                // 主图、详情图、SKU 图（来自颜色）各自编号
                Assert.Equal(new[] { "SKU图1.jpg", "SKU图2.jpg", "主图1.jpg", "主图2.jpg", "商品信息.txt", "详情图1.jpg", "详情图2.jpg" }, Files(dir));
                Assert.Equal(new Size(800, 800), JpgSize(Path.Combine(dir, "主图1.jpg")));
                // The info file holds the title and the price separated by CRLF, with no trailing
                // line break.
                Assert.Equal("测试碎花连衣裙\r\n109", File.ReadAllText(Path.Combine(dir, "商品信息.txt")));
                bj.Close();
                // 过滤杂图：长或宽小于图片尺寸设置的图不下载（替身的图都是 800x800）
                using (new Options("cbGuolv", "1", "txtImgSetPx", "900"))
                {
                    Fresh(dir);
                    bj = OpenBanjia(fm);
                    Ui.Get<TextBox>(bj, "txtgoodsUrl").Text = Taobao;
                    // The grid keeps the first row, so this second download waits for two rows.
                    Run(fm, bj, "btnDownLoadImg_Click", boxes, 2, 0);
                }
                // Every picture is 800 wide and 800 high, below 900, so only the info file is
                // written.
                Assert.Equal(new[] { "商品信息.txt" }, Files(dir));
                Assert.Empty(boxes.Texts);
                bj.Close();
            }
        }

        [Fact]
        public void OneClickMoveOfAListPutsTheItemsInTheShop()
        {
            using (new KeepSettings())
            using (Form1 fm = Main.OpenShop1())
            using (MessageBoxWatcher boxes = new MessageBoxWatcher())
            {
                // Six random hex characters make the titles unique, so each item can be told apart
                // from items left in the shop by earlier runs.
                string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
                banjia bj = OpenBanjia(fm);
                // 先采一个不发布的；没有价格而跳过的网址不把它算进一键搬家
                Urls(bj, Bao66);
                // This row is only collected, not moved, and must stay unpublished.
                DataGridView dgv = Run(fm, bj, "btnCaiJi_Click", boxes, 1, 0);
                // The id=1002 address has no price and is skipped with a message. The other two
                // carry an empty price field and a tagged title.
                Urls(bj, "https://item.taobao.com/item.htm?id=1002", Taobao + "======搬家一" + tag, Bao66 + "======搬家二" + tag);
                Ui.Click(bj, "btnBanJia_Click");
                // Ends when the third row's status leaves 未发布, or when a second message appears.
                Main.WaitFor(() => dgv.Rows.Count == 3 && (string)dgv.Rows[2].Cells[10].Value != "未发布" || boxes.Texts.Count > 1);
                Assert.Equal(new[] { "网址：https://item.taobao.com/item.htm?id=1002价格不存在,请登录后获取价格之后采集！" }, boxes.Texts.ToArray());
                // After the move the collecting window has closed itself.
                Assert.True(bj.IsDisposed);
                Assert.Equal("未发布", dgv.Rows[0].Cells[10].Value);
                JArray items = ShopItems();
                for (int i = 1; i < 3; i++)
                {
                    Assert.Equal("发布成功", dgv.Rows[i].Cells[10].Value);
                    // issue_result holds the shop's item id, which links each grid row to the
                    // listed item.
                    JToken item = items.Single(x => (string)x["itemid"] == Main.Goods(dgv.Rows[i])["issue_result"].ToString());
                    Assert.Equal(dgv.Rows[i].Cells[2].Value, (string)item["item_name"]);
                    // The price cell holds a string, so it is parsed before comparing with the
                    // shop's number.
                    Assert.Equal(double.Parse((string)dgv.Rows[i].Cells[4].Value), (double)item["price"]);
                    // 颜色、尺码（淘宝的“颜色分类”、bao66 的“商品颜色”）组成的 SKU 都发布了
                    Assert.Equal(Skus(Main.Goods(dgv.Rows[i])["goods_sku"]).Length, ((JArray)item["skus"]).Count);
                }
                // Ui.Open is expected to return the issue_Goods window the move opened, and it is
                // closed here.
                Ui.Open<issue_Goods>().Close();
            }
        }

        [Fact]
        public void UrlsThatCannotBeCollectedAreReported()
        {
            using (new KeepSettings())
            using (Form1 fm = Main.OpenShop1())
            using (MessageBoxWatcher boxes = new MessageBoxWatcher())
            {
                banjia bj = OpenBanjia(fm);
                TextBox url = Ui.Get<TextBox>(bj, "txtgoodsUrl");
                // The tries line up, one by one, with the first five expected messages below.
                string[] tries = { Taobao, "", "www.taobao.com", Unsupported, "https://item.taobao.com/item.htm?id=1002" };
                // With this flag at 0 the first try gives the update-categories prompt. Clicking
                // the update button after it lets the later tries reach the address checks.
                GlobalParams.cbgoodsLoadState = 0;
                for (int i = 0; i < tries.Length; i++)
                {
                    url.Text = tries[i];
                    Ui.Click(bj, "btnCaiJi_Click");
                    // One message per try, so it waits for i + 1 of them.
                    boxes.WaitFor(i + 1);
                    if (i == 0)
                    {
                        Ui.Click(fm, "btn_GengXinFenLei_Click");
                    }
                }
                // 此版本（softtype 1）不支持的平台：提示升级，进度处写明已停止
                string softtype = GlobalParams.softtype;
                // softtype is changed only around this click and put back right after it, so the
                // rest of the test sees the old value.
                GlobalParams.softtype = "1";
                url.Text = "http://www.k3.cn/p/7001.html";
                Ui.Click(bj, "btnCaiJi_Click");
                GlobalParams.softtype = softtype;
                Assert.Equal("正在加载第1/1个商品，已停止，此版本不支持该平台", Ui.Get<Label>(bj, "lbljindu").Text);
                // An empty save path makes the download button give the last expected message.
                using (new Options("txtImgSavePath", ""))
                {
                    Ui.Click(bj, "btnDownLoadImg_Click");
                }
                Assert.Equal(new[] {
                    "请点击更新分类按钮进行更新",
                    "商品网址不能为空，请填写",
                    "请填写正确的商品网址",
                    "没有获取到商品信息，请使用淘宝链接",
                    "网址：https://item.taobao.com/item.htm?id=1002价格不存在,请登录后获取价格之后采集！",
                    "当前版本不支持该平台的采集，请升级到高级版！\r\n" + GlobalParams.KeFu_QQ,
                    "请设置本地保存图片位置！" }, boxes.WaitFor(7).ToArray());
                // None of the tries added a row to the grid.
                Assert.Equal(0, Ui.Get<DataGridView>(fm, "dgv_goods").Rows.Count);
                bj.Close();
            }
        }

        [Fact]
        public void OptionsShapeTheStoredGoods()
        {
            using (new KeepSettings())
            using (new Options("CbDelFirstMainImg", "1", "CbMoRenKuCun", "1", "cbNoCaijiZero", "1", "cbIDSetGoodsNo", "1", "cbGoodsNoSetBm", "1", "cbYouXun", "1"))
            using (Form1 fm = Main.OpenShop1())
            using (MessageBoxWatcher boxes = new MessageBoxWatcher())
            {
                banjia bj = OpenBanjia(fm);
                // Index 2 is the fallback category; the JD title matches no keyword, so its row
                // gets 110003.
                Ui.Get<ComboBox>(fm, "cb_goodsType").SelectedIndex = 2;
                // The default stock of 30 replaces the summed SKU stock in total_kucun.
                Ui.Get<TextBox>(fm, "txt_MoRenKucun").Text = "30";
                // 标题按三字、再按两字关键字匹配分类，都不中时用选中的分类（关键字库不空时也是）
                Urls(bj, Taobao, Bao66 + "======韩版女装斜挎包", "https://item.jd.com/2001.html");
                // A keyword is added so the library is not empty. It is removed after the run
                // because Key_Ku is static and shared.
                Form1.Key_Ku.Add("毛衣");
                DataGridView dgv = Run(fm, bj, "btnCaiJi_Click", boxes, 3, 0);
                Form1.Key_Ku.Remove("毛衣");
                Ui.Get<TextBox>(fm, "txt_MoRenKucun").Text = "";
                Assert.Empty(boxes.Texts);
                // The Taobao title matches the three-character keyword 连衣裙 and gets 110002. The
                // bao66 title matches the two-character 女装 and gets 110001. The JD title matches
                // neither and takes the selected category, stored with its full name string. Only
                // m2 is left as main picture because the first one is removed.
                string[][] expected = {
                    new[] { "1001", "http://img.alicdn.com/bao/1001/m2.jpg", "连衣裙", "110002" },
                    new[] { "", "http://img.bao66.cn/p/8001/m2.jpg", "女装", "110001" },
                    new[] { "2001", "https://img14.360buyimg.com/n0/jfs/t1/2001/m2.jpg", "|新品上架|110003|3", "110003" } };
                for (int i = 0; i < 3; i++)
                {
                    DataRow goods = Main.Goods(dgv.Rows[i]);
                    // 商品 ID 作货号（京东没有商品 ID，留页面上的货号）、货号作 SKU 商家编码、去掉第一张主图、默认库存
                    Assert.Equal(expected[i], new[] { goods["goods_h_no"], goods["goods_master_map"], goods["goods_fenlei_name"], goods["goods_fenlei_id"] });
                    Assert.Equal("30", goods["total_kucun"]);
                    // Every SKU's merchant code equals the item number, so the bao66 SKUs carry
                    // "".
                    Assert.All(Skus(goods["goods_sku"]), sku => Assert.Equal(expected[i][0], sku[7]));
                }
                // 库存为 0 的 SKU（红色 M）不采集
                Assert.Equal(new[] { "红色S", "蓝色S", "蓝色M" }, Skus(Main.Goods(dgv.Rows[0])["goods_sku"]).Select(s => s[1] + s[2]).ToArray());
                bj.Close();
            }
        }

        [Fact]
        public void PicturesTallerThanTheSplitHeightAreCutUnderTemp()
        {
            using (new KeepSettings())
            using (new Options("cbImgSpilt", "1", "txtImgSetPx", "300", "txtImgSplitPx", "800", "cbGuolv", "0"))
            using (Form1 fm = Main.OpenShop1())
            using (MessageBoxWatcher boxes = new MessageBoxWatcher())
            {
                // 替身服务的图片都是 800x800；分割高度 800 时不算长图
                string dir = Path.Combine("temp", DateTime.Now.ToString("yyyyMMdd"), "测试斜挎包");
                // The two detail and two main pictures of the bao66 item; the cut pieces add a _n
                // suffix to these names.
                string[] pics = { "d1_750x750", "d2_750x750", "m1", "m2" };
                Fresh(dir);
                // Collects into a fresh temp folder for today's date; 800 is not taller than the
                // split height 800, so nothing is cut.
                CollectBao66(fm, boxes, 1, "btnCaiJi_Click");
                Assert.Empty(Files(dir));

                // 按 300 切成 300、300、200 三段
                Helper.SaveValue("txtImgSplitPx", "700");
                // Split height 700 is below 800, so each picture is cut every 300 pixels.
                Fresh(dir);
                // The grid already holds one row, so it waits for two.
                CollectBao66(fm, boxes, 2, "btnCaiJi_Click");
                Assert.Equal(pics.SelectMany(p => new[] { p + "_1.jpg", p + "_2.jpg", p + "_3.jpg" }).ToArray(), Files(dir));
                Assert.Equal(new Size(800, 300), JpgSize(Path.Combine(dir, "m1_1.jpg")));
                Assert.Equal(new Size(800, 200), JpgSize(Path.Combine(dir, "m1_3.jpg")));

                // 过滤杂图时丢掉不足一段的尾图，能取到长宽的图都下载
                Helper.SaveValue("cbGuolv", "1");
                Fresh(dir);
                // The download button also writes pictures under download/<title>, which is
                // checked below.
                string saved = Fresh(Path.Combine("download", "测试斜挎包"));
                CollectBao66(fm, boxes, 3, "btnDownLoadImg_Click");
                // With cbGuolv set, the 200-high tail is dropped, leaving two pieces per picture.
                Assert.Equal(pics.SelectMany(p => new[] { p + "_1.jpg", p + "_2.jpg" }).ToArray(), Files(dir));
                Assert.Equal(new[] { "主图1.jpg", "主图2.jpg", "商品信息.txt", "详情图1.jpg", "详情图2.jpg" }, Files(saved));
                Assert.Empty(boxes.Texts);
            }
        }

        [Fact]
        public void ExportPutsPicturesAndInfoUnderDownload()
        {
            // cbImgDownLoad makes collecting itself export pictures; only the first main picture
            // is resized.
            using (new KeepSettings())
            using (new Options("cbImgDownLoad", "1", "cbFirstSetSize", "1", "cbAllSetSize", "0"))
            using (Form1 fm = Main.OpenShop1())
            using (MessageBoxWatcher boxes = new MessageBoxWatcher())
            {
                string dir = Fresh(Path.Combine("download", "测试碎花连衣裙"));
                banjia bj = OpenBanjia(fm);
                Ui.Get<TextBox>(bj, "txtgoodsUrl").Text = Taobao;
                Run(fm, bj, "btnCaiJi_Click", boxes, 1, 0);
                Assert.Equal(new[] { "SKU图1.jpg", "SKU图2.jpg", "主图1.jpg", "主图2.jpg", "商品信息.txt", "详情图1.jpg", "详情图2.jpg" }, Files(dir));
                Assert.Equal("测试碎花连衣裙\r\n109", File.ReadAllText(Path.Combine(dir, "商品信息.txt")));
                // 只改第一张主图的尺寸；全部改时每张主图都是 640x960
                Assert.Equal(new Size(640, 960), JpgSize(Path.Combine(dir, "主图1.jpg")));
                // The second main picture keeps its source size while cbAllSetSize is 0.
                Assert.Equal(new Size(800, 800), JpgSize(Path.Combine(dir, "主图2.jpg")));
                // cbAllSetSize is among the Options keys, so this change is undone when the block
                // ends.
                Helper.SaveValue("cbAllSetSize", "1");
                // Collects again in the same window, giving a second row.
                Run(fm, bj, "btnCaiJi_Click", boxes, 2, 0);
                Assert.Equal(new Size(640, 960), JpgSize(Path.Combine(dir, "主图2.jpg")));
                // Even with every main picture resized, detail pictures keep 800x800.
                Assert.Equal(new Size(800, 800), JpgSize(Path.Combine(dir, "详情图1.jpg")));
                Assert.Empty(boxes.Texts);
                bj.Close();
            }
        }

        [Fact]
        public void UrlBoxesTakePastedAndImportedAddresses()
        {
            // Opens the window alone, without a main form or saved settings.
            banjia bj = new banjia();
            bj.Show();
            TextBox one = Ui.Get<TextBox>(bj, "txtgoodsUrl");
            TextBox list = Ui.Get<TextBox>(bj, "txtGoodsURLS");
            CheckBox append = Ui.Get<CheckBox>(bj, "checkBox1");
            CheckBox import = Ui.Get<CheckBox>(bj, "checkBox2");
            Button paste = Ui.Get<Button>(bj, "btnZhantie");
            Button daoru = Ui.Get<Button>(bj, "btnDaoRuUrl");

            Clipboard.SetText(Taobao);
            // This handler pastes the clipboard into the single-URL box.
            Ui.Click(bj, "button7_Click");
            Assert.Equal(Taobao, one.Text);

            // 追加模式（默认）每次粘贴加一行，否则替换
            Ui.Get<TabControl>(bj, "tabControl1").SelectedIndex = 1;
            paste.PerformClick();
            Clipboard.SetText(Bao66);
            paste.PerformClick();
            // Each appended paste adds the text followed by CRLF.
            Assert.Equal(Taobao + "\r\n" + Bao66 + "\r\n", list.Text);
            append.Checked = false;
            paste.PerformClick();
            // In replace mode the box holds exactly the clipboard text, with no line break.
            Assert.Equal(Bao66, list.Text);

            // 导入模式换出“导入网址”，从文本文件读入网址
            import.Checked = true;
            Assert.True(daoru.Visible);
            Assert.False(paste.Visible);
            string file = Path.GetFullPath("urls.txt");
            File.WriteAllText(file, Taobao + "\r\n" + Bao66);
            // Registers a handler for the file dialog. It picks the file-name combo box, the only
            // combo with empty text, enters the path and presses Open.
            Dialogs d = Dialogs.When<Form>(dlg =>
            {
                List<Control> all = dlg.Controls.Cast<Control>().ToList();
                ComboBox name = (ComboBox)all.Single(c => c.GetType() == typeof(ComboBox) && c.Text == "");
                name.Text = file;
                ((Button)all.Single(c => c.Text == "Open")).PerformClick();
            });
            daoru.PerformClick();
            d.Done();
            // The imported file replaces the list text as written, with no trailing line break.
            Assert.Equal(Taobao + "\r\n" + Bao66, list.Text);

            append.Checked = true;
            // Checking append clears import, which swaps the buttons back.
            Assert.False(import.Checked);
            Assert.True(paste.Visible);
            Assert.False(daoru.Visible);
            Ui.Click(bj, "btnClearUrl_Click");
            Assert.Equal("", one.Text + list.Text);
            bj.Close();
        }

        [Fact]
        public void WindowSettingsKeepOnTopFadeAndShowOrHideTheMainWindow()
        {
            using (new KeepSettings())
            using (Form1 fm = Main.OpenShop1())
            {
                // Opens the window without updating categories first; only window settings are
                // tested.
                Ui.Click(fm, "btn_CaiJi_Click");
                banjia bj = Ui.Open<banjia>();
                CheckBox above = Ui.Get<CheckBox>(bj, "cbabove");
                CheckBox touming = Ui.Get<CheckBox>(bj, "cbtouming");
                above.Checked = true;
                Assert.True(bj.TopMost);
                above.Checked = false;
                Assert.False(bj.TopMost);
                touming.Checked = true;
                // Opacity is compared to two decimal places.
                Assert.Equal(0.8, bj.Opacity, 2);
                touming.Checked = false;
                Assert.Equal(1.0, bj.Opacity, 2);
                // Hides the main form from inside the collecting window.
                Ui.Click(bj, "btnHide_Click");
                Assert.False(fm.Visible);
                Ui.Click(bj, "btnShow_Click");
                Assert.True(fm.Visible);
                // Showing the main form again does not turn the keep-on-top setting back on.
                Assert.False(bj.TopMost);
                bj.Close();
            }
        }

        /// <summary>主窗体更新分类、加价 0 后打开采集窗体</summary>
        static banjia OpenBanjia(Form1 fm)
        {
            Ui.Click(fm, "btn_GengXinFenLei_Click");
            // A markup of 0 keeps prices as collected, for example 66 from the URL line.
            Ui.Get<TextBox>(fm, "txt_addPrice").Text = "0";
            Ui.Click(fm, "btn_CaiJi_Click");
            return Ui.Open<banjia>();
        }

        /// <summary>网址填入“多个商品”页</summary>
        static void Urls(banjia bj, params string[] lines)
        {
            // Switches to the multi-URL tab before filling it. Entries are joined with CRLF, and
            // any \n inside an entry stays as typed.
            Ui.Get<TabControl>(bj, "tabControl1").SelectedIndex = 1;
            Ui.Get<TextBox>(bj, "txtGoodsURLS").Text = string.Join("\r\n", lines);
        }

        /// <summary>点采集窗体的按钮，等列表到 rows 行、提示到 texts 个（多出的提示也结束等待）</summary>
        static DataGridView Run(Form1 fm, banjia bj, string button, MessageBoxWatcher boxes, int rows, int texts)
        {
            DataGridView dgv = Ui.Get<DataGridView>(fm, "dgv_goods");
            Ui.Click(bj, button);
            // Returns once the grid has at least rows rows and texts messages have arrived, or as
            // soon as more than texts messages appear. For example, with rows 4 and texts 0, one
            // unexpected message ends the wait at once.
            Main.WaitFor(() => dgv.Rows.Count >= rows && boxes.Texts.Count >= texts || boxes.Texts.Count > texts);
            return dgv;
        }

        /// <summary>新开采集窗体（按此时的设置）采集 bao66 的商品</summary>
        static void CollectBao66(Form1 fm, MessageBoxWatcher boxes, int rows, string button)
        {
            // A new window is opened each time, so options saved since the last one take effect.
            banjia bj = OpenBanjia(fm);
            Ui.Get<TextBox>(bj, "txtgoodsUrl").Text = Bao66;
            Run(fm, bj, button, boxes, rows, 0);
            bj.Close();
        }

        static string[] Pics(object value)
        {
            // Empty entries are dropped, so an empty field gives zero pictures.
            return value.ToString().Split(new[] { FG2 }, StringSplitOptions.RemoveEmptyEntries);
        }

        static string[][] Skus(object value)
        {
            // Empty fields are kept so each position stays fixed, for example 1 colour, 2 size, 7
            // merchant code.
            return Pics(value).Select(s => s.Split(new[] { FG3 }, StringSplitOptions.None)).ToArray();
        }

        /// <summary>删掉旧的文件夹，返回它</summary>
        static string Fresh(string dir)
        {
            // Deletes the folder recursively but does not recreate it; the path is returned so a
            // call can sit inline.
            if (Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
            return dir;
        }

        static string[] Files(string dir)
        {
            // A missing folder counts as empty. Names are sorted ordinally for a stable order.
            return Directory.Exists(dir) ? Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal).ToArray() : new string[0];
        }

        static Size JpgSize(string path)
        {
            // Disposing the image releases the file, so Fresh can delete the folder later.
            using (Image img = Image.FromFile(path))
            {
                return img.Size;
            }
        }

        /// <summary>替身店铺里最新的商品</summary>
        static JArray ShopItems()
        {
            // Asks the shop API for the first 50 items, using the access token stored in the
            // settings.
            string res = HttpHelper.HttpPost("https://api.vdian.com/api", "param={\"page_num\":1,\"page_size\":50}&public={\"method\":\"vdian.item.list.get\",\"access_token\":\"" + Helper.GetValue("access_token") + "\",\"version\":\"1.0\"}");
            // Assumes the reply carries result.items as an array.
            return (JArray)JObject.Parse(res)["result"]["items"];
        }
    }

    /// <summary>
    /// 测试期间改采集选项（键, 值, 键, 值 ...），结束时还原
    /// </summary>
    sealed class Options : IDisposable
    {
        /// <summary>
        /// Maps each key to the value it had before this object changed it.
        /// </summary>
        readonly Dictionary<string, string> saved = new Dictionary<string, string>();

        /// <summary>
        /// Keys and values alternate in the arguments, so the loop steps by two.
        /// </summary>
        public Options(params string[] keyValues)
        {
            for (int i = 0; i < keyValues.Length; i += 2)
            {
                saved[keyValues[i]] = Helper.GetValue(keyValues[i]);
                Helper.SaveValue(keyValues[i], keyValues[i + 1]);
            }
        }

        /// <summary>
        /// Writes back every saved key, which also undoes changes made through Helper.SaveValue
        /// inside the block, such as cbGuolv or cbAllSetSize.
        /// </summary>
        public void Dispose()
        {
            foreach (KeyValuePair<string, string> kv in saved)
            {
                Helper.SaveValue(kv.Key, kv.Value);
            }
        }
    }
}
