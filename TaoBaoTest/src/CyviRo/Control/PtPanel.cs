using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CyviRo.Control
{
    /// <summary>
    /// 支持子控件动态处理，如显示隐藏，再由这一子控件打开附加子panel
    /// </summary>
    public class PtPanel : Panel
    {
        /// <summary>
        /// 控件ID
        /// </summary>
        public string ID = "";
        /// <summary>
        /// 控件标题
        /// </summary>
        public string Title = "";
        /// <summary>
        /// 控件的值
        /// </summary>
        public string Value = "";
        /// <summary>
        /// 值的显示文本
        /// </summary>
        public string VText = "";
        /// <summary>
        /// 控件类型
        /// </summary>
        public string Type = "";
        /// <summary>
        /// 提交时使用的字符串
        /// </summary>
        public string SubmitStr = "";
        /// <summary>
        /// 是否强制填写
        /// </summary>
        public bool Required = false;
        /// <summary>
        /// 触发的子控件
        /// </summary>
        public List<PtPanel> SubPtPanel = new List<PtPanel>();

        /// <summary>
        /// 值改变后的触发事件
        /// </summary>
        public event System.EventHandler ValueChanged;

        /// <summary>
        /// 主动触发，一般在内部逻辑中自动使用
        /// </summary>
        public void RefreshValue()
        {
            // Raises ValueChanged with this panel as sender, and does nothing when no handler is
            // attached. Value is a plain field, so assigning it raises nothing until this is
            // called.
            if (ValueChanged != null)
                ValueChanged(this, new EventArgs());
        }

        /// <summary>
        /// 子控件改变后的触发事件
        /// </summary>
        public event System.EventHandler SubPanelChanged;

        /// <summary>
        /// 主动触发，一般在内部逻辑中自动使用
        /// </summary>
        public void RefreshSubPanel()
        {
            // Same for SubPanelChanged. SubPtPanel is a plain list with no change notification of
            // its own.
            if (SubPanelChanged != null)
                SubPanelChanged(this, new EventArgs());
        }
    }
}
