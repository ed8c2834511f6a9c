/*
 * Drops image URLs whose picture is smaller than a pixel threshold in width or height. filterImage
 * downloads each image through GetPhotoInfo to read its size, and GetPhotoLocalInfo reads the size
 * of a file on disk instead. Both readers swallow every exception and leave the sizes as they were
 * passed in, so an image that cannot be fetched or decoded counts as 0x0 and is removed.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using System.Windows;
using System.Drawing;

namespace WeiDian.method
{
    /// <summary>
    /// 图片筛选
    /// </summary>
    public class FilterImage
    {
        /// <summary>
        /// Removes entries from the caller's list in place and returns that same list; an empty
        /// list or empty threshold returns it untouched.
        /// </summary>
        public static List<string> filterImage(List<string> imageUrlList, string ImgSetPxStr) {
            if (imageUrlList.Count > 0 && !string.IsNullOrEmpty(ImgSetPxStr))
            {
                for (int i = 0; i < imageUrlList.Count; i++)
                {
                    int iWidth = 0;
                    int iHeight = 0;
                    GetPhotoInfo(imageUrlList[i].ToString(), ref iWidth, ref iHeight);
                    // The threshold is parsed on every pass, so a non-numeric string throws here.
                    // Example: threshold "800" and an image of 1000x600, where 600 < 800, so the
                    // URL is removed.
                    if (iWidth < int.Parse(ImgSetPxStr) || iHeight < int.Parse(ImgSetPxStr))
                    {
                        imageUrlList.RemoveAt(i);
                        // Stepping back makes the next pass check the element that shifted into
                        // slot i after the removal.
                        i--;
                    }

                }
                return imageUrlList;
            }
            else
            {
                return imageUrlList;
            }
        }
        /// <summary>
        /// 获取图片长宽
        /// </summary>
        public static void GetPhotoInfo(string aPhotoUrl, ref int iWidth, ref int iHeight)
        {
            try
            {
                Uri URL = new Uri(aPhotoUrl);
                HttpWebRequest Myrq = (HttpWebRequest)WebRequest.Create(URL);
                Myrq.Method = "GET";
                // A 200 ms timeout; a slow server raises an exception that is swallowed, so the
                // image is treated as 0x0.
                Myrq.Timeout = 200;
                using (HttpWebResponse myrp = (HttpWebResponse)Myrq.GetResponse())
                using (Stream str = myrp.GetResponseStream())
                using (System.Drawing.Image myimage = Image.FromStream(str))
                {
                    iWidth = myimage.Width;
                    iHeight = myimage.Height;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 获取图片长宽
        /// </summary>
        public static void GetPhotoLocalInfo(string PhotoLocalUrl, ref int iWidth, ref int iHeight)
        {
            try
            {

                // Bitmap keeps the file open until disposed; the using block releases it once the
                // size is read.
                using (Bitmap bMap = new Bitmap(PhotoLocalUrl))
                {
                    iWidth = bMap.Size.Width;
                    iHeight = bMap.Size.Height;
                }

            }
            catch (Exception)
            {
            }
        }
    }
}
