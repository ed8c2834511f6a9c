/*
 * Turns one listing page's tree of UIGroup/UIControl descriptors two ways: into WinForms PtPanel
 * controls (GetPropCtrl → GetPropCtrl2, placed by SmartAddControl) and into a comma-joined string
 * of JSON "id":value fragments (GetSubmitStr → GetSubmitStr2). Both walks start from SmartMatch, a
 * depth-first title search over Groups, and both look up each field's input by its title in a
 * caller-supplied dictionary. Event handlers wired in GetPropCtrl2 keep each panel's VText, Value
 * and SubmitStr in step with edits by reaching the panel through the sender's Parent. The Get*Def
 * methods map comma-separated texts onto options under the 宝贝规格 control, giving unmatched texts
 * negative custom values remembered per instance.
 */
using CyviRo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TaoBaoModel
{
    /// <summary>
    /// 淘宝页面数据类型
    /// </summary>
    [Serializable]
    public class PageDataCls
    {

        /// <summary>
        /// Seeds for custom option values: each unknown text gets "-" plus the pre-incremented
        /// counter, so the first custom colour is "-10001", the first custom size "-20001" and the
        /// first other option "-30001".
        /// </summary>
        private int ColorIndex = 10000;
        private int SizeIndex = 20000;
        private int OrderIndex = 30000;
        /// <summary>
        /// Map text → custom value so a repeated text reuses its earlier value within this
        /// instance, e.g. "Navy" requested twice gives "-10001" both times; SizeCusDic is used by
        /// both GetSku_SizeDef and GetSizeDef, so the two methods agree on custom size values.
        /// </summary>
        private Dictionary<string, string> ColorCusDic = new Dictionary<string, string>();
        private Dictionary<string, string> SizeCusDic = new Dictionary<string, string>();
        private Dictionary<string, string> OrderCusDic = new Dictionary<string, string>();
        /// <summary>
        /// 类目路径
        /// </summary>
        public string CatPath = "";
        /// <summary>
        /// 标题
        /// </summary>
        public string Title = "";
        /// <summary>
        /// 类目ID
        /// </summary>
        public string CateID = "";
        /// <summary>
        /// UI分组集合
        /// </summary>
        public List<UIGroup> Groups = new List<UIGroup>();


        #region 宝贝属性

        /// <summary>
        /// Places a control in the column with the smallest total height. Example: column heights
        /// [120, 60, 90] pick column 1, so Top = 70 and Left = Width*1 + 10. ColList must hold at
        /// least one column, or ColHeights[0] throws.
        /// </summary>
        private void SmartAddControl(Control ctrl,ref List<List<Control>> ColList)
        {
            // Column height is the sum of every control already recorded in it, sub panels
            // included, because they are added to the column below.
            int[] ColHeights = new int[ColList.Count];
            for (int i = 0; i < ColList.Count; i++)
            {
                foreach(Control con in ColList[i])
                {
                    ColHeights[i] += con.Height;
                }
            }
            int ColMinHeight = ColHeights[0];
            int ColNum = 0;
            // Strict < keeps the lowest-index column on ties, so columns of equal height fill from
            // left to right.
            for(int i = 1; i < ColHeights.Length; i++)
            {
                if (ColHeights[i] < ColMinHeight)
                {
                    ColMinHeight = ColHeights[i];
                    ColNum = i;
                }
            }
            ctrl.Top = ColMinHeight+10;
            // The column offset assumes every panel has the same width; ColNum is already below
            // ColList.Count, so the modulo leaves it unchanged.
            ctrl.Left = ctrl.Width * (ColNum % ColList.Count)+10;
            //查看是否存在子面板
            ColList[ColNum].Add(ctrl);
            // Sub panels are stacked directly under the parent with no gap and recorded in the
            // same column so later placements count their height; e.g. parent Top 10, Height 30,
            // subs of 30 and 100 get Tops 40 and 70.
            if (ctrl is CyviRo.Control.PtPanel)
            {
                CyviRo.Control.PtPanel pan = (CyviRo.Control.PtPanel)ctrl;
                int height = 0;
                foreach (CyviRo.Control.PtPanel ptp in pan.SubPtPanel)
                {
                    ptp.Left = ctrl.Left;
                    ptp.Top = ctrl.Top + ctrl.Height+height;
                    height += ptp.Height;
                    ColList[ColNum].Add(ptp); 
                }
            }
        }

        //获取其他选项
        public List<Option> GetOtherDef(string Defs)
        {
            // Commas split the input and empty entries are dropped, so "Red,,Blue" yields two
            // texts and an empty string yields an empty result.
            var infos = Defs.Split(",".ToArray(), StringSplitOptions.RemoveEmptyEntries);
            List<Option> Others = new List<Option>();
            // cgs[0] is the first control, in depth-first order, whose title contains 宝贝规格; an
            // empty match list makes cgs[0] throw.
            var cgs = SmartMatch("宝贝规格", true);
            foreach (var d in infos)
            {
                bool flag = false;
                // Only direct children of type sku_listbox are searched, by exact Text; the break
                // leaves only the option loop, so a text listed in two sku_listbox children is
                // added once per child.
                foreach (var c in cgs[0].Items)
                {
                    if (c.Type == "sku_listbox")
                    {
                        foreach (var o in c.Options)
                        {
                            if (o.Text == d)
                            {
                                flag = true;
                                Others.Add(o);
                                break;
                            }
                        }
                    }
                }
                if (flag == false)//如果在引用的类目中找不到
                {
                    Option op = new Option();
                    op.Text = d;
                    // An unmatched text becomes a new Option whose value comes from OrderCusDic,
                    // or from OrderIndex on first sight, e.g. first unknown "Gift" → "-30001".
                    if (OrderCusDic.ContainsKey(d))
                    {
                        op.Value = OrderCusDic[d];
                    }
                    else
                    {
                        op.Value = "-"+(++OrderIndex);
                        OrderCusDic.Add(d,op.Value);
                    }
                    Others.Add(op);
                }
            }
            return Others;
        }
        //获取scu尺码
        public List<Option> GetSku_SizeDef(string Size)
        {
            // Sizes sit one level deeper than other options: inside the sku_size children of frame
            // controls under the 宝贝规格 match.
            var infos = Size.Split(",".ToArray(), StringSplitOptions.RemoveEmptyEntries);
            List<Option> Others = new List<Option>();
            var cgs = SmartMatch("宝贝规格", true);
            foreach (var d in infos)
            {
                bool flag = false;
                foreach (var c in cgs[0].Items)
                {
                    //查找frame集合
                    if (c.Type == "frame")
                    {
                        foreach (var sc in c.Items)
                        {
                            //尺码
                            if (sc.Type == "sku_size")
                            {
                                foreach (var o in sc.Options)
                                {
                                    if (o.Text == d)
                                    {
                                        Others.Add(o);
                                        flag = true;
                                        break;
                                    }
                                }
                            }
                            // Once the text is matched, stop scanning this frame's children.
                            if (flag)
                                break;
                        }
                    }
                }
                if (flag == false)//如果在引用的类目中找不到
                {
                    Option op = new Option();
                    op.Text = d;
                    // Shares SizeCusDic and SizeIndex with GetSizeDef, so an unlisted size gets
                    // the same negative value from either method.
                    if (SizeCusDic.ContainsKey(d))
                    {
                        op.Value = SizeCusDic[d];
                    }
                    else
                    {
                        op.Value = "-" + (++SizeIndex);
                        SizeCusDic.Add(d, op.Value);
                    }
                    Others.Add(op);
                }
            }
            return Others;
        }

        /// <summary>
        /// 获得尺码定义
        /// </summary>
        /// <param name="Size"></param>
        /// <returns></returns>
        public Dictionary<string, UIControl> GetSizeDef(string Size)
        {
            // SizeList shrinks as sizes are matched, leaving only unmatched sizes for a
            // sku_custom_size control met later in the same walk.
            string[] Sizes = Size.Split(",".ToArray(), StringSplitOptions.RemoveEmptyEntries);
            List<string> SizeList = new List<string>(Sizes);
            // Keyed by control ID: sku_radio and size_template entries hold the model controls
            // themselves, while sku_size and sku_custom_size entries hold new UIControls carrying
            // only the chosen options.
            Dictionary<string, UIControl> Result = new Dictionary<string, UIControl>();
            List<UIControl> cgs = SmartMatch("宝贝规格", true);
            foreach (var c in cgs[0].Items)
            {
                //查找cgs集合
                if (c.Type == "frame")
                {
                    foreach (var sc in c.Items)
                    {
                        if (sc.Type == "sku_radio")
                        {
                            // Dictionary.Add throws on a repeated key, so each sku_radio ID may
                            // occur only once across the frames searched.
                            Result.Add(sc.ID, sc);
                        }
                        //尺码 
                        else if (sc.Type == "sku_size")
                        {
                            foreach (var o in sc.Options)
                            {
                                // Walking SizeList backwards keeps indices valid after Remove, and
                                // removal means each requested size is matched at most once.
                                for (int i = SizeList.Count - 1; i >= 0; i--)
                                {
                                    string d = SizeList[i];
                                    if (o.Text == d)
                                    {

                                        // On the first hit for this sku_size its entry is created,
                                        // then the options of the entry Keys.First() yields are
                                        // pruned to those whose Value occurs inside sc.ID; e.g. ID
                                        // "prop_123" with options valued "123" and "456" keeps
                                        // only "123".
                                        if (!Result.ContainsKey(sc.ID))
                                        {
                                            Result.Add(sc.ID, new UIControl());
                                            //删除不匹配的值
                                            for (int j = Result[Result.Keys.First()].Options.Count - 1; j >= 0; j--)
                                            {
                                                UIControl ucr = Result[Result.Keys.First()];
                                                if (sc.ID.IndexOf(ucr.Options[j].Value) == -1)
                                                {
                                                    Result[Result.Keys.First()].Options.RemoveAt(j);
                                                }
                                            }
                                        }
                                        Result[sc.ID].Options.Add(o);
                                        SizeList.Remove(d);
                                    }
                                }
                            }
                        }
                        //自定义尺码
                        else if (sc.Type == "sku_custom_size")
                        {
                            // Order matters: only sizes left unmatched by sku_size controls
                            // processed earlier get custom values here, e.g. requesting "S,XXL"
                            // where only "S" is listed yields one custom option "XXL" with
                            // "-20001" on first use.
                            if (!Result.ContainsKey(sc.ID))
                            {
                                Result.Add(sc.ID, new UIControl());
                            }
                            foreach (var d in SizeList)
                            {
                                Option op = new Option();
                                op.Text = d;
                                if (SizeCusDic.ContainsKey(d))
                                {
                                    op.Value = SizeCusDic[d];
                                }
                                else
                                {
                                    op.Value = "-" + (++SizeIndex);
                                    SizeCusDic.Add(d, op.Value);
                                }
                                Result[sc.ID].Options.Add(op);
                            }
                        }
                        else if (sc.Type == "size_template")
                        {
                            // Only the first size_template with a given ID is kept.
                            if (!Result.ContainsKey(sc.ID))
                            {
                                Result.Add(sc.ID, sc);
                            }
                        }
                    }
                }
            }
            return Result;
        }


        /// <summary>
        /// 获得颜色定义
        /// </summary>
        /// <param name="Colors"></param>
        /// <returns></returns>
        public List<ColorDef> GetColorDef(string Colors)
        {
            var infos = Colors.Split(",".ToArray(), StringSplitOptions.RemoveEmptyEntries);
            List<ColorDef> ColorTexts = new List<ColorDef>();
            var cgs = SmartMatch("宝贝规格", true);
            // Only the first sku_color_new among the direct children of the 宝贝规格 match is used;
            // without one, an empty list is returned even for non-empty input.
            UIControl color_ctrol = null;
            foreach (var c in cgs[0].Items)
            {
                //查找cgs集合
                if (c.Type == "sku_color_new")
                {
                    color_ctrol = c;
                    break;
                }
            }
            if (color_ctrol == null)
                return ColorTexts;
            if (cgs != null && cgs.Count > 0)
            {
                foreach (var d in infos)
                {
                    bool flag = false;
                    // Groups are searched in order and the first exact Text match wins; the flag
                    // stops the group loop too.
                    foreach (var g in color_ctrol.ColorGroups)
                    {
                        foreach (var cd in g.Colors)
                        {
                            if (cd.Text == d)
                            {
                                ColorTexts.Add(cd);
                                flag = true;
                                break;
                            }
                        }
                        if (flag)
                            break;
                    }
                    if (flag == false)//如果在引用的类目中找不到颜色
                    {
                        ColorDef cd = new ColorDef();
                        cd.Text = d;
                        // Unknown colours get values from ColorCusDic or ColorIndex, e.g. "Navy"
                        // first gives "-10001", later calls reuse it, and the next new colour gets
                        // "-10002".
                        if (ColorCusDic.ContainsKey(d))
                        {
                            cd.Value = ColorCusDic[d];
                        }
                        else
                        {
                            cd.Value = "-"+(++ColorIndex);
                            ColorCusDic.Add(cd.Text,cd.Value);
                        }
                        ColorTexts.Add(cd);
                    }
                }
            }
            return ColorTexts;
        }


        /// <summary>
        /// Builds the inside of a JSON object without braces, such as
        /// "prop_1":"abc","prop_2":{...}. It walks the direct children of uiCs[0]: leaves and
        /// frames are converted directly, any other container contributes its own children one
        /// level down, and deeper descendants are not visited. Empty fragments are skipped, so no
        /// stray commas appear.
        /// </summary>
        public string GetSubmitStr(List<UIControl> uiCs, Dictionary<string, string> PropertyDic)
        {
            string result = "";
            if (uiCs != null && uiCs.Count > 0)
            {
                foreach (UIControl uic in uiCs[0].Items)
                {
                    // This leaf-or-frame test matches the one in GetPropCtrl, so the submitted
                    // fields are the ones shown as panels; keep the two in step.
                    if (uic.Items.Count == 0 || uic.Type == "frame")
                    {

                        //寻找对应的值
                        string value = BaseTools.FindValue(uic.Title, PropertyDic);
                        string rs1 = GetSubmitStr2(uic, value, PropertyDic);
                        if (rs1 != "")
                        {
                            if (result == "")
                            {
                                result = rs1;
                            }
                            else
                            {
                                result = result + "," + rs1;
                            }
                        }
                    }
                    else
                    {
                        foreach (UIControl uic2 in uic.Items)
                        {
                            //寻找对应的值
                            string value = BaseTools.FindValue(uic2.Title, PropertyDic);
                            string rs1 = GetSubmitStr2(uic2, value, PropertyDic);
                            if (rs1 != "")
                            {
                                if (result == "")
                                {
                                    result = rs1;
                                }
                                else
                                {
                                    result = result + "," + rs1;
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Returns the "id":value fragment for one control, or "" when the field is to be left out.
        /// When a brand or a chosen option brings nested controls, their fragments come from
        /// recursive calls and are appended after a comma, so one call can return several
        /// fragments.
        /// </summary>
        protected string GetSubmitStr2(UIControl uic, string value, Dictionary<string, string> PropertyDic)
        {
            string result = "\"" + uic.ID + "\":";
            //填写就提交
            if (uic.Required.ToLower() != "true" && value == "")//如果不需要默认也不填写就不保存
            {
                return "";
            }
            else
            {

                switch (uic.Type)
                {
                    case "combobox":
                        {
                            //单独处理一下品牌
                            if (uic.ID == "prop_20000")
                            {
                                BaseToolsCls BaseTools1 = new BaseToolsCls();
                                string urlt = "https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&pid=20000&catId=" + CateID + "&module=query&q=" + value + "&mode=search";
                                string html = BaseTools1.OpenUrl(urlt, "get", "", true, null, System.Text.Encoding.GetEncoding("utf-8")).Replace("\r", "").Replace("\n", "").Replace(" ", "");
                                string pattern = "data\":[";
                                string pat_a = "]";
                                List<String> szContents = BaseTools.str_FindStr(html, pattern, pat_a, 0, true, false, false, "[", "]");
                                List<Object> brandList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Object>>(szContents[0]);
                                bool flag_brand = false;
                                foreach (Object obj in brandList)
                                {
                                    Dictionary<string, Object> dic = null;
                                    try
                                    {
                                        // Texts are compared with spaces removed on both sides; an
                                        // entry that fails to parse, or lacks a key read in this
                                        // block, is skipped by the catch.
                                        dic = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, Object>>(obj.ToString());
                                        if (dic["text"].ToString().Replace(" ", "") == value.Replace(" ", ""))
                                        {
                                            result = result + "{\"value\":\"" + dic["value"].ToString() + "\",\"text\":\"" + value + "\"}";
                                            //查看是否存在需要打开的,async内容
                                            if (dic.ContainsKey("async") && dic["async"] != null && dic["async"].ToString() != "{}")
                                            {
                                                TaobaoTools tbT = new TaobaoTools();
                                                List<UIControl> asyncList = tbT.getExControls(dic["async"].ToString());
                                                foreach (var asyncItem in asyncList)
                                                {
                                                    string str_value = BaseTools.FindValue(asyncItem.Title, PropertyDic);
                                                    string rs_asyn = GetSubmitStr2(asyncItem, str_value, PropertyDic);
                                                    if (rs_asyn != "")
                                                    {
                                                        if (result == "")
                                                        {
                                                            result = rs_asyn;
                                                        }
                                                        else
                                                        {
                                                            result = result + "," + rs_asyn;
                                                        }
                                                    }
                                                }

                                            }
                                            flag_brand = true;
                                            break;
                                        }
                                    }
                                    catch
                                    {
                                        continue;
                                    }
                                }
                                // No brand matched: fall back to the first static option, or, with
                                // none, send the text with value -1.
                                if (!flag_brand)
                                {
                                    if (uic.Options.Count > 0)
                                    {
                                        result = result + "{\"value\":\"" + uic.Options[0].Value + "\",\"text\":\"" + uic.Options[0].Text + "\"}";
                                    }
                                    else
                                    {
                                        result = result + "{\"value\":\"-1\",\"text\":\"" + value + "\"}";
                                    }
                                }
                            }
                            else
                            {
                                bool flag = false;
                                foreach (Option op in uic.Options)
                                {
                                    // Substring match: the first option whose Text contains value
                                    // wins, so "Cotton" picks "Cotton blend" if that is listed
                                    // before "Cotton"; an empty value, reachable only for required
                                    // fields, picks the first option.
                                    if (op.Text.IndexOf(value) >= 0 || value == "")
                                    {
                                        flag = true;
                                        result = result + "{\"value\":\"" + op.Value + "\",\"text\":\"" + op.Text + "\"}";
                                        //查看是否存在items，中存在明细，判断存在就一定要提交
                                        foreach (var opitem in op.Items)
                                        {
                                            string str_value = BaseTools.FindValue(opitem.Title, PropertyDic);
                                            string rs_asyn = GetSubmitStr2(opitem, str_value, PropertyDic);
                                            if (rs_asyn != "")
                                            {
                                                if (result == "")
                                                {
                                                    result = rs_asyn;
                                                }
                                                else
                                                {
                                                    result = result + "," + rs_asyn;
                                                }
                                            }
                                        }
                                        break;
                                    }
                                }
                                // Key props accept free text, so an unmatched value is sent as
                                // given with value -1 rather than replaced by the first option.
                                if (!flag && uic.IsKeyProp)
                                {
                                    //enum 类型,可以自主输入
                                    result = result + "{\"value\":\"-1\",\"text\":\"" + value + "\"}";
                                    flag = true;
                                }
                                if (!flag)
                                {
                                    if (uic.Options.Count > 0)
                                    {
                                        result = result + "{\"value\":\"" + uic.Options[0].Value + "\",\"text\":\"" + uic.Options[0].Text + "\"}";
                                    }
                                    else
                                    {
                                        result = result + "{\"value\":\"-1\",\"text\":\"" + value + "\"}";
                                    }
                                }
                            }
                             
                            break;
                        }
                    case "text":
                        {
                            // Plain text is placed between quotes as given; dateTimePicker and
                            // measureProps below do the same.
                            result = result + "\"" + value + "\"";
                            break;
                        }
                    case "pop_multiple":
                        {
                            // Each option is emitted at most once, in option order, if any
                            // comma-separated value occurs in its Text; e.g. value "A,B" over
                            // options "A1","B2","C" gives two objects for "A1" and "B2", and an
                            // empty value emits every option.
                            string[] values = value.Split(",".ToArray(), StringSplitOptions.RemoveEmptyEntries);
                            string rs = "";
                            foreach (Option op in uic.Options)
                            {
                                foreach (string v in values)
                                {
                                    if (op.Text.IndexOf(v) >= 0 || value == "")//爬虫用的
                                    {
                                        if (rs == "")
                                        {
                                            rs = rs + "{\"value\":\"" + op.Value + "\",\"remark\":\"\",\"text\":\"" + op.Text + "\"}";
                                        }
                                        else
                                        {
                                            rs = rs + ",{\"value\":\"" + op.Value + "\",\"remark\":\"\",\"text\":\"" + op.Text + "\"}";
                                        }
                                        break;
                                    }
                                }
                            }

                            result = result + "[" + rs + "]";
                            break;
                        }
                    case "checkbox_props":
                        {
                            // Same matching and output shape as pop_multiple.
                            string[] values = value.Split(",".ToArray(), StringSplitOptions.RemoveEmptyEntries);
                            string rs = "";
                            foreach (Option op in uic.Options)
                            {
                                foreach (string v in values)
                                {
                                    if (op.Text.IndexOf(v) >= 0 || value == "")//爬虫用的
                                    {
                                        if (rs == "")
                                        {
                                            rs = rs + "{\"value\":\"" + op.Value + "\",\"remark\":\"\",\"text\":\"" + op.Text + "\"}";
                                        }
                                        else
                                        {
                                            rs = rs + ",{\"value\":\"" + op.Value + "\",\"remark\":\"\",\"text\":\"" + op.Text + "\"}";
                                        }
                                        break;
                                    }
                                }
                            }
                            result = result + "[" + rs + "]";
                            break;
                        }
                    case "dateTimePicker":
                        {
                            result = result + "\"" + value + "\"";
                            break;
                        }
                    case "dateRange"://双日期
                        {
                            // Date ranges produce no fragment here; the panel for this type only
                            // updates its display text.
                            return "";

                        }
                    case "measureProps":
                        {
                            result = result + "\"" + value + "\"";
                            break;
                        }
                    case "material_content":
                        {
                            // Parts are "name:amount" or "nameAmount": commas split first,
                            // otherwise % does, e.g. "Cotton80%Wool20%" → "Cotton80","Wool20". A
                            // value with a comma at index 0, or with neither separator, shows a
                            // message box and leaves values empty, giving [].
                            string rs = "";
                            string[] values = new string[0];
                            if (value.IndexOf(",") > 0)
                            {
                                values = value.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            }
                            else if (value.IndexOf(",") == -1)
                            {
                                if (value.IndexOf("%") > 0)
                                {
                                    values = value.Split("%".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                }
                                else{
                                    MessageBox.Show("材质成分解析异常1:" + value);
                                }
                            }
                            else
                            {
                                MessageBox.Show("材质成分解析异常2:" + value);
                            }
                            string s1 = "";
                            string s2 = "";
                            foreach (string vstr in values)
                            {
                                string[] vs = null;
                                // A colon splits name from amount; otherwise the first digit does,
                                // e.g. "Wool20" → "Wool" and "20".
                                if (vstr.IndexOf(":") > 0)
                                {
                                    vs = vstr.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                    s1 = vs[0];
                                    s2 = vs[1];
                                }
                                else
                                {
                                    char[] ch = vstr.ToCharArray();
                                    for (int i = 0; i < ch.Length; i++)
                                    {
                                        if (ch[i] >= '0' && ch[i] <= '9')
                                        {
                                            s1 = vstr.Substring(0, i);
                                            s2 = vstr.Substring(i, vstr.Length - i);
                                            break;
                                        }
                                    }
                                }



                                // Options are matched by trimmed Text, and the option's Text, not
                                // its Value, is sent as "value"; an empty amount is sent as "0".
                                foreach (Option op in uic.Options)
                                {
                                    if (op.Text.Trim() == s1)
                                    {
                                        if (rs == "")
                                            rs = rs + "{\"value\":\"" + op.Text + "\",\"content\":\"" + (s2 == "" ? "0" : s2) + "\"}";
                                        else
                                            rs = rs + ",{\"value\":\"" + op.Text + "\",\"content\":\"" + (s2 == "" ? "0" : s2) + "\"}";
                                    }
                                }
                            }
                            result = result + "[" + rs + "]";
                            break;
                        }
                    case "sku_color_new"://颜色特殊处理
                        {
                            // Colours, frames, sku, saleprop_custom and propWrap produce no
                            // fragment here.
                            return "";
                        }
                    case "frame":
                        {
                            return "";
                        }
                    case "sku_listbox":
                        {
                            // Same matching and output shape as pop_multiple.
                            string[] values = value.Split(",".ToArray(), StringSplitOptions.RemoveEmptyEntries);
                            string rs = "";
                            foreach (Option op in uic.Options)
                            {
                                foreach (string v in values)
                                {
                                    if (op.Text.IndexOf(v) >= 0 || value == "")//爬虫用的
                                    {
                                        if (rs == "")
                                        {
                                            rs = rs + "{\"value\":\"" + op.Value + "\",\"remark\":\"\",\"text\":\"" + op.Text + "\"}";
                                        }
                                        else
                                        {
                                            rs = rs + ",{\"value\":\"" + op.Value + "\",\"remark\":\"\",\"text\":\"" + op.Text + "\"}";
                                        }
                                        break;
                                    }
                                }
                            }
                            result = result + "[" + rs + "]";
                            break;
                        }
                    case "sku":
                        {
                            return "";
                        }
                    case "saleprop_custom":
                        {
                            return "";
                        }
                    case "propWrap":
                        {
                            return "";
                        }
                    // Unknown types return an empty string, so they are skipped like empty fragments.
                    default:
                        {
                            Console.WriteLine("未识别的类型:" + uic.Type + "," + uic.Title);
                            return "";
                        }
                }
            }
            return result;
        }

        /// <summary>
        /// 获得属性控件
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public List<Control> GetPropCtrl(string title, Boolean isGorup, int ColNum, int BaseWidth, Dictionary<string, string> dic)
        {
            // Builds display panels for the first control whose title matches, using the same
            // traversal as GetSubmitStr, and lays them out in ColNum columns. The returned flat
            // list holds every panel and its sub panels, already positioned but not yet placed in
            // a container; the caller adds them. ColNum below 1 makes SmartAddControl throw.
            List<List<Control>> ColList = new List<List<Control>>();
            for (int i = 0; i < ColNum; i++)
            {
                ColList.Add(new List<Control>());
            }
            List<Control> result = new List<Control>();
            List<UIControl> cgs = SmartMatch(title, isGorup);
            if (cgs != null && cgs.Count > 0)
            {
                foreach (UIControl uic in cgs[0].Items)
                {
                    if (uic.Items.Count == 0 || uic.Type == "frame")
                    {

                        //寻找对应的值
                        string value = BaseTools.FindValue(uic.Title, dic);
                        Control ctrl = GetPropCtrl2(uic, value, BaseWidth, dic);
                        if (ctrl != null)
                        {
                            SmartAddControl(ctrl, ref ColList);
                            result.Add(ctrl);
                            // Sub panels were positioned by SmartAddControl; they are returned as
                            // separate entries so they land in the same container as the parent
                            // panel, which the selection handlers rely on when they shift
                            // controls.
                            if (ctrl is CyviRo.Control.PtPanel)
                            {
                                CyviRo.Control.PtPanel pan = (CyviRo.Control.PtPanel)ctrl;
                                foreach (CyviRo.Control.PtPanel ptp in pan.SubPtPanel)
                                {
                                    result.Add(ptp);
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (UIControl uic2 in uic.Items)
                        {
                            //寻找对应的值
                            string value = BaseTools.FindValue(uic2.Title, dic);
                            Control ctrl = GetPropCtrl2(uic2, value, BaseWidth, dic);
                            if (ctrl != null)
                            {
                                SmartAddControl(ctrl, ref ColList);
                                result.Add(ctrl);
                                if (ctrl is CyviRo.Control.PtPanel)
                                {
                                    CyviRo.Control.PtPanel pan = (CyviRo.Control.PtPanel)ctrl;
                                    foreach (CyviRo.Control.PtPanel ptp in pan.SubPtPanel)
                                    {
                                        result.Add(ptp);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Builds one 30-pixel-high PtPanel: optional red star, title label, then an input chosen
        /// by uic.Type, with null returned for unknown types. pan.Tag keeps the UIControl for the
        /// handlers, initial values come from value, and nested controls become entries in
        /// pan.SubPtPanel.
        /// </summary>
        protected Control GetPropCtrl2(UIControl uic, string value, int BaseWidth, Dictionary<string, string> dic)
        {
            CyviRo.Control.PtPanel pan = new CyviRo.Control.PtPanel();
            pan.ID = uic.ID;
            pan.Title = uic.Title;
            pan.Type = uic.Type;
            pan.BackColor = System.Drawing.Color.Transparent;
            pan.Width = BaseWidth;
            pan.Height = 30;
            pan.Tag = uic;
            Label txt = new Label();
            Label lblStar = new Label();
            // Required fields get a star at the left and the title moves to 12 to make room for
            // it.
            if (uic.Required.ToLower() == "true")
            {
                lblStar.Text = "*";
                lblStar.Left = 3;
                lblStar.Top = 5;
                lblStar.ForeColor = System.Drawing.Color.Red;
                lblStar.AutoSize = true;
                pan.Controls.Add(lblStar);
                //必填
                txt.Left = 12;
                pan.Required = true;
            }
            else
            {
                txt.Left = 3;
                pan.Required = false;
            }
            txt.Text = uic.Title.Trim();
            txt.AutoSize = true;
            // Titles longer than 7 characters get a fixed 85 by 30 label so the text wraps instead
            // of widening the row; Top is set to 5 in both cases just below.
            if (txt.Text.Length > 7)
            {
                txt.AutoSize = false;
                txt.Top = 1;
                txt.Width = 85;
                txt.Height = 30;
            }
            txt.Top = 5;
            pan.Controls.Add(txt);

            switch (uic.Type)
            {
                #region 暂时不改
                case "combobox":
                    {
                        // The brand box is read-only; changes go through the 选择 button and
                        // ButPP_Click, whose Tag carries CateID. Extra attribute panels for the
                        // current brand come from a brand search request made while the panel is
                        // built.
                        if (uic.ID == "prop_20000")//特殊处理品牌
                        {
                            TextBox tx = new TextBox();
                            tx.Left = txt.Left + txt.Width + 5;
                            tx.Top = 1;
                            tx.Width = pan.Width - txt.Left - txt.Width - 80;
                            tx.Text = value;
                            tx.ReadOnly = true;
                            Button btnPP = new Button();
                            btnPP.Top = 2;
                            btnPP.Left = tx.Left + tx.Width + 5;
                            btnPP.Width = 50;
                            btnPP.Height = 22;
                            btnPP.Text = "选择";
                            btnPP.Click += new EventHandler(ButPP_Click);
                            btnPP.Tag = CateID;
                            pan.Controls.Add(tx);
                            pan.Controls.Add(btnPP);
                            List<UIControl> exCtrl = getBrandExCtrl(value);
                            foreach (var item in exCtrl)
                            {
                                string value_item = BaseTools.FindValue(item.Title, dic);
                                CyviRo.Control.PtPanel ptPanel = (CyviRo.Control.PtPanel)GetPropCtrl2(item, value_item, pan.Width, dic);
                                pan.SubPtPanel.Add(ptPanel);
                            }
                        }
                        else
                        {
                            ComboBox cb = new ComboBox();
                            // The blank first item makes index 0 mean no choice, so real options
                            // start at index 1.
                            cb.Items.Add(" ");//添加一个空值
                            foreach (Option op in uic.Options)
                            {
                                int index = cb.Items.Add(op.Text);
                                // An exact text match selects the option, fills pan Text and
                                // Value, and turns that option's child controls into sub panels
                                // with values looked up by their own titles.
                                if (value != "" && value == op.Text)
                                {
                                    cb.SelectedIndex = index;
                                    pan.Text = op.Text;
                                    pan.Value = op.Value;
                                    //有子类查看是都存在
                                    if (op.Items != null && op.Items.Count > 0)
                                    {
                                        foreach (UIControl uic2 in op.Items)
                                        {
                                            string value2 = BaseTools.FindValue(uic2.Title, dic);
                                            CyviRo.Control.PtPanel ptPanel = (CyviRo.Control.PtPanel)GetPropCtrl2(uic2, value2, pan.Width, dic);
                                            pan.SubPtPanel.Add(ptPanel);
                                        }
                                    }
                                }
                            }
                            // Key props get an editable DropDown so unlisted text can be typed,
                            // matching the -1 fallback in GetSubmitStr2.
                            if (uic.IsKeyProp)
                            {
                                cb.DropDownStyle = ComboBoxStyle.DropDown;
                            }
                            else
                            {
                                cb.DropDownStyle = ComboBoxStyle.DropDownList;
                            }
                            // Tag holds the option list that Cb_SelectedIndexChanged searches.
                            cb.Tag = uic.Options;
                            cb.Left = txt.Left + txt.Width + 5;
                            cb.Top = 1;
                            cb.Width = pan.Width - txt.Width - 20 - txt.Left;
                            cb.Name = uic.ID;
                            cb.SelectedIndexChanged += new EventHandler(Cb_SelectedIndexChanged);
                            pan.Controls.Add(cb);
                        }
                        break;
                    }
                case "text":
                    {
                        TextBox tx = new TextBox();
                        tx.Left = txt.Left + txt.Width + 5;
                        tx.Top = 1;
                        // Width leaves 50 pixels for the byte counter or 40 for a unit label, e.g.
                        // panel 300, label Left 3 and Width 60 → 187 with a counter.
                        if (uic.MaxLength > 0)
                        {
                            tx.Width = pan.Width - txt.Width - 50 - txt.Left;
                        }
                        else if (uic.Unit != "")
                        {
                            tx.Width = pan.Width - txt.Width - 40 - txt.Left;
                        }
                        else
                        {
                            tx.Width = pan.Width - txt.Width - 20 - txt.Left;
                        }
                        tx.Text = value;
                        tx.TextChanged += new EventHandler(Tx_TextChanged);
                        pan.Controls.Add(tx);
                        if (uic.MaxLength > 0)
                        {
                            Label lb1 = new Label();
                            lb1.Top = 3;
                            lb1.Left = tx.Left + tx.Width + 5;
                            // The counter shows bytes under Encoding.Default, the system ANSI code
                            // page, so one CJK character can count as two; Tag "MaxLength" lets
                            // Tx_TextChanged find and update it.
                            lb1.Text = System.Text.Encoding.Default.GetBytes(tx.Text).Length + "/" + uic.MaxLength;
                            lb1.AutoSize = true;
                            lb1.Tag = "MaxLength";
                            pan.Controls.Add(lb1);
                        }
                        else if (uic.Unit.Trim() != "")
                        {
                            Label lb1 = new Label();
                            lb1.Top = 3;
                            lb1.Left = tx.Left + tx.Width + 5;
                            lb1.Text = uic.Unit.Trim();
                            lb1.AutoSize = true;
                            pan.Controls.Add(lb1);
                        }

                        break;
                    }
                case "pop_multiple":
                    {
                        // Fixed 100-high panel whose read-only multiline box shows the chosen
                        // values; But_Click fills it from the multi-select dialog.
                        pan.Height = 100;
                        Button btn = new Button();
                        btn.Top = 2;
                        btn.Left = txt.Left + txt.Width + 5;
                        btn.Width = 50;
                        btn.Height = 22;
                        btn.Text = "设置";
                        btn.Click += new EventHandler(But_Click);
                        btn.Tag = uic;
                        TextBox tbk = new TextBox();
                        tbk.Multiline = true;
                        tbk.Top = txt.Height + 15;
                        tbk.Left = 10;
                        tbk.Height = pan.Height - txt.Height - 20;
                        tbk.Width = pan.Width - 20;
                        tbk.ReadOnly = true;
                        tbk.Text = value;
                        pan.Controls.Add(tbk);
                        pan.Controls.Add(btn);
                        break;
                    }
                case "checkbox_props":
                    {
                        ListView lv = new ListView();
                        lv.Top = txt.Height + 15;
                        lv.Left = 10;
                        lv.Width = pan.Width - 20;
                        lv.View = View.List;
                        lv.Scrollable = false;
                        lv.CheckBoxes = true;

                        // Items whose Text equals one of the comma-separated values start checked;
                        // the ItemChecked handler is attached after the loop, so these initial
                        // checks do not rebuild SubmitStr.
                        string[] values = value.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                        foreach (Option op in uic.Options)
                        {
                            ListViewItem lvi = new ListViewItem();
                            lvi.Text = op.Text;
                            lvi.Tag = op.Value;
                            lv.Items.Add(lvi);
                            foreach (string s1 in values)
                            {
                                if (s1 != "" && s1 == op.Text)
                                {
                                    lvi.Checked = true;
                                    break;
                                }
                            }
                        }
                        // Height fits the list without scrolling at 15 per item plus 17, e.g. 4
                        // options → 77, and the panel becomes 104.
                        lv.Height = lv.Items.Count * 15 + 17;
                        lv.ItemChecked += new ItemCheckedEventHandler(Lv_ItemChecked);
                        pan.Height = lv.Height + 27;
                        pan.Controls.Add(lv);
                        break;
                    }
                case "dateTimePicker":
                    {
                        DateTimePicker tx = new DateTimePicker();
                        tx.Left = txt.Left + txt.Width + 5;
                        tx.Top = 1;
                        tx.Width = pan.Width - txt.Width - 20 - txt.Left;
                        tx.TextChanged += new EventHandler(Dtp_TextChanged);
                        pan.Controls.Add(tx);
                        break;
                    }
                case "dateRange"://双日期
                    {
                        DateTimePicker dp = new DateTimePicker();
                        // Tags 1 and 2 mark the start and end pickers for Dtp2_TextChanged; the
                        // end picker sits under the start one and the panel grows to 48.
                        dp.Tag = 1;
                        dp.Left = txt.Left + txt.Width + 5;
                        dp.Top = 1;
                        dp.Width = pan.Width - txt.Width - 40 - txt.Left;
                        dp.TextChanged += new EventHandler(Dtp2_TextChanged);
                        pan.Controls.Add(dp);
                        Label lb1 = new Label();
                        lb1.Text = "至";
                        lb1.Top = 3;
                        lb1.Left = dp.Left + dp.Width + 3;
                        lb1.AutoSize = true;
                        pan.Controls.Add(lb1);
                        DateTimePicker dp2 = new DateTimePicker();
                        dp2.Tag = 2;
                        dp2.Left = txt.Left + txt.Width + 5;
                        dp2.Top = dp.Top + dp.Height + 3;
                        dp2.Width = pan.Width - txt.Width - 40 - txt.Left;
                        dp2.TextChanged += new EventHandler(Dtp2_TextChanged);
                        pan.Controls.Add(dp2);
                        pan.Height = 48;
                        break;
                    }
                case "measureProps":
                    {
                        TextBox tx = new TextBox();
                        if (value != "")
                        {
                            tx.Text = value;
                        }
                        // Input is filtered by Tx_KeyPress and SubmitStr is kept current by
                        // Tx_TextChanged.
                        tx.BackColor = System.Drawing.Color.FromArgb(255, 255, 220);
                        tx.Left = txt.Left + txt.Width + 5;
                        tx.Top = 1;
                        if (uic.Unit != "")
                        {
                            tx.Width = pan.Width - txt.Width - 40 - txt.Left;
                        }
                        else
                        {
                            tx.Width = pan.Width - txt.Width - 20 - txt.Left;
                        }
                        tx.KeyPress += new KeyPressEventHandler(Tx_KeyPress);//数字监听
                        tx.TextChanged += new EventHandler(Tx_TextChanged);
                        pan.Controls.Add(tx);
                        if (uic.Unit.Trim() != "")
                        {
                            Label lb1 = new Label();
                            lb1.Top = 3;
                            lb1.Left = tx.Left + tx.Width + 5;
                            lb1.Text = uic.Unit.Trim();
                            lb1.AutoSize = true;
                            pan.Controls.Add(lb1);
                        }

                        break;
                    }
                case "material_content":
                    {
                        string[] values = null;
                        if (value.IndexOf(",") > 0)
                        {
                            values = value.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        }
                        else if (value.IndexOf(",") == -1)
                        {
                            if (value.IndexOf("%") > 0)
                            {
                                values = value.Replace(" ", "").Split("%".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            }
                            else
                            {
                                MessageBox.Show("材质成分解析异常1:" + value);
                            }
                        }
                        else
                        {
                            MessageBox.Show("材质成分解析异常2:" + value);
                        }
                        // Always five rows of name combo, amount box and % label, prefilled from
                        // the first five parsed parts; row i sits at (combo height + 5) * i + 20,
                        // e.g. 20, 46, 72 with a combo height of 21.
                        for (int i = 0; i < 5; i++)
                        {
                            string s1 = "";
                            string s2 = "";
                            if (values != null && values.Length > i)
                            {
                                string[] vs = null;
                                if (values[i].IndexOf(":") > 0)
                                {
                                    vs = values[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                    s1 = vs[0];
                                    s2 = vs[1];
                                }
                                else
                                {
                                    char[] ch = values[i].ToCharArray();
                                    for (int ci = 0; ci < ch.Length; ci++)
                                    {
                                        if (ch[ci] >= '0' && ch[ci] <= '9')
                                        {
                                            s1 = values[i].Substring(0, ci);
                                            s2 = values[i].Substring(ci, values[i].Length - ci);
                                            break;
                                        }
                                    }
                                }
                            }
                            ComboBox cb = new ComboBox();
                            cb.Items.Add(" ");//添加一个空值
                            // The option loop stops at the prefilled name, so a prefilled row
                            // lists options only up to and including it, while an empty row lists
                            // them all.
                            foreach (Option op in uic.Options)
                            {
                                cb.Items.Add(op.Text);
                                if (op.Text == s1)
                                {
                                    cb.SelectedIndex = cb.Items.Count - 1;
                                    break;
                                }
                            }
                            // Handlers pair each combo with its amount box by equal Top, so the
                            // controls of one row must keep the same Top; the % label sits 2 lower
                            // and is not a TextBox.
                            cb.Tag = uic.Options;
                            cb.Left = txt.Left;
                            cb.Top = (cb.Height + 5) * i + 20;
                            cb.Width = pan.Width - 70;
                            cb.Name = uic.ID;
                            cb.SelectedIndexChanged += new EventHandler(Cb2_SelectedIndexChanged);
                            pan.Controls.Add(cb);
                            TextBox tx = new TextBox();
                            tx.Name = "txtxtx" + i;
                            tx.Text = s2;
                            // The amount box starts disabled, even when prefilled;
                            // Cb2_SelectedIndexChanged enables it once a name is chosen.
                            tx.Enabled = false;
                            tx.BackColor = System.Drawing.Color.FromArgb(255, 255, 220);
                            tx.Left = cb.Left + cb.Width + 5;
                            tx.Top = (cb.Height + 5) * i + 20;
                            tx.Width = pan.Width - cb.Width - cb.Left - 30;
                            tx.KeyPress += new KeyPressEventHandler(Tx_KeyPress);
                            tx.Leave += new EventHandler(Tx3_Leave);
                            pan.Controls.Add(tx);
                            Label lb1 = new Label();
                            lb1.Text = "%";
                            lb1.Top = (cb.Height + 5) * i + 22;
                            lb1.Left = tx.Left + tx.Width + 3;
                            lb1.AutoSize = true;
                            pan.Controls.Add(lb1);

                        }
                        pan.Height = 150;
                        break;
                    }
                case "sku_color_new"://颜色特殊处理
                    {
                        // Colour, size-frame and sku_listbox panels share one shape: a disabled
                        // summary box plus a button whose Tag carries the UIControl for the dialog
                        // it opens.
                        TextBox tx = new TextBox();
                        tx.Enabled = false;
                        tx.BackColor = System.Drawing.Color.FromArgb(255, 225, 225);
                        tx.Left = txt.Left + txt.Width + 5;
                        tx.Top = 1;
                        tx.Width = pan.Width - txt.Left - txt.Width - 80;
                        pan.Controls.Add(tx);
                        Button btnC = new Button();
                        btnC.Top = 1;
                        btnC.Left = tx.Left + tx.Width + 5;
                        btnC.Width = 70;
                        btnC.Height = 22;
                        btnC.Text = "选择颜色";
                        btnC.Click += new EventHandler(ButC_Click);
                        btnC.Tag = uic;
                        pan.Controls.Add(btnC);
                        break;
                    }
                case "frame":
                    {
                        // Only frames whose title contains 尺码 get a size picker; other frames are
                        // logged and still return the panel with just its title.
                        if (uic.Title.IndexOf("尺码") >= 0)
                        {
                            TextBox tx = new TextBox();
                            tx.Enabled = false;
                            tx.BackColor = System.Drawing.Color.FromArgb(255, 225, 225);
                            tx.Left = txt.Left + txt.Width + 5;
                            tx.Top = 1;
                            tx.Width = pan.Width - txt.Left - txt.Width - 80;
                            pan.Controls.Add(tx);
                            Button btnSZ = new Button();
                            btnSZ.Top = 1;
                            btnSZ.Left = tx.Left + tx.Width + 5;
                            btnSZ.Width = 70;
                            btnSZ.Height = 22;
                            btnSZ.Text = "选择尺码";
                            btnSZ.Click += new EventHandler(ButSZ_Click);
                            btnSZ.Tag = uic;
                            pan.Controls.Add(btnSZ);
                            break;
                        }
                        else
                        {
                            Console.WriteLine("未识别的类型:" + uic.Type + "," + uic.Title);
                            break;//暂时不处理
                        }
                    }
                case "sku_listbox":
                    {
                        TextBox tx = new TextBox();
                        tx.Enabled = false;
                        tx.BackColor = System.Drawing.Color.FromArgb(255, 225, 225);
                        tx.Left = txt.Left + txt.Width + 5;
                        tx.Top = 1;
                        tx.Width = pan.Width - txt.Left - txt.Width - 80;
                        pan.Controls.Add(tx);
                        Button btnP = new Button();
                        btnP.Top = 1;
                        btnP.Left = tx.Left + tx.Width + 5;
                        btnP.Width = 70;
                        btnP.Height = 22;
                        btnP.Text = "选择设置";
                        btnP.Click += new EventHandler(But_Click);
                        btnP.Tag = uic;
                        pan.Controls.Add(btnP);
                        break;
                    }
                case "sku":
                    {
                        // sku and saleprop_custom return a panel holding only the title.
                        break;
                    }
                case "saleprop_custom":
                    {
                        break;
                    }
                #endregion
                default:
                    {
                        Console.WriteLine("未识别的类型:" + uic.Type + "," + uic.Title);
                        return null;
                    }
            }
            // Each bottom hint adds 20 pixels and sits 15 above the new bottom, so hints stack
            // downward, e.g. Tops 35 and 55 for two hints on a 30-high panel; other positions are
            // ignored.
            if (uic.Info != null && uic.Info.Count > 0)
            {
                foreach (Info info in uic.Info)
                {
                    switch (info.Pos.ToString())
                    {
                        case "bottom":
                            {
                                Label lbIn = new Label();
                                pan.Height += 20;
                                lbIn.Text = BaseTools.RemoveHTMLTag(info.Text);
                                lbIn.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
                                lbIn.Left = 5;
                                lbIn.Top = pan.Height - 15;
                                lbIn.AutoSize = true;
                                pan.Controls.Add(lbIn);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }

            return pan;

        }
        /// <summary>
        /// Opens the brand dialog, passing this panel's option texts (duplicates skipped), the
        /// current text and CateID through static fields, and on OK stores the chosen brand and
        /// rebuilds the sub panels from the chosen option's children.
        /// </summary>
        private void ButPP_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            CyviRo.Control.PtPanel pan = (CyviRo.Control.PtPanel)btn.Parent;
            UIControl uic = (UIControl)pan.Tag;
            TextBox tMaster = null;
            // The first TextBox is the brand box, the only TextBox GetPropCtrl2 adds to a brand
            // panel.
            foreach (Control con in pan.Controls)
            {
                if (con is TextBox)
                {
                    tMaster = (TextBox)con;
                    break;
                }
            }

            TaobaoForm.FrmSelectBrand frmP = new TaobaoForm.FrmSelectBrand();
            foreach (var opItem in uic.Options)
            {
                if (!frmP.Options.ContainsKey(opItem.Text))
                {
                    frmP.Options.Add(opItem.Text, opItem);
                }
            }
            TaobaoForm.FrmSelectBrand.BrandStr = tMaster.Text;
            TaobaoForm.FrmSelectBrand.CateID = btn.Tag.ToString();
            if (frmP.ShowDialog() == DialogResult.OK)
            {
                tMaster.Text = TaobaoForm.FrmSelectBrand.BrandStr;
                pan.VText = tMaster.Text;
                Option op = TaobaoForm.FrmSelectBrand.CurrOpt;
                pan.Value = op.Value;
                //删除子类目
                if (pan.Parent != null)
                {
                    Control pa = pan.Parent;
                    if (pan.SubPtPanel != null && pan.SubPtPanel.Count > 0)
                    {
                        int height = 0;
                        foreach (CyviRo.Control.PtPanel subP in pan.SubPtPanel)
                        {
                            height += subP.Height;
                            pa.Controls.Remove(subP);
                        }
                        pan.SubPtPanel.Clear();
                        //清除间距
                        foreach (Control c in pa.Controls)
                        {
                            if (c.Top > pan.Top && c.Left == pan.Left)
                            {
                                c.Top = c.Top - height;
                            }
                        }
                    }
                    if (op.Items != null && op.Items.Count > 0)
                    {
                        int height = 0;
                        foreach (UIControl subUc in op.Items)
                        {
                            // New sub panels start with no value and an empty lookup dictionary.
                            CyviRo.Control.PtPanel subP = (CyviRo.Control.PtPanel)GetPropCtrl2(subUc, "", pan.Width, new Dictionary<string, string>());
                            subP.Left = pan.Left;
                            subP.Top = pan.Top + pan.Height + height;
                            height += subP.Height;
                            pan.SubPtPanel.Add(subP);
                        }
                        foreach (Control c in pa.Controls)
                        {
                            if (c.Top > pan.Top && c.Left == pan.Left)
                            {
                                c.Top = c.Top + height;
                            }
                        }
                        // Sub panels are added after the downward shift, so the shift does not
                        // move them.
                        pa.Controls.AddRange(pan.SubPtPanel.ToArray());
                    }

                }
                pan.SubmitStr = "\"" + pan.ID + "\":";
                pan.SubmitStr = pan.SubmitStr + "{\"text\":\"" + tMaster.Text + "\",\"value\":\"" + pan.Value + "\"}";
                pan.RefreshValue();
                pan.RefreshSubPanel();

            }
        }
        /// <summary>
        /// Material rows: enable this row's amount box once a name is chosen, or clear and disable
        /// it for the blank item, then rebuild the panel strings from all rows.
        /// </summary>
        private void Cb2_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            CyviRo.Control.PtPanel pan = (CyviRo.Control.PtPanel)cb.Parent;
            if (cb.SelectedIndex > 0)
            {
                foreach (Control con in pan.Controls)
                {
                    if (con is TextBox)
                    {
                        if (con.Top == cb.Top)
                        {
                            con.Enabled = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                foreach (Control con in pan.Controls)
                {
                    if (con is TextBox)
                    {
                        if (con.Top == cb.Top)
                        {
                            con.Enabled = false;
                            con.Text = "";
                            break;
                        }
                    }
                }
            }
            // E.g. rows Cotton/80 and Wool/empty give VText "Cotton:80,Wool:0" and SubmitStr
            // "id":[{"value":"Cotton","content":"80"},{"value":"Wool","content":"0"}]; Value uses
            // option values in place of texts.
            pan.VText = "";
            pan.Value = "";
            pan.SubmitStr = "\"" + pan.ID + "\":[";
            foreach (Control con in pan.Controls)
            {
                if (con is ComboBox)
                {

                    ComboBox cb2 = ((ComboBox)con);
                    if (cb2.SelectedIndex > 0)
                    {
                        string s = cb2.SelectedItem == null ? "" : cb2.SelectedItem.ToString().Trim();
                        foreach (Option op in (List<Option>)cb2.Tag)
                        {
                            if (op.Text.Trim() == s)
                            {

                                pan.VText += op.Text + ":";
                                pan.Value += op.Value + ":";
                                pan.SubmitStr += "{\"value\":\"" + op.Text + "\"";
                            }
                        }
                        foreach (Control con2 in pan.Controls)
                        {
                            if (con2 is TextBox)
                            {
                                if (con2.Top == cb2.Top)
                                {
                                    pan.VText += (((TextBox)con2).Text == "" ? "0" : ((TextBox)con2).Text) + ",";
                                    pan.Value += (((TextBox)con2).Text == "" ? "0" : ((TextBox)con2).Text) + ",";
                                    pan.SubmitStr += ",\"content\":\"" + (((TextBox)con2).Text == "" ? "0" : ((TextBox)con2).Text) + "\"},";
                                }
                            }
                        }
                    }

                }
            }
            // Every row ends with a comma, so cutting at the last one drops the trailing comma;
            // with no row chosen nothing is cut and SubmitStr becomes "id":[].
            if (pan.VText != "")
            {
                pan.VText = pan.VText.Substring(0, pan.VText.LastIndexOf(","));
                pan.Value = pan.Value.Substring(0, pan.Value.LastIndexOf(","));
                pan.SubmitStr = pan.SubmitStr.Substring(0, pan.SubmitStr.LastIndexOf(","));
            }
            pan.SubmitStr += "]";

            pan.RefreshValue();


        }

        /// <summary>
        /// On leaving an amount box, sums every amount in the panel; a total over 100 clears this
        /// box and keeps focus, e.g. 60 + 50 = 110 is rejected while 60 + 40 is kept, otherwise the
        /// strings are rebuilt as in Cb2_SelectedIndexChanged.
        /// </summary>
        private void Tx3_Leave(object sender, EventArgs e)
        {
            TextBox tx = (TextBox)sender;
            CyviRo.Control.PtPanel pan = (CyviRo.Control.PtPanel)tx.Parent;
            decimal dTotal = 0;
            foreach (Control con2 in pan.Controls)
            {
                if (con2 is TextBox)
                {
                    if (((TextBox)con2).Text != "")
                    {
                        // Convert.ToDecimal parses with the current culture.
                        dTotal += Convert.ToDecimal(((TextBox)con2).Text);
                    }
                }
            }
            if (dTotal > 100)
            {
                MessageBox.Show("材质总量应为100%");
                tx.Text = "";
                tx.Focus();
            }
            else
            {
                pan.VText = "";
                pan.Value = "";
                pan.SubmitStr = "\"" + pan.ID + "\":[";
                foreach (Control con in pan.Controls)
                {
                    if (con is ComboBox)
                    {
                        ComboBox cb2 = ((ComboBox)con);
                        if (cb2.SelectedIndex > 0)
                        {
                            string s = cb2.SelectedItem.ToString().Trim();
                            foreach (Option op in (List<Option>)cb2.Tag)
                            {
                                if (op.Text.Trim() == s)
                                {

                                    pan.VText += op.Text + ":";
                                    pan.Value += op.Value + ":";
                                    pan.SubmitStr += "{\"value\":\"" + op.Text + "\"";
                                    break;
                                }
                            }
                            foreach (Control con2 in pan.Controls)
                            {
                                if (con2 is TextBox)
                                {
                                    if (con2.Top == cb2.Top)
                                    {
                                        pan.VText += (((TextBox)con2).Text == "" ? "0" : ((TextBox)con2).Text) + ",";
                                        pan.Value += (((TextBox)con2).Text == "" ? "0" : ((TextBox)con2).Text) + ",";
                                        pan.SubmitStr += ",\"content\":\"" + (((TextBox)con2).Text == "" ? "0" : ((TextBox)con2).Text) + "\"},";
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                if (pan.VText != "")
                {
                    pan.VText = pan.VText.Substring(0, pan.VText.LastIndexOf(","));
                    pan.Value = pan.Value.Substring(0, pan.Value.LastIndexOf(","));
                    pan.SubmitStr = pan.SubmitStr.Substring(0, pan.SubmitStr.LastIndexOf(","));
                }
                pan.SubmitStr += "]";
                pan.RefreshValue();
            }

        }
        private void Tx_KeyPress(object sender, KeyPressEventArgs e)//限制文本框只能输入整数和浮点数不能输入汉字
        {
            TextBox tx = (TextBox)sender;
            // Every key starts rejected; Backspace and the character codes 47 to 58 are then let
            // through.
            e.Handled = true;
            if ((e.KeyChar >= 47 && e.KeyChar <= 58) || (e.KeyChar == (char)Keys.Back))
            {
                e.Handled = false;
            }
            // A dot is accepted only after some text and only if text plus dot still parses as
            // float, so "12" → "12." passes but a second dot, as in "1.2.", does not.
            if (e.KeyChar == '.')//如果输入小数点
            {
                if (!(tx.Text.Length > 0)) e.Handled = true; //若输入的首位是小数点,则限制输入
                else
                {
                    float outNum;
                    if (float.TryParse(tx.Text + e.KeyChar.ToString(), out outNum))//若用户的输入值能转换为Float类型（这包括已输入的值+刚输入的这一位是否能转换成浮点值）
                    {
                        e.Handled = false;//满足上述条件,则接受输入
                    }
                }
            }
        }
        private void Dtp_TextChanged(object sender, EventArgs e)
        {
            DateTimePicker dtp = (DateTimePicker)sender;
            CyviRo.Control.PtPanel pan = (CyviRo.Control.PtPanel)dtp.Parent;
            pan.VText = dtp.Text;
            // DateTime.ToString formats with the current culture, so the submitted date text
            // depends on the machine settings.
            pan.SubmitStr = "\"" + pan.ID + "\":\"" + dtp.Value.ToString() + "\"";
            pan.RefreshValue();
        }
        /// <summary>
        /// Updates only the display text, as "start~end" in long date form; SubmitStr is left
        /// unchanged, and GetSubmitStr2 also yields nothing for dateRange.
        /// </summary>
        private void Dtp2_TextChanged(object sender, EventArgs e)
        {
            DateTimePicker dtp = (DateTimePicker)sender;
            CyviRo.Control.PtPanel pan = (CyviRo.Control.PtPanel)dtp.Parent;
            string s1 = "";
            string s2 = "";
            foreach (Control con in pan.Controls)
            {
                if (con is DateTimePicker)
                {
                    DateTimePicker dtp2 = ((DateTimePicker)con);
                    if (dtp2.Tag.ToString() == "1")
                    {
                        s1 = dtp2.Value.ToLongDateString();
                    }
                    else
                    {
                        s2 = dtp2.Value.ToLongDateString();
                    }

                }
            }
            pan.VText = s1 + "~" + s2;
            pan.RefreshValue();
        }

        /// <summary>
        /// Rebuilds from CheckedItems in list order; VText and Value keep a trailing comma while
        /// SubmitStr has it cut, e.g. A(1) and B(2) checked → VText "A,B," and SubmitStr
        /// "id":[{"text":"A","value":"1"},{"text":"B","value":"2"}].
        /// </summary>
        private void Lv_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            ListView lv = (ListView)sender;
            CyviRo.Control.PtPanel ptp = (CyviRo.Control.PtPanel)lv.Parent;
            string s1 = "";
            string s2 = "";
            ptp.SubmitStr = "\"" + ptp.ID + "\":[";
            foreach (ListViewItem li in lv.CheckedItems)
            {
                s1 += li.Text + ",";
                s2 += li.Tag.ToString() + ",";
                ptp.SubmitStr += "{\"text\":\"" + li.Text + "\",\"value\":\"" + li.Tag.ToString() + "\"},";
            }
            ptp.VText = s1;
            ptp.Value = s2;
            if (ptp.SubmitStr.LastIndexOf(",") > 0)
            {
                ptp.SubmitStr = ptp.SubmitStr.Substring(0, ptp.SubmitStr.LastIndexOf(","));
            }
            ptp.SubmitStr += "]";
            ptp.RefreshValue();
        }
        private void Tx_TextChanged(object sender, EventArgs e)
        {
            TextBox tx = (TextBox)sender;
            CyviRo.Control.PtPanel ptp = (CyviRo.Control.PtPanel)tx.Parent;
            ptp.VText = tx.Text;
            // Text is escaped with JavaScriptStringEncode here, unlike the values GetSubmitStr2
            // places between quotes as given.
            ptp.SubmitStr = "\"" + ptp.ID + "\":\"" + System.Web.HttpUtility.JavaScriptStringEncode(tx.Text) + "\"";


            foreach (Control ctrl in ptp.Controls)
            {
                if (ctrl is Label)
                {
                    Label lb = (Label)ctrl;
                    if (lb.Tag != null && lb.Tag.ToString() == "MaxLength")
                    {
                        int len = System.Text.Encoding.Default.GetBytes(tx.Text).Length;
                        // The counter keeps everything from "/" and replaces the count, e.g.
                        // "3/60" with 70 bytes becomes "70/60" and turns red.
                        lb.Text = len + lb.Text.Substring(lb.Text.IndexOf("/"));
                        int maxLen = Convert.ToInt32(lb.Text.Substring(lb.Text.IndexOf("/") + 1));
                        if (len > maxLen)
                        {
                            lb.ForeColor = System.Drawing.Color.Red;
                        }else
                            lb.ForeColor = System.Drawing.Color.Black;
                    }
                }
            }

                ptp.RefreshValue();
        }
        /// <summary>
        /// Finds the chosen option by trimmed text, updates the panel, then replaces its sub panels
        /// in the parent container with panels for the option's children, shifting controls below
        /// as ButPP_Click does.
        /// </summary>
        private void Cb_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            string s = cb.Text.Trim();
            CyviRo.Control.PtPanel pan = (CyviRo.Control.PtPanel)cb.Parent;
            foreach (Option op in (List<Option>)cb.Tag)
            {
                // An empty selection takes the first option; the loop stops at the first hit.
                if (op.Text.Trim() == s || s == "")
                {
                    pan.VText = op.Text;
                    pan.Value = op.Value;
                    pan.SubmitStr = "\"" + pan.ID + "\":";
                    pan.SubmitStr = pan.SubmitStr + "{\"text\":\"" + op.Text + "\",\"value\":\"" + op.Value + "\"}";
                    pan.RefreshValue();
                    //删除子类目
                    if (pan.Parent != null)
                    {
                        Control pa = pan.Parent;
                        if (pan.SubPtPanel != null && pan.SubPtPanel.Count > 0)
                        {
                            int height = 0;
                            foreach (CyviRo.Control.PtPanel subP in pan.SubPtPanel)
                            {
                                height += subP.Height;
                                pa.Controls.Remove(subP);
                            }
                            pan.SubPtPanel.Clear();
                            //清除间距
                            foreach (Control c in pa.Controls)
                            {
                                if (c.Top > pan.Top && c.Left == pan.Left)
                                {
                                    c.Top = c.Top - height;
                                }
                            }
                        }
                        if (op.Items != null && op.Items.Count > 0)
                        {
                            int height = 0;
                            foreach (UIControl subUc in op.Items)
                            {
                                CyviRo.Control.PtPanel subP = (CyviRo.Control.PtPanel)GetPropCtrl2(subUc, "", pan.Width, new Dictionary<string, string>());
                                subP.Left = pan.Left;
                                subP.Top = pan.Top + pan.Height + height;
                                height += subP.Height;
                                pan.SubPtPanel.Add(subP);
                            }
                            foreach (Control c in pa.Controls)
                            {
                                if (c.Top > pan.Top && c.Left == pan.Left)
                                {
                                    c.Top = c.Top + height;
                                }
                            }
                            pa.Controls.AddRange(pan.SubPtPanel.ToArray());
                            // RefreshSubPanel runs only when new sub panels were added.
                            pan.RefreshSubPanel();
                        }

                    }
                    break;
                }
            }

        }

        /// <summary>
        /// Opens the size dialog with this frame's UIControl and the summary box; the dialog's
        /// static SubmitStr is copied after it closes whatever the dialog result.
        /// </summary>
        private void ButSZ_Click(object sender, EventArgs e)
        {
            TextBox tbv = null;
            Button btn = (Button)sender;
            CyviRo.Control.PtPanel pan = (CyviRo.Control.PtPanel)btn.Parent;
            UIControl uic = (UIControl)btn.Tag;
            foreach (Control con in pan.Controls)
            {
                if (con is TextBox)
                {
                    tbv = (TextBox)con;
                    break;
                }
            }
            TaobaoForm.FrmSizeSelect frms = new TaobaoForm.FrmSizeSelect();
            frms.SizeUic = (UIControl)btn.Tag;
            frms.Txt = tbv;
            frms.ShowDialog();
            pan.SubmitStr = TaobaoForm.FrmSizeSelect.SubmitStr;
            pan.RefreshValue();
        }


        /// <summary>
        /// Passes the colour groups, current text and the remark kept in the summary box's Tag
        /// through static fields, then copies back text, remark, colour values and submit data once
        /// the dialog closes.
        /// </summary>
        private void ButC_Click(object sender, EventArgs e)
        {
            TextBox tbv = null;
            Button btn = (Button)sender;
            CyviRo.Control.PtPanel pan = (CyviRo.Control.PtPanel)btn.Parent;
            UIControl uic = (UIControl)btn.Tag;
            foreach (Control con in pan.Controls)
            {
                if (con is TextBox)
                {
                    tbv = (TextBox)con;
                    break;
                }
            }
            TaobaoForm.FrmColorSelet frmck = new TaobaoForm.FrmColorSelet();
            TaobaoForm.FrmColorSelet.ColorGroups = uic.ColorGroups;
            TaobaoForm.FrmColorSelet.ColorText = tbv.Text;
            TaobaoForm.FrmColorSelet.RemarkText = tbv.Tag == null ? "" : tbv.Tag.ToString();
            frmck.ShowDialog();
            tbv.Text = TaobaoForm.FrmColorSelet.ColorText;
            tbv.Tag = TaobaoForm.FrmColorSelet.RemarkText;
            pan.VText = tbv.Text;
            pan.Value = TaobaoForm.FrmColorSelet.ColorValues;
            pan.SubmitStr = "\"" + pan.ID + "\":" + TaobaoForm.FrmColorSelet.SubmitDataStr;
            pan.RefreshValue();
        }

        /// <summary>
        /// Used by pop_multiple and sku_listbox panels, each holding one TextBox; every TextBox
        /// found goes to the dialog and the last one is read back, and SubmitStr wraps the dialog's
        /// static SubmitStr in brackets.
        /// </summary>
        private void But_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            CyviRo.Control.PtPanel pan = (CyviRo.Control.PtPanel)btn.Parent;
            UIControl uic = (UIControl)btn.Tag;
            TaobaoForm.FrmMutiSelect frm = new TaobaoForm.FrmMutiSelect();
            TextBox tbTemp = null;
            foreach (Control con in pan.Controls)
            {
                if (con is TextBox)
                {
                    frm.setTextBox((TextBox)con);
                    tbTemp = (TextBox)con;
                }
            }
            foreach (Option op in uic.Options)
            {
                frm.AddItems(op.Text, op.Value);
            }
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.ShowDialog();
            pan.SubmitStr = "\"" + pan.ID + "\":[";
            pan.SubmitStr += TaobaoForm.FrmMutiSelect.SubmitStr;
            pan.SubmitStr += "]";
            pan.VText = tbTemp.Text;
            pan.Value = tbTemp.Tag == null ? "" : tbTemp.Tag.ToString();
            pan.RefreshValue();
        }

        //智能匹配
        public List<UIControl> SmartMatch(string title, bool isGorup)
        {
            // Matches from all groups are collected in one list, group by group, each in
            // pre-order, so callers' cgs[0] is the earliest hit.
            List<UIControl> uic = new List<UIControl>();
            foreach (UIGroup group in Groups)
            {
                findContral(ref uic, group.Controls, title, isGorup);
            }
            return uic;
        }
        /// <summary>
        /// Pre-order search: a node passing the filter is added and its children are still
        /// searched, so with isGorup true a container and its matching descendants can both be
        /// returned, container first. "*" or a title containing the text ctrl.Title matches every
        /// enabled node; otherwise the node's title must contain title, and with isGorup false only
        /// leaves and frames qualify.
        /// </summary>
        private void findContral(ref List<UIControl> outList, List<UIControl> findList, string title, Boolean isGorup)
        {
            foreach (UIControl uic in findList)
            {
                if ((isGorup || uic.Items.Count == 0 || uic.Type == "frame") && !uic.Disable && (uic.Title.IndexOf(title) >= 0|| title.IndexOf("ctrl.Title") >= 0 || title=="*"))
                {
                    outList.Add(uic);
                }
                findContral(ref outList, uic.Items, title, isGorup);
            }
        }

        /// <summary>
        /// 获得品牌扩展的自定义属性
        /// </summary>
        /// <param name="brandName"></param>
        /// <returns></returns>
        private List<UIControl> getBrandExCtrl(string brandName)
        {
            // Sends the same brand search as GetSubmitStr2; the first entry that parses as a
            // dictionary decides the result, its non-empty async object becoming extra controls
            // and anything else an empty list, without comparing its text with brandName or
            // reading later entries.
            BaseToolsCls BaseTools1 = new BaseToolsCls();
            string urlt = "https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&pid=20000&catId=" + CateID + "&module=query&q=" + brandName + "&mode=search";
            string html = BaseTools1.OpenUrl(urlt, "get", "", true, null, System.Text.Encoding.GetEncoding("utf-8")).Replace("\r", "").Replace("\n", "").Replace(" ", "");
            string pattern = "data\":[";
            string pat_a = "]";
            List<String> szContents = BaseTools.str_FindStr(html, pattern, pat_a, 0, true, false, false, "[", "]");
            List<Object> brandList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Object>>(szContents[0]);
            foreach (Object obj in brandList)
            {
                Dictionary<string, Object> dic = null;
                try
                {
                    dic = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, Object>>(obj.ToString());
                }
                catch
                {
                    continue;
                }
                //查看是否存在需要打开的,async内容
                if (dic.ContainsKey("async") && dic["async"] != null && dic["async"].ToString() != "{}")
                {
                    TaobaoTools tbT = new TaobaoTools();
                    return tbT.getExControls(dic["async"].ToString());
                }
                else
                    return new List<UIControl>();
            }
            return new List<UIControl>();
        }


        //通过ID匹配
        public UIControl SmartMatchByID(string ID, bool isGorup)
        {
            // Returns the first pre-order match across all groups, or null when none.
            List<UIControl> uic = new List<UIControl>();
            foreach (UIGroup group in Groups)
            {
                findContralById(ref uic, group.Controls, ID, isGorup);
            }
            if (uic.Count>0)
            {
                return uic[0];
            }
            else
                return null;
        }
        /// <summary>
        /// The return after a hit ends only the current level; enclosing levels and later groups
        /// keep searching and may add more, but SmartMatchByID reads only the earliest hit.
        /// </summary>
        public void findContralById(ref List<UIControl> outList, List<UIControl> findList, string ID, Boolean isGorup)
        {
            foreach (UIControl uic in findList)
            {
                if ((isGorup || uic.Items.Count == 0 || uic.Type == "frame") && !uic.Disable && uic.ID == ID)
                {
                    outList.Add(uic);
                    return; //ID非常准确，只需要返回第一个就可以了
                }
                findContralById(ref outList, uic.Items, ID, isGorup);
            }
        }
        #endregion
    }
}
