/*
 * Dialog for building a list of colors, one UcColor row each in panBack. The caller sets the
 * static ColorGroups, and optionally ColorText and RemarkText, before showing it; Load builds a
 * picker overlay over the whole form, restores earlier rows and leaves a blank row to fill. A
 * row's color button makes it CurrButton and opens the overlay; picking a color or typing a custom
 * name writes into CurrButton, checks it, and hides the overlay, where duplicates are rejected.
 * Saving writes the checked rows to SubmitDataStr as JSON and back into ColorText and RemarkText.
 */
using AnalysisTools.Control;
using CyviRo;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace TaobaoForm
{
    public class FrmColorSelet : Form
    {
        private Panel panelEx1;
        private Button ButSave;
        private Panel PanSelectColor;
        private Panel panBack;
        private UcColor ucColor1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The row that picker choices are written into; Load starts it at ucColor1, and
        /// color-button clicks, checking a row and Load's restore loop move it.
        /// </summary>
        private UcColor CurrButton = null;
        private FlowLayoutPanel panColors = null;
        /// <summary>
        /// Group whose colors panColors shows now; FillColor compares against it to skip a rebuild,
        /// so groups are told apart by Text alone.
        /// </summary>
        public string CurrColorGroup = "";
        /// <summary>
        /// Must be assigned before the form loads, since Load iterates it to build the group column
        /// and to match restored names.
        /// </summary>
        public static List<TaoBaoModel.ColorGroup> ColorGroups = null;
        /// <summary>
        /// Reset to empty by Load and set by ButSave_Click, so it stays empty if the form is closed
        /// without saving.
        /// </summary>
        public static string SubmitDataStr = "";
        /// <summary>
        /// Input and output: comma-separated names, with matching remarks in RemarkText, read by
        /// Load to restore rows and overwritten in the same format on save.
        /// </summary>
        public static string ColorText = "";
        public static string RemarkText = "";
        public static string ColorValues = "";
        
        /// <summary>
        /// True while Load restores rows, so setting Checked there skips ucColor1_CheckedChanged's
        /// add/remove logic; Load adds the next row itself.
        /// </summary>
        private bool isInit = true;
        public FrmColorSelet()
        {
            InitializeComponent();
        }

        private void FrmColorSelet_Load(object sender, EventArgs e)
        {
            isInit = true;
            CurrButton = ucColor1;
            SubmitDataStr = "";
            PanSelectColor.Top = 0;
            PanSelectColor.Left = 0;
            PanSelectColor.Width = this.Width;
            PanSelectColor.Height = this.Height;
            PanSelectColor.Visible = false;
            int i = 0;
            PanSelectColor.Controls.Clear();
            Panel PanTitle = new Panel();
            PanTitle.Top = 1;
            PanTitle.Left = 1;
            PanTitle.Width = this.Width;
            PanTitle.Height = 30;
            PanTitle.Font = new Font("宋体", 9.0F, FontStyle.Regular, GraphicsUnit.Point,
               ((byte)(134)));
            PanSelectColor.Controls.Add(PanTitle);
            Label lab1 = new Label();
            lab1.Top = 4;
            lab1.Left = 3;
            lab1.Text = "自定义颜色";
            lab1.AutoSize = true;
            PanTitle.Controls.Add(lab1);
            TextBox txb = new TextBox();
            txb.Top = 1;
            txb.Left = lab1.Left + lab1.Width + 5;
            txb.Width = 120;
            txb.MaxLength = 6;
            txb.TextChanged += Txb_TextChanged;
            PanTitle.Controls.Add(txb);
            Button but1 = new Button();
            but1.Top = 1;
            but1.Left = txb.Left + txb.Width + 5;
            but1.Width = 100;
            but1.Height = 23;
            but1.Text = "使用自定义颜色";
            but1.Enabled = false;
            but1.Click += But_Click;
            PanTitle.Controls.Add(but1);
            panColors = new FlowLayoutPanel();
            panColors.BorderStyle = BorderStyle.Fixed3D;
            panColors.BackColor = Color.White;
            panColors.Top = 30;
            panColors.Left = 85;
            panColors.Width = this.Width - 82;
            panColors.Height = PanSelectColor.Height-3;
            panColors.Click += PanColors_Click;
            PanSelectColor.Controls.Add(panColors);
            // One 80x25 panel per group stacked from y=30, so the third group (i=2) sits at Top
            // 80; Tag carries the group for the hover handlers.
            foreach (var item in ColorGroups)
            {
                Panel pan = new Panel();
                pan.Tag = item;
                pan.BackColor = Color.White;
                pan.Width = 80;
                pan.Height = 25;
                pan.Top = 30 + i * pan.Height;
                pan.Left = 3;
                pan.MouseLeave += Pan_MouseLeave;
                pan.MouseEnter += Pan_MouseEnter;
                PictureBox pic = new PictureBox();
                pic.BorderStyle = BorderStyle.Fixed3D;
                pic.SizeMode = PictureBoxSizeMode.StretchImage;
                pic.MouseEnter += L2_MouseEnter;
                pic.MouseLeave += L2_MouseLeave;
                pic.Left = 0;
                pic.Width = 15;
                pic.Height = 18;
                pic.Top = 3;
                // A "#" RGB gives a solid swatch and a "//" RGB loads an image; any other value
                // leaves the swatch blank.
                if (item.RGB.IndexOf("#") >= 0)
                {
                    pic.BackColor = BaseTools.ConvertColor(item.RGB);
                } else if(item.RGB.IndexOf("//") == 0)
                {
                    pic.ImageLocation = "http:" + item.RGB;
                }
                pan.Controls.Add(pic);
                Label lab = new Label();
                lab.MouseLeave += L2_MouseLeave;
                lab.MouseEnter += L2_MouseEnter;
                lab.Text = item.Text;
                lab.Top = 3;
                lab.Left = pic.Left + pic.Width + 5;
                pan.Controls.Add(lab);
                PanSelectColor.Controls.Add(pan);
                if (i == 0)
                {
                    // Highlights the first group and fills panColors with its colors, so the
                    // picker opens with a list shown; the handler reads only sender, so null is
                    // fine.
                    Pan_MouseEnter(pan, null);
                }
                i++;
            }
            // Each name is matched by Text against every color of every group, first match
            // winning; the k-th remark goes with the k-th name, or "" when remarks run out.
            if (ColorText != "")
            {
                string[] colorNames = ColorText.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                string[] remarks = RemarkText.Split(",".ToCharArray());
                int k = 0;
                foreach (var item in colorNames)
                {
                    bool found = false;
                    foreach (var group in ColorGroups)
                    {
                        foreach (var color in group.Colors)
                        {
                            if (color.Text == item)
                            {
                                found = true;
                                CurrButton.ColorText = color.Text;
                                CurrButton.SelectColor = BaseTools.ConvertColor(color.RGB);
                                CurrButton.Value = color.Value;
                                CurrButton.Text = k >= remarks.Length ? "" : remarks[k];
                                CurrButton.Checked = true;
                                break;
                            }
                        }
                        if (found)
                        {
                            break;
                        }
                    }
                    // A name found in no group comes back as a custom color with a Wheat
                    // placeholder swatch.
                    if (!found)
                    {
                        CurrButton.ColorText = item;
                        CurrButton.SelectColor = Color.Wheat;
                        CurrButton.Text = k >= remarks.Length ? "" : remarks[k];
                        CurrButton.IsCustom = true;
                        CurrButton.Checked = true;
                    }
                    // Each restored row gets a fresh row below it, so two names give three rows
                    // with CurrButton on the empty last one.
                    CurrButton = AddColorCtr();
                    k++;
                }
            }
            isInit = false;
        }
        /// <summary>
        /// Commas are stripped from the custom name because ColorText joins and Load splits names
        /// on commas; Value is cleared since a custom color has none.
        /// </summary>
        private void But_Click(object sender, EventArgs e)
        {
            Button b = (Button)sender;
            Panel pan = (Panel)b.Parent;
            foreach (Control item in pan.Controls)
            {
                if (item is TextBox)
                {
                    CurrButton.ColorText = item.Text.Replace(",", "");
                    CurrButton.SelectColor = Color.Wheat;
                    CurrButton.IsCustom = true;
                    CurrButton.Value = "";
                    break;
                }
            }
            // 勾选时 ucColor1_CheckedChanged 已经添加新的空行
            CurrButton.Checked = true;
            // Hiding runs PanSelectColor_VisibleChanged, which reopens the overlay if the name
            // repeats another row's.
            PanSelectColor.Hide();
        }
        private void Txb_TextChanged(object sender, EventArgs e)
        {
            TextBox txb = (TextBox)sender;
            Panel pan = (Panel)txb.Parent;
            foreach (Control item in pan.Controls)
            {
                if (item is Button)
                {
                    if (txb.Text == "")
                    {
                        item.Enabled = false;
                    }
                    else
                    {
                        item.Enabled = true;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Clicking empty space in the list resets CurrButton to the "选择颜色" placeholder and
        /// unchecks it, the state ucColor1_CheckedChanged treats as removing the row.
        /// </summary>
        private void PanColors_Click(object sender, EventArgs e)
        {
            CurrButton.ColorText = "选择颜色";
            CurrButton.SelectColor = this.BackColor;
            CurrButton.Checked = false;
            PanSelectColor.Hide();
        }


        /// <summary>
        /// Rebuilds panColors for one group, returning at once when that group is already shown, so
        /// moving between a group panel and its children doesn't recreate controls.
        /// </summary>
        private void FillColor(TaoBaoModel.ColorGroup cg)
        {
            if (CurrColorGroup == cg.Text)
            {
                return;
            }
            panColors.Hide();
            // 换下的颜色控件要释放，否则窗口句柄越积越多
            for (int j = panColors.Controls.Count - 1; j >= 0; j--)
            {
                panColors.Controls[j].Dispose();
            }
            panColors.Controls.Clear();
            foreach (var item in cg.Colors)
            {
                Panel pan = new Panel();
                pan.Tag = item;
                pan.BackColor = Color.White;
                pan.Width = 90;
                pan.Height = 25;
                pan.MouseLeave += Pan_MouseLeave;
                pan.MouseEnter += Pan_MouseEnter2;
                pan.Click += Pan_Click;
                PictureBox pic = new PictureBox();
                pic.BorderStyle = BorderStyle.Fixed3D;
                pic.SizeMode = PictureBoxSizeMode.StretchImage;
                pic.MouseEnter += L2_MouseEnter2;
                pic.MouseLeave += L2_MouseLeave;
                pic.Click += L2_Click;
                pic.Left = 0;
                pic.Width = 15;
                pic.Height = 18;
                pic.Top = 3;
                // The swatch style follows the group's RGB, not each color's: a "#" group fills
                // each swatch from the color's own RGB, a "//" group loads it as an image.
                if (cg.RGB.IndexOf("#") >= 0)
                {
                    pic.BackColor = BaseTools.ConvertColor(item.RGB);
                } else if (cg.RGB.IndexOf("//") == 0)
                {
                    pic.ImageLocation = "http:" + item.RGB;
                }
                pan.Controls.Add(pic);
                Label lab = new Label();
                lab.MouseLeave += L2_MouseLeave;
                lab.MouseEnter += L2_MouseEnter2;
                lab.Click += L2_Click;
                lab.Text = item.Text;
                lab.Top = 3;
                lab.Left = pic.Left + pic.Width + 5; ;
                pan.Controls.Add(lab);
                panColors.Controls.Add(pan);
            }
            panColors.Show();
            CurrColorGroup = cg.Text;
        }
        /// <summary>
        /// Copies the ColorDef from Tag into CurrButton; the swatch color changes only for "#"
        /// values, so image-based colors keep the row's previous swatch.
        /// </summary>
        private void Pan_Click(object sender, EventArgs e)
        {
            Panel pan = (Panel)sender;
            TaoBaoModel.ColorDef cd = (TaoBaoModel.ColorDef)pan.Tag;
            CurrButton.ColorText = cd.Text;
            CurrButton.Value = cd.Value;
            if (cd.RGB.IndexOf("#") >= 0)
            {
                CurrButton.SelectColor = BaseTools.ConvertColor(cd.RGB);
            }
            CurrButton.Checked = true;
            PanSelectColor.Hide();
        }

        /// <summary>
        /// Same as Pan_Click, but reached from a swatch or label, so the ColorDef is read from the
        /// parent panel.
        /// </summary>
        private void L2_Click(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            Panel pan = (Panel)c.Parent;
            TaoBaoModel.ColorDef cd = (TaoBaoModel.ColorDef)pan.Tag;
            CurrButton.ColorText = cd.Text;
            CurrButton.Value = cd.Value;
            if (cd.RGB.IndexOf("#") >= 0)
            {
                CurrButton.SelectColor = BaseTools.ConvertColor(cd.RGB);
            }
            CurrButton.Checked = true;
            PanSelectColor.Hide();
        }

        /// <summary>
        /// Appends a blank row below the lowest one and wires it like ucColor1. If the lowest row
        /// is at Top 41 and the new row is 40 high, it lands at 82; with no rows it lands at
        /// Height+1.
        /// </summary>
        private UcColor AddColorCtr()
        {
            int maxTop = 0;
            foreach (Control item in panBack.Controls)
            {
                if (item is UcColor && item.Top > maxTop)
                {
                    maxTop = item.Top;
                }
            }
            UcColor uccolor = new UcColor();
            uccolor.Top = uccolor.Height + maxTop+1;
            uccolor.Left = 4;
            uccolor.ColorButtonClick += ucColor1_ColorButtonClick;
            uccolor.CheckedChanged += ucColor1_CheckedChanged;
            panBack.Controls.Add(uccolor);
            return uccolor;
        }
        /// <summary>
        /// Hovering a group highlights it and switches the color list; leaving restores white but
        /// keeps the list.
        /// </summary>
        private void Pan_MouseEnter(object sender, EventArgs e)
        {
            Panel p = (Panel)sender;
            p.BackColor = Color.Wheat;
            TaoBaoModel.ColorGroup cg = (TaoBaoModel.ColorGroup)p.Tag;
            FillColor(cg);
        }

        private void Pan_MouseEnter2(object sender, EventArgs e)
        {
            Panel p = (Panel)sender;
            p.BackColor = Color.Wheat;
        }
        private void Pan_MouseLeave(object sender, EventArgs e)
        {
            Panel p = (Panel)sender;
            p.BackColor = Color.White;
        }

        /// <summary>
        /// A group's swatch and label forward the hover to their parent panel, which holds the
        /// group in Tag.
        /// </summary>
        private void L2_MouseEnter(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            Panel p = (Panel)c.Parent;
            p.BackColor = Color.Wheat;
            TaoBaoModel.ColorGroup cg = (TaoBaoModel.ColorGroup)p.Tag;
            FillColor(cg);
        }

        private void L2_MouseEnter2(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            Panel p = (Panel)c.Parent;
            p.BackColor = Color.Wheat;
        }

        private void L2_MouseLeave(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            Panel p = (Panel)c.Parent;
            p.BackColor = Color.White;
        }
        /// <summary>
        /// BringToFront is needed because panBack was added to the form before the overlay and so
        /// sits above it.
        /// </summary>
        private void ucColor1_ColorButtonClick(object sender, EventArgs e)//设置颜色按钮
        {
            CurrButton = (UcColor)sender;
            PanSelectColor.Show();
            PanSelectColor.BringToFront();
        }
        /// <summary>
        /// On each hide, if CurrButton's name matches another row's (placeholder excluded), a
        /// message is shown and the overlay reopens on the same row, so closing it cannot confirm a
        /// duplicate.
        /// </summary>
        private void PanSelectColor_VisibleChanged(object sender, EventArgs e)
        {
            if (!PanSelectColor.Visible)
            {
                foreach (Control item in panBack.Controls)
                {
                    if (item is UcColor)
                    {
                        UcColor uc = (UcColor)item;
                        if (CurrButton != uc && CurrButton.ColorText == uc.ColorText && CurrButton.ColorText != "选择颜色")
                        {
                            MessageBox.Show(this, "与其它颜色重复，请修改");
                            PanSelectColor.Show();
                            PanSelectColor.BringToFront();
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Checking adds a blank row; unchecking moves lower rows up one row height plus 1 pixel,
        /// then removes and disposes the row; an empty panBack gets a new blank row.
        /// </summary>
        private void ucColor1_CheckedChanged(object sender, EventArgs e)
        {
            if (isInit)
            {
                return;
            }
            UcColor uc = (UcColor)sender;
            if (uc.Checked)
            {
                // CurrButton stays on the row just checked, not the new blank row, so the
                // duplicate check run when the overlay hides inspects the choice just made.
                CurrButton = uc;
                AddColorCtr();
            }
            else
            {
                foreach (Control item in panBack.Controls)
                {
                    if (item is UcColor)
                    {
                        UcColor uc2 = (UcColor)item;
                        if (uc2.Top > uc.Top)
                        {
                            // Rows at 0, 41 and 82 of height 40: removing the one at 41 moves 82
                            // up to 41, keeping AddColorCtr's 1-pixel gap.
                            uc2.Top = uc2.Top - (uc2.Height + 1);
                        }
                    }
                }
                panBack.Controls.Remove(uc);
                uc.Dispose();
                uc = null;
            }
            if (panBack.Controls.Count == 0)
            {
                AddColorCtr();
            }
        }
        /// <summary>
        /// Rows are read in the order added, which is top to bottom since rows are only appended at
        /// the bottom and closed up on removal. A checked placeholder row stops the save and leaves
        /// every output unchanged.
        /// </summary>
        private void ButSave_Click(object sender, EventArgs e)
        {
            StringBuilder sbSubmit = new StringBuilder("[");
            StringBuilder sbColorText = new StringBuilder();
            StringBuilder sbRemark = new StringBuilder();
            // n counts every control, checked or not, so a custom row's value is "-10000" plus its
            // 1-based position: the third row gives "-100003".
            int n = 1;
            foreach (Control item in panBack.Controls)
            {
                if (item is UcColor)
                {
                    UcColor uc = (UcColor)item;
                    if (uc.Checked)
                    {
                        if (uc.ColorText == "选择颜色")
                        {
                            MessageBox.Show("请选择颜色！");
                            return;
                        }
                        if (sbSubmit.ToString() == "[")
                        {
                            sbSubmit.Append("{");
                            // Text and remark are escaped for JSON, but ColorText and RemarkText
                            // take them unescaped.
                            sbSubmit.AppendFormat("\"value\":\"{0}\",\"text\":\"{1}\",\"remark\":\"{2}\",\"custom\":{3},\"imgUrl\":\"\"", uc.IsCustom ? "-10000" + n : uc.Value, System.Web.HttpUtility.JavaScriptStringEncode(uc.ColorText), System.Web.HttpUtility.JavaScriptStringEncode(uc.Text), uc.IsCustom ? "true" : "false");
                            sbSubmit.Append("}");
                            sbColorText.Append(uc.ColorText);
                            sbRemark.Append(uc.Text);
                        }
                        else
                        {
                            sbSubmit.Append(",{");
                            sbSubmit.AppendFormat("\"value\":\"{0}\",\"text\":\"{1}\",\"remark\":\"{2}\",\"custom\":{3},\"imgUrl\":\"\"", uc.IsCustom ? "-10000" + n : uc.Value, System.Web.HttpUtility.JavaScriptStringEncode(uc.ColorText), System.Web.HttpUtility.JavaScriptStringEncode(uc.Text), uc.IsCustom ? "true" : "false");
                            sbSubmit.Append("}");
                            sbColorText.Append("," + uc.ColorText);
                            sbRemark.Append("," + uc.Text);
                        }
                    }
                }
                n++;
            }
            SubmitDataStr += sbSubmit.ToString() + "]";
            RemarkText = sbRemark.ToString();
            ColorText = sbColorText.ToString();
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the save bar docked at the bottom, the scrolling panBack filling the rest with
        /// the first row ucColor1, and the hidden PanSelectColor that Load stretches over the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelEx1 = new Panel();
            this.ButSave = new Button();
            this.PanSelectColor = new Panel();
            this.panBack = new Panel();
            this.ucColor1 = new UcColor();
            this.panelEx1.SuspendLayout();
            this.panBack.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelEx1
            // 
            this.panelEx1.Controls.Add(this.ButSave);
            this.panelEx1.Dock = DockStyle.Bottom;
            this.panelEx1.Location = new Point(0, 539);
            this.panelEx1.Margin = new Padding(3, 4, 3, 4);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new Size(532, 49);
            this.panelEx1.TabIndex = 3;
            // 
            // ButSave
            // 
            this.ButSave.AccessibleRole = AccessibleRole.PushButton;
            this.ButSave.Location = new Point(217, 9);
            this.ButSave.Margin = new Padding(3, 4, 3, 4);
            this.ButSave.Name = "ButSave";
            this.ButSave.Size = new Size(84, 28);
            this.ButSave.TabIndex = 0;
            this.ButSave.Text = "保存";
            this.ButSave.Click += new EventHandler(this.ButSave_Click);
            // 
            // PanSelectColor
            // 
            this.PanSelectColor.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.PanSelectColor.Location = new Point(459, 330);
            this.PanSelectColor.Name = "PanSelectColor";
            this.PanSelectColor.Size = new Size(61, 52);
            this.PanSelectColor.TabIndex = 10;
            this.PanSelectColor.Visible = false;
            this.PanSelectColor.VisibleChanged += new EventHandler(this.PanSelectColor_VisibleChanged);
            // 
            // panBack
            // 
            this.panBack.AutoScroll = true;
            this.panBack.Controls.Add(this.ucColor1);
            this.panBack.Dock = DockStyle.Fill;
            this.panBack.Location = new Point(0, 0);
            this.panBack.Name = "panBack";
            this.panBack.Size = new Size(532, 539);
            this.panBack.TabIndex = 11;
            // 
            // ucColor1
            // 
            this.ucColor1.Checked = false;
            this.ucColor1.ColorText = "选择颜色";
            this.ucColor1.IsCustom = false;
            this.ucColor1.Location = new Point(2, 0);
            this.ucColor1.Name = "ucColor1";
            this.ucColor1.SelectColor = SystemColors.Control;
            this.ucColor1.Size = new Size(515, 40);
            this.ucColor1.TabIndex = 12;
            this.ucColor1.Value = null;
            this.ucColor1.ColorButtonClick += new EventHandler(this.ucColor1_ColorButtonClick);
            this.ucColor1.CheckedChanged += new EventHandler(this.ucColor1_CheckedChanged);
            // 
            // FrmColorSelet
            // 
            this.AutoScaleDimensions = new SizeF(8F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(532, 588);
            this.Controls.Add(this.panBack);
            this.Controls.Add(this.PanSelectColor);
            this.Controls.Add(this.panelEx1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmColorSelet";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "颜色分类";
            this.Load += new EventHandler(this.FrmColorSelet_Load);
            this.panelEx1.ResumeLayout(false);
            this.panBack.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
