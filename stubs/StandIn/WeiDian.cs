// 替身服务（stand-in）的微店部分：代替微店开放平台的 OAuth 授权、开放接口（店铺分类、商品增删改查）、
// 图片上传与图片地址、类目中心、旧分类接口（chuchujie）和后台/商品页面。数据都在内存里，
// 店铺、店铺分类和两棵类目树来自 stubs/data.json；重启后令牌和商品都会丢失。
using System.Globalization;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

static class WeiDian
{
    class Item
    {
        public string Shop;
        public JsonObject Data;
    }

    static readonly object lk = new object();
    static JsonObject data;
    static readonly Dictionary<string, string> codes = new(), tokens = new(), refreshTokens = new();
    static readonly List<Item> items = new();
    static readonly Dictionary<string, byte[]> images = new();
    static int nextItemId = 3000001;

    public static void Load(string file)
    {
        data = JsonNode.Parse(File.ReadAllText(file), null, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip }).AsObject();
    }

    static JsonObject Shop(string id) => data["shops"].AsArray().Select(s => s.AsObject()).FirstOrDefault(s => S(s["shop_id"]) == id);

    static string NewId() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();

    static string S(JsonNode n) => n?.ToString();

    static JsonObject Reply(JsonNode result, int code, string reason) => new JsonObject
    {
        ["result"] = result,
        ["status"] = new JsonObject { ["status_code"] = code, ["status_reason"] = reason }
    };

    static JsonObject Refuse(string reason) => Reply(null, 10002, reason);

    #region OAuth
    public static async Task OAuth(HttpContext ctx, string path)
    {
        IFormCollection form = ctx.Request.HasFormContentType ? await ctx.Request.ReadFormAsync() : null;
        string F(string name) => form != null && form.ContainsKey(name) ? form[name].ToString() : ctx.Request.Query[name].ToString();

        if (path == "/oauth2/authorize")
        {
            string shopId = Util.Field(Util.Query(ctx), "shop_id");
            if (shopId == null)
            {
                string self = WebUtility.HtmlEncode(path + ctx.Request.QueryString.Value);
                string links = string.Join("", data["shops"].AsArray().Select(s =>
                    "<li><a href=\"" + self + "&amp;shop_id=" + S(s["shop_id"]) + "\">" + WebUtility.HtmlEncode(S(s["shop_name"])) + "</a></li>"));
                await Util.Html(ctx, "<h3>微店授权（替身）：请选择要授权的店铺</h3><ul>" + links + "</ul>");
                return;
            }
            JsonObject shop = Shop(shopId);
            if (shop == null)
            {
                await Util.Html(ctx, "<p>店铺不存在</p>", 404);
                return;
            }
            string code = NewId();
            lock (lk) codes[code] = shopId;
            // The code is shown on the page instead of being sent to the client's redirect_uri,
            // which is how an OAuth 2.0 authorization endpoint returns it. Only shop_id is read;
            // client_id and redirect_uri are ignored.
            await Util.Html(ctx, "<h3>" + WebUtility.HtmlEncode(S(shop["shop_name"])) + " 已同意授权</h3><p>授权码：<span id=\"code\">" + code + "</span></p>");
        }
        else if (path == "/oauth2/access_token" || path == "/oauth2/refresh_token")
        {
            bool refresh = path == "/oauth2/refresh_token";
            string shopId;
            // Neither the code nor the refresh token is removed once used, so both stay valid and
            // can be exchanged again. Under OAuth 2.0 an authorization code may be used only once.
            lock (lk) (refresh ? refreshTokens : codes).TryGetValue(F(refresh ? "refresh_token" : "code"), out shopId);
            if (shopId == null)
            {
                await Util.Json(ctx, refresh ? Reply(null, 10002, "refresh_token无效或已过期") : Reply(null, 10001, "code无效"));
                return;
            }
            string access = NewId(), refreshToken = NewId();
            lock (lk)
            {
                // Tokens here never expire, although the reply says expire_in 7200. A real access
                // token stops working once expire_in runs out.
                tokens[access] = shopId;
                refreshTokens[refreshToken] = shopId;
            }
            await Util.Json(ctx, Reply(new JsonObject
            {
                ["access_token"] = access,
                ["expire_in"] = 7200,
                ["refresh_token"] = refreshToken,
                ["shop_name"] = S(Shop(shopId)["shop_name"]),
                ["openid"] = shopId
            }, 0, "success"));
        }
        else await Util.Html(ctx, "<p>没有这个地址</p>", 404);
    }
    #endregion

    #region 开放接口
    public static async Task Api(HttpContext ctx, string path)
    {
        if (path == "/media/upload")
        {
            await Upload(ctx);
            return;
        }
        if (path != "/api")
        {
            await Util.Html(ctx, "<p>没有这个地址</p>", 404);
            return;
        }
        // 程序发来的 param=<json>&public=<json> 没有做 URL 编码：POST 读原始正文，GET 读还原后的 query
        string text = ctx.Request.Method == "POST" ? await new StreamReader(ctx.Request.Body, Encoding.UTF8).ReadToEndAsync() : Util.Query(ctx);
        string param = null, pub = null;
        if (text.StartsWith("param="))
        {
            int i = text.LastIndexOf("&public=");
            param = i < 0 ? text.Substring(6) : text.Substring(6, i - 6);
            pub = i < 0 ? null : text.Substring(i + 8);
        }
        else if (text.StartsWith("public="))
        {
            int i = text.IndexOf("&param=");
            pub = i < 0 ? text.Substring(7) : text.Substring(7, i - 7);
            param = i < 0 ? null : text.Substring(i + 7);
        }
        JsonObject pj = Parse(pub) as JsonObject;
        string shop = null;
        if (pj != null)
        {
            lock (lk) tokens.TryGetValue(S(pj["access_token"]) ?? "", out shop);
        }
        JsonObject reply;
        if (pj == null) reply = Reply(null, 10001, "public 参数缺失或格式错误");
        else if (shop == null) reply = Reply(null, 10013, "access_token无效");
        else if (!(Parse(param ?? "{}") is JsonObject p)) reply = Refuse("param 参数格式错误");
        else
        {
            lock (lk)
            {
                reply = S(pj["method"]) switch
                {
                    "weidian.cate.get.list" => Reply(data["shops"].AsArray().First(s => S(s["shop_id"]) == shop)["cates"].DeepClone(), 0, ""),
                    "vdian.item.list.get" => ItemList(shop, p),
                    "vdian.item.add" => ItemAdd(shop, p),
                    "weidian.item.onSale" => OnSale(shop, p),
                    "vdian.item.delete" => Delete(shop, p),
                    "vdian.item.cate.set" => CateSet(shop, p),
                    _ => Reply(null, 10004, "不支持的接口：" + S(pj["method"]))
                };
            }
        }
        await Util.Json(ctx, reply);
    }

    /// <summary>宽松地解析 JSON：没有值的键（"sku":,）当作 null，字符串里的换行等控制字符照收</summary>
    static JsonNode Parse(string s)
    {
        if (s == null) return null;
        StringBuilder sb = new StringBuilder();
        bool inStr = false, esc = false;
        for (int i = 0; i < s.Length; i++)
        {
            char c = s[i];
            if (inStr)
            {
                if (esc) esc = false;
                else if (c == '\\') esc = true;
                else if (c == '"') inStr = false;
                else if (c < ' ')
                {
                    sb.Append("\\u" + ((int)c).ToString("x4"));
                    continue;
                }
                sb.Append(c);
                continue;
            }
            sb.Append(c);
            if (c == '"') inStr = true;
            else if (c == ':')
            {
                int j = i + 1;
                while (j < s.Length && char.IsWhiteSpace(s[j])) j++;
                if (j == s.Length || s[j] == ',' || s[j] == '}') sb.Append("null");
            }
        }
        try { return JsonNode.Parse(sb.ToString()); }
        catch (JsonException) { return null; }
    }

    static Item Find(string shop, string itemid) => items.FirstOrDefault(x => x.Shop == shop && S(x.Data["itemid"]) == itemid);

    /// <summary>数组或逗号分隔的文本都当作一组 id</summary>
    static List<string> Ids(JsonNode n) => n is JsonArray a
        ? a.Select(S).Where(x => !string.IsNullOrEmpty(x)).ToList()
        : (S(n) ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList();

    /// <summary>程序把图片地址 UrlEncode 后放进 JSON，存的时候还原成普通地址</summary>
    static string Url(JsonNode n) => WebUtility.UrlDecode(S(n) ?? "");

    static JsonObject ItemList(string shop, JsonObject p)
    {
        int.TryParse(S(p["page_num"]) ?? "1", out int page);
        if (!int.TryParse(S(p["page_size"]), out int size) || size < 1) size = 30;
        string status = S(p["status"]);
        var list = items.Where(x => x.Shop == shop && (status == null || S(x.Data["status"]) == status)).Reverse().ToList();
        var pageItems = page < 1 ? new List<Item>() : list.Skip((page - 1) * size).Take(size).ToList();
        return Reply(new JsonObject
        {
            ["items"] = new JsonArray(pageItems.Select(x => x.Data.DeepClone()).ToArray()),
            ["total_num"] = list.Count
        }, 0, "");
    }

    /// <summary>商品发布被拒：result 里带空的 result 对象，程序读 item_id 得到空值后按状态码报发布失败</summary>
    static JsonObject AddRefuse(string reason) => Reply(new JsonObject { ["result"] = new JsonObject() }, 10002, reason);

    static JsonObject ItemAdd(string shop, JsonObject p)
    {
        string name = S(p["item_name"])?.Trim();
        if (string.IsNullOrEmpty(name)) return AddRefuse("商品名称不能为空");
        if (!decimal.TryParse(S(p["price"]), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal price) || price <= 0)
            return AddRefuse("商品价格不能为空，且必须大于0");
        decimal stock = 0;
        if (p["stock"] != null && !decimal.TryParse(S(p["stock"]), NumberStyles.Number, CultureInfo.InvariantCulture, out stock))
            return AddRefuse("商品库存必须是数字");
        var imgs = (p["bigImgs"] as JsonArray ?? new JsonArray()).Select(Url).Where(x => x != "").ToList();
        if (imgs.Count == 0) return AddRefuse("商品图片不能为空");
        var skus = new JsonArray();
        int n = 0;
        foreach (JsonNode s in p["sku"] as JsonArray ?? new JsonArray())
        {
            n++;
            skus.Add(new JsonObject
            {
                ["id"] = nextItemId + "-" + n,
                ["title"] = s?["title"]?.DeepClone(),
                ["price"] = s?["price"]?.DeepClone(),
                ["stock"] = s?["stock"]?.DeepClone(),
                ["img"] = Url(s?["img"])
            });
        }
        var details = new JsonArray();
        foreach (JsonNode d in p["item_detail_list"] as JsonArray ?? new JsonArray())
        {
            var o = new JsonObject { ["type"] = d?["type"]?.DeepClone(), ["text"] = d?["text"]?.DeepClone() };
            if (d?["url"] != null) o["url"] = Url(d["url"]);
            details.Add(o);
        }
        string id = (nextItemId++).ToString();
        items.Add(new Item
        {
            Shop = shop,
            Data = new JsonObject
            {
                ["itemid"] = id,
                ["item_name"] = name,
                ["price"] = price.ToString("0.00", CultureInfo.InvariantCulture),
                ["stock"] = (int)stock,
                ["status"] = S(p["status"]) == "2" ? "2" : "1",
                ["imgs"] = new JsonArray(imgs.Select(x => (JsonNode)x).ToArray()),
                ["titles"] = p["titles"]?.DeepClone(),
                ["merchant_code"] = S(p["merchant_code"]),
                ["item_comment"] = S(p["item_comment"]),
                ["cate_id"] = S(p["cate_id"]),
                ["cates"] = new JsonArray(),
                ["skus"] = skus,
                ["item_detail_list"] = details,
                ["free_delivery"] = S(p["free_delivery"]),
                ["remote_free_delivery"] = S(p["remote_free_delivery"]),
                ["add_time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
            }
        });
        return Reply(new JsonObject { ["result"] = new JsonObject { ["item_id"] = id } }, 0, "");
    }

    static JsonObject OnSale(string shop, JsonObject p)
    {
        Item it = Find(shop, S(p["itemid"]));
        if (it == null) return Refuse("商品不存在");
        string opt = S(p["opt"]);
        if (opt != "1" && opt != "2") return Refuse("opt 只能是 1（上架）或 2（下架）");
        it.Data["status"] = opt;
        return Reply(true, 0, "");
    }

    static JsonObject Delete(string shop, JsonObject p)
    {
        Item it = Find(shop, S(p["itemid"]));
        if (it == null) return Refuse("商品不存在");
        items.Remove(it);
        return Reply(true, 0, "");
    }

    static JsonObject CateSet(string shop, JsonObject p)
    {
        var found = Ids(p["item_ids"]).Select(id => Find(shop, id)).ToList();
        JsonArray shopCates = data["shops"].AsArray().First(s => S(s["shop_id"]) == shop)["cates"].AsArray();
        var cates = Ids(p["cate_ids"]).Select(id => shopCates.FirstOrDefault(c => S(c["cate_id"]) == id)).ToList();
        if (found.Count == 0 || found.Contains(null)) return Refuse("商品不存在");
        if (cates.Count == 0 || cates.Contains(null)) return Refuse("店铺分类不存在");
        foreach (Item it in found)
        {
            it.Data["cates"] = new JsonArray(cates.Select(c => (JsonNode)new JsonObject { ["cate_id"] = S(c["cate_id"]), ["cate_name"] = S(c["cate_name"]) }).ToArray());
        }
        return Reply(true, 0, "");
    }
    #endregion

    #region 图片上传与图片地址
    static async Task Upload(HttpContext ctx)
    {
        string shop;
        lock (lk) tokens.TryGetValue(ctx.Request.Query["access_token"].ToString(), out shop);
        IFormFile file = shop != null && ctx.Request.HasFormContentType ? (await ctx.Request.ReadFormAsync()).Files["media"] : null;
        byte[] bytes = null;
        if (file != null)
        {
            using var ms = new MemoryStream();
            await file.CopyToAsync(ms);
            bytes = ms.ToArray();
        }
        if (shop == null) await Util.Json(ctx, Reply(null, 10013, "access_token无效"));
        else if (file == null) await Util.Json(ctx, Refuse("没有收到图片（media）"));
        else if (ImageType(bytes) == null) await Util.Json(ctx, Refuse("图片格式不支持"));
        else
        {
            string name = NewId();
            lock (lk) images[name] = bytes;
            await Util.Json(ctx, Reply("https://si.geilicdn.com/" + name + ".jpg", 0, "success"));
        }
    }

    static string ImageType(byte[] b)
    {
        string head = Encoding.ASCII.GetString(b, 0, Math.Min(b.Length, 12));
        if (b.Length > 3 && b[0] == 0xFF && b[1] == 0xD8) return "image/jpeg";
        if (head.StartsWith("\u0089PNG")) return "image/png";
        if (head.StartsWith("GIF8")) return "image/gif";
        if (head.StartsWith("RIFF") && head.EndsWith("WEBP")) return "image/webp";
        if (head.StartsWith("BM")) return "image/bmp";
        return null;
    }

    /// <summary>si.geilicdn.com 上传过的图片、d.weidian.com 后台页和 weidian.com 商品页；不认识的地址交给购物网站部分</summary>
    public static async Task<bool> Pages(HttpContext ctx, string host, string path)
    {
        if (host == "si.geilicdn.com")
        {
            byte[] b;
            lock (lk) images.TryGetValue(Path.GetFileNameWithoutExtension(path), out b);
            if (b == null) return false;
            ctx.Response.ContentType = ImageType(b);
            await ctx.Response.Body.WriteAsync(b);
            return true;
        }
        if (host != "weidian.com" && host != "d.weidian.com") return false;
        string q = Util.Query(ctx);
        string id = Util.Field(q, "itemID") ?? Util.Field(q, "itemid");
        JsonObject d;
        lock (lk) d = items.FirstOrDefault(x => S(x.Data["itemid"]) == id)?.Data.DeepClone().AsObject();
        string body = host == "d.weidian.com" ? "<h3>微店商家后台（替身页面）</h3>" : "<h3>微店（替身页面）</h3>";
        if (d != null)
        {
            body += "<p>" + WebUtility.HtmlEncode(S(d["item_name"])) + " ￥" + S(d["price"]) + " 库存 " + S(d["stock"]) + (S(d["status"]) == "1" ? " 出售中" : " 已下架") + "</p>"
                + string.Join("", d["imgs"].AsArray().Select(x => "<img src=\"" + WebUtility.HtmlEncode(S(x)) + "\" width=\"200\">"));
        }
        else if (id != null) body += "<p>商品不存在</p>";
        await Util.Html(ctx, body, d == null && id != null ? 404 : 200);
        return true;
    }
    #endregion

    #region 类目
    /// <summary>在类目树里按 id 找节点</summary>
    static JsonObject Node(JsonArray tree, string key, string id)
    {
        foreach (JsonObject n in tree ?? new JsonArray())
        {
            if (S(n[key]) == id) return n;
            JsonObject c = Node(n["children"] as JsonArray, key, id);
            if (c != null) return c;
        }
        return null;
    }

    static JsonArray Children(JsonObject n) => n["children"] as JsonArray ?? new JsonArray();

    /// <summary>类目中心：getindustry 给出各行业和二级类目，getchild 给出一个类目和它的下级</summary>
    public static async Task CategoryCentre(HttpContext ctx, string path)
    {
        JsonArray tree = data["industry"].AsArray();
        JsonNode result;
        if (path == "/categorycenter-web/category/getindustry/1.0")
        {
            result = new JsonArray(tree.Select(top => (JsonNode)new JsonObject
            {
                ["id"] = S(top["id"]),
                ["name"] = S(top["name"]),
                ["childList"] = new JsonArray(Children(top.AsObject()).Select(c => (JsonNode)new JsonObject
                {
                    ["id"] = S(c["id"]),
                    ["name"] = S(c["name"]),
                    ["childIdList"] = Children(c.AsObject()).Count == 0 ? null : new JsonArray(Children(c.AsObject()).Select(x => (JsonNode)S(x["id"])).ToArray()),
                    ["path"] = new JsonArray(new JsonObject { ["id"] = S(c["id"]), ["name"] = S(c["name"]) })
                }).ToArray())
            }).ToArray());
        }
        else if (path == "/categorycenter-web/category/getchild/1.0")
        {
            JsonObject req = Parse(Util.Field(Util.Query(ctx), "request")) as JsonObject;
            JsonObject n = Node(tree, "id", S(req?["categoryId"]));
            result = new JsonObject
            {
                ["current"] = n == null ? null : new JsonObject { ["id"] = S(n["id"]), ["name"] = S(n["name"]) },
                ["childList"] = new JsonArray(n == null ? new JsonNode[0] : Children(n).Select(c => (JsonNode)new JsonObject
                {
                    ["id"] = S(c["id"]),
                    ["name"] = S(c["name"]),
                    ["hasChild"] = Children(c.AsObject()).Count > 0
                }).ToArray())
            };
        }
        else
        {
            await Util.Html(ctx, "<p>没有这个地址</p>", 404);
            return;
        }
        await Util.Json(ctx, new JsonObject { ["status"] = new JsonObject { ["code"] = 0, ["message"] = "OK" }, ["result"] = result });
    }

    /// <summary>旧分类接口：Category/get 给出 cat_id 的下级（0 为顶级），Category/getAttr 给出分类属性</summary>
    public static async Task OldCategory(HttpContext ctx, string path)
    {
        JsonArray tree = data["chuchujie"].AsArray();
        string catId = Util.Field(Util.Query(ctx), "cat_id") ?? "";
        JsonObject n = catId == "0" || catId == "" ? new JsonObject { ["cat_id"] = "0", ["children"] = tree.DeepClone() } : Node(tree, "cat_id", catId);
        JsonNode result;
        if (path == "/index.php/Api/Category/get")
        {
            result = n == null ? null : new JsonObject
            {
                ["cat_id"] = S(n["cat_id"]),
                ["child"] = new JsonArray(Children(n).Select(c => (JsonNode)new JsonObject
                {
                    ["cat_id"] = S(c["cat_id"]),
                    ["cat_name"] = S(c["cat_name"]),
                    ["is_have_child"] = Children(c.AsObject()).Count > 0 ? 1 : 0
                }).ToArray())
            };
        }
        else if (path == "/index.php/Api/Category/getAttr")
        {
            result = n == null ? null : (n["attrs"] ?? new JsonArray()).DeepClone();
        }
        else
        {
            await Util.Html(ctx, "<p>没有这个地址</p>", 404);
            return;
        }
        await Util.Json(ctx, new JsonObject { ["code"] = n == null ? 1 : 0, ["msg"] = n == null ? "分类不存在" : "success", ["data"] = result });
    }
    #endregion
}
