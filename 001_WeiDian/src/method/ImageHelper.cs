using System;
using System.Collections.Generic;

namespace WeiDian.method
{
    /// <summary>
    /// 图片下载与长图分割；取图片长宽沿用 FilterImage.GetPhotoInfo
    /// </summary>
    public class ImageHelper : FilterImage
    {
        public static List<string> SplitLongImg(string imgUrl, string fileName, string title, bool guolv, string imgSetPx, string savePath)
        {
            throw new NotImplementedException();
        }

        public static void downloadSingleImg(string imgUrl, string savePath, string fileName)
        {
            throw new NotImplementedException();
        }

        public static void downloadSingleImg(string imgUrl, string savePath, string fileName, int width, int height)
        {
            throw new NotImplementedException();
        }
    }
}
