/*
 * Holds the static helpers shared by the forms. Settings are read and saved through one cached
 * appSettings object, with a lock on typeof(Helper). List values are strings that use split_str1
 * between items and split_str2 between fields inside an item; several methods here parse that
 * format. Weidian API calls and image uploads read access_token from settings on each call. Goods
 * and shop rows go to SQLite, and the device-code methods feed Program's licence query.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using WeiDian.Model;

namespace WeiDian.common
{
    /// <summary>
    /// 公用方法
    /// </summary>
    public class Helper
    {
        /// <summary>
        /// 列表项分隔符
        /// </summary>
        public static string split_str1 = "*M*-*FG2*";
        /// <summary>
        /// 列表项内字段分隔符
        /// </summary>
        public static string split_str2 = "*M*-*FG3*";

        #region 设置
        /// <summary>
        /// Opened lazily once and reused, so a value saved by SaveValue is seen by later GetValue
        /// calls without reopening the file.
        /// </summary>
        static Configuration config;

        /// <summary>
        /// 程序自己的配置文件（WeiDian.exe.config 的 appSettings）
        /// </summary>
        static Configuration Config
        {
            get
            {
                if (config == null)
                {
                    // Opening by the assembly's path loads the "<exe>.config" file next to the
                    // executable.
                    config = ConfigurationManager.OpenExeConfiguration(typeof(Helper).Assembly.Location);
                }
                return config;
            }
        }

        /// <summary>
        /// 读取设置，没有的键返回 ""
        /// </summary>
        public static string GetValue(string key)
        {
            // The same lock as SaveValue, so a read never runs while the shared Configuration is
            // being changed or written.
            lock (typeof(Helper))
            {
                KeyValueConfigurationElement e = Config.AppSettings.Settings[key];
                // A missing key or null value returns "", so callers can compare or Split the
                // result without null checks.
                return e == null || e.Value == null ? "" : e.Value;
            }
        }

        /// <summary>
        /// 保存设置到配置文件
        /// </summary>
        public static void SaveValue(string key, string value)
        {
            lock (typeof(Helper))
            {
                if (Config.AppSettings.Settings[key] == null)
                {
                    Config.AppSettings.Settings.Add(key, value);
                }
                else
                {
                    Config.AppSettings.Settings[key].Value = value;
                }
                // Writes the file on every call, so each saved setting reaches disk at once.
                Config.Save(ConfigurationSaveMode.Modified);
            }
        }
        #endregion

        #region 字符串处理
        /// <summary>
        /// 按分隔字符串拆分；removeEmpty 为 true 时去掉空项；按 "\r\n" 拆分时单独的 "\n" 也算换行
        /// </summary>
        public static string[] splitSpecial(string str, string split, bool removeEmpty)
        {
            // Null input acts as "". Example: "a\r\nb\nc" split by "\r\n" gives ["a","b","c"],
            // because "\r\n" is tried first at each position and a lone "\n" is matched next.
            return (str ?? "").Split(split == "\r\n" ? new string[] { split, "\n" } : new string[] { split }, removeEmpty ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None);
        }

        /// <summary>
        /// 当前时间戳（秒）
        /// </summary>
        public static string GetTimeStamp()
        {
            // Whole seconds since the Unix epoch; the cast drops the fraction.
            return ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString();
        }

        /// <summary>
        /// 时间戳（秒）转为本地时间文字
        /// </summary>
        public static string ShiJianChuoZhuanHuan(double timeStamp)
        {
            // Example: 0 gives 1970-01-01 00:00:00 UTC, shown as "1970/01/01 08:00:00" on a UTC+8
            // machine.
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(timeStamp).ToLocalTime().ToString("yyyy/MM/dd HH:mm:ss");
        }

        /// <summary>
        /// One shared instance, so quick successive calls don't create generators with the same
        /// time-based seed.
        /// </summary>
        static Random random = new Random();

        /// <summary>
        /// 打乱顺序，返回新数组
        /// </summary>
        public static T[] RandomSort<T>(T[] arr)
        {
            // Cloning keeps the caller's array order unchanged; the elements themselves are the
            // same references.
            T[] result = (T[])arr.Clone();
            for (int i = result.Length - 1; i > 0; i--)
            {
                // Fisher–Yates: position i swaps with a random j in 0..i, working from the end, so
                // every order is equally likely.
                int j = random.Next(i + 1);
                T t = result[i];
                result[i] = result[j];
                result[j] = t;
            }
            return result;
        }

        /// <summary>
        /// 去重，保留第一次出现的顺序
        /// </summary>
        public static string[] DelRepeatData(string[] arr)
        {
            // Example: ["a","b","a"] gives ["a","b"].
            return arr.Distinct().ToArray();
        }

        /// <summary>
        /// 截取到最大长度：type 1 按字符数，其它按 GBK 字节数（汉字算 2）
        /// </summary>
        public static string Split_strByMaxXianZhi(string str, int type, int max)
        {
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            if (type == 1)
            {
                return str.Length > max ? str.Substring(0, max) : str;
            }
            Encoding gbk = Encoding.GetEncoding("gbk");
            // Drops one character at a time from the end. Example: "ab中文" is 6 GBK bytes; with max
            // 5 it becomes "ab中", which is 4 bytes.
            while (gbk.GetByteCount(str) > max)
            {
                str = str.Substring(0, str.Length - 1);
            }
            return str;
        }

        /// <summary>
        /// 去掉不能用在文件名中的字符
        /// </summary>
        public static string ClearTeShuFuHao(string str)
        {
            // Removes \ / : * ? " < > | and CR, LF and tab; null gives "".
            return Regex.Replace(str ?? "", "[\\\\/:*?\"<>|\\r\\n\\t]", "");
        }

        /// <summary>
        /// 保存路径处理：去掉结尾的点和空格，路径过长时截短；\ 换成本机的分隔符
        /// </summary>
        public static string SavePathHandle(string path)
        {
            path = path.Replace('\\', Path.DirectorySeparatorChar);
            // Cutting to 240 happens before the trim, so a cut that ends on a dot or space is
            // trimmed too.
            if (path.Length > 240)
            {
                path = path.Substring(0, 240);
            }
            return path.TrimEnd('.', ' ');
        }

        /// <summary>
        /// 写入文本文件（覆盖）
        /// </summary>
        public static void writtxt(string text, string path)
        {
            // Encoding.UTF8 writes a byte-order mark at the start of the file.
            File.WriteAllText(path, text, Encoding.UTF8);
        }

        /// <summary>
        /// 商品属性整理：每项去空格，全角冒号改半角，去掉空项与重复项
        /// </summary>
        public static string HandleGoods_Shuxing(string shuxing)
        {
            List<string> list = new List<string>();
            foreach (string item in splitSpecial(shuxing, split_str1, true))
            {
                // Example: items " 颜色：红 " and "颜色:红" both become "颜色:红", so only one is kept.
                string s = item.Trim().Replace("：", ":");
                if (s != "" && !list.Contains(s))
                {
                    list.Add(s);
                }
            }
            return string.Join(split_str1, list.ToArray());
        }

        /// <summary>
        /// 颜色只保留名称：去掉每项中颜色图（split_str2 之后）和快速录入的“-》”之后的部分
        /// </summary>
        public static string handleYanseStr(string yanse)
        {
            List<string> list = new List<string>();
            foreach (string item in splitSpecial(yanse, split_str1, true))
            {
                // Field 0 is the colour name. Example: "红色-》R" followed by split_str2 and an image
                // gives "红色".
                string name = splitSpecial(item, split_str2, false)[0];
                int i = name.IndexOf("-》");
                list.Add(i >= 0 ? name.Substring(0, i) : name);
            }
            return string.Join(split_str1, list.ToArray());
        }

        /// <summary>
        /// 颜色（名称 split_str2 颜色图，项间 split_str1）-> 颜色名与颜色图；50 的小图地址换成 350
        /// </summary>
        public static Dictionary<string, string> Get_skuDic(string yanse)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            foreach (string item in splitSpecial(yanse, split_str1, true))
            {
                string[] arr = splitSpecial(item, split_str2, false);
                // Items without an image are skipped, and for a repeated name the first image
                // wins.
                if (arr.Length > 1 && arr[1] != "" && !dic.ContainsKey(arr[0]))
                {
                    dic.Add(arr[0], arr[1].Replace("_50x50.jpg", "_350x350.jpg"));
                }
            }
            return dic;
        }

        /// <summary>
        /// 颜色中的颜色图列表
        /// </summary>
        public static List<string> Get_skuTu(string yanse)
        {
            return Get_skuDic(yanse).Values.ToList();
        }

        /// <summary>
        /// SKU 总库存：各项第 7 个字段（下标 6）之和
        /// </summary>
        public static string Get_totalKuCun(string sku)
        {
            double total = 0;
            foreach (string item in splitSpecial(sku, split_str1, true))
            {
                string[] arr = splitSpecial(item, split_str2, false);
                double n;
                // Items with fewer than 7 fields, or a field 6 that isn't a number, add nothing.
                // Example: field-6 values "3" and "4" give "7".
                if (arr.Length > 6 && double.TryParse(arr[6], out n))
                {
                    total += n;
                }
            }
            return total.ToString();
        }

        /// <summary>
        /// 标题中所有长度为 len 的连续片段（用于按关键字匹配分类）
        /// </summary>
        public static List<string> Get_list_GuanJian(string title, int len)
        {
            List<string> list = new List<string>();
            // A null title gives an empty list. Example: "abcd" with len 2 gives "ab", "bc", "cd".
            for (int i = 0; i + len <= (title ?? "").Length; i++)
            {
                list.Add(title.Substring(i, len));
            }
            return list;
        }

        /// <summary>
        /// 截取 start 与 end 之间的文字并加前后缀；type 1 取第 index 个，否则全部用 split_str1 连接
        /// </summary>
        public static string GetZhongjianStr(string str, string start, string end, string qianzhui, string houzhui, int type, int index)
        {
            List<string> list = new List<string>();
            int pos = 0;
            while (true)
            {
                int startPos = str.IndexOf(start, pos);
                if (startPos < 0)
                {
                    break;
                }
                startPos += start.Length;
                // The end marker is searched only after the start marker, and the next search
                // begins after that end marker, so pairs never overlap.
                int endPos = str.IndexOf(end, startPos);
                if (endPos < 0)
                {
                    break;
                }
                list.Add(qianzhui + str.Substring(startPos, endPos - startPos) + houzhui);
                pos = endPos + end.Length;
            }
            if (type == 1)
            {
                // Example: "<a>1</a><a>2</a>" with start "<a>" and end "</a>", type 1 and index 1
                // gives "2"; an index past the matches gives "".
                return index < list.Count ? list[index] : "";
            }
            return string.Join(split_str1, list.ToArray());
        }
        #endregion

        #region 网址
        /// <summary>
        /// 检查商品网址：-1 为空，2 不是网址，0 取不到商品（不支持的网站或缺少商品 id），
        /// BuZhiChi 此版本不支持该平台，否则返回整理后的网址
        /// </summary>
        public static string Get_ItemUrl(string url)
        {
            url = (url ?? "").Trim();
            if (url == "")
            {
                return "-1";
            }
            if (!url.StartsWith("http://") && !url.StartsWith("https://"))
            {
                return "2";
            }
            string host = new Uri(url).Host;
            // The id must follow ?id= or &id= and be all digits; otherwise id is "".
            string id = Regex.Match(url, "[?&]id=(\\d+)").Groups[1].Value;
            if (host == "item.taobao.com" || host == "h5.m.taobao.com")
            {
                // Example: a link on h5.m.taobao.com with "?spm=1&id=123" becomes the
                // item.taobao.com item.htm link with id=123, dropping the other query parts.
                return id == "" ? "0" : "https://item.taobao.com/item.htm?id=" + id;
            }
            if (host == "detail.tmall.com" || host == "detail.m.tmall.com")
            {
                return id == "" ? "0" : "https://detail.tmall.com/item.htm?id=" + id;
            }
            if (host == "item.jd.com" || host == "item.jd.hk" || host == "detail.tmall.hk" || host.EndsWith("1688.com"))
            {
                // These hosts keep their path and query; only the scheme is forced to https.
                return "https://" + url.Substring(url.IndexOf("://") + 3);
            }
            string[] others = { "shop.mogujie.com", "meilishuo.com", "2tong.cn", "k3.cn", "juyi5.cn", "bao66.cn", "xingfujie.cn", "www.go2.cn", "2mm.cn", "sooxie.com", "mmgg.com", "hznzcn.com", "juanpi.com", "suning.com", "wbssfs.com", "zhe800.com", "3e3e.cn", "mobile.yangkeduo.com" };
            foreach (string site in others)
            {
                // Matched anywhere in the URL text, not only in the host; the first site in the
                // list that matches decides.
                if (url.Contains(site))
                {
                    // 这些平台在 softtype 为 1 的版本中不支持（bao66、wbssfs 与拼多多除外）
                    if (GlobalParams.softtype == "1" && site != "bao66.cn" && site != "wbssfs.com" && site != "mobile.yangkeduo.com")
                    {
                        return "BuZhiChi";
                    }
                    return url;
                }
            }
            // An http(s) link to any other site returns "0".
            return "0";
        }

        /// <summary>
        /// 是否网络地址（http、https 或 // 开头），否则为本地文件
        /// </summary>
        public static bool JudgeIsUri(string url)
        {
            // "//" links have no scheme; DownloadImg adds "https:" to them.
            return url.StartsWith("http://") || url.StartsWith("https://") || url.StartsWith("//");
        }
        #endregion

        #region 界面
        /// <summary>
        /// 后台线程里改控件、弹提示：交给窗体的界面线程执行（Mono 不会自动转到界面线程），窗体已关闭时不再执行
        /// </summary>
        public static void JieMian(Control form, MethodInvoker m)
        {
            if (form.IsHandleCreated)
            {
                // Invoke waits until m has run on the UI thread, so the caller sees its effects
                // when Invoke returns. A form whose handle isn't created yet also skips m.
                form.Invoke(m);
            }
        }

        /// <summary>
        /// 清空容器中的文本框和勾选框
        /// </summary>
        public static void ClearCntrValue(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is TextBox)
                {
                    c.Text = "";
                }
                else if (c is CheckBox)
                {
                    ((CheckBox)c).Checked = false;
                }
                else
                {
                    // Any other control, such as a panel or group box, is searched recursively. A
                    // RadioButton isn't a CheckBox, so it is left unchanged.
                    ClearCntrValue(c);
                }
            }
        }

        /// <summary>
        /// 文本框只允许输入数字和退格
        /// </summary>
        public static void txtInputNum(KeyPressEventArgs e, TextBox tb)
        {
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != (char)Keys.Back)
            {
                // Keys.Back cast to char is the backspace character; any other non-digit key press
                // is discarded.
                e.Handled = true;
            }
        }

        /// <summary>
        /// 当前版本不能使用此功能的提示
        /// </summary>
        public static void TiShiShengTu_Show()
        {
            MessageBox.Show("当前版本不支持此功能，请升级到高级版！\r\n" + GlobalParams.KeFu_QQ, "提示");
        }

        /// <summary>
        /// 当前版本不支持该平台的提示
        /// </summary>
        public static void TiShiShengji_Show()
        {
            MessageBox.Show("当前版本不支持该平台的采集，请升级到高级版！\r\n" + GlobalParams.KeFu_QQ, "提示");
        }

        /// <summary>
        /// 用系统默认浏览器打开网址（注册表中 http 的打开命令，与开通页面的做法相同）
        /// </summary>
        public static void Open_Moren_url(string url)
        {
            // Reads the command line registered for opening http links and starts its program with
            // url as the argument.
            RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"http\shell\open\command\");
            string s = key.GetValue("").ToString();
            Process.Start(s.Substring(0, s.Length - 8), url);
        }

        /// <summary>
        /// 预览已发布的商品
        /// </summary>
        public static void Goods_yulan(string id, string dbName)
        {
            // Both preview and edit depend on Get_FabuItemId; "" means the goods row is not
            // published.
            string itemid = Get_FabuItemId(id, dbName);
            if (itemid == "")
            {
                MessageBox.Show("该商品还没有发布成功，不能预览！");
                return;
            }
            Open_Moren_url("https://weidian.com/item.html?itemID=" + itemid);
        }

        /// <summary>
        /// 在微店后台编辑已发布的商品
        /// </summary>
        public static void HouTai_edit(string id, string dbName)
        {
            string itemid = Get_FabuItemId(id, dbName);
            if (itemid == "")
            {
                MessageBox.Show("该商品还没有发布成功，不能编辑！");
                return;
            }
            Open_Moren_url("https://d.weidian.com/index/#/item/edit?itemID=" + itemid);
        }

        /// <summary>
        /// 已发布商品在店铺中的 id，未发布时为 ""
        /// </summary>
        static string Get_FabuItemId(string id, string dbName)
        {
            DataTable dt = SQLiteHelper.QueryData("select issue_state,issue_result from goods where id=@id", dbName, new SQLiteParameter("@id", id));
            // issue_state "1" marks a published row; only then does issue_result hold the shop's
            // item id.
            if (dt.Rows.Count == 0 || dt.Rows[0]["issue_state"].ToString() != "1")
            {
                return "";
            }
            return dt.Rows[0]["issue_result"].ToString();
        }

        /// <summary>
        /// 打开店铺授权窗口
        /// </summary>
        public static void OpenShouQuan()
        {
            ShouQuan fm = new ShouQuan();
            fm.StartPosition = FormStartPosition.CenterScreen;
            // Modal, and Bing_str stays "", so after a success no delegate is called; the code is
            // only saved and GlobalParams.state is set.
            fm.ShowDialog();
        }

        /// <summary>
        /// 清空程序自己的浏览器存储（wkeStorage 文件夹，见 CreatDirectory.loadCreatDir）里上一个店铺的登录信息；设置不变
        /// </summary>
        public static void DelCookie()
        {
            // Relative to the current working directory, not the exe's folder. The folder is
            // deleted with all contents, then recreated empty.
            string wkeStorage = Path.Combine(Directory.GetCurrentDirectory(), "wkeStorage");
            if (Directory.Exists(wkeStorage))
            {
                Directory.Delete(wkeStorage, true);
            }
            Directory.CreateDirectory(wkeStorage);
        }
        #endregion

        #region 数据库
        static SQLiteParameter[] Dp_Params(Dp_Model dp)
        {
            return new SQLiteParameter[] {
                new SQLiteParameter("@Dp_id", dp.Dp_id), new SQLiteParameter("@Dp_no", dp.Dp_no),
                new SQLiteParameter("@ShouQuan_state", dp.ShouQuan_state), new SQLiteParameter("@ShouQuanGuoqi_time", dp.ShouQuanGuoqi_time),
                new SQLiteParameter("@save_time", dp.save_time), new SQLiteParameter("@access_token", dp.access_token),
                new SQLiteParameter("@expire", dp.expire), new SQLiteParameter("@code", dp.code),
                new SQLiteParameter("@refresh_token", dp.refresh_token) };
        }

        /// <summary>
        /// 新增已授权店铺
        /// </summary>
        public static void Ins_Dp(Dp_Model dp)
        {
            SQLiteHelper.CUDData("insert into Dp_Info(Dp_id,Dp_no,ShouQuan_state,ShouQuanGuoqi_time,save_time,access_token,expire,code,refresh_token) values(@Dp_id,@Dp_no,@ShouQuan_state,@ShouQuanGuoqi_time,@save_time,@access_token,@expire,@code,@refresh_token)", GetValue("Dp_DbName"), Dp_Params(dp));
        }

        /// <summary>
        /// 按店铺 id 更新授权信息
        /// </summary>
        public static void Update_Dp(Dp_Model dp)
        {
            // Every row with this Dp_id is updated; if there is none, nothing changes.
            SQLiteHelper.CUDData("update Dp_Info set Dp_no=@Dp_no,ShouQuan_state=@ShouQuan_state,ShouQuanGuoqi_time=@ShouQuanGuoqi_time,save_time=@save_time,access_token=@access_token,expire=@expire,code=@code,refresh_token=@refresh_token where Dp_id=@Dp_id", GetValue("Dp_DbName"), Dp_Params(dp));
        }

        /// <summary>
        /// 商品入库，返回新商品的 id
        /// </summary>
        public static int Ins_Goods(GoodsInfoModel model, string dbName)
        {
            List<string> names = new List<string>();
            List<SQLiteParameter> ps = new List<SQLiteParameter>();
            // The columns come from every public property of GoodsInfoModel, so goods needs a
            // column of the same name for each one. Adding a property without a column breaks the
            // insert.
            foreach (PropertyInfo p in typeof(GoodsInfoModel).GetProperties())
            {
                names.Add(p.Name);
                // Null property values are stored as "".
                ps.Add(new SQLiteParameter("@" + p.Name, p.GetValue(model, null) ?? ""));
            }
            // Example: properties title and price give "insert into goods(title,price)
            // values(@title,@price)".
            string sql = "insert into goods(" + string.Join(",", names.ToArray()) + ") values(@" + string.Join(",@", names.ToArray()) + ")";
            return SQLiteHelper.InsertData(sql, dbName, ps.ToArray());
        }

        /// <summary>
        /// 商品是否已发布成功
        /// </summary>
        public static bool judgeFabuState(string id, string dbName)
        {
            DataTable dt = SQLiteHelper.QueryData("select issue_state from goods where id=@id", dbName, new SQLiteParameter("@id", id));
            // A missing row counts as not published.
            return dt.Rows.Count > 0 && dt.Rows[0]["issue_state"].ToString() == "1";
        }
        #endregion

        #region 微店接口
        /// <summary>
        /// 调用微店开放接口；access_token 无效时刷新一次再调用
        /// </summary>
        static string WeiDian_Api(string method, string param)
        {
            string res = "";
            // At most two posts. The token is read from settings on each pass, so the second pass
            // uses whatever refreshAccess_token left there.
            for (int i = 0; i < 2; i++)
            {
                // Form field param carries the business JSON; public carries method, token,
                // version and format.
                string body = "param=" + param + "&public={\"method\":\"" + method + "\",\"access_token\":\"" + GetValue("access_token") + "\",\"version\":\"1.0\",\"format\":\"json\"}";
                res = HttpHelper.HttpPost("https://api.vdian.com/api", body);
                if (!res.Contains("access_token无效"))
                {
                    break;
                }
                // A second invalid-token reply also triggers a refresh before that reply is
                // returned.
                authorize.authorize.refreshAccess_token();
            }
            return res;
        }

        /// <summary>
        /// 商品上架（opt 1）或下架（opt 2）
        /// </summary>
        public static string WeiDidian_ShangXiaJia(string itemid, string opt)
        {
            // opt is sent as given: "1" puts the item on sale and "2" takes it off.
            return WeiDian_Api("weidian.item.onSale", "{\"itemid\":\"" + itemid + "\",\"opt\":\"" + opt + "\"}");
        }

        /// <summary>
        /// 删除店铺商品
        /// </summary>
        public static string WeiDidian_Del_Goods(string itemid)
        {
            return WeiDian_Api("vdian.item.delete", "{\"itemid\":\"" + itemid + "\"}");
        }

        /// <summary>
        /// 设置商品的店铺分类
        /// </summary>
        public static string WeiDidian_SheZhiFenLei(string itemid, string cateid)
        {
            // Sends one item id and one category id, each wrapped in a JSON array.
            return WeiDian_Api("vdian.item.cate.set", "{\"item_ids\":[\"" + itemid + "\"],\"cate_ids\":[\"" + cateid + "\"]}");
        }
        #endregion

        #region 图片上传
        /// <summary>
        /// 下载网络图片
        /// </summary>
        public static byte[] DownloadImg(string url)
        {
            if (url.StartsWith("//"))
            {
                url = "https:" + url;
            }
            using (WebClient wc = new WebClient())
            {
                // Download errors are thrown to the caller; nothing is caught here.
                return wc.DownloadData(url);
            }
        }

        /// <summary>
        /// 图片重新保存为 JPEG
        /// </summary>
        static byte[] ToJpeg(byte[] data)
        {
            // Image.FromStream needs its stream open for as long as the image is used, so input is
            // disposed after img. Data that GDI+ cannot decode throws.
            using (MemoryStream input = new MemoryStream(data))
            using (Image img = Image.FromStream(input))
            using (MemoryStream output = new MemoryStream())
            {
                img.Save(output, ImageFormat.Jpeg);
                return output.ToArray();
            }
        }

        /// <summary>
        /// 上传图片到微店图片空间（multipart 字段 media），返回接口的 JSON
        /// </summary>
        static string UpLoad_WeiDian(byte[] data, string imgName)
        {
            // The token goes in the query string and the bytes go in the multipart field "media",
            // under imgName.
            return new CyviRo.BaseToolsCls().UpLoadFile("https://api.vdian.com/media/upload?access_token=" + GetValue("access_token"), "media", imgName, data, false);
        }

        /// <summary>
        /// 网络图片上传到微店；type 1 为快速上传（原图直接上传），否则先转为 JPEG
        /// </summary>
        public static string UpLoadPicture_Uri_Caijian_WeiDian(string url, string imgName, int type)
        {
            byte[] data = DownloadImg(url);
            return UpLoad_WeiDian(type == 1 ? data : ToJpeg(data), imgName);
        }

        /// <summary>
        /// webp 图片（已换成 jpg 地址）转为 JPEG 后上传到微店
        /// </summary>
        public static string UpLoadPicture_Webp(string url, string imgName, int type)
        {
            // type is not used; the picture is always re-encoded as JPEG.
            return UpLoad_WeiDian(ToJpeg(DownloadImg(url)), imgName);
        }

        /// <summary>
        /// 本地图片上传到微店
        /// </summary>
        public static string UpLoadPicture_WeiDian(string path, int type)
        {
            // type is not used; the file's bytes are sent unchanged, named after the file.
            return UpLoad_WeiDian(File.ReadAllBytes(path), Path.GetFileName(path));
        }

        /// <summary>
        /// 网络图片下载到临时文件后上传到淘宝图片空间；type 1 为快速上传（原图），否则先转为 JPEG
        /// </summary>
        public static string UpLoadPicture_Uri_Caijian(string url, string imgName, int type)
        {
            byte[] data = DownloadImg(url);
            // The temp file is named imgName, so a file with the same name is overwritten; it is
            // not deleted here.
            string path = Path.Combine(Path.GetTempPath(), imgName);
            File.WriteAllBytes(path, type == 1 ? data : ToJpeg(data));
            return Program.taobao.UpLoadPicture(path);
        }
        #endregion

        #region 设备码
        /// <summary>
        /// CPU 序列号；没有 WMI 时（Mono）读本机的 machine-id
        /// </summary>
        public static string Get_CPUID()
        {
            try
            {
                using (ManagementClass mc = new ManagementClass("Win32_Processor"))
                {
                    foreach (ManagementObject mo in mc.GetInstances())
                    {
                        // Returns the first processor's id. No instances, a null value or no WMI
                        // all fall through to machine-id.
                        return mo.Properties["ProcessorId"].Value.ToString();
                    }
                }
            }
            catch (Exception)
            {
            }
            // "" when there is no WMI and no machine-id file.
            return File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : "";
        }

        /// <summary>
        /// 硬盘序列号；没有 WMI 时（Mono）为空
        /// </summary>
        public static string GetHardDiskID()
        {
            try
            {
                using (ManagementClass mc = new ManagementClass("Win32_PhysicalMedia"))
                {
                    foreach (ManagementObject mo in mc.GetInstances())
                    {
                        // The first physical medium's serial, trimmed.
                        return mo.Properties["SerialNumber"].Value.ToString().Trim();
                    }
                }
            }
            catch (Exception)
            {
            }
            return "";
        }

        /// <summary>
        /// 磁盘总大小（MB）；没有该盘符时（Mono）取根目录所在的盘
        /// </summary>
        public static long GetHardDiskSpace(string drive)
        {
            try
            {
                // Integer division. Example: 500107862016 bytes gives 476940 MB.
                return new DriveInfo(drive).TotalSize / 1024 / 1024;
            }
            catch (Exception)
            {
                // An invalid drive name such as "C" on a non-Windows system throws, so the root's
                // disk is measured instead.
                return new DriveInfo("/").TotalSize / 1024 / 1024;
            }
        }
        #endregion
    }
}
