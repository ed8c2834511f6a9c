// 替身服务（stand-in）的淘宝图片空间部分：代替 stream-upload.taobao.com 的图片上传（multipart 字段 file）。
// 上传的图片存在内存里，在返回的 img.alicdn.com/imgextra/i1/<fileId>/<fileName> 地址上取回。
using System.Text.Json.Nodes;

static class Taobao
{
    static readonly Dictionary<string, byte[]> images = new();
    static int nextId = 1;

    public static async Task Upload(HttpContext ctx)
    {
        IFormFile file = ctx.Request.HasFormContentType ? (await ctx.Request.ReadFormAsync()).Files["file"] : null;
        if (file == null)
        {
            await Util.Json(ctx, new JsonObject { ["success"] = false, ["message"] = "没有上传文件" });
            return;
        }
        using var ms = new MemoryStream();
        await file.CopyToAsync(ms);
        string fileId;
        lock (images)
        {
            fileId = (nextId++).ToString();
            images[fileId] = ms.ToArray();
        }
        // 成员顺序要紧：程序按位置取 [0]（object），并在 url":" 与 ", 之间截取地址
        await Util.Json(ctx, new JsonObject
        {
            ["object"] = new JsonObject
            {
                ["url"] = "https://img.alicdn.com/imgextra/i1/" + fileId + "/" + file.FileName,
                ["fileName"] = file.FileName,
                ["fileId"] = fileId
            },
            ["success"] = true
        });
    }

    /// <summary>取回上传过的图片；不是上传过的地址交给购物网站部分</summary>
    public static async Task<bool> Image(HttpContext ctx, string host, string path)
    {
        string[] parts = path.Split('/');
        byte[] b = null;
        if (host == "img.alicdn.com" && parts.Length == 5 && parts[1] == "imgextra" && parts[2] == "i1")
        {
            lock (images) images.TryGetValue(parts[3], out b);
        }
        if (b == null) return false;
        ctx.Response.ContentType = "image/jpeg";
        await ctx.Response.Body.WriteAsync(b);
        return true;
    }
}
