// 替身服务（stand-in）的购物网站部分：按 tests/data/sites/routes.txt 代替各购物网站的商品页、JSON 和图片。
// 每行一条：<不带协议的地址> <sites 目录下的文件> [content-type]；取是 主机+路径+?query 前缀的最长地址，
// 任何请求方法都行。文件用 UTF-8 保存，content-type 写了别的字符集（如 gbk）时转成那个字符集再发。
// 每次请求都重读 routes.txt，别人加页面不用重启。
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http.Features;

static class Sites
{
    public static string Dir;

    public static async Task Serve(HttpContext ctx, string host)
    {
        string raw = ctx.Features.Get<IHttpRequestFeature>().RawTarget;
        string[] addrs = { host + raw, host + Uri.UnescapeDataString(raw) };
        string routes = Path.Combine(Dir, "routes.txt");
        Match best = null;
        foreach (string line in File.Exists(routes) ? File.ReadAllLines(routes) : new string[0])
        {
            Match m = Regex.Match(line.Trim(), @"^([^#\s]\S*)\s+(\S+)(?:\s+(.+))?$");
            if (m.Success && addrs.Any(a => a.StartsWith(m.Groups[1].Value)) && (best == null || m.Groups[1].Length > best.Groups[1].Length))
                best = m;
        }
        string file = best == null ? null : Path.Combine(Dir, best.Groups[2].Value);
        if (file == null || !File.Exists(file))
        {
            await Util.Html(ctx, "<p>替身：没有这个地址的页面 " + System.Net.WebUtility.HtmlEncode(host + raw) + "</p>", 404);
            return;
        }
        string type = best.Groups[3].Success ? best.Groups[3].Value : Path.GetExtension(file).ToLowerInvariant() switch
        {
            ".html" or ".htm" => "text/html; charset=utf-8",
            ".json" => "application/json; charset=utf-8",
            ".js" => "application/javascript; charset=utf-8",
            ".txt" => "text/plain; charset=utf-8",
            ".jpg" or ".jpeg" => "image/jpeg",
            ".png" => "image/png",
            ".gif" => "image/gif",
            ".webp" => "image/webp",
            _ => "application/octet-stream"
        };
        byte[] body = File.ReadAllBytes(file);
        Match cs = Regex.Match(type, @"charset=([\w-]+)", RegexOptions.IgnoreCase);
        if (cs.Success && !cs.Groups[1].Value.Equals("utf-8", StringComparison.OrdinalIgnoreCase))
        {
            body = Encoding.GetEncoding(cs.Groups[1].Value).GetBytes(File.ReadAllText(file, Encoding.UTF8));
        }
        ctx.Response.ContentType = type;
        await ctx.Response.Body.WriteAsync(body);
    }
}
