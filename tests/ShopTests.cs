using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WeiDian;
using WeiDian.authorize;
using WeiDian.common;
using Xunit;

namespace tests
{
    /// <summary>
    /// 店铺授权（ShouQuan、authorize）与店铺管理（DianPuGuanLi），对替身服务
    /// </summary>
    public class ShopTests
    {
        [Fact]
        public void AuthorisingAShopSavesTokenSettingsAndShopRow()
        {
            using (new KeepSettings())
            {
                // Starts with an empty access_token, no row for the shop and a blank state, so
                // everything asserted below can only come from this one run through the binding
                // form.
                Helper.SaveValue("access_token", "");
                Shops.Delete("测试小店一");
                GlobalParams.state = "";
                string code = StandIn.GetCode("shop1001");
                // 绑定窗体的“登录店铺”打开授权窗体（模态），用户填入授权页面给出的授权码
                BingFm bing = new BingFm();
                bing.Show();
                Dialogs d = Dialogs.When<ShouQuan>(fm => { Ui.Get<TextBox>(fm, "txt_code").Text = code; Ui.Click(fm, "btn_ShouQuan_Click"); });
                Ui.Click(bing, "btn_login_Click");
                d.Done();

                // After the modal form closes, the state flag, the settings and the shop's row
                // must agree on the code and token, and expire must lie after the current
                // timestamp.
                Assert.Equal("1", GlobalParams.state);
                Assert.Equal(code, Helper.GetValue("code"));
                Assert.NotEqual("", Helper.GetValue("access_token"));
                Assert.NotEqual("", Helper.GetValue("refresh_token"));
                Assert.True(Convert.ToInt64(Helper.GetValue("expire")) > Convert.ToInt64(Helper.GetTimeStamp()));
                Assert.Equal("测试小店一", Helper.GetValue("Dp_Name"));
                // Row returns the newest row for the name, so this checks the row just written.
                DataRow row = Shops.Row("测试小店一");
                Assert.Equal(Helper.GetValue("Dp_id"), row["Dp_id"].ToString());
                Assert.Equal(Helper.GetValue("access_token"), row["access_token"].ToString());
                Assert.Equal("1", row["ShouQuan_state"].ToString());
                Assert.Equal(code, row["code"].ToString());
                // 店铺交回绑定窗体
                Assert.Equal(row["Dp_id"].ToString(), Ui.Get<Label>(bing, "lbl_DpId").Text);
                Assert.Equal("测试小店一", Ui.Get<Label>(bing, "lbl_DpName").Text);
                bing.Close();
            }
        }

        [Fact]
        public void WrongCodeIsShownAndNothingIsSaved()
        {
            using (new KeepSettings())
            {
                Shops.Authorise("shop1001");
                Dictionary<string, string> before = KeepSettings.Read();
                int rows = Shops.Count();
                GlobalParams.state = "";
                // This form is shown non-modally, so the click runs directly and no Dialogs
                // watcher is needed.
                ShouQuan fm = new ShouQuan();
                fm.Show();
                Ui.Get<TextBox>(fm, "txt_code").Text = "no-such-code";
                using (MessageBoxWatcher boxes = new MessageBoxWatcher())
                {
                    Ui.Click(fm, "btn_ShouQuan_Click");
                    // Exactly one message box with the invalid-code text must appear; afterwards
                    // state, settings and row count must be unchanged, and the form must stay open
                    // for another try.
                    Assert.Equal(new[] { "code无效" }, boxes.WaitFor(1).ToArray());
                }
                Assert.Equal("", GlobalParams.state);
                Assert.Equal(before, KeepSettings.Read());
                Assert.Equal(rows, Shops.Count());
                Assert.True(fm.Visible);
                fm.Close();
            }
        }

        [Fact]
        public void ReauthorisingTheCurrentShopSavesItsNewToken()
        {
            using (new KeepSettings())
            {
                Shops.Authorise("shop1001");
                // 当前店铺的授权已过期，设置里还留着旧的 access_token
                Helper.SaveValue("access_token", "expired-token");
                // An expire of 1 lies before any current timestamp, so the current shop counts as
                // expired.
                Helper.SaveValue("expire", "1");
                // Authorising the same shop again must write the fresh token, expiry and refresh
                // token into both its row and the current settings.
                Shops.Authorise("shop1001");
                DataRow row = Shops.Row("测试小店一");
                Assert.Equal(row["access_token"].ToString(), Helper.GetValue("access_token"));
                Assert.Equal(row["expire"].ToString(), Helper.GetValue("expire"));
                Assert.Equal(row["refresh_token"].ToString(), Helper.GetValue("refresh_token"));
            }
        }

