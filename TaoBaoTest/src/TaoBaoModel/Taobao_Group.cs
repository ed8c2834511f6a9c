/*
 * Plain data classes describing a form layout: a UIGroup titles a list of UIControl field
 * descriptions, and a UIControl can nest further UIControls both directly through Items and under
 * each Option, forming a tree. Color and SKU settings hang off UIControl as ColorGroup/ColorDef
 * and SkuSetting lists. Most string fields start as "" and lists start empty, so readers can
 * iterate and compare without null checks.
 */
using System;
using System.Collections.Generic;


namespace TaoBaoModel
{
    public class UIGroup
    {
        public string Title = "";

        public List<UIControl> Controls = new List<UIControl>();
    }
    public class UIControl
    {
        public string ID = "";
        public string ComID = "";
        public string Title = "";
        public string Type = "";
        public string Required = "";
        public int MaxLength = 0;
        public string Unit = "";
        public List<Option> Options = new List<Option>();
        public string dataType = "";
        public string Maximum = "";
        public string Minimum = "";
        public int precision = 0;
        public bool Disable = false;
        public List<UIControl> Items = new List<UIControl>();
        public bool IsKeyProp = false;
        public List<Info> Info = new List<Info>();
        public List<ColorGroup> ColorGroups = new List<ColorGroup>();
        public List<SkuSetting> Sku_Headers = new List<SkuSetting>();
        public List<SkuSetting> Sku_Inputs = new List<SkuSetting>();
    }

    public class Info
    {
        public string Type = "";
        public string Width = "";
        public string Text = "";
        public string Pos = "";
    }

    public class ColorGroup
    {
        public string GroupId = "";
        public string Text = "";
        /// <summary>
        /// FrmColorSelet draws a group whose RGB contains "#" as a solid color, and one beginning
        /// with "//" as an image loaded after prefixing "http:".
        /// </summary>
        public string RGB = "";
        public List<ColorDef> Colors = new List<ColorDef>();
    }

    public class ColorDef
    {
        public string Text = "";
        public string RGB = ""; 
        public string Value = "";
    }


    public class Option
    {
        /// <summary>
        /// Value and Text have no initializer, so unlike the other model strings they start as
        /// null.
        /// </summary>
        public string Value;
        public string Text;
        public List<UIControl> Items = new List<UIControl>();
    }

    public class SkuSetting
    {
        public string Id = "";
        public string Text = "";
        public bool Required = false;
        public string dataType = "";
        public bool BatchSetting = false;
        public string CurrValue = "";
        public string CheckValue = "";
    }
}
