/*
 * Tests the Taobao publish-form model. NewPage builds a dress category with property and spec
 * controls in memory. The tests match collected text against it, check the JSON fragments it
 * produces, and drive the editor panels and their modal dialogs through a timer. Lookups that go
 * over the network (brand search, categories, picture upload) read whatever the configured service
 * answers. The last tests cover category loading, SKU grid filling, and saving the bound login.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AnalysisTools.Control;
using CyviRo;
using CyviRo.Control;
using LitJson;
using TaoBaoModel;
using TaobaoForm;
using Xunit;

namespace tests
{
    /// <summary>
    /// 淘宝发布表单模型 PageDataCls：采集文本匹配类目选项、提交串、属性编辑面板与其对话框；
    /// 以及 TaobaoTools 的类目、品牌附加属性、图片上传，PTCommonTools 的 SKU 表格与绑定登录。
    /// 品牌、类目与上传的应答来自替身（tests/data/sites/taobao-upload/）。
    /// </summary>
    public class TaobaoModelTests
    {
        #region 类目模型

        /// <summary>
        /// Builds one option; Text is what input text is matched against and Value is what is
        /// submitted.
        /// </summary>
        static Option Opt(string text, string value)
        {
            Option op = new Option();
            op.Text = text;
            op.Value = value;
            return op;
        }

        /// <summary>
        /// Builds a control whose Options come from the params array in the given order; later
        /// matching results keep that order.
        /// </summary>
        static UIControl Ctrl(string id, string title, string type, string required, params Option[] options)
        {
            UIControl uic = new UIControl();
            uic.ID = id;
            uic.Title = title;
            uic.Type = type;
            uic.Required = required;
            uic.Options.AddRange(options);
            return uic;
        }

        /// <summary>
        /// Reads colors as consecutive triples of text, RGB and value, e.g. "大红色", "#FF0000",
        /// "28326". A length that is not a multiple of three makes colors[i + 1] or colors[i + 2]
        /// run past the end.
        /// </summary>
        static ColorGroup Group(string text, string rgb, params string[] colors)
        {
            ColorGroup g = new ColorGroup();
            g.Text = text;
            g.RGB = rgb;
            for (int i = 0; i < colors.Length; i += 3)
            {
                ColorDef cd = new ColorDef();
                cd.Text = colors[i];
                cd.RGB = colors[i + 1];
                cd.Value = colors[i + 2];
                g.Colors.Add(cd);
            }
            return g;
        }

        /// <summary>
        /// 连衣裙类目：宝贝属性（品牌、材质、适用季节）与宝贝规格（颜色、尺码框架、套餐类型）
        /// </summary>
        static PageDataCls NewPage()
        {
            // Layout relied on below: a single group whose Controls[0] is the property wrap and
            // Controls[1] the spec wrap, with the colour control first in the spec items.
            PageDataCls pdc = new PageDataCls();
            pdc.CateID = "50010850";
            pdc.Title = "连衣裙";

            UIControl props = Ctrl("props", "宝贝属性", "propWrap", "false");
            props.Items.Add(Ctrl("prop_20000", "品牌", "combobox", "true"));
            props.Items.Add(Ctrl("prop_20021", "材质", "combobox", "false", Opt("棉", "1001"), Opt("涤纶", "1002")));
            props.Items.Add(Ctrl("prop_122216586", "适用季节", "pop_multiple", "false", Opt("春", "1"), Opt("夏", "2"), Opt("秋", "3")));

            UIControl spec = Ctrl("skus", "宝贝规格", "propWrap", "false");
            UIControl color = Ctrl("prop_1627207", "颜色分类", "sku_color_new", "true");
            color.ColorGroups.Add(Group("红色系", "#FF0000", "大红色", "#FF0000", "28326", "酒红色", "#990033", "28327"));
            color.ColorGroups.Add(Group("蓝色系", "#0000FF", "天蓝色", "#87CEEB", "28340"));
            spec.Items.Add(color);
            // The radio values 27013 and 27014 equal the suffixes of the sizeGroup_ controls,
            // which is how a size group is tied to its type.
            UIControl frame = Ctrl("prop_20509", "尺码", "frame", "true");
            frame.Items.Add(Ctrl("sizeGroupType", "尺码类型", "sku_radio", "true", Opt("通用", "27013"), Opt("中国码", "27014")));
            frame.Items.Add(Ctrl("sizeGroup_27013", "通用", "sku_size", "true", Opt("S", "28314"), Opt("M", "28315"), Opt("L", "28316")));
            frame.Items.Add(Ctrl("sizeGroup_27014", "中国码", "sku_size", "true", Opt("155/80A", "3727"), Opt("160/84A", "3728")));
            frame.Items.Add(Ctrl("customSize", "自定义尺码", "sku_custom_size", "false"));
            spec.Items.Add(frame);
            spec.Items.Add(Ctrl("prop_122276111", "套餐类型", "sku_listbox", "false", Opt("官方标配", "6536025"), Opt("套餐一", "3266779")));

            UIGroup g = new UIGroup();
            g.Title = "宝贝基本信息";
            g.Controls.Add(props);
            g.Controls.Add(spec);
            pdc.Groups.Add(g);
            return pdc;
        }

        #endregion

        #region 匹配规则

        [Fact]
        public void ColoursMatchByTextAndUnknownOnesKeepTheirNegativeId()
        {
            PageDataCls pdc = NewPage();
            // The empty entry between the two commas gives no result, so four entries yield three
            // colours. The unknown 藏青 is the first new text and gets -10001.
            List<ColorDef> first = pdc.GetColorDef("天蓝色,藏青,,大红色");
            Assert.Equal(new[] { "28340", "-10001", "28326" }, first.Select(c => c.Value));
            // 同一实例里同一文本得到同一负值，新文本接着编号；尺码与其他规格的编号互不影响
            List<ColorDef> again = pdc.GetColorDef("雾霾蓝,藏青");
            Assert.Equal(new[] { "-10002", "-10001" }, again.Select(c => c.Value));
            Assert.Equal("-20001", pdc.GetSku_SizeDef("XXXL")[0].Value);
            Assert.Equal("-30001", pdc.GetOtherDef("礼盒装")[0].Value);
            Assert.Equal("6536025", pdc.GetOtherDef("官方标配")[0].Value);

            // 类目里没有颜色控件时不论输入都是空表
            PageDataCls noColour = NewPage();
            // This removes the colour control prop_1627207, leaving size and package in the spec
            // wrap.
            noColour.Groups[0].Controls[1].Items.RemoveAt(0);
            Assert.Empty(noColour.GetColorDef("大红色"));
        }

        [Fact]
        public void SizesGoToTheirSizeGroupAndTheRestBecomeCustom()
        {
            PageDataCls pdc = NewPage();
            Dictionary<string, UIControl> def = pdc.GetSizeDef("M,S,XXXL");
            // Only the groups that got a match appear, in the order type, matched size group,
            // custom sizes.
            Assert.Equal(new[] { "sizeGroupType", "sizeGroup_27013", "customSize" }, def.Keys);
            // 尺码类型只留下匹配到的尺码组
            Assert.Equal(new[] { "27013" }, def["sizeGroupType"].Options.Select(o => o.Value));
            // The order follows the group's options (S before M), not the input "M,S".
            Assert.Equal(new[] { "S", "M" }, def["sizeGroup_27013"].Options.Select(o => o.Text));
            Assert.Equal("-20001", def["customSize"].Options.Single(o => o.Text == "XXXL").Value);

            // 另一组的尺码；SKU 尺码查找与自定义尺码共用编号
            Assert.Equal(new[] { "3728", "-20001", "-20002" }, pdc.GetSku_SizeDef("160/84A,XXXL,均码").Select(o => o.Value));
        }

        #endregion

        #region 提交串（品牌搜索走替身）

        [Fact]
        public void SubmitTextCarriesMatchedOptionsAndTheFoundBrandWithItsExtraProperties()
        {
            PageDataCls pdc = NewPage();
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("品牌", "晨曦");
            dic.Add("货号", "CX-2024");
            dic.Add("材质", "涤纶");
            dic.Add("适用季节", "夏");
            // 货号 is not a control of NewPage; prop_13021751 only appears because the brand found
            // by the search brings it as an extra property. It is emitted right after the brand
            // and ahead of the other matched properties.
            string s = pdc.GetSubmitStr(pdc.SmartMatch("宝贝属性", true), dic);
            Assert.Equal("\"prop_20000\":{\"value\":\"30111\",\"text\":\"晨曦\"},\"prop_13021751\":\"CX-2024\","
                + "\"prop_20021\":{\"value\":\"1002\",\"text\":\"涤纶\"},"
                + "\"prop_122216586\":[{\"value\":\"2\",\"remark\":\"\",\"text\":\"夏\"}]", s);
        }

        [Fact]
        public void BrandNotFoundIsSentAsTypedOrAsTheFirstPresetOption()
        {
            PageDataCls pdc = NewPage();
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("品牌", "无名牌");
            List<UIControl> props = pdc.SmartMatch("宝贝属性", true);
            // Neither the search nor the control has a match, so the typed text is sent with value
            // -1.
            Assert.Equal("\"prop_20000\":{\"value\":\"-1\",\"text\":\"无名牌\"}", pdc.GetSubmitStr(props, dic));

            // props[0] is the property wrap and Items[0] the brand control; once it has a preset
            // option, that first option replaces the typed text.
            props[0].Items[0].Options.Add(Opt("其他品牌", "3246379"));
            Assert.Equal("\"prop_20000\":{\"value\":\"3246379\",\"text\":\"其他品牌\"}", pdc.GetSubmitStr(props, dic));
        }

        [Fact]
        public void SubmitTextTakesEveryListedValueAndEachChildItsOwnValue()
        {
            UIControl wrap = Ctrl("props", "宝贝属性", "propWrap", "false");
            Option cotton = Opt("棉", "1001");
            // A control hung under the option 棉 is submitted right after its parent, as a plain
            // string.
            cotton.Items.Add(Ctrl("prop_1", "含棉量", "text", "false"));
            wrap.Items.Add(Ctrl("prop_20021", "材质", "combobox", "false", cotton, Opt("涤纶", "1002")));
            wrap.Items.Add(Ctrl("prop_2", "适用季节", "pop_multiple", "false", Opt("春", "1"), Opt("夏", "2"), Opt("秋", "3")));
            wrap.Items.Add(Ctrl("prop_3", "风格", "checkbox_props", "false", Opt("通勤", "11"), Opt("甜美", "12"), Opt("街头", "13")));
            wrap.Items.Add(Ctrl("prop_4", "套餐类型", "sku_listbox", "false", Opt("官方标配", "21"), Opt("套餐一", "22")));
            // 未识别类型的控件不留下多余的逗号
            wrap.Items.Add(Ctrl("prop_5", "细节", "radio", "true"));
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("材质", "棉");
            dic.Add("含棉量", "95%");
            dic.Add("适用季节", "春,秋");
            dic.Add("风格", "通勤,街头");
            dic.Add("套餐类型", "官方标配,套餐一");
            // The doubled braces are literal braces for string.Format.
            string item = "{{\"value\":\"{0}\",\"remark\":\"\",\"text\":\"{1}\"}}";
            Assert.Equal("\"prop_20021\":{\"value\":\"1001\",\"text\":\"棉\"},\"prop_1\":\"95%\","
                + "\"prop_2\":[" + string.Format(item, "1", "春") + "," + string.Format(item, "3", "秋") + "],"
                + "\"prop_3\":[" + string.Format(item, "11", "通勤") + "," + string.Format(item, "13", "街头") + "],"
                + "\"prop_4\":[" + string.Format(item, "21", "官方标配") + "," + string.Format(item, "22", "套餐一") + "]",
                new PageDataCls().GetSubmitStr(new List<UIControl> { wrap }, dic));
        }

        [Fact]
        public void MaterialsAreSubmittedFromTheTextAndFromThePanel()
        {
            UIControl wrap = Ctrl("props", "宝贝属性", "propWrap", "false");
            // Text such as "棉60" is split into the option name and a number; the submitted value
            // is the name, not the option's Value.
            UIControl material = Ctrl("prop_149422948", "材质成分", "material_content", "true", Opt("棉", "1"), Opt("涤纶", "2"));
            wrap.Items.Add(material);
            PageDataCls pdc = new PageDataCls();
            // The wrap is also put in the page's groups so that GetPropCtrl can find it by title
            // later in the test.
            pdc.Groups.Add(new UIGroup());
            pdc.Groups[0].Controls.Add(wrap);
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("材质成分", "棉60,涤纶40");
            Assert.Equal("\"prop_149422948\":[{\"value\":\"棉\",\"content\":\"60\"},{\"value\":\"涤纶\",\"content\":\"40\"}]",
                pdc.GetSubmitStr(new List<UIControl> { wrap }, dic));
            // 必填而没有值：提示解析异常，提交空表
            using (MessageBoxWatcher boxes = new MessageBoxWatcher())
            {
                Assert.Equal("\"prop_149422948\":[]", pdc.GetSubmitStr(new List<UIControl> { wrap }, new Dictionary<string, string>()));
                Assert.Single(boxes.WaitFor(1));
            }

            // 面板上第二行选了材质，提交串里没有多余的逗号
            dic["材质成分"] = "棉100%";
            // From "棉100%" the first row gets 棉 with 100; the test then puts 涤纶 into the second
            // row's combo, which shows up as 涤纶:0.
            PtPanel pan = (PtPanel)pdc.GetPropCtrl("宝贝属性", true, 1, 300, dic)[0];
            pan.Controls.OfType<ComboBox>().ElementAt(1).SelectedIndex = 2;
            Assert.Equal("棉:100,涤纶:0", pan.VText);
            Assert.Equal("\"prop_149422948\":[{\"value\":\"棉\",\"content\":\"100\"},{\"value\":\"涤纶\",\"content\":\"0\"}]", pan.SubmitStr);
        }

        #endregion

        #region 属性编辑面板与对话框

        /// <summary>
        /// 对话框以 ShowDialog 打开时由计时器在界面线程里操作它；操作出错也关掉对话框，之后再抛出
        /// </summary>
        static void WhenShown<T>(Action<T> act) where T : Form
        {
            // ShowDialog blocks the test until the dialog closes, so the dialog is driven from a
            // WinForms timer, which ticks on the UI thread inside the modal loop. It polls every
            // 100 ms for a visible form of type T. WhenShown must be called before the click that
            // opens the dialog.
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f is T && f.Visible)
                    {
                        // The timer is stopped first so the action runs only once, even if it
                        // takes longer than a tick.
                        t.Stop();
                        t.Dispose();
                        try
                        {
                            act((T)f);
                        }
                        catch (Exception ex)
                        {
                            // An exception thrown inside Tick would land in the modal message
                            // loop, so it is kept and rethrown by Click once the dialog has
                            // closed.
                            shownError = ex;
                        }
                        // If the action did not close the dialog, closing it here lets ShowDialog
                        // return so the test does not hang.
                        if (f.Visible)
                        {
                            f.Close();
                        }
                        return;
                    }
                }
            };
            t.Start();
        }

        /// <summary>
        /// Shared between WhenShown and Click; Click resets it before each click so an earlier
        /// failure is not reported twice.
        /// </summary>
        static Exception shownError = null;

        /// <summary>
        /// 点面板上的按钮；对话框关闭后返回
        /// </summary>
        static void Click(PtPanel pan, string buttonText)
        {
            shownError = null;
            // Single throws unless exactly one button has this text; PerformClick returns only
            // after the modal dialog has closed.
            pan.Controls.OfType<Button>().Single(b => b.Text == buttonText).PerformClick();
            if (shownError != null)
            {
                throw new Exception("对话框操作失败", shownError);
            }
        }

        static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all descendants and takes the first match; a missing name throws
            // IndexOutOfRangeException.
            return (T)parent.Controls.Find(name, true)[0];
        }

        static void InvokeClick(Control c)
        {
            // Panels have no PerformClick, so the protected OnClick is called through reflection
            // to raise the Click event.
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        static Form Host(List<Control> panels)
        {
            Form host = new Form();
            host.Width = 800;
            host.Height = 600;
            // The panels need a shown parent form; sub-panels added later are expected to land in
            // this same host.
            host.Controls.AddRange(panels.ToArray());
            host.Show();
            return host;
        }

        [Fact]
        public void SpecEditorDialogsReturnTheChosenColoursSizesAndOptions()
        {
            PageDataCls pdc = NewPage();
            List<Control> panels = pdc.GetPropCtrl("宝贝规格", true, 2, 300, new Dictionary<string, string>());
            // One panel per spec control, in item order; the size frame and its children become a
            // single panel.
            Assert.Equal(new[] { "prop_1627207", "prop_20509", "prop_122276111" }, panels.Cast<PtPanel>().Select(p => p.ID));
            using (Form host = Host(panels))
            {
                // 颜色：第一行选类目颜色，第二行用自定义颜色
                PtPanel colour = (PtPanel)panels[0];
                WhenShown<FrmColorSelet>(f =>
                {
                    UcColor row1 = Find<UcColor>(f, "ucColor1");
                    Find<Button>(row1, "btnYanSe").PerformClick();
                    // This picks the 大红色 swatch out of the picker's colour panel by the ColorDef
                    // kept in each swatch's Tag.
                    Panel red = f.Controls.Find("PanSelectColor", true)[0].Controls.OfType<FlowLayoutPanel>().Single()
                        .Controls.Cast<Panel>().First(p => ((ColorDef)p.Tag).Text == "大红色");
                    InvokeClick(red);
                    // The second row is the first UcColor placed below row 1.
                    UcColor row2 = f.Controls.Find("panBack", true)[0].Controls.OfType<UcColor>().First(u => u.Top > row1.Top);
                    row2.Text = "偏深";
                    Find<Button>(row2, "btnYanSe").PerformClick();
                    // Typing a name into the picker's title panel and pressing its button gives a
                    // custom colour; the expected output marks it custom:true, with the row text
                    // as its remark.
                    Panel title = f.Controls.Find("PanSelectColor", true)[0].Controls.OfType<Panel>().First(p => !(p is FlowLayoutPanel));
                    title.Controls.OfType<TextBox>().Single().Text = "藏青";
                    title.Controls.OfType<Button>().Single().PerformClick();
                    Find<Button>(f, "ButSave").PerformClick();
                });
                Click(colour, "选择颜色");
                Assert.Equal("大红色,藏青", colour.VText);
                Assert.Equal("\"prop_1627207\":[{\"value\":\"28326\",\"text\":\"大红色\",\"remark\":\"\",\"custom\":false,\"imgUrl\":\"\"},"
                    + "{\"value\":\"-100002\",\"text\":\"藏青\",\"remark\":\"偏深\",\"custom\":true,\"imgUrl\":\"\"}]", colour.SubmitStr);

                // 尺码：换到中国码，勾一个尺码并填一个自定义尺码
                PtPanel size = (PtPanel)panels[1];
                WhenShown<FrmSizeSelect>(f =>
                {
                    f.Controls.Find("flpChiMaZu", true)[0].Controls.Cast<RadioButton>().Single(r => r.Text == "中国码").Checked = true;
                    CheckedListBox clb = Find<CheckedListBox>(f, "clbChiMa");
                    clb.SetItemChecked(clb.Items.IndexOf("160/84A"), true);
                    Find<TextBox>(f, "txtZiDingYi").Text = "均码";
                    Find<Button>(f, "btnQueDing").PerformClick();
                });
                Click(size, "选择尺码");
                Assert.Equal("160/84A,均码", size.Controls.OfType<TextBox>().Single().Text);
                // The chosen group 27014 is submitted as sizeGroupType. 均码 gets -20001 because it
                // is the first custom size in this instance.
                Assert.Equal("\"sizeGroupType\":\"27014\",\"prop_20509\":[{\"value\":\"3728\",\"text\":\"160/84A\",\"remark\":\"\"},"
                    + "{\"value\":\"-20001\",\"text\":\"均码\",\"remark\":\"\"}]", size.SubmitStr);
                // 取消时提交串仍是已选的尺码，不是对话框上次留下的（如别的尺码面板的）
                WhenShown<FrmSizeSelect>(f =>
                {
                    // Reopening the dialog shows the group chosen last time.
                    Assert.Equal("中国码", f.Controls.Find("flpChiMaZu", true)[0].Controls.Cast<RadioButton>().Single(r => r.Checked).Text);
                    Find<TextBox>(f, "txtZiDingYi").Text = "";
                    Find<Button>(f, "btnQuXiao").PerformClick();
                });
                string chosen = size.SubmitStr;
                // Clearing the dialog's static result makes the check meaningful: a panel that
                // copied it after a cancel would end up empty and fail the equality.
                FrmSizeSelect.SubmitStr = "";
                Click(size, "选择尺码");
                Assert.Equal(chosen, size.SubmitStr);

                // 多选
                PtPanel other = (PtPanel)panels[2];
                WhenShown<FrmMutiSelect>(f =>
                {
                    CheckedListBox clb = Find<CheckedListBox>(f, "clbXuanXiang");
                    // Items 0 and 1 are 官方标配 and 套餐一, in option order; Value joins their ids with
                    // commas.
                    clb.SetItemChecked(0, true);
                    clb.SetItemChecked(1, true);
                    Find<Button>(f, "btnQueDing").PerformClick();
                });
                Click(other, "选择设置");
                Assert.Equal("官方标配,套餐一", other.VText);
                Assert.Equal("6536025,3266779", other.Value);
                Assert.Equal("\"prop_122276111\":[{\"value\":\"6536025\",\"remark\":\"\",\"text\":\"官方标配\"},"
                    + "{\"value\":\"3266779\",\"remark\":\"\",\"text\":\"套餐一\"}]", other.SubmitStr);
            }
        }

        [Fact]
        public void BrandDialogSearchesAndTheChosenBrandBringsItsExtraProperties()
        {
            PageDataCls pdc = NewPage();
            List<Control> panels = pdc.GetPropCtrl("宝贝属性", true, 1, 300, new Dictionary<string, string>());
            PtPanel brand = panels.Cast<PtPanel>().Single(p => p.ID == "prop_20000");
            using (Form host = Host(panels))
            {
                WhenShown<FrmSelectBrand>(f =>
                {
                    Find<TextBox>(f, "txtPinPai").Text = "晨曦";
                    Find<Button>(f, "btnSouSuo").PerformClick();
                    ListBox lst = Find<ListBox>(f, "lstPinPai");
                    lst.SelectedIndex = lst.Items.IndexOf("晨曦");
                    Find<Button>(f, "btnQueDing").PerformClick();
                });
                Click(brand, "选择");
                Assert.Equal("晨曦", brand.Controls.OfType<TextBox>().Single().Text);
                // The panel writes text before value, while GetSubmitStr writes value first; both
                // orders are checked here.
                Assert.Equal("\"prop_20000\":{\"text\":\"晨曦\",\"value\":\"30111\"}", brand.SubmitStr);
                // 品牌的附加属性成了面板下的子面板
                Assert.Equal(new[] { "货号", "系列" }, brand.SubPtPanel.Select(p => p.Title));
                // The extra properties are placed next to the brand panel in the host, and 货号
                // appears only once.
                Assert.True(brand.SubPtPanel.All(p => p.Parent == host));
                Assert.Single(host.Controls.OfType<PtPanel>().Where(p => p.Title == "货号"));

            }
        }

        [Fact]
        public void PanelsStartWithTheirOwnValuesAndQuotedTextStaysJson()
        {
            PageDataCls pdc = NewPage();
            UIControl size = Ctrl("size", "尺寸", "propWrap", "false");
            size.Items.Add(Ctrl("prop_31", "长", "text", "false"));
            // SmartMatch returns the property wrap first; a nested wrap with a text child checks
            // that values reach controls below a grouping level.
            pdc.SmartMatch("宝贝属性", true)[0].Items.Add(size);
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("品牌", "晨曦");
            dic.Add("货号", "CX-2024");
            dic.Add("长", "30");
            List<PtPanel> panels = pdc.GetPropCtrl("宝贝属性", true, 1, 300, dic).Cast<PtPanel>().ToList();
            // 品牌的附加属性与分组下的属性各取自己的值
            Assert.Equal("CX-2024", panels.Single(p => p.Title == "货号").Controls.OfType<TextBox>().Single().Text);
            PtPanel length = panels.Single(p => p.Title == "长");
            Assert.Equal("30", length.Controls.OfType<TextBox>().Single().Text);
            length.Controls.OfType<TextBox>().Single().Text = "12\"";
            // The quote typed into the box is escaped, so the fragment reads "prop_31":"12\"".
            Assert.Equal("\"prop_31\":\"12\\\"\"", length.SubmitStr);
        }

        [Fact]
        public void BlankComboEntryTakesTheFirstOptionOnce()
        {
            PageDataCls pdc = NewPage();
            // The 含棉量 child hangs under the first option, 棉 (1001).
            pdc.SmartMatch("材质", false)[0].Options[0].Items.Add(Ctrl("prop_1", "含棉量", "text", "false"));
            List<Control> panels = pdc.GetPropCtrl("宝贝属性", true, 1, 300, new Dictionary<string, string>());
            PtPanel pan = panels.Cast<PtPanel>().Single(p => p.ID == "prop_20021");
            using (Form host = Host(panels))
            {
                pan.Controls.OfType<ComboBox>().Single().SelectedIndex = 0;
                // Selecting index 0 is expected to give the first option's value, and to add the
                // child panel only once.
                Assert.Equal("1001", pan.Value);
                Assert.Equal(new[] { "含棉量" }, pan.SubPtPanel.Select(p => p.Title));
                Assert.Single(host.Controls.OfType<PtPanel>().Where(p => p.Title == "含棉量"));
            }
        }

        [Fact]
        public void ColourDialogKeepsQuotedRemarksAndFreesTheColoursItReplaces()
        {
            // The dialog reads these statics, so they are set before it is constructed.
            FrmColorSelet.ColorGroups = NewPage().SmartMatch("颜色分类", false)[0].ColorGroups;
            FrmColorSelet.ColorText = "大红色";
            FrmColorSelet.RemarkText = "长5\"";
            using (FrmColorSelet f = new FrmColorSelet())
            {
                f.Show();
                Control picker = f.Controls.Find("PanSelectColor", true)[0];
                Control shown = picker.Controls.OfType<FlowLayoutPanel>().Single().Controls[0];
                // 移到另一色系时换下的颜色被释放
                typeof(Control).GetMethod("OnMouseEnter", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(picker.Controls.OfType<Panel>().Last(p => p.Tag is ColorGroup), new object[] { EventArgs.Empty });
                Assert.True(shown.IsDisposed);
                Find<Button>(f, "ButSave").PerformClick();
            }
            // A remark with a quote must come back unchanged after parsing SubmitDataStr as JSON.
            Assert.Equal("长5\"", (string)JsonMapper.ToObject(FrmColorSelet.SubmitDataStr)[0]["remark"]);
        }

        #endregion

        #region TaobaoTools 与 PTCommonTools

        [Fact]
        public void CategoriesLoadWithTheirGroupAndChildren()
        {
            PTCommonTools pt = new PTCommonTools();
            // With no argument the top level is loaded; with "16" its children come back, each
            // with ParentID "16".
            CyviRo.Model.Category_List top = pt.LoadCategory();
            Assert.Equal(new[] { "女装/女士精品", "男装", "床上用品" }, top.Select(c => c.Tilte));
            Assert.Equal("服饰鞋包", top[0].Range);
            Assert.True(top[0].haveChildCate);

            CyviRo.Model.Category_List sub = pt.LoadCategory("16");
            Assert.Equal(new[] { "50010850", "50000671" }, sub.Select(c => c.ID));
            Assert.Equal("16", sub[0].ParentID);
            Assert.False(sub[0].haveChildCate);
        }

        [Fact]
        public void UploadedPictureIsNamedInTheAnswerAsThePublishFormReadsIt()
        {
            string answer = new TaobaoTools().UpLoadPicture("https://img.alicdn.com/bao/uploaded/i1/pic.jpg");
            // 同 Program.taobao；issue_Goods.Up_Img 读 "success" 与第一个成员里的 url、fileName、fileId
            JsonData jd = JsonMapper.ToObject(answer);
            // ToJson gives "true" only for a JSON boolean, not for the string "true".
            Assert.Equal("true", JsonMapper.ToJson(jd["success"]));
            Assert.Equal("pic.jpg", (string)jd[0]["fileName"]);
            string url = (string)jd[0]["url"];
            Assert.StartsWith("https://img.alicdn.com/", url);
            Assert.NotEqual("", jd[0]["fileId"].ToString());
        }

        [Fact]
        public void SkuTextFillsTheGridAndBadTextIsRefused()
        {
            // Fields are joined with *M*-*FG3* and rows with *M*-*FG2* plus CRLF; the nine fields
            // fill six columns.
            string row1 = string.Join("*M*-*FG3*", "pic", "大红色", "S", "https://img.alicdn.com/1.jpg", "39", "39", "5", "--", "1001");
            string row2 = string.Join("*M*-*FG3*", "pic", "天蓝色", "M", "--", "42.5", "42.5", "0", "CX-01", "1002");
            using (DataGridView dgv = new DataGridView())
            {
                // Without the new-row placeholder, Rows[0] and Rows[1] are exactly the two data
                // rows.
                dgv.AllowUserToAddRows = false;
                PTCommonTools pt = new PTCommonTools();
                Assert.True(pt.FillSKUData(dgv, row1 + "*M*-*FG2*\r\n" + row2));
                Assert.Equal(new[] { "SKU图", "颜色分类", "尺寸规格", "价格", "库存", "商家编码" }, dgv.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
                // An image URL shows as 有 and "--" as 无; a "--" code shows as empty.
                Assert.Equal(new object[] { "有", "大红色", "S", "39", "5", "" }, dgv.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
                Assert.Equal(new object[] { "无", "天蓝色", "M", "42.5", "0", "CX-01" }, dgv.Rows[1].Cells.Cast<DataGridViewCell>().Select(c => c.Value));

                // A row with only two fields is refused.
                Assert.False(pt.FillSKUData(dgv, "pic*M*-*FG3*红色"));
            }
        }

        [Fact]
        public void BoundLoginIsSavedAndLoadedAgain()
        {
            // BindingLogin writes this shared file, so its contents are kept here and put back in
            // finally.
            string file = Application.StartupPath + "\\PT_AppInfo.ast";
            string old = File.Exists(file) ? File.ReadAllText(file) : null;
            try
            {
                Assert.True(new PTCommonTools().BindingLogin("买家 小王", "p&w=1"));
                CyviRo.Model.AppInfo info = CyviRo.Model.AppInfo.Load();
                // The name is stored URL-encoded: UTF-8 bytes in lowercase hex, with the space as
                // '+'.
                Assert.Equal("%e4%b9%b0%e5%ae%b6+%e5%b0%8f%e7%8e%8b", info.BindLoginName);
                Assert.DoesNotContain("p%26w", File.ReadAllText(file));
                // The password is URL-encoded, protected with DPAPI for the current user, and
                // stored as Base64, so its encoded form never appears in the file.
                Assert.Equal("p%26w%3d1", System.Text.Encoding.UTF8.GetString(System.Security.Cryptography.ProtectedData.Unprotect(
                    Convert.FromBase64String(info.BindLonginPwd), null, System.Security.Cryptography.DataProtectionScope.CurrentUser)));
            }
            finally
            {
                if (old == null)
                {
                    File.Delete(file);
                }
                else
                {
                    File.WriteAllText(file, old);
                }
            }
        }

        #endregion
    }
}