        [Fact]
        public void ExpiredRefreshTokenLeavesSettingsUnchanged()
        {
            using (new KeepSettings())
            {
                Shops.Authorise("shop1001");
                Helper.SaveValue("refresh_token", "unknown-refresh-token");
                Dictionary<string, string> before = KeepSettings.Read();
                authorize.refreshAccess_token();
                Assert.Equal(before, KeepSettings.Read());
            }
        }

        [Fact]
        public void ShopListShowsTheAuthorisedShops()
        {
            using (new KeepSettings())
            {
                Shops.Authorise("shop1001");
                Shops.Authorise("shop1002");
                DianPuGuanLi dp = new DianPuGuanLi();
                dp.Show();
                // Column 2 of the grid holds the shop names, so the number listed must equal the
                // total number of Dp_Info rows.
                List<string> names = Shops.Listed(dp);
                Assert.Equal(Shops.Count(), names.Count);
                Assert.Contains("测试小店一", names);
                Assert.Contains("测试小店二", names);
                dp.Close();
            }
        }

        [Fact]
        public void AddShopAuthorisesAnotherShop()
        {
            using (new KeepSettings())
            {
                Shops.Authorise("shop1001");
                // Removing shop two first makes the add a new insertion rather than a repeat.
                Shops.Delete("测试小店二");
                Dictionary<string, string> before = KeepSettings.Read();
                DianPuGuanLi dp = new DianPuGuanLi();
                dp.Show();
                string code = StandIn.GetCode("shop1002");
                Dialogs d = Dialogs.When<ShouQuan>(fm => { Ui.Get<TextBox>(fm, "txt_code").Text = code; Ui.Click(fm, "btn_ShouQuan_Click"); });
                Ui.Click(dp, "btn_addDp_Click");
                d.Done();

                Assert.Equal("1", Shops.Row("测试小店二")["ShouQuan_state"].ToString());
                Assert.Contains("测试小店二", Shops.Listed(dp));
                // 已有当前店铺时设置（含它的授权码）都不变
                Assert.Equal("测试小店一", before["Dp_Name"]);
                Assert.Equal(before, KeepSettings.Read());
                dp.Close();
            }
        }

        [Fact]
        public void CancellingAddOrRefreshKeepsTheSettingsAndClearsTheBrowserStorage()
        {
            using (new KeepSettings())
            {
                Shops.Authorise("shop1001");
                Dictionary<string, string> before = KeepSettings.Read();
                string cookie = Path.Combine("wkeStorage", "cookie.dat");
                DianPuGuanLi dp = new DianPuGuanLi();
                dp.Show();
                // Runs the same cancel check for both ways of opening the authorisation form: the
                // add button and the first row's refresh button.
                foreach (Action open in new Action[] { () => Ui.Click(dp, "btn_addDp_Click"), () => Shops.Click(Shops.Buttons(dp, "刷新授权")[0]) })
                {
                    Directory.CreateDirectory("wkeStorage");
                    // A leftover cookie from a previous shop is written before each attempt, so
                    // that its removal can be asserted.
                    File.WriteAllText(cookie, "上一个店铺");
                    // The empty action does nothing; Dialogs then closes the still-visible form,
                    // which stands for the user closing it without authorising.
                    Dialogs d = Dialogs.When<ShouQuan>(fm => { });
                    open();
                    d.Done();
                    Assert.False(File.Exists(cookie));
                    Assert.Equal(before, KeepSettings.Read());
                }
                dp.Close();
            }
        }

