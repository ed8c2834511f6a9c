namespace WeiDian.Model.WeiDian
{
    /// <summary>
    /// Category/getAttr 的返回（分类属性）
    /// </summary>
    public class getAttrModel
    {
    }
}
