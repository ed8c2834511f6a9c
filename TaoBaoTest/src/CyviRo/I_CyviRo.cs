/*
 * Contract each platform parser implements: fetch a page, parse an item page or item ID into a
 * key/value dictionary, and load top-level or child categories.
 */
using System.Collections.Generic;
using System.Text;

namespace CyviRo
{
    /// <summary>
    /// 各平台解析类的公共接口，PTCommonTools 按网址选出实现类后通过它取页面和解析商品
    /// </summary>
    public interface I_CyviRo
    {
        string OpenUrl(string url, string Method, string postData, bool useCookie, Dictionary<string, string> Heards, Encoding encodeing);

        /// <summary>
        /// The three int switches mean whatever each implementation decides; TaobaoTools reads none
        /// of them.
        /// </summary>
        Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic);

        Dictionary<string, string> Get_ItemInfoByGoodID(string GoodID);

        Model.Category_List Get_Category();

        Model.Category_List Get_Category(string cateID);
    }
}