        [Fact]
        public void RefreshAuthorisationUpdatesTheShopRowAndTheList()
        {
            using (new KeepSettings())
            {
                Shops.Authorise("shop1001");
                Shops.Authorise("shop1002");
                // Marks shop two unauthorised with a stale token directly in the database, so
                // column 5 must show 未授权 before the refresh.
                SQLiteHelper.CUDData("update Dp_Info set ShouQuan_state='0',access_token='old' where Dp_no='测试小店二'", Helper.GetValue("Dp_DbName"));
                DianPuGuanLi dp = new DianPuGuanLi();
                dp.Show();
                int i = Shops.Listed(dp).IndexOf("测试小店二");
                Assert.Equal("未授权", Shops.Column(dp, 5)[i]);
                string code = StandIn.GetCode("shop1002");
                Dialogs d = Dialogs.When<ShouQuan>(fm =>
                {
                    // The authorisation form opened from the management grid must carry "dp_info"
                    // in Bing_str.
                    Assert.Equal("dp_info", fm.Bing_str);
                    Ui.Get<TextBox>(fm, "txt_code").Text = code;
                    Ui.Click(fm, "btn_ShouQuan_Click");
                });
                Shops.Click(Shops.Buttons(dp, "刷新授权")[0]);
                d.Done();

                DataRow row = Shops.Row("测试小店二");
                Assert.Equal("1", row["ShouQuan_state"].ToString());
                Assert.NotEqual("old", row["access_token"].ToString());
                // The index is looked up again so the check does not depend on row order staying
                // the same after the refresh.
                Assert.Equal("已授权", Shops.Column(dp, 5)[Shops.Listed(dp).IndexOf("测试小店二")]);
                dp.Close();
            }
        }

        [Fact]
        public void DeleteAsksFirstThenRemovesTheShop()
        {
            using (new KeepSettings())
            {
                Shops.Authorise("shop1001");
                Shops.Authorise("shop1002");
                DianPuGuanLi dp = new DianPuGuanLi();
                dp.Show();
                int i = Shops.Listed(dp).IndexOf("测试小店二");
                // The same Delete button is clicked twice, matched to shop two's row by index:
                // answered No first, then Yes.
                Button del = Shops.Buttons(dp, "删除")[i];
                using (MessageBoxWatcher boxes = new MessageBoxWatcher(DialogResult.No))
                {
                    Shops.Click(del);
                    Assert.Equal(new[] { "请确定是否删除，如果确认删除请点-是" }, boxes.WaitFor(1).ToArray());
                }
                Assert.Equal(1, Shops.Count("测试小店二"));
                using (MessageBoxWatcher boxes = new MessageBoxWatcher(DialogResult.Yes))
                {
                    Shops.Click(del);
                    boxes.WaitFor(1);
                }
                Assert.Equal(0, Shops.Count("测试小店二"));
                Assert.DoesNotContain("测试小店二", Shops.Listed(dp));
                // 其余店铺的复选框和按钮都还在，并对着各自的行
                List<string> tags = Shops.Column(dp, 1).Select((id, r) => r + "|" + id).ToList();
                Assert.Equal(tags, Shops.Ticks(dp).Select(c => c.Tag.ToString()));
                Assert.Equal(tags, Shops.Buttons(dp, "删除").Select(b => b.Tag.ToString()));
                Assert.Equal(tags.Count, Shops.Buttons(dp, "刷新授权").Count);
                dp.Close();
            }
        }

        [Fact]
        public void SwitchShopFromTheMainWindow()
        {
            using (new KeepSettings())
            {
                // Shop two is authorised first; access_token is cleared before shop one's
                // authorisation, and the test then expects the main window to show shop one.
                Shops.Authorise("shop1002");
                Helper.SaveValue("access_token", "");
                Shops.Authorise("shop1001");
                using (Form1 main = Main.Open())
                {
                    Assert.Equal("测试小店一", Ui.Get<Label>(main, "lbl_DpName").Text);
                    DataRow shop2 = Shops.Row("测试小店二");
                    using (MessageBoxWatcher boxes = new MessageBoxWatcher())
                    {
                        // Inside the management form opened from the main window, this ticks shop
                        // two and clicks switch, then closes the form so the main window's click
                        // can return.
                        Dialogs d = Dialogs.When<DianPuGuanLi>(dp =>
                        {
                            int i = Shops.Listed(dp).IndexOf("测试小店二");
                            Shops.Ticks(dp)[i].Checked = true;
                            Ui.Click(dp, "btn_QieHuan_Click");
                            dp.Close();
                        });
                        Ui.Click(main, "btn_DianPuGuanLi_Click");
                        d.Done();
                        Assert.Equal(new[] { "店铺已经成功切换为：测试小店二" }, boxes.WaitFor(1).ToArray());
                    }
                    // The main label and every current-shop setting must now come from shop two's
                    // row, as it was read before the switch.
                    Assert.Equal("测试小店二", Ui.Get<Label>(main, "lbl_DpName").Text);
                    Assert.Equal("测试小店二", Helper.GetValue("Dp_Name"));
                    Assert.Equal(shop2["Dp_id"].ToString(), Helper.GetValue("Dp_id"));
                    Assert.Equal(shop2["access_token"].ToString(), Helper.GetValue("access_token"));
                    Assert.Equal(shop2["code"].ToString(), Helper.GetValue("code"));
                }
            }
        }

