namespace CyviRo.Model.Suning
{
    /// <summary>
    /// 苏宁页面解析的模型命名空间；suningTools 按文本截取价格与属性，目前不需要模型类
    /// </summary>
    internal static class SuningModel
    {
    }
}
