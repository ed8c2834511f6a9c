using System;
using System.Collections.Generic;
using CyviRo.Model;
using TaoBaoModel;

namespace CyviRo
{
    /// <summary>
    /// 淘宝商品页解析（item.taobao.com），与 TianMaoTools 解析天猫页面的方式相同
    /// </summary>
    public class TaobaoTools : BaseToolsCls, I_CyviRo
    {
        public Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            throw new NotImplementedException();
        }

        public Dictionary<string, string> Get_ItemInfoByGoodID(string GoodID)
        {
            throw new NotImplementedException();
        }

        public Category_List Get_Category()
        {
            throw new NotImplementedException();
        }

        public Category_List Get_Category(string cateID)
        {
            throw new NotImplementedException();
        }

        public List<UIControl> getExControls(string asyncJson)
        {
            throw new NotImplementedException();
        }

        public string UpLoadPicture(string url)
        {
            throw new NotImplementedException();
        }
    }
}
