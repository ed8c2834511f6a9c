/*
 * Tests the start-up and licence forms. They build each form, read its labels through named
 * controls, and compare them with the values the test put into GlobalParams or the settings. They
 * share static state, so the assembly turns off parallel runs. The binding test counts the message
 * boxes raised while the watcher is open. It then checks that no Form1 was left open.
 */
using System;
using System.Windows.Forms;
using WeiDian;
using WeiDian.common;
using Xunit;

namespace tests
{
    public class StartTests
    {
        [Fact]
        public void MissingSettingReadsEmpty()
        {
            // An unknown key must come back as "", not null, so callers can use the result
            // directly.
            Assert.Equal("", Helper.GetValue("no_such_key"));
        }

        [Fact]
        public void RefusedLicenceOpensKaiTongWithTheSupportContact()
        {
            // The contact is read into the global before StartForm runs, and the assertion below
            // compares the label against that same global.
            GlobalParams.KeFu_QQ = Helper.GetValue("KeFu_QQ");
            GlobalParams.banben_Array = Helper.GetValue("banben").Split('|');
            // The start form is expected to be a Fm_KaiTong; it is shown before its label is read,
            // and closed at the end.
            Form start = (Form)Ui.Click(typeof(Fm_KaiTong).Assembly.GetType("WeiDian.Program"), "StartForm");
            Assert.IsType<Fm_KaiTong>(start);
            start.Show();
            Label kf = Ui.Get<Label>(start, "lbl_kf");
            Assert.True(kf.Visible);
            Assert.Equal(GlobalParams.KeFu_QQ, kf.Text);
            start.Close();
        }

        [Fact]
        public void KaiTongButtonsShowTheContactNotice()
        {
            // Both flags are set to "0" before the form is built; with these values each button is
            // expected to open a Fm_TiShi with a contact notice.
            GlobalParams.zizhu_kaitong = "0";
            GlobalParams.zizhu_shiyong = "0";
            Fm_KaiTong kt = new Fm_KaiTong();
            kt.Show();
            Ui.Click(kt, "btn_KT_Click");
            Fm_TiShi tishi = Ui.Open<Fm_TiShi>();
            Assert.StartsWith("请联系客服开通", Ui.Get<Label>(tishi, "lbl_tishi").Text);
            tishi.Close();
            Ui.Click(kt, "btn_SY_Click");
            tishi = Ui.Open<Fm_TiShi>();
            Assert.StartsWith("开通试用请联系", Ui.Get<Label>(tishi, "lbl_tishi").Text);
            tishi.Close();
            kt.Close();
        }

        [Fact]
        public void BindingIsRefusedByTheLicenceServer()
        {
            BingFm bing = new BingFm();
            bing.bing_url = "http://www.norradex.com/licence/bind";
            bing.Show();
            using (MessageBoxWatcher boxes = new MessageBoxWatcher())
            {
                // The first click comes before rb_DianPu is checked and the second after, so two
                // boxes are expected, in order: a refusal, then the request to log in to the shop
                // first.
                Ui.Click(bing, "btn_Bing_Click");
                Ui.Get<RadioButton>(bing, "rb_DianPu").Checked = true;
                Ui.Click(bing, "btn_Bing_Click");
                Assert.Equal(2, boxes.WaitFor(2).Count);
                Assert.Contains("拒绝", boxes.Texts[0]);
                Assert.Equal("请先登录店铺！", boxes.Texts[1]);
            }
            // After both refusals no Form1 may be open.
            Assert.Null(Ui.Open<Form1>());
            bing.Close();
        }

        [Fact]
        public void XuFeiShowsTheExpiryDate()
        {
            Fm_XuFei xufei = new Fm_XuFei();
            xufei.daoqi_str = "1700000000";
            xufei.Show();
            // The expected text uses the same conversion of the same number, so the check does not
            // depend on its output format.
            Assert.Equal("服务已在" + Helper.ShiJianChuoZhuanHuan(1700000000) + "过期,请续费", Ui.Get<Label>(xufei, "lbl_DaoQi").Text);
            xufei.Close();
        }
    }
}
