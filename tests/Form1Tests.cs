/*
 * Drives the main window Form1 and its child windows through their buttons, then checks both the
 * grid cells and the goods rows stored in SQLite. Main opens the window, builds goods models and
 * binds freshly inserted rows to dgv_goods. MessageBoxWatcher answers and records message boxes so
 * a test never blocks on one. Many checks read static state shared across the process, such as
 * GlobalParams, Form1.dic_key_ku, sel_price and cbgoodsType_Text. Tests that change saved settings
 * run inside a KeepSettings scope.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using CyviRo;
using WeiDian;
using WeiDian.common;
using WeiDian.method;
using WeiDian.Model;
using Xunit;

namespace tests
{
    /// <summary>
    /// 主窗体 Form1 的各项工作与批量编辑规则
    /// </summary>
    public class Form1Tests
    {
        [Fact]
        public void LoadAuthorisesTheActiveShop()
        {
            using (new KeepSettings())
            {
                Helper.SaveValue("access_token", "");
                Shops.Authorise("shop1001");
                // Clearing state first means a 1 read afterwards can only have been set while the
                // window loaded.
                GlobalParams.state = "";
                using (Form1 fm = Main.Open())
                {
                    Assert.Equal("1", GlobalParams.state);
                    // The labels show the authorised shop name, plus the account and expiry that
                    // Main.Open sets before Show.
                    Assert.Equal("测试小店一", Ui.Get<Label>(fm, "lbl_DpName").Text);
                    Assert.Equal("test01", Ui.Get<Label>(fm, "lbl_zhanghao").Text);
                    Assert.Equal("2030-1-1", Ui.Get<Label>(fm, "lbl_youxiaoqi").Text);
                }
            }
        }

        [Fact]
        public void FirstStartAsksForAShopAuthorisation()
        {
            using (new KeepSettings())
            {
                // With both code and token cleared, loading has to ask for authorisation through
                // the ShouQuan dialog.
                Helper.SaveValue("code", "");
                Helper.SaveValue("access_token", "");
                GlobalParams.state = "";
                string code = StandIn.GetCode("shop1001");
                // The handler types this shop's code into the dialog's txt_code box and clicks its
                // button. d.Done() is called only after the main window is up.
                Dialogs d = Dialogs.When<ShouQuan>(sq => { Ui.Get<TextBox>(sq, "txt_code").Text = code; Ui.Click(sq, "btn_ShouQuan_Click"); });
                using (Form1 fm = Main.Open())
                {
                    d.Done();
                    Assert.Equal("1", GlobalParams.state);
                    // The typed code is kept as the saved code setting.
                    Assert.Equal(code, Helper.GetValue("code"));
                    Assert.Equal("测试小店一", Ui.Get<Label>(fm, "lbl_DpName").Text);
                }
            }
        }

        [Fact]
        public void UpdateCategoriesFillsTheCategoryChoice()
        {
            using (new KeepSettings())
            {
                using (Form1 fm = Main.OpenShop1())
                {
                    // The state is reset to 0 so that a 1 afterwards proves this click loaded the
                    // categories.
                    GlobalParams.cbgoodsLoadState = 0;
                    Ui.Click(fm, "btn_GengXinFenLei_Click");
                    Assert.Equal(1, GlobalParams.cbgoodsLoadState);
                    ComboBox cb = Ui.Get<ComboBox>(fm, "cb_goodsType");
                    // Each item reads parent|name|id|number, and top-level categories have an
                    // empty parent part.
                    Assert.Equal(new[] { "|女装|110001|1", "女装|连衣裙|110002|2", "|新品上架|110003|3" }, Main.Items(cb));
                    // banjia and Edit_Other expose the chosen item through their static
                    // cbgoodsType_Text, which follows the SelectedIndex of this combo box.
                    Assert.Equal("|女装|110001|1", banjia.cbgoodsType_Text);
                    cb.SelectedIndex = 1;
                    Assert.Equal("女装|连衣裙|110002|2", banjia.cbgoodsType_Text);
                    Assert.Equal("女装|连衣裙|110002|2", Edit_Other.cbgoodsType_Text);
                    // dic_key_ku maps each category name to its id, then split_str1, then the name
                    // again, with one entry per category.
                    Assert.Equal("110002" + Helper.split_str1 + "连衣裙", Form1.dic_key_ku["连衣裙"]);
                    Assert.Equal(3, Form1.dic_key_ku.Count);
                    // The category list is also written to categories/categories.txt, one line per
                    // category.
                    Assert.Equal(3, File.ReadAllLines(Path.Combine("categories", "categories.txt")).Length);
                }
            }
        }

        [Fact]
        public void UpdateCategoriesWithADeadTokenRefreshesItForTheNextTry()
        {
            using (new KeepSettings())
            {
                using (Form1 fm = Main.OpenShop1())
                {
                    // The dead token is saved after the window has loaded, so only the category
                    // request uses it.
                    Helper.SaveValue("access_token", "dead-token");
                    GlobalParams.cbgoodsLoadState = 0;
                    using (MessageBoxWatcher boxes = new MessageBoxWatcher())
                    {
                        Ui.Click(fm, "btn_GengXinFenLei_Click");
                        Assert.Equal(new[] { "分类加载失败，请重新授权店铺后再更新！" }, boxes.WaitFor(1).ToArray());
                    }
                    // The failed load leaves the state at 0 and stores a different token, so the
                    // second click succeeds without any other step.
                    Assert.Equal(0, GlobalParams.cbgoodsLoadState);
                    Assert.NotEqual("dead-token", Helper.GetValue("access_token"));
                    Ui.Click(fm, "btn_GengXinFenLei_Click");
                    Assert.Equal(1, GlobalParams.cbgoodsLoadState);
                    Assert.Equal(3, Ui.Get<ComboBox>(fm, "cb_goodsType").Items.Count);
                }
            }
        }

        [Fact]
        public void CollectedGoodsAppearInTheList()
        {
            using (new KeepSettings())
            {
                using (Form1 fm = Main.OpenShop1())
                {
                    Ui.Click(fm, "btn_GengXinFenLei_Click");
                    Ui.Get<ComboBox>(fm, "cb_goodsType").SelectedIndex = 1;
                    // With 5 entered in txt_addPrice, the collected item is expected at 114 below.
                    Ui.Get<TextBox>(fm, "txt_addPrice").Text = "5";
                    Ui.Click(fm, "btn_CaiJi_Click");
                    banjia bj = Ui.Open<banjia>();
                    Ui.Get<TextBox>(bj, "txtgoodsUrl").Text = "https://item.taobao.com/item.htm?id=1001";
                    DataGridView dgv = Ui.Get<DataGridView>(fm, "dgv_goods");
                    using (MessageBoxWatcher boxes = new MessageBoxWatcher())
                    {
                        Ui.Click(bj, "btnCaiJi_Click");
                        // Waiting also ends on any message box, so an error fails at once on the
                        // empty-box assertion instead of running into the timeout.
                        Main.WaitFor(() => dgv.Rows.Count == 1 || boxes.Texts.Count > 0);
                        Assert.Empty(boxes.Texts);
                    }
                    // Grid columns used here: 1 is the id, 2 the title, 4 the price, 5 the stock,
                    // 9 the category text, 10 the publish state and 11 the database name.
                    DataGridViewRow row = dgv.Rows[0];
                    DataRow goods = Main.Goods(row);
                    Assert.Equal("测试碎花连衣裙", row.Cells[2].Value);
                    Assert.Equal("114", row.Cells[4].Value);
                    Assert.Equal("114", goods["goods_price"]);
                    // The stock cell shows the stored total_kucun as it is.
                    Assert.Equal(goods["total_kucun"], row.Cells[5].Value);
                    Assert.Equal("女装|连衣裙|110002|2", row.Cells[9].Value);
                    // The stored category id comes from the category chosen in the main window
                    // before collecting.
                    Assert.Equal("110002", goods["goods_fenlei_id"]);
                    Assert.Equal("未发布", row.Cells[10].Value);
                    Assert.Equal(Helper.GetValue("dataBaseName"), row.Cells[11].Value);
                    bj.Close();
                }
            }
        }

        [Fact]
        public void PublishingTheTickedGoodsShowsTheStateInTheList()
        {
            using (new KeepSettings())
            {
                using (Form1 fm = Main.OpenShop1())
                {
                    DataGridView dgv = Main.AddGoods(fm, Main.Model("发布测试一", "10", "5"), Main.Model("发布测试二", "20", "6"), Main.Model("不发布", "30", "7"));
                    // Only the first two rows are ticked, through checkbox column 0. The third row
                    // stays unticked as a control.
                    dgv.Rows[0].Cells[0].Value = true;
                    dgv.Rows[1].Cells[0].Value = true;
                    Ui.Click(fm, "btn_FaBu_Click");
                    issue_Goods ig = Ui.Open<issue_Goods>();
                    using (MessageBoxWatcher boxes = new MessageBoxWatcher())
                    {
                        Ui.Click(ig, "btn_fabu_Click");
                        // Publishing runs while messages are pumped, and the second ticked row
                        // leaving 未发布 ends the wait.
                        Main.WaitFor(() => (string)dgv.Rows[1].Cells[10].Value != "未发布" || boxes.Texts.Count > 0);
                        Assert.Empty(boxes.Texts);
                    }
                    for (int i = 0; i < 2; i++)
                    {
                        Assert.Equal("发布成功", dgv.Rows[i].Cells[10].Value);
                        DataRow goods = Main.Goods(dgv.Rows[i]);
                        // Each published row has issue_state 1 and an issue_result other than the
                        // 0 that Main.Model set.
                        Assert.Equal("1", goods["issue_state"]);
                        Assert.NotEqual("0", goods["issue_result"]);
                    }
                    // The unticked row keeps both its grid text and its stored state.
                    Assert.Equal("未发布", dgv.Rows[2].Cells[10].Value);
                    Assert.Equal("0", Main.Goods(dgv.Rows[2])["issue_state"]);
                    ig.Close();
                }
            }
        }

        [Fact]
        public void OneClickMovePublishesTheCollectedGoods()
        {
            using (new KeepSettings())
            {
                using (Form1 fm = Main.OpenShop1())
                {
                    Ui.Click(fm, "btn_GengXinFenLei_Click");
                    Ui.Click(fm, "btn_CaiJi_Click");
                    banjia bj = Ui.Open<banjia>();
                    Ui.Get<TextBox>(bj, "txtgoodsUrl").Text = "https://item.taobao.com/item.htm?id=1001";
                    DataGridView dgv = Ui.Get<DataGridView>(fm, "dgv_goods");
                    using (MessageBoxWatcher boxes = new MessageBoxWatcher())
                    {
                        // btnBanJia_Click collects and then publishes in one step, so the wait
                        // needs the row to exist and its state to change.
                        Ui.Click(bj, "btnBanJia_Click");
                        Main.WaitFor(() => dgv.Rows.Count == 1 && (string)dgv.Rows[0].Cells[10].Value != "未发布" || boxes.Texts.Count > 0);
                        Assert.Empty(boxes.Texts);
                    }
                    Assert.Equal("发布成功", dgv.Rows[0].Cells[10].Value);
                    Assert.Equal("1", Main.Goods(dgv.Rows[0])["issue_state"]);
                    issue_Goods ig = Ui.Open<issue_Goods>();
                    // The issue_Goods window found afterwards carries the collected row's id in
                    // banjia_id.
                    Assert.Equal(dgv.Rows[0].Cells[1].Value, ig.banjia_id);
                    ig.Close();
                    // isBanjiaFabu is back at 0 once the one-click publish has finished.
                    Assert.Equal(0, GlobalParams.isBanjiaFabu);
                }
            }
        }

        [Fact]
        public void GoodsManagementShowsTheShopGoodsAsTilesAndTakesTheTickedOffSale()
        {
            using (new KeepSettings())
            {
                using (Form1 fm = Main.OpenShop1())
                {
                    // A random six-character suffix makes the title unique, so the keyword search
                    // below can match only this item.
                    string name = "管理测试" + Guid.NewGuid().ToString("N").Substring(0, 6);
                    // The item is added straight through the shop API with the current token,
                    // without touching the goods table.
                    HttpHelper.HttpPost("https://api.vdian.com/api", "param={\"item_name\":\"" + name + "\",\"price\":9,\"stock\":1,\"bigImgs\":[\"https://img.alicdn.com/imgextra/guanli.jpg\"],\"status\":\"1\"}&public={\"method\":\"vdian.item.add\",\"access_token\":\"" + Helper.GetValue("access_token") + "\",\"version\":\"1.0\"}");
                    Ui.Click(fm, "btn_ShangPinGuanLi_Click");
                    Guanli_Goods gl = Ui.Open<Guanli_Goods>();
                    Ui.Get<CheckBox>(gl, "cb_BiaoTi_key").Checked = true;
                    Ui.Get<TextBox>(gl, "txt_key").Text = name;
                    FlowLayoutPanel panel = Ui.Get<FlowLayoutPanel>(gl, "flowLayoutPanel1");
                    // The Yes answer accepts the confirmation box that appears before goods are
                    // taken off sale.
                    using (MessageBoxWatcher boxes = new MessageBoxWatcher(DialogResult.Yes))
                    {
                        Ui.Click(gl, "btn_Jiazai_Click");
                        Main.WaitFor(() => panel.Controls.Count == 1 || boxes.Texts.Count > 0);
                        Assert.Empty(boxes.Texts);
                        UserControl2 uc = (UserControl2)panel.Controls[0];
                        // The tile's text is (1) followed by the title, and its picture must have
                        // loaded.
                        Assert.Equal("(1)" + name, uc.Text);
                        Assert.NotNull(uc.Image);
                        uc.isChanged = true;
                        Ui.Click(gl, "btn_Chuli_Click");
                        // 提示框是模态的，等待时不看控件是否可用
                        Main.WaitFor(() => Ui.Get<TextBox>(gl, "txt_info").Text.Contains("已下架"));
                        // The confirmation was the only box shown during both the load and the
                        // processing.
                        Assert.Equal(new[] { "亲，确定要立即批量下架这些商品吗？" }, boxes.Texts.ToArray());
                    }
                    Assert.Contains(gl.GetItems_model("2", "1"), item => item.item_name == name);
                    gl.Close();
                }
            }
        }

        [Fact]
        public void BatchEditsChangeTheTickedRowsInTheListAndTheDatabase()
        {
            using (new KeepSettings())
            {
                using (Form1 fm = Main.OpenShop1())
                {
                    Ui.Click(fm, "btn_GengXinFenLei_Click");
                    // The first row has a price range, so the price edit is applied to each end of
                    // it.
                    DataGridView dgv = Main.AddGoods(fm, Main.Model("编辑一", "10-20", "5"), Main.Model("编辑二", "33", "6"), Main.Model("不编辑", "40", "7"));
                    dgv.Rows[0].Cells[0].Value = true;
                    dgv.Rows[1].Cells[0].Value = true;

                    // 价格乘 1.1，四舍五入到元
                    Ui.Click(fm, "btn_GaiJia_Click");
                    Edit_jiage jg = Ui.Open<Edit_jiage>();
                    // sel_price and sel_KuCun hold the first ticked row's values when the edit
                    // window opens.
                    Assert.Equal("10-20", Form1.sel_price);
                    Ui.Get<RadioButton>(jg, "rb_newGongShi").Checked = true;
                    // Formula index 2 with 1.1, rounded to whole yuan: 10-20 gives 11-22, and 33
                    // gives 36.3, then 36.
                    Ui.Get<ComboBox>(jg, "cb_Gongshi").SelectedIndex = 2;
                    Ui.Get<TextBox>(jg, "txt_Gongshi").Text = "1.1";
                    Ui.Get<CheckBox>(jg, "cb_DaoYuan").Checked = true;
                    Ui.Click(jg, "btn_Edit_Click");
                    jg.Close();

                    // 库存改为 50
                    Ui.Click(fm, "btn_GaiKucun_Click");
                    Edit_Kuncun kc = Ui.Open<Edit_Kuncun>();
                    Assert.Equal("5", Form1.sel_KuCun);
                    Ui.Get<RadioButton>(kc, "rb_newKucun").Checked = true;
                    Ui.Get<TextBox>(kc, "txt_kucun").Text = "50";
                    Ui.Click(kc, "btn_Edit_Click");
                    kc.Close();

                    // 分类改为主窗体选中的分类
                    Ui.Get<ComboBox>(fm, "cb_goodsType").SelectedIndex = 2;
                    Ui.Click(fm, "btn_GaiFenLei_Click");
                    Edit_Other other = Ui.Open<Edit_Other>();
                    Ui.Get<CheckBox>(other, "cb_goodsFenlei").Checked = true;
                    Ui.Click(other, "btn_Bianji_Click");
                    other.Close();

                    string[] price = { "11-22", "36" };
                    for (int i = 0; i < 2; i++)
                    {
                        DataRow goods = Main.Goods(dgv.Rows[i]);
                        Assert.Equal(price[i], dgv.Rows[i].Cells[4].Value);
                        Assert.Equal(price[i], goods["goods_price"]);
                        Assert.Equal("50", dgv.Rows[i].Cells[5].Value);
                        Assert.Equal("50", goods["total_kucun"]);
                        Assert.Equal("|新品上架|110003|3", dgv.Rows[i].Cells[9].Value);
                        Assert.Equal("|新品上架|110003|3", goods["goods_fenlei_name"]);
                        Assert.Equal("110003", goods["goods_fenlei_id"]);
                    }
                    // The unticked row keeps the model's price and stock, along with the empty
                    // category id that Main.Model leaves.
                    DataRow untouched = Main.Goods(dgv.Rows[2]);
                    Assert.Equal("40", untouched["goods_price"]);
                    Assert.Equal("7", untouched["total_kucun"]);
                    Assert.Equal("", untouched["goods_fenlei_id"]);
                }
            }
        }

        /// <summary>
        /// 编辑窗体交给主窗体的调用：changelv(新值, 列, 操作数, 1-4 加减乘除/5 改为新值, 1 价格/2 库存, 1 到角/2 到元)
        /// </summary>
        [Theory]
        [InlineData("10-20", "", 4, 2.0, 1, 1, 0, "12-22")]
        [InlineData("10", "", 4, 2.5, 2, 1, 0, "7.5")]
        [InlineData("1.25", "", 4, 1.0, 3, 1, 1, "1.3")]
        [InlineData("5", "", 4, 2.0, 4, 1, 2, "3")]
        [InlineData("10", "", 5, 3.0, 4, 2, 0, "3.33333333333333")]
        public void EditRule(string old, string str, int index, double operand, int op, int type, int rounding, string expected)
        {
            // Each case binds one row whose price and stock both equal old, ticks it and calls
            // changelv directly. Traced: 10-20 plus 2 gives 12-22; 10 minus 2.5 gives 7.5; 1.25
            // times 1 to one decimal gives 1.3; 5 / 2 = 2.5 to whole yuan gives 3, so halves go
            // up; stock 10 / 3 unrounded gives the default double text.
            using (Form1 fm = new Form1())
            {
                DataGridView dgv = Main.AddGoods(fm, Main.Model("规则", old, old));
                dgv.Rows[0].Cells[0].Value = true;
                fm.changelv(str, index, operand, op, type, rounding);
                Assert.Equal(expected, dgv.Rows[0].Cells[index].Value);
                // Column 4 is stored as goods_price and column 5 as total_kucun.
                Assert.Equal(expected, Main.Goods(dgv.Rows[0])[index == 4 ? "goods_price" : "total_kucun"]);
            }
        }

        [Fact]
        public void NewPriceIsWrittenAsTypedWithoutReadingTheFormula()
        {
            using (Form1 fm = new Form1())
            using (MessageBoxWatcher boxes = new MessageBoxWatcher())
            {
                DataGridView dgv = Main.AddGoods(fm, Main.Model("新价一", "47.63", "5"), Main.Model("新价二", "127.93-140", "6"));
                dgv.Rows[0].Cells[0].Value = true;
                dgv.Rows[1].Cells[0].Value = true;
                Ui.Click(fm, "btn_GaiJia_Click");
                Edit_jiage jg = Ui.Open<Edit_jiage>();
                // 公式那边选着乘、操作数空着
                Ui.Get<ComboBox>(jg, "cb_Gongshi").SelectedIndex = 2;
                Ui.Get<TextBox>(jg, "txt_Gongshi").Text = "";
                Ui.Get<RadioButton>(jg, "rb_newJiage").Checked = true;
                Ui.Get<TextBox>(jg, "txt_newJiage").Text = "59.9";
                Ui.Click(jg, "btn_Edit_Click");
                jg.Close();
                Assert.Empty(boxes.Texts);
                for (int i = 0; i < 2; i++)
                {
                    // The typed price replaces the range price as a whole.
                    Assert.Equal("59.9", dgv.Rows[i].Cells[4].Value);
                    Assert.Equal("59.9", Main.Goods(dgv.Rows[i])["goods_price"]);
                }
            }
        }

        [Fact]
        public void EmptyStockBoxesAreShownAndNothingIsEdited()
        {
            using (Form1 fm = new Form1())
            using (MessageBoxWatcher boxes = new MessageBoxWatcher())
            {
                DataGridView dgv = Main.AddGoods(fm, Main.Model("空库存", "10", "5"));
                dgv.Rows[0].Cells[0].Value = true;
                Ui.Click(fm, "btn_GaiKucun_Click");
                Edit_Kuncun kc = Ui.Open<Edit_Kuncun>();
                // 新的库存空着；再换成公式、操作数空着
                Ui.Click(kc, "btn_Edit_Click");
                Ui.Get<RadioButton>(kc, "rb_newGongshi").Checked = true;
                Ui.Click(kc, "btn_Edit_Click");
                kc.Close();
                Assert.Equal(2, boxes.WaitFor(2).Count);
                // Only the first box's text is fixed by this test.
                Assert.Equal("请填写新的库存", boxes.Texts[0]);
                Assert.Equal("5", dgv.Rows[0].Cells[5].Value);
                Assert.Equal("5", Main.Goods(dgv.Rows[0])["total_kucun"]);
            }
        }

        [Fact]
        public void DivideByZeroGivesInfinityAndABadValueIsShown()
        {
            using (Form1 fm = new Form1())
            {
                DataGridView dgv = Main.AddGoods(fm, Main.Model("除零", "10", "abc"));
                dgv.Rows[0].Cells[0].Value = true;
                fm.changelv("", 4, 0, 4, 1, 2);
                // 10 / 0 yields positive infinity, which is written as its culture-dependent text.
                Assert.Equal(double.PositiveInfinity.ToString(), dgv.Rows[0].Cells[4].Value);
                using (MessageBoxWatcher boxes = new MessageBoxWatcher())
                {
                    // Adding 1 to the stock text abc cannot be computed, so one box is shown and
                    // the stored text stays.
                    fm.changelv("", 5, 1, 1, 2, 0);
                    Assert.Single(boxes.WaitFor(1));
                }
                Assert.Equal("abc", Main.Goods(dgv.Rows[0])["total_kucun"]);
            }
        }

        [Fact]
        public void CategoryWrittenBackWithoutAnIdKeepsTheStoredId()
        {
            using (Form1 fm = new Form1())
            {
                GoodsInfoModel m = Main.Model("关键字分类", "10", "5");
                m.goods_fenlei_name = "连衣裙";
                m.goods_fenlei_id = "110002";
                DataGridView dgv = Main.AddGoods(fm, m);
                dgv.Rows[0].Cells[0].Value = true;
                // 不勾“商品分类”时编辑窗体把当前分类原样交回
                Ui.Click(fm, "btn_GaiFenLei_Click");
                Edit_Other other = Ui.Open<Edit_Other>();
                Ui.Click(other, "btn_Bianji_Click");
                other.Close();
                DataRow goods = Main.Goods(dgv.Rows[0]);
                // The name comes back without an id, yet the stored id 110002 remains.
                Assert.Equal("连衣裙", goods["goods_fenlei_name"]);
                Assert.Equal("110002", goods["goods_fenlei_id"]);
            }
        }

        [Fact]
        public void EditsNeedATickedRow()
        {
            using (Form1 fm = new Form1())
            {
                Main.AddGoods(fm, Main.Model("未勾选", "10", "5"));
                using (MessageBoxWatcher boxes = new MessageBoxWatcher())
                {
                    Ui.Click(fm, "btn_GaiJia_Click");
                    Ui.Click(fm, "btn_FaBu_Click");
                    // Each button shows its own box in click order, and neither edit window opens.
                    Assert.Equal(new[] { "请勾选要编辑的商品！", "请勾选要发布的商品！" }, boxes.WaitFor(2).ToArray());
                }
                Assert.Null(Ui.Open<Edit_jiage>());
                Assert.Null(Ui.Open<issue_Goods>());
            }
        }

        [Fact]
        public void LoginTaobaoKeepsTheCookieForCollection()
        {
            // banjia is opened on its own here, without the main window.
            banjia bj = new banjia();
            bj.Show();
            Ui.Click(bj, "btnLoginTaobao_Click");
            LoginUrl login = Ui.Open<LoginUrl>();
            // The login window opens with the login page address already filled in.
            Assert.Equal("https://login.taobao.com/", Ui.Get<TextBox>(login, "txt_url").Text);
            Ui.Get<TextBox>(login, "txt_cookie").Text = "_tb_token_=abc123; cookie2=xyz";
            using (MessageBoxWatcher boxes = new MessageBoxWatcher())
            {
                Ui.Click(login, "btn_Save_Click");
                boxes.WaitFor(1);
            }
            // Saving keeps the cookie text in GlobalParams and splits it into named cookies in the
            // shared container for the item host.
            Assert.Equal("_tb_token_=abc123; cookie2=xyz", GlobalParams.taobao_cookie);
            CookieCollection cookies = BaseToolsCls.container.GetCookies(new Uri("https://item.taobao.com/"));
            Assert.Equal("abc123", cookies["_tb_token_"].Value);
            Assert.Equal("xyz", cookies["cookie2"].Value);
            // After saving, the login window is hidden rather than closed.
            Assert.False(login.Visible);
            bj.Close();
        }
    }

    /// <summary>
    /// 主窗体（许可检查之后直接创建）
    /// </summary>
    static class Main
    {
        /// <summary>当前店铺已授权（code 设置）时打开主窗体；关闭它会结束程序（Application.Exit），测试里用完只释放</summary>
        public static Form1 Open()
        {
            // The working folders are created before the window is constructed.
            CreatDirectory.loadCreatDir();
            Form1 fm = new Form1();
            // Account and expiry are set before Show because loading displays them in lbl_zhanghao
            // and lbl_youxiaoqi.
            fm.zhanghao = "test01";
            fm.youxiaoqi = "2030-1-1";
            fm.Show();
            // Runs the messages queued during Show before the test touches any controls.
            Application.DoEvents();
            return fm;
        }

        /// <summary>测试小店一为当前店铺，打开主窗体</summary>
        public static Form1 OpenShop1()
        {
            // The token is cleared before Shops.Authorise, in the same way as in
            // LoadAuthorisesTheActiveShop.
            Helper.SaveValue("access_token", "");
            Shops.Authorise("shop1001");
            return Open();
        }

        /// <summary>
        /// Builds an unpublished goods model with a distinct picture address and 0 for both issue
        /// fields. The category fields stay unset.
        /// </summary>
        public static GoodsInfoModel Model(string title, string price, string kucun)
        {
            GoodsInfoModel m = new GoodsInfoModel();
            m.goods_titile = title;
            m.goods_price = price;
            m.total_kucun = kucun;
            m.goods_master_map = "https://img.alicdn.com/imgextra/form1/" + Guid.NewGuid().ToString("N") + ".jpg";
            m.goods_h_no = "F1";
            m.save_time = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
            m.issue_state = "0";
            m.issue_result = "0";
            return m;
        }

        /// <summary>商品入库并像 banjia 一样交给主窗体的列表</summary>
        public static DataGridView AddGoods(Form1 fm, params GoodsInfoModel[] models)
        {
            // Each model is inserted into the goods database named in the settings, and the new
            // rows are fetched with a single id-list query.
            string db = Helper.GetValue("dataBaseName");
            List<string> ids = new List<string>();
            foreach (GoodsInfoModel m in models)
            {
                ids.Add(Helper.Ins_Goods(m, db).ToString());
            }
            fm.BingDg(SQLiteHelper.QueryData("select * from goods where id in(" + string.Join(",", ids.ToArray()) + ")", db), "", -1);
            return Ui.Get<DataGridView>(fm, "dgv_goods");
        }

        public static DataRow Goods(DataGridViewRow row)
        {
            // Reads the database name from column 11 and the id from column 1, then loads that row
            // with a parameterised query. Rows[0] throws if the row is gone.
            return SQLiteHelper.QueryData("select * from goods where id=@id", row.Cells[11].Value.ToString(), new SQLiteParameter("@id", row.Cells[1].Value)).Rows[0];
        }

        public static string[] Items(ComboBox cb)
        {
            List<string> list = new List<string>();
            foreach (object o in cb.Items)
            {
                // GetItemText gives the text shown in the combo box rather than the item object
                // itself.
                list.Add(cb.GetItemText(o));
            }
            return list.ToArray();
        }

        /// <summary>处理界面消息直到条件成立（最多 60 秒）</summary>
        public static void WaitFor(Func<bool> ok)
        {
            // The condition is rechecked every 50 ms while messages are pumped, so work posted to
            // the window thread keeps running. The final assertion fails with 等待超时 once the minute
            // has passed.
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!ok() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Assert.True(ok(), "等待超时");
        }
    }
}
