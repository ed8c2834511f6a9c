// 替身服务（stand-in）：本机测试和运行时代替微店开放平台、授权（licence）站点和各购物网站。
// 由 stubs/start.sh 启动，监听 127.0.0.1:443（HTTPS）和 127.0.0.1:80（HTTP），按主机名分派请求。
// 本文件：启动、分派、授权站点部分（总是拒绝）和几个公用小方法。
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

var builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var cert = X509Certificate2.CreateFromPemFile(
    Environment.GetEnvironmentVariable("STANDIN_CERT") ?? "../.certs/server.crt",
    Environment.GetEnvironmentVariable("STANDIN_KEY") ?? "../.certs/server.key");
builder.WebHost.ConfigureKestrel(k =>
{
    k.Listen(IPAddress.Loopback, 80);
    k.Listen(IPAddress.Loopback, 443, l => l.UseHttps(cert));
});
var app = builder.Build();
WeiDian.Load(Environment.GetEnvironmentVariable("STANDIN_DATA") ?? "../data.json");
Sites.Dir = Environment.GetEnvironmentVariable("STANDIN_SITES") ?? "../../tests/data/sites";

app.Run(async ctx =>
{
    string host = ctx.Request.Host.Host.ToLowerInvariant();
    string path = ctx.Request.Path.Value ?? "/";
    if (path == "/licence/check" || path == "/licence/bind")
    {
        // 授权站点：开通查询和绑定一律拒绝
        await Util.Json(ctx, new JsonObject
        {
            ["state"] = "0",
            ["msg"] = path == "/licence/check" ? "本机尚未开通本软件，请联系客服开通" : "绑定失败：授权服务器拒绝绑定"
        });
    }
    else if (host == "oauth.open.weidian.com") await WeiDian.OAuth(ctx, path);
    else if (host == "api.vdian.com") await WeiDian.Api(ctx, path);
    else if (host == "vap.gw.weidian.com") await WeiDian.CategoryCentre(ctx, path);
    else if (host == "api.open.chuchujie.com") await WeiDian.OldCategory(ctx, path);
    else if (host == "stream-upload.taobao.com") await Taobao.Upload(ctx);
    else if (!await WeiDian.Pages(ctx, host, path) && !await Taobao.Image(ctx, host, path)) await Sites.Serve(ctx, host);
});
app.Run();

static class Util
{
    public static async Task Json(HttpContext ctx, JsonNode node)
    {
        ctx.Response.ContentType = "application/json; charset=utf-8";
        await ctx.Response.WriteAsync(node.ToJsonString(new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
    }

    public static async Task Html(HttpContext ctx, string body, int code = 200)
    {
        ctx.Response.StatusCode = code;
        ctx.Response.ContentType = "text/html; charset=utf-8";
        await ctx.Response.WriteAsync("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>替身</title></head><body>" + body + "</body></html>");
    }

    /// <summary>原样的 query（不含 ?），百分号转义已还原；'+' 保持不变</summary>
    public static string Query(HttpContext ctx)
    {
        string q = ctx.Request.QueryString.Value ?? "";
        return Uri.UnescapeDataString(q.TrimStart('?'));
    }

    /// <summary>从 a=b&amp;c=d 形式的文本中取一个值（值已还原，不做 '+' 转换）</summary>
    public static string Field(string text, string name)
    {
        foreach (string part in text.Split('&'))
        {
            if (part.StartsWith(name + "=")) return part.Substring(name.Length + 1);
        }
        return null;
    }
}
