/*
 * Builds a product's field dictionary from a page's HTML. It starts from whatever CommonFind
 * returns and adds image, size, colour, attribute and SKU-map fields to that same dictionary. The
 * price for the SKU map is read back from CommonFind's 商品价格 entry, so CommonFind has to supply it.
 * Sizes and colours each come from one text that is split into a list. Each list is joined with
 * *M*-*FG2* for display and also passed, with that price, to GetSkuMapStr.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CyviRo;
using static CyviRo.BaseTools;
using CyviRo.Model;

namespace TaoBaoTest.CyviRo
{
    public class xingfujieTools : K3CommonTools, I_CyviRo
    {
        //获取商品信息
        public Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            Dictionary<string, string> GoodInfo = new Dictionary<string, string>();
            // The empty dictionary created above is replaced by CommonFind's result. Every Add
            // below must use a label CommonFind did not already add, or Dictionary.Add throws
            // ArgumentException.
            GoodInfo = CommonFind(GoodPageStr);
            List<string> GoodSize = new List<string>();//尺码
            List<string> GoodColors = new List<string>();//颜色
            List<string> GoodPicUrl = new List<string>();//sku图
            string cb = "";
            string cp = "";
            // The indexer throws KeyNotFoundException when CommonFind's result has no 商品价格 entry.
            // cb is never set and stays empty.
            cp = GoodInfo["商品价格"];
            string FindStr1 = "<!-- img list -->";
            string ToEndStr1 = "下载记录</a>";
            List<string> picM1 = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "", "", "");
            FindStr1 = "<a href=\"http://img03.";
            ToEndStr1 = "_750x750.jpg";
            if (picM1.Count > 0)
            {
                // The inner search only sees the image-list block. Its two extra string arguments
                // repeat the start and end markers.
                picM1 = str_FindStr(picM1[0], FindStr1, ToEndStr1, 0, false, false, false, "http://img03.", "_750x750.jpg", "", "");
            }
            else
            {
                picM1 = str_FindStr("", FindStr1, ToEndStr1, 0, false, false, false, "http://img03.", "_750x750.jpg", "", "");
            }
            string GoodPicUrl_M = "";
            foreach (string s in picM1)
            {
                if (GoodPicUrl_M != "")
                {
                    GoodPicUrl_M = GoodPicUrl_M + "*M*-*FG2*" + s;
                }
                else
                {
                    GoodPicUrl_M = s;
                }
            }
            GoodInfo.Add("商品主图", GoodPicUrl_M);
            FindStr1 = "id=\"productmemo\"";
            ToEndStr1 = "<!-- / 图片详情 -->";
            List<string> picD1 = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "", "", "");
            // Detail images use the same img03 start and _750x750.jpg end as the main images, but
            // only inside the productmemo block.
            FindStr1 = "http://img03.";
            ToEndStr1 = "_750x750.jpg";
            if (picD1.Count > 0)
            {
                picD1 = str_FindStr(picD1[0], FindStr1, ToEndStr1, 0, false, false, false, "http://img03.", "_750x750.jpg", "", "");
            }
            else
            {
                picD1 = str_FindStr("", FindStr1, ToEndStr1, 0, false, false, false, "http://img03.", "_750x750.jpg", "", "");
            }
            string GoodPicUrl_D = "";
            foreach (string s in picD1)
            {
                if (GoodPicUrl_D != "")
                {
                    GoodPicUrl_D = GoodPicUrl_D + "*M*-*FG2*" + s;
                }
                else
                {
                    GoodPicUrl_D = s;
                }
            }
            GoodInfo.Add("商品详情图", GoodPicUrl_D);
            FindStr1 = "<li>尺码信息：";
            ToEndStr1 = "</span>";
            List<string> dxian = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "</span>", "", "");
            FindStr1 = ">";
            ToEndStr1 = "</span>";
            if (dxian.Count > 0)
            {
                // Only element 0 of this result is used below, as the whole size text.
                dxian = str_FindStr(dxian[0], FindStr1, ToEndStr1, 0, false, false, false, "", "", "", "");
            }
            else
            {
                dxian = str_FindStr("", FindStr1, ToEndStr1, 0, false, false, false, "", "", "", "");
            }
            string cSize = "";
            if (dxian.Count > 0)
            {
                // Sizes come from one text split on ';', and empty entries are removed, for example
                // "S;M;" gives "S", "M".
                GoodSize = dxian[0].Replace("\n", "").Trim().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            }
            else
            {
                // Without a size text GoodSize becomes null rather than empty. 商品尺码 is then stored
                // as an empty string, and GetSkuMapStr receives null.
                GoodSize = null;
            }
            if (GoodSize != null && GoodSize.Count > 0)
            {
                for (int i = 0; i < GoodSize.Count; i++)
                {
                    if (cSize != "")
                    {
                        cSize = cSize + "*M*-*FG2*" + GoodSize[i];
                    }
                    else
                    {
                        cSize = GoodSize[i];
                    }
                }
            }
            GoodInfo.Add("商品尺码", cSize);
            FindStr1 = "颜色分类：<b>";
            ToEndStr1 = "</b>";
            List<string> yse = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 1, false, false, false, "", "", "", "");
            string cColor = "";
            if (yse.Count > 0)
            {
                // Newlines are removed, the text is trimmed, and each space becomes a separator:
                // 红色 蓝色 becomes 红色;蓝色, which splits into two entries.
                GoodColors = yse[0].Replace("\n", "").Trim().Replace(" ", ";").Split(';').ToList();
                // Consecutive spaces produce empty entries, which are dropped here, so 红  蓝 still
                // gives two colours.
                GoodColors = GoodColors.Where(s => !string.IsNullOrEmpty(s)).ToList();
            }
            else
            {
                // As with sizes, a missing colour block leaves GoodColors null and 商品颜色 empty.
                GoodColors = null;
            }
            if (GoodColors != null && GoodColors.Count > 0)
            {
                for (int i = 0; i < GoodColors.Count; i++)
                {
                    if (cColor != "")
                    {
                        cColor = cColor + "*M*-*FG2*" + GoodColors[i];
                    }
                    else
                    {
                        cColor = GoodColors[i];
                    }
                }
            }
            GoodInfo.Add("商品颜色", cColor);
            FindStr1 = "\"propshowbox";
            ToEndStr1 = "id=\"downl";
            // This search passes 0, unlike the other outer searches, but only its first block is
            // read below.
            List<string> properties = str_FindStr(GoodPageStr, FindStr1, ToEndStr1, 0, false, false, false, "", "", "", "");
            FindStr1 = "title=\"点击搜索：";
            // Each attribute runs from the 点击搜索： title text to the next colon and is trimmed
            // before joining.
            ToEndStr1 = ":";
            if (properties.Count > 0)
            {
                properties = str_FindStr(properties[0], FindStr1, ToEndStr1, 0, false, false, false, "", "", "", "");
            }
            else
            {
                properties = str_FindStr("", FindStr1, ToEndStr1, 0, false, false, false, "", "", "", "");
            }
            string properties1 = "";
            foreach (string s in properties)
            {
                if (properties1 != "")
                {
                    properties1 = properties1 + "*M*-*FG2*" + s.Trim();
                }
                else
                {
                    properties1 = s.Trim();
                }
            }
            GoodInfo.Add("商品属性", properties1);
            List<string> skuList = new List<string>();//存储生成的SKU映射码
            // GoodPicUrl and cb are both still empty here, so the map gets the sizes, the colours
            // and cp. GoodSize or GoodColors may be null at this point.
            skuList = GetSkuMapStr(GoodSize, GoodColors, GoodPicUrl, cp, cb);
            GoodInfo.Add("商品SKU图构造", String.Join("*M*-*FG2*", skuList.ToArray()));
            return GoodInfo;
        }

        public Category_List Get_Category()
        {
            throw new NotImplementedException();
        }

        public Category_List Get_Category(string cateID)
        {
            throw new NotImplementedException();
        }

        public Dictionary<string, string> Get_ItemInfoByGoodID(string GoodID)
        {
            throw new NotImplementedException();
        }
    }
}
