/*
 * Extracts product fields from a product page's HTML into a dictionary with Chinese key names.
 * Get_ItemInfo gives up after the title check when the page has no h1. Otherwise it reads, in
 * order, the price, main images, detail images, size and color span texts, and property names,
 * joining each list field with "*M*-*FG2*". The size and color lists and the page price, passed as
 * the current price, then go to GetSkuMapStr with an empty color-picture list and an empty minimum
 * price. Its results become the SKU map field.
 */
using CyviRo;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TaoBaoTest.CyviRo
{
    public class mmggTools : K3CommonTools, I_CyviRo
    {
        #region 下载图片 - 预留
        /// <summary>
        /// 下载图片 - 预留
        /// </summary>
        /// <param name="PicPath"></param>
        /// <param name="SavePath"></param>
        /// <returns></returns>
        public bool DownloadPicture(string PicPath, string SavePath)
        {
            throw new NotImplementedException();
        }
        #endregion
        #region 取商品品牌列表 - 预留
        /// <summary>
        /// 取商品品牌列表 - 预留
        /// </summary>
        /// <param name="CategoryID"></param>
        /// <returns></returns>
        public Dictionary<string, string> Get_Brands(string CategoryID)
        {
            throw new NotImplementedException();
        }
        #endregion
        #region 取商品分类数据 - 预留
        /// <summary>
        /// 取商品分类数据 - 预留
        /// </summary>
        /// <returns></returns>
        public global::CyviRo.Model.Category_List Get_Category()
        {
            throw new NotImplementedException();
        }
        #endregion
        #region 根据分类ID取商品类目 - 预留
        /// <summary>
        /// 根据分类ID取商品类目 - 预留
        /// </summary>
        /// <param name="cateID"></param>
        /// <returns></returns>
        public global::CyviRo.Model.Category_List Get_Category(string cateID)
        {
            throw new NotImplementedException();
        }
        #endregion
        #region 判断商品类型+取出有效内容 - 根据商品页面源码HTML取出需要的信息
        /// <summary>
        /// 判断商品类型+取出有效内容 - 根据商品页面源码HTML取出需要的信息
        /// </summary>
        /// <param name="GoodPageStr">商品页面</param>
        /// <param name="Sku0">是否包含SKU 0-否 1-需要</param>
        /// <param name="IsGoodId_Code">是否获取商品货号 0-否 1-是</param>
        /// <param name="IsColor_SkuPic">是否获取SKU图片 0-否 1-是</param>
        /// <returns></returns>
        public Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {

            // list_ColorPic and MinPrice are never filled in this method, so both reach
            // GetSkuMapStr empty.
            Dictionary<string, string> dicinfo = new Dictionary<string, string>();
            List<string> list_size = new List<string>();
            List<string> list_color = new List<string>();
            List<string> list_ColorPic = new List<string>();
            string CurrentPrice = "";
            string MinPrice = "";
            //截取商品标题
            string startStr = "<h1>";
            string endStr = "</h1>";
            List<string> findStr = BaseTools.str_FindStr(GoodPageStr, startStr, endStr, 1, false, false, false);
            if (findStr.Count > 0)
            {
                // The title is stored exactly as found, without trimming or newline removal.
                dicinfo.Add("商品标题", findStr[0]);
            }
            else
            {
                dicinfo.Add("商品价格存在", "0");
                // This early return leaves a dictionary with a single "0" flag entry. None of the
                // keys below exist for that page.
                return dicinfo;
            }
            //价格
            startStr = "\"mprice\">";
            endStr = "</span>";
            findStr = BaseTools.str_FindStr(GoodPageStr, startStr, endStr, 1, false, false, false);
            if (findStr.Count > 0)
            {
                CurrentPrice = findStr[0];
                dicinfo.Add("商品价格", CurrentPrice);
            }
            else
            {
                // A missing price adds a flag entry and parsing continues. CurrentPrice stays "",
                // so the SKU map is built with no price.
                dicinfo.Add("商品存在", "0");
            }
            //主图
            startStr = "class=\"box_input_img\"";
            endStr = "</ul>";
            // The main image block starts at the box_input_img element and ends at the next </ul>.
            findStr = BaseTools.str_FindStr(GoodPageStr, startStr, endStr, 1, false, false, false, "", "", "https:", "http:");
            startStr = "src=\"";
            endStr = "\"";
            if (findStr.Count > 0)
            {
                // Every src="..." value in that block becomes one main picture, whatever its file
                // form.
                findStr = BaseTools.str_FindStr(findStr[0], startStr, endStr, 0, false, false, false);
            }
            else
            {
                findStr = BaseTools.str_FindStr("", startStr, endStr, 0, false, false, false);
            }
            string goodpic = "";
            foreach (var item in findStr)
            {
                if (goodpic != "")
                {
                    goodpic = goodpic + "*M*-*FG2*" + item;
                }
                else
                {
                    goodpic = item;
                }
            }
            dicinfo.Add("商品主图", goodpic);
            //截取商品详情
            startStr = "\"prdouct_info prdouct_select";
            endStr = "down_info down_select";
            // The detail block lies between the product-info and download-info section markers.
            findStr = BaseTools.str_FindStr(GoodPageStr, startStr, endStr, 1, false, false, false, "", "", "https:", "http:");
            startStr = "data-url=\"";
            endStr = "\"";
            if (findStr.Count > 0)
            {
                // Each data-url attribute value in the block becomes one detail-picture entry,
                // kept in page order.
                findStr = BaseTools.str_FindStr(findStr[0], startStr, endStr, 0, false, false, false);
            }
            else
            {
                findStr = BaseTools.str_FindStr("", startStr, endStr, 0, false, false, false);
            }
            string desPic = "";
            foreach (var item in findStr)
            {
                if (desPic != "")
                {
                    desPic = desPic + "*M*-*FG2*" + item;
                }
                else
                {
                    desPic = item;
                }
            }
            dicinfo.Add("商品详情图", desPic);
            //截取size
            startStr = "尺码：</div>";
            endStr = "</div>";
            // The size block starts right after the "尺码：" label cell and ends at the next </div>.
            findStr = BaseTools.str_FindStr(GoodPageStr, startStr, endStr, 1, false, false, false);
            string sizeBlock = "";
            if (findStr.Count > 0)
            {
                // The raw size block is kept in sizeBlock but is not written to the result. The field
                // below is built from the span texts.
                sizeBlock = findStr[0];
            }
            startStr = "<span>";
            endStr = "</span>";
            if (findStr.Count > 0)
            {
                // Sizes are the texts of the <span> elements in that block. For example,
                // <span>S</span><span>M</span> gives "S*M*-*FG2*M".
                findStr = BaseTools.str_FindStr(findStr[0], startStr, endStr, 0, false, false, false);
            }
            else
            {
                findStr = BaseTools.str_FindStr("", startStr, endStr, 0, false, false, false);
            }
            // list_size refers to the same list object as findStr. findStr is only reassigned
            // after this, never modified, so list_size keeps the size values.
            list_size = findStr;
            string size = "";

            foreach (var item in findStr)
            {
                if (size != "")
                {
                    size = size + "*M*-*FG2*" + item;
                }
                else
                {
                    size = item;
                }
            }
            dicinfo.Add("商品尺码", size);

            //截取color
            startStr = "颜色分类：</div>";
            endStr = "</div>";
            // Colors are read the same way as sizes, from the span texts after the "颜色分类：" label
            // cell.
            findStr = BaseTools.str_FindStr(GoodPageStr, startStr, endStr, 1, false, false, false);
            startStr = "<span>";
            endStr = "</span>";
            if (findStr.Count > 0)
            {
                findStr = BaseTools.str_FindStr(findStr[0], startStr, endStr, 0, false, false, false);
            }
            else
            {
                findStr = BaseTools.str_FindStr("", startStr, endStr, 0, false, false, false);
            }
            // The same aliasing holds here: later searches assign new lists to findStr, so
            // list_color is left unchanged.
            list_color = findStr;
            string color = "";

            foreach (var item in findStr)
            {
                if (color != "")
                {
                    color = color + "*M*-*FG2*" + item;
                }
                else
                {
                    color = item;
                }
            }
            dicinfo.Add("商品颜色", color);
            //截取属性
            startStr = "\"propsul";
            endStr = "</div>";
            // The property block starts at the propsul list and ends at the first </div> after it.
            findStr = BaseTools.str_FindStr(GoodPageStr, startStr, endStr, 1, false, false, false, "", "", " ");
            startStr = "<li>";
            endStr = "</li>";
            if (findStr.Count > 0)
            {
                // Each <li> text is one property line, such as "面料：棉".
                findStr = BaseTools.str_FindStr(findStr[0], startStr, endStr, 0, false, false, false);
            }
            else
            {
                findStr = BaseTools.str_FindStr("", startStr, endStr, 0, false, false, false);
            }
            string pros = "";

            foreach (var item in findStr)
            {
                string[] strSplit = null;
                // The full-width colon is tried first. A later ASCII ':' split replaces it, so a
                // line with both kinds is cut at its first ASCII colon.
                if (item.Contains("："))
                {
                    strSplit = item.Split('：');
                }
                if (item.Contains(":"))
                {
                    strSplit = item.Split(':');
                }
                if (strSplit == null) continue;//没有冒号的项不要
                if (pros != "")
                {
                    // Only the part before the colon is kept, trimmed. "面料：棉" gives "面料".
                    pros = pros + "*M*-*FG2*" + strSplit[0].Trim();
                }
                else
                {
                    pros = strSplit[0].Trim();
                }
            }
            dicinfo.Add("商品属性", pros);
            List<string> ret = new List<string>();
            // GetSkuMapStr receives the span lists, the empty picture list, MinPrice "" and the
            // page price as CurrentPrice.
            ret = GetSkuMapStr(list_size, list_color, list_ColorPic, MinPrice, CurrentPrice);
            dicinfo.Add("商品SKU图构造", string.Join("*M*-*FG2*", ret.ToArray()));
            return dicinfo;
        }
        #endregion
        #region 根据商品ID取出有效内容 - 预留
        /// <summary>
        /// 根据商品ID取出有效内容 - 预留
        /// </summary>
        /// <param name="GoodID"></param>
        /// <returns></returns>
        public Dictionary<string, string> Get_ItemInfoByGoodID(string GoodID)
        {
            throw new NotImplementedException();
        }
        #endregion

        #region 登录 - 预留
        /// <summary>
        /// 登录 - 预留
        /// </summary>
        /// <param name="uName"></param>
        /// <param name="passwd"></param>
        /// <returns></returns>
        public string Login(string uName, string passwd)
        {
            throw new NotImplementedException();
        }
        #endregion


    }
}
