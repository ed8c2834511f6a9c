/*
 * Tests publishing goods to the shop through the publish window (issue_Goods) and managing shop
 * goods through the management window (Guanli_Goods), clicking their handlers and reading their
 * controls. Main.OpenShop1 opens the main form, Main.AddGoods fills its grid, Start ticks rows and
 * opens the publish window, and Publish clicks start and then waits through Join and the grid's
 * status cells. Each result is checked three ways: the window's list view (States), the row in the
 * goods table (issue_state, issue_result), and the shop's own item list that ShopItem reads. Tests
 * that change saved options or the shuffle wrap themselves in KeepSettings, KeepOptions or
 * FixedRandom. Message boxes are collected and compared through MessageBoxWatcher.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using WeiDian;
using WeiDian.common;
using WeiDian.Model;
using Xunit;

namespace tests
{
    /// <summary>
    /// 发布商品（issue_Goods）与管理店铺商品（Guanli_Goods），对替身服务
    /// </summary>
    public class PublishTests
    {
        /// <summary>
        /// Pictures under this base are downloaded by the app and uploaded again, so after
        /// publishing the shop holds copies on its own host.
        /// </summary>
        const string Img = "https://img.alicdn.com/imgextra/";
        /// <summary>
        /// Read from Helper, so test rows use the same separators the app splits on.
        /// </summary>
        static string FG2 { get { return Helper.split_str1; } }
        static string FG3 { get { return Helper.split_str2; } }

        [Fact]
        public void PublishedGoodsReachTheShopWithPicturesPriceStockAndSkus()
        {
            using (new KeepSettings())
            using (new KeepOptions())
            using (Form1 fm = Main.OpenShop1())
            {
                // The second and third arguments become the shop item's price and stock; a price
                // range "39-59" is published as 39.00 with stock 8.
                GoodsInfoModel sku = Main.Model("发布SKU", "39-59", "8");
                sku.goods_master_map = Img + "a.jpg" + FG2 + Img + "a2.jpg";
                sku.goods_detailed_map = Img + "d1.jpg";
                // Contains a quote, an ampersand, a percent sign and a plus sign. The later
                // item_comment and detail-text assertions require it to reach the shop unchanged.
                sku.goods_tellof = "领口\"V\"字 & 棉 100%+";
                sku.goods_colour = "红色" + FG3 + Img + "red.jpg" + FG2 + "蓝色";
                // The blue row has "--" instead of a picture; only red carries one.
                sku.goods_sku = SkuLine("红色", Img + "red.jpg", "39", "5") + FG2 + SkuLine("蓝色", "--", "59", "3");
                GoodsInfoModel webp = Main.Model("发布webp", "20", "6");
                // A "_.webp" picture; the shop ends up with exactly one picture for this item.
                webp.goods_master_map = Img + "b.jpg_.webp";
                GoodsInfoModel cate = Main.Model("发布分类", "30", "7");
                GoodsInfoModel cang = Main.Model("发布入库", "40", "9");
                DataGridView dgv = Main.AddGoods(fm, sku, webp, cate, cang);
                // Cells[1] holds the goods id, so this sets the third row's shop category straight
                // in the table; the shop item's cates must then list 110002.
                SQLiteHelper.CUDData("update goods set dianpu_fenlei_id='110002' where id=@id", Helper.GetValue("dataBaseName"), new SQLiteParameter("@id", dgv.Rows[2].Cells[1].Value));

                // 发布线程改的控件都交给界面线程去改
                List<Thread> threads = new List<Thread>();
                // Each handler records the thread that raised it. The assertion after the run
                // requires every record to be the test's own UI thread, so the worker must marshal
                // its control changes.
                issue_Goods ig = Publish(fm, f =>
                {
                    Ui.Get<TextBox>(f, "txt_ShowInfo").TextChanged += (s, e) => threads.Add(Thread.CurrentThread);
                    Ui.Get<Button>(f, "btn_fabu").EnabledChanged += (s, e) => threads.Add(Thread.CurrentThread);
                }, 0, 1, 2);
                Assert.All(threads, t => Assert.Same(Thread.CurrentThread, t));
                Assert.Equal(new[] { "发布成功，商品已上架", "发布成功，商品已上架", "发布成功，商品已上架" }, States(ig));
                ig.Close();
                // The fourth row runs separately because cb_Shangjia changes the outcome: it ends
                // off shelf ("下架入库") with status "2".
                issue_Goods ig2 = Publish(fm, ig2f => Ui.Get<CheckBox>(ig2f, "cb_Shangjia").Checked = true, 3);
                Assert.Equal(new[] { "发布成功，商品已下架入库" }, States(ig2));
                ig2.Close();

                JObject[] items = new JObject[4];
                for (int i = 0; i < 4; i++)
                {
                    // Cells[10] is the grid's publish-status text.
                    Assert.Equal("发布成功", dgv.Rows[i].Cells[10].Value);
                    DataRow goods = Main.Goods(dgv.Rows[i]);
                    Assert.Equal("1", goods["issue_state"]);
                    // issue_result holds the shop item id that ShopItem looks up.
                    items[i] = ShopItem((string)goods["issue_result"]);
                }
                Assert.Equal("发布SKU", (string)items[0]["item_name"]);
                Assert.Equal("39.00", (string)items[0]["price"]);
                Assert.Equal(8, (int)items[0]["stock"]);
                Assert.Equal(2, items[0]["imgs"].Count());
                // Each SKU title is the colour plus the size column, which is "--" in both stored
                // rows.
                Assert.Equal(new[] { "红色,--", "蓝色,--" }, items[0]["skus"].Select(s => (string)s["title"]).ToArray());
                Assert.Equal(new[] { "39", "59" }, items[0]["skus"].Select(s => (string)s["price"]).ToArray());
                Assert.Equal(new[] { "5", "3" }, items[0]["skus"].Select(s => (string)s["stock"]).ToArray());
                // The first detail entry is the description text and the second is the label for
                // the one detail picture.
                Assert.Equal("详情图1", (string)items[0]["item_detail_list"][1]["text"]);
                Assert.Equal(sku.goods_tellof, (string)items[0]["item_detail_list"][0]["text"]);
                Assert.Equal(sku.goods_tellof, (string)items[0]["item_comment"]);
                foreach (JObject it in items)
                {
                    foreach (JToken u in it["imgs"])
                    {
                        // Every picture, from remote, webp or stored source, ends up on the shop's
                        // picture host and downloads with more than 100 bytes.
                        Assert.StartsWith("https://si.geilicdn.com/", (string)u);
                        Assert.True(new WebClient().DownloadData((string)u).Length > 100);
                    }
                }
                Assert.Single(items[1]["imgs"]);
                Assert.Equal("110002", (string)items[2]["cates"][0]["cate_id"]);
                // Only the third item was given a category, so the first has none.
                Assert.Empty(items[0]["cates"]);
                // The first three were published on shelf ("1") and the fourth off shelf ("2").
                Assert.Equal(new[] { "1", "1", "1", "2" }, items.Select(it => (string)it["status"]).ToArray());
            }
        }

        [Fact]
        public void ColoursWithoutStoredSkusArePublishedAtTheItemsPriceAndStock()
        {
            using (new KeepSettings())
            using (Form1 fm = Main.OpenShop1())
            {
                GoodsInfoModel m = Main.Model("有颜色无SKU", "25", "4");
                // Colours are set but goods_sku is left empty.
                m.goods_colour = "红色" + FG2 + "蓝色";
                DataGridView dgv = Main.AddGoods(fm, m);
                Publish(fm, 0).Close();
                JObject item = ShopItem((string)Main.Goods(dgv.Rows[0])["issue_result"]);
                Assert.Equal("25.00", (string)item["price"]);
                Assert.Equal(4, (int)item["stock"]);
                // With no stored SKU rows, no SKUs are created, and the item's own price and stock
                // (25.00, 4) are used.
                Assert.Empty(item["skus"]);
            }
        }

        [Fact]
        public void ARefusedItemIsShownAsFailedWithThePlatformsCodeAndReason()
        {
            using (new KeepSettings())
            using (Form1 fm = Main.OpenShop1())
            {
                DataGridView dgv = Main.AddGoods(fm, Main.Model("价格为零", "0", "5"));
                // Start is used instead of Publish because a failure raises a message box, which
                // Publish asserts against.
                issue_Goods ig = Start(fm, 0);
                using (MessageBoxWatcher boxes = new MessageBoxWatcher())
                {
                    Ui.Click(ig, "btn_fabu_Click");
                    Join(ig);
                    // The box shows the platform's error code and reason joined with ":".
                    Assert.Equal(new[] { "10002:商品价格不能为空，且必须大于0" }, boxes.Texts.ToArray());
                }
                // The grid cell changes later on the UI thread, so the test waits for it rather
                // than reading it at once.
                Main.WaitFor(() => (string)dgv.Rows[0].Cells[10].Value == "发布失败");
                Assert.Equal(new[] { "发布失败" }, States(ig));
                // issue_state "2" marks a failure, against "1" for success.
                Assert.Equal("2", Main.Goods(dgv.Rows[0])["issue_state"]);
                Assert.Contains("发布失败", Ui.Get<TextBox>(ig, "txt_ShowInfo").Text);
                ig.Close();

                // 不带 result 的错误答复（没有图片要上传时令牌过期）也记为发布失败
                GoodsInfoModel noImg = Main.Model("无图过期令牌", "10", "1");
                // With no picture to upload, the first call that meets the dead token is the item
                // call itself.
                noImg.goods_master_map = "";
                Main.AddGoods(fm, noImg);
                Helper.SaveValue("access_token", "dead-token");
                ig = Start(fm, 1);
                using (MessageBoxWatcher boxes = new MessageBoxWatcher())
                {
                    Ui.Click(ig, "btn_fabu_Click");
                    Join(ig);
                    // This reply carries no result, yet it still gives a code and reason box and a
                    // failed row.
                    Assert.Equal(new[] { "10013:access_token无效" }, boxes.Texts.ToArray());
                }
                Main.WaitFor(() => (string)dgv.Rows[1].Cells[10].Value == "发布失败");
                Assert.Equal(new[] { "发布失败" }, States(ig));
                ig.Close();
            }
        }

        [Fact]
        public void GoodsGoneFromTheirDatabaseAreLeftOutAndTheOthersPublished()
        {
            using (new KeepSettings())
            using (Form1 fm = Main.OpenShop1())
            {
                DataGridView dgv = Main.AddGoods(fm, Main.Model("已从库中删除", "10", "1"), Main.Model("仍在库中", "11", "1"));
                // The row stays in the grid while its goods record is gone, so the worker can't
                // load it.
                SQLiteHelper.CUDData("delete from goods where id=@id", Helper.GetValue("dataBaseName"), new SQLiteParameter("@id", dgv.Rows[0].Cells[1].Value));
                issue_Goods ig = Start(fm, 0, 1);
                using (MessageBoxWatcher boxes = new MessageBoxWatcher())
                {
                    Ui.Click(ig, "btn_fabu_Click");
                    Join(ig);
                    Assert.Empty(boxes.Texts);
                }
                Main.WaitFor(() => (string)dgv.Rows[1].Cells[10].Value == "发布成功");
                // The missing record leaves its list-view state empty and raises no box, while the
                // second row publishes.
                Assert.Equal(new[] { "", "发布成功，商品已上架" }, States(ig));
                ig.Close();
            }
        }

        [Fact]
        public void AnExpiredTokenIsRefreshedOnceAndThePublishGoesThrough()
        {
            using (new KeepSettings())
            using (Form1 fm = Main.OpenShop1())
            {
                // 本地图片：上传的是文件本身
                string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "publish-local.jpg");
                System.IO.File.WriteAllBytes(file, new WebClient().DownloadData(Img + "local.jpg"));
                GoodsInfoModel m = Main.Model("过期令牌", "12", "3");
                m.goods_master_map = file;
                DataGridView dgv = Main.AddGoods(fm, m);
                // The dead access token makes the first call fail, and the test expects one
                // refresh that replaces both the access and refresh tokens.
                Helper.SaveValue("access_token", "dead-token");
                string refresh = Helper.GetValue("refresh_token");
                Publish(fm, 0).Close();
                Assert.Equal("发布成功", dgv.Rows[0].Cells[10].Value);
                Assert.NotEqual("dead-token", Helper.GetValue("access_token"));
                Assert.NotEqual(refresh, Helper.GetValue("refresh_token"));
                JObject item = ShopItem((string)Main.Goods(dgv.Rows[0])["issue_result"]);
                // The shop's copy must be byte-identical to the local file.
                Assert.Equal(new WebClient().DownloadData(file), new WebClient().DownloadData((string)item["imgs"][0]));

                // 令牌过期后的重试与第一次同样上传：webp 换成 jpg 地址转 JPEG，本地图片传文件本身
                WebClient wc = new WebClient();
                // Each pair is a source and the flag passed to Img_up_weidian. For each, a first
                // upload with a valid token is compared with a second made after the token is set
                // dead again.
                foreach (Tuple<string, int> up in new[] { Tuple.Create(Img + "retry.jpg_.webp", 1), Tuple.Create(file, 0) })
                {
                    byte[] once = wc.DownloadData(WeiDianHelper.Img_up_weidian(up.Item1, "重试.jpg", up.Item2));
                    Helper.SaveValue("access_token", "dead-token");
                    Assert.Equal(once, wc.DownloadData(WeiDianHelper.Img_up_weidian(up.Item1, "重试.jpg", up.Item2)));
                }
            }
        }

        [Fact]
        public void PublishedGoodsAreSentAgainOnlyWithTheRepublishSetting()
        {
            using (new KeepSettings())
            using (new KeepOptions())
            using (Form1 fm = Main.OpenShop1())
            {
                // With "0", rows already published are skipped rather than sent again.
                Helper.SaveValue("cbZaiciFaBu", "0");
                DataGridView dgv = Main.AddGoods(fm, Main.Model("再次一", "10", "1"), Main.Model("再次二", "11", "1"));
                Publish(fm, 0).Close();
                // With "1", a finishing box appears, which the next run expects.
                Helper.SaveValue("cb_HaveTishi", "1");
                string first = (string)Main.Goods(dgv.Rows[0])["issue_result"];

                // 已发布的不再发布，跳过的也算完成
                issue_Goods ig = Start(fm, 0, 1);
                using (MessageBoxWatcher boxes = new MessageBoxWatcher())
                {
                    Ui.Click(ig, "btn_fabu_Click");
                    Join(ig);
                    Assert.Equal(new[] { "全部发布完成！" }, boxes.Texts.ToArray());
                }
                Assert.Equal(new[] { "已发布，不再进行发布！", "发布成功，商品已上架" }, States(ig));
                // The skipped row keeps its first shop item id.
                Assert.Equal(first, Main.Goods(dgv.Rows[0])["issue_result"]);
                ig.Close();

                // With "1", row 0 is sent as a new item, and both the old and new ids must then
                // exist in the shop.
                Helper.SaveValue("cbZaiciFaBu", "1");
                ig = Start(fm, 0);
                using (MessageBoxWatcher boxes = new MessageBoxWatcher())
                {
                    Ui.Click(ig, "btn_fabu_Click");
                    Join(ig);
                    Assert.Empty(boxes.Texts);
                }
                Assert.Equal(new[] { "发布成功，商品已上架" }, States(ig));
                Assert.NotNull(ShopItem(first));
                Assert.NotNull(ShopItem((string)Main.Goods(dgv.Rows[0])["issue_result"]));
                ig.Close();
            }
        }

        [Fact]
        public void OptionsAreSavedLoadedAndApplied()
        {
            using (new KeepSettings())
            using (new KeepOptions())
            using (Form1 fm = Main.OpenShop1())
            {
                DataGridView dgv = Main.AddGoods(fm, Main.Model("货号一", "10", "1"), Main.Model("货号二", "11", "1"), Main.Model("货号三", "12", "1"));
                issue_Goods ig = Publish(fm, f =>
                {
                    foreach (string cb in new[] { "cb_KuaiSuUp", "cb_Suiji", "cb_HHBiaoti", "cb_HHMiaoShu" })
                    {
                        Ui.Get<CheckBox>(f, cb).Checked = true;
                        // Ticking a box saves "1" at once, without any save step.
                        Assert.Equal("1", Helper.GetValue(cb));
                    }
                }, 0, 1, 2);
                ig.Close();
                // The expected titles are each model title with "F1" added, and item_comment adds
                // "F1" once more, e.g. "货号一F1F1".
                string[] names = { "货号一F1", "货号二F1", "货号三F1" };
                for (int i = 0; i < 3; i++)
                {
                    // 随机顺序时结果仍写在自己的行上
                    JObject item = ShopItem((string)Main.Goods(dgv.Rows[i])["issue_result"]);
                    Assert.Equal(names[i], (string)item["item_name"]);
                    Assert.Equal(names[i] + "F1", (string)item["item_comment"]);
                    Assert.Equal("发布成功，商品已上架", States(ig)[i]);
                }
                // 快捷上传：原图直接上传，不再转成 JPEG
                WebClient wc = new WebClient();
                // With cb_KuaiSuUp, the shop's first picture is byte-identical to the source
                // picture.
                Assert.Equal(wc.DownloadData(Img + "a.jpg"), wc.DownloadData((string)ShopItem((string)Main.Goods(dgv.Rows[0])["issue_result"])["imgs"][0]));
                // 再打开时勾选框按设置勾上
                issue_Goods again = new issue_Goods();
                again.Show();
                Assert.True(Ui.Get<CheckBox>(again, "cb_HHBiaoti").Checked);
                Assert.False(Ui.Get<CheckBox>(again, "cb_Shangjia").Checked);
                again.Close();
            }
        }

        [Fact]
        public void RandomOrderKeepsEachIdWithItsDatabaseAndRow()
        {
            using (new KeepSettings())
            using (new KeepOptions())
            using (new FixedRandom())
            using (Form1 fm = Main.OpenShop1())
            {
                // Row 0 is stored as already published, so with this setting it must be skipped.
                Helper.SaveValue("cbZaiciFaBu", "0");
                GoodsInfoModel done = Main.Model("随机已发布", "10", "1");
                done.issue_state = "1";
                DataGridView dgv = Main.AddGoods(fm, done);
                // 第二个商品在另一个库里
                string db2 = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "goods-" + Guid.NewGuid().ToString("N") + ".sqlite");
                int id2 = Helper.Ins_Goods(Main.Model("随机另一库", "11", "1"), db2);
                // BingDg appends the record as a new grid row, and Cells[11] is set to that row's
                // database path.
                fm.BingDg(SQLiteHelper.QueryData("select * from goods where id=" + id2, db2), "", -1);
                dgv.Rows[1].Cells[11].Value = db2;
                // FixedRandom reverses the two rows, so row 1 is handled first; the states and
                // results must still match their own rows.
                issue_Goods ig = Publish(fm, f => Ui.Get<CheckBox>(f, "cb_Suiji").Checked = true, 0, 1);
                Assert.Equal(new[] { "已发布，不再进行发布！", "发布成功，商品已上架" }, States(ig));
                Assert.Equal("随机另一库", (string)ShopItem((string)Main.Goods(dgv.Rows[1])["issue_result"])["item_name"]);
                ig.Close();
                // The temp database is removed only after the window is closed.
                System.IO.File.Delete(db2);
            }
        }

        [Fact]
        public void OneClickMoveInRandomOrderWritesEachResultOnItsOwnRow()
        {
            using (new KeepSettings())
            using (new KeepOptions())
            using (new FixedRandom())
            using (Form1 fm = Main.OpenShop1())
            {
                // Random order is turned on through settings, since one-click move opens its own
                // window.
                Helper.SaveValue("cb_Suiji", "1");
                // The second price is "0", so that row must fail while the first succeeds.
                DataGridView dgv = Main.AddGoods(fm, Main.Model("搬家随机一", "10", "1"), Main.Model("搬家随机二", "0", "1"));
                using (MessageBoxWatcher boxes = new MessageBoxWatcher())
                {
                    fm.fabu(2);
                    // The window is looked up after fabu opens it, and Join waits for its worker.
                    Join(Ui.Open<issue_Goods>());
                    Assert.Equal(new[] { "10002:商品价格不能为空，且必须大于0" }, boxes.Texts.ToArray());
                }
                // Both rows must leave "未发布" before their final text is read.
                Main.WaitFor(() => (string)dgv.Rows[0].Cells[10].Value != "未发布" && (string)dgv.Rows[1].Cells[10].Value != "未发布");
                Assert.Equal(new[] { "发布成功", "发布失败" }, new[] { (string)dgv.Rows[0].Cells[10].Value, (string)dgv.Rows[1].Cells[10].Value });
                Ui.Open<issue_Goods>().Close();
            }
        }

        [Fact]
        public void StopEndsThePublishAtTheNextCheck()
        {
            using (new KeepSettings())
            using (Form1 fm = Main.OpenShop1())
            {
                GoodsInfoModel m = Main.Model("停止一", "10", "1");
                // Sixty main pictures keep the first item busy uploading long enough to stop
                // partway through.
                m.goods_master_map = string.Join(FG2, Enumerable.Range(1, 60).Select(i => Img + "stop" + i + ".jpg"));
                DataGridView dgv = Main.AddGoods(fm, m, Main.Model("停止二", "11", "1"));
                issue_Goods ig = Start(fm, 0, 1);
                Ui.Click(ig, "btn_fabu_Click");
                // 发布线程取到第一个商品的主图后开始上传，这时停止
                Main.WaitFor(() => Form1.list_ZhuTu.Count == 60);
                Ui.Click(ig, "btn_StopFabu_Click");
                // Stopping re-enables the start button at once, before the worker has finished.
                Assert.True(Ui.Get<Button>(ig, "btn_fabu").Enabled);
                // 上传还没停下时再点“开始发布”，停止仍然有效
                using (MessageBoxWatcher boxes = new MessageBoxWatcher())
                {
                    Ui.Click(ig, "btn_fabu_Click");
                    Join(ig);
                    Assert.Empty(boxes.Texts);
                }
                Application.DoEvents();
                // Neither row gets a state, the first stays "未发布" in the grid, and the second is
                // never marked published.
                Assert.Equal(new[] { "", "" }, States(ig));
                Assert.Equal("未发布", dgv.Rows[0].Cells[10].Value);
                Assert.Equal("0", Main.Goods(dgv.Rows[1])["issue_state"]);
                ig.Close();
            }
        }

        [Fact]
        public void ContextMenuOnAnUnpublishedRow()
        {
            using (new KeepSettings())
            using (Form1 fm = Main.OpenShop1())
            {
                Main.AddGoods(fm, Main.Model("菜单标题", "10", "1"));
                issue_Goods ig = Start(fm, 0);
                Ui.Get<ListView>(ig, "lv_fabuGoods").Items[0].Selected = true;
                // Copies the selected row's title to the clipboard.
                Ui.Click(ig, "toolStripMenuItem2_Click");
                Assert.Equal("菜单标题", Clipboard.GetText());
                using (MessageBoxWatcher boxes = new MessageBoxWatcher())
                {
                    Ui.Click(ig, "toolStripMenuItem1_Click");
                    Ui.Click(ig, "toolStripMenuItem3_Click");
                    // Preview and edit are both refused for a row with no shop item; WaitFor(2)
                    // waits for both boxes.
                    Assert.Equal(new[] { "该商品还没有发布成功，不能预览！", "该商品还没有发布成功，不能编辑！" }, boxes.WaitFor(2).ToArray());
                }
                ig.Close();
            }
        }

        [Fact]
        public void GoodsManagementTakesOffPutsOnAndDeletesTheTickedGoods()
        {
            // 加载和批量处理的线程只能经界面线程改控件，否则 Mono 报跨线程访问
            bool check = Control.CheckForIllegalCrossThreadCalls;
            // Raising cross-thread checks makes any direct control change from a worker throw; the
            // old value is restored in finally.
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                using (new KeepSettings())
                {
                    Shops.Authorise("shop1001");
                    // Three items are named key0, key1 and key2; the list shows the newest first,
                    // numbered from (1).
                    string key = AddShopItems(3);
                    Guanli_Goods gl = new Guanli_Goods();
                    gl.Show();
                    Ui.Get<CheckBox>(gl, "cb_BiaoTi_key").Checked = true;
                    Ui.Get<TextBox>(gl, "txt_key").Text = key;
                    List<UserControl2> tiles = Load(gl, "rb_Chushou");
                    Assert.Equal(new[] { "(1)" + key + "2", "(2)" + key + "1", "(3)" + key + "0" }, tiles.Select(t => t.Text).ToArray());
                    Assert.All(tiles, t => Assert.NotNull(t.Image));

                    // 全选后去掉第三个，批量下架
                    Ui.Click(gl, "toolStripMenuItem1_Click");
                    // Select all, then untick key0, so key2 and key1 are taken off and only key0
                    // stays on sale.
                    tiles[2].isChanged = false;
                    Assert.Equal("已下架", Batch(gl, "rb_PL_Xiajia", "亲，确定要立即批量下架这些商品吗？"));
                    Assert.Equal(new[] { "(1)" + key + "0" }, Load(gl, "rb_Chushou").Select(t => t.Text).ToArray());

                    // 已下架的：全不选、反选后只留第一个，批量删除
                    tiles = Load(gl, "rb_Xiajia");
                    Assert.Equal(2, tiles.Count);
                    // On the off-shelf list the batch action switches to put-on and take-off is
                    // disabled.
                    Assert.True(Ui.Get<RadioButton>(gl, "rb_PL_Shangjia").Checked);
                    Assert.False(Ui.Get<RadioButton>(gl, "rb_PL_Xiajia").Enabled);
                    Ui.Click(gl, "toolStripMenuItem2_Click");
                    // Clear then invert leaves every tile ticked.
                    Ui.Click(gl, "toolStripMenuItem3_Click");
                    Assert.All(tiles, t => Assert.True(t.isChanged));
                    // Unticking the second tile keeps key1, so only key2 is deleted.
                    tiles[1].isChanged = false;
                    Assert.Equal("已删除", Batch(gl, "rb_PL_Shanchu", "亲，确定要立即批量删除这些商品吗？"));

                    // 剩下的一个批量上架
                    tiles = Load(gl, "rb_Xiajia");
                    Assert.Equal(new[] { "(1)" + key + "1" }, tiles.Select(t => t.Text).ToArray());
                    Ui.Click(gl, "toolStripMenuItem1_Click");
                    Assert.Equal("已上架", Batch(gl, "rb_PL_Shangjia", "亲，确定要立即批量上架这些商品吗？"));
                    // key1 goes back on sale ahead of key0, and the off-shelf list is left empty.
                    Assert.Equal(new[] { "(1)" + key + "1", "(2)" + key + "0" }, Load(gl, "rb_Chushou").Select(t => t.Text).ToArray());
                    Assert.Empty(Load(gl, "rb_Xiajia"));
                    gl.Close();
                }
            }
            finally
            {
                Control.CheckForIllegalCrossThreadCalls = check;
            }
        }

        [Fact]
        public void GoodsManagementLogsTheGoodsTheShopRefused()
        {
            using (new KeepSettings())
            {
                Shops.Authorise("shop1001");
                string key = AddShopItems(2);
                Guanli_Goods gl = new Guanli_Goods();
                gl.Show();
                Ui.Get<CheckBox>(gl, "cb_BiaoTi_key").Checked = true;
                Ui.Get<TextBox>(gl, "txt_key").Text = key;
                List<UserControl2> tiles = Load(gl, "rb_Chushou");
                // 加载后第一个商品在别处删除了：它下架失败，记录里不能写“已下架”
                Helper.WeiDidian_Del_Goods(((WeiDian.Model.GoodsGuanLi.Model_items)tiles[0].Tag).itemid);
                Ui.Click(gl, "toolStripMenuItem1_Click");
                Batch(gl, "rb_PL_Xiajia", "亲，确定要立即批量下架这些商品吗？");
                string[] lines = Done(Ui.Get<TextBox>(gl, "txt_info"));
                // Newest first, so key1 is the first log line and its failure text includes the
                // platform's reason.
                Assert.StartsWith("商品：" + key + "1下架失败：", lines[0]);
                Assert.Contains("商品不存在", lines[0]);
                // The other item is still taken off and logged as done.
                Assert.Equal("商品：" + key + "0已下架", lines[1]);
                gl.Close();
            }
        }

        [Fact]
        public void GoodsManagementLoadsThePagesBetweenTheTwoBoxes()
        {
            using (new KeepSettings())
            {
                Shops.Authorise("shop1001");
                // 一个有关键字的已下架商品排在 55 个新加的已下架商品之后，即第 2 页
                string key = AddShopItems(1, "2");
                AddShopItems(55, "2");
                Guanli_Goods gl = new Guanli_Goods();
                gl.Show();
                Ui.Get<CheckBox>(gl, "cb_BiaoTi_key").Checked = true;
                Ui.Get<TextBox>(gl, "txt_key").Text = key;
                // 第 1 页没有时加载按钮也要恢复
                Ui.Get<TextBox>(gl, "tb_yeShu2").Text = "1";
                Assert.Empty(Load(gl, "rb_Xiajia"));
                Ui.Get<TextBox>(gl, "tb_yeShu2").Text = "2";
                Assert.Equal(new[] { "(1)" + key + "0" }, Load(gl, "rb_Xiajia").Select(t => t.Text).ToArray());
                // A first page beyond the last page is refused with a box.
                Ui.Get<TextBox>(gl, "tb_yeShu1").Text = "3";
                using (MessageBoxWatcher boxes = new MessageBoxWatcher())
                {
                    Ui.Click(gl, "btn_Jiazai_Click");
                    Main.WaitFor(() => Ui.Get<Button>(gl, "btn_Jiazai").Enabled);
                    Assert.Equal(new[] { "请填写正确的页码！" }, boxes.Texts.ToArray());
                }
                // 页码太大读不出时报错，加载按钮也要恢复
                Ui.Get<TextBox>(gl, "tb_yeShu2").Text = "99999999999";
                using (MessageBoxWatcher boxes = new MessageBoxWatcher())
                {
                    Ui.Click(gl, "btn_Jiazai_Click");
                    Main.WaitFor(() => Ui.Get<Button>(gl, "btn_Jiazai").Enabled);
                    Assert.Single(boxes.Texts);
                }
                // No tiles remain after the failed loads.
                Assert.Empty(Ui.Get<FlowLayoutPanel>(gl, "flowLayoutPanel1").Controls);
                gl.Close();
            }
        }

        [Fact]
        public void GoodsManagementStopsALoadWhenTheUserSaysYes()
        {
            using (new KeepSettings())
            {
                Shops.Authorise("shop1001");
                // 大图：解码时加载线程在运行（不在等网络或界面），“停止加载”才起作用
                byte[] big;
                // A blank 1500×1500 bitmap saved as JPEG, uploaded once, and its returned URL used
                // for all six items.
                using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(1500, 1500))
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    b.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                    big = ms.ToArray();
                }
                string url = (string)JObject.Parse(new CyviRo.BaseToolsCls().UpLoadFile("https://api.vdian.com/media/upload?access_token=" + Helper.GetValue("access_token"), "media", "big.jpg", big, false))["result"];
                string key = AddShopItems(6, "1", url);
                Guanli_Goods gl = new Guanli_Goods();
                gl.Show();
                Ui.Get<CheckBox>(gl, "cb_BiaoTi_key").Checked = true;
                Ui.Get<TextBox>(gl, "txt_key").Text = key;
                // Yes answers the stop question.
                using (MessageBoxWatcher boxes = new MessageBoxWatcher(DialogResult.Yes))
                {
                    Ui.Click(gl, "btn_Jiazai_Click");
                    // 加载中点“停止加载”并答“是”：加载线程要结束，不能一直挂起
                    while (boxes.Texts.Count == 0 && !Ui.Get<Button>(gl, "btn_Jiazai").Enabled)
                    {
                        Application.DoEvents();
                        Ui.Click(gl, "btn_stopJiazai_Click");
                    }
                    // trd is the window's load thread, which must end after Yes.
                    Main.WaitFor(() => !Ui.Get<Thread>(gl, "trd").IsAlive);
                    Assert.True(Ui.Get<Button>(gl, "btn_Jiazai").Enabled);
                    Assert.Equal(new[] { "正在加载图片，现在停止有些图片将显示不出来，是否停止加载？" }, boxes.Texts.ToArray());
                }
                gl.Close();
            }
        }

        [Fact]
        public void TheBasicEditionRefusesTheSpeedOptionsAndGoodsManagement()
        {
            using (new KeepOptions())
            {
                string old = GlobalParams.softtype;
                // Set to "1" and restored in finally whatever the assertions do.
                GlobalParams.softtype = "1";
                try
                {
                    issue_Goods ig = new issue_Goods();
                    ig.Show();
                    Guanli_Goods gl = new Guanli_Goods();
                    gl.Show();
                    using (MessageBoxWatcher boxes = new MessageBoxWatcher())
                    {
                        Ui.Get<CheckBox>(ig, "cb_KuaiSuUp").Checked = true;
                        Ui.Get<CheckBox>(ig, "cb_Suiji").Checked = true;
                        Ui.Click(gl, "btn_Jiazai_Click");
                        Ui.Click(gl, "btn_Chuli_Click");
                        // Two ticks and two clicks give four refusals, and WaitFor(4) collects
                        // them all.
                        Assert.Equal(4, boxes.WaitFor(4).Count(t => t.StartsWith("当前版本不支持此功能")));
                    }
                    // A refused tick is undone on the control and saved as "0".
                    Assert.False(Ui.Get<CheckBox>(ig, "cb_KuaiSuUp").Checked);
                    Assert.Equal("0", Helper.GetValue("cb_KuaiSuUp"));
                    Assert.Equal("0", Helper.GetValue("cb_Suiji"));
                    Assert.True(Ui.Get<Button>(gl, "btn_Jiazai").Enabled);
                    // The refused load and batch leave the log empty and the load button enabled.
                    Assert.Equal("", Ui.Get<TextBox>(gl, "txt_info").Text);
                    ig.Close();
                    gl.Close();
                }
                finally
                {
                    GlobalParams.softtype = old;
                }
            }
        }

        /// <summary>店铺里加 n 个商品（status 1 出售中/2 已下架，名称为同一个关键字加序号，img 为图片地址），返回关键字</summary>
        static string AddShopItems(int n, string status = "1", string img = null)
        {
            // Six hex characters of a GUID make the key unique per run, so searching by key finds
            // only this test's items.
            string key = "管理" + Guid.NewGuid().ToString("N").Substring(0, 6) + "-";
            for (int i = 0; i < n; i++)
            {
                // Status, name and picture go straight into the request JSON; the key and URLs
                // contain no quotes, so nothing needs escaping.
                HttpHelper.HttpPost("https://api.vdian.com/api", "param={\"item_name\":\"" + key + i + "\",\"price\":9,\"stock\":1,\"bigImgs\":[\"" + (img ?? Img + "guanli" + i + ".jpg") + "\"],\"status\":\"" + status + "\"}&public={\"method\":\"vdian.item.add\",\"access_token\":\"" + Helper.GetValue("access_token") + "\",\"version\":\"1.0\"}");
            }
            return key;
        }

        /// <summary>选出售中/已下架，点“加载商品”，等加载结束，返回图块</summary>
        static List<UserControl2> Load(Guanli_Goods gl, string status)
        {
            Ui.Get<RadioButton>(gl, status).Checked = true;
            using (MessageBoxWatcher boxes = new MessageBoxWatcher())
            {
                Ui.Click(gl, "btn_Jiazai_Click");
                // Waits for the load button to come back or for a box; any box then fails the
                // assertion.
                Main.WaitFor(() => Ui.Get<Button>(gl, "btn_Jiazai").Enabled || boxes.Texts.Count > 0);
                Assert.Empty(boxes.Texts);
            }
            return Ui.Get<FlowLayoutPanel>(gl, "flowLayoutPanel1").Controls.Cast<UserControl2>().ToList();
        }

        /// <summary>选批量操作，点“批量处理”并确认，等处理结束，返回记录里每行的结果</summary>
        static string Batch(Guanli_Goods gl, string action, string question)
        {
            Ui.Get<RadioButton>(gl, action).Checked = true;
            int ticked = Ui.Get<FlowLayoutPanel>(gl, "flowLayoutPanel1").Controls.Cast<UserControl2>().Count(t => t.isChanged);
            TextBox info = Ui.Get<TextBox>(gl, "txt_info");
            // Cleared so Done sees only this batch's lines.
            info.Text = "";
            using (MessageBoxWatcher boxes = new MessageBoxWatcher(DialogResult.Yes))
            {
                Ui.Click(gl, "btn_Chuli_Click");
                // 提示框、记录和图块都经界面线程处理，所以等的时候处理界面消息；框在时窗体不可用
                Main.WaitFor(() => boxes.Texts.Count == 1 && gl.Enabled && Ui.Get<FlowLayoutPanel>(gl, "flowLayoutPanel1").Controls.Cast<Control>().All(c => !c.Enabled));
                Assert.Equal(new[] { question }, boxes.Texts.ToArray());
            }
            string[] lines = Done(info);
            // Keeps the last three characters of each log line, removes duplicates and joins with
            // "|". Two lines ending in 已下架 give "已下架", so any other ending, such as a failure,
            // changes the result.
            return string.Join("|", lines.Select(l => l.Substring(l.Length - 3)).Distinct());
        }

        /// <summary>批量处理的结果行（加载进度是异步写入的，不算）</summary>
        static string[] Done(TextBox info)
        {
            // Only lines starting with "商品：" count; the text is split on CRLF.
            return info.Text.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Where(l => l.StartsWith("商品：")).ToArray();
        }

        static string SkuLine(string colour, string img, string price, string stock)
        {
            // Nine fields: a "1" id, colour, "--" size, picture, price twice, stock, "--", and
            // "1".
            return string.Join(FG3, new[] { "1", colour, "--", img, price, price, stock, "--", "1" });
        }

        /// <summary>勾选主窗体的行，点“发布”，在发布窗体点“开始发布”，等到这些行都有结果</summary>
        static issue_Goods Publish(Form1 fm, params int[] rows)
        {
            return Publish(fm, null, rows);
        }

        static issue_Goods Publish(Form1 fm, Action<issue_Goods> options, params int[] rows)
        {
            DataGridView dgv = Ui.Get<DataGridView>(fm, "dgv_goods");
            issue_Goods ig = Start(fm, rows);
            if (options != null)
            {
                options(ig);
            }
            using (MessageBoxWatcher boxes = new MessageBoxWatcher())
            {
                Ui.Click(ig, "btn_fabu_Click");
                Join(ig);
                Assert.Empty(boxes.Texts);
                // Waits until every given row's status cell has left "未发布", since the grid updates
                // after the worker ends.
                Main.WaitFor(() => rows.All(i => (string)dgv.Rows[i].Cells[10].Value != "未发布"));
            }
            return ig;
        }

        /// <summary>勾选主窗体的行，点“发布”，返回打开的发布窗体</summary>
        static issue_Goods Start(Form1 fm, params int[] rows)
        {
            DataGridView dgv = Ui.Get<DataGridView>(fm, "dgv_goods");
            foreach (DataGridViewRow r in dgv.Rows)
            {
                // Ticks exactly the given rows and unticks all others.
                r.Cells[0].Value = rows.Contains(r.Index);
            }
            Ui.Click(fm, "btn_FaBu_Click");
            return Ui.Open<issue_Goods>();
        }

        /// <summary>
        /// 等发布线程结束，等的时候处理界面消息：发布线程改控件要等界面线程执行
        /// </summary>
        static void Join(issue_Goods ig)
        {
            // 一键搬家的发布线程在窗口建好后才开始
            Main.WaitFor(() => Ui.Get<Thread>(ig, "trd") != null);
            Thread trd = Ui.Get<Thread>(ig, "trd");
            // WaitFor handles messages while waiting, so the worker's marshalled control changes
            // can run and it can finish.
            Main.WaitFor(() => !trd.IsAlive);
        }

        /// <summary>不处理界面消息地等到条件成立（最多 60 秒）：后台线程直接改窗体上的控件时，Mono 的控件不能被两个线程同时用</summary>
        static void Idle(Func<bool> ok)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!ok() && DateTime.Now < end)
            {
                Thread.Sleep(50);
            }
            Assert.True(ok(), "等待超时");
        }

        static string[] States(issue_Goods ig)
        {
            // SubItems[2] is the state column, one entry per list row in list order.
            return Ui.Get<ListView>(ig, "lv_fabuGoods").Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text).ToArray();
        }

        /// <summary>店铺里的商品（vdian.item.list.get，出售中和已下架的第一页）</summary>
        static JObject ShopItem(string itemid)
        {
            // Searches on-sale items, then off-shelf items, each on only the first page of 50, and
            // returns null when the id is in neither, which is what Assert.NotNull relies on.
            foreach (string status in new[] { "1", "2" })
            {
                string res = HttpHelper.HttpPost("https://api.vdian.com/api", "param={\"page_num\":1,\"page_size\":50,\"status\":" + status + "}&public={\"method\":\"vdian.item.list.get\",\"access_token\":\"" + Helper.GetValue("access_token") + "\",\"version\":\"1.0\"}");
                foreach (JObject it in JObject.Parse(res)["result"]["items"])
                {
                    if ((string)it["itemid"] == itemid)
                    {
                        return it;
                    }
                }
            }
            return null;
        }
    }

    /// <summary>
    /// 随机顺序固定下来（Helper.RandomSort 每步都与第一个交换，两个时正好倒过来），结束时还原
    /// </summary>
    sealed class FixedRandom : Random, IDisposable
    {
        /// <summary>
        /// Swaps Helper's private static random field for this instance through reflection.
        /// </summary>
        static readonly FieldInfo Field = typeof(Helper).GetField("random", BindingFlags.NonPublic | BindingFlags.Static);
        /// <summary>
        /// Field initializers run before the constructor body, so the original object is saved
        /// before it is replaced.
        /// </summary>
        readonly object saved = Field.GetValue(null);

        public FixedRandom()
        {
            Field.SetValue(null, this);
        }

        public override int Next(int maxValue)
        {
            // Only Next(int) is overridden, and it always returns 0, so every swap in the shuffle
            // uses the first element.
            return 0;
        }

        public void Dispose()
        {
            // Restores the saved instance, even if the test failed inside the using block.
            Field.SetValue(null, saved);
        }
    }

    /// <summary>
    /// 发布窗体的选项设置，结束时还原
    /// </summary>
    sealed class KeepOptions : IDisposable
    {
        /// <summary>
        /// The seven saved options that tests in this class change.
        /// </summary>
        static readonly string[] Keys = { "cb_KuaiSuUp", "cb_Suiji", "cb_HHBiaoti", "cb_HHMiaoShu", "cb_Shangjia", "cb_HaveTishi", "cbZaiciFaBu" };
        /// <summary>
        /// Values are read when the object is created, before the test changes them.
        /// </summary>
        readonly Dictionary<string, string> saved = Keys.ToDictionary(k => k, k => Helper.GetValue(k));

        public void Dispose()
        {
            foreach (KeyValuePair<string, string> kv in saved)
            {
                // Writes every saved value back, including any that were empty.
                Helper.SaveValue(kv.Key, kv.Value);
            }
        }
    }
}
