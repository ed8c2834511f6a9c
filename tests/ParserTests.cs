/*
 * Tests the product-page parsers by fetching each supported site's product URL through Caiji, or
 * by passing a hand-built page to PTCommonTools.getPT(name).Get_ItemInfo, and checking the
 * returned dictionary, whose keys are Chinese field names. Multi-valued fields come back joined
 * with FG2 between items and FG3 between the fields of one item. Split, Pics, Rows and Check undo
 * that joining, so expectations are written as plain arrays or "|"-separated rows. Pics and Rows
 * also download every picture URL they compare, so a test fails on a wrong URL and also on one
 * that does not answer with a JPEG. The last three tests call BaseTools.str_FindStr directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using CyviRo;
using Xunit;

namespace tests
{
    /// <summary>
    /// 各网站商品页的解析（替身服务按 tests/data/sites/routes.txt 提供页面、价格等接口和图片）
    /// </summary>
    public class ParserTests
    {
        /// <summary>
        /// FG2 separates the items of a multi-valued field (pictures, SKU rows, colours, sizes,
        /// size-table rows), as the Taobao expectations show with "S" + FG2 + "M".
        /// </summary>
        const string FG2 = "*M*-*FG2*";
        /// <summary>
        /// FG3 separates the fields inside one item, e.g. a colour name from its picture URL, or
        /// the nine columns of one SKU row.
        /// </summary>
        const string FG3 = "*M*-*FG3*";

        // 与 banjia 采集时的调用相同
        static Dictionary<string, string> Caiji(string url)
        {
            // The URL's host picks the parser; an unknown host throws, as UnsupportedUrl checks.
            // With "0" as the last argument every listed site is parsed, while
            // SoftType1SkipsRestrictedSites shows that "1" makes several sites return null instead
            // of a dictionary.
            return new PTCommonTools().Get_ItemInfo(url, 1, 1, 1, 1, "0");
        }

        static string[] Split(string s, string sep)
        {
            // Splits on the whole multi-character separator, trims each piece and drops pieces
            // that are empty before or after trimming. For "a" + FG2 + " " + FG2 + "b", the pieces
            // "a", " ", "b" become ["a", "b"], and a trailing separator adds no empty element.
            return s.Split(new[] { sep }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).Where(x => x != "").ToArray();
        }

        /// <summary>每张图都能从替身服务下载到</summary>
        static void Served(IEnumerable<string> pics)
        {
            // One WebClient is reused for every picture in the list and disposed when the loop
            // ends.
            using (WebClient wc = new WebClient())
            {
                foreach (string pic in pics)
                {
                    // DownloadData throws a WebException on an HTTP error, so a missing picture
                    // stops the test there, before the byte check.
                    byte[] data = wc.DownloadData(pic);
                    // 0xFF 0xD8 is the JPEG start-of-image marker. The length check keeps the
                    // indexing in range and rejects near-empty bodies, and the URL is passed as
                    // the message so the failing picture is named.
                    Assert.True(data.Length > 2 && data[0] == 0xFF && data[1] == 0xD8, pic);
                }
            }
        }

        /// <summary>对比图片地址，并确认每张图都能下载到</summary>
        static void Pics(string value, params string[] expected)
        {
            string[] pics = Split(value, FG2);
            // Array equality is element by element, so order matters. Comparing before downloading
            // reports a wrong URL as a mismatch rather than as a download error.
            Assert.Equal(expected, pics);
            Served(pics);
        }

        /// <summary>对比 SKU 行（字段用 | 写），行里的颜色图也要能下载到</summary>
        static void Rows(string value, params string[] expected)
        {
            // Turning FG3 into "|" lets each expected row be written as one string such as
            // "2001|黑色|40|...|1".
            string[] rows = Split(value, FG2).Select(r => r.Replace(FG3, "|")).ToArray();
            Assert.Equal(expected, rows);
            // Column 3 of a row is its picture. Rows without one carry "--", which the "http"
            // filter skips, and Distinct downloads a colour picture shared by several sizes only
            // once: the four Taobao rows lead to two downloads.
            Served(rows.Select(r => r.Split('|')[3]).Where(p => p.StartsWith("http")).Distinct());
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException when 商品标题, 商品价格, 商品主图 or 商品SKU图构造 is absent, so
        /// every caller needs all four. Price is compared as text, so "109" and "109.00" differ. A
        /// null detail skips 商品详情图, which Mogujie needs because its detail pictures sit under other
        /// keys.
        /// </summary>
        static void Check(Dictionary<string, string> dic, string title, string price, string[] main, string[] detail, params string[] rows)
        {
            Assert.Equal(title, dic["商品标题"]);
            Assert.Equal(price, dic["商品价格"]);
            Pics(dic["商品主图"], main);
            if (detail != null) Pics(dic["商品详情图"], detail);
            Rows(dic["商品SKU图构造"], rows);
        }

        static string[] P(params string[] pics)
        {
            // Only returns its arguments, so two picture lists can be written inline ahead of
            // Check's params rows.
            return pics;
        }

        [Fact]
        public void Taobao()
        {
            var dic = Caiji("https://item.taobao.com/item.htm?id=1001");
            Assert.Equal("1", dic["商品存在"]);
            Assert.Equal("A1001", dic["商品货号"]);
            // Each colour pairs its name with its picture through FG3, and the same URLs reappear
            // in column 3 of the SKU rows.
            Assert.Equal("红色" + FG3 + "http://img.alicdn.com/bao/1001/red.jpg" + FG2 + "蓝色" + FG3 + "http://img.alicdn.com/bao/1001/blue.jpg", dic["颜色"]);
            Assert.Equal("S" + FG2 + "M", dic["尺码"]);
            // One row per colour and size pair, four here, with each row's own prices and stock;
            // the red M row with stock 0 is still listed.
            Check(dic, "测试碎花连衣裙", "109",
                P("http://img.alicdn.com/bao/1001/m1.jpg", "http://img.alicdn.com/bao/1001/m2.jpg"),
                P("https://img.alicdn.com/imgextra/1001/d1.jpg", "https://img.alicdn.com/imgextra/1001/d2.jpg"),
                "1627207:1;20509:11|红色|S|http://img.alicdn.com/bao/1001/red.jpg|79.00|99.00|5|1001|1",
                "1627207:1;20509:12|红色|M|http://img.alicdn.com/bao/1001/red.jpg|99.00|99.00|0|1001|1",
                "1627207:2;20509:11|蓝色|S|http://img.alicdn.com/bao/1001/blue.jpg|89.00|109.00|7|1001|1",
                "1627207:2;20509:12|蓝色|M|http://img.alicdn.com/bao/1001/blue.jpg|109.00|109.00|3|1001|1");
        }

        [Fact]
        public void Tianmao()
        {
            var dic = Caiji("https://detail.tmall.com/item.htm?id=3001");
            Assert.Equal("C3001", dic["商品货号"]);
            // The row keys start with the size property, and only three of the four colour and
            // size pairs appear, so the expected rows follow the item's own SKU list rather than
            // every combination.
            Check(dic, "测试羊毛大衣", "629",
                P("http://img.alicdn.com/bao/3001/m1.jpg", "http://img.alicdn.com/bao/3001/m2.jpg"),
                P("https://img.alicdn.com/imgextra/3001/d1.jpg", "https://img.alicdn.com/imgextra/3001/d2.jpg"),
                "20509:11;1627207:1|驼色|S|http://img.alicdn.com/bao/3001/camel.jpg|499.00|599.00|4|3001|1",
                "20509:12;1627207:1|驼色|M|http://img.alicdn.com/bao/3001/camel.jpg|599.00|599.00|6|3001|1",
                "20509:11;1627207:2|黑色|S|http://img.alicdn.com/bao/3001/black.jpg|629.00|629.00|2|3001|1");
        }

        [Fact]
        public void TianmaoWithoutOptionalParts()
        {
            // 没有类目、属性表和详情地址，两个不带图的销售属性（尺码、型号）：尺码取第一个
            string page = "<input type=\"hidden\" name=\"title\" value=\"测试手机壳\" /><script>var g_config={itemId:\"3002\",sellerId:\"1\"};</script>"
                + "<ul id=\"J_UlThumb\" class=\"tb-thumb tm-clear\"><li><img src=\"//img.alicdn.com/bao/3002/m1.jpg_60x60q90.jpg\" /></li></ul>"
                + "<ul data-property=\"尺码\" class=\"tm-clear J_TSaleProp   \"><li data-value=\"20509:11\"><span>S</span></li></ul>"
                + "<ul data-property=\"型号\" class=\"tm-clear J_TSaleProp   \"><li data-value=\"5919063:1\"><span>A款</span></li></ul>";
            // Passing the page text skips the fetch, so the parser sees exactly this markup and
            // nothing else.
            var dic = PTCommonTools.getPT("tianmao").Get_ItemInfo(page, 1, 1, 1);
            Assert.Equal("测试手机壳", dic["商品标题"]);
            // The thumbnail suffix "_60x60q90.jpg" is removed and the protocol-relative "//img..."
            // gains "http:".
            Assert.Equal("http://img.alicdn.com/bao/3002/m1.jpg", dic["商品主图"]);
            Assert.Equal("S", dic["尺码"]);
            // Absent parts leave the key out rather than storing an empty value, so callers have
            // to check ContainsKey.
            Assert.False(dic.ContainsKey("商品详情图"));
            // 属性名重复、"货号"只在别的属性名里时没有商品货号
            dic = PTCommonTools.getPT("tianmao").Get_ItemInfo(page + "<ul id=\"J_AttrUL\"><li>面料:&nbsp;棉</li><li>面料:&nbsp;麻</li><li>厂家货号:&nbsp;C3002</li></ul>", 1, 1, 1);
            // Each list item becomes name:value with the &nbsp; dropped, items are joined with
            // FG2, and both 面料 entries stay.
            Assert.Equal("面料:棉" + FG2 + "面料:麻" + FG2 + "厂家货号:C3002", dic["商品属性"]);
            Assert.False(dic.ContainsKey("商品货号"));
        }

        [Fact]
        public void Jd()
        {
            var dic = Caiji("https://item.jd.com/2001.html");
            // The second row's picture column is "--", so Rows downloads only the black and white
            // pictures.
            Check(dic, "测试跑步鞋男款", "299.00",
                P("https://img14.360buyimg.com/n0/jfs/t1/2001/m1.jpg", "https://img14.360buyimg.com/n0/jfs/t1/2001/m2.jpg"),
                P("http://img14.360buyimg.com/imgzone/jfs/t1/2001/d1.jpg", "http://img14.360buyimg.com/imgzone/jfs/t1/2001/d2.jpg"),
                "2001|黑色|40|http://img14.360buyimg.com/n9/jfs/t1/2001/black.jpg|299.00|299.00|200|2001|1",
                "2002|黑色|41|--|299.00|299.00|200|2001|1",
                "2003|白色|40|http://img14.360buyimg.com/n9/jfs/t1/2001/white.jpg|299.00|299.00|200|2001|1");
        }

        [Fact]
        public void A1688()
        {
            var dic = Caiji("https://detail.1688.com/offer/4001.html");
            Assert.Equal("B4001", dic["商品货号"]);
            Check(dic, "测试儿童卫衣", "30.00",
                P("https://cbu01.alicdn.com/img/ibank/4001/m1.jpg", "https://cbu01.alicdn.com/img/ibank/4001/m2.jpg"),
                P("https://cbu01.alicdn.com/img/ibank/4001/d1.jpg", "https://cbu01.alicdn.com/img/ibank/4001/d2.jpg"),
                "40011|红色|110|https://cbu01.alicdn.com/img/ibank/4001/red.jpg|30.00|35.00|100|4001|1",
                "40012|红色|120|https://cbu01.alicdn.com/img/ibank/4001/red.jpg|30.00|36.00|80|4001|1",
                "40013|灰色|110|https://cbu01.alicdn.com/img/ibank/4001/grey.jpg|30.00|35.00|0|4001|1");
        }

        [Fact]
        public void A1688WithoutIdOrDetail()
        {
            // 没有 offerId、detailUrl 时不加商品ID、商品详情图；属性名重复时取第一个
            string page = "<title>测试童裤 - 阿里巴巴</title>\"productFeatureList\":[{0}],\"promotionDetails\":";
            // string.Format fills {0} in page, so any literal brace later added to page would have
            // to be doubled.
            var dic = PTCommonTools.getPT("1688").Get_ItemInfo(string.Format(page,
                "{\"name\":\"货号\",\"value\":\"B4002\"},{\"name\":\"面料\",\"value\":\"纯棉\"},{\"name\":\"面料\",\"value\":\"涤纶\"}"), 1, 1, 1);
            // The " - 阿里巴巴" part of the title tag is cut off.
            Assert.Equal("测试童裤", dic["商品标题"]);
            Assert.Equal("B4002", dic["商品货号"]);
            Assert.False(dic.ContainsKey("商品ID"));
            Assert.False(dic.ContainsKey("商品详情图"));
            // "货号"只在别的属性名里
            dic = PTCommonTools.getPT("1688").Get_ItemInfo(string.Format(page, "{\"name\":\"厂家货号\",\"value\":\"B4003\"}"), 1, 1, 1);
            // Here the only attribute is stored as name:value, and its name merely containing 货号
            // does not yield 商品货号.
            Assert.Equal("厂家货号:B4003", dic["商品属性"]);
            Assert.False(dic.ContainsKey("商品货号"));
        }

        [Fact]
        public void Mogujie()
        {
            var dic = Caiji("http://shop.mogujie.com/detail/5001");
            // 详情图按类别放在"穿着效果图""细节做工图"里，banjia 把它们接到详情图后面
            Pics(dic["穿着效果图"], "http://s11.mogucdn.com/p1/5001/d1.jpg", "http://s11.mogucdn.com/p1/5001/d2.jpg");
            Pics(dic["细节做工图"], "http://s11.mogucdn.com/p1/5001/d3.jpg");
            // The size table holds comma-separated cells with the header row first, and its rows
            // are joined with FG2.
            Assert.Equal("尺码,衣长,胸围" + FG2 + "S,60,92" + FG2 + "M,62,96", dic["尺码表"]);
            // 不是颜色的选项有尺码、款式两组时，尺码取第一组
            Assert.Equal("S" + FG2 + "M", dic["尺码"]);
            Check(dic, "测试针织开衫", "59.00",
                P("https://s11.mogucdn.com/p1/5001/m1.jpg", "https://s11.mogucdn.com/p1/5001/m2.jpg"), null,
                "50011|米白|S|https://s11.mogucdn.com/p1/5001/white.jpg|69.00|49.00|10|50011|1",
                "50012|藏青|M|https://s11.mogucdn.com/p1/5001/navy.jpg|79.00|59.00|6|50012|1");
        }

        [Fact]
        public void Meilishuo()
        {
            var dic = Caiji("http://www.meilishuo.com/detail/6001");
            Assert.Equal("尺码,腰围" + FG2 + "S,66" + FG2 + "M,70", dic["尺码表"]);
            // Colours are name FG3 picture pairs, the same form Taobao uses, even though the
            // picture host differs.
            Assert.Equal("浅蓝" + FG3 + "https://s11.mogucdn.com/p1/6001/blue.jpg" + FG2 + "黑色" + FG3 + "https://s11.mogucdn.com/p1/6001/black.jpg", dic["颜色"]);
            Check(dic, "测试牛仔短裤", "99.00",
                P("https://s11.mogucdn.com/p1/6001/m1.jpg", "https://s11.mogucdn.com/p1/6001/m2.jpg"),
                P("http://s11.mogucdn.com/p1/6001/d1.jpg", "http://s11.mogucdn.com/p1/6001/d2.jpg"),
                "61:60011|浅蓝|S|https://s11.mogucdn.com/p1/6001/blue.jpg|129.00|99.00|8|D6001|1",
                "62:60012|黑色|M|https://s11.mogucdn.com/p1/6001/black.jpg|129.00|99.00|5|D6001|1");
        }

        [Fact]
        public void K3()
        {
            // For these sites rows have "--" in the id, picture and eighth columns, and stock 200.
            // Two colours times two sizes give the four rows, colour-major.
            Check(Caiji("http://www.k3.cn/p/7001.html"), "测试真皮单鞋", "88.00",
                P("http://img.k3cdn.com/p/7001/m1.jpg", "http://img.k3cdn.com/p/7001/m2.jpg"),
                P("http://img.k3cdn.com/d/7001/d1.jpg_750x750.jpg", "http://img.k3cdn.com/d/7001/d2.jpg_750x750.jpg"),
                "--|黑色|35|--|88.00|88.00|200|--|1", "--|黑色|36|--|88.00|88.00|200|--|1",
                "--|米色|35|--|88.00|88.00|200|--|1", "--|米色|36|--|88.00|88.00|200|--|1");
        }

        [Fact]
        public void Bao66()
        {
            // With no size the size column is "--", leaving one row per colour.
            Check(Caiji("http://www.bao66.cn/p/8001.html"), "测试斜挎包", "68.00",
                P("http://img.bao66.cn/p/8001/m1.jpg", "http://img.bao66.cn/p/8001/m2.jpg"),
                P("http://img.bao66.cn/d/8001/d1.jpg_750x750.jpg", "http://img.bao66.cn/d/8001/d2.jpg_750x750.jpg"),
                "--|黑色|--|--|68.00|68.00|200|--|1", "--|棕色|--|--|68.00|68.00|200|--|1");
        }

        [Fact]
        public void Xingfujie()
        {
            Check(Caiji("http://www.xingfujie.cn/p/9001.html"), "测试休闲板鞋", "75.00",
                P("http://img03.xingfujie.cn/p/9001/m1.jpg_750x750.jpg", "http://img03.xingfujie.cn/p/9001/m2.jpg_750x750.jpg"),
                P("http://img03.xingfujie.cn/d/9001/d1.jpg_750x750.jpg"),
                "--|白色|38|--|75.00|75.00|200|--|1", "--|白色|39|--|75.00|75.00|200|--|1",
                "--|黑色|38|--|75.00|75.00|200|--|1", "--|黑色|39|--|75.00|75.00|200|--|1");
        }

        [Fact]
        public void Go22mm()
        {
            Check(Caiji("http://www.go2.cn/product/10001.html"), "测试男士皮鞋", "128.00",
                P("http://img.go2.cn/p/10001/m1_750.jpg", "http://img.go2.cn/p/10001/m2_750.jpg"),
                P("http://img.go2.cn/d/10001/d1.jpg", "http://img.go2.cn/d/10001/d2.jpg"),
                "--|黑色|39|--|128.00|128.00|200|--|1", "--|黑色|40|--|128.00|128.00|200|--|1",
                "--|棕色|39|--|128.00|128.00|200|--|1", "--|棕色|40|--|128.00|128.00|200|--|1");
        }

        [Fact]
        public void Sooxie()
        {
            Check(Caiji("http://www.sooxie.com/11001.aspx"), "测试高帮帆布鞋", "45.00",
                P("http://img.sooxie.com/p/11001/m1.jpg", "http://img.sooxie.com/p/11001/m2.jpg"),
                P("http://img.sooxie.com/d/11001/d1.jpg", "http://img.sooxie.com/d/11001/d2.jpg"),
                "--|白色|36|--|45.00|45.00|200|--|1", "--|白色|37|--|45.00|45.00|200|--|1",
                "--|红色|36|--|45.00|45.00|200|--|1", "--|红色|37|--|45.00|45.00|200|--|1");
        }

        [Fact]
        public void Mmgg()
        {
            Check(Caiji("http://www.mmgg.com/goods/12001.html"), "测试雪纺衬衫", "56.00",
                P("http://img.mmgg.com/p/12001/m1.jpg", "http://img.mmgg.com/p/12001/m2.jpg"),
                P("http://img.mmgg.com/d/12001/d1.jpg", "http://img.mmgg.com/d/12001/d2.jpg"),
                "--|白色|S|--|56.00|56.00|200|--|1", "--|白色|M|--|56.00|56.00|200|--|1",
                "--|粉色|S|--|56.00|56.00|200|--|1", "--|粉色|M|--|56.00|56.00|200|--|1");
        }

        [Fact]
        public void Hznzcn()
        {
            Check(Caiji("http://www.hznzcn.com/product-13001.html"), "测试印花半身裙", "95.00",
                P("http://img.hznzcn.com/p/13001/m1.jpg", "http://img.hznzcn.com/p/13001/m2.jpg"),
                P("http://img.hznzcn.com/d/13001/d1.jpg", "http://img.hznzcn.com/d/13001/d2.jpg"),
                "--|蓝色|S|http://img.hznzcn.com/s/13001/blue.jpg|95.00|120.00|200|--|1",
                "--|蓝色|M|http://img.hznzcn.com/s/13001/blue.jpg|95.00|120.00|200|--|1",
                "--|绿色|S|http://img.hznzcn.com/s/13001/green.jpg|95.00|120.00|200|--|1",
                "--|绿色|M|http://img.hznzcn.com/s/13001/green.jpg|95.00|120.00|200|--|1");
            // 原价段落里没有 span 时没有商品原价
            var dic = PTCommonTools.getPT("hznzcn").Get_ItemInfo("<title>测试半身裙-杭州女装网</title><p class=\"presentPrice\">原价：120.00</p><label class=\"productShopPrice\">95.00</label>", 1, 1, 1);
            Assert.Equal("95.00", dic["商品价格"]);
            // The current price still comes from productShopPrice even though no original price is
            // found.
            Assert.False(dic.ContainsKey("商品原价"));
        }

        [Fact]
        public void Juanpi()
        {
            // 尺码、颜色和颜色图来自 SKU 接口
            Check(Caiji("http://shop.juanpi.com/deal/14001"), "测试运动套装", "79.90",
                P("http://s2.juancdn.com/bao/14001/m1.jpg_800x800.jpg", "http://s2.juancdn.com/bao/14001/m2.jpg_800x800.jpg"),
                P("http://s2.juancdn.com/bao/14001/d1.jpg", "http://s2.juancdn.com/bao/14001/d2.jpg"),
                "--|灰色|S|http://s2.juancdn.com/bao/14001/grey.jpg_800x800.jpg|79.90|79.90|200|--|1",
                "--|灰色|M|http://s2.juancdn.com/bao/14001/grey.jpg_800x800.jpg|79.90|79.90|200|--|1",
                "--|黑色|S|http://s2.juancdn.com/bao/14001/black.jpg_800x800.jpg|79.90|79.90|200|--|1",
                "--|黑色|M|http://s2.juancdn.com/bao/14001/black.jpg_800x800.jpg|79.90|79.90|200|--|1");
            // 颜色图不是 https 开头、没有 _800x800 后缀时整个用
            var dic = PTCommonTools.getPT("juanpi").Get_ItemInfo("<h1>测试短袖</h1><span class=\"js-cprice\">29.90</span><div data-gid=\"14002\"></div>", 1, 1, 1);
            // One gid yields one row, and Rows also downloads that colour picture.
            Rows(dic["商品SKU图构造"], "--|灰色|S|http://s2.juancdn.com/bao/14002/grey.jpg|29.90|29.90|200|--|1");
        }

        [Fact]
        public void Suning()
        {
            // 价格来自价格接口
            Check(Caiji("https://product.suning.com/0070001/15001.html"), "测试保暖羽绒服", "399.00",
                P("http://imgservice.suning.cn/uimg1/15001/m1.jpg", "http://imgservice.suning.cn/uimg1/15001/m2.jpg"),
                P("http://imgservice.suning.cn/uimg1/15001/d1.jpg", "http://imgservice.suning.cn/uimg1/15001/d2.jpg"),
                "--|红色|M|http://imgservice.suning.cn/uimg1/15001/red_800x800.jpg|399.00|699.00|200|--|1",
                "--|红色|L|http://imgservice.suning.cn/uimg1/15001/red_800x800.jpg|399.00|699.00|200|--|1",
                "--|黑色|M|http://imgservice.suning.cn/uimg1/15001/black_800x800.jpg|399.00|699.00|200|--|1",
                "--|黑色|L|http://imgservice.suning.cn/uimg1/15001/black_800x800.jpg|399.00|699.00|200|--|1");
        }

        [Fact]
        public void Wbssfs()
        {
            Check(Caiji("http://www.wbssfs.com/product/16001.html"), "测试蕾丝连衣裙", "65.00",
                P("http://www.wbssfs.com/upfile/p/16001/m1.jpg", "http://www.wbssfs.com/upfile/p/16001/m2.jpg"),
                P("http://www.wbssfs.com/upfile/d/16001/d1.jpg", "http://www.wbssfs.com/upfile/d/16001/d2.jpg"),
                "--|白色|S|--|65.00|65.00|200|--|1", "--|白色|M|--|65.00|65.00|200|--|1",
                "--|黑色|S|--|65.00|65.00|200|--|1", "--|黑色|M|--|65.00|65.00|200|--|1");
        }

        [Fact]
        public void Zhe800()
        {
            // Main pictures carry the ".750x." form while colour pictures carry ".750x750.".
            Check(Caiji("https://shop.zhe800.com/products/17001"), "测试加绒卫裤", "49.00",
                P("http://z11.tuanimg.com/imagev2/17001/m1.750x.jpg", "http://z11.tuanimg.com/imagev2/17001/m2.750x.jpg"),
                P("http://z11.tuanimg.com/imagev2/17001/d1.jpg", "http://z11.tuanimg.com/imagev2/17001/d2.jpg"),
                "--|灰色|L|http://z11.tuanimg.com/imagev2/17001/grey.750x750.jpg|49.00|89.00|200|--|1",
                "--|灰色|XL|http://z11.tuanimg.com/imagev2/17001/grey.750x750.jpg|49.00|89.00|200|--|1",
                "--|黑色|L|http://z11.tuanimg.com/imagev2/17001/black.750x750.jpg|49.00|89.00|200|--|1",
                "--|黑色|XL|http://z11.tuanimg.com/imagev2/17001/black.750x750.jpg|49.00|89.00|200|--|1");
        }

        [Fact]
        public void ThreeE()
        {
            Check(Caiji("http://www.3e3e.cn/goods/18001.html"), "测试儿童羽绒马甲", "58.00",
                P("http://img.3e3e.cn/p/18001/m1_750.jpg", "http://img.3e3e.cn/p/18001/m2_750.jpg"),
                P("http://img.3e3e.cn/d/18001/d1.jpg", "http://img.3e3e.cn/d/18001/d2.jpg"),
                "--|粉色|100cm|--|58.00|58.00|200|--|1", "--|粉色|110cm|--|58.00|58.00|200|--|1",
                "--|蓝色|100cm|--|58.00|58.00|200|--|1", "--|蓝色|110cm|--|58.00|58.00|200|--|1");
        }

        [Fact]
        public void Pdd()
        {
            // 商品页地址换成商品接口地址
            var pdd = Caiji("http://mobile.yangkeduo.com/goods.html?goods_id=19001");
            Check(pdd, "测试纯棉袜子十双装", "29.90",
                P("http://t00img.yangkeduo.com/goods/19001/m1.jpg"),
                P("http://t00img.yangkeduo.com/goods/19001/d1.jpg", "http://t00img.yangkeduo.com/goods/19001/d2.jpg"),
                "190011|白色|均码|http://t00img.yangkeduo.com/goods/19001/white.jpg|29.90|39.90|50|19001|1",
                "190012|黑色|均码|http://t00img.yangkeduo.com/goods/19001/black.jpg|32.90|42.90|30|19001|1");
            // Colours follow the same name FG3 picture form as the SKU rows' picture column.
            Assert.Equal("白色" + FG3 + "http://t00img.yangkeduo.com/goods/19001/white.jpg" + FG2 + "黑色" + FG3 + "http://t00img.yangkeduo.com/goods/19001/black.jpg", pdd["颜色"]);
            // 值为 null 的字段不读；没有缩略图的 SKU 图一栏是 "--"
            var dic = PTCommonTools.getPT("pdd").Get_ItemInfo("{\"goods_id\":19002,\"goods_name\":\"测试毛巾\",\"goods_desc\":null,\"sku\":[{\"sku_id\":190021,\"goods_id\":19002,"
                + "\"thumb_url\":\"\",\"quantity\":9,\"group_price\":990,\"normal_price\":1290,\"specs\":[{\"spec_key\":\"颜色\",\"spec_value\":\"白色\"}]}]}", 1, 1, 1);
            Assert.Equal("测试毛巾", dic["商品标题"]);
            Rows(dic["商品SKU图构造"], "190021|白色|--|--|9.90|12.90|9|19002|1");
        }

        [Fact]
        public void ItemGone()
        {
            // 淘宝页有"此宝贝已下架"
            var dic = Caiji("https://item.taobao.com/item.htm?id=1003");
            // An item marked as gone gets 商品存在 "0", and no other item fields are filled.
            Assert.Equal("0", dic["商品存在"]);
            Assert.False(dic.ContainsKey("商品标题"));
        }

        [Theory]
        [InlineData("jd", "<div>该商品已下架</div>")]
        [InlineData("mogujie", "<div>该商品已下架</div>")]
        [InlineData("1688", "<div>此宝贝已下架</div>")]
        [InlineData("tianmao", "<div>此宝贝已下架</div>")]
        [InlineData("tianmao", "<html>没有标题</html>")]
        [InlineData("meilishuo", "<html>没有标题</html>")]
        [InlineData("go22mm", "<html>没有标题</html>")]
        [InlineData("suning", "<html>没有标题</html>")]
        public void PageWithoutItem(string pt, string page)
        {
            // Either an off-shelf notice or a page with no title is enough for 商品存在 to be "0", for
            // every site named here.
            var dic = PTCommonTools.getPT(pt).Get_ItemInfo(page, 1, 1, 1);
            Assert.Equal("0", dic["商品存在"]);
            Assert.False(dic.ContainsKey("商品标题"));
        }

        [Fact]
        public void NoPrice()
        {
            // 价格服务要求登录时没有商品价格，banjia 不采集这样的商品
            var dic = Caiji("https://item.taobao.com/item.htm?id=1002");
            Assert.Equal("测试无价衬衫", dic["商品标题"]);
            // The title is still read; only the price key is left out.
            Assert.False(dic.ContainsKey("商品价格"));
            // 页面没有价格标记时记下"商品价格存在"为 "0"
            foreach (var page in new Dictionary<string, string> {
                { "go22mm", "<title>鞋-go2</title>" }, { "sooxie", "<title>鞋</title>" },
                { "3e3e", "<title>马甲-童装批发采购_生意网</title>" }, { "zhe800", "<h1>卫裤</h1>" } })
            {
                dic = PTCommonTools.getPT(page.Key).Get_ItemInfo(page.Value, 1, 1, 1);
                // The site name is the assertion message, so a failure names the parser.
                Assert.False(dic.ContainsKey("商品价格"), page.Key);
                Assert.Equal("0", dic["商品价格存在"]);
            }
            // 京东价格接口没有价格（这里没有这个商品的接口）时也没有商品价格
            dic = PTCommonTools.getPT("jd").Get_ItemInfo("<div class=\"sku-name\">测试跑步鞋</div><li>商品编号：2009</li>", 1, 1, 1);
            Assert.Equal("测试跑步鞋", dic["商品标题"]);
            Assert.False(dic.ContainsKey("商品价格"));
        }

        [Theory]
        // 属性里有一项没有分隔符（冒号等）或格式不同时，只少这一项
        [InlineData("go22mm", "<title>鞋-go2</title><div class=\"details-item\"><ul><li class=\"a\">鞋头：圆头</li><li class=\"a\">百搭</li></ul></div>", FG2 + "鞋头")]
        [InlineData("mmgg", "<h1>衬衫</h1><div class=\"propsul\"><ul><li>面料：雪纺</li><li>百搭</li></ul></div>", "面料")]
        [InlineData("sooxie", "<title>帆布鞋</title><ul id=\"attributes\"><li title='鞋面材质: 帆布'>鞋面材质: 帆布</li><li title='百搭'>百搭</li></ul>", "鞋面材质")]
        [InlineData("juanpi", "<h1>套装</h1><span>参数规格</span><table><tr><td class=\"p\">产地：广州</td><td>面料：棉</td><td class=\"p\">百搭</td></tr></table>", "产地")]
        [InlineData("suning", "\"itemDisplayName\":\"羽绒服\"<div class=\"procon-param\"><table><tr><td><div class=\"name-inner\"><span>填充物</span></div></td><td class=\"val\">白鸭绒</td></tr>"
            + "<tr><td><div class=\"name-inner\"><span>版型</span></div></td><td class=\"val last\">宽松</td></tr></table></div><div id=\"J-procon-comment\"></div>", "填充物:白鸭绒")]
        public void AttributeWithoutSeparator(string pt, string page, string attributes)
        {
            // The comparison is exact, so each expected string shows that site's own attribute
            // layout, including any leading FG2.
            Assert.Equal(attributes, PTCommonTools.getPT(pt).Get_ItemInfo(page, 1, 1, 1)["商品属性"]);
        }

        [Fact]
        public void UnsupportedUrl()
        {
            // xUnit's Assert.Throws<T> requires exactly that type, so a subclass of Exception
            // would fail this test.
            var ex = Assert.Throws<Exception>(() => Caiji("https://www.example.com/item/1.html"));
            Assert.StartsWith("暂时不支持解析指定的页面", ex.Message);
        }

        [Fact]
        public void SoftType1SkipsRestrictedSites()
        {
            string[] urls = { "http://shop.mogujie.com/detail/5001", "http://www.meilishuo.com/detail/6001", "http://www.k3.cn/p/7001.html",
                "http://www.xingfujie.cn/p/9001.html", "http://www.go2.cn/product/10001.html", "http://www.sooxie.com/11001.aspx",
                "http://www.mmgg.com/goods/12001.html", "http://www.hznzcn.com/product-13001.html", "http://shop.juanpi.com/deal/14001",
                "https://product.suning.com/0070001/15001.html", "https://shop.zhe800.com/products/17001", "http://www.3e3e.cn/goods/18001.html" };
            foreach (string url in urls)
            {
                // Each of these twelve sites gives null rather than a dictionary when the last
                // argument is "1".
                Assert.Null(new PTCommonTools().Get_ItemInfo(url, 1, 1, 1, 1, "1"));
            }
            // bao66 is parsed normally even with "1".
            Assert.Equal("测试斜挎包", new PTCommonTools().Get_ItemInfo("http://www.bao66.cn/p/8001.html", 1, 1, 1, 1, "1")["商品标题"]);
        }

        [Fact]
        public void FindStrCutsBetweenMarkers()
        {
            string text = "<b>一</b><b>二</b><b>三";
            // 0 取全部（也是默认），1 只取第一处；只有开始标记的不算
            Assert.Equal(new[] { "一", "二" }, BaseTools.str_FindStr(text, "<b>", "</b>", 0));
            Assert.Equal(new[] { "一", "二" }, BaseTools.str_FindStr(text, "<b>", "</b>"));
            Assert.Equal(new[] { "一" }, BaseTools.str_FindStr(text, "<b>", "</b>", 1));
            // 找不到时是空列表，不是 null
            Assert.Empty(BaseTools.str_FindStr(text, "<i>", "</i>", 1));
            Assert.Empty(BaseTools.str_FindStr("", "<b>", "</b>", 0));
        }

        [Fact]
        public void FindStrNearStart()
        {
            // 第一个开始标记后面的结束标记属于后一个列表：nearStart 取离结束标记最近的开始标记
            string page = "<ul data-property=\"尺码\" class=\"p\"><li>S</li></ul><ul data-property=\"颜色\" class=\"p tb-img\">";
            // With nearStart true the match starts at the start marker closest before the end
            // marker, giving "颜色". With false it starts at the first start marker, so the captured
            // text runs from 尺码" across the whole first list.
            Assert.Equal(new[] { "颜色" }, BaseTools.str_FindStr(page, "<ul data-property=\"", "\" class=\"p tb-img", 0, true));
            Assert.StartsWith("尺码\"", BaseTools.str_FindStr(page, "<ul data-property=\"", "\" class=\"p tb-img", 0, false)[0]);
        }

        [Fact]
        public void FindStrPrefixSuffixAndReplace()
        {
            string text = "src=\"//img/a_220\" src=\"//img/b_220\"";
            Assert.Equal(new[] { "http://img/a_750.jpg", "http://img/b_750.jpg" },
                BaseTools.str_FindStr(text, "src=\"", "\"", 0, false, false, false, "http:", ".jpg", "_220", "_750"));
            // Between the first quote and the first "}" lies a":1; wrapping it in prefix "\"" and
            // suffix "}" gives "\"a\":1}", with count 1 taking only that match.
            Assert.Equal(new[] { "\"a\":1}" }, BaseTools.str_FindStr("{\"a\":1},", "\"", "}", 1, prefix: "\"", suffix: "}"));
        }
    }
}