        [Fact]
        public void SwitchWithoutATickAsksForOne()
        {
            // A freshly loaded grid has nothing ticked, so switching must only prompt.
            DianPuGuanLi dp = new DianPuGuanLi();
            dp.Show();
            using (MessageBoxWatcher boxes = new MessageBoxWatcher())
            {
                Ui.Click(dp, "btn_QieHuan_Click");
                Assert.Equal(new[] { "请勾选要切换的店铺！" }, boxes.WaitFor(1).ToArray());
            }
            dp.Close();
        }
    }

    /// <summary>
    /// 店铺表与店铺管理窗体的读取
    /// </summary>
    static class Shops
    {
        /// <summary>
        /// Read from the settings on every access, so it always follows the current Dp_DbName.
        /// </summary>
        static string Db { get { return Helper.GetValue("Dp_DbName"); } }

        /// <summary>用替身授权页的授权码授权店铺（程序自己的 GetAccess_token），并记为当前授权码</summary>
        public static void Authorise(string shopId)
        {
            // Uses the program's own token request rather than the UI; any result other than
            // "success" fails the calling test. Saving the code afterwards makes it the current
            // code.
            string code = StandIn.GetCode(shopId);
            Assert.Equal("success", authorize.GetAccess_token(code));
            Helper.SaveValue("code", code);
        }

        public static void Delete(string name)
        {
            // Parameterised delete of every row with this shop name; matching no row is not an
            // error.
            SQLiteHelper.CUDData("delete from Dp_Info where Dp_no=@name", Db, new SQLiteParameter("@name", name));
        }

        public static int Count(string name = null)
        {
            DataTable dt = SQLiteHelper.QueryData("select * from Dp_Info", Db);
            // Without a name, counts all rows; with one, DataTable.Select filters the loaded table
            // by Dp_no.
            return name == null ? dt.Rows.Count : dt.Select("Dp_no='" + name + "'").Length;
        }

        public static DataRow Row(string name)
        {
            // Sorted by id descending, so with duplicate names the newest row is returned; with no
            // match, Rows[0] throws.
            DataTable dt = SQLiteHelper.QueryData("select * from Dp_Info where Dp_no=@name order by id desc", Db, new SQLiteParameter("@name", name));
            return dt.Rows[0];
        }

        public static List<string> Column(DianPuGuanLi dp, int col)
        {
            List<string> list = new List<string>();
            foreach (DataGridViewRow r in Ui.Get<DataGridView>(dp, "dgv_DianPu").Rows)
            {
                // Convert.ToString turns a null or DBNull cell value into an empty string.
                list.Add(Convert.ToString(r.Cells[col].Value));
            }
            return list;
        }

        public static List<string> Listed(DianPuGuanLi dp)
        {
            return Column(dp, 2);
        }

        /// <summary>表格上叠放的按钮（按行的顺序）</summary>
        public static List<Button> Buttons(DianPuGuanLi dp, string text)
        {
            List<Button> list = new List<Button>();
            // The buttons and checkboxes are child controls laid over the grid, not cells; they
            // come back in the grid's Controls order, which the tests treat as row order.
            foreach (Control c in Ui.Get<DataGridView>(dp, "dgv_DianPu").Controls)
            {
                if (c is Button && c.Text == text)
                {
                    list.Add((Button)c);
                }
            }
            return list;
        }

