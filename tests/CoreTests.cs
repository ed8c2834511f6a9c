/*
 * Exercises the static Helper routines one by one: settings persisted to the executable's config
 * file, item link normalisation, parsing of the separator-packed colour and stock texts, small
 * string utilities, the hash routine, and the SQLite goods and shop tables. Any process-wide value
 * a test changes is put back at the end of that test.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using WeiDian;
using WeiDian.common;
using WeiDian.Model;
using Xunit;

namespace tests
{
    public class CoreTests
    {
        /// <summary>
        /// In the packed texts below, F2 separates records and F3 separates the fields inside one
        /// record.
        /// </summary>
        const string F2 = "*M*-*FG2*";
        const string F3 = "*M*-*FG3*";

        [Fact]
        public void SavedSettingIsWrittenToTheConfigFile()
        {
            string old = Helper.GetValue("cb_HHBiaoti");
            Helper.SaveValue("cb_HHBiaoti", "1");
            // Reading the file back from disk proves the value was persisted, not only cached in
            // memory.
            Configuration file = ConfigurationManager.OpenExeConfiguration(typeof(Helper).Assembly.Location);
            Assert.Equal("1", file.AppSettings.Settings["cb_HHBiaoti"].Value);
            Assert.Equal("1", Helper.GetValue("cb_HHBiaoti"));
            Helper.SaveValue("cb_HHBiaoti", old);
        }

        [Fact]
        public void ItemUrlCodes()
        {
            // Blank input gives -1, a link without a scheme gives 2, and another host or a missing
            // id gives 0. A valid link is rebuilt over https with only its id, and the mobile host
            // is mapped to the detail host.
            Assert.Equal("-1", Helper.Get_ItemUrl("  "));
            Assert.Equal("2", Helper.Get_ItemUrl("item.taobao.com/item.htm?id=1"));
            Assert.Equal("0", Helper.Get_ItemUrl("https://s.example.com/item/1"));
            Assert.Equal("0", Helper.Get_ItemUrl("https://item.taobao.com/item.htm?spm=a1"));
            Assert.Equal("https://item.taobao.com/item.htm?id=1001", Helper.Get_ItemUrl("http://item.taobao.com/item.htm?spm=a1&id=1001&ns=1"));
            Assert.Equal("https://detail.tmall.com/item.htm?id=7", Helper.Get_ItemUrl("https://detail.m.tmall.com/item.htm?id=7"));
            string old = GlobalParams.softtype;
            GlobalParams.softtype = "1";
            Assert.Equal("BuZhiChi", Helper.Get_ItemUrl("http://www.sooxie.com/1.html"));
            Assert.Equal("http://www.bao66.cn/1.html", Helper.Get_ItemUrl("http://www.bao66.cn/1.html"));
            GlobalParams.softtype = old;
        }

        [Fact]
        public void ColourTextGivesNamesAndSkuPictures()
        {
            // The first record carries its picture after F3, and the third carries one after an
            // arrow marker instead.
            string yanse = "红色" + F3 + "http://img/a_50x50.jpg" + F2 + "蓝色" + F2 + "白色-》http://img/w.jpg";
            Assert.Equal("红色" + F2 + "蓝色" + F2 + "白色", Helper.handleYanseStr(yanse));
            Dictionary<string, string> dic = Helper.Get_skuDic(yanse);
            // Only the F3 picture becomes a SKU picture, with its 50x50 suffix raised to 350x350.
            // The arrow-marked picture is left out of both the dictionary and the list.
            Assert.Equal("http://img/a_350x350.jpg", dic["红色"]);
            Assert.Single(dic);
            Assert.Equal(new[] { "http://img/a_350x350.jpg" }, Helper.Get_skuTu(yanse).ToArray());
        }

        [Fact]
        public void TotalStockSumsTheSeventhField()
        {
            string sku = string.Join(F2, new[] {
                string.Join(F3, new[] { "--", "红", "S", "--", "10", "10", "5", "--", "1" }),
                string.Join(F3, new[] { "--", "红", "M", "--", "10", "10", "7", "--", "1" }) });
            // Stock is the seventh field of each record, so 5 + 7 = 12. An empty text gives 0.
            Assert.Equal("12", Helper.Get_totalKuCun(sku));
            Assert.Equal("0", Helper.Get_totalKuCun(""));
        }

        [Fact]
        public void TextHelpers()
        {
            // Passing true drops the empty piece between the doubled separators. Passing false
            // keeps it, giving three parts.
            Assert.Equal(new[] { "a", "b" }, Helper.splitSpecial("a" + F2 + F2 + "b", F2, true));
            Assert.Equal(3, Helper.splitSpecial("a" + F2 + F2 + "b", F2, false).Length);
            Assert.Equal("http://x/2.jpg", Helper.GetZhongjianStr("{\"url\":\"http://x/2.jpg\",\"id\":1}", "url\":\"", "\",", "", "", 1, 0));
            Assert.Equal("连衣", Helper.Split_strByMaxXianZhi("连衣裙", 1, 2));
            Assert.Equal("ab", Helper.Split_strByMaxXianZhi("ab连衣裙", 2, 3));
            // Here the keyword list holds both overlapping two-character windows of the title.
            Assert.Equal(new[] { "连衣", "衣裙" }, Helper.Get_list_GuanJian("连衣裙", 2).ToArray());
            Assert.Equal("a b", Helper.ClearTeShuFuHao("a/:*? b|\r\n"));
            // Only the length is compared, so the check does not depend on the local time zone.
            Assert.Equal("2020/01/01 00:00:00".Length, Helper.ShiJianChuoZhuanHuan(1577836800).Length);
        }

        [Fact]
        public void LongTextsDifferingPastThe512thCharacterHashApart()
        {
            System.Reflection.MethodInfo hash = typeof(Helper).Assembly.GetType("Common.MyMD5Encrypt").GetMethod("DoEncrypt");
            string a = new string('a', 600);
            // The two inputs differ only at character 551, so equal hashes would mean text past
            // that point is ignored.
            Assert.NotEqual(hash.Invoke(null, new object[] { a }), hash.Invoke(null, new object[] { a.Substring(0, 550) + "b" + a.Substring(551) }));
        }

        [Fact]
        public void GoodsAreStoredAndThePublishStateIsRead()
        {
            string db = Helper.GetValue("dataBaseName");
            // The apostrophe checks that the title survives insertion unchanged.
            GoodsInfoModel model = new GoodsInfoModel { goods_titile = "测试'商品", goods_price = "9.9", issue_state = "0" };
            int id = Helper.Ins_Goods(model, db);
            DataTable dt = SQLiteHelper.QueryData("select * from goods where id=" + id, db);
            Assert.Equal("测试'商品", dt.Rows[0]["goods_titile"].ToString());
            // The publish state follows issue_state: false while it is 0, true once it is 1.
            Assert.False(Helper.judgeFabuState(id.ToString(), db));
            SQLiteHelper.CUDData("update goods set issue_state='1' where id=" + id, db);
            Assert.True(Helper.judgeFabuState(id.ToString(), db));
        }

        [Fact]
        public void ShopRowIsInsertedThenUpdatedById()
        {
            string db = Helper.GetValue("Dp_DbName");
            SQLiteHelper.CUDData("delete from Dp_Info where Dp_id='core-test'", db);
            Helper.Ins_Dp(new Dp_Model { Dp_id = "core-test", Dp_no = "店一", access_token = "t1" });
            Helper.Update_Dp(new Dp_Model { Dp_id = "core-test", Dp_no = "店一", access_token = "t2" });
            DataTable dt = SQLiteHelper.QueryData("select * from Dp_Info where Dp_id='core-test'", db);
            // A single row holding t2 shows the update changed the row matched by Dp_id rather
            // than adding a new one.
            Assert.Equal(1, dt.Rows.Count);
            Assert.Equal("t2", dt.Rows[0]["access_token"].ToString());
        }
    }
}
