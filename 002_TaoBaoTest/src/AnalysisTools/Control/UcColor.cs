using System;
using System.Drawing;
using System.Windows.Forms;

namespace AnalysisTools.Control
{
    /// <summary>
    /// 颜色选择行：勾选框、颜色按钮、颜色名与备注
    /// </summary>
    public class UcColor : UserControl
    {
        public string ColorText { get; set; }
        public Color SelectColor { get; set; }
        public string Value { get; set; }
        public bool Checked { get; set; }
        public bool IsCustom { get; set; }
        public event EventHandler ColorButtonClick;
        public event EventHandler CheckedChanged;
    }
}