        public static List<CheckBox> Ticks(DianPuGuanLi dp)
        {
            List<CheckBox> list = new List<CheckBox>();
            foreach (Control c in Ui.Get<DataGridView>(dp, "dgv_DianPu").Controls)
            {
                if (c is CheckBox)
                {
                    list.Add((CheckBox)c);
                }
            }
            return list;
        }

        /// <summary>像用户点击按钮一样触发它的 Click 处理方法</summary>
        public static void Click(Button b)
        {
            // Reflection calls the protected Button.OnClick, which raises Click with empty event
            // args.
            typeof(Button).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(b, new object[] { EventArgs.Empty });
        }
    }

    /// <summary>
    /// 测试改动的当前店铺设置，结束时还原
    /// </summary>
    sealed class KeepSettings : IDisposable
    {
        /// <summary>
        /// The settings that describe the current shop; Dp_DbName is not among them, so the
        /// database choice is never restored.
        /// </summary>
        static readonly string[] Keys = { "code", "access_token", "expire", "refresh_token", "Dp_Name", "Dp_id" };
        /// <summary>
        /// Initialised at construction, so the snapshot is taken where the using block starts.
        /// </summary>
        readonly Dictionary<string, string> saved = Read();

        public static Dictionary<string, string> Read()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            foreach (string k in Keys)
            {
                dic[k] = Helper.GetValue(k);
            }
            return dic;
        }

        public void Dispose()
        {
            foreach (KeyValuePair<string, string> kv in saved)
            {
                // Writes back every snapshotted value, including ones the test never changed.
                Helper.SaveValue(kv.Key, kv.Value);
            }
        }
    }

    /// <summary>
    /// 程序以模态打开的窗体：等它出现后在它的界面线程上像用户一样操作；Done() 确认做过并抛出其中的失败
    /// </summary>
    sealed class Dialogs
    {
        /// <summary>
        /// Set on the form's UI thread once the action has run, and read by Done on the test
        /// thread.
        /// </summary>
        bool done;
        /// <summary>
        /// Keeps the action's exception so that Done can rethrow it on the test thread, where xUnit
        /// sees it.
        /// </summary>
        Exception error;

        public static Dialogs When<T>(Action<T> action) where T : Form
        {
            Dialogs d = new Dialogs();
            // Forms already open when the watcher is registered are excluded, so only a newly
            // opened form of type T is acted on.
            HashSet<Form> old = new HashSet<Form>();
            foreach (Form f in Application.OpenForms)
            {
                old.Add(f);
            }
            Thread th = new Thread(() =>
            {
                // Polls every 50 ms for up to 30 seconds; if no matching form appears, the thread
                // ends and done stays false.
                DateTime end = DateTime.Now.AddSeconds(30);
                while (DateTime.Now < end)
                {
                    T found = null;
                    // Errors while enumerating, such as OpenForms changing as forms open or close,
                    // are ignored and retried on the next poll.
                    try
                    {
                        foreach (Form f in Application.OpenForms)
                        {
                            // Needs a created handle so BeginInvoke can post to the form; if
                            // several forms match, the last one enumerated is used.
                            if (f is T && !old.Contains(f) && f.IsHandleCreated && f.Visible)
                            {
                                found = (T)f;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    if (found != null)
                    {
                        // Queues the action on the form's UI thread, where the modal message loop
                        // runs it.
                        found.BeginInvoke((MethodInvoker)delegate
                        {
                            try
                            {
                                action(found);
                            }
                            catch (Exception ex)
                            {
                                d.error = ex;
                            }
                            // Set even when the action threw, so Done reports the action's
                            // exception rather than "窗体没有打开".
                            d.done = true;
                            // Closing a form that is still visible ends the modal call that opened
                            // it, which lets the test's click return.
                            if (found.Visible)
                            {
                                found.Close();
                            }
                        });
                        // Only one form is handled; the watcher thread stops after posting.
                        return;
                    }
                    Thread.Sleep(50);
                }
            });
            // A background thread, so a watcher that is still polling does not keep the test
            // process alive.
            th.IsBackground = true;
            th.Start();
            return d;
        }

        public void Done()
        {
            // Call this only after the click that opened the form has returned; it fails if the
            // form never appeared within the polling window.
            Assert.True(done, "窗体没有打开");
            if (error != null)
            {
                // Keeps the action's failure as the inner exception.
                throw new Exception("操作窗体时出错", error);
            }
        }
    }
}
