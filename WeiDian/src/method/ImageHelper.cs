/*
 * Loads an image from a local path or a download and saves it as JPEG, either whole, resized, or
 * cut into horizontal strips. Every public method reads through LoadImg, writes through SaveJpg,
 * and disposes the loaded image before returning.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace WeiDian.method
{
    /// <summary>
    /// 图片下载与长图分割；取图片长宽沿用 FilterImage.GetPhotoInfo
    /// </summary>
    public class ImageHelper : FilterImage
    {
        /// <summary>
        /// 读取网络或本地图片
        /// </summary>
        static Image LoadImg(string imgUrl)
        {
            if (!common.Helper.JudgeIsUri(imgUrl))
            {
                return Image.FromFile(imgUrl);
            }
            // The MemoryStream stays open because Image.FromStream needs its stream for the whole
            // lifetime of the image.
            return Image.FromStream(new MemoryStream(common.Helper.DownloadImg(imgUrl)));
        }

        /// <summary>
        /// 保存为 JPEG；路径里的 \ 换成本机的分隔符（GDI+ 直接按原样使用文件名）
        /// </summary>
        static void SaveJpg(Image img, string path)
        {
            // On Windows the replace changes nothing; elsewhere out\a_1.jpg becomes out/a_1.jpg.
            img.Save(path.Replace('\\', Path.DirectorySeparatorChar), ImageFormat.Jpeg);
        }

        /// <summary>
        /// 长图按 imgSetPx 的高度（未设置时按图宽）切成多张，保存为 savePath\fileName_序号.jpg；
        /// guolv 为 true 时丢弃高度不足一段的最后一张。返回保存的文件路径
        /// </summary>
        public static List<string> SplitLongImg(string imgUrl, string fileName, string title, bool guolv, string imgSetPx, string savePath)
        {
            List<string> list = new List<string>();
            using (Image img = LoadImg(imgUrl))
            {
                // Without imgSetPx the strip height equals the width, so the strips come out
                // square; a value that is not a number makes int.Parse throw.
                int step = string.IsNullOrEmpty(imgSetPx) ? img.Width : int.Parse(imgSetPx);
                int n = 1;
                // Example: an image 750 wide and 2000 high with no imgSetPx gives tops 0, 750 and
                // 1500 and heights 750, 750 and 500; guolv drops the 500 strip, leaving two files.
                for (int top = 0; top < img.Height; top += step)
                {
                    int h = Math.Min(step, img.Height - top);
                    if (guolv && h < step)
                    {
                        break;
                    }
                    using (Bitmap piece = new Bitmap(img.Width, h))
                    {
                        using (Graphics g = Graphics.FromImage(piece))
                        {
                            g.DrawImage(img, new Rectangle(0, 0, img.Width, h), new Rectangle(0, top, img.Width, h), GraphicsUnit.Pixel);
                        }
                        // Numbering starts at 1, and a backslash is always added after savePath.
                        string path = savePath + @"\" + fileName + "_" + n + ".jpg";
                        SaveJpg(piece, path);
                        list.Add(path);
                    }
                    n++;
                }
            }
            return list;
        }

        /// <summary>
        /// 下载一张图片保存为 savePath + fileName + ".jpg"
        /// </summary>
        public static void downloadSingleImg(string imgUrl, string savePath, string fileName)
        {
            using (Image img = LoadImg(imgUrl))
            {
                // No separator is added here, unlike in SplitLongImg, so savePath must end with
                // one.
                SaveJpg(img, savePath + fileName + ".jpg");
            }
        }

        /// <summary>
        /// 下载一张图片并缩放为 width x height 后保存
        /// </summary>
        public static void downloadSingleImg(string imgUrl, string savePath, string fileName, int width, int height)
        {
            using (Image img = LoadImg(imgUrl))
            using (Bitmap bmp = new Bitmap(img, width, height))
            {
                SaveJpg(bmp, savePath + fileName + ".jpg");
            }
        }
    }
}
